/*
 * Internal string constants carrying the build, revision and two dotted four-part version numbers.
 */
using System;

namespace ixdeTor
{
    internal static class Constants
    {
		internal const string BetaDescription = " Release";
		internal const string build           = "6019";
		internal const string revision        = "0";

		/// <summary>
		/// These strings spell out 6019 themselves, so editing build alone leaves both version
		/// strings unchanged.
		/// </summary>
		internal const string Standard        = "6.1.6019.0";
		internal const string Converter       = "3.0.6019.0";
    }
}

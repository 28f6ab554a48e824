/*
 * Holds version strings built from one shared build and revision, so Standard yields "6.1.6019.0"
 * and Converter "3.0.6019.0".
 */
namespace ixdeTor
{
	internal static class Constants
	{
		internal const string BetaDescription =" Release";

		// version control
		internal const string build = "6019";
		internal const string revision = "0";
		/// <summary>
		/// compatibility
		/// </summary>
		internal const string Standard = "6.1." + build + "." + revision;
		internal const string Converter = "3.0." + build + "." + revision;
	}
}

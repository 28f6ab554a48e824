/*
 * Keeps the build and revision numbers in one place and builds both version strings from them, so
 * changing the build updates the product and converter versions together.
 */
using System;
using VectorDraw.Serialize;

namespace ixdeTor
{
    static internal class Constants
    {
        internal const string BetaDescription = " Release";
        internal const string build = "6019";
        internal const string revision = "0";
        internal const string Standard = "6.1." + build + "." + revision;
        internal const string Converter = "3.0." + build + "." + revision;
    }
}

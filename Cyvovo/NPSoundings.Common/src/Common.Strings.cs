/*
 * Keeps only the text a regular expression matches: each match of the pattern is appended in
 * order, so the gaps between matches vanish.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    public static partial class Common
    {
        /// <summary>All parts of s that the expression matches, joined.</summary>
        public static string RemoveEverythingButMatching(string s, Regex pattern)
        {
            StringBuilder sb = new StringBuilder();
            // A null input is scanned as empty, giving an empty result; for example the pattern \d
            // on "a1b22" yields "122".
            foreach (Match m in pattern.Matches(s ?? ""))
            {
                sb.Append(m.Value);
            }
            return sb.ToString();
        }
    }
}

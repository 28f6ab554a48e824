// Stands in for what the Oracle server does and MariaDB lacks: ALTER SESSION SET (kept in the session's
// nls_session_parameters table) and the (+) outer join of two tables.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Data.OracleClient
{
	static class OracleSql
	{
		static readonly Regex alterSession = new Regex(@"^\s*ALTER\s+SESSION\s+SET\s+(\w+)\s*=\s*'([^']*)'\s*;?\s*$",
			RegexOptions.IgnoreCase);

		// FROM T1 A, T2 B WHERE A.X(+) = B.Y  (either side marked, either table first)
		static readonly Regex outerJoin = new Regex(
			@"\bFROM\s+(?<t1>[\w.]+)\s+(?<a1>\w+)\s*,\s*(?<t2>[\w.]+)\s+(?<a2>\w+)\s+WHERE\s+"
			+ @"(?<l>\w+)\.(?<lc>\w+)\s*(?<lp>\(\+\))?\s*=\s*(?<r>\w+)\.(?<rc>\w+)(?:\s*(?<rp>\(\+\)))?(?<and>\s+AND\b)?",
			RegexOptions.IgnoreCase);

		// Returns the name and value of an ALTER SESSION SET statement, or null.
		public static KeyValuePair<string, string>? AlterSession(string sql)
		{
			Match m = alterSession.Match(sql);
			if (!m.Success)
				return null;
			return new KeyValuePair<string, string>(m.Groups[1].Value.ToUpperInvariant(), m.Groups[2].Value);
		}

		public static string Rewrite(string sql, bool hasParameters)
		{
			if (sql.Contains("(+)"))
			{
				sql = outerJoin.Replace(sql, m =>
				{
					bool leftOuter = m.Groups["lp"].Success;
					if (leftOuter == m.Groups["rp"].Success)
						return m.Value;
					string outerAlias = leftOuter ? m.Groups["l"].Value : m.Groups["r"].Value;
					bool firstIsOuter = string.Equals(outerAlias, m.Groups["a1"].Value, StringComparison.OrdinalIgnoreCase);
					string inner = firstIsOuter ? m.Groups["t2"].Value + " " + m.Groups["a2"].Value : m.Groups["t1"].Value + " " + m.Groups["a1"].Value;
					string outer = firstIsOuter ? m.Groups["t1"].Value + " " + m.Groups["a1"].Value : m.Groups["t2"].Value + " " + m.Groups["a2"].Value;
					string on = m.Groups["l"].Value + "." + m.Groups["lc"].Value + " = " + m.Groups["r"].Value + "." + m.Groups["rc"].Value;
					return "FROM " + inner + " LEFT JOIN " + outer + " ON " + on + (m.Groups["and"].Success ? " WHERE" : "");
				});
			}
			if (hasParameters)
				sql = Regex.Replace(sql, @"('[^']*')|:(\w+)", m => m.Groups[1].Success ? m.Value : "@" + m.Groups[2].Value);
			return sql;
		}
	}
}

using System;
using System.Globalization;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Number and date conversions between the user's text (decimal comma or point), the
    /// database's SQL text (invariant, decimal point) and the values in DataSets.
    /// </summary>
    public static class NpConverter
    {
        private static string Normalize(string s)
        {
            return (s ?? "").Trim().Replace(" ", "").Replace(",", ".");
        }

        /// <summary>Parses "1,5" or "1.5"; throws FormatException for other text.</summary>
        public static double DoubleInStringToDouble(string s)
        {
            return double.Parse(Normalize(s), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static double StringToDouble(string s)
        {
            return StringToDouble(s, false);
        }

        /// <summary>
        /// Parses like DoubleInStringToDouble; text that is no number gives 0, or NaN when
        /// nanOnError is set.
        /// </summary>
        public static double StringToDouble(string s, bool nanOnError)
        {
            double d = 0;
            if (StringToDouble2(s, ref d))
            {
                return d;
            }
            return nanOnError ? double.NaN : 0;
        }

        /// <summary>Parses into d and tells whether the text was a number; d is left as it was otherwise.</summary>
        public static bool StringToDouble2(string s, ref double d)
        {
            double r;
            if (double.TryParse(Normalize(s), NumberStyles.Float, CultureInfo.InvariantCulture, out r))
            {
                d = r;
                return true;
            }
            return false;
        }

        /// <summary>Parses "1,5" or "1.5"; other text gives 0.</summary>
        public static decimal StringToDecimal(string s)
        {
            decimal r;
            return decimal.TryParse(Normalize(s), NumberStyles.Float, CultureInfo.InvariantCulture, out r) ? r : 0;
        }

        /// <summary>The value as a double, or def when it is null, DBNull or no number.</summary>
        public static double CheckDoubleAndConvert(object value, double def)
        {
            if (value == null || value == DBNull.Value)
            {
                return def;
            }
            double d = def;
            return StringToDouble2(Convert.ToString(value, CultureInfo.InvariantCulture), ref d) ? d : def;
        }

        /// <summary>Equal to within a thousandth.</summary>
        public static bool Eq(decimal a, decimal b)
        {
            return Math.Abs(a - b) < 0.001M;
        }

        /// <summary>A number as SQL text: invariant, decimal point, no grouping.</summary>
        public static string DoubleToOracleString(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>A number for the user: current culture with the given decimals.</summary>
        public static string DoubleToUserString(double d, int decimals)
        {
            return d.ToString("F" + decimals, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A value as an SQL literal: NULL, a number, a TIMESTAMP for a date, otherwise a
        /// quoted string with its quotes doubled.
        /// </summary>
        public static string ObjectToOracleString(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            if (value is DateTime)
            {
                return "TIMESTAMP '" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            if (value is double || value is float)
            {
                return DoubleToOracleString(Convert.ToDouble(value));
            }
            if (value is decimal || value is int || value is long || value is short || value is byte)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}

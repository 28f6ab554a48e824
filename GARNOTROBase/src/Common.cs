/*
 * Lazily builds and caches formatting objects shared across the process: US-style numbers with '.'
 * as the decimal separator, Finnish date formats and the short-date pattern specifier "d".
 */
using System.Globalization;

namespace GARNOTRO.Base {
	public class Common {
        private static NumberFormatInfo nfi;
        private static DateTimeFormatInfo dti;
        private static string dtfs;
        public static NumberFormatInfo Nfi {
            get {
                if (nfi == null) {
                    // Created with user overrides off, so the separator does not depend on the
                    // machine's regional settings; one instance is shared by every caller.
                    nfi = new CultureInfo("en-US", false).NumberFormat;
                    nfi.NumberDecimalSeparator = ".";
                }
                return nfi;
            }
        }
        public static DateTimeFormatInfo Dti {
            get {
                if (dti == null) {
                    dti = new CultureInfo("fi-FI", false).DateTimeFormat;
                }
                return dti;
            }
        }
        public static string Dtfs {
            get {
                if (dtfs == null || dtfs == string.Empty) {
                    dtfs = "d";
                }
                return dtfs;
            }
        }
    }
}

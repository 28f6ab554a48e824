/*
 * Builds a date search interval from two end dates, a null flag for each end and the field
 * searched, and reports whether either end limits the search.
 */
using System;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    public partial class DateInterval
    {
        public DateInterval()
        {
        }

        public DateInterval(DateTime dt1, DateTime dt2, bool dt1Null, bool dt2Null, string searchField)
        {
            this.dt1 = dt1;
            this.dt2 = dt2;
            this.dt1Null = dt1Null;
            this.dt2Null = dt2Null;
            this.searchField = searchField;
        }

        /// <summary>True when either end of the interval limits the search.</summary>
        public bool IsEnabled
        {
            // Only when both ends are flagged null is the interval off; a single set end is enough
            // to enable it.
            get { return !dt1Null || !dt2Null; }
        }
    }
}

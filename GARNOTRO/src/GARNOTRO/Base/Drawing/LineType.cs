/*
 * Names the standard line types and wraps either one of them or a custom line type name with a
 * fallback standard type.
 */
using System;

namespace GARNOTRO.Base.Drawing
{
    public enum LineTypeName
    {
        /// <summary>
        /// Only LT_BYLAYER has an explicit value, so the rest count up from it to UNKNOWN = 9, and
        /// default(LineTypeName) is LT_BYLAYER.
        /// </summary>
        LT_BYLAYER = 0,
        LT_BYBLOCK,
        LT_CONTINUOUS,
        LT_DOT,
        LT_DASHDOT,
        LT_DASHED,
        LT_BORDER,
        LT_CENTER,
        LT_DIVIDE,
        UNKNOWN
    };
    public class LineType
    {
        private String name;
        private LineTypeName lt;
        /// <summary>
        /// The name stays null here, which marks a plain standard line type.
        /// </summary>
        public LineType(LineTypeName lt)
        {
            this.lt = lt;
        }
        /// <summary>
        /// A custom name without a fallback falls back to LT_BYLAYER.
        /// </summary>
        public LineType(String customLinetype)
        {
            name = customLinetype;
            lt = LineTypeName.LT_BYLAYER;
        }
        public LineType(String customLinetype, LineTypeName ltFallback)
        {
            name = customLinetype;
            lt = ltFallback;
        }
        /// <summary>
        /// Internal, so code outside this assembly can set a custom name only through the
        /// constructors and can never read it back.
        /// </summary>
        internal String Name
        {
            get { return name; }
            set { name = value; }
        }
        public LineTypeName LType
        {
            get { return lt; }
            set { lt = value; }
        }
    }
}

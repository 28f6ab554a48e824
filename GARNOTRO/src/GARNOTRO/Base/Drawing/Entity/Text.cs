/*
 * Models a text entity with height, rotation, width factor, insertion and alignment points, and a
 * justification. Justification is held both as one combined JustifyType and as separate horizontal
 * and vertical parts. Every setter on either side recomputes the other, so the three fields agree.
 * ALIGNED and FIT exist only with the BASELINE vertical position, and the setters enforce this.
 * Parts are turned into the combined value by enum name, not by number.
 */
using System;
using VidLibNet;

namespace GARNOTRO.Base.Drawing.Entity
{
    public class Text : Geometry
    {
        double height;
        double rotation;
        double widthFactor;
        Point3d insertionPoint;
        Point3d alignmentPoint;
        HorJustifyType horJustify;
        VerJustifyType verJustify;
        /// <summary>
        /// Assign this only through the properties. Writing the field directly would leave
        /// horJustify and verJustify out of step with it.
        /// </summary>
        JustifyType justify;

        string textString;

        /// <summary>
        /// The field defaults, LEFT and BASELINE, already match JustifyType.LEFT, so the three
        /// justify fields start consistent. alignmentPoint keeps the default Point3d.
        /// </summary>
        public Text(string text, Point3d insertPt, double height)
        {            
            this.textString = text;
            this.insertionPoint = insertPt;
            this.height = height;

            this.widthFactor = 1d;
            this.rotation = 0d;
            this.justify = JustifyType.LEFT;
        }

        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public double Rotation
        {
            get{ return this.rotation; }
            set{ this.rotation = value; }
        }

        public Point3d InsertionPoint
        {
            get { return this.insertionPoint; }
            set { this.insertionPoint = value; }
        }

        public Point3d AlignmentPoint
        {
            get { return this.alignmentPoint; }
            set { this.alignmentPoint = value; }
        }

        public HorJustifyType HorJustify
        {
            get
            {
                return this.horJustify;
            }

            // ALIGNED and FIT force BASELINE first. Without that, Convert would ask Enum.Parse for
            // a name such as TOPFIT, which JustifyType lacks, and it would throw.
            set
            {
                this.horJustify = value;
                if (this.horJustify == HorJustifyType.ALIGNED || this.horJustify == HorJustifyType.FIT)
                {
                    this.verJustify = VerJustifyType.BASELINE;
                }                                
                this.justify = this.Convert(this.horJustify, this.verJustify);
            }
        }
        public VerJustifyType VerJustify
        {
            get { return this.verJustify; }
            
            // While the horizontal part is ALIGNED or FIT, the given value is ignored and BASELINE
            // is kept, so setting MIDDLE under FIT leaves Justify at FIT. Otherwise the value is
            // stored, e.g. MIDDLE with LEFT gives MIDDLELEFT.
            set 
            {
                if (this.horJustify == HorJustifyType.ALIGNED || this.horJustify == HorJustifyType.FIT)
                {
                    this.verJustify = VerJustifyType.BASELINE;

                    this.justify = this.Convert(this.horJustify, this.verJustify);
                    return;
                }

                this.verJustify = value;
                this.justify = this.Convert(this.horJustify, this.verJustify);
            }
        }
        public JustifyType Justify
        {
            get{return this.justify;}

            // Splits the combined value into its parts. The single-word values mean BASELINE, and
            // the others name the vertical part and then the horizontal part, e.g. TOPRIGHT gives
            // TOP and RIGHT.
            set
            {
                this.justify = value;
                switch (this.justify)
	            {
                        // A value outside the named members, such as an int above 13 cast to the
                        // enum, is stored but leaves both parts unchanged.
                        default:
                    break;
		            case JustifyType.LEFT:
                        this.verJustify = VerJustifyType.BASELINE;
                        this.horJustify = HorJustifyType.LEFT;
                    break;

                    case JustifyType.CENTER:
                        this.verJustify = VerJustifyType.BASELINE;
                        this.horJustify = HorJustifyType.CENTER;
                        break;

                    case JustifyType.RIGHT:
                        this.verJustify = VerJustifyType.BASELINE;
                        this.horJustify = HorJustifyType.RIGHT;
                        break;

                    case JustifyType.ALIGNED:
                        this.verJustify = VerJustifyType.BASELINE;
                        this.horJustify = HorJustifyType.ALIGNED;
                        break;

                    case JustifyType.FIT:
                        this.verJustify = VerJustifyType.BASELINE;
                        this.horJustify = HorJustifyType.FIT;
                        break;

                   case JustifyType.BOTTOMCENTER:
                        this.verJustify = VerJustifyType.BOTTOM;
                        this.horJustify = HorJustifyType.CENTER;
                        break;

                   case JustifyType.BOTTOMLEFT:
                        this.verJustify = VerJustifyType.BOTTOM;
                        this.horJustify = HorJustifyType.LEFT;
                        break;

                   case JustifyType.BOTTOMRIGHT:
                        this.verJustify = VerJustifyType.BOTTOM;
                        this.horJustify = HorJustifyType.RIGHT;
                        break;

                   case JustifyType.MIDDLECENTER:
                        this.verJustify = VerJustifyType.MIDDLE;
                        this.horJustify = HorJustifyType.CENTER;
                        break;

                   case JustifyType.MIDDLELEFT:
                        this.verJustify = VerJustifyType.MIDDLE;
                        this.horJustify = HorJustifyType.LEFT;
                        break;

                   case JustifyType.MIDDLERIGHT:
                        this.verJustify = VerJustifyType.MIDDLE;
                        this.horJustify = HorJustifyType.RIGHT;
                        break;

                   case JustifyType.TOPCENTER:
                        this.verJustify = VerJustifyType.TOP;
                        this.horJustify = HorJustifyType.CENTER;
                        break;

                   case JustifyType.TOPLEFT:
                        this.verJustify = VerJustifyType.TOP;
                        this.horJustify = HorJustifyType.LEFT;
                        break;

                   case JustifyType.TOPRIGHT:
                        this.verJustify = VerJustifyType.TOP;
                        this.horJustify = HorJustifyType.RIGHT;
                        break;
	            }
            }
        }

        /// <summary>
        /// BASELINE uses the horizontal name alone, so CENTER gives CENTER. Any other vertical part
        /// is prefixed, so BOTTOM with LEFT gives BOTTOMLEFT. Matching by name matters because
        /// ALIGNED and FIT carry different numbers in the two enums. A pair with no matching name
        /// makes Enum.Parse throw an ArgumentException.
        /// </summary>
        JustifyType Convert(HorJustifyType h, VerJustifyType v)
        {
            if (v == VerJustifyType.BASELINE)
            {
                return (JustifyType)Enum.Parse(typeof(JustifyType), h.ToString());
            }

            return (JustifyType)Enum.Parse(typeof(JustifyType), v.ToString() + h.ToString());
        }       

        public string TextString
        {
            get { return this.textString; }
            set { this.textString = value; }
        }

        public double WidthFactor
        {
            get { return this.widthFactor; }
            set { this.widthFactor = value; }
        }

        #region Abstract Members Implementation
        /// <summary>
        /// Only the insertion point moves to the new elevation; the alignment point keeps its Z.
        /// </summary>
        public override void SetZ(double z)
        {
            this.insertionPoint.Z = z;
        }
        #endregion


        #region Enumerations
        /// <summary>
        /// FIT and ALIGNED are numbered 3 and 4 here but 4 and 3 in JustifyType, so never cast
        /// between the two enums.
        /// </summary>
        public enum HorJustifyType
        {
            LEFT = 0,
            CENTER = 1,
            RIGHT = 2,
            FIT = 3,
            ALIGNED = 4,            
        };

        public enum JustifyType
        {
            LEFT            = 0,
            CENTER          = 1,
            RIGHT           = 2,
            ALIGNED         = 3,
            FIT             = 4,

            TOPLEFT         = 5,
            TOPCENTER       = 6,
            TOPRIGHT        = 7,

            MIDDLECENTER    = 8,
            MIDDLELEFT      = 9,
            MIDDLERIGHT     = 10,

            BOTTOMLEFT      = 11,
            BOTTOMCENTER    = 12,
            BOTTOMRIGHT     = 13,
        };

        /// <summary>
        /// BASELINE is the first member, so it is the value of an unset verJustify field.
        /// </summary>
        public enum VerJustifyType
        {
            BASELINE,
            BOTTOM,
            TOP,
            MIDDLE
        };
        #endregion
    }
}

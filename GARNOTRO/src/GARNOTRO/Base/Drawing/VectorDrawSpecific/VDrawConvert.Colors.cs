/*
 * Converts a RenderColor to a VectorDraw vdColor value for the control's colour calls.
 */
using VDrawI5;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VDrawConvert
    {
        /// <summary>
        /// Builds a new ColorValue from the RenderColor's red, green and blue and its ByLayer and
        /// ByBlock flags; the control argument is not read, and ColorIndex stays at -1.
        /// </summary>
        public static vdColor Conv(RenderColor color, AxVDrawLib5.AxVDraw vdpro)
        {
            vdColor c = new ColorValue();
            c.Red = color.Red;
            c.Green = color.Green;
            c.Blue = color.Blue;
            c.ByLayer = color.ByLayer;
            c.ByBlock = color.ByBlock;
            return c;
        }

        /// <summary>
        /// A vdColor held here: the control copies the values it is given.
        /// </summary>
        private class ColorValue : vdColor
        {
            /// <summary>
            /// Stays -1 until CopyFrom or the ColorIndex setter stores another index; Conv leaves
            /// it at -1.
            /// </summary>
            private short index = -1;
            private short red;
            private short green;
            private short blue;

            public short ColorIndex { get { return index; } set { index = value; } }
            public short Red { get { return red; } set { red = value; } }
            public short Green { get { return green; } set { green = value; } }
            public short Blue { get { return blue; } set { blue = value; } }
            public int RGB
            {
                // Packs red into the low byte, green into the next and blue into the third: red
                // 0x12, green 0x34 and blue 0x56 give 0x563412.
                get { return red | (green << 8) | (blue << 16); }
                // Masks each byte back out, so bits above the third byte are dropped.
                set { red = (short)(value & 0xFF); green = (short)((value >> 8) & 0xFF); blue = (short)((value >> 16) & 0xFF); }
            }
            public bool ByBlock { get; set; }
            public bool ByLayer { get; set; }

            /// <summary>
            /// Copies every stored value of the given colour over this one.
            /// </summary>
            public void CopyFrom(vdColor from)
            {
                index = from.ColorIndex;
                red = from.Red;
                green = from.Green;
                blue = from.Blue;
                ByBlock = from.ByBlock;
                ByLayer = from.ByLayer;
            }
        }
    }
}

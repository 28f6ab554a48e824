/*
 * Converts colours between VectorDraw vdColor values, RenderColor and a bracketed "(r, g, b)"
 * text. ConvToVD6WrapperFormat writes the spaced form, and Conv(string) reads it back because
 * int.Parse accepts the surrounding whitespace.
 */
using System;
using VDrawI5;
using VidLibNet;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VDrawConvert
    {
        public static RenderColor Conv(vdColor vdColor)
        {
            return new RenderColor(vdColor.Red, vdColor.Green, vdColor.Blue);
        }

        public static RenderColor Conv(string s)
        {
            // The brackets are stripped and the rest is split on commas, so "(1,2,3)" gives 1, 2
            // and 3. Any failure, including fewer than three parts or non-numeric text, returns a
            // default RenderColor instead of throwing.
            try //"(1,2,3)"
            {
                s = s.Replace("(", "");
                s = s.Replace(")", "");

                var split = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                var r = (short)int.Parse(split[0]);
                var g = (short)int.Parse(split[1]);
                var b = (short)int.Parse(split[2]);

                return new RenderColor(r, g, b);
            }
            catch
            {
                return new RenderColor();
            }
        }

        public static string ConvToVD6WrapperFormat(RenderColor color)
        {
            return string.Format("({0}, {1}, {2})", color.Red, color.Green, color.Blue);
        }
    }
}

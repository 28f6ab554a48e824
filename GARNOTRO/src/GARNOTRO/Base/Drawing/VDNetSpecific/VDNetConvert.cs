using System;
using System.Drawing;

using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;

using VidLibNet;

namespace GARNOTRO.Base.Drawing.VDNetSpecific
{
	/// <summary>
	/// This class contains methods to convert between VectorDraw objects and drawing library objects
	/// </summary>
	public class VDNetConvert
	{
		/// <summary>
		/// Converts from a vdColor object to a RenderColor object
		/// </summary>
		public static RenderColor Conv(vdColor vdColor)
		{
			return new RenderColor(vdColor.Red, vdColor.Green, vdColor.Blue);
		}
		public static vdColor Conv(RenderColor color, vdDocument vdpro)
		{
			vdColor vdColor = new vdColor();
			vdColor.Red = (byte)color.Red;
			vdColor.Green = (byte)color.Green;
			vdColor.Blue = (byte)color.Blue;
			return vdColor;
		}

		/// <summary>
		/// Converts from a System.Drawing.Color object to a RenderColor object
		/// </summary>
		public static RenderColor Conv(Color color)
		{
			return new RenderColor(color.R, color.G, color.B);
		}
		public static Color Conv(RenderColor color)
		{
			Color vdColor = System.Drawing.Color.FromArgb(color.RGB);
			return vdColor;
		}

		/// <summary>
		/// Converts from Point3d to gPoint
		/// </summary>
		public static gPoint Conv(Point3d point)
		{
			if (point == null)
				return null;
			return new gPoint(point.X, point.Y, point.Z);
		}

		/// <summary>
		/// Converts from gPoint to Point3d
		/// </summary>
		public static Point3d Conv(gPoint gPoint)
		{
			if (gPoint == null)
				return null;
			return new Point3d(gPoint.x, gPoint.y, gPoint.z);
		}

		// Will return a default color if the string is not formatted correctly
		public static RenderColor Conv(string s)
		{
			RenderColor c;
			try
			{
				s = s.Replace("(", "");
				s = s.Replace(")", "");
				string[] tokens = s.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
				short r = (short) int.Parse(tokens[0]);
				short g = (short) int.Parse(tokens[1]);
				short b = (short) int.Parse(tokens[2]);
				c = new RenderColor(r, g, b);
			}
			catch
			{
				c = new RenderColor();
			}
			return c;
		}

		/// <summary>
		/// This converts a RenderColor to the string format that
		/// the ActiveX (VD6) control will parse
		/// </summary>
		/// <param name="color">The color object to convert to a string</param>
		/// <returns></returns>
		public static string ConvToVD6WrapperFormat(RenderColor color)
		{
			return String.Format("({0}, {1}, {2})", color.Red, color.Green, color.Blue);
		}
	}
}

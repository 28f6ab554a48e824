// Stands in for the CAD engine's text style of its render layer (VectorDraw.Render.grTextStyle, grTextStyleExtra).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using VectorDraw.Generics;
using VectorDraw.Geometry;

namespace VectorDraw.Render
{
	/// <summary>Underline, bold and the like for one string.</summary>
	public partial class grTextStyleExtra
	{
		public bool Bold;
		public bool IsUnderLine;
		public bool IsStrikeOut;
		public bool IsOverLine;
		public bool DrawOutline;
	}

	/// <summary>
	/// A TrueType text style. Text coordinates (y up) have their origin at the upper left of the text, the base line
	/// runs along y = -Ascent, and the ascent is <see cref="Ascent"/> units high (a text of height h is drawn under a
	/// matrix scaled by h / Ascent).
	/// </summary>
	public partial class grTextStyle
	{
		FontFamily mFamily;

		public grTextStyle(string fontFile)
		{
			FontFile = fontFile;
			try { mFamily = new FontFamily(fontFile); }
			catch (ArgumentException) { mFamily = FontFamily.GenericSansSerif; }
			Extra = new grTextStyleExtra();
		}

		public string FontFile { get; private set; }
		public FontFamily FontFamily { get { return mFamily; } }
		public grTextStyleExtra Extra { get; set; }
		/// <summary>No SHX shape fonts are loaded by this engine: every style is TrueType.</summary>
		public bool IsSHX { get { return false; } }
		public bool IsgrFont { get { return false; } }
		public int BigShxDrawingCodePage { get; set; }
		public double Ascent { get { return 100.0; } }
		public double Descent { get { return Ascent * mFamily.GetCellDescent(System.Drawing.FontStyle.Regular) / mFamily.GetCellAscent(System.Drawing.FontStyle.Regular); } }
		public double TopLeftOffsetX { get { return 0; } }
		public double TopLeftOffsetY { get { return 0; } }
		/// <summary>The em size that gives an ascent of <see cref="Ascent"/> units.</summary>
		public float EmHeight { get { return (float)(Ascent * mFamily.GetEmHeight(System.Drawing.FontStyle.Regular) / mFamily.GetCellAscent(System.Drawing.FontStyle.Regular)); } }
		public double SpaceWidth { get { return 0.3 * EmHeight; } }

		/// <summary>Windows code page of a drawing code page number (0 and unknown: 1252).</summary>
		public static int asWinCodePage(int codePage) { return codePage >= 874 ? codePage : 1252; }

		/// <summary>The string's box in text coordinates, measured on the font's outline.</summary>
		public Box GetBaseTextBox(string str, grTextStyleExtra extra)
		{
			Box box = new Box();
			box.AddPoint(new gPoint(0, -Ascent - Descent));
			box.AddPoint(new gPoint(0, 0));
			if (string.IsNullOrEmpty(str)) return box;
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddString(str, mFamily, (extra != null && extra.Bold) ? (int)System.Drawing.FontStyle.Bold : (int)System.Drawing.FontStyle.Regular, EmHeight, new PointF(0, 0), StringFormat.GenericTypographic);
				RectangleF r = path.GetBounds();
				if (path.PointCount > 0) box.AddPoint(new gPoint(r.Right, -Ascent));
			}
			return box;
		}
		/// <summary>The outline of an SHX shape; null as no shape font is loaded.</summary>
		public vdArray<gPoints> ShxShapeDesc(char chr, out double horiz, out double vert, out double origx)
		{
			horiz = vert = origx = 0;
			return null;
		}
		/// <summary>Draws the string with SHX shapes; false (nothing drawn) for a TrueType style.</summary>
		public bool DrawSHXString(object sender, vdRender render, grTextStyleExtra extra, string str) { return false; }
		/// <summary>Leaves TrueType strings to the render's own text output: false, nothing drawn.</summary>
		public bool DrawTTFString(object sender, vdRender render, grTextStyleExtra extra, string str) { return false; }
	}
}

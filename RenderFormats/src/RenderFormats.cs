/*
 * Renders drawing calls into an SVG document written through an XmlWriter, in two passes on the
 * same instance. A scan pass with no stream (IsScanMode true) draws nothing but records the SHX
 * characters each text style uses and assigns file names to the images that will be needed. A
 * write pass with a stream then emits the svg root, a defs block of glyph fonts built from the
 * recorded characters, and elements for lines, fills, clip groups, text and images. A pen change
 * opens a "g" group that stays open until the next pen change or EndDraw, and a clipping push
 * opens a "g" that the matching pop closes. Images are saved as separate files under PathFileName,
 * and an image that was not registered in a scan pass is skipped in the write pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using VectorDraw.Geometry;
using VectorDraw.Render;
using System.Xml;
using VectorDraw.Generics;
using VectorDraw.Serialize;
namespace RenderFormats
{
	/// <summary>
	/// Dummy function that enables to invoke given class
	/// </summary>
	public static class Dump
	{
		/// <summary>
		/// Dump function that enables to invoke given class
		/// </summary>
		public static bool StartUp
		{ get { return true; } set { } }
	}

	#region SVG
	/// <summary>
	/// Implementation of a preview SVG render
	/// </summary>
	public class SvgRender : RenderFormat
	{
		int ellemid = 0;
		void WriteStartElement(string str)
		{
			ellemid++;
			m_XmlWriter.WriteStartElement(str);
		}
		void WriteAttributeString(string attribute, string value)
		{
			m_XmlWriter.WriteAttributeString(attribute, value);
		}
		void WriteEndElement()
		{
			ellemid--;
			m_XmlWriter.WriteEndElement();
		}
		/// <summary>
		/// An SVG render will have to save an SVG in a file,stream can be null
		/// </summary>
		/// <param name="stream">the stream to save</param>
		/// <param name="filename">the file name to save</param>
		/// <returns></returns>
		public override bool StreamToFile(MemoryStream stream, string filename)
		{
			return base.StreamToFile(stream, filename);
		}
		XmlWriter m_XmlWriter;
		/// <summary>
		/// Initialize the render with a given stream
		/// </summary>
		/// <param name="stream"></param>
		public override void InitializeStream(Stream stream)
		{
			// A null writer is what puts the render into scan mode; a null stream also clears the
			// recorded glyphs so a new scan starts fresh, while mImages keeps the names it
			// assigned earlier.
			m_XmlWriter = null;
			if (stream == null)
			{
				mShapes.Clear();
				return;
			}
			XmlWriterSettings xs;
			xs = new XmlWriterSettings();
			// CheckCharacters off lets text containing characters that are invalid in XML be
			// written instead of throwing.
			xs.CheckCharacters = false;
			xs.Encoding = Encoding.UTF8;
			xs.Indent = true;
			m_XmlWriter = XmlWriter.Create(stream, xs);
		}
		/// <summary>
		/// An svg render will need to store images,we provide ways to fill in image path location
		/// </summary>
		public override string PathFileName
		{
			get { return mFullPath; }
			set { this.mFullPath = value; }
		}
		/// <summary>
		/// The prefix is joined directly in front of image names, so any value set here must end
		/// with a path separator.
		/// </summary>
		string mFullPath=".\\\\";
		/// <summary>
		/// Filled in scan mode by AddImage and read in the write pass by getImageName; an image
		/// with no entry is never drawn.
		/// </summary>
		private Dictionary<ImageBind, string> mImages = new Dictionary<ImageBind, string>();
		/// <summary>
		/// For each SHX style, a 65535-slot array indexed by character code; a slot holds its own
		/// character once used and 0 otherwise.
		/// </summary>
		private Dictionary<grTextStyle, char[]> mShapes = new Dictionary<grTextStyle, char[]>();
		/// <summary>
		/// Starts at 1 and is never reset, so clipPath ids stay unique across every push on this
		/// instance.
		/// </summary>
		int pathid = 1;
		public SvgRender()
		{
		}
		/// <summary>
		/// Scan mode is exactly "no writer"; most draw methods return at once in this state, except
		/// those that record glyphs or images.
		/// </summary>
		public override bool IsScanMode
		{
			get { return  m_XmlWriter== null; ; }
		}
		bool ispenopen = false;
		/// <summary>
		/// Emits "x,y " pairs separated and ended by a space; for example, (1,2) and (3,4) give
		/// "1,2 3,4 " when the format prints whole numbers.
		/// </summary>
		string gPointsToString(gPoints pts, string format)
		{
			string str = "";
			foreach (gPoint pt in pts)
			{
				str += Serializer.DoubleToString(pt.x, format);
				str += ",";
				double y = (double)pt.y;
				str += Serializer.DoubleToString(y, format);
				str += " ";
			}
			return str;
		}
		string SystemColorToString(Color color)
		{
			return "rgb(" + color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString() + ")";
		}
		/// <summary>
		/// Any open pen group is closed before a new one starts, so pen groups never nest; fill is
		/// "none" so polylines inside are only stroked.
		/// </summary>
		void WriteStartCurrentPen()
		{
			double pen = PenStyle.GetPixelWidth(this);
			WriteEndPen();
			WriteStartElement("g");
			WriteAttributeString("stroke-width", Serializer.DoubleToString(pen, DoublePrecisionFormat));
			WriteAttributeString("fill", "none");
			WriteAttributeString("stroke", SystemColorToString(SystemPenColor));
			ispenopen = true;
		}
		void WriteEndPen()
		{
			if (!ispenopen)
				return;
			WriteEndElement();
			ispenopen = false;
		}
		/// <summary>
		/// The first four entries are the linear part and are multiplied by multiplay, while e[4]
		/// and e[5] are the translation and stay unscaled, so scaling never moves the origin. A
		/// null result means the matrix has no 2D form, and callers then write no element.
		/// </summary>
		string Matrix2dString(VectorDraw.Geometry.Matrix mat, double multiplay, string format)
		{

			double[] e = mat.As2dMatrix();
			if (e == null)
				return null;
			string tr;
			tr = "matrix("
				+ Serializer.DoubleToString(multiplay * e[0], format) + " "
				+ Serializer.DoubleToString(multiplay * e[1], format) + " "
				+ Serializer.DoubleToString(multiplay * e[2], format) + " "
				+ Serializer.DoubleToString(multiplay * e[3], format) + " "
				+ Serializer.DoubleToString(e[4], format) + " "
				+ Serializer.DoubleToString(e[5], format) + ")";
			return tr;
		}
		/// <summary>
		/// Writes one SVG font for each style in mShapes, with an id equal to the family name that
		/// DrawString later puts in font-family. Glyph outlines from ShxShapeDesc are multiplied by
		/// 1000 and rounded to integers, and each character's horizontal and vertical advances are
		/// scaled the same way.
		/// </summary>
		void writedefsAndFonts()
		{
			WriteStartElement("defs");
			foreach (var at in mShapes)
			{
				WriteStartElement("font");
				string fontfilename = getFontFileName(at.Key);
				WriteAttributeString("id", fontfilename);
				WriteStartElement("font-face");
				WriteAttributeString("font-family", fontfilename);
				WriteEndElement();
				double horiz = 0;
				double vert = 0;
				double origx = 0;
				foreach (char i in at.Value)
				{
					// Zero slots are characters no string used.
					if (i == 0)
						continue;
					var points = at.Key.ShxShapeDesc(i, out horiz, out vert, out origx);
					// Characters that have no shape description get no glyph and are left to the
					// viewer's fallback.
					if (points == null)
						continue;
					WriteStartElement("glyph");
					string strval = new string(new char[] { i });
					WriteAttributeString("unicode", strval);
					string di = "";
					foreach (var path in points)
					{
						// Each subpath begins with M, and the following space-separated points act
						// as implicit line-to commands; for example, (0.5, 0.25) becomes "500,250
						// ".
						di = di + "M";
						foreach (var point in path)
							di = di + Serializer.DoubleToString(point.x * 1000, "0") + "," + Serializer.DoubleToString(point.y * 1000, "0") + " ";
					}
					WriteAttributeString("d", di);
					WriteAttributeString("horiz-adv-x", Serializer.DoubleToString(horiz * 1000, "0"));
					WriteAttributeString("vert-adv-y", Serializer.DoubleToString(vert * 1000, "0"));
					WriteEndElement();
				}
				WriteEndElement();
			}
			WriteEndElement();
		}
		/// <summary>
		/// A TrueType style yields its family name. An SHX style yields its font file name without
		/// folder or extension, so "fonts/simplex.shx" gives "simplex", and a null or empty name is
		/// returned unchanged.
		/// </summary>
		string getFontFileName(grTextStyle style)
		{
			string fontname = style.FontFile;
			if (!style.IsSHX)
				fontname = style.FontFamily.Name;
			else
				if (fontname != null && fontname != "")
				fontname = Path.GetFileNameWithoutExtension(fontname);
			return fontname;
		}
		string getImageName(ImageBind bind)
		{
			if (!mImages.ContainsKey(bind))
				return null;
			return mImages[bind];
		}
		/// <summary>
		/// Repeated binds keep their first name. A new name is "Im" plus the current count, then
		/// "_" plus the first index whose file does not yet exist; for example, the third image
		/// becomes Im2_1 when Im2_0.png is already in the folder.
		/// </summary>
		void AddImage(ImageBind bind)
		{
			if (mImages.ContainsKey(bind))
				return;
			int num = mImages.Count;
			string newimPath = "Im" + num.ToString();
			num = 0;
			while (File.Exists(PathFileName + newimPath + "_" + num.ToString() + this.ImageExtension))
				num++;
			newimPath = newimPath + "_" + num.ToString();
			mImages.Add(bind, newimPath);
		}
		/// <summary>
		/// Styles whose font file names match, ignoring case, share one glyph table, so two style
		/// objects for the same SHX file produce a single font in defs.
		/// </summary>
		grTextStyle GetShape(grTextStyle style)
		{
			if (mShapes.ContainsKey(style))
				return style;
			foreach (var at in mShapes)
			{
				if (String.Compare(getFontFileName(at.Key), getFontFileName(style), true) == 0)
					return at.Key;
			}
			mShapes.Add(style, new char[65535]);
			return style;
		}
		void Addshape(grTextStyle style, string str)
		{
			// Only SHX text needs embedded glyphs; TrueType text relies on the family name alone.
			if (!style.IsSHX)
				return;
			grTextStyle tstyle = GetShape(style);
			var chars = mShapes[tstyle];
			var strnchars = str.ToCharArray();
			foreach (var nchar in strnchars)
				chars[(int)nchar] = nchar;
		}
		/// <summary>
		/// we propose 2000
		/// </summary>
		public override int CurveResolution
		{
			get { return 2000; }
		}
		/// <summary>
		/// draw a line from sp to ep
		/// </summary>
		/// <param name="sp"></param>
		/// <param name="ep"></param>
		public override void DrawLine(object sender, gPoint sp, gPoint ep)
		{
			if (IsScanMode)
				return;
			// A non-solid line type under this highlight filter is handed to the line type, which
			// draws the pattern itself; otherwise the segment becomes a two-point polyline.
			if (!PenStyle.LineType.IsDrawSolid(this) && highLightFilter == HighLightFilter.TransparentWhenNoLineType)
			{
				PenStyle.LineType.DrawLine(sender, this, sp, ep, 0, true);
				return;
			}
			gPoints pts = new gPoints();
			pts.Add(sp);
			pts.Add(ep);
			DrawPLine(sender, pts);
		}
		/// <summary>
		/// starts the drawing session
		/// </summary>
		public override void StartDraw(bool updateproperties)
		{
			// The root element and defs are written only in the write pass, before any drawing, so
			// glyphs recorded by the scan exist before text refers to them; viewBox uses
			// UpperLeft, Width and Height.
			if (!IsScanMode)
			{
				m_XmlWriter.WriteStartDocument();
				m_XmlWriter.WriteStartElement("svg", "http://www.w3.org/2000/svg");
				m_XmlWriter.WriteAttributeString("xmlns", "xlink", null, "http://www.w3.org/1999/xlink");
				m_XmlWriter.WriteAttributeString("xmlns", "ev", null, "http://www.w3.org/2001/xml-events");
				WriteAttributeString("version", "1.1");
				WriteAttributeString("baseProfile", "full");
				WriteAttributeString("viewBox", UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " " + Width.ToString() + " " + Height.ToString());

				WriteAttributeString("stroke-linecap", "round");
				WriteAttributeString("stroke-linejoin", "round");
				WriteAttributeString("fill-rule", "evenodd");
				writedefsAndFonts();
			}
			base.StartDraw(updateproperties);//this should be always called first except the IsScanMode case or some variables handled in the base class will be omitted
			// Pushing an identity matrix here is balanced by the PopMatrix in EndDraw.
			PushMatrix(new VectorDraw.Geometry.Matrix());
		}
		/// <summary>
		///ends the Drawing Session
		/// </summary>
		public override void EndDraw()
		{
			PopMatrix();
			base.EndDraw();
			if (IsScanMode)
				return;
			// The open pen group has to close before the svg root element can close.
			WriteEndPen();
			WriteEndElement();
			m_XmlWriter.WriteEndDocument();
			m_XmlWriter.Close();
		}
		/// <summary>
		/// This event is fired whenever somebody changes the pen style
		/// </summary>
		/// <param name="previousPen"></param>
		public override void PenStyleChanged(vdGdiPenStyle previousPen)
		{
			// The base call runs first so that PenStyle already holds the new pen. A new group is
			// opened only when the color or pixel width differs, or when there was no previous
			// pen.
			base.PenStyleChanged(previousPen);
			if (IsScanMode || !Started)
				return;
			double p = PenStyle.GetPixelWidth(this);
			double helper = p;
			if (previousPen != null)
			{
				helper = previousPen.GetPixelWidth(this);
				if (previousPen.color.Equals(PenStyle.color) && p == helper)
					return;
			}
			WriteStartCurrentPen();
		}
		/// <summary>
		/// if clipping rectangle is changed then this event is fired,also clipping without rectangle is available the ispop is false when a new clippingbox is put
		/// </summary>
		/// <param name="ispop"></param>
		public override void OnUpdateClipping(bool ispop)
		{
			if (IsScanMode || !Started)
				return;
			vdArray<gPoints> plines = ClippingRegion.GetPolygons();
			if (plines == null)
				return;
			// A pop closes the "g" opened by an earlier push.
			if (ispop)
			{
				WriteEndElement();
				return;
			}
			// Each clip polygon is moved from view to pixel space and closed with z; the "g" that
			// uses it stays open until the matching pop.
			WriteStartElement("clipPath");
			string id = "clipId" + pathid.ToString();
			pathid++;
			WriteAttributeString("id", id);
			foreach (gPoints pl in plines)
			{
				var pn = View2PixelMatrix.Transform(pl, false);
				WriteStartElement("path");
				WriteAttributeString("d", "M" + gPointsToString(pn, DoublePrecisionFormat) + " z");
				WriteEndElement();
			}
			WriteEndElement();
			WriteStartElement("g");
			WriteAttributeString("clip-path", "url(#" + id + ")");
			WriteAttributeString("fill", "none");
		}
		/// <summary>
		/// a pixel perfect line 
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="p2"></param>
		public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
		{
			if (IsScanMode)
				return;
			// Points are written without any transform, as pixel coordinates.
			gPoints p = new gPoints();
			p.Add(p1);
			p.Add(p2);
			WriteStartElement("polyline");
			WriteAttributeString("points", gPointsToString(p, DoublePrecisionFormat));
			WriteEndElement();
		}
		/// <summary>
		/// joines a set of points p[0],...points.Last
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="points"></param>
		public override void DrawPLine(object sender, gPoints points)
		{
			if (IsScanMode)
				return;
			if (!PenStyle.LineType.IsDrawSolid(this) && highLightFilter == HighLightFilter.TransparentWhenNoLineType)
			{
				PenStyle.LineType.DrawPLine(sender, this, points, 0);
				return;
			}
			// Working on a copy keeps the caller's points unchanged when they are transformed to
			// pixels.
			gPoints np = new gPoints();
			np.AddRange(points);
			World2Pixelmatrix.Transform(np);
			WriteStartElement("polyline");
			WriteAttributeString("points", gPointsToString(np, DoublePrecisionFormat));
			WriteEndElement();
		}
		/// <summary>
		/// clear the background with this color
		/// </summary>
		/// <param name="color"></param>
		public override void Clear(Color color, bool applyGradient)
		{
			// The base call runs in scan mode too; the filled rectangle covers exactly the viewBox
			// set in StartDraw.
			base.Clear(color, applyGradient);
			if (IsScanMode)
				return;
			WriteStartElement("g");
			WriteAttributeString("fill", SystemColorToString(color));
			WriteAttributeString("stroke", "none");
			WriteStartElement("path");
			WriteAttributeString("d", "M" + UpperLeft.X.ToString() + "," + UpperLeft.Y.ToString() + " " +
			(UpperLeft.X + Width).ToString() + "," + UpperLeft.Y.ToString() + " " +
			(UpperLeft.X + Width).ToString() + "," + (UpperLeft.Y + Height).ToString() + " " +
			UpperLeft.X.ToString() + "," + (UpperLeft.Y + Height).ToString() + " " +
			UpperLeft.X.ToString() + "," + UpperLeft.Y.ToString() + "  z"
				);
			WriteEndElement();
			WriteEndElement();
		}
		/// <summary>
		/// we have to draw a polygon fill it with the material
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ptype"></param>
		/// <param name="inpoints"></param>
		public override void DrawSolidPolygon(object sender, gPoints inpoints, PolygonType ptype)
		{
			// Material fills come first, even in scan mode, where DrawImagePattern only registers
			// the image.
			if (DrawImagePattern(sender, inpoints, ptype))
				return;
			if (IsScanMode)
				return;
			// The TriangleStrip flag is passed to Transform, and the path is filled with the pen
			// color, while the root's even-odd fill rule governs any holes.
			var points = World2Pixelmatrix.Transform(inpoints, ptype == PolygonType.TriangleStrip);
			WriteStartElement("g");
			WriteAttributeString("fill", SystemColorToString(SystemPenColor));
			WriteAttributeString("stroke", "none");
			WriteStartElement("path");
			WriteAttributeString("d", "M" + gPointsToString(points, DoublePrecisionFormat) + " z");
			WriteEndElement();
			WriteEndElement();
		}
		/// <summary>
		/// draw an image along polygon filling up with that
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="inpoints"></param>
		/// <param name="ptype"></param>
		bool DrawImagePattern(object sender, gPoints inpoints, PolygonType ptype)
		{
			// Tiles the material image over the polygon: ig maps world space to unit image space,
			// and its scales times the image size give the tile size in world units. wildMat
			// removes the material offset and rotation so the tiles lie on an axis-aligned grid.
			if (PenStyle.MaterialBind == null || !PenStyle.MaterialBind.IsValid())
				return false;
			if (IsScanMode)
			{
				AddImage(PenStyle.MaterialBind);
				return true;
			}
			//first find material to object rotation
			Matrix ig = new Matrix();
			ig.ScaleMatrix(1.0 / PenStyle.MaterialBind.Width, 1.0 / PenStyle.MaterialBind.Height, 1);
			ig.Multiply(PenStyle.MaterialMatrix.GetInvertion());
			double defaultXScale = ig.Properties.Scales.x * PenStyle.MaterialBind.Width;
			double defaultYScale = ig.Properties.Scales.y * PenStyle.MaterialBind.Height;
			double rotation = ig.Properties.Zangle;
			gPoint shift = ig.Properties.Offset;
			Matrix wildMat = new Matrix();
			wildMat.TranslateMatrix(shift * -1);
			wildMat.RotateZMatrix(-rotation);
			//first bounding box on wild coordinates
			var points = wildMat.Transform(inpoints, ptype == PolygonType.TriangleStrip);
			var boundingBoxinimageCoordinates = points.GetBox();

			gPoint minbx = new gPoint(boundingBoxinimageCoordinates.Min);
			// Steps back to a tile boundary at or before the box minimum; for example, a minimum
			// of 7 with tile size 3 gives 7 - (1 + 3) = 3, and -7 gives -7 - (-1 + 3) = -9.
			minbx -= new gPoint(minbx.x % defaultXScale + defaultXScale, minbx.y % defaultYScale + defaultYScale);
			Matrix wild2PixelMat = wildMat.GetInvertion();
			PushMatrix(wild2PixelMat);
			// Intersecting the clip with the polygon trims tiles at its edges; the matching
			// PopClipPerigram and PopMatrix come after the loops.
			PushClipPerigram(CurrentMatrix, points, VectorDraw.Geometry.GpcWrapper.ClippingOperation.GPC_INT);
			Matrix transMat = new Matrix();
			// Each tile is drawn by DrawImage under its own pushed translation, which is popped
			// straight after.
			for (double k = minbx.x; k < boundingBoxinimageCoordinates.Max.x; k = k + defaultXScale)
				for (double l = minbx.y; l < boundingBoxinimageCoordinates.Max.y; l = l + defaultYScale)
				{
					transMat.IdentityMatrix();
					transMat.TranslateMatrix(new gPoint(k, l));
					PushMatrix(transMat);
					DrawImage(sender, PenStyle.MaterialBind, defaultXScale, defaultYScale);
					PopMatrix();
				}
			PopClipPerigram();
			PopMatrix();
			return true;
		}
		/// <summary>
		/// draws a string into a predefined textBox this box can be with Zero values if so the box has to be evaluated by yourself,also an extra grTextStyleExtra can be passed to be drawn 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="style"></param>
		/// <param name="str"></param>
		/// <param name="textBox"></param>
		public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
		{
			if (IsScanMode)
			{
				// The scan only records which characters each SHX style needs for the defs fonts.
				Addshape(style, str);
				return;
			}
			var realextra = extra;
			if (realextra == null)
				realextra = style.Extra;
			// When no box is given, it is computed from the string and the effective extra style.
			var box = new Box((textBox != null) ? textBox : style.GetBaseTextBox(str, realextra));
			//draw scribe strings
			if (realextra.IsUnderLine)
				DrawLine(this, new gPoint(box.Left, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY));
			if (realextra.IsStrikeOut)
				DrawLine(this, new gPoint(box.Left, (box.Top + box.Bottom) / 2), new gPoint(box.Right, (box.Top + box.Bottom) / 2));
			if (realextra.IsOverLine)
				DrawLine(this, new gPoint(box.Left, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY));
			string matstring = null;
			Matrix final = new Matrix();
			// TrueType text is moved by its top-left offsets and ascent, then scaled by EmHeight
			// because the element uses font-size 1. SHX text is moved down by half its descent and
			// not scaled.
			if (!style.IsSHX)
			{
				final.TranslateMatrix(style.TopLeftOffsetX, -(style.TopLeftOffsetY + style.Ascent), 0);
				final.Multiply(CurrentMatrix);
				final.Multiply(View2PixelMatrix);
				matstring = Matrix2dString(final, style.EmHeight, DoublePrecisionFormat8);//unit has been propagated to textheight our font size is 1
			}
			else
			{
				final.TranslateMatrix(0, - style.Descent / 2, 0);//unit has been propagated to textheight our font size is 1
				final.Multiply(CurrentMatrix);
				final.Multiply(View2PixelMatrix);
				matstring = Matrix2dString(final, 1, DoublePrecisionFormat8);
			}
			if (matstring == null)
				return;
			WriteStartElement("g");
			// TrueType text is filled. SHX glyph paths are open strokes, so they are stroked and
			// left unfilled.
			if (!style.IsSHX)
			{
				WriteAttributeString("fill", SystemColorToString(SystemPenColor));
				WriteAttributeString("stroke", "none");
			}
			else
			{
				WriteAttributeString("fill", "none");
				WriteAttributeString("stroke", SystemColorToString(SystemPenColor));
			}
			WriteStartElement("text");
			WriteAttributeString("transform", matstring);
			if (style.IsSHX)
			{
				string fontfilename = getFontFileName(style);
				WriteAttributeString("font-family", fontfilename);
			}
			else
				WriteAttributeString("font-family", style.FontFamily.Name);
			WriteAttributeString("font-size", "1.0" );
			// WriteString escapes XML special characters in the text.
			m_XmlWriter.WriteString(str);
			WriteEndElement();
			WriteEndElement();
		}
		/// <summary>
		/// The format is always PNG, so ImageExtension always returns ".png".
		/// </summary>
		private ImageFormat imageFormat
		{
			get { return ImageFormat.Png; }
		}
		private string ImageExtension
		{
			get
			{
				if (ReferenceEquals(imageFormat, ImageFormat.Png))
					return ".png";
				if (ReferenceEquals(imageFormat, ImageFormat.Bmp))
					return ".bmp";
				if (ReferenceEquals(imageFormat, ImageFormat.Jpeg))
					return ".jpg";
				if (ReferenceEquals(imageFormat, ImageFormat.Gif))
					return ".png";
				if (ReferenceEquals(imageFormat, ImageFormat.Tiff))
					return ".tif";
				return ".bmp";
			}
		}
		/// <summary>
		/// you need to save the image as a file image adding its path
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="cImage"></param>
		/// <param name="cWidth"></param>
		/// <param name="cHeight"></param>
		public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
		{
			if (cImage == null || !cImage.IsValid())
				return;
			// The scan pass assigns the file name; in the write pass an image that did not get a
			// name is skipped.
			if (IsScanMode)
			{
				AddImage(cImage);
				return;
			}
			string imageName = getImageName(cImage);
			if (imageName == null)
				return;

			string path = PathFileName + imageName + ImageExtension;
			try
			{
				// An existing file with the same name is reused rather than overwritten.
				if (!File.Exists(path))
					cImage.Save(path, imageFormat, Palette.Background);
			}
			catch
			{
				try
				{
				 // If Save throws, a 24-bit RGB export is tried, and if that fails too no element
				 // is written.
				 cImage.Export(path, imageFormat, PixelFormat.Format24bppRgb, Palette.Background);
				}
				catch
				{
					return;
				}
			}
			// Scaling the unit image to cWidth by cHeight under the current world-to-pixel matrix
			// gives the transform for a 1x1 image element; the matrix is popped once the string is
			// built.
			Matrix cur = new Matrix();
			cur.ScaleMatrix(cWidth, cHeight, 1);
			PushMatrix(cur);
			var matstring = Matrix2dString(World2Pixelmatrix, 1, DoublePrecisionFormat8);
			PopMatrix();
			if (matstring == null)
				return;
			WriteStartElement("image");
			WriteAttributeString("width", "1");
			WriteAttributeString("height", "1");
			WriteAttributeString("transform", matstring);
			// The href is resolved against the SVG document's folder, while the file was saved
			// under PathFileName.
			m_XmlWriter.WriteAttributeString("xlink", "href", null, "./" + imageName + ImageExtension);
			WriteEndElement();	
		}
		/// <summary>
		/// if image has material then this method is called
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="cImage"></param>
		/// <param name="angle"></param>
		/// <param name="scale"></param>
		/// <param name="inpoints"></param>
		public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
		{
			// Builds a temporary pen whose material is this image, sized to its pixels times scale
			// and rotated by angle. MaterialMatrix holds the inverse because DrawImagePattern
			// inverts it again, and pushing and popping the pen restores the caller's style.
			vdGdiPenStyle style = new vdGdiPenStyle();
			style.CopyFrom(PenStyle);
			style.MaterialBind = cImage;
			Matrix mat = new Matrix();
			mat.ScaleMatrix(((double)cImage.Width) * scale, ((double)cImage.Height) * scale, 1);
			mat.RotateZMatrix(angle);
			style.MaterialMatrix = mat.GetInvertion();
			style.color = Color.White;
			PushPenstyle(style);
			DrawSolidPolygon(sender, inpoints, PolygonType.Polygon);
			PopPenstyle();
		}
	}
	#endregion
}

namespace ixdeTor
{
	/// <summary>
	/// Compile-time string constants whose values are copied into the code that uses them.
	/// </summary>
	internal static class Constants
	{
		internal const string BetaDescription =" Release";
		internal const string build = "6019";
		internal const string revision = "0";
		internal const string Standard = "6.1.6019.0";
		internal const string Converter = "3.0.6019.0";
	}
}

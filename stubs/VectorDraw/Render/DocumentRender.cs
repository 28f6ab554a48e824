// Stands in for the CAD engine's drawing of a document's figures through a render (VectorDraw.Professional.vdObjects.vdDocument's export to a render format and to raster images).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdObjects
{
	using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

	public partial class vdDocument
	{
		/// <summary>
		/// Renders the active layout's figures through the format into the file: one page of width x height pixels
		/// showing the figures' extents on a white background.
		/// </summary>
		public bool RenderToFile(RenderFormat format, string fileName, int width, int height)
		{
			Box ext;
			List<vdFigure> figures = ExportFigures(out ext);
			FigureDrawer drawer = new FigureDrawer();
			Action<vdRender> page = r => { foreach (vdFigure f in figures) drawer.Draw(r, f); };
			return format.RenderToFile(fileName, ext, width, height, Color.White, new Action<vdRender>[] { page });
		}

		/// <summary>
		/// Renders the active layout into the file through the render format plug-in of its extension (see
		/// <see cref="RenderFormatFor"/>): one page ImageSaveSize high. False when no plug-in writes the extension.
		/// </summary>
		public bool RenderToFile(string fileName)
		{
			RenderFormat format = RenderFormatFor(fileName);
			if (format == null) return false;
			Box ext;
			ExportFigures(out ext);
			Size size = ExportSize(ext);
			return RenderToFile(format, fileName, size.Width, size.Height);
		}

		/// <summary>The engine's render format plug-ins by file extension: classes of RenderFormats.dll.</summary>
		static readonly Dictionary<string, string> RenderFormatPlugins = new Dictionary<string, string> {
			{ ".pdf", "RenderFormats.PdfRender" }, { ".svg", "RenderFormats.SvgRender" } };

		/// <summary>
		/// A new render format for the file's extension (.pdf: PdfRender, .svg: SvgRender) from the plug-in assembly
		/// RenderFormats.dll in the engine's folder; null for another extension or when the plug-in is not there.
		/// </summary>
		public static RenderFormat RenderFormatFor(string fileName)
		{
			string type;
			if (!RenderFormatPlugins.TryGetValue(Path.GetExtension(fileName).ToLowerInvariant(), out type)) return null;
			string dll = Path.Combine(Path.GetDirectoryName(typeof(vdDocument).Assembly.Location), "RenderFormats.dll");
			if (!File.Exists(dll)) return null;
			return (RenderFormat)Activator.CreateInstance(Assembly.LoadFrom(dll).GetType(type, true));
		}

		/// <summary>
		/// Draws the active layout with the screen render on a white picture ImageSaveSize high and saves it in the image
		/// format; an icon is one 256 x 256 picture.
		/// </summary>
		public bool SaveImage(string fileName, ImageFormat format)
		{
			Box ext;
			List<vdFigure> figures = ExportFigures(out ext);
			bool icon = format.Equals(ImageFormat.Icon);
			Size size = icon ? new Size(256, 256) : ExportSize(ext);
			using (Bitmap bmp = new Bitmap(size.Width, size.Height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					vdGdiRender r = new vdGdiRender(g);
					r.SetView(ext, size.Width, size.Height);
					r.Clear(Color.White, false);
					FigureDrawer drawer = new FigureDrawer();
					foreach (vdFigure f in figures) drawer.Draw(r, f);
				}
				if (icon)
					using (Icon ico = Icon.FromHandle(bmp.GetHicon()))
					using (FileStream fs = File.Create(fileName)) ico.Save(fs);
				else bmp.Save(fileName, format);
			}
			return true;
		}

		/// <summary>The active layout's visible figures and their extents with a margin.</summary>
		List<vdFigure> ExportFigures(out Box ext)
		{
			List<vdFigure> figures = ActiveLayOut.Entities.FindAll(FigureDrawer.Shown);
			ext = new Box();
			foreach (vdFigure f in figures) ext.AddBox(ExtentsOf(f));
			ext.AddWidth(Math.Max(ext.Width, ext.Height) * 0.05);
			return figures;
		}

		/// <summary>ImageSaveSize high, as wide as the extents' proportions make it.</summary>
		Size ExportSize(Box ext)
		{
			int height = ImageSaveSize;
			return new Size(ext.Height > 0 ? Math.Max(1, (int)(height * ext.Width / ext.Height)) : height, height);
		}

		internal static Box ExtentsOf(vdFigure f)
		{
			vdInsert ins = f as vdInsert;
			if (ins != null && ins.Block != null)
			{
				Box e = new Box();
				foreach (vdFigure bf in ins.Block.Entities)
					if (!bf.Deleted && !(bf is vdAttribDef)) e.AddBox(ExtentsOf(bf));
				e.TransformBy(InsertMatrix(ins));
				return e;
			}
			vdImage im = f as vdImage;
			if (im == null) return f.BoundingBox;
			Box b = new Box();
			gPoint p = im.InsertionPoint, q = p.Polar(im.Rotation, im.Width);
			foreach (gPoint c in new[] { p, q, q.Polar(im.Rotation + Math.PI / 2, im.Height), p.Polar(im.Rotation + Math.PI / 2, im.Height) })
				b.AddPoint(c);
			return b;
		}

		/// <summary>Block coordinates to world coordinates of an insert.</summary>
		internal static Matrix InsertMatrix(vdInsert ins)
		{
			Matrix m = new Matrix();
			m.TranslateMatrix(-ins.Block.Origin.x, -ins.Block.Origin.y, -ins.Block.Origin.z);
			m.ScaleMatrix(ins.Xscale, ins.Yscale, ins.Zscale);
			m.RotateZMatrix(ins.Rotation);
			m.TranslateMatrix(ins.InsertionPoint);
			return m;
		}
	}

	/// <summary>
	/// Draws figures with their colours (an insert as its block's figures), keeping one text style and one image per
	/// source across the render's passes.
	/// </summary>
	internal class FigureDrawer
	{
		readonly Dictionary<string, grTextStyle> mStyles = new Dictionary<string, grTextStyle>();
		readonly Dictionary<string, ImageBind> mImages = new Dictionary<string, ImageBind>();

		/// <summary>True for a figure that is drawn: neither deleted nor hidden.</summary>
		internal static bool Shown(vdFigure f) { return !f.Deleted && f.visibility == vdFigure.VisibilityEnum.Visible; }

		/// <summary>Draws the figures that are shown.</summary>
		public void DrawShown(vdRender r, IEnumerable<vdFigure> figures)
		{
			foreach (vdFigure f in figures)
				if (Shown(f)) Draw(r, f);
		}

		static Color ColorOf(vdFigure f, vdColor c)
		{
			if (c.ByLayer && f.Layer != null) c = f.Layer.PenColor;
			Color col = Color.FromArgb(c.Red, c.Green, c.Blue);
			// white (the foreground colour) shows black on the white page
			return col.ToArgb() == Color.White.ToArgb() ? Color.Black : col;
		}

		public void Draw(vdRender r, vdFigure f)
		{
			vdGdiPenStyle pen = new vdGdiPenStyle();
			pen.color = ColorOf(f, f.PenColor);
			pen.PenWidth = f.PenWidth;
			r.PushPenstyle(pen);
			if (f is vdText) DrawText(r, (vdText)f);
			else if (f is vdImage) DrawImage(r, (vdImage)f);
			else if (f is vdInsert)
			{
				vdInsert ins = (vdInsert)f;
				if (ins.Block != null)
				{
					r.PushMatrix(vdDocument.InsertMatrix(ins));
					foreach (vdFigure bf in ins.Block.Entities)
						if (!bf.Deleted && !(bf is vdAttribDef)) Draw(r, bf);
					r.PopMatrix();
				}
			}
			else
			{
				gPoints pts = f.GetSamplePoints(r.CurveResolution, 0);
				IvdHatchFigure h = f as IvdHatchFigure;
				vdPolyline pl = f as vdPolyline;
				if (h != null && h.HatchProperties != null && h.HatchProperties.FillMode == VdConstFill.VdFillModeSolid && pts.Count > 2)
				{
					vdGdiPenStyle fill = new vdGdiPenStyle();
					fill.CopyFrom(pen);
					fill.color = ColorOf(f, h.HatchProperties.FillColor);
					r.PushPenstyle(fill);
					r.DrawSolidPolygon(f, pts, vdRender.PolygonType.Polygon);
					r.PopPenstyle();
				}
				if ((pl != null && pl.Flag == VdConstPlineFlag.PlFlagCLOSE) || f is vdRect || f is vdCircle && !(f is vdArc))
					pts.makeClosed();
				if (pts.Count > 1) r.DrawPLine(f, pts);
			}
			r.PopPenstyle();
		}

		void DrawText(vdRender r, vdText t)
		{
			if (string.IsNullOrEmpty(t.TextString)) return;   // an empty text draws nothing
			string font = t.Style != null ? t.Style.FontFile : "Arial";
			grTextStyle style;
			if (!mStyles.TryGetValue(font, out style)) mStyles[font] = style = new grTextStyle(font);
			Matrix m = new Matrix();
			m.TranslateMatrix(0, style.Ascent, 0);
			m.ScaleMatrix(t.Height / style.Ascent * t.WidthFactor, t.Height / style.Ascent, 1);
			m.RotateZMatrix(t.Rotation);
			m.TranslateMatrix(t.InsertionPoint);
			r.PushMatrix(m);
			r.DrawString(t, style, null, t.TextString, null);
			r.PopMatrix();
		}

		void DrawImage(vdRender r, vdImage im)
		{
			string file = im.ImageDefinition != null ? im.ImageDefinition.FileName : null;
			if (string.IsNullOrEmpty(file)) return;
			ImageBind bind;
			if (!mImages.TryGetValue(file, out bind))
				mImages[file] = bind = File.Exists(file) ? new ImageBind(file) : null;
			if (bind == null) return;
			Matrix m = new Matrix();
			m.RotateZMatrix(im.Rotation);
			m.TranslateMatrix(im.InsertionPoint);
			r.PushMatrix(m);
			r.DrawImage(im, bind, im.Width, im.Height);
			r.PopMatrix();
		}
	}
}

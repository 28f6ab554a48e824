// Stands in for the CAD engine's screen render (a vdRender drawing on a System.Drawing Graphics) and its GDI declarations (VectorDraw.Render.GDIDraw.GDI).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using VectorDraw.Geometry;

namespace VectorDraw.Render
{
	/// <summary>Draws the primitives on a Graphics in pixel coordinates.</summary>
	public partial class vdGdiRender : vdRender
	{
		readonly Graphics mGraphics;

		public vdGdiRender(Graphics graphics) { mGraphics = graphics; }

		PointF[] Pixels(gPoints pts)
		{
			VectorDraw.Geometry.Matrix m = World2Pixelmatrix;
			PointF[] r = new PointF[pts.Count];
			for (int i = 0; i < pts.Count; i++)
			{
				gPoint p = m.Transform(pts[i]);
				r[i] = new PointF((float)p.x, (float)p.y);
			}
			return r;
		}
		public override void Clear(Color color, bool applyGradient)
		{
			base.Clear(color, applyGradient);
			mGraphics.Clear(color);
		}
		public override void DrawPLine(object sender, gPoints points)
		{
			if (points.Count < 2) return;
			using (Pen pen = new Pen(SystemPenColor, (float)PenStyle.GetPixelWidth(this)))
				mGraphics.DrawLines(pen, Pixels(points));
		}
		public override void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype)
		{
			if (points.Count < 3) return;
			using (SolidBrush b = new SolidBrush(SystemPenColor))
				mGraphics.FillPolygon(b, Pixels(points));
		}
		public override void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
		{
			// the base line starts at (0, -Ascent) in text coordinates
			gPoints frame = new gPoints();
			frame.Add(new gPoint(0, -style.Ascent));
			frame.Add(new gPoint(1, -style.Ascent));
			frame.Add(new gPoint(0, 0));
			PointF[] p = Pixels(frame);
			float ascentPixels = (float)Math.Sqrt((p[2].X - p[0].X) * (p[2].X - p[0].X) + (p[2].Y - p[0].Y) * (p[2].Y - p[0].Y));
			if (ascentPixels < 1) return;
			using (GraphicsPath path = new GraphicsPath())
			using (SolidBrush b = new SolidBrush(SystemPenColor))
			{
				float em = ascentPixels * style.EmHeight / (float)style.Ascent;
				path.AddString(str, style.FontFamily, (extra ?? style.Extra).Bold ? (int)FontStyle.Bold : (int)FontStyle.Regular, em, new PointF(0, -ascentPixels), StringFormat.GenericTypographic);
				using (System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix())
				{
					m.Rotate((float)(Math.Atan2(p[1].Y - p[0].Y, p[1].X - p[0].X) * 180 / Math.PI));
					m.Translate(p[0].X, p[0].Y, MatrixOrder.Append);
					path.Transform(m);
				}
				mGraphics.FillPath(b, path);
			}
		}
		public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
		{
			if (cImage == null || !cImage.IsValid()) return;
			gPoints corners = new gPoints();
			corners.Add(new gPoint(0, cHeight));
			corners.Add(new gPoint(cWidth, cHeight));
			corners.Add(new gPoint(0, 0));
			mGraphics.DrawImage(cImage.Image, Pixels(corners));
		}
	}
}

namespace VectorDraw.Render.GDIDraw
{
	/// <summary>The gdi32 device context calls that metafile export uses.</summary>
	public static partial class GDI
	{
		[DllImport("gdi32.dll", EntryPoint = "CreateDC", CharSet = CharSet.Auto)]
		public static extern IntPtr IntCreateDC(string driver, string device, string output, IntPtr devMode);
		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hdc);
	}
}

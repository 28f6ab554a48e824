// Stands in for the CAD engine's pen, line type, image and palette types of its render layer (VectorDraw.Render).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using VectorDraw.Geometry;

namespace VectorDraw.Render
{
	public partial class vdGdiPenStyle
	{
		public Color color = Color.Black;
		/// <summary>Pen width in view units; 0 draws one pixel wide.</summary>
		public double PenWidth;
		/// <summary>255 is opaque.</summary>
		public int AlphaBlending = 255;
		public grLineType LineType = new grLineType();
		public ImageBind MaterialBind;
		public Matrix MaterialMatrix = new Matrix();

		public void CopyFrom(vdGdiPenStyle p)
		{
			color = p.color;
			PenWidth = p.PenWidth;
			AlphaBlending = p.AlphaBlending;
			LineType = p.LineType;
			MaterialBind = p.MaterialBind;
			MaterialMatrix = new Matrix(p.MaterialMatrix);
		}
		public double GetPixelWidth(vdRender render)
		{
			if (PenWidth <= 0) return 1.0;
			return Math.Max(1.0, PenWidth / render.PixelSize);
		}
	}

	/// <summary>The line type a pen draws with; this engine draws every line type solid.</summary>
	public partial class grLineType
	{
		public bool IsDrawSolid(vdRender render) { return true; }
		public void DrawLine(object sender, vdRender render, gPoint sp, gPoint ep, double startOffset, bool isPixelLine)
		{
			gPoints pts = new gPoints();
			pts.Add(sp);
			pts.Add(ep);
			DrawPLine(sender, render, pts, startOffset);
		}
		public void DrawPLine(object sender, vdRender render, gPoints pts, double startOffset)
		{
			render.DrawPLine(sender, pts);
		}
	}

	public partial class Palette
	{
		/// <summary>The colour that transparent image pixels are flattened onto.</summary>
		public static Color Background = Color.White;
	}

	/// <summary>An image a render draws (a bitmap bound to a drawing).</summary>
	public partial class ImageBind
	{
		public ImageBind(Image image) { Image = image; }
		public ImageBind(string fileName) { Image = System.Drawing.Image.FromFile(fileName); FileName = fileName; }

		public Image Image { get; private set; }
		public string FileName { get; private set; }
		public int Width { get { return Image == null ? 0 : Image.Width; } }
		public int Height { get { return Image == null ? 0 : Image.Height; } }
		public bool IsValid() { return Image != null && Width > 0 && Height > 0; }

		/// <summary>Saves the image flattened onto the background colour.</summary>
		public void Save(string path, ImageFormat format, Color background)
		{
			using (FileStream fs = File.Create(path)) Save(fs, format, background);
		}
		public void Save(Stream stream, ImageFormat format, Color background)
		{
			Export(stream, format, PixelFormat.Format24bppRgb, background);
		}
		public void Export(string path, ImageFormat format, PixelFormat pixelFormat, Color background)
		{
			using (FileStream fs = File.Create(path)) Export(fs, format, pixelFormat, background);
		}
		public void Export(Stream stream, ImageFormat format, PixelFormat pixelFormat, Color background)
		{
			using (Bitmap bmp = new Bitmap(Width, Height, pixelFormat))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(background);
					g.DrawImage(Image, 0, 0, Width, Height);
				}
				bmp.Save(stream, format);
			}
		}
	}
}

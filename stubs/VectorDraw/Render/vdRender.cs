// Stands in for the CAD engine's render base (VectorDraw.Render.vdRender): the matrix, pen and clip stacks and the
// overridable primitives that a render format implements.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using VectorDraw.Generics;
using VectorDraw.Geometry;

namespace VectorDraw.Render
{
	/// <summary>
	/// Coordinates: figures draw in object coordinates; <see cref="CurrentMatrix"/> takes them to view coordinates
	/// (the stack of pushed matrices over the view matrix) and <see cref="View2PixelMatrix"/> to pixels (y down, origin
	/// at the page's upper left).
	/// </summary>
	public partial class vdRender
	{
		public enum PolygonType
		{
			Polygon = 0,
			ptIrregular = Polygon,
			TriangleStrip = 1,
			ptCurve = TriangleStrip,
		}
		public enum HighLightFilter
		{
			off = 0,
			TransparentWhenNoLineType = off,
			filter = 1,
		}

		public const string DoublePrecisionFormat = "0.####";
		public const string DoublePrecisionFormat2 = "0.##";
		public const string DoublePrecisionFormat4 = "0.####";
		public const string DoublePrecisionFormat8 = "0.########";
		public static bool PenCapsSquare = false;

		protected HighLightFilter highLightFilter = HighLightFilter.off;
		protected int mCurrentPage = -1;
		readonly List<Matrix> mMatrices = new List<Matrix>();
		readonly List<vdGdiPenStyle> mPens = new List<vdGdiPenStyle>();
		readonly List<vdClipRegion> mClips = new List<vdClipRegion>();
		Matrix mViewMatrix = new Matrix();
		Matrix mView2Pixel = new Matrix();
		double mPixelSize = 1;

		public vdRender()
		{
			mPens.Add(new vdGdiPenStyle());
		}

		public Point UpperLeft { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Started { get; private set; }
		public int NumPages { get; set; } = 1;
		public int CurrentPage { get { return mCurrentPage; } }
		/// <summary>View units per pixel.</summary>
		public double PixelSize { get { return mPixelSize; } }
		public bool DrawOutlineText { get; set; }
		public Color BackgroundColor { get; private set; } = Color.White;

		/// <summary>Maps the window (world coordinates) onto a width x height pixel page, keeping the aspect ratio.</summary>
		public void SetView(Box window, int width, int height)
		{
			Width = width;
			Height = height;
			double sx = window.Width > 0 ? window.Width / width : 1;
			double sy = window.Height > 0 ? window.Height / height : 1;
			mPixelSize = Math.Max(sx, sy);
			gPoint mid = window.IsEmpty ? new gPoint() : window.MidPoint;
			mViewMatrix = new Matrix();
			mViewMatrix.TranslateMatrix(-mid.x, -mid.y, -mid.z);
			mView2Pixel = new Matrix();
			mView2Pixel.ScaleMatrix(1 / mPixelSize, -1 / mPixelSize, 1 / mPixelSize);
			mView2Pixel.TranslateMatrix(UpperLeft.X + width / 2.0, UpperLeft.Y + height / 2.0, 0);
		}

		public Matrix View2PixelMatrix { get { return mView2Pixel; } }
		public Matrix CurrentMatrix { get { return mMatrices.Count == 0 ? mViewMatrix : mMatrices[mMatrices.Count - 1]; } }
		public Matrix World2Pixelmatrix
		{
			get
			{
				Matrix m = new Matrix(CurrentMatrix);
				m.Multiply(mView2Pixel);
				return m;
			}
		}
		/// <summary>Pushes a transformation that is applied before the current one.</summary>
		public void PushMatrix(Matrix m)
		{
			Matrix top = new Matrix(m);
			top.Multiply(CurrentMatrix);
			mMatrices.Add(top);
		}
		public void PopMatrix()
		{
			if (mMatrices.Count > 0) mMatrices.RemoveAt(mMatrices.Count - 1);
		}

		public vdGdiPenStyle PenStyle { get { return mPens[mPens.Count - 1]; } }
		public Color SystemPenColor { get { return PenStyle.color; } }
		public void PushPenstyle(vdGdiPenStyle pen)
		{
			vdGdiPenStyle prev = PenStyle;
			mPens.Add(pen);
			PenStyleChanged(prev);
		}
		public void PopPenstyle()
		{
			if (mPens.Count < 2) return;
			vdGdiPenStyle prev = PenStyle;
			mPens.RemoveAt(mPens.Count - 1);
			PenStyleChanged(prev);
		}

		public vdClipRegion ClippingRegion { get { return mClips.Count == 0 ? null : mClips[mClips.Count - 1]; } }
		/// <summary>Clips the following drawing to the polygon (object coordinates taken to view by the matrix).</summary>
		public void PushClipPerigram(Matrix m, gPoints polygon, GpcWrapper.ClippingOperation op)
		{
			vdClipRegion r = new vdClipRegion();
			r.Polygons.AddItem(m.Transform(polygon, false));
			mClips.Add(r);
			OnUpdateClipping(false);
		}
		public void PopClipPerigram()
		{
			if (mClips.Count == 0) return;
			OnUpdateClipping(true);
			mClips.RemoveAt(mClips.Count - 1);
		}

		public virtual bool IsScanMode { get { return false; } }
		public virtual int CurveResolution { get { return 64; } }
		public virtual float DpiY { get { return 96f; } }
		public virtual string PathFileName { get; set; }

		public virtual void StartDraw(bool updateproperties)
		{
			Started = true;
			mCurrentPage = -1;
			PenStyleChanged(null);
		}
		public virtual void EndDraw() { Started = false; }
		public virtual void StartPage() { }
		public virtual void EndPage() { }
		public virtual void PenStyleChanged(vdGdiPenStyle previousPen) { }
		public virtual void OnUpdateClipping(bool ispop) { }
		public virtual void Clear(Color color, bool applyGradient) { BackgroundColor = color; }
		public virtual void DrawLine(object sender, gPoint sp, gPoint ep)
		{
			gPoints pts = new gPoints();
			pts.Add(sp);
			pts.Add(ep);
			DrawPLine(sender, pts);
		}
		public virtual void DrawPLine(object sender, gPoints points) { }
		public virtual void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2) { }
		public virtual void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype) { }
		public virtual void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox) { }
		public virtual void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight) { }
		public virtual void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints points) { }
	}

	/// <summary>The clip polygons in force, in view coordinates.</summary>
	public partial class vdClipRegion
	{
		public vdArray<gPoints> Polygons = new vdArray<gPoints>();
		public vdArray<gPoints> GetPolygons() { return Polygons.Count == 0 ? null : Polygons; }
	}

	/// <summary>A render that writes a file format; <see cref="RenderToFile"/> drives it through the protocol.</summary>
	public partial class RenderFormat : vdRender
	{
		public string Title { get; set; } = "";
		public string Subject { get; set; } = "";
		public string Author { get; set; } = "";

		public virtual void InitializeStream(Stream stream) { }
		/// <summary>Writes the stream's bytes to the file (a null stream writes nothing).</summary>
		public virtual bool StreamToFile(MemoryStream stream, string filename)
		{
			if (stream == null) return true;
			File.WriteAllBytes(filename, stream.ToArray());
			return true;
		}

		/// <summary>
		/// Renders pages of width x height pixels showing the window: a scan pass (no stream) that lets the format
		/// collect fonts and images, then the writing pass into memory, then <see cref="StreamToFile"/>.
		/// Each page starts cleared with the background colour; the page's action draws on this render.
		/// </summary>
		public bool RenderToFile(string filename, Box window, int width, int height, Color background, IList<Action<vdRender>> pages)
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
			PathFileName = dir + Path.DirectorySeparatorChar;
			SetView(window, width, height);
			NumPages = pages.Count;
			InitializeStream(null);
			DrawPass(background, pages);
			MemoryStream ms = new MemoryStream();
			InitializeStream(ms);
			DrawPass(background, pages);
			return StreamToFile(ms, filename);
		}
		void DrawPass(Color background, IList<Action<vdRender>> pages)
		{
			StartDraw(true);
			foreach (Action<vdRender> page in pages)
			{
				StartPage();
				Clear(background, false);
				page(this);
				EndPage();
			}
			EndDraw();
		}
	}
}

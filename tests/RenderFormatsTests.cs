using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using RenderFormats;
using VectorDraw.Geometry;
using VectorDraw.Render;
using Xunit;

public class RenderFormatsTests
{
	static string TempDir()
	{
		string d = Path.Combine(Path.GetTempPath(), "RenderFormatsTests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		return d;
	}

	static string Run(string exe, string args)
	{
		ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		using (Process p = Process.Start(psi))
		{
			string o = p.StandardOutput.ReadToEnd();
			string e = p.StandardError.ReadToEnd();
			p.WaitForExit();
			Assert.True(p.ExitCode == 0 && e == "", exe + " " + args + ": " + e);
			return o;
		}
	}

	// The decompressed text of the PDF's FlateDecode streams.
	static string PdfStreams(string pdf)
	{
		byte[] d = File.ReadAllBytes(pdf);
		string text = System.Text.Encoding.GetEncoding(28591).GetString(d), all = "";
		for (int i = text.IndexOf("/FlateDecode"); i >= 0; i = text.IndexOf("/FlateDecode", i + 1))
		{
			int start = text.IndexOf("stream\n", i) + 7;
			using (var z = new System.IO.Compression.DeflateStream(new MemoryStream(d, start + 2, d.Length - start - 2), System.IO.Compression.CompressionMode.Decompress))
			using (var r = new StreamReader(z, System.Text.Encoding.GetEncoding(28591)))
				all += r.ReadToEnd();
		}
		return all;
	}

	static gPoints Pts(params double[] xy)
	{
		gPoints p = new gPoints();
		for (int i = 0; i < xy.Length; i += 2) p.Add(new gPoint(xy[i], xy[i + 1]));
		return p;
	}

	static ImageBind BlueImage()
	{
		Bitmap b = new Bitmap(16, 8);
		using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Blue);
		return new ImageBind(b);
	}

	// A drawing on a 100 x 100 window: a line, a polyline, a red square (10,70)-(40,95), a text and a blue image (60,20)-(90,35).
	static void Drawing(vdRender r, grTextStyle style, string text, ImageBind image)
	{
		r.DrawLine(null, new gPoint(0, 0), new gPoint(100, 0));
		r.DrawPLine(null, Pts(0, 10, 50, 60, 100, 10));
		vdGdiPenStyle red = new vdGdiPenStyle { color = Color.Red };
		r.PushPenstyle(red);
		r.DrawSolidPolygon(null, Pts(10, 70, 40, 70, 40, 95, 10, 95), vdRender.PolygonType.Polygon);
		r.PopPenstyle();
		Matrix m = new Matrix();
		m.TranslateMatrix(0, style.Ascent, 0);
		m.ScaleMatrix(8 / style.Ascent, 8 / style.Ascent, 1);
		m.TranslateMatrix(50, 80, 0);
		r.PushMatrix(m);
		r.DrawString(null, style, null, text, null);
		r.PopMatrix();
		m = new Matrix();
		m.TranslateMatrix(60, 20, 0);
		r.PushMatrix(m);
		r.DrawImage(null, image, 30, 15);
		r.PopMatrix();
	}

	static bool Render(RenderFormat f, string file, int pages, string text)
	{
		ImageBind image = BlueImage();
		grTextStyle style = new grTextStyle("Arial");
		List<Action<vdRender>> list = new List<Action<vdRender>>();
		for (int i = 0; i < pages; i++) list.Add(r => Drawing(r, style, text, image));
		return f.RenderToFile(file, new Box(new gPoint(0, 0), new gPoint(100, 100)), 200, 200, Color.White, list);
	}

	static bool Near(Color c, int r, int g, int b) => Math.Abs(c.R - r) < 60 && Math.Abs(c.G - g) < 60 && Math.Abs(c.B - b) < 60;

	[Fact]
	public void PdfOfADrawingIsReadAndRendered()
	{
		string dir = TempDir(), pdf = Path.Combine(dir, "d.pdf");
		Assert.True(Render(new PdfRender { Title = "Plan" }, pdf, 1, "Hello"));
		string info = Run("pdfinfo", pdf);
		Assert.Matches(@"Pages:\s+1\n", info);
		Assert.Matches(@"Title:\s+Plan\n", info);
		Assert.Matches(@"Page size:\s+200 x 200 pts", info);
		Run("pdftoppm", "-r 72 -png " + pdf + " " + Path.Combine(dir, "p"));
		using (Bitmap b = new Bitmap(Path.Combine(dir, "p-1.png")))
		{
			Assert.True(Near(b.GetPixel(50, 35), 255, 0, 0), "red square at pixel (50,35)");
			Assert.True(Near(b.GetPixel(150, 145), 0, 0, 255), "blue image at pixel (150,145)");
			Assert.True(Near(b.GetPixel(190, 100), 255, 255, 255), "white background");
			Assert.True(b.GetPixel(100, 80).R < 160, "polyline apex at pixel (100,80)");
		}
	}

	[Fact]
	public void SvgOfADrawingParses()
	{
		string dir = TempDir(), svg = Path.Combine(dir, "d.svg");
		Assert.True(Render(new SvgRender(), svg, 1, "Hello"));
		XmlDocument doc = new XmlDocument();
		doc.Load(svg);
		XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
		ns.AddNamespace("s", "http://www.w3.org/2000/svg");
		Assert.Equal("svg", doc.DocumentElement.LocalName);
		Assert.Equal(2, doc.SelectNodes("//s:polyline", ns).Count);
		Assert.Equal("0,200 200,200 ", doc.SelectNodes("//s:polyline", ns)[0].Attributes["points"].Value);
		Assert.Equal("Hello", doc.SelectSingleNode("//s:text", ns).InnerText);
		Assert.NotNull(doc.SelectSingleNode("//s:g[@fill='rgb(255,0,0)']/s:path", ns));
		XmlNode img = doc.SelectSingleNode("//s:image", ns);
		string href = img.Attributes["href", "http://www.w3.org/1999/xlink"].Value;
		using (Bitmap b = new Bitmap(Path.Combine(dir, href)))
			Assert.Equal(new Size(16, 8), b.Size);
	}

	[Fact]
	public void PdfEscapesTextAndInfoStrings()
	{
		string dir = TempDir(), pdf = Path.Combine(dir, "e.pdf");
		Assert.True(Render(new PdfRender { Title = @"1) a\b", Author = "Müller (ed." }, pdf, 1, @"x(y)\z"));
		string info = Run("pdfinfo", pdf);
		Assert.Matches(@"Title:\s+1\) a\\b\n", info);
		Assert.Matches(@"Author:\s+Müller \(ed\.\n", info);
		Run("pdftoppm", "-r 10 -png " + pdf + " " + Path.Combine(dir, "p"));
		Assert.Contains(@"(x\(y\)\\z) Tj", PdfStreams(pdf));
	}

	[Fact]
	public void ImagesAreWrittenOncePerBinding()
	{
		ImageBind blue = BlueImage(), green = new ImageBind(new Bitmap(4, 4)), none = new ImageBind((Image)null);
		Action<vdRender> page = r =>
		{
			r.DrawImage(null, blue, 10, 5);
			r.DrawImage(null, blue, 20, 10);
			r.DrawImage(null, green, 5, 5);
			r.DrawImage(null, none, 5, 5);
		};
		string dir = TempDir(), pdf = Path.Combine(dir, "i.pdf"), svg = Path.Combine(dir, "i.svg");
		Box window = new Box(new gPoint(0, 0), new gPoint(50, 50));
		Assert.True(new PdfRender().RenderToFile(pdf, window, 100, 100, Color.White, new[] { page }));
		Assert.True(new SvgRender().RenderToFile(svg, window, 100, 100, Color.White, new[] { page }));
		string[] lines = Run("pdfimages", "-list " + pdf).Split('\n');
		Assert.Equal(3, Array.FindAll(lines, l => l.Contains(" image ")).Length);
		Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(28591)), "/Subtype /Image").Count);
		XmlDocument doc = new XmlDocument();
		doc.Load(svg);
		Assert.Equal(3, doc.GetElementsByTagName("image").Count);
		Assert.Equal(new[] { "Im0_0.png", "Im1_0.png" }, Array.ConvertAll(Directory.GetFiles(dir, "*.png"), Path.GetFileName).OrderBy(n => n));
	}

	[Fact]
	public void PdfHasOnePagePerDrawnPage()
	{
		string dir = TempDir(), pdf = Path.Combine(dir, "m.pdf");
		Assert.True(Render(new PdfRender(), pdf, 3, "Page"));
		Assert.Matches(@"Pages:\s+3\n", Run("pdfinfo", pdf));
		Run("pdftoppm", "-r 72 -png " + pdf + " " + Path.Combine(dir, "p"));
		for (int i = 1; i <= 3; i++)
			using (Bitmap b = new Bitmap(Path.Combine(dir, "p-" + i + ".png")))
				Assert.True(Near(b.GetPixel(50, 35), 255, 0, 0), "red square on page " + i);
	}

	[Fact]
	public void PdfGlyphsFollowTheFlattenedOutlineAndStylesOfOneFontShareTheirResource()
	{
		grTextStyle small = new grTextStyle("Arial"), large = new grTextStyle("Arial");
		Action<vdRender> page = r =>
		{
			r.DrawString(null, small, null, "O", null);
			Matrix m = new Matrix();
			m.ScaleMatrix(2, 2, 1);
			r.PushMatrix(m);
			r.DrawString(null, large, null, "O\u00e4", null);
			r.PopMatrix();
		};
		string dir = TempDir(), pdf = Path.Combine(dir, "g.pdf");
		Assert.True(new PdfRender().RenderToFile(pdf, new Box(new gPoint(0, -200), new gPoint(400, 200)), 200, 200, Color.White, new[] { page }));
		string text = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(28591));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, @"_Custom 140\d+ 0 R").Cast<System.Text.RegularExpressions.Match>());
		Run("pdftoppm", "-r 10 -png " + pdf + " " + Path.Combine(dir, "p"));

		// the glyph of O has a vertex every few units along its curves, not its bezier control points
		string streams = PdfStreams(pdf);
		string glyph = streams.Substring(streams.IndexOf(" d1"));
		glyph = glyph.Substring(0, glyph.IndexOf("\nf"));
		int vertices = glyph.Split('\n').Count(l => l.EndsWith(" l") || l.EndsWith(" m"));
		using (System.Drawing.Drawing2D.GraphicsPath outline = new System.Drawing.Drawing2D.GraphicsPath())
		{
			outline.AddString("O", small.FontFamily, 0, small.EmHeight, new PointF(0, 0), new StringFormat());
			Assert.True(vertices > 2 * outline.PointCount, vertices + " vertices for " + outline.PointCount + " outline points");
		}
	}
}

/*
 * Example: makes a drawing document with a few figures, renders it to PDF and SVG through the render
 * formats, and asks the converter for a DWG. Usage: RenderExample [output folder]
 */
using System;
using System.Drawing;
using System.IO;
using RenderFormats;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

static class Program
{
	static T Add<T>(vdDocument doc, T figure) where T : vdFigure
	{
		figure.SetUnRegisterDocument(doc);
		figure.setDocumentDefaults();
		doc.Model.Entities.AddItem(figure);
		return figure;
	}

	static int Main(string[] args)
	{
		string dir = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
		Directory.CreateDirectory(dir);
		vdDocument doc = new vdDocument();
		doc.OnGenericError += (s, e) => Console.WriteLine("  document error in " + e.MemberName + ": " + e.Error);

		Add(doc, new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(100, 0) });
		vdPolyline road = Add(doc, new vdPolyline());
		foreach (gPoint p in new[] { new gPoint(0, 10), new gPoint(30, 40), new gPoint(60, 20), new gPoint(100, 50) })
			road.VertexList.Add(p);
		vdPolyline pond = Add(doc, new vdPolyline { Flag = VdConstPlineFlag.PlFlagCLOSE });
		foreach (gPoint p in new[] { new gPoint(10, 55), new gPoint(35, 55), new gPoint(35, 70), new gPoint(10, 70) })
			pond.VertexList.Add(p);
		pond.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid) { FillColor = new vdColor(Color.SteelBlue) };
		vdText label = Add(doc, new vdText { TextString = "Site plan (1:500)", InsertionPoint = new gPoint(40, 60), Height = 5 });
		label.PenColor = new vdColor(Color.DarkRed);

		string png = Path.Combine(dir, "logo.png");
		using (Bitmap b = new Bitmap(32, 16))
		{
			using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.Gold); g.FillEllipse(Brushes.Green, 4, 2, 24, 12); }
			b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		}
		Add(doc, new vdImage { ImageDefinition = new vdImageDef { Name = "logo", FileName = png }, InsertionPoint = new gPoint(70, 5), Width = 24, Height = 12 });

		string pdf = Path.Combine(dir, "drawing.pdf"), svg = Path.Combine(dir, "drawing.svg"), dwg = Path.Combine(dir, "drawing.dwg");
		Console.WriteLine("PDF " + pdf + ": " + (doc.RenderToFile(new PdfRender { Title = "Site plan" }, pdf, 800, 600) ? "written" : "failed"));
		Console.WriteLine("SVG " + svg + ": " + (doc.RenderToFile(new SvgRender(), svg, 800, 600) ? "written" : "failed"));
		Console.WriteLine("DWG " + dwg + ": converter installed: " + vdxFcnv.ConversionUtilities.Validate());
		bool saved = vdxFcnv.ConversionUtilities.SaveDwg(doc, dwg);
		Console.WriteLine("DWG " + (saved ? "written" : "not written"));
		return 0;
	}
}

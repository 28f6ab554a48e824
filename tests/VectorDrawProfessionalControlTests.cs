using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

// vdxFcnvTests changes the converter's registry values: the two classes must not run side by side.
[Collection("converter")]
public class VectorDrawProfessionalControlTests
{
	static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), "VectorDrawControlTests_" + Guid.NewGuid().ToString("N") + ext);

	// The licence check refuses on this machine (see LicenceCheckRefusesTheControl), so the tests begin behind it:
	// the control is built as a UserControl with its own components, its constructor is not run, and it gets a document.
	static VectorDrawBaseControl Control(vdDocument doc)
	{
		VectorDrawBaseControl c = (VectorDrawBaseControl)FormatterServices.GetUninitializedObject(typeof(VectorDrawBaseControl));
		typeof(UserControl).GetConstructor(Type.EmptyTypes).Invoke(c, null);
		typeof(VectorDrawBaseControl).GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
		c.SetActiveDocument(doc);
		return c;
	}

	static T Add<T>(vdDocument doc, T f) where T : vdFigure
	{
		f.SetUnRegisterDocument(doc);
		f.setDocumentDefaults();
		doc.Model.Entities.AddItem(f);
		return f;
	}

	static vdDocument Drawing()
	{
		vdDocument doc = new vdDocument();
		doc.ActiveLayer = doc.Layers.Add("Walls");
		Add(doc, new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(10, 5) });
		vdPolyline p = Add(doc, new vdPolyline { Flag = VdConstPlineFlag.PlFlagCLOSE });
		p.VertexList.Add(new Vertex(0, 0, 0, 0.5));
		p.VertexList.Add(new gPoint(4, 0));
		p.VertexList.Add(new gPoint(4, 3));
		p.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid) { FillColor = new vdColor(Color.Red) };
		Add(doc, new vdCircle { Center = new gPoint(2, 2), Radius = 1.5 }).PenColor = new vdColor(Color.Blue);
		Add(doc, new vdText { TextString = "Kaivo (1)", InsertionPoint = new gPoint(1, 6), Height = 0.5, Rotation = 0.3 });
		return doc;
	}

	static string Describe(vdDocument doc)
	{
		StringBuilder sb = new StringBuilder();
		foreach (vdFigure f in doc.Model.Entities)
		{
			sb.Append(f.GetType().Name).Append(' ').Append(f.Layer?.Name).Append(' ').Append(f.PenColor.ByLayer ? "bylayer" : f.PenColor.ToInt32().ToString("X"));
			foreach (gPoint p in f.GetSamplePoints(8, 0)) sb.Append(' ').Append(p);
			if (f is vdText t) sb.Append(' ').Append(t.TextString).Append(' ').Append(t.Height).Append(' ').Append(t.Rotation);
			if (f is vdPolyline pl) sb.Append(' ').Append(pl.Flag).Append(' ').Append(pl.VertexList[0].Bulge).Append(' ').Append(pl.HatchProperties?.FillColor.ToInt32().ToString("X"));
			sb.Append('\n');
		}
		return sb.ToString();
	}

	[Fact]
	public void LicenceCheckRefusesTheControl()
	{
		Assert.Throws<LicenseException>(() => new VectorDrawBaseControl());
	}

	[Fact]
	public void DrawingSavedAndOpenedByNameHoldsTheSameFigures()
	{
		vdDocument doc = Drawing();
		Control(doc);
		foreach (string ext in new[] { ".vdf", ".vdi" })
		{
			string file = TempFile(ext);
			Assert.True(doc.SaveAs(file));
			vdDocument opened = new vdDocument();
			VectorDrawBaseControl c = Control(opened);
			List<string> events = new List<string>();
			c.BeforeOpenDocument += s => events.Add("before");
			c.AfterOpenDocument += s => events.Add("after");
			Assert.True(opened.Open(file));
			Assert.Equal(Describe(doc), Describe(opened));
			Assert.Equal(4, opened.Model.Entities.Count);
			Assert.Equal(new[] { "before", "after" }, events);
			File.Delete(file);
		}
	}

	[Fact]
	public void LoadFromStreamPicksTheReaderByExtension()
	{
		string dxf = "0\nSECTION\n2\nENTITIES\n0\nLINE\n8\nRoads\n10\n1.5\n20\n2\n30\n0\n11\n7\n21\n8\n31\n0\n0\nCIRCLE\n8\n0\n10\n3\n20\n4\n30\n0\n40\n2.5\n0\nENDSEC\n0\nEOF\n";
		vdDocument doc = new vdDocument();
		Assert.True(VectorDrawBaseControl.LoadFromStream(doc, new MemoryStream(Encoding.ASCII.GetBytes(dxf)), "plan.dxf"));
		vdLine line = Assert.IsType<vdLine>(doc.Model.Entities[0]);
		Assert.Equal("1.5,2,0 7,8,0", line.StartPoint + " " + line.EndPoint);
		Assert.Equal("Roads", line.Layer.Name);
		Assert.Equal(2.5, Assert.IsType<vdCircle>(doc.Model.Entities[1]).Radius);

		MemoryStream vdf = new MemoryStream();
		vdDocument drawing = Drawing();
		OpenVDF.StreamWriter.Write(new VectorDraw.Professional.Serialize.vdfWriter(vdf), drawing, false);
		vdf.Position = 0;
		Assert.True(VectorDrawBaseControl.LoadFromStream(doc, vdf, "plan.VDF"));
		Assert.Equal(Describe(drawing), Describe(doc));

		Assert.False(VectorDrawBaseControl.LoadFromStream(doc, new MemoryStream(Encoding.ASCII.GetBytes(dxf)), "plan.xyz"));
		Assert.False(VectorDrawBaseControl.LoadFromStream(doc, new MemoryStream(new byte[] { 1, 2, 3 }), "plan.dwg"));
		Assert.False(VectorDrawBaseControl.LoadFromStream(doc, new MemoryStream(new byte[] { 1, 2, 3 }), "plan.vdf"));
		Assert.Equal(4, doc.Model.Entities.Count);
	}

	[Fact]
	public void UnknownAndInvalidFilesAreRefused()
	{
		vdDocument doc = Drawing();
		Control(doc);
		List<string> errors = new List<string>();
		doc.OnGenericError += (s, e) => errors.Add(e.MemberName + ": " + e.Error);
		string unknown = TempFile(".abc"), invalid = TempFile(".vdf");
		File.WriteAllText(unknown, "drawing");
		File.WriteAllText(invalid, "not a drawing");
		Assert.False(doc.Open(unknown));
		Assert.False(doc.Open(invalid));
		Assert.False(doc.SaveAs(TempFile(".abc")));
		Assert.False(doc.SaveAs(TempFile(".dwg")));
		Assert.Equal(4, doc.Model.Entities.Count);
		Assert.Equal(new[] { "vdDocument.Open: FileUnsupported File Format", "vdDocument.Open: FileUnsupported File Format",
			"vdDocument.Save: FileUnsupported File Format", "vdDocument.Save: FileUnsupported File Format", "vdDocument.Save: FileUnsupported File Format" }, errors);
		// the refused file is closed again
		using (FileStream fs = new FileStream(invalid, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
		File.Delete(unknown);
		File.Delete(invalid);
	}

	[Fact]
	public void FiltersOpenableFormatsAndPreview()
	{
		vdDocument doc = Drawing();
		VectorDrawBaseControl c = Control(doc);
		string open = doc.GetOpenFileFilterFormat();
		Assert.StartsWith("All Drawing Files (*.vdml;*.vdcl;*.vdf;*.vdi;*.vdp;*.dxf;*.emf;*.wmf)|", open);
		Assert.DoesNotContain("DWG", open);
		string save = doc.GetSaveFileFilterFormat();
		Assert.Contains("|PDF (*.pdf)|*.pdf|", save);
		Assert.DoesNotContain("DWG", save);
		Assert.True(doc.IsValidOpenFormat(".VDF"));
		Assert.True(doc.IsValidOpenFormat(".dxf"));
		Assert.False(doc.IsValidOpenFormat(".dwg"));
		c.IsValidOpenFormat += (object s, string ext, ref bool ok) => ok = ext == ".dwg";
		Assert.True(doc.IsValidOpenFormat(".dwg"));

		string file = TempFile(".vdf");
		Assert.True(doc.SaveAs(file));
		using (Bitmap img = (Bitmap)doc.GetFileImagePreview(file))
		{
			Assert.Equal(new Size(128, 128), img.Size);
			int red = 0;
			for (int x = 0; x < 128; x++)
				for (int y = 0; y < 128; y++)
					if (img.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
			Assert.True(red > 100, "the red filled polygon shows in the preview");
		}
		Assert.Null(doc.GetFileImagePreview(TempFile(".txt")));
		File.Delete(file);
	}

	[Fact]
	public void InputAndDocumentEventsReachTheControlAndTheLayout()
	{
		vdDocument doc = Drawing();
		VectorDrawBaseControl c = Control(doc);
		vdLayout layout = doc.ActiveLayOut;
		double size = layout.ViewSize;
		MethodInfo wheel = typeof(VectorDrawBaseControl).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
		MouseEventArgs up = new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120);
		wheel.Invoke(c, new object[] { up });
		Assert.Equal(size / 1.25, layout.ViewSize, 9);
		bool cancel = true;
		c.vdMouseWheel += (MouseEventArgs e, ref bool cn) => cn = cancel;
		wheel.Invoke(c, new object[] { up });
		Assert.Equal(size / 1.25, layout.ViewSize, 9);

		// paint draws the layout's view (ViewCenter, ViewSize high): the red filled triangle shows
		layout.ViewCenter = new gPoint(2, 1.5);
		layout.ViewSize = 4;
		c.Size = new Size(100, 100);
		using (Bitmap b = new Bitmap(100, 100))
		{
			c.DrawToBitmap(b, new Rectangle(0, 0, 100, 100));
			Assert.Equal(Color.Red.ToArgb(), b.GetPixel(75, 60).ToArgb());
			Assert.Equal(c.BackColor.ToArgb(), b.GetPixel(10, 10).ToArgb());
		}

		List<string> seen = new List<string>();
		c.SelectionsAddItem += (vdSelections s, vdSelection item, ref bool cn) => { seen.Add("add " + item.Name); cn = item.Name == "no"; };
		c.SelectionsRemoveItem += (s, item) => seen.Add("remove " + item.Name);
		vdSelection keep = new vdSelection("keep");
		Assert.True(doc.Selections.AddItem(keep));
		Assert.False(doc.Selections.AddItem(new vdSelection("no")));
		doc.Selections.RemoveItem(keep);
		Assert.Equal(new[] { "add keep", "add no", "remove keep" }, seen);
		Assert.Empty(doc.Selections);
	}

	// the control saves the formats its save filter offers through the engine's plug-ins
	[Fact]
	public void DrawingSavedAsPdfShowsOnItsPage()
	{
		vdDocument doc = Drawing();
		Add(doc, new vdArc { Center = new gPoint(8, 0), Radius = 2, StartAngle = 0, EndAngle = Math.PI }).PenColor = new vdColor(Color.Lime);
		VectorDrawBaseControl c = Control(doc);
		Assert.Contains("|PDF (*.pdf)|*.pdf|", doc.GetSaveFileFilterFormat());
		string dir = Path.Combine(Path.GetTempPath(), "VectorDrawControlTests_" + Guid.NewGuid().ToString("N")), pdf = Path.Combine(dir, "plan.pdf");
		Directory.CreateDirectory(dir);
		Assert.True(c.ActiveDocument.SaveAs(pdf));
		Assert.Equal(pdf, doc.FileName);
		using (System.Diagnostics.Process p = System.Diagnostics.Process.Start("pdftoppm", "-r 72 -png " + pdf + " " + Path.Combine(dir, "p"))) p.WaitForExit();
		int red = 0, blue = 0, green = 0, dark = 0;
		using (Bitmap b = new Bitmap(Path.Combine(dir, "p-1.png")))
			for (int x = 0; x < b.Width; x++)
				for (int y = 0; y < b.Height; y++)
				{
					Color px = b.GetPixel(x, y);
					if (px.R > 200 && px.G < 60 && px.B < 60) red++;
					else if (px.R < 60 && px.G < 60 && px.B > 200) blue++;
					else if (px.R < 60 && px.G > 200 && px.B < 60) green++;
					else if (px.R < 60 && px.G < 60 && px.B < 60) dark++;
				}
		Assert.True(red > 1000, "the filled polyline shows: " + red);
		Assert.True(blue > 100, "the circle shows: " + blue);
		Assert.True(green > 100, "the arc shows: " + green);
		Assert.True(dark > 300, "the line and the text show: " + dark);
		Directory.Delete(dir, true);
	}

	// the .vdf/.vdi format keeps every record kind that OpenVDF.ObjectCode names
	static T Put<T>(vdDocument doc, vdEntities list, T f) where T : vdFigure
	{
		f.SetUnRegisterDocument(doc);
		f.setDocumentDefaults();
		list.AddItem(f);
		return f;
	}

	// Every public property and field, named table records that a property refers to by their name, colours by what they show, matrices by their values.
	static string Dump(object o, bool reference)
	{
		if (o == null) return "null";
		Type t = o.GetType();
		if (o is vdColor c) return c.ByLayer ? "bylayer" : c.ByBlock ? "byblock" : c.ToInt32().ToString("X");
		if (o is Vertex v) return v + "b" + v.Bulge;
		if (o is Matrix m) return string.Join(",", m[0, 0], m[0, 1], m[0, 2], m[0, 3], m[1, 0], m[1, 1], m[1, 2], m[1, 3], m[2, 0], m[2, 1], m[2, 2], m[2, 3]);
		if (reference && o is vdPrimary && t.GetProperty("Name") != null) return "'" + t.GetProperty("Name").GetValue(o) + "'";
		Type own = t.GetMethod("ToString", Type.EmptyTypes).DeclaringType;
		if (t.IsPrimitive || o is string || o is Enum || own != typeof(object) && own != typeof(ValueType)) return o.ToString();
		StringBuilder sb = new StringBuilder();
		if (o is System.Collections.IEnumerable items)
			foreach (object i in items) sb.Append(Dump(i, false)).Append(";\n");
		else
		{
			foreach (PropertyInfo p in t.GetProperties())
				if (p.GetIndexParameters().Length == 0 && p.Name != "Handle" && p.Name != "Document" && p.Name != "Owner")
					sb.Append(p.Name).Append('=').Append(Dump(p.GetValue(o), true)).Append(' ');
			foreach (FieldInfo f in t.GetFields())
				sb.Append(f.Name).Append('=').Append(Dump(f.GetValue(o), true)).Append(' ');
		}
		return t.Name + "{" + sb + "}";
	}

	static string DumpDocument(vdDocument d)
	{
		return Dump(new object[] { d.Layers, d.TextStyles, d.DimStyles, d.Blocks, d.LayOuts, d.Model.Entities, d.Model.XProperties }, false);
	}

	[Fact]
	public void EveryRecordKindRoundTripsInVdfAndVdi()
	{
		vdDocument doc = new vdDocument();
		vdLayer walls = doc.Layers.Add("Walls");
		walls.PenColor = new vdColor(Color.Green);
		walls.Lock = true;
		vdTextstyle notes = doc.TextStyles.Add("Notes");
		notes.FontFile = "DejaVu Sans";
		notes.WidthFactor = 0.8;
		vdDimstyle dims = doc.DimStyles.Add("Dims");
		dims.TextStyle = notes;
		dims.ArrowBlock = doc.Blocks.VDDIM_DEFAULT;
		dims.TextHeight = 0.35;
		doc.ActiveLayer = walls;

		vdBlock door = doc.Blocks.Add("Door");
		door.Origin = new gPoint(1, 1);
		Put(doc, door.Entities, new vdArc { Center = new gPoint(1, 1), Radius = 1, StartAngle = 0, EndAngle = Math.PI / 2 });
		Put(doc, door.Entities, new vdAttribDef { TagString = "NO", ValueString = "?", InsertionPoint = new gPoint(0, 2), Style = notes });
		Put(doc, door.Entities, new vdEllipse { Center = new gPoint(2, 0), MajorLength = 2, MinorLength = 1, MajorAngle = 0.4 });
		vdBlock window = doc.Blocks.Add("Window");
		Put(doc, window.Entities, new vdRect { Width = 3, Height = 1, HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeCross) { FillColor = new vdColor(Color.Blue) } });
		Put(doc, window.Entities, new vd3DFace { VertexList = new gPoints(new[] { new gPoint(0, 0, 1), new gPoint(1, 0, 1), new gPoint(1, 1, 2) }), visibility = 2 });

		vdEntities model = doc.Model.Entities;
		vdLine line = Put(doc, model, new vdLine { StartPoint = new gPoint(0, 0), EndPoint = new gPoint(10, 5), PenWidth = 0.5 });
		line.XProperties.Add("depth").PropValue = 2.5;
		line.XProperties.Add("id").PropValue = 7;
		line.XProperties.Add("at").PropValue = new gPoint(1, 2, 3);
		line.XProperties.Add("note").PropValue = "kaivo";
		doc.Model.XProperties.Add("project").PropValue = "P1";
		Put(doc, model, new vdCircle { Center = new gPoint(2, 2), Radius = 1.5 }).PenColor = new vdColor(Color.Blue);
		Put(doc, model, new vdArc { Center = new gPoint(5, 5), Radius = 2, StartAngle = 1, EndAngle = 3 });
		vdPolyline pl = Put(doc, model, new vdPolyline { Flag = VdConstPlineFlag.PlFlagCLOSE });
		pl.VertexList.Add(new Vertex(0, 0, 0, 0.5));
		pl.VertexList.Add(new gPoint(4, 0));
		pl.VertexList.Add(new gPoint(4, 3));
		pl.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid) { FillColor = new vdColor(Color.Red) };
		Put(doc, model, new vdText { TextString = "Kaivo", InsertionPoint = new gPoint(1, 6), Height = 0.5, Rotation = 0.3, Style = notes });
		Put(doc, model, new vdPoint { InsertionPoint = new gPoint(7, 1) });
		Put(doc, model, new vdImage { ImageDefinition = new vdImageDef { Name = "map", FileName = "/tmp/map.png" }, InsertionPoint = new gPoint(20, 0), Width = 4, Height = 3 });
		vdInsert i1 = Put(doc, model, new vdInsert { Block = door, InsertionPoint = new gPoint(12, 0), Rotation = 0.5 });
		vdAttrib no = new vdAttrib { TagString = "NO", ValueString = "A12", InsertionPoint = new gPoint(12, 2), Style = notes };
		no.SetUnRegisterDocument(doc);
		no.setDocumentDefaults();
		i1.Attributes.Add(no);
		Put(doc, model, new vdInsert { Block = window, InsertionPoint = new gPoint(15, 0), Xscale = 2, Columns = 2, ColumnDist = 4 });
		Put(doc, model, new vdDimension { dimType = VdConstDimType.vdAligned, Style = dims, DefPoint1 = new gPoint(0, 0), DefPoint2 = new gPoint(10, 5), LinePosition = new gPoint(0, 1), dimText = "<>" });
		vdPolyhatch hatch = Put(doc, model, new vdPolyhatch { HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid) });
		vdCurves loop = new vdCurves();
		loop.Add(Put(doc, new vdEntities(), new vdLine { StartPoint = new gPoint(0, -5), EndPoint = new gPoint(4, -5) }));
		loop.Add(Put(doc, new vdEntities(), new vdArc { Center = new gPoint(2, -5), Radius = 2, StartAngle = 0, EndAngle = Math.PI }));
		hatch.PolyCurves.Add(loop);
		vdPolyface face = Put(doc, model, new vdPolyface { VertexList = new gPoints(new[] { new gPoint(0, 0), new gPoint(1, 0), new gPoint(1, 1), new gPoint(0, 1) }) });
		face.FaceList.AddRange(new[] { 1, 2, 3, 4, -1 });

		vdLayout sheet = doc.LayOuts.Add("Sheet");
		sheet.ViewCenter = new gPoint(150, 100);
		sheet.Printer.LandScape = true;
		vdViewport vp = Put(doc, sheet.Entities, new vdViewport { Center = new gPoint(100, 80), Width = 160, Height = 120, ViewCenter = new gPoint(5, 3), ViewSize = 20 });
		vp.FrozenLayerList.Add("Walls");
		Put(doc, sheet.Entities, new vdText { TextString = "Plan 1:100", InsertionPoint = new gPoint(10, 10) });
		Control(doc);

		string saved = DumpDocument(doc);
		foreach (string kind in new[] { "vdArc", "vdAttribDef", "vdAttrib", "vdCircle", "vdInsert", "vdLine", "vdPolyline", "vdText", "vdEllipse", "vdRect", "vdImage", "vdDimstyle", "vdDimension", "vdXProperty", "vdPoint", "vd3DFace", "vdPolyface", "vdPolyhatch", "vdViewport", "vdLayout" })
			Assert.Contains(kind + "{", saved);
		foreach (string ext in new[] { ".vdf", ".vdi" })
		{
			string file = TempFile(ext);
			Assert.True(doc.SaveAs(file));
			vdDocument opened = new vdDocument();
			Control(opened);
			Assert.True(opened.Open(file));
			Assert.Equal(saved, DumpDocument(opened));
			Assert.Same(opened.Blocks.FindName("Door"), ((vdInsert)opened.Model.Entities[7]).Block);

			byte[] bytes = File.ReadAllBytes(file);
			Array.Resize(ref bytes, bytes.Length / 2);
			File.WriteAllBytes(file, bytes);
			Assert.False(opened.Open(file));
			File.Delete(file);
		}
	}

	[Fact]
	public void ArcKeepsItsCentreRadiusAndAngles()
	{
		vdDocument doc = new vdDocument();
		Add(doc, new vdArc { Center = new gPoint(3, 4), Radius = 2, StartAngle = 0.5, EndAngle = 2 });
		MemoryStream vdf = new MemoryStream();
		OpenVDF.StreamWriter.Write(new VectorDraw.Professional.Serialize.vdfWriter(vdf), doc, false);
		vdf.Position = 0;
		vdDocument opened = new vdDocument();
		Assert.True(VectorDrawBaseControl.LoadFromStream(opened, vdf, "arc.vdf"));
		vdArc arc = Assert.IsType<vdArc>(Assert.Single(opened.Model.Entities));
		Assert.Equal("3,4,0 2 0.5 2", arc.Center + " " + arc.Radius + " " + arc.StartAngle + " " + arc.EndAngle);
	}

	[Fact]
	public void RecordOfUnknownKindIsSkippedByItsLength()
	{
		vdDocument doc = new vdDocument();
		Add(doc, new vdLine { StartPoint = new gPoint(1, 2), EndPoint = new gPoint(3, 4) });
		MemoryStream vdf = new MemoryStream();
		OpenVDF.StreamWriter.Write(new VectorDraw.Professional.Serialize.vdfWriter(vdf), doc, false);
		MemoryStream file = new MemoryStream();
		file.Write(vdf.ToArray(), 0, 8);
		file.Write(BitConverter.GetBytes(99), 0, 4);
		file.Write(BitConverter.GetBytes(3), 0, 4);
		file.Write(new byte[] { 7, 0, 0 }, 0, 3);
		file.Write(vdf.ToArray(), 8, (int)vdf.Length - 8);
		file.Position = 0;
		vdDocument opened = new vdDocument();
		Assert.True(VectorDrawBaseControl.LoadFromStream(opened, file, "plan.vdf"));
		vdLine line = Assert.IsType<vdLine>(Assert.Single(opened.Model.Entities));
		Assert.Equal("1,2,0 3,4,0", line.StartPoint + " " + line.EndPoint);
	}
}

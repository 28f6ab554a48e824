/*
 * Checks the DXF reader vdDXFopen and writer vdDXFSAVE on VectorDraw documents: drawings load from
 * a sample file, a stream, byte arrays or DXF text built in the test, and saved files are read
 * back in. Content flattens a document into one string per layer and figure, so whole drawings
 * compare as ordered lists, while Pairs turns a saved text file into code=value strings for checks
 * on the raw output. Saved and trimmed files go to the temp folder under fixed names, and each run
 * overwrites them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using talveRia;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using Xunit;

public class talveRiaTests
{
	/// <summary>
	/// Data files are looked up beside the test assembly, under data/talveRia.
	/// </summary>
	static string Data(string name)
	{
		return Path.Combine(Path.GetDirectoryName(typeof(talveRiaTests).Assembly.Location), "data", "talveRia", name);
	}

	/// <summary>
	/// Fails the test at once if LoadDXF returns false, so callers always get a loaded document.
	/// </summary>
	static vdDocument Open(string path)
	{
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, path));
		return doc;
	}

	/// <summary>
	/// Rounds each coordinate to six places so values that went through text or a save still match
	/// the expected strings.
	/// </summary>
	static string P(gPoint p)
	{
		return Math.Round(p.x, 6) + ";" + Math.Round(p.y, 6) + ";" + Math.Round(p.z, 6);
	}

	/// <summary>One line per figure of the model and of the blocks: type, layer, colour and its defining values.</summary>
	static List<string> Content(vdDocument doc)
	{
		// Layers first, then the DOOR block's figures, then the model's figures, each in
		// collection order; tests compare whole lists, so this order matters.
		List<string> r = new List<string>();
		foreach (vdLayer l in doc.Layers)
			r.Add("layer " + l.Name + " " + l.PenColor.OldColorIndex + " " + l.LineType.Name.ToUpperInvariant() + " " + l.Lock);
		foreach (vdBlock b in doc.Blocks.Where(b => b.Name == "DOOR"))
			foreach (vdFigure f in b.Entities)
				r.Add("block " + b.Name + " " + Describe(f));
		foreach (vdFigure f in doc.Model.Entities)
			r.Add(Describe(f));
		return r;
	}

	static string Describe(vdFigure f)
	{
		// Every row starts with type name, layer and colour index; types not handled below get
		// only this prefix.
		string s = f.GetType().Name + " " + f.Layer.Name + " " + f.PenColor.OldColorIndex + " ";
		if (f is vdLine) return s + P(((vdLine)f).StartPoint) + " " + P(((vdLine)f).EndPoint);
		if (f is vdCircle) return s + P(((vdCircle)f).Center) + " " + ((vdCircle)f).Radius;
		if (f is vdArc) { vdArc a = (vdArc)f; return s + P(a.Center) + " " + a.Radius + " " + Math.Round(a.StartAngle, 6) + " " + Math.Round(a.EndAngle, 6); }
		if (f is vdAttribDef) { vdAttribDef a = (vdAttribDef)f; return s + a.TagString + "=" + a.ValueString + " " + P(a.InsertionPoint) + " " + a.Height; }
		if (f is vdText) { vdText t = (vdText)f; return s + t.TextString + " " + P(t.InsertionPoint) + " " + t.Height + " " + t.Style.Name; }
		// Polylines give their flag and each vertex followed by its bulge after a slash.
		if (f is vdPolyline) { vdPolyline p = (vdPolyline)f; return s + p.Flag + " " + string.Join(" ", p.VertexList.Select(v => P(v) + "/" + v.Bulge)); }
		if (f is vdInsert)
		{
			vdInsert i = (vdInsert)f;
			return s + i.Block.Name + " " + P(i.InsertionPoint) + " " + i.Xscale + " " + Math.Round(i.Rotation, 6) + " " + string.Join(",", i.Attributes.Select(a => a.TagString + "=" + a.ValueString));
		}
		// Hatches give only fill mode, loop count and the upper corner of the box round sample
		// points, not the loops themselves.
		if (f is vdPolyhatch) { vdPolyhatch h = (vdPolyhatch)f; return s + h.HatchProperties.FillMode + " " + h.PolyCurves.Count + " " + P(h.GetSamplePoints(4, 0).GetBox().Max); }
		return s;
	}

	/// <summary>The group/value pairs of a text DXF file, as "code=value".</summary>
	static List<string> Pairs(string path)
	{
		// Lines are taken two at a time, code then value; an odd last line is dropped by the
		// integer division.
		string[] l = File.ReadAllLines(path);
		return Enumerable.Range(0, l.Length / 2).Select(i => l[2 * i].Trim() + "=" + l[2 * i + 1].Trim()).ToList();
	}

	[Fact]
	public void LoadDXF_FillsTablesBlocksAndEntitiesFromTextFile()
	{
		vdDocument doc = Open(Data("sample.dxf"));

		Assert.Equal(new[] { "0", "WALLS", "HIDDEN" }, doc.Layers.Select(l => l.Name).ToArray());
		// FindName matches "hidden" against the layer HIDDEN, ignoring case.
		vdLayer hidden = doc.Layers.FindName("hidden");
		Assert.Equal(3, hidden.PenColor.OldColorIndex);
		Assert.True(hidden.Lock);
		// The line type keeps the file's dash lengths, 0.5 then -0.25, in order.
		Assert.Equal(new[] { 0.5, -0.25 }, hidden.LineType.Segments.Select(s => s.DashLen).ToArray());
		Assert.Equal("WALLS", doc.ActiveLayer.Name);

		vdBlock door = doc.Blocks.FindName("DOOR");
		Assert.Single(doc.Blocks.Where(b => b.Name == "DOOR"));
		vdAttribDef def = door.Entities.OfType<vdAttribDef>().Single();
		Assert.Equal("NUMBER", def.TagString);
		// The attribute definition holds the default value D1; the insert below carries its own
		// value D7.
		Assert.Equal("D1", def.ValueString);

		List<string> c = Content(doc);
		// Expected angles use π/2 rounded to six places, the same rounding Describe applies.
		Assert.Contains("vdLine WALLS 256 0;0;0 10;0;0", c);
		Assert.Contains("vdLine HIDDEN 5 0;5;0 10;5;0", c);
		Assert.Contains("vdCircle WALLS 256 5;2.5;0 1.5", c);
		Assert.Contains("vdArc WALLS 256 2;2;0 1 0 " + Math.Round(Math.PI / 2, 6), c);
		Assert.Contains("vdText 0 256 Room 101 1;7;0 0.5 Standard", c);
		Assert.Contains("vdPolyline WALLS 256 plClose 20;0;0/0 30;0;0/1 30;10;0/0 20;10;0/0", c);
		Assert.Contains("vdInsert WALLS 256 DOOR 4;0;0 2 " + Math.Round(Math.PI / 2, 6) + " NUMBER=D7", c);
		Assert.Contains("vdPolyhatch HIDDEN 2 VdFillModeSolid 1 44;4;0", c);
	}

	[Fact]
	public void LoadFromStream_ReadsTheSameDrawing()
	{
		vdDocument doc = new vdDocument();
		using (FileStream fs = File.OpenRead(Data("sample.dxf")))
			Assert.True(vdDXFopen.LoadFromStream(doc, fs));
		// The stream route must give the same Content list as a file load, order included.
		Assert.Equal(Content(Open(Data("sample.dxf"))), Content(doc));
	}

	[Fact]
	public void LoadDXF_FromBytes_ReadsTheDrawingAndRefusesEmptyInput()
	{
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, File.ReadAllBytes(Data("sample.dxf"))));
		Assert.Equal(Content(Open(Data("sample.dxf"))), Content(doc));
		// An empty byte array returns false rather than throwing.
		Assert.False(new vdDXFopen().LoadDXF(new vdDocument(), new byte[0]));
	}

	[Fact]
	public void TruncatedFile_ReturnsFalseAndReportsTheError()
	{
		string text = File.ReadAllText(Data("sample.dxf"));
		// Cutting 60 characters past the first LWPOLYLINE ends the file early, so the load must
		// fail.
		string cut = text.Substring(0, text.IndexOf("LWPOLYLINE") + 60);
		string path = Path.Combine(Path.GetTempPath(), "talveRia_truncated.dxf");
		File.WriteAllText(path, cut);
		string error = null;
		vdDocument doc = new vdDocument();
		// The handler keeps the last error text, which shows the failure was reported and not only
		// returned.
		doc.OnGenericError += (s, e) => error = e.Error;
		Assert.False(new vdDXFopen().LoadDXF(doc, path));
		Assert.NotNull(error);
		// The stream route returns false on the same cut text.
		Assert.False(vdDXFopen.LoadFromStream(new vdDocument(), new MemoryStream(Encoding.ASCII.GetBytes(cut))));
	}

	[Fact]
	public void LoadDXF_ReadsBinaryDxf()
	{
		// The binary sample must read to exactly the same content as the text one.
		Assert.Equal(Content(Open(Data("sample.dxf"))), Content(Open(Data("sample_binary.dxf"))));
	}

	[Theory]
	[InlineData("DXF12", "AC1009")]
	[InlineData("DXF14", "AC1014")]
	[InlineData("DXF2000", "AC1015")]
	[InlineData("DXF2004", "AC1018")]
	public void SaveDXF_WritesEachVersionThatOpensToTheSameContent(string version, string acadver)
	{
		vdDocument doc = Open(Data("sample.dxf"));
		// ExternalFileVersion picks the output version, checked through the $ACADVER header value.
		doc.FileProperties.ExternalFileVersion = version;
		string path = Path.Combine(Path.GetTempPath(), "talveRia_" + version + ".dxf");
		Assert.True(new vdDXFSAVE().SaveDXF(doc, path));

		string[] lines = File.ReadAllLines(path);
		// In a text DXF a variable name is followed by its group code line and then the value,
		// hence +2.
		Assert.Equal(acadver, lines[Array.IndexOf(lines, "$ACADVER") + 2]);
		string seed = lines[Array.IndexOf(lines, "$HANDSEED") + 2];
		// The seed is written as 10 characters and parsed with vdHandle before the comparison with
		// 0x39.
		Assert.Equal(10, seed.Length);
		ulong maxHandle = new vdHandle(seed).Value;
		Assert.True(maxHandle > 0x39);

		vdDocument back = Open(path);
		List<string> expected = Content(doc);
		// The DXF12 save is expected to drop the hatch, so that row leaves the expected list
		// before comparing.
		if (version == "DXF12")
			expected.RemoveAll(s => s.StartsWith("vdPolyhatch"));
		Assert.Equal(expected, Content(back));
	}

	[Fact]
	public void SaveDXF_KeepsLayoutFiguresAndJustifiedTextPoints()
	{
		vdDocument doc = Open(Data("sample.dxf"));
		vdLayout sheet = doc.LayOuts.Add("Sheet");
		vdText t = new vdText();
		// A text made in code is bound to the document and given its defaults before it goes into
		// the layout.
		t.SetUnRegisterDocument(doc);
		t.setDocumentDefaults();
		t.TextString = "Title";
		t.HorJustify = VdConstHorJust.HorCenter;
		t.VerJustify = VdConstVerJust.VerMiddle;
		t.InsertionPoint = new gPoint(50, 20, 0);
		// The alignment point differs from the insertion point; after the round trip the insertion
		// point (50,20) must be the one kept.
		t.AlignmentPoint = new gPoint(40, 18, 0);
		sheet.Entities.AddItem(t);
		string path = Path.Combine(Path.GetTempPath(), "talveRia_layout.dxf");
		Assert.True(new vdDXFSAVE().SaveDXF(doc, path));

		vdDocument back = Open(path);
		vdLayout sheet2 = back.LayOuts.FindName("Sheet");
		Assert.NotNull(sheet2);
		vdText t2 = sheet2.Entities.OfType<vdText>().Single();
		Assert.Equal(VdConstHorJust.HorCenter, t2.HorJustify);
		Assert.Equal(VdConstVerJust.VerMiddle, t2.VerJustify);
		Assert.Equal("50;20;0", P(t2.InsertionPoint));
		// The model still holds the sample's eight figures, so the layout text did not land in the
		// model.
		Assert.Equal(8, back.Model.Entities.Count);
	}

	[Fact]
	public void LoadDXF_ReadsPolylineVertexSequencesSplinesFacesAndProxyGraphics()
	{
		// Each string is one DXF line, code then value, covering three POLYLINE variants with
		// VERTEX and SEQEND, two SPLINE forms, a 3DFACE and a proxy entity whose graphics come in
		// a 310 group.
		string dxf = string.Join("\n", new[] {
			"0", "SECTION", "2", "ENTITIES",
			"0", "POLYLINE", "8", "0", "66", "1", "10", "0", "20", "0", "30", "2.0", "70", "1",
			"0", "VERTEX", "8", "0", "10", "1", "20", "1", "30", "0", "42", "0.5",
			"0", "VERTEX", "8", "0", "10", "3", "20", "1", "30", "0",
			"0", "VERTEX", "8", "0", "10", "3", "20", "4", "30", "0",
			"0", "SEQEND", "8", "0",
			"0", "POLYLINE", "8", "0", "66", "1", "70", "8",
			"0", "VERTEX", "8", "0", "10", "0", "20", "0", "30", "1", "70", "32",
			"0", "VERTEX", "8", "0", "10", "5", "20", "0", "30", "7", "70", "32",
			"0", "SEQEND", "8", "0",
			"0", "POLYLINE", "8", "0", "66", "1", "70", "64", "71", "3", "72", "1",
			"0", "VERTEX", "8", "0", "10", "0", "20", "0", "30", "0", "70", "192",
			"0", "VERTEX", "8", "0", "10", "1", "20", "0", "30", "0", "70", "192",
			"0", "VERTEX", "8", "0", "10", "0", "20", "1", "30", "0", "70", "192",
			"0", "VERTEX", "8", "0", "10", "0", "20", "0", "30", "0", "70", "128", "71", "1", "72", "2", "73", "3",
			"0", "SEQEND", "8", "0",
			"0", "SPLINE", "8", "0", "70", "8", "71", "3", "72", "8", "73", "4", "74", "0",
			"40", "0", "40", "0", "40", "0", "40", "0", "40", "1", "40", "1", "40", "1", "40", "1",
			"10", "0", "20", "0", "30", "0", "10", "1", "20", "2", "30", "0", "10", "3", "20", "2", "30", "0", "10", "4", "20", "0", "30", "0",
			"0", "SPLINE", "8", "0", "70", "8", "71", "3", "74", "3",
			"11", "0", "21", "0", "31", "0", "11", "2", "21", "1", "31", "0", "11", "4", "21", "0", "31", "0",
			"0", "3DFACE", "8", "0", "10", "0", "20", "0", "30", "0", "11", "1", "21", "0", "31", "0",
			"12", "1", "22", "1", "32", "1", "13", "0", "23", "1", "33", "1", "70", "5",
			"0", "ACAD_PROXY_ENTITY", "8", "0", "92", "68",
			"310", "4400000002000000" + "2C00000002000000" + "000000000000F03F" + "0000000000000040" + "0000000000000000" + "0000000000000840" +
				"0000000000000000" + "0000000000000000" + "000000000000F03F",
			"0", "ENDSEC", "0", "EOF" });
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, Encoding.ASCII.GetBytes(dxf)));
		vdFigure[] figs = doc.Model.Entities.ToArray();
		Assert.Equal(7, figs.Length);

		vdPolyline p2d = (vdPolyline)figs[0];
		Assert.Equal(VdConstPlineFlag.PlFlagCLOSE, p2d.Flag);
		// The header's Z of 2 ends up on every vertex, though the VERTEX entries give 0, and the
		// first vertex keeps its bulge 0.5.
		Assert.Equal("1;1;2/0.5 3;1;2/0 3;4;2/0", string.Join(" ", p2d.VertexList.Select(v => P(v) + "/" + v.Bulge)));

		vdPolyline p3d = (vdPolyline)figs[1];
		Assert.Equal("0;0;1 5;0;7", string.Join(" ", p3d.VertexList.Select(v => P(v))));

		vdPolyface mesh = (vdPolyface)figs[2];
		Assert.Equal(3, mesh.VertexList.Count);
		// The fourth VERTEX is a face record, not a point: three vertices remain, and its 71, 72
		// and 73 values become the face indexes, with 0 for the missing fourth corner.
		Assert.Equal(new[] { 1, 2, 3, 0 }, mesh.FaceList.Take(4).ToArray());

		vdPolyline spline = (vdPolyline)figs[3];
		Assert.Equal(VdConstSplineFlag.vdSPLineCubic, spline.SPlineFlag);
		Assert.Equal(4, spline.VertexList.Count);
		// Four control points from the 10/20/30 triples and eight knots from the 40 values.
		Assert.Equal(8, spline.Knots.Count);

		vdPolyline fit = (vdPolyline)figs[4];
		Assert.Equal(VdConstSplineFlag.vdSPLineFit, fit.SPlineFlag);
		// The fit points come from the 11/21/31 groups; the middle one is (2,1,0).
		Assert.Equal("2;1;0", P(fit.VertexList[1]));

		vd3DFace face = (vd3DFace)figs[5];
		Assert.Equal("0;0;0 1;0;0 1;1;1 0;1;1", string.Join(" ", face.VertexList.Select(P)));
		// The 3DFACE's 70 value 5 is kept as its visibility.
		Assert.Equal(5, face.visibility);

		// The proxy's graphics are expected to come out as an ordinary vdCircle in the model.
		vdCircle proxyCircle = (vdCircle)figs[6];
		Assert.Equal("1;2;0", P(proxyCircle.Center));
		Assert.Equal(3.0, proxyCircle.Radius);
	}

	[Fact]
	public void SaveDXF_WritesEachLayoutsStyleSheetAndOrderedLimitsAndExtents()
	{
		vdDocument doc = Open(Data("sample.dxf"));
		// Model limits 420 by 297 and a style sheet on the model and each layout must be written
		// and read back.
		doc.Model.Limits = new Box(new gPoint(0, 0, 0), new gPoint(420, 297, 0));
		doc.Model.XProperties.Add("VD_EX_PRINTER_DWG_STYLE_SHEET").PropValue = "model.ctb";
		foreach (string name in new[] { "A", "B" })
		{
			vdLayout sheet = doc.LayOuts.Add(name);
			sheet.XProperties.Add("VD_EX_PRINTER_DWG_STYLE_SHEET").PropValue = name + ".ctb";
			vdLine line = new vdLine();
			line.SetUnRegisterDocument(doc);
			line.setDocumentDefaults();
			line.StartPoint = new gPoint(10, 20, 0);
			line.EndPoint = new gPoint(30, 40, 0);
			sheet.Entities.AddItem(line);
		}
		doc.ActiveLayOut = doc.LayOuts.FindName("A");
		string path = Path.Combine(Path.GetTempPath(), "talveRia_stylesheets.dxf");
		Assert.True(new vdDXFSAVE().SaveDXF(doc, path));

		List<string> pairs = Pairs(path);
		// Finds the layout's name pair at or after the first AcDbLayout marker, then the first
		// pair with the given code after it.
		Func<string, string, string> group = (layout, code) =>
			pairs.Skip(pairs.IndexOf("1=" + layout, pairs.IndexOf("100=AcDbLayout"))).First(g => g.StartsWith(code + "="));
		// For the model, 10 and 11 carry the limits' X, 0 to 420, and 14 and 15 the extents' X, 0
		// to 44.
		Assert.Equal(new[] { "10=0.00000000", "11=420.00000000", "14=0.00000000", "15=44.00000000" }, new[] { "10", "11", "14", "15" }.Select(c => group("Model", c)).ToArray());
		// Layout A's extents are its one line from (10,20) to (30,40), with minimum before maximum
		// in 14/24 and 15/25.
		Assert.Equal(new[] { "14=10.00000000", "24=20.00000000", "15=30.00000000", "25=40.00000000" }, new[] { "14", "24", "15", "25" }.Select(c => group("A", c)).ToArray());

		vdDocument back = Open(path);
		Assert.Equal("model.ctb", back.Model.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET").PropValue);
		Assert.Equal("A.ctb", back.LayOuts.FindName("A").XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET").PropValue);
		Assert.Equal("B.ctb", back.LayOuts.FindName("B").XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET").PropValue);
	}

	[Fact]
	public void SaveDXF_WritesHatchArcEdgesCounterClockwiseWhenTheyFollowOnFromTheLastEnd()
	{
		vdDocument doc = new vdDocument();
		vdPolyhatch h = new vdPolyhatch();
		h.SetUnRegisterDocument(doc);
		h.setDocumentDefaults();
		h.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
		vdCurves loop = new vdCurves();
		// a quarter circle from (1,0) to (0,1), then one back from (0,1) to (1,0)
		loop.Add(new vdArc { Center = new gPoint(0, 0, 0), Radius = 1, StartAngle = 0, EndAngle = Math.PI / 2 });
		// Centred on (1,1), angles π to 3π/2 run from (0,1) to (1,0), so this arc starts where the
		// first one ends.
		loop.Add(new vdArc { Center = new gPoint(1, 1, 0), Radius = 1, StartAngle = Math.PI, EndAngle = 1.5 * Math.PI });
		h.PolyCurves.Add(loop);
		doc.Model.Entities.AddItem(h);
		string path = Path.Combine(Path.GetTempPath(), "talveRia_hatcharcs.dxf");
		Assert.True(new vdDXFSAVE().SaveDXF(doc, path));

		// Takes only the HATCH entity's pairs, up to the next pair with code 0; both arc edges
		// must carry 73=1.
		List<string> hatch = Pairs(path).SkipWhile(g => g != "0=HATCH").Skip(1).TakeWhile(g => !g.StartsWith("0=")).ToList();
		Assert.Equal(new[] { "73=1", "73=1" }, hatch.Where(g => g.StartsWith("73=")).ToArray());
	}

	[Fact]
	public void LoadDXF_ReadsTraceOutlineLeaderAndMtextDefaults()
	{
		// TRACE corners come in the order (0,0), (4,0), (0,1), (4,1); the polyline below gets them
		// as an outline with the last two swapped. The LEADER names a style the file does not
		// define.
		string dxf = string.Join("\n", new[] {
			"0", "SECTION", "2", "ENTITIES",
			"0", "TRACE", "8", "0", "10", "0", "20", "0", "30", "0", "11", "4", "21", "0", "31", "0",
			"12", "0", "22", "1", "32", "0", "13", "4", "23", "1", "33", "0",
			"0", "LEADER", "8", "0", "3", "NOSUCHSTYLE", "71", "1", "72", "0", "76", "2",
			"10", "0", "20", "0", "30", "0", "10", "5", "20", "5", "30", "0",
			"0", "MTEXT", "8", "0", "10", "1", "20", "1", "30", "0", "40", "0.5", "11", "0", "21", "1", "31", "0", "1", "Note",
			"0", "MTEXT", "8", "0", "10", "1", "20", "3", "30", "0", "40", "0.5", "73", "2", "1", "Exact",
			"0", "ENDSEC", "0", "EOF" });
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, Encoding.ASCII.GetBytes(dxf)));
		vdFigure[] figs = doc.Model.Entities.ToArray();

		vdPolyline trace = (vdPolyline)figs[0];
		Assert.Equal("0;0;0 4;0;0 4;1;0 0;1;0", string.Join(" ", trace.VertexList.Select(v => P(v))));

		vdLeader leader = (vdLeader)figs[1];
		// The leader still loads despite the unknown style, with the default extrusion (0,0,1) and
		// both of its points.
		Assert.Equal("0;0;1", P(new gPoint(leader.ExtrusionVector.x, leader.ExtrusionVector.y, leader.ExtrusionVector.z)));
		Assert.Equal(2, leader.VertexList.Count);

		vdMText note = (vdMText)figs[2];
		Assert.Equal("0;0;1", P(new gPoint(note.ExtrusionVector.x, note.ExtrusionVector.y, note.ExtrusionVector.z)));
		// The first MTEXT's direction (0,1) from 11/21 becomes a rotation of π/2; without a 73
		// value it gets AtLeast spacing, while 73=2 gives Exact.
		Assert.Equal(Math.Round(Math.PI / 2, 6), Math.Round(note.Rotation, 6));
		Assert.Equal(vdMText.LineSpaceFlag.AtLeast, note.LineSpaceStyle);
		Assert.Equal(vdMText.LineSpaceFlag.Exact, ((vdMText)figs[3]).LineSpaceStyle);
	}

	[Fact]
	public void LoadDXF_ReadsBinaryChunksAndUtf8StringsOfABinaryFile()
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		// The binary header line; after it each group is a 2-byte code followed by a zero-ended
		// string or an 8-byte double.
		w.Write(Encoding.ASCII.GetBytes("AutoCAD Binary DXF\r\n\u001a\0"));
		// Strings are written as UTF-8 so the non-ASCII text below must come back intact.
		Action<short, string> str = (code, value) => { w.Write(code); w.Write(Encoding.UTF8.GetBytes(value + "\0")); };
		Action<short, double> dbl = (code, value) => { w.Write(code); w.Write(value); };
		str(0, "SECTION"); str(2, "ENTITIES");
		// Group 92 is written as a 4-byte int.
		str(0, "ACAD_PROXY_ENTITY"); str(8, "0"); w.Write((short)92); w.Write(68);
		string hex = "4400000002000000" + "2C00000002000000" + "000000000000F03F" + "0000000000000040" +
			"0000000000000000" + "0000000000000840" + "0000000000000000" + "0000000000000000" + "000000000000F03F";
		byte[] graphics = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
		// Group 310 is written as one length byte followed by the raw bytes.
		w.Write((short)310); w.Write((byte)graphics.Length); w.Write(graphics);
		str(0, "TEXT"); str(8, "0"); dbl(10, 1); dbl(20, 2); dbl(30, 0); dbl(40, 0.5); str(1, "Kivi Ä 2°");
		str(0, "LINE"); str(8, "0"); dbl(10, 0); dbl(20, 0); dbl(30, 0); dbl(11, 10); dbl(21, 0); dbl(31, 0);
		str(0, "ENDSEC"); str(0, "EOF");
		string path = Path.Combine(Path.GetTempPath(), "talveRia_chunks.dxf");
		File.WriteAllBytes(path, ms.ToArray());

		List<string> c = Content(Open(path));
		// Layer rows are filtered out; the proxy's circle comes first, then the text and the line
		// in file order.
		Assert.Equal(new[] { "vdCircle 0 256 1;2;0 3", "vdText 0 256 Kivi Ä 2° 1;2;0 0.5 Standard", "vdLine 0 256 0;0;0 10;0;0" }, c.Where(s => !s.StartsWith("layer")).ToArray());
	}

	[Fact]
	public void FailedLoad_LeavesTheDocumentUnfrozenWithUndoOn()
	{
		string text = File.ReadAllText(Data("sample.dxf"));
		string path = Path.Combine(Path.GetTempPath(), "talveRia_truncated2.dxf");
		File.WriteAllText(path, text.Substring(0, text.IndexOf("LWPOLYLINE") + 60));
		vdDocument doc = new vdDocument();
		Assert.False(new vdDXFopen().LoadDXF(doc, path));
		// After a failed load the document must take edits again: FreezeActions off and undo
		// history on.
		Assert.False(doc.FreezeActions);
		Assert.True(doc.UndoHistory.Enable);
	}

	[Fact]
	public void LoadDXF_ReadsTheHatchPathAfterASplineEdge()
	{
		// The first boundary path has a line edge and then a spline edge listing six knots and
		// three control points, followed by source links; the reader must step past all of them to
		// find the second, polyline path.
		string dxf = string.Join("\n", new[] {
			"0", "SECTION", "2", "ENTITIES",
			"0", "HATCH", "8", "0", "10", "0", "20", "0", "30", "0", "2", "SOLID", "70", "1", "71", "1", "91", "2",
			"92", "1", "93", "2", "72", "1", "10", "0", "20", "0", "11", "4", "21", "0",
			"72", "4", "94", "2", "73", "0", "74", "0", "95", "6", "96", "3",
			"40", "0", "40", "0", "40", "0", "40", "1", "40", "1", "40", "1", "10", "4", "20", "0", "10", "4", "20", "4", "10", "0", "20", "0",
			"97", "1", "330", "1F",
			"92", "2", "72", "0", "73", "1", "93", "3", "10", "10", "20", "0", "10", "14", "20", "0", "10", "12", "20", "3", "97", "0",
			"75", "0", "76", "1", "98", "0",
			"0", "ENDSEC", "0", "EOF" });
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, Encoding.ASCII.GetBytes(dxf)));
		vdPolyhatch h = doc.Model.Entities.OfType<vdPolyhatch>().Single();
		Assert.Equal(2, h.PolyCurves.Count);
		// The spline edge comes out as a vdPolyline after the line.
		Assert.Equal(new[] { "vdLine", "vdPolyline" }, h.PolyCurves[0].Select(c => c.GetType().Name).ToArray());
	}

	[Fact]
	public void LoadDXF_ReadsDimensionKindsOrdinateAxesAndTheAngularSector()
	{
		// Builds a DIMENSION with the given 70 value and then the given point groups.
		Func<int, string[], string[]> dim = (type, points) => new[] { "0", "DIMENSION", "8", "0", "3", "Standard", "70", type.ToString() }.Concat(points).ToArray();
		// The same ordinate points are used with 70 and with 134, differing only in bit 64.
		string[] ordinate = { "13", "0", "23", "0", "33", "0", "15", "10", "25", "5", "35", "0", "14", "10", "24", "5", "34", "0", "42", "10" };
		string dxf = string.Join("\n", new[] { "0", "SECTION", "2", "ENTITIES" }
			.Concat(dim(3, new[] { "10", "0", "20", "0", "30", "0", "14", "5", "24", "0", "34", "0" }))
			.Concat(dim(4, new[] { "10", "0", "20", "0", "30", "0", "14", "5", "24", "0", "34", "0" }))
			// rays at 45, 135, 225 and 315 degrees; the arc point at about 6 degrees lies in the sector from 315 to 45
			.Concat(dim(2, new[] { "13", "0", "23", "0", "33", "0", "15", "1", "25", "1", "35", "0", "10", "0", "20", "0", "30", "0", "14", "-1", "24", "1", "34", "0", "11", "1", "21", "0.1", "31", "0" }))
			.Concat(dim(70, ordinate)).Concat(dim(134, ordinate))
			.Concat(new[] { "0", "ENDSEC", "0", "EOF" }));
		vdDocument doc = new vdDocument();
		Assert.True(new vdDXFopen().LoadDXF(doc, Encoding.ASCII.GetBytes(dxf)));
		vdDimension[] dims = doc.Model.Entities.OfType<vdDimension>().ToArray();
		// Only three vdDimension figures come out, diametric, radius and angular; the two ordinate
		// entries are checked through vdText and vdPolyline figures instead.
		Assert.Equal(new[] { VdConstDimType.vdDiametric, VdConstDimType.vdRadius, VdConstDimType.vdAngular }, dims.Select(d => d.dimType).ToArray());
		// DefPoint3 and DefPoint4 must be the two rays bounding the arc point's sector, the 315°
		// ray first.
		Assert.True(dims[2].DefPoint3.x > 0 && dims[2].DefPoint3.y < 0, "first ray at 315 degrees: " + P(dims[2].DefPoint3));
		Assert.True(dims[2].DefPoint4.x > 0 && dims[2].DefPoint4.y > 0, "second ray at 45 degrees: " + P(dims[2].DefPoint4));
		// an X-type ordinate (bit 64) has its text turned a quarter and its leader along y; a Y-type one, with bit 128 only, along x
		vdText[] texts = doc.Model.Entities.OfType<vdText>().ToArray();
		Assert.Equal(new[] { Math.Round(Math.PI / 2, 6), 0 }, texts.Select(t => Math.Round(t.Rotation, 6)).ToArray());
		vdPolyline[] leaders = doc.Model.Entities.OfType<vdPolyline>().ToArray();
		// The second leader's points 2 and 3 share y, so that stretch runs along x.
		Assert.Equal(0, leaders[1].VertexList[2].y - leaders[1].VertexList[3].y, 9);
	}
}

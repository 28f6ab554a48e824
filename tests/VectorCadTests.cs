using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using Xunit;

namespace VectorCadTests
{
    [Collection("WinForms")]
    public class VectorCadTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly VectorCad cad;
        readonly AxVDraw ax;
        readonly string tmp = Path.Combine(Path.GetTempPath(), "vectorcad-" + Guid.NewGuid().ToString("N"));

        public VectorCadTests()
        {
            Directory.CreateDirectory(tmp);
            cad = new VectorCad();
            cad.Show();
            Application.DoEvents();
            ax = VectorCad.VDPro;
        }

        public void Dispose()
        {
            ax.ActiveDocument.SetModifiedFlag(false);
            cad.Dispose();
            Directory.Delete(tmp, true);
        }

        T Field<T>(string name) { return (T)typeof(VectorCad).GetField(name, Any).GetValue(cad); }
        MenuItem Menu(string name) { return Field<MenuItem>(name); }

        // runs a command; each time it waits for input the next point is clicked (null: right click, which ends input)
        void Run(Action command, params double[][] points)
        {
            Queue<double[]> q = new Queue<double[]>(points);
            FieldInfo pending = typeof(AxVDraw).GetField("pending", Any);
            object answered = null;
            MethodInfo down = typeof(Control).GetMethod("OnMouseDown", Any);
            Timer t = new Timer { Interval = 20 };
            t.Tick += (s, e) =>
            {
                // one click for each point request
                object request = pending.GetValue(ax);
                if (q.Count == 0 || request == null || request == answered) return;
                answered = request;
                double[] p = q.Dequeue();
                double[] v = ax.ViewWindow;
                int x = p == null ? 0 : (int)Math.Round((p[0] - v[0]) / (v[2] - v[0]) * ax.ClientSize.Width);
                int y = p == null ? 0 : (int)Math.Round((v[3] - p[1]) / (v[3] - v[1]) * ax.ClientSize.Height);
                down.Invoke(ax, new object[] { new MouseEventArgs(p == null ? MouseButtons.Right : MouseButtons.Left, 1, x, y, 0) });
            };
            t.Start();
            try { command(); }
            finally { t.Dispose(); }
            Assert.Empty(q);
        }

        static double[] P(double x, double y) { return new double[] { x, y, 0 }; }

        // clicks land on pixels: points agree to a quarter of a unit
        static void Near(double[] expected, object actual)
        {
            double[] a = (double[])actual;
            for (int i = 0; i < expected.Length; i++) Assert.InRange(a[i], expected[i] - 0.25, expected[i] + 0.25);
        }

        List<object> Entities() { return ax.ActiveDocument.Entities.Cast<object>().ToList(); }

        // a window around the drawing, so that clicks land on whole units
        void View() { ax.CommandAction.LookAt(P(-10, -10), P(30, 30)); }

        [Fact]
        public void OpensWithItsMenusToolbarsAndCommandLine()
        {
            Assert.Same(cad, VectorCad.CadForm);
            Assert.Equal("VectorCad", cad.Text);
            Assert.True(cad.MainMenu.MenuItems.Count > 5);
            Assert.Empty(Entities());
            Label label = Field<Label>("labelCurCommand");
            TextBox box = Field<TextBox>("textBoxCmdLine");
            View();
            // a command typed by name runs its menu item; its prompt shows on the label
            box.Text = "line";
            Run(() => typeof(Control).GetMethod("OnKeyDown", Any).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) }), P(0, 0), P(10, 0), null);
            Assert.Single(Entities());
            box.Text = "nosuchcommand";
            typeof(Control).GetMethod("OnKeyDown", Any).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            Assert.Contains("Unknown command", label.Text);
        }

        [Fact]
        public void DrawsLineAndCircleFromClicks_SavesNewReopensFromRecentFiles()
        {
            View();
            Run(() => Menu("mnuLine").PerformClick(), P(0, 0), P(10, 0), P(10, 10), null);
            Run(() => Menu("mnuCircleCR").PerformClick(), P(5, 5), P(8, 5));
            List<object> figs = Entities();
            Assert.Equal(3, figs.Count);
            VDrawI5.vdCircle c = figs.OfType<VDrawI5.vdCircle>().Single();
            Assert.InRange(c.Radius, 2.9, 3.1);
            Near(new double[] { 10, 0, 0 }, ((VDrawI5.vdLine)figs[1]).StartPoint);

            string file = Path.Combine(tmp, "drawing.vdf");
            ax.ActiveDocument.FileName = file;
            Menu("mnuSave").PerformClick();
            Assert.True(File.Exists(file));
            Assert.False(ax.ActiveDocument.IsModified());

            typeof(VectorCad).GetMethod("mnuNew_Click", Any).Invoke(cad, new object[] { null, EventArgs.Empty });
            Assert.Empty(Entities());

            MenuItem recent = Menu("mnuRecentFiles");
            typeof(VectorCad).GetMethod("mnuRecentFiles_Popup", Any).Invoke(cad, new object[] { recent, EventArgs.Empty });
            recent.MenuItems.Cast<MenuItem>().First(m => m.Text == file).PerformClick();
            Assert.Equal(3, Entities().Count);
            Assert.Equal(file, ax.ActiveDocument.FileName);
        }

        [Fact]
        public void ErasesMovesMirrorsAndUndoesRedoes()
        {
            View();
            Run(() => Menu("mnuLine").PerformClick(), P(0, 0), P(10, 0), null);
            Run(() => Menu("mnuCircle2p").PerformClick(), P(0, 5), P(4, 5));
            Assert.Equal(2, Entities().Count);

            // a window round the line only
            Run(() => Menu("mnuErase").PerformClick(), P(-1, -1), P(11, 1));
            VDrawI5.vdCircle circle = Entities().Cast<VDrawI5.vdCircle>().Single();
            Run(() => Menu("mnuMove").PerformClick(), P(-1, 2), P(5, 8), P(0, 0), P(10, 0));
            Near(new double[] { 12, 5, 0 }, circle.CenterPoint);
            Run(() => Menu("mnuMirror").PerformClick(), P(-1, 2), P(15, 8), P(0, 0), P(0, 10));
            Near(new double[] { -12, 5, 0 }, circle.CenterPoint);

            Menu("mnuUndo").PerformClick();
            Menu("mnuUndo").PerformClick();
            Near(new double[] { 2, 5, 0 }, circle.CenterPoint);
            Menu("mnuUndo").PerformClick();
            Assert.Equal(2, Entities().Count);
            Menu("mnuRedo").PerformClick();
            Assert.Single(Entities());
        }

        [Fact]
        public void CancelledAndUnsupportedCommandsLeaveTheDrawing()
        {
            View();
            // Esc-like right click before the second point; three points on one line make no circle
            Run(() => Menu("mnuLine").PerformClick(), P(0, 0), null);
            Run(() => Menu("mnuCircle3p").PerformClick(), P(0, 0), P(1, 1), P(2, 2));
            Assert.Empty(Entities());
            Run(() => Menu("mnuRectangle").PerformClick(), P(0, 0), P(4, 3));
            Assert.Single(Entities());
            // trim prompts as the engine would, then leaves everything as it was
            Menu("mnuTrim").PerformClick();
            Assert.Single(Entities());
            Assert.Contains("Not available", Field<ListBox>("textWindowList").Items.Cast<string>().Last());
            Menu("mnuUndo").PerformClick();
            Assert.Empty(Entities());
        }

        // a DXF of a line, circle, arc and text and a block SOUND (circle, line, attribute definitions ID and LEVEL)
        // inserted with ID K-17 and LEVEL 12.5
        string SoundDxf()
        {
            string file = Path.Combine(tmp, "sound.dxf");
            File.WriteAllText(file, string.Join("\n", ("0 SECTION 2 BLOCKS 0 BLOCK 8 0 2 SOUND 70 2 10 0 20 0 30 0 0 CIRCLE 8 0 10 0 20 0 40 1 " +
                "0 LINE 8 0 10 -1 20 0 11 1 21 0 0 ATTDEF 8 0 10 1.5 20 0 40 0.5 1 ? 3 Id 2 ID 70 0 0 ATTDEF 8 0 10 1.5 20 -1 40 0.5 1 0 3 Level 2 LEVEL 70 0 " +
                "0 ENDBLK 0 ENDSEC 0 SECTION 2 ENTITIES 0 LINE 8 0 10 0 20 0 11 10 21 0 0 CIRCLE 8 0 10 5 20 5 40 2 0 ARC 8 0 10 10 20 10 40 3 50 0 51 90 " +
                "0 TEXT 8 0 10 0 20 12 40 1 1 Hello 0 INSERT 8 0 66 1 2 SOUND 10 20 20 5 0 ATTRIB 8 0 10 21.5 20 5 40 0.5 1 K-17 2 ID 70 0 " +
                "0 ATTRIB 8 0 10 21.5 20 4 40 0.5 1 12.5 2 LEVEL 70 0 0 SEQEND 8 0 0 ENDSEC 0 EOF").Split(' ')) + "\n");
            return file;
        }

        // File > Open of a .dxf shows its figures and the insert's attribute values; an unreadable file leaves the drawing
        [Fact]
        public void OpensADxfDrawing()
        {
            string dxf = SoundDxf();
            Action done = CyvovoTests.AnswerFileDialog(dxf);
            Menu("mnuOpen").PerformClick();
            done();
            Assert.Equal(new[] { "VDLINE", "VDCIRCLE", "VDARC", "VDTEXT", "VDINSERT" }, Entities().Cast<VDrawI5.vdFigure>().Select(f => f.Type));
            VDrawI5.vdInsert sound = Entities().OfType<VDrawI5.vdInsert>().Single();
            Assert.Equal(new[] { "K-17", "12.5" }, new[] { sound.GetAttribValue("ID"), sound.GetAttribValue("LEVEL") });
            File.WriteAllText(Path.Combine(tmp, "bad.dxf"), "not a drawing");
            Assert.False(ax.ActiveDocument.Open(Path.Combine(tmp, "bad.dxf")));
            Assert.Equal(5, Entities().Count);
            Assert.Equal(dxf, ax.ActiveDocument.FileName);
        }

        // a drawing opened from a .dxf and saved as .dxf, .vdf and .vdi is written by the plug-ins and reads back the same
        [Fact]
        public void SavesDxfVdfAndVdiDrawings()
        {
            Assert.True(ax.ActiveDocument.Open(SoundDxf()));
            Func<string> drawing = () => string.Join(" ", Entities().Cast<VDrawI5.vdFigure>().Select(f => f.Type + (f is VDrawI5.vdInsert ? ((VDrawI5.vdInsert)f).GetAttribValue("ID") + "/" + ((VDrawI5.vdInsert)f).GetAttribValue("LEVEL") : "")))
                + " " + string.Join(",", ((double[])ax.ActiveDocument.GetBoundExtends()).Select(x => Math.Round(x, 6)));
            string opened = drawing();
            foreach (string ext in new[] { ".dxf", ".vdf", ".vdi" })
            {
                string file = Path.Combine(tmp, "saved" + ext);
                ax.ActiveDocument.FileName = file;
                Menu("mnuSave").PerformClick();
                Assert.NotEqual('<', File.ReadAllText(file)[0]);
                Assert.True(ax.ActiveDocument.Open(file));
                Assert.Equal(opened, drawing());
            }
        }

        // with a template, File > Open raises AfterOpenDocument once, though its handler opens the template
        [Fact]
        public void OpensWithATemplateOnce()
        {
            string dxf = SoundDxf();
            cad.TemplateFiles.Add(dxf);
            int raised = 0;
            cad.AfterOpenCadDocument += (s, e) => raised++;
            Action done = CyvovoTests.AnswerFileDialog(dxf);
            Menu("mnuOpen").PerformClick();
            done();
            Assert.Equal(1, raised);
            Assert.Equal(5, Entities().Count);
        }

        // with nothing selected, Bring to front and Send to back reorder the figure picked at the prompt
        [Fact]
        public void BringsAPickedFigureToFrontAndSendsItBack()
        {
            View();
            Run(() => Menu("mnuLine").PerformClick(), P(0, 0), P(10, 0), null);
            Run(() => Menu("mnuLine").PerformClick(), P(0, 5), P(10, 5), null);
            object first = Entities()[0];
            Run(() => Menu("mnuBringToFront").PerformClick(), P(5, 0));
            Assert.Same(first, Entities().Last());
            Run(() => Menu("mnuSendToBack").PerformClick(), P(5, 0));
            Assert.Same(first, Entities().First());
        }

        // closing the window tells VdOnClosed once
        [Fact]
        public void TellsOfClosingOnce()
        {
            int closed = 0;
            cad.VdOnClosed += () => closed++;
            cad.Close();
            Assert.Equal(1, closed);
        }

        // a property changed twice from an empty value is reported once, without an error
        [Fact]
        public void ReportsAPropertyChangedTwiceFromNothingOnce()
        {
            MethodInfo changed = typeof(VectorCad).GetMethod("axVDrawProperties_PropertyValueChanged", Any);
            changed.Invoke(cad, new object[] { "Color", null });
            changed.Invoke(cad, new object[] { "Color", null });
            Assert.Single(Field<ListBox>("textWindowList").Items.Cast<string>().Where(x => x.Contains("\"Color\"")));
        }
    }

    // the AutoCAD backend of the drawing interface, on the AutoCAD stand-in's active document
    public class AutocadBackendTests
    {
        [Fact]
        public void DrawsEveryGeometryReadsItBackKeepsXdataZoomsAndErases()
        {
            GARNOTRO.Base.Drawing.AutocadInterface acad = new GARNOTRO.Base.Drawing.AutocadInterface();
            GARNOTRO.Base.Drawing.RenderSettings rs = new GARNOTRO.Base.Drawing.RenderSettings("GEO");
            VidLibNet.PolyLine pl = new VidLibNet.PolyLine();
            pl.Append(new VidLibNet.Point3d(0, 0, 0));
            pl.Append(new VidLibNet.Point3d(10, 0, 0));
            pl.Append(new VidLibNet.Point3d(10, 5, 0));
            VidLibNet.PolyArc pa = new VidLibNet.PolyArc(pl);
            pa.SetBulgeAt(0, 1.0);

            GARNOTRO.Base.Drawing.Renderer r = acad.Renderer;
            GARNOTRO.Base.Drawing.Utility u = acad.Utility;
            GARNOTRO.Base.Drawing.ObjectId pt = r.Draw(new VidLibNet.Point3d(1, 2, 3), rs);
            GARNOTRO.Base.Drawing.ObjectId line = r.Draw(new VidLibNet.Line(new VidLibNet.Point3d(0, 0, 0), new VidLibNet.Point3d(4, 3, 0)), rs);
            GARNOTRO.Base.Drawing.ObjectId poly = r.Draw(pl, rs);
            GARNOTRO.Base.Drawing.ObjectId arcPoly = r.Draw(pa, rs);
            GARNOTRO.Base.Drawing.ObjectId txt = r.Draw(new GARNOTRO.Base.Drawing.Entity.Text("Hello", new VidLibNet.Point3d(5, 5, 0), 2.0), rs);
            GARNOTRO.Base.Drawing.ObjectId circle = r.Draw((VidLibNet.Geometry)new VidLibNet.Circle(new VidLibNet.Point3d(3, 3, 0), 2.0), rs);
            GARNOTRO.Base.Drawing.ObjectId arc = r.Draw((VidLibNet.Geometry)new VidLibNet.Arc(5.0, new VidLibNet.Line(new VidLibNet.Point3d(5, 0, 0), new VidLibNet.Point3d(-5, 0, 0))), rs);
            Assert.DoesNotContain(null, new[] { pt, line, poly, arcPoly, txt, circle, arc });

            VidLibNet.Point3d p = (VidLibNet.Point3d)u.GetObjectFromId(pt);
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { p.X, p.Y, p.Z });
            VidLibNet.Line l = (VidLibNet.Line)u.GetObjectFromId(line);
            Assert.Equal(5.0, l.Point1.DistanceTo(l.Point2), 6);
            Assert.Equal(3, ((VidLibNet.PolyLine)u.GetObjectFromId(poly)).Count);
            Assert.Equal("Hello", ((GARNOTRO.Base.Drawing.Entity.Text)u.GetObjectFromId(txt)).TextString);
            Assert.Equal("GEO", u.GetRenderSettings(circle).Layer);

            Assert.True(u.AddXdata(new GARNOTRO.Base.Drawing.Xdata("NPAPP", "id", GARNOTRO.Base.Drawing.Xdata.Types.STRING, "A-1"), line));
            GARNOTRO.Base.Drawing.Xdata x;
            Assert.True(u.GetXdata("NPAPP", "id", line, out x));
            Assert.Equal("A-1", x.Value);

            u.ZoomExtends();
            u.ZoomWindow(new VidLibNet.Point3d(0, 0, 0), new VidLibNet.Point3d(10, 10, 0));
            Assert.True(u.EraseEntity(line));
            // an erased entity cannot be opened any more, as in AutoCAD
            Assert.ThrowsAny<Exception>(() => u.GetObjectFromId(line));
            Assert.NotNull(u.GetObjectFromId(poly));
        }

        [Fact]
        public void ReadsBackTheAlignmentPointOfAnAlignedText()
        {
            GARNOTRO.Base.Drawing.AutocadInterface acad = new GARNOTRO.Base.Drawing.AutocadInterface();
            GARNOTRO.Base.Drawing.Entity.Text text = new GARNOTRO.Base.Drawing.Entity.Text("Hello", new VidLibNet.Point3d(5, 5, 0), 2.0);
            text.HorJustify = GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED;
            text.AlignmentPoint = new VidLibNet.Point3d(15, 5, 0);
            GARNOTRO.Base.Drawing.Entity.Text back = (GARNOTRO.Base.Drawing.Entity.Text)acad.Utility.GetObjectFromId(acad.Renderer.Draw(text, new GARNOTRO.Base.Drawing.RenderSettings("0")));
            Assert.Equal(GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED, back.HorJustify);
            Assert.Equal(new[] { 15.0, 5.0 }, new[] { back.AlignmentPoint.X, back.AlignmentPoint.Y });
        }
    }
}

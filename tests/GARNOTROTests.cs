/*
 * Tests a drawing library's two backends with xunit. The first class hosts an ActiveX drawing
 * control in a shown form and feeds it synthetic mouse and key events. The second drives an
 * in-memory document whose user input comes from a queue of points. A test that waits for user
 * input first schedules its answer on a one-shot timer and then makes the waiting call, so the
 * answer runs from the message loop while the call waits; nested Later calls chain several answers
 * in order. Each test gets a fresh form, control and temp folder, and the folders sit under one
 * per-process root that is deleted when the process or app domain ends. Dialog tests reach
 * controls by name, button text or type name, and invoke protected handlers by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.UI;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using VidLibNet;
using Xunit;

namespace GARNOTROTests
{
    /// <summary>
    /// xunit does not run tests of one collection in parallel with each other, which matters here
    /// because every test shares Application.OpenForms and the one UI message loop.
    /// </summary>
    [Collection("WinForms")]
    public class GARNOTROTests : IDisposable
    {
        // a control that takes clicks from the test as if from the mouse
        class ClickableVDraw : AxVDraw
        {
            /// <summary>
            /// Calls the control's protected OnMouseDown directly with a click count of 1 and no
            /// wheel delta. The coordinates are client pixels, and no mouse-up follows.
            /// </summary>
            public void ClickPixel(int x, int y, MouseButtons b = MouseButtons.Left)
            {
                OnMouseDown(new MouseEventArgs(b, 1, x, y, 0));
            }

            /// <summary>
            /// Converts world coordinates to client pixels using ViewWindow as [xmin, ymin, xmax,
            /// ymax]. Pixel y counts down from the top, so world y is flipped. For a view 0..100 by
            /// 0..100 on a 500 by 400 client, world (30, 40) becomes pixel x = round(30/100*500) =
            /// 150 and y = round((100-40)/100*400) = 240.
            /// </summary>
            public void Click(double wx, double wy)
            {
                double[] v = ViewWindow;
                ClickPixel((int)Math.Round((wx - v[0]) / (v[2] - v[0]) * ClientSize.Width),
                           (int)Math.Round((v[3] - wy) / (v[3] - v[1]) * ClientSize.Height));
            }

            /// <summary>
            /// Raises a move with no buttons pressed; EditsDrawingOptions uses it to make the
            /// control report the cursor coordinates through ChangeCoord.
            /// </summary>
            public void MoveToPixel(int x, int y)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            }

            /// <summary>
            /// AsksForAPointWithAClick expects this key to cancel a pending GetPoint, which then
            /// returns null.
            /// </summary>
            public void PressEscape() { OnKeyDown(new KeyEventArgs(Keys.Escape)); }
        }

        /// <summary>
        /// Sized 500 by 440 at the screen origin, so the docked control has a fixed client area
        /// that the pixel conversions depend on.
        /// </summary>
        readonly Form form;
        readonly ClickableVDraw ax;
        /// <summary>
        /// The per-test folder under TempRoot; it is removed only with the whole root.
        /// </summary>
        readonly string tmp;

        /// <summary>
        /// xunit builds a new instance for each test, so each test starts with its own form,
        /// control and empty document.
        /// </summary>
        public GARNOTROTests()
        {
            form = new Form { Width = 500, Height = 440, StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(0, 0) };
            ax = new ClickableVDraw { Dock = DockStyle.Fill };
            form.Controls.Add(ax);
            // Showing the form and pumping messages once gives the control its handle and final
            // client size before any test converts coordinates.
            form.Show();
            Application.DoEvents();
            // The "N" format gives 32 hex digits with no hyphens, so the folder name holds only
            // letters and digits.
            tmp = Path.Combine(TempRoot, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
        }

        /// <summary>
        /// Disposing the form also disposes the docked drawing control; the temp folder is not
        /// touched here.
        /// </summary>
        public void Dispose()
        {
            form.Dispose();
        }

        // the file dialogs start in the folder used last, so the folders stay until the run ends
        static readonly string TempRoot = MakeTempRoot();

        /// <summary>
        /// Runs once, through the static field initializer. The same delete handler is registered
        /// for both DomainUnload and ProcessExit, and the Exists check keeps a second call from
        /// throwing.
        /// </summary>
        static string MakeTempRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "garnotro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            EventHandler remove = (s, e) => { if (Directory.Exists(root)) Directory.Delete(root, true); };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
            return root;
        }

        /// <summary>
        /// Test data is looked up under data/garnotro next to the test assembly's base directory,
        /// so those files must be copied to the output folder.
        /// </summary>
        static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "garnotro", name);
        }

        // runs the action once the current call starts to wait (for a click or a dialog)
        internal static void Later(Action a, int ms = 50)
        {
            // A Windows Forms timer ticks on the UI thread through the message loop. The action
            // therefore runs only while something pumps messages, such as a modal dialog,
            // DoEvents, or a call waiting for input. The handler stops and disposes the timer
            // before running the action, so it fires exactly once, and an action that calls Later
            // again starts a new timer for the next answer.
            Timer t = new Timer { Interval = ms };
            t.Tick += (s, e) => { t.Stop(); t.Dispose(); a(); };
            t.Start();
        }

        // types the file name into the file dialog that opens next and presses Save
        static void AnswerFileDialog(string path)
        {
            // Delegates to CyvovoTests.AnswerFileDialog. The tests call it before the command that
            // opens the dialog, just as they do with Later.
            CyvovoTests.AnswerFileDialog(path);
        }

        /// <summary>
        /// Treats the last visible entry of Application.OpenForms as the dialog that has just
        /// opened; the nested dialog tests rely on this.
        /// </summary>
        internal static Form TopForm()
        {
            return OpenForm<Form>();
        }

        /// <summary>
        /// Returns null when no visible form of type T is open.
        /// </summary>
        static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        }

        /// <summary>
        /// Searches all descendants, not only direct children, and returns null when no control has
        /// that name.
        /// </summary>
        static Control Find(Control parent, string name)
        {
            return parent.Controls.Find(name, true).FirstOrDefault();
        }

        // world units per pixel
        double Upp()
        {
            // Measured along x only. A view 100 units wide on a 500-pixel client gives 0.2 units
            // per pixel, and the pan test uses two of these as its rounding tolerance.
            return (ax.ViewWindow[2] - ax.ViewWindow[0]) / ax.ClientSize.Width;
        }

        void View(double x1, double y1, double x2, double y2)
        {
            // Both corners get z = 0. Tests that need the exact bounds read ViewWindow back
            // afterwards instead of assuming the requested corners, since ZoomsAndRedraws shows
            // that one side may come out longer than asked.
            ax.CommandAction.LookAt(new double[] { x1, y1, 0 }, new double[] { x2, y2, 0 });
        }

        [Fact]
        public void DrawsEveryGeometryAndReadsItBack()
        {
            // The cast on null picks the constructor overload that takes a VectorCad.
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            RenderSettings rs = new RenderSettings("GEO");
            PolyLine pl = new PolyLine();
            pl.Append(new Point3d(0, 0, 0));
            pl.Append(new Point3d(10, 0, 0));
            pl.Append(new Point3d(10, 5, 0));
            PolyArc pa = new PolyArc(pl);
            // Segment 0 gets a bulge of 1, which in the usual polyline convention is a half
            // circle; the read-back below expects one bulge per vertex, [1, 0, 0].
            pa.SetBulgeAt(0, 1.0);

            ObjectId pt = vd.Renderer.Draw(new Point3d(1, 2, 3), rs);
            ObjectId line = vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(4, 3, 0)), rs);
            ObjectId poly = vd.Renderer.Draw(pl, rs);
            ObjectId arcPoly = vd.Renderer.Draw(pa, rs);
            GARNOTRO.Base.Drawing.Entity.Text text = new GARNOTRO.Base.Drawing.Entity.Text("Hello", new Point3d(5, 5, 0), 2.0);
            ObjectId txt = vd.Renderer.Draw(text, rs);
            ObjectId circle = vd.Renderer.Draw((Geometry)new Circle(new Point3d(3, 3, 0), 2.0), rs);
            // A radius of 5 over a chord from (5,0) to (-5,0), which is 10 long, so the chord is a
            // diameter; its x = -5 end sets the minimum x of the extents checked below.
            ObjectId arc = vd.Renderer.Draw((Geometry)new Arc(5.0, new Line(new Point3d(5, 0, 0), new Point3d(-5, 0, 0))), rs);
            // Checks that every Draw call returned an id.
            Assert.DoesNotContain(null, new[] { pt, line, poly, arcPoly, txt, circle, arc });

            Point3d p = (Point3d)vd.Utility.GetObjectFromId(pt);
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { p.X, p.Y, p.Z });
            Line l = (Line)vd.Utility.GetObjectFromId(line);
            // The line from (0,0) to (4,3) is a 3-4-5 triangle, so its length reads back as 5.
            Assert.Equal(5.0, l.Point1.DistanceTo(l.Point2), 6);
            Assert.Equal(3, ((PolyLine)vd.Utility.GetObjectFromId(poly)).Count);
            // The bulges are read from the control's own polyline, found by the handle inside the
            // id.
            VDrawI5.vdPolyline arcFig = (VDrawI5.vdPolyline)ax.ActiveDocument.GetFromHandle(((VDrawObjectId)arcPoly).Handle);
            Assert.Equal(new[] { 1.0, 0.0, 0.0 }, (double[])arcFig.BulgeList);
            GARNOTRO.Base.Drawing.Entity.Text t = (GARNOTRO.Base.Drawing.Entity.Text)vd.Utility.GetObjectFromId(txt);
            Assert.Equal("Hello", t.TextString);
            Assert.Equal(2.0, t.Height);
            Assert.Equal("GEO", vd.Utility.GetRenderSettings(circle).Layer);
            Assert.Contains("GEO", vd.Utility.GetLayers());
            // circles and arcs are drawn but have no geometry to read back through this backend
            Assert.Null(vd.Utility.GetObjectFromId(circle));
            // The arc can't be read back as geometry, so the test only checks that its handle
            // resolves to an object in the document.
            Assert.NotNull(((VDrawI5.vdDocument)ax.ActiveDocument).GetFromHandle(((VDrawObjectId)arc).Handle));
            // Extents come as [xmin, ymin, zmin, xmax, ymax, zmax]: x = -5 comes from the arc and
            // zmax = 3 from the point's z.
            double[] ext = (double[])ax.ActiveDocument.GetBoundExtends();
            Assert.Equal(-5.0, ext[0], 6);
            Assert.Equal(3.0, ext[5], 6);
        }

        [Fact]
        public void ErasesByLayerAndAllAndTellsTheReactor()
        {
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            ObjectId a = vd.Renderer.Draw(new Point3d(0, 0, 0), new RenderSettings("A"));
            ObjectId b = vd.Renderer.Draw(new Point3d(1, 1, 0), new RenderSettings("B"));
            ObjectId c = vd.Renderer.Draw(new Point3d(2, 2, 0), new RenderSettings("B"));
            List<ObjectId> erased = new List<ObjectId>();
            // Only b has a handler, so c is erased without being reported.
            vd.EntityReactor.Register(b, GARNOTRO.Base.Drawing.Reactor.EntityReactor.EventType.ERASED, (id, ev) => erased.Add(id));

            vd.Utility.EraseFromLayer("B");
            Assert.NotNull(vd.Utility.GetObjectFromId(a));
            Assert.Null(vd.Utility.GetObjectFromId(b));
            Assert.Null(vd.Utility.GetObjectFromId(c));
            // b and c both leave layer B, but the list holds only b, the one registered id.
            Assert.Equal(new[] { b }, erased);

            // A layer that does not exist erases nothing and does not throw.
            vd.Utility.EraseFromLayer("NOSUCHLAYER");
            Assert.NotNull(vd.Utility.GetObjectFromId(a));
            vd.Utility.EraseAllEntities();
            Assert.Null(vd.Utility.GetObjectFromId(a));
            // An empty drawing reports null extents rather than an empty array.
            Assert.Null(ax.ActiveDocument.GetBoundExtends());
        }

        [Fact]
        public void InsertsBlocksWithAttributes()
        {
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            Attributes atts = new Attributes();
            atts.Add("id", "K12");
            atts.Add("NOTINBLOCK", "x");
            // X and Y scale are 2 and rotation is 0. The value is given under lower-case "id" and
            // the test expects it under "ID". NOTINBLOCK is dropped, since the block reads back
            // with two attributes.
            ObjectId id = vd.Utility.InsertBlock(new Point3d(100, 200, 0), Data("symbol.vdcl"), 2.0, 2.0, 0.0, "SYMBOLS", atts);
            GARNOTRO.Base.Drawing.Entity.Block blk = (GARNOTRO.Base.Drawing.Entity.Block)vd.Utility.GetObjectFromId(id);
            Assert.Equal("symbol", blk.Name);
            Assert.Equal(100.0, blk.InsertPt.X);
            Assert.Equal(2, blk.Attributes.Count);
            Assert.Equal("K12", blk.Attributes["ID"].Value);
            // DEPTH got no value from the caller, so the block file's default is expected.
            Assert.Equal("0.0", blk.Attributes["DEPTH"].Value);
            Assert.Equal("SYMBOLS", vd.Utility.GetRenderSettings(id).Layer);
            double w = 0;
            Assert.True(vd.VDrawUtility.GetBlockWidth(id, ref w));
            // The test expects a width of 4.0 at an X scale of 2.
            Assert.Equal(4.0, w, 6);

            // the same block again comes from the drawing, through the renderer
            GARNOTRO.Base.Drawing.Entity.Block again = new GARNOTRO.Base.Drawing.Entity.Block(new Point3d(0, 0, 0), "symbol", 1, 1, 0);
            again.Attributes.Add("DEPTH", "3.5");
            // Only the block name is given, no file, so this relies on the definition the first
            // insert left in the drawing; the DEPTH given here replaces the default.
            ObjectId id2 = vd.Renderer.Draw(again, new RenderSettings("SYMBOLS"));
            Assert.Equal("3.5", ((GARNOTRO.Base.Drawing.Entity.Block)vd.Utility.GetObjectFromId(id2)).Attributes["DEPTH"].Value);

            // a block file that cannot be read gives no block
            Assert.Null(vd.Utility.InsertBlock(new Point3d(0, 0, 0), Path.Combine(tmp, "missing.vdcl"), 1, 1, 0, null, atts));
            // A bare name with neither a readable file nor a definition in the drawing gives null.
            Assert.Null(vd.Utility.InsertBlock(new Point3d(0, 0, 0), "NOBLOCK", 1, 1, 0, null, null));
        }

        [Fact]
        public void ZoomsAndRedraws()
        {
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(100, 50, 0)), new RenderSettings("0"));
            // The line spans 100 by 50. The view must contain it with some margin, but on at least
            // one axis the margin stays under 20 units in total.
            vd.Utility.ZoomExtends();
            double[] v = ax.ViewWindow;
            Assert.True(v[0] < 0 && v[1] < 0 && v[2] > 100 && v[3] > 50);
            Assert.True(v[2] - v[0] < 120 || v[3] - v[1] < 60);

            vd.Utility.ZoomWindow(new Point3d(10, 10, 0), new Point3d(20, 20, 0));
            v = ax.ViewWindow;
            // The window 10..20 is square, so its centre x is 15 and the shorter view side is
            // exactly 10; the other side grows with the client's aspect ratio.
            Assert.Equal(15.0, (v[0] + v[2]) / 2, 6);
            Assert.Equal(10.0, Math.Min(v[2] - v[0], v[3] - v[1]), 6);

            // A factor of 2 halves the view width, so the view shows twice the detail.
            vd.Utility.ZoomScaled(2.0);
            double[] v2 = ax.ViewWindow;
            Assert.Equal((v[2] - v[0]) / 2, v2[2] - v2[0], 6);
            // Regen and Redraw are only checked to run without throwing, and DoEvents lets the
            // paint happen.
            vd.Utility.Regen();
            vd.Utility.Redraw();
            Application.DoEvents();
        }

        [Fact]
        public void AsksForAPointWithAClick()
        {
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            View(0, 0, 100, 100);
            // The click is scheduled before GetPoint starts to wait, and runs from the message
            // loop while it waits.
            Later(() => ax.Click(30, 40));
            Point3d p = vd.Utility.GetPoint("Pick:");
            Assert.Equal("Pick:", ax.PromptText);
            // A precision of 0 compares whole units, because rounding the click to a pixel moves
            // it by up to half a pixel.
            Assert.Equal(30.0, p.X, 0);
            Assert.Equal(40.0, p.Y, 0);

            Later(() => ax.PressEscape());
            // Escape cancels the pick; the right click in the next pair does the same.
            Assert.Null(vd.Utility.GetPoint(null));
            Later(() => ax.ClickPixel(10, 10, MouseButtons.Right));
            Assert.Null(vd.Utility.GetPoint(null));
        }

        [Fact]
        public void CommandsZoomAndPan()
        {
            VectorCadCommands cmd = new VectorCadCommands(ax);
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(100, 100, 0)), new RenderSettings("0"));
            cmd.ZoomExtends();
            double[] ext = ax.ViewWindow;
            double upp = Upp();
            // The second click is scheduled only once the first has run, so ZoomWindow gets both
            // corners in order, (10,10) and then (30,30).
            Later(() => { ax.Click(10, 10); Later(() => ax.Click(30, 30)); });
            cmd.ZoomWindow();
            double[] win = ax.ViewWindow;
            // The window's centre is (10+30)/2 = 20.
            Assert.Equal(20.0, (win[0] + win[2]) / 2, 0);
            // A window 20 units wide against extents over 100 wide has to shrink the units per
            // pixel more than fourfold.
            Assert.True(Upp() < upp / 4);
            cmd.ZoomPrevious();
            Assert.Equal(upp, Upp(), 9);
            cmd.ZoomIn();
            // ZoomIn divides the units per pixel by 1.25 and ZoomOut then divides by 0.75. With
            // upp = 0.3 that gives 0.24 and then 0.32.
            Assert.Equal(upp / 1.25, Upp(), 9);
            cmd.ZoomOut();
            Assert.Equal(upp / 1.25 / 0.75, Upp(), 9);
            cmd.ZoomAll();
            // ZoomAll must reach at least x = 420, the width of the default limits 0,0..420,297
            // checked in EditsDrawingOptions.
            Assert.True(ax.ViewWindow[2] >= 420);

            View(0, 0, 100, 100);
            double[] before = ax.ViewWindow;
            // The pan drags from (50,50) to (60,45), a move of (+10, -5), so the view window
            // shifts the opposite way: xmin drops by 10 and ymin rises by 5.
            Later(() => { ax.Click(50, 50); Later(() => ax.Click(60, 45)); });
            cmd.ZoomPan();
            // The tolerance is two pixels in world units, to cover the rounding of both clicks.
            Assert.InRange(ax.ViewWindow[0] - (before[0] - 10), -2 * Upp(), 2 * Upp());
            Assert.InRange(ax.ViewWindow[1] - (before[1] + 5), -2 * Upp(), 2 * Upp());
        }

        [Fact]
        public void NewOpenSaveAndSaveAs()
        {
            VectorCadCommands cmd = new VectorCadCommands(ax);
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            vd.Renderer.Draw(new Line(new Point3d(1, 2, 0), new Point3d(3, 4, 0)), new RenderSettings("L1"));
            string file = Path.Combine(tmp, "a.vdf");
            // No file dialog is answered before SaveDrawing, so the test relies on the preset file
            // name being used.
            ax.ActiveDocument.FileName = file;
            cmd.SaveDrawing();
            Assert.True(File.Exists(file));
            Assert.False(ax.ActiveDocument.IsModified());

            // After the save nothing is modified, so NewDrawing goes ahead without asking, empties
            // the drawing and clears the file name.
            Assert.True(cmd.NewDrawing());
            Assert.Null(ax.ActiveDocument.GetBoundExtends());
            Assert.Equal("", ax.ActiveDocument.FileName);

            cmd.OpenDrawing(file);
            Assert.Equal(file, ax.ActiveDocument.FileName);
            // The reopened extents match the saved line's end points exactly.
            Assert.Equal(new[] { 1.0, 2.0, 0, 3.0, 4.0, 0 }, (double[])ax.ActiveDocument.GetBoundExtends());
            Assert.Contains("L1", vd.Utility.GetLayers());

            string file2 = Path.Combine(tmp, "b.vdf");
            // The answer is registered before SaveDrawingAs opens its dialog.
            AnswerFileDialog(file2);
            Assert.True(cmd.SaveDrawingAs());
            Assert.Equal(file2, ax.ActiveDocument.FileName);
            Assert.True(File.Exists(file2));
            // a file that is not a drawing leaves the drawing as it was
            File.WriteAllText(Path.Combine(tmp, "bad.vdf"), "not a drawing");
            cmd.OpenDrawing(Path.Combine(tmp, "bad.vdf"));
            // Opening the bad file must keep both the file name and the drawing.
            Assert.Equal(file2, ax.ActiveDocument.FileName);
        }

        [Fact]
        public void AsksToSaveUnsavedChanges()
        {
            VectorCadCommands cmd = new VectorCadCommands(ax);
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            // An unmodified drawing needs no question, so this returns true.
            Assert.True(cmd.AskSaveDrawingChanges());
            vd.Renderer.Draw(new Point3d(0, 0, 0), new RenderSettings("0"));
            Assert.True(ax.ActiveDocument.IsModified());

            // Cancel keeps the drawing
            Later(() => OpenForm<FormSaveExit>().DialogResult = DialogResult.Cancel);
            Assert.False(cmd.NewDrawing());
            Assert.NotNull(ax.ActiveDocument.GetBoundExtends());

            // the "don't save" choice marks the drawing saved and goes on
            Later(() => ClickButtonWithText(OpenForm<FormSaveExit>(), "Don"));
            Assert.True(cmd.NewDrawing());
            Assert.Null(ax.ActiveDocument.GetBoundExtends());
        }

        internal static void ClickButtonWithText(Form f, string startsWith)
        {
            // Removes the & mnemonic markers before the case-insensitive prefix test; First throws
            // when no button matches.
            Button b = AllControls(f).OfType<Button>().First(x => x.Text.Replace("&", "").StartsWith(startsWith, StringComparison.OrdinalIgnoreCase));
            b.PerformClick();
        }

        internal static IEnumerable<Control> AllControls(Control c)
        {
            // Pre-order, depth first: each control comes before its own children.
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        [Fact]
        public void ShowsPrintPreview()
        {
            VectorCadCommands cmd = new VectorCadCommands(ax);
            new VectorDrawInterface(ax, (VectorCad)null).Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(10, 10, 0)), new RenderSettings("0"));
            int inked = -1;
            // The 200 ms delay gives the preview time to render its page before the check.
            Later(() =>
            {
                // The preview is found by its caption, and its rendered page is the image of the
                // PictureBox named "page".
                Form f = Application.OpenForms.Cast<Form>().Last(x => x.Visible && x.Text == "Print preview");
                System.Drawing.Bitmap page = (System.Drawing.Bitmap)((PictureBox)Find(f, "page")).Image;
                // Counts the non-white pixels down the page's middle column.
                inked = Enumerable.Range(0, page.Height).Count(y => page.GetPixel(page.Width / 2, y).ToArgb() != System.Drawing.Color.White.ToArgb());
                f.Close();
            }, 200);
            cmd.PrintPreview();
            // the diagonal line crosses the page's middle column
            Assert.InRange(inked, 1, 3);
        }

        [Fact]
        public void EditsDrawingOptions()
        {
            VectorCadCommands cmd = new VectorCadCommands(ax);
            // The options file lies in an "opt" subfolder that does not exist yet, so saving must
            // create it.
            string optionsFile = Path.Combine(tmp, "opt", "options.xml");
            cmd.CadDrawingOptionsFilePath = optionsFile;
            double sx = 0, sy = 0;
            // These values are the shipped defaults: snap 1, grid 10, and limits of 420 by 297.
            ax.ActiveDocument.GetSnapSpace(ref sx, ref sy);
            Assert.Equal(1.0, sx);
            ax.ActiveDocument.GetGridSpace(ref sx, ref sy);
            Assert.Equal(10.0, sx);
            Assert.Equal(new[] { 0.0, 0, 0, 420, 297, 0 }, (double[])ax.ActiveDocument.Limits);

            // OK applies and saves the edited values: a colour, the coordinate precision, the grid
            short[] picked = null;
            // The outer action runs once the options dialog is up. The inner one is scheduled
            // before the colour button is pressed, so it runs inside the colour dialog.
            Later(() =>
            {
                Form f = TopForm();
                Later(() =>
                {
                    Form colors = TopForm();
                    Control swatch = AllControls(colors).First(c => c.GetType().Name == "SmallColorControl");
                    // The swatch is found by type name, and its protected OnClick is invoked
                    // through reflection to pick it.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(swatch, new object[] { EventArgs.Empty });
                    // The test expects the text boxes after the first three to hold the picked
                    // red, green and blue, which are compared with the background colour
                    // afterwards.
                    picked = colors.Controls.OfType<TextBox>().Skip(3).Select(t => short.Parse(t.Text)).ToArray();
                    ClickButtonWithText(colors, "OK");
                });
                ((Button)Find(f, "btnChangeModelBkClr")).PerformClick();
                TrackBar precision = (TrackBar)Find(f, "trackBarStatusBarCoordPrec");
                precision.Value = 5;
                // Setting Value raises ValueChanged but not Scroll, so OnScroll is invoked
                // directly.
                typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(precision, new object[] { EventArgs.Empty });
                ((TextBox)Find(f, "tbGridSpaceX")).Text = "25";
                ((TextBox)Find(f, "tbGridSpaceX")).Focus();
                ((TextBox)Find(f, "tbGridSpaceY")).Focus();
                // Before this, moving focus from the X grid box to the Y box runs the X box's
                // validation, so the typed 25 is taken.
                ClickButtonWithText(f, "OK");
            });
            // The call returns once the dialog has been closed by the OK inside the scheduled
            // action.
            cmd.ShowDrawingOptions(form);
            ax.ActiveDocument.GetGridSpace(ref sx, ref sy);
            Assert.Equal(25.0, sx);
            Assert.Contains("<gridSpaceX>25</gridSpaceX>", File.ReadAllText(optionsFile));
            Assert.Contains("<statusBarCoordPrecision>5</statusBarCoordPrecision>", File.ReadAllText(optionsFile));
            VDrawI5.vdColor bk = ax.ActiveDocument.Model.BkColorEx;
            Assert.Equal(picked, new[] { bk.Red, bk.Green, bk.Blue });
            string coords = null;
            // ChangeCoord carries the status text for the cursor position.
            ax.ChangeCoord += (s, e) => coords = e.newString;
            View(0, 0, 1, 1);
            ax.MoveToPixel(7, 7);
            // With precision 5 the x coordinate at pixel 7 of a 0..1 view is rounded to five
            // decimals, printed in the invariant culture and followed by ", ".
            Assert.StartsWith(Math.Round(ax.ViewWindow[0] + 7 * Upp(), 5).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", ", coords);

            // an invalid number keeps the focus; Cancel drops the edit; Defaults and Apply go back to the shipped values
            string afterInvalid = null;
            // "abc" is invalid, so focus must stay on tbSnapSpaceX. A valid 7 is then typed but
            // cancelled, and the snap stays 1.
            Later(() =>
            {
                Form f = TopForm();
                TextBox box = (TextBox)Find(f, "tbSnapSpaceX");
                box.Focus();
                box.Text = "abc";
                ((TextBox)Find(f, "tbSnapSpaceY")).Focus();
                afterInvalid = f.ActiveControl == null ? null : f.ActiveControl.Name;
                box.Text = "7";
                ((TextBox)Find(f, "tbSnapSpaceY")).Focus();
                ClickButtonWithText(f, "Cancel");
            });
            cmd.ShowDrawingOptions(form);
            Assert.Equal("tbSnapSpaceX", afterInvalid);
            ax.ActiveDocument.GetSnapSpace(ref sx, ref sy);
            Assert.Equal(1.0, sx);

            // Default followed by Apply writes the shipped grid of 10 back to the drawing and the
            // file; the Cancel afterwards does not undo what Apply stored.
            Later(() =>
            {
                Form f = TopForm();
                ClickButtonWithText(f, "Default");
                ClickButtonWithText(f, "Apply");
                ClickButtonWithText(f, "Cancel");
            });
            cmd.ShowDrawingOptions(form);
            ax.ActiveDocument.GetGridSpace(ref sx, ref sy);
            Assert.Equal(10.0, sx);
            Assert.Contains("<gridSpaceX>10</gridSpaceX>", File.ReadAllText(optionsFile));
        }

        static void PressToolBarButton(ZedGraphControlEx z, string toolTip)
        {
            // The legacy ToolBar raises ButtonClick only from its protected OnButtonClick, so the
            // button is found by tooltip and the handler is invoked through reflection.
            ToolBar bar = AllControls(z).OfType<ToolBar>().First();
            ToolBarButton b = bar.Buttons.Cast<ToolBarButton>().First(x => x.ToolTipText == toolTip);
            typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(b) });
        }

        static ZedGraphControlEx Graph(Control host)
        {
            // Docked right at 250 pixels, so it shares the test form with the drawing control.
            ZedGraphControlEx z = new ZedGraphControlEx { Dock = DockStyle.Right, Width = 250 };
            host.Controls.Add(z);
            // Three points, (0,5), (1,3) and (2,8), then AxisChange recomputes the axis ranges so
            // the graph has a scale to draw with.
            z.Graph.GraphPane.AddCurve("c", new double[] { 0, 1, 2 }, new double[] { 5, 3, 8 }, System.Drawing.Color.Red);
            z.Graph.AxisChange();
            Application.DoEvents();
            return z;
        }

        [Fact]
        public void GraphCopiesSavesAndGoesIntoTheDrawing()
        {
            ZedGraphControlEx z = Graph(form);
            // the copy ends with its message (this runtime's clipboard keeps no pictures to check)
            string message = null;
            // The 200 ms delay lets the copy finish and its message box open before the box is
            // read and closed.
            Later(() => { Form box = OpenForm<Form>(); message = box.GetType().Name; ClickButtonWithText(box, "OK"); }, 200);
            PressToolBarButton(z, "Copy");
            Assert.Equal("MessageBoxForm", message);

            // insert into the drawing at a clicked point
            z.Cad = new VectorDrawInterface(ax, (VectorCad)null);
            View(0, 0, 100, 100);
            Later(() => ax.Click(20, 30));
            PressToolBarButton(z, "Insert into drawing");
            // The newest entity is expected to be the graph's insert, placed at the clicked x of
            // 20.
            VDrawI5.vdInsert ins = (VDrawI5.vdInsert)ax.ActiveDocument.Entities.Last;
            double[] at = (double[])ins.InsertionPoint;
            Assert.Equal(20.0, at[0], 0);
            Assert.Equal(8.0, ins.Xscale);

            // save image: the file dialog gets a name
            string png = Path.Combine(tmp, "graph.png");
            AnswerFileDialog(png);
            PressToolBarButton(z, "Save as");
            // The saved picture must be at least 1600 pixels on one side.
            using (System.Drawing.Image img = System.Drawing.Image.FromFile(png))
                Assert.True(img.Width >= 1600 || img.Height >= 1600);
        }

        [Fact]
        public void GraphSetsItsScale()
        {
            ZedGraphControlEx z = Graph(form);
            ZedGraph.GraphPane pane = z.Graph.GraphPane;
            using (GraphScaleForm dlg = new GraphScaleForm(pane))
            {
                // The four boxes are taken as x min, x max, y min and y max. The empty y min is
                // expected to turn auto on, and "x" is invalid.
                Later(() =>
                {
                    TextBox[] boxes = AllControls(dlg).OfType<TextBox>().ToArray();
                    boxes[0].Text = "-1";
                    boxes[1].Text = "4";
                    boxes[2].Text = "";
                    boxes[3].Text = "x";
                    // the message about the bad number, then a good one
                    Later(() =>
                    {
                        Later(() => { boxes[3].Text = "10"; ClickButtonWithText(dlg, "OK"); });
                        ClickButtonWithText(OpenForm<Form>(), "OK");
                    });
                    ClickButtonWithText(dlg, "OK");
                });
                // The first OK does not close the dialog; only the second one, after the fix,
                // returns OK.
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }
            Assert.Equal(-1.0, pane.XAxis.Scale.Min);
            Assert.Equal(4.0, pane.XAxis.Scale.Max);
            Assert.True(pane.YAxis.Scale.MinAuto);
            Assert.Equal(10.0, pane.YAxis.Scale.Max);
        }

        static void WaitFor(Func<bool> done)
        {
            // Polls for up to 10 seconds while pumping messages so background results can reach
            // the UI. It returns silently on timeout, leaving the asserts that follow to fail.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void RssMenusReadAFeedOnDisk()
        {
            ToolStripMenuItem root = new ToolStripMenuItem("Help");
            // The feed is the data file given as a file URI, and the cache goes into the test
            // folder.
            RssFeedViewToolStripMenu menu = new RssFeedViewToolStripMenu(new Uri(Data("feed.xml")).AbsoluteUri, root, Path.Combine(tmp, "cache"));
            menu.UseFeedChannelTitleForMenuRoot = true;
            menu.UseFeedChannelTitleInsideMenuForTopHeader = true;
            menu.Controller.Fetch();
            // More than one item means the "Updating..." placeholder has been replaced by the
            // feed.
            WaitFor(() => root.DropDownItems.Count > 1);
            Assert.Equal("Help", root.Text);
            Assert.Equal(new[] { "Help", "", "Manual", "", "News" }, root.DropDownItems.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "" : i.Text));
            // The header item is expected to be disabled.
            Assert.False(root.DropDownItems[0].Enabled);

            // a feed that cannot be fetched, with nothing in the cache: the menu tells so
            ToolStripMenuItem root2 = new ToolStripMenuItem("Help");
            RssFeedViewToolStripMenu menu2 = new RssFeedViewToolStripMenu(new Uri(Path.Combine(tmp, "nofeed.xml")).AbsoluteUri, root2, Path.Combine(tmp, "cache"));
            menu2.Controller.Fetch();
            // Fetch returns before the download ends, so the placeholder is the first item right
            // away.
            Assert.Equal("Updating...", root2.DropDownItems[0].Text);
            WaitFor(() => root2.DropDownItems[0].Text != "Updating...");
            Assert.StartsWith("Error: Could not download URL", root2.DropDownItems[0].Text);
        }

        // a DXF block file keeps its attribute definitions for the insert's values, and its own SOUND insert its attributes
        [Fact]
        public void InsertsADxfBlockWithAttributes()
        {
            string dxf = Path.Combine(tmp, "sound.dxf");
            // A DXF file is a list of group-code and value pairs, one per line. Splitting on
            // spaces writes each token on its own line, so no value here can contain a space.
            File.WriteAllText(dxf, string.Join("\n", ("0 SECTION 2 BLOCKS 0 BLOCK 8 0 2 SOUND 70 2 10 0 20 0 30 0 0 CIRCLE 8 0 10 0 20 0 40 1 " +
                "0 ATTDEF 8 0 10 1.5 20 0 40 0.5 1 ? 3 Id 2 ID 70 0 0 ENDBLK 0 ENDSEC 0 SECTION 2 ENTITIES 0 CIRCLE 8 0 10 0 20 0 40 1 " +
                "0 ATTDEF 8 0 10 1.5 20 0 40 0.5 1 ? 3 Id 2 ID 70 0 0 ATTDEF 8 0 10 1.5 20 -1 40 0.5 1 0 3 Level 2 LEVEL 70 0 " +
                "0 INSERT 8 0 66 1 2 SOUND 10 5 20 5 0 ATTRIB 8 0 10 6.5 20 5 40 0.5 1 K-17 2 ID 70 0 0 SEQEND 8 0 0 ENDSEC 0 EOF").Split(' ')) + "\n");
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            Attributes atts = new Attributes();
            atts.Add("ID", "K-99");
            ObjectId id = vd.Utility.InsertBlock(new Point3d(0, 0, 0), dxf, 2, 2, 0, "SYMBOLS", atts);
            GARNOTRO.Base.Drawing.Entity.Block blk = (GARNOTRO.Base.Drawing.Entity.Block)vd.Utility.GetObjectFromId(id);
            // ID takes the caller's K-99. LEVEL got no value, so the definition's "0" is expected.
            Assert.Equal(new[] { "K-99", "0" }, new[] { blk.Attributes["ID"].Value, blk.Attributes["LEVEL"].Value });
            // The file becomes a block named after it, looked up in lower case. Among its entities
            // the test expects exactly one insert, the file's own SOUND insert, which keeps its
            // K-17.
            VDrawI5.vdInsert sound = ax.ActiveDocument.Blocks.FindName("sound").Cast<VDrawI5.vdFigure>().OfType<VDrawI5.vdInsert>().Single();
            Assert.Equal("K-17", sound.GetAttribValue("ID"));
        }

        // with end point snap a click 3 pixels from an arc's start gives the start point
        [Fact]
        public void SnapsToAnArcsEndPoints()
        {
            VectorDrawInterface vd = new VectorDrawInterface(ax, (VectorCad)null);
            // A radius of 5 over the chord from (10,0) to (0,0) is a half circle centred near
            // (5,0).
            vd.Renderer.Draw((Geometry)new Arc(5.0, new Line(new Point3d(10, 0, 0), new Point3d(0, 0, 0))), new RenderSettings("0"));
            VDrawI5.vdArc arc = (VDrawI5.vdArc)ax.ActiveDocument.Entities.Last;
            double[] c = (double[])arc.CenterPoint;
            // The start point is taken from the stored centre, radius and start angle, with the
            // angle in radians as Math.Cos expects.
            double sx = c[0] + arc.Radius * Math.Cos(arc.StartAngle), sy = c[1] + arc.Radius * Math.Sin(arc.StartAngle);
            ax.ActiveDocument.OsnapMode = 1;
            View(-10, -10, 20, 20);
            // The click lands three pixels to the right of the start point.
            Later(() => ax.Click(sx + 3 * Upp(), sy));
            Point3d p = vd.Utility.GetPoint(null);
            // The comparison is exact, so the snapped point must be the arc's start, not the
            // clicked spot.
            Assert.Equal(new[] { sx, sy }, new[] { p.X, p.Y });
        }

        [Fact]
        public void RssMenusRefreshWithoutRepeatingItems()
        {
            ToolStripMenuItem root = new ToolStripMenuItem("Help");
            RssFeedViewToolStripMenu menu = new RssFeedViewToolStripMenu(new Uri(Data("feed.xml")).AbsoluteUri, root, Path.Combine(tmp, "cache"));
            // Fetches twice, each time waiting until the last item is no longer the placeholder.
            for (int i = 0; i < 2; i++)
            {
                menu.Controller.Fetch();
                WaitFor(() => root.DropDownItems.Count > 1 && root.DropDownItems[root.DropDownItems.Count - 1].Text != "Updating...");
            }
            // After two fetches each item appears once. Without the title options there is no
            // header, so the menu starts directly with Manual.
            Assert.Equal(new[] { "Manual", "", "News" }, root.DropDownItems.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "" : i.Text));
        }

        [Fact]
        public void SavesRecentFilesUnderABareFileName()
        {
            string start = Directory.GetCurrentDirectory();
            // The current directory is process-wide, so it is restored in finally. Here it makes
            // the bare "recent.xml" resolve into the test folder.
            Directory.SetCurrentDirectory(tmp);
            try
            {
                MruFiles mru = MruFiles.LoadFromXml("recent.xml");
                mru.AddRecentFile("a.vdf");
                // Reloading by full path checks that the bare name was written into the test
                // folder.
                Assert.Equal(new[] { "a.vdf" }, MruFiles.LoadFromXml(Path.Combine(tmp, "recent.xml")).Files);
            }
            finally { Directory.SetCurrentDirectory(start); }
        }

        // a graph whose toolbar is turned off before its window shows has no toolbar, and the graph takes its room
        [Fact]
        public void GraphHidesItsToolBarBeforeItShows()
        {
            using (Form f = new Form())
            {
                ZedGraphControlEx z = new ZedGraphControlEx();
                f.Controls.Add(z);
                // The toolbar is turned off before the form is shown.
                z.ToolBarVisible = false;
                f.Show();
                Application.DoEvents();
                Assert.False(AllControls(z).OfType<ToolBar>().First().Visible);
                // A Top of 0 means the graph has moved up into the toolbar's room.
                Assert.Equal(0, z.Graph.Top);
            }
        }
    }
}

namespace GARNOTROTests
{
    using GARNOTRO.Base.Drawing.VDNetSpecific;
    using VectorDraw.Geometry;
    using VectorDraw.Professional.vdFigures;
    using VectorDraw.Professional.vdObjects;
    using VectorDraw.Professional.vdPrimaries;

    /// <summary>
    /// Works on an in-memory vdDocument with no window. Input comes from doc.ActionUtility.Input,
    /// and when the queue is empty the request is cancelled.
    /// </summary>
    public class VDNetBackendTests
    {
        readonly vdDocument doc = new vdDocument();
        readonly VDNetInterface vd;

        public VDNetBackendTests() { vd = new VDNetInterface(doc); }

        /// <summary>
        /// Unwraps the handle from the id and looks the figure up in the document.
        /// </summary>
        vdFigure Fig(ObjectId id) { return (vdFigure)doc.FindFromHandle(((VDNetObjectId)id).Handle, typeof(vdFigure)); }

        [Fact]
        public void DrawsEveryGeometryAndReadsItBack()
        {
            // Colour 10,20,30, a 0.35 line weight, dashes and solid fill, all read back from the
            // arc below.
            RenderSettings rs = new RenderSettings("GEO", new RenderColor(10, 20, 30));
            rs.LineWeight = RenderSettings.LW.LW_35;
            rs.LineType = new LineType(LineTypeName.LT_DASHED);
            rs.FillMode = RenderSettings.FillModeType.SOLID;
            PolyLine pl = new PolyLine();
            pl.Append(new Point3d(0, 0, 0));
            pl.Append(new Point3d(10, 0, 0));
            pl.Append(new Point3d(10, 5, 0));
            PolyArc pa = new PolyArc(pl);
            pa.SetBulgeAt(0, 1.0);

            ObjectId pt = vd.Renderer.Draw(new Point3d(1, 2, 3), rs);
            ObjectId line = vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(4, 3, 0)), rs);
            ObjectId poly = vd.Renderer.Draw(pl, rs);
            ObjectId arcPoly = vd.Renderer.Draw(pa, rs);
            GARNOTRO.Base.Drawing.Entity.Text text = new GARNOTRO.Base.Drawing.Entity.Text("Hello", new Point3d(5, 5, 0), 2.0);
            text.HorJustify = GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER;
            ObjectId txt = vd.Renderer.Draw(text, rs);
            ObjectId circle = vd.Renderer.Draw((Geometry)new Circle(new Point3d(3, 3, 0), 2.0), rs);
            ObjectId arc = vd.Renderer.Draw((Geometry)new Arc(5.0, new Line(new Point3d(5, 0, 0), new Point3d(-5, 0, 0))), rs);

            Point3d p = (Point3d)vd.Utility.GetObjectFromId(pt);
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, new[] { p.X, p.Y, p.Z });
            Line l = (Line)vd.Utility.GetObjectFromId(line);
            Assert.Equal(5.0, l.Point1.DistanceTo(l.Point2), 6);
            Assert.Equal(3, ((PolyLine)vd.Utility.GetObjectFromId(poly)).Count);
            // One bulge per vertex, read from the stored polyline's vertices.
            Assert.Equal(new[] { 1.0, 0.0, 0.0 }, ((vdPolyline)Fig(arcPoly)).VertexList.Select(v => v.Bulge));
            GARNOTRO.Base.Drawing.Entity.Text t = (GARNOTRO.Base.Drawing.Entity.Text)vd.Utility.GetObjectFromId(txt);
            Assert.Equal(new object[] { "Hello", 2.0, GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER }, new object[] { t.TextString, t.Height, t.HorJustify });
            vdCircle c = (vdCircle)Fig(circle);
            Assert.Equal(new[] { 3.0, 2.0 }, new[] { c.Center.x, c.Radius });
            // The solid fill mode is expected to reach the circle's hatch properties.
            Assert.Equal(VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid, c.HatchProperties.FillMode);
            Assert.Equal(5.0, ((vdArc)Fig(arc)).Radius, 6);
            Assert.Null(vd.Utility.GetObjectFromId(circle));   // circles and arcs are drawn but not read back

            RenderSettings back = vd.Utility.GetRenderSettings(arc);
            // Layer, weight, line type and two colour channels read back from the arc match the
            // settings it was drawn with.
            Assert.Equal(new object[] { "GEO", RenderSettings.LW.LW_35, LineTypeName.LT_DASHED, (short)10, (short)30 },
                new object[] { back.Layer, back.LineWeight, back.LineType.LType, back.ColorRgb.Red, back.ColorRgb.Blue });
            Assert.Contains("GEO", vd.Utility.GetLayers());
        }

        [Fact]
        public void InsertsBlocksWithAttributes()
        {
            // Defines SYMBOL in the document with ID and DEPTH attribute definitions. The block
            // entity below gives only ID, so DEPTH must keep its default "0.0".
            vdBlock b = doc.Blocks.Add("SYMBOL");
            b.Entities.AddItem(new vdAttribDef { TagString = "ID", ValueString = "?" });
            b.Entities.AddItem(new vdAttribDef { TagString = "DEPTH", ValueString = "0.0" });
            GARNOTRO.Base.Drawing.Entity.Block blk = new GARNOTRO.Base.Drawing.Entity.Block(new Point3d(100, 200, 0), "SYMBOL", 2, 2, 0);
            blk.Attributes.Add("ID", "K12");
            ObjectId id = vd.Renderer.Draw(blk, new RenderSettings("SYMBOLS"));

            GARNOTRO.Base.Drawing.Entity.Block back = (GARNOTRO.Base.Drawing.Entity.Block)vd.Utility.GetObjectFromId(id);
            Assert.Equal(new object[] { "SYMBOL", 100.0, 2.0 }, new object[] { back.Name, back.InsertPt.X, back.XScale });
            Assert.Equal("K12", back.Attributes["ID"].Value);
            Assert.Equal("0.0", back.Attributes["DEPTH"].Value);
            // a block that is neither in the drawing nor in a readable file is not inserted
            Assert.Null(vd.Utility.InsertBlock(new Point3d(0, 0, 0), "/nonexistent/missing.vdf", 1, 1, 0, "0", null));
        }

        [Fact]
        public void ErasesOneByLayerAndAllAndTellsTheReactor()
        {
            ObjectId a = vd.Renderer.Draw(new Point3d(0, 0, 0), new RenderSettings("A"));
            ObjectId b = vd.Renderer.Draw(new Point3d(1, 1, 0), new RenderSettings("B"));
            ObjectId c = vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)), new RenderSettings("B"));
            List<ObjectId> erased = new List<ObjectId>();
            vd.EntityReactor.Register(b, GARNOTRO.Base.Drawing.Reactor.EntityReactor.EventType.ERASED, (id, ev) => erased.Add(id));
            // Counts what an empty filter selects when the second argument is true; no input is
            // queued for it.
            Func<int> count = () => vd.Utility.GetFilterSelectionSet(new SelectionFilter(), true, null).Count;

            // Erasing the line leaves 2 of the 3 entities.
            Assert.True(vd.Utility.EraseEntity(c));
            Assert.Equal(2, count());
            // The regex is anchored, so only the layer named exactly B is erased.
            vd.Utility.EraseFromLayer(new System.Text.RegularExpressions.Regex("^B$"));
            Assert.Equal(new[] { b }, erased);
            Assert.Null(vd.Utility.GetObjectFromId(b));
            Assert.NotNull(vd.Utility.GetObjectFromId(a));
            vd.Utility.EraseAllEntities();
            Assert.Empty(doc.Model.Entities);
            // Erasing an id that is already gone returns false.
            Assert.False(vd.Utility.EraseEntity(a));
        }

        [Fact]
        public void Zooms()
        {
            vd.Renderer.Draw(new Line(new Point3d(0, 0, 0), new Point3d(100, 50, 0)), new RenderSettings("0"));
            vd.Utility.ZoomExtends();
            // The line spans 100 by 50, and the view size is the larger side, 100, with the centre
            // at (50, 25).
            Assert.Equal(new[] { 50.0, 25.0, 100.0 }, new[] { doc.ActiveLayOut.ViewCenter.x, doc.ActiveLayOut.ViewCenter.y, doc.ActiveLayOut.ViewSize });
            vd.Utility.ZoomWindow(new Point3d(10, 10, 0), new Point3d(20, 30, 0));
            // The window spans 10 by 20, so the view size is the larger side, 20, centred at (15,
            // 20).
            Assert.Equal(new[] { 15.0, 20.0, 20.0 }, new[] { doc.ActiveLayOut.ViewCenter.x, doc.ActiveLayOut.ViewCenter.y, doc.ActiveLayOut.ViewSize });
            vd.Utility.ZoomScaled(2);
            // Scaling by 2 halves the view size, from 20 to 10.
            Assert.Equal(10.0, doc.ActiveLayOut.ViewSize);
        }

        [Fact]
        public void KeepsXdataAndSelectsByIt()
        {
            ObjectId a = vd.Renderer.Draw(new Point3d(0, 0, 0), new RenderSettings("0"));
            ObjectId b = vd.Renderer.Draw(new Point3d(1, 1, 0), new RenderSettings("0"));
            // a gets two NP entries and b one OTHER entry, so the app-name filter and the erase
            // below each touch only one entity.
            Assert.True(vd.Utility.AddXdata(new Xdata("NP", "ID", Xdata.Types.STRING, "K12"), a));
            Assert.True(vd.Utility.AddXdata(new Xdata("NP", "DEPTH", Xdata.Types.STRING, "3.5"), a));
            Assert.True(vd.Utility.AddXdata(new Xdata("OTHER", "X", Xdata.Types.STRING, "1"), b));

            Xdata x;
            Assert.True(vd.Utility.GetXdata("NP", "DEPTH", a, out x));
            Assert.Equal("3.5", x.Value);
            Assert.False(vd.Utility.GetXdata("NP", "NOSUCH", a, out x));
            SelectionFilter f = new SelectionFilter();
            f.XdataAppNames.Add("NP");
            // Filtering on the NP app name selects only a.
            Assert.Equal(new[] { a }, vd.Utility.GetFilterSelectionSet(f, true, null));
            vd.Utility.EraseXdataByAppName("NP", a);
            Assert.Empty(vd.Utility.GetXdataByAppName("NP", a));
            // Erasing NP on a leaves b's OTHER entry alone.
            Assert.Single(vd.Utility.GetXdataByAppName("OTHER", b));
        }

        [Fact]
        public void MovesScalesAndAsksTheUser()
        {
            ObjectId p = vd.Renderer.Draw(new Point3d(1, 1, 0), new RenderSettings("0"));
            ObjectId c = vd.Renderer.Draw((Geometry)new Circle(new Point3d(0, 0, 0), 1.0), new RenderSettings("0"));
            // The move by (2,3) takes the point to (3,4). Scaling everything by 2 about the origin
            // then gives (6,8) and turns the circle's radius from 1 into 2.
            vd.Utility.Move(p, new Point3d(0, 0, 0), new Point3d(2, 3, 0));
            vd.Utility.ScaleAll(new Point3d(0, 0, 0), 2);
            Point3d moved = (Point3d)vd.Utility.GetObjectFromId(p);
            Assert.Equal(new[] { 6.0, 8.0 }, new[] { moved.X, moved.Y });
            Assert.Equal(2.0, ((vdCircle)Fig(c)).Radius, 9);

            // The queued point answers GetPoint in place of a click, z included.
            doc.ActionUtility.Input.Enqueue(new gPoint(4, 5, 6));
            Point3d got = vd.Utility.GetPoint("Pick:");
            Assert.Equal(new[] { 4.0, 5.0, 6.0 }, new[] { got.X, got.Y, got.Z });
            double val = 0;
            Assert.False(vd.Utility.GetReal(ref val, null));   // nothing queued: cancelled
            Assert.Null(vd.Utility.GetPoint(null));
        }

        [Fact]
        public void SelectsByAWindowThatTheUserPicks()
        {
            ObjectId inside = vd.Renderer.Draw(new Line(new Point3d(1, 1, 0), new Point3d(4, 4, 0)), new RenderSettings("0"));
            vd.Renderer.Draw(new Line(new Point3d(1, 1, 0), new Point3d(9, 4, 0)), new RenderSettings("0"));
            // The corners (5,0) and (0,5) make the box 0..5 by 0..5. The first line lies inside
            // it, while the second reaches x = 9, and the test expects only the first.
            doc.ActionUtility.Input.Enqueue(new gPoint(5, 0, 0));
            doc.ActionUtility.Input.Enqueue(new gPoint(0, 5, 0));
            Assert.Equal(new[] { inside }, vd.Utility.GetFilterSelectionSet(new SelectionFilter(), false, null));
            doc.ActionUtility.Input.Enqueue(new gPoint(5, 0, 0));
            // One corner alone cancels the selection, which comes back empty.
            Assert.Empty(vd.Utility.GetFilterSelectionSet(new SelectionFilter(), false, null));   // no second corner: cancelled
        }

        [Fact]
        public void ChoosesAColourInTheDialog()
        {
            // The 300 ms delay gives the colour dialog time to open.
            GARNOTROTests.Later(() =>
            {
                Form f = GARNOTROTests.TopForm();
                // The swatch whose Location.Y is 15 is expected to give the colour 255, 128, 128.
                Control pink = GARNOTROTests.AllControls(f).First(c => c.GetType().Name == "SmallColorControl" && c.Location.Y == 15);
                pink.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(pink, new object[] { EventArgs.Empty });
                GARNOTROTests.ClickButtonWithText(f, "OK");
            }, 300);
            RenderColor result = new RenderColor(1, 2, 3);
            // result is passed by ref and also as the starting colour, and it holds the picked
            // colour once the call returns OK.
            Assert.Equal(DialogResult.OK, new GARNOTRO.Base.Drawing.UI.VDNetSpecific.VDNetGui(doc).ChooseColorDialog(ref result, false, result, false));
            Assert.Equal(new[] { 255, 128, 128 }, new[] { (int)result.Red, (int)result.Green, (int)result.Blue });
        }
    }
}

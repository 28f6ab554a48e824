// Stands in for AxVDrawLib5.AxVDraw, the WinForms wrapper of the ActiveX drawing engine: a plain control that holds one
// document, paints its entities, keeps the zoom and pan state and answers point requests with mouse clicks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VDrawI5;

namespace AxVDrawLib5
{
    public partial class AxVDraw : UserControl, ISupportInitialize
    {
        readonly VdDocumentObj doc;
        readonly VdCommandActionObj commands;
        readonly VdUtilityObj utility;
        // view: world point at the control's centre and world units per pixel
        internal double cx, cy, unitsPerPixel = 1.0;
        internal readonly Stack<double[]> previousViews = new Stack<double[]>();
        readonly Dictionary<string, string> userValues = new Dictionary<string, string>();
        double[] cursor = new double[3];
        string prompt = "";
        double progress;

        public event _DVdrawEvents_ChangeCoordEventHandler ChangeCoord;
        public event _DVdrawEvents_JobPromptEventHandler JobPrompt;
        public event _DVdrawEvents_KeyDownEventHandler KeyDownEvent;
        public event _DVdrawEvents_MouseDownEventHandler MouseDownEvent;
        public event _DVdrawEvents_VDDragDropExEventHandler VDDragDropEx;
        public event _DVdrawEvents_EraseEntityEventHandler EraseEntity;
        /// <summary>Raised after the document has opened a drawing file.</summary>
        public event EventHandler AfterOpenDocument;

        public AxVDraw()
        {
            doc = new VdDocumentObj(this);
            commands = new VdCommandActionObj(this);
            utility = new VdUtilityObj(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            UndoMode = true;
            CrossSize = 10;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing and OcxState is only stored, unlike an AxHost wrapper,
        /// where EndInit creates the ActiveX control and OcxState carries its saved state into it.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public AxHost.State OcxState { get; set; }

        public vdDocument ActiveDocument { get { return doc; } }
        public vdCommandAction CommandAction { get { return commands; } }
        public vdUtility Utility { get { return utility; } }
        public string Version { get { return typeof(AxVDraw).Assembly.GetName().Version.ToString(); } }
        public bool UndoMode { get; set; }
        public short CrossSize { get; set; }
        public bool FreezeDrawEntityEvents { get; set; }
        public object CursorPos { get { return cursor.Clone(); } }
        /// <summary>The last text shown on the prompt line.</summary>
        public string PromptText { get { return prompt; } }
        /// <summary>The last progress given, 0 to 1.</summary>
        public double ProgressPercent { get { return progress; } }
        internal double PickTolerance { get { return 3 * unitsPerPixel; } }
        /// <summary>How near a picked point snaps to an object's point: 10 pixels.</summary>
        internal double Aperture { get { return 10 * unitsPerPixel; } }

        public void FreezeDrawEvents(short value) { }
        public void WriteUserValue(string name, string value) { userValues[name] = value; }
        public string ReadUserValue(string name) { string v; return userValues.TryGetValue(name, out v) ? v : ""; }
        public void SetProgressBarPercent(double percent) { progress = percent; }
        public void Redraw() { Invalidate(); }

        public void Prompt(string text)
        {
            prompt = text ?? "";
            JobPrompt?.Invoke(this, new _DVdrawEvents_JobPromptEvent(prompt));
        }

        internal void OnEraseEntity(vdPrimary entity, ref short cancel)
        {
            EraseEntity?.Invoke(entity, ref cancel);
        }

        bool inAfterOpen;
        // an Open made by a handler of the event raises it no second time
        internal void OnAfterOpenDocument()
        {
            if (inAfterOpen) return;
            inAfterOpen = true;
            try { AfterOpenDocument?.Invoke(this, EventArgs.Empty); }
            finally { inAfterOpen = false; }
        }

        internal void ResetView()
        {
            cx = cy = 0;
            unitsPerPixel = 1.0;
            previousViews.Clear();
        }

        internal void PushView() { previousViews.Push(new double[] { cx, cy, unitsPerPixel }); }

        internal void ZoomTo(double x1, double y1, double x2, double y2)
        {
            PushView();
            int w = Math.Max(1, ClientSize.Width), h = Math.Max(1, ClientSize.Height);
            cx = (x1 + x2) / 2;
            cy = (y1 + y2) / 2;
            double ux = Math.Abs(x2 - x1) / w, uy = Math.Abs(y2 - y1) / h;
            unitsPerPixel = Math.Max(ux, uy);
            if (unitsPerPixel <= 0) unitsPerPixel = 1.0;
            Invalidate();
        }

        internal void ZoomScale(double factor)
        {
            if (factor <= 0) return;
            PushView();
            unitsPerPixel /= factor;
            Invalidate();
        }

        /// <summary>The visible world window: x1, y1, x2, y2.</summary>
        public double[] ViewWindow
        {
            get
            {
                int w = Math.Max(1, ClientSize.Width), h = Math.Max(1, ClientSize.Height);
                return new double[] { cx - w * unitsPerPixel / 2, cy - h * unitsPerPixel / 2, cx + w * unitsPerPixel / 2, cy + h * unitsPerPixel / 2 };
            }
        }

        internal PointF ToScreen(double x, double y)
        {
            return new PointF((float)(ClientSize.Width / 2.0 + (x - cx) / unitsPerPixel),
                              (float)(ClientSize.Height / 2.0 - (y - cy) / unitsPerPixel));
        }

        internal double[] ToWorld(int x, int y)
        {
            return new double[] { cx + (x - ClientSize.Width / 2.0) * unitsPerPixel, cy - (y - ClientSize.Height / 2.0) * unitsPerPixel, 0.0 };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintEntities(e.Graphics, ToScreen, 1.0 / unitsPerPixel);
        }

        void PaintEntities(Graphics g, WorldToScreen ws, double ppu)
        {
            PaintEntities(g, ws, ppu, doc.entities.Live);
        }

        void PaintEntities(Graphics g, WorldToScreen ws, double ppu, IEnumerable<VdFigureObj> figs)
        {
            foreach (VdFigureObj f in figs)
            {
                if (f.HighLight == VdConstHighLight.VdHightLightInvisible) continue;
                using (Pen p = new Pen(f.DrawColor.ToArgb() == Color.White.ToArgb() ? Color.Black : f.DrawColor))
                {
                    if (f.HighLight == VdConstHighLight.VdHightLightDot) p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    try { f.Paint(g, ws, ppu, p); }
                    catch (ArgumentException) { }
                    catch (OverflowException) { }
                }
            }
        }

        /// <summary>Paints the whole drawing fitted into a rectangle (printing).</summary>
        internal void PaintDrawing(Graphics g, Rectangle r)
        {
            PaintFigures(g, r, doc.entities.Live);
        }

        /// <summary>Paints entities fitted into a rectangle.</summary>
        internal void PaintFigures(Graphics g, Rectangle r, IEnumerable<VdFigureObj> figs)
        {
            double[] e = null;
            foreach (VdFigureObj f in figs)
            {
                double[] p = f.Points();
                for (int i = 0; i + 1 < p.Length; i += 3)
                {
                    if (e == null) e = new double[] { p[i], p[i + 1], p[i], p[i + 1] };
                    e[0] = Math.Min(e[0], p[i]); e[1] = Math.Min(e[1], p[i + 1]); e[2] = Math.Max(e[2], p[i]); e[3] = Math.Max(e[3], p[i + 1]);
                }
            }
            if (e == null) return;
            double w = Math.Max(e[2] - e[0], 1e-9), h = Math.Max(e[3] - e[1], 1e-9);
            double ppu = Math.Min(r.Width / w, r.Height / h);
            PaintEntities(g, (x, y) => new PointF((float)(r.Left + (x - e[0]) * ppu), (float)(r.Bottom - (y - e[1]) * ppu)), ppu, figs);
        }

        // the point request that waits for a click, if any
        internal class PendingInput
        {
            public double[] Point;
            public bool Done;
        }
        PendingInput pending;

        /// <summary>Waits for a left click in the control (a world point) or Esc / right click (null).</summary>
        internal double[] WaitForClick()
        {
            PendingInput my = new PendingInput();
            PendingInput outer = pending;
            pending = my;
            try
            {
                if (CanFocus) Focus();
                while (!my.Done && !IsDisposed)
                {
                    Application.DoEvents();
                    if (!my.Done) System.Threading.Thread.Sleep(10);
                }
                return my.Point;
            }
            finally { pending = outer; }
        }

        internal bool WaitingForInput { get { return pending != null; } }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            cursor = ToWorld(e.X, e.Y);
            if (ChangeCoord != null)
            {
                _DVdrawEvents_ChangeCoordEvent ev = new _DVdrawEvents_ChangeCoordEvent(cursor[0], cursor[1], cursor[2], "");
                ChangeCoord(this, ev);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            cursor = ToWorld(e.X, e.Y);
            short button = (short)(e.Button == MouseButtons.Left ? 1 : e.Button == MouseButtons.Right ? 2 : 4);
            short shift = (short)(((ModifierKeys & Keys.Shift) != 0 ? 1 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 2 : 0) | ((ModifierKeys & Keys.Alt) != 0 ? 4 : 0));
            if (pending != null)
            {
                pending.Point = e.Button == MouseButtons.Left ? (double[])cursor.Clone() : null;
                pending.Done = true;
                return;
            }
            MouseDownEvent?.Invoke(this, new _DVdrawEvents_MouseDownEvent(button, shift, e.X, e.Y));
        }

        protected override bool IsInputKey(Keys keyData) { return true; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (pending != null && e.KeyCode == Keys.Escape)
            {
                pending.Point = null;
                pending.Done = true;
                return;
            }
            short shift = (short)((e.Shift ? 1 : 0) | (e.Control ? 2 : 0) | (e.Alt ? 4 : 0));
            KeyDownEvent?.Invoke(this, new _DVdrawEvents_KeyDownEvent((short)e.KeyCode, shift));
        }

        /// <summary>Cancels a point request that waits for a click.</summary>
        internal void CancelInput()
        {
            if (pending != null) { pending.Point = null; pending.Done = true; }
        }
    }
}

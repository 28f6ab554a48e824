// Stands in for the command and user-input objects of the ActiveX drawing engine (behind VDrawI5.vdCommandAction and VDrawI5.vdUtility).
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using VDrawI5;

namespace AxVDrawLib5
{
    public partial class VdCommandActionObj : vdCommandAction
    {
        readonly AxVDraw ax;
        public VdCommandActionObj(AxVDraw ax) { this.ax = ax; }

        VdDocumentObj Doc { get { return (VdDocumentObj)ax.ActiveDocument; } }

        static bool IsUser(object o) { return o is string && string.Equals((string)o, "USER", StringComparison.OrdinalIgnoreCase); }

        double[] PointOrAsk(object o, bool corner, double[] from)
        {
            if (o is double[]) return VdFigureObj.Pt(o);
            if (!IsUser(o)) return null;
            return corner ? (double[])ax.Utility.GetCorner(from) : (double[])ax.Utility.GetPoint();
        }

        public bool Zoom(object Mode, object Value1, object Value2)
        {
            switch ((Mode as string ?? "").ToUpperInvariant())
            {
                case "E":
                    {
                        double[] e = Doc.GetBoundExtends() as double[];
                        if (e == null) return false;
                        double mx = Math.Max((e[3] - e[0]) * 0.05, 1e-6), my = Math.Max((e[4] - e[1]) * 0.05, 1e-6);
                        ax.ZoomTo(e[0] - mx, e[1] - my, e[3] + mx, e[4] + my);
                        return true;
                    }
                case "A":
                    {
                        double[] lim = Doc.Limits as double[] ?? new double[6];
                        double[] e = Doc.GetBoundExtends() as double[] ?? lim;
                        ax.ZoomTo(Math.Min(e[0], lim[0]), Math.Min(e[1], lim[1]), Math.Max(e[3], lim[3]), Math.Max(e[4], lim[4]));
                        return true;
                    }
                case "W":
                    {
                        double[] p1 = PointOrAsk(Value1, false, null);
                        if (p1 == null) return false;
                        double[] p2 = PointOrAsk(Value2, true, p1);
                        if (p2 == null) return false;
                        ax.ZoomTo(p1[0], p1[1], p2[0], p2[1]);
                        return true;
                    }
                case "P":
                    if (ax.previousViews.Count == 0) return false;
                    double[] v = ax.previousViews.Pop();
                    ax.cx = v[0]; ax.cy = v[1]; ax.unitsPerPixel = v[2];
                    ax.Invalidate();
                    return true;
                case "S":
                    ax.ZoomScale(Convert.ToDouble(Value1, CultureInfo.InvariantCulture));
                    return true;
            }
            return false;
        }

        public bool Pan()
        {
            ax.Prompt("Base point:");
            double[] a = (double[])ax.Utility.GetPoint();
            if (a == null) return false;
            ax.Prompt("Second point:");
            double[] b = (double[])ax.Utility.GetPoint();
            if (b == null) return false;
            ax.PushView();
            ax.cx -= b[0] - a[0];
            ax.cy -= b[1] - a[1];
            ax.Invalidate();
            return true;
        }

        public void RegenAll() { ax.Invalidate(); }

        // the engine has one coordinate system and a plan view only
        public bool UCS(object Mode) { return true; }
        public bool View3D(string Mode) { return string.Equals(Mode, "VTOP", StringComparison.OrdinalIgnoreCase); }

        public bool CmdScale(object Selection, object BasePoint, object ScaleFactor)
        {
            // This stub takes only a selection or "ALL" and returns false for "USER", where the
            // engine would ask for the objects; the scaling is also not pushed onto the undo
            // stack, so Undo does not reverse it.
            double f = Convert.ToDouble(ScaleFactor, CultureInfo.InvariantCulture);
            double[] bp = VdFigureObj.Pt(BasePoint);
            var figs = Selection is vdSelection ? ((vdSelection)Selection).Cast<VdFigureObj>()
                     : string.Equals(Selection as string, "ALL", StringComparison.OrdinalIgnoreCase) ? Doc.entities.Live : null;
            if (figs == null) return false;
            foreach (VdFigureObj fig in figs.ToList()) fig.Scale(bp, f);
            Doc.SetModifiedFlag(true);
            ax.Invalidate();
            return true;
        }

        // this engine keeps inserts whole
        public bool CmdExplode(object Selection) { return false; }

        public bool LookAt(object LowerLeft, object UpperRight)
        {
            double[] a = VdFigureObj.Pt(LowerLeft), b = VdFigureObj.Pt(UpperRight);
            if (a[0] == b[0] && a[1] == b[1])
            {
                ax.PushView();
                ax.cx = a[0]; ax.cy = a[1];
                ax.Invalidate();
                return true;
            }
            ax.ZoomTo(a[0], a[1], b[0], b[1]);
            return true;
        }

        // a picture of the selected entities (of the size in the user values ClipImageWidth and
        // ClipImageHeight) onto the clipboard; "USER" asks a selection window
        public bool CmdClipCopy(object Selection)
        {
            System.Collections.Generic.List<VdFigureObj> figs;
            if (Selection is vdSelection)
                figs = ((vdSelection)Selection).Cast<VdFigureObj>().ToList();
            else if (IsUser(Selection))
            {
                double[] a = (double[])ax.Utility.GetPoint();
                if (a == null) return false;
                double[] b = (double[])ax.Utility.GetCorner(a);
                if (b == null) return false;
                VdSelectionObj sel = new VdSelectionObj(Doc, "CLIPCOPY");
                sel.SelectWindow(a, b);
                figs = sel.items;
            }
            else
                return false;
            if (figs.Count == 0) return false;
            int w, h;
            if (!int.TryParse(ax.ReadUserValue("ClipImageWidth"), out w) || w <= 0) w = 1024;
            if (!int.TryParse(ax.ReadUserValue("ClipImageHeight"), out h) || h <= 0) h = 1024;
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(w, h))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.White);
                    ax.PaintFigures(g, new System.Drawing.Rectangle(0, 0, w, h), figs);
                }
                Clipboard.SetImage(bmp);
            }
            return true;
        }

        public void Cancel() { ax.CancelInput(); }

        public int OpenLoops { get { return ax.WaitingForInput ? 1 : 0; } }
    }

    public class VdUtilityObj : vdUtility
    {
        readonly AxVDraw ax;
        public VdUtilityObj(AxVDraw ax) { this.ax = ax; }

        // snapped as the document's OsnapMode asks
        public object GetPoint(object RefPoint = null) { return ((VdDocumentObj)ax.ActiveDocument).Snap(ax.WaitForClick(), ax.Aperture); }
        /// <summary>
        /// This stub ignores RefPoint and just takes the next click, so no rubber-band rectangle is
        /// drawn from the reference point as the engine's GetCorner draws while the user picks.
        /// </summary>
        public object GetCorner(object RefPoint) { return ax.WaitForClick(); }
        public object GetLine(object RefPoint) { return ax.WaitForClick(); }

        public object GetAngle(object RefPoint)
        {
            double[] r = RefPoint as double[];
            if (r == null) { r = ax.WaitForClick(); if (r == null) return null; }
            double[] p = ax.WaitForClick();
            if (p == null) return null;
            return Math.Atan2(p[1] - r[1], p[0] - r[0]);
        }

        public object GetDist(object RefPoint)
        {
            double[] r = RefPoint as double[];
            if (r == null) { r = ax.WaitForClick(); if (r == null) return null; }
            double[] p = ax.WaitForClick();
            if (p == null) return null;
            return Math.Sqrt((p[0] - r[0]) * (p[0] - r[0]) + (p[1] - r[1]) * (p[1] - r[1]));
        }

        public vdFigure GetEntity(ref object PickPoint)
        {
            double[] p = ax.WaitForClick();
            if (p == null) return null;
            PickPoint = p;
            return ax.ActiveDocument.GetEntityFromPOINT(p);
        }

        static string Ask(string prompt, string value)
        {
            using (Form f = new Form { Text = prompt, Width = 300, Height = 110, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
            {
                TextBox t = new TextBox { Text = value ?? "", Left = 8, Top = 8, Width = 270 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 120, Top = 40 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 200, Top = 40 };
                f.Controls.AddRange(new Control[] { t, ok, cancel });
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                return f.ShowDialog() == DialogResult.OK ? t.Text : null;
            }
        }

        public bool GetString(ref string Value)
        {
            string s = Ask(ax.PromptText, Value);
            if (s == null) return false;
            Value = s;
            return true;
        }

        public bool GetReal(ref double Value)
        {
            string s = Ask(ax.PromptText, Value.ToString(CultureInfo.InvariantCulture));
            double d;
            if (s == null || !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
            Value = d;
            return true;
        }

        public vdColor GetColorDlgEx(short TrueColor, short ByLayerByBlock, vdColor Current, string Title)
        {
            using (ColorDialog dlg = new ColorDialog { FullOpen = TrueColor != 0 })
            {
                if (Current != null) dlg.Color = System.Drawing.Color.FromArgb(Current.Red & 255, Current.Green & 255, Current.Blue & 255);
                if (dlg.ShowDialog() != DialogResult.OK) return null;
                VdColorObj c = new VdColorObj();
                c.Red = dlg.Color.R; c.Green = dlg.Color.G; c.Blue = dlg.Color.B;
                return c;
            }
        }
    }
}

// Stands in for the interactive drawing and editing commands of the ActiveX drawing engine (VDrawI5.vdCommandAction):
// lines, polylines, rectangles, circles, arcs, points and text from the points clicked; erase, move, copy, rotate and
// mirror of a selection; undo and redo. The other commands prompt as the engine would and leave the drawing unchanged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VDrawI5;

namespace AxVDrawLib5
{
    public partial class AxVDraw
    {
        /// <summary>
        /// This stub shows only a plain message box with the version string, whereas the ActiveX
        /// control's ShowAboutBox opens the control's own about dialog.
        /// </summary>
        public void ShowAboutBox()
        {
            MessageBox.Show(this, "Drawing engine " + Version, "About");
        }
    }

    // the document answers GetWrapperObject with itself: its WrapperObject is the .NET engine document behind it
    public partial class VdDocumentObj : vdObject
    {
    }

    public partial class VdCommandActionObj
    {
        // one undo step: what undoes it and what does it again
        class Step { public Action Undo, Redo; }
        readonly Stack<Step> undoSteps = new Stack<Step>();
        readonly Stack<Step> redoSteps = new Stack<Step>();

        void Done(Action undo, Action redo)
        {
            undoSteps.Push(new Step { Undo = undo, Redo = redo });
            redoSteps.Clear();
            Doc.SetModifiedFlag(true);
            ax.Invalidate();
        }

        double[] Ask(object o, string prompt)
        {
            if (o is double[]) return VdFigureObj.Pt(o);
            if (!IsUser(o)) return null;
            ax.Prompt(prompt);
            return (double[])ax.Utility.GetPoint();
        }

        bool Add(params VdFigureObj[] figs)
        {
            foreach (VdFigureObj f in figs) { f.deleted = false; Doc.entities.AddItem(f); }
            Done(() => { foreach (VdFigureObj f in figs) f.deleted = true; }, () => { foreach (VdFigureObj f in figs) f.deleted = false; });
            return true;
        }

        T New<T>(string type) where T : VdFigureObj { return (T)Doc.CreateFigure(type); }

        public bool CmdLine(object Points)
        {
            double[] a = Ask(Points, "Start point:");
            if (a == null) return false;
            bool any = false;
            for (double[] b; (b = Ask("USER", "End point:")) != null; a = b)
            {
                VdLineObj l = New<VdLineObj>("VDLINE");
                l.StartPoint = a; l.EndPoint = b;
                any = Add(l);
            }
            return any;
        }

        bool AddPolyline(List<double[]> pts, bool closed)
        {
            if (pts.Count < 2) return false;
            if (closed) pts.Add(pts[0]);
            VdPolylineObj pl = New<VdPolylineObj>("VDPOLYLINE");
            pl.VertexList = pts.SelectMany(p => p).ToArray();
            return Add(pl);
        }

        public bool CmdPolyLine(object Points)
        {
            List<double[]> pts = new List<double[]>();
            double[] p = Ask(Points, "Start point:");
            for (; p != null; p = Ask("USER", "Next point:")) pts.Add(p);
            return AddPolyline(pts, false);
        }

        public bool CmdRect(object Corner1, object Corner2)
        {
            double[] a = Ask(Corner1, "First corner:");
            if (a == null) return false;
            double[] b = Ask(Corner2, "Other corner:");
            if (b == null) return false;
            return AddPolyline(new List<double[]> { a, new[] { b[0], a[1], a[2] }, b, new[] { a[0], b[1], a[2] } }, true);
        }

        static double Dist(double[] a, double[] b) { return Math.Sqrt((b[0] - a[0]) * (b[0] - a[0]) + (b[1] - a[1]) * (b[1] - a[1])); }

        // centre of the circle through three points, null when they are on one line
        static double[] Center3(double[] a, double[] b, double[] c)
        {
            double d = 2 * (a[0] * (b[1] - c[1]) + b[0] * (c[1] - a[1]) + c[0] * (a[1] - b[1]));
            if (Math.Abs(d) < 1e-12) return null;
            double a2 = a[0] * a[0] + a[1] * a[1], b2 = b[0] * b[0] + b[1] * b[1], c2 = c[0] * c[0] + c[1] * c[1];
            return new[] { (a2 * (b[1] - c[1]) + b2 * (c[1] - a[1]) + c2 * (a[1] - b[1])) / d, (a2 * (c[0] - b[0]) + b2 * (a[0] - c[0]) + c2 * (b[0] - a[0])) / d, a[2] };
        }

        // "2P": two ends of a diameter; "3P": three points on it; otherwise the centre and a radius (a number or a point)
        public bool CmdCircle(object Center, object Radius)
        {
            string mode = (Center as string ?? "").ToUpperInvariant();
            double[] c; double r;
            if (mode == "2P" || mode == "3P")
            {
                double[] a = Ask("USER", "First point:"); if (a == null) return false;
                double[] b = Ask("USER", "Second point:"); if (b == null) return false;
                if (mode == "2P") { c = new[] { (a[0] + b[0]) / 2, (a[1] + b[1]) / 2, a[2] }; r = Dist(a, b) / 2; }
                else
                {
                    double[] p3 = Ask("USER", "Third point:"); if (p3 == null) return false;
                    c = Center3(a, b, p3); if (c == null) return false;
                    r = Dist(c, a);
                }
            }
            else
            {
                c = Ask(Center, "Center point:"); if (c == null) return false;
                if (Radius is double) r = (double)Radius;
                else { double[] p = Ask(Radius, "Radius:"); if (p == null) return false; r = Dist(c, p); }
            }
            if (r <= 0) return false;
            VdCircleObj ci = New<VdCircleObj>("VDCIRCLE");
            ci.CenterPoint = c; ci.Radius = r;
            return Add(ci);
        }

        // "3P": start, a point on the arc, end; otherwise centre, start point and end point (counter-clockwise)
        public bool CmdArc(object Center, object Radius, object StartAngle, object EndAngle)
        {
            double[] c, s, e;
            bool ccw = true;
            if (string.Equals(Center as string, "3P", StringComparison.OrdinalIgnoreCase))
            {
                s = Ask("USER", "Start point:"); if (s == null) return false;
                double[] m = Ask("USER", "Second point:"); if (m == null) return false;
                e = Ask("USER", "End point:"); if (e == null) return false;
                c = Center3(s, m, e); if (c == null) return false;
                ccw = (m[0] - s[0]) * (e[1] - s[1]) - (m[1] - s[1]) * (e[0] - s[0]) < 0;
            }
            else
            {
                c = Ask(Center, "Center point:"); if (c == null) return false;
                s = Ask("USER", "Start point:"); if (s == null) return false;
                e = Ask("USER", "End point:"); if (e == null) return false;
            }
            VdArcObj arc = New<VdArcObj>("VDARC");
            arc.CenterPoint = c; arc.Radius = Dist(c, s);
            double a1 = Math.Atan2(s[1] - c[1], s[0] - c[0]), a2 = Math.Atan2(e[1] - c[1], e[0] - c[0]);
            arc.StartAngle = ccw ? a1 : a2; arc.EndAngle = ccw ? a2 : a1;
            return arc.Radius > 0 && Add(arc);
        }

        public bool CmdPoint(object Point)
        {
            double[] p = Ask(Point, "Point:");
            if (p == null) return false;
            VdPointObj pt = New<VdPointObj>("VDPOINT");
            pt.InsertionPoint = p;
            return Add(pt);
        }

        public bool CmdText(string Text, object InsertionPoint, object Rotation)
        {
            double[] p = Ask(InsertionPoint, "Insertion point:");
            if (p == null) return false;
            string s = Text;
            if (string.IsNullOrEmpty(s))
            {
                ax.Prompt("Text:");
                s = "";
                if (!ax.Utility.GetString(ref s) || s.Length == 0) return false;
            }
            VdTextObj t = New<VdTextObj>("VDTEXT");
            t.TextString = s; t.InsertionPoint = p; t.AlignmentPoint = p;
            if (Rotation is double) t.Rotation = (double)Rotation;
            return Add(t);
        }

        // the entities of a selection, or of one that the user picks with a window ("USER")
        List<VdFigureObj> Select(object Selection)
        {
            if (Selection is vdSelection) return ((vdSelection)Selection).Cast<VdFigureObj>().ToList();
            if (!IsUser(Selection)) return null;
            double[] a = Ask("USER", "Select objects:");
            if (a == null) return null;
            VdSelectionObj sel = new VdSelectionObj(Doc, "USER");
            if (!sel.StartSelectAtWindow(a)) return null;
            ax.Prompt(sel.items.Count + " found");
            return sel.items.Count == 0 ? null : sel.items;
        }

        public bool CmdErase(object Selection)
        {
            List<VdFigureObj> figs = Select(Selection);
            if (figs == null) return false;
            List<VdFigureObj> erased = new List<VdFigureObj>();
            foreach (VdFigureObj f in figs) { f.Erase(); if (f.deleted) erased.Add(f); }
            if (erased.Count == 0) return false;
            Done(() => { foreach (VdFigureObj f in erased) f.deleted = false; }, () => { foreach (VdFigureObj f in erased) f.deleted = true; });
            return true;
        }

        // applies a point map to an entity: its points, and the angles of arcs, text and inserts
        static void Transform(VdFigureObj f, Func<double[], double[]> map, double turn, bool mirror)
        {
            Func<object, double[]> m = o => map(VdFigureObj.Pt(o));
            if (f is VdPointObj) ((VdPointObj)f).InsertionPoint = m(((VdPointObj)f).InsertionPoint);
            else if (f is VdLineObj) { VdLineObj l = (VdLineObj)f; l.StartPoint = m(l.StartPoint); l.EndPoint = m(l.EndPoint); }
            else if (f is VdPolylineObj)
            {
                VdPolylineObj pl = (VdPolylineObj)f;
                double[,] v = (double[,])pl.VertexList;
                double[] b = (double[])pl.BulgeList;
                List<double> flat = new List<double>();
                for (int i = 0; i < v.GetLength(0); i++) flat.AddRange(map(new[] { v[i, 0], v[i, 1], v[i, 2] }));
                pl.VertexList = flat.ToArray();
                pl.BulgeList = mirror ? b.Select(x => -x).ToArray() : b;
            }
            else if (f is VdCircleObj)
            {
                VdCircleObj c = (VdCircleObj)f;
                c.CenterPoint = m(c.CenterPoint);
                double s = c.StartAngle, e = c.EndAngle;
                c.StartAngle = mirror ? turn - e : s + turn;
                c.EndAngle = mirror ? turn - s : e + turn;
            }
            else if (f is VdTextObj) { VdTextObj t = (VdTextObj)f; t.InsertionPoint = m(t.InsertionPoint); t.AlignmentPoint = m(t.AlignmentPoint); t.Rotation = mirror ? turn - t.Rotation : t.Rotation + turn; }
            else if (f is VdInsertObj) { VdInsertObj i = (VdInsertObj)f; i.InsertionPoint = m(i.InsertionPoint); i.Rotation = mirror ? turn - i.Rotation : i.Rotation + turn; }
        }

        bool Apply(List<VdFigureObj> figs, Action<VdFigureObj> redo, Action<VdFigureObj> undo)
        {
            foreach (VdFigureObj f in figs) redo(f);
            Done(() => { foreach (VdFigureObj f in figs) undo(f); }, () => { foreach (VdFigureObj f in figs) redo(f); });
            return true;
        }

        bool TwoPoints(object Selection, object P1, object P2, string prompt1, string prompt2, out List<VdFigureObj> figs, out double[] a, out double[] b)
        {
            a = b = null;
            figs = Select(Selection);
            if (figs == null) return false;
            a = Ask(P1, prompt1); if (a == null) return false;
            b = Ask(P2, prompt2);
            return b != null;
        }

        public bool CmdMove(object Selection, object FromPoint, object ToPoint)
        {
            List<VdFigureObj> figs; double[] a, b;
            if (!TwoPoints(Selection, FromPoint, ToPoint, "Base point:", "Second point:", out figs, out a, out b)) return false;
            double dx = b[0] - a[0], dy = b[1] - a[1], dz = b[2] - a[2];
            return Apply(figs, f => f.Translate(dx, dy, dz), f => f.Translate(-dx, -dy, -dz));
        }

        public bool CmdCopy(object Selection, object FromPoint, object ToPoint)
        {
            List<VdFigureObj> figs; double[] a, b;
            if (!TwoPoints(Selection, FromPoint, ToPoint, "Base point:", "Second point:", out figs, out a, out b)) return false;
            string tmp = System.IO.Path.GetTempFileName();
            try
            {
                // copies through the engine's own file form, entity by entity
                VdDocumentObj scratch = new VdDocumentObj(null);
                foreach (VdFigureObj f in figs) scratch.entities.items.Add(f);
                DrawingFile.Write(scratch, tmp);
                List<VdFigureObj> copies; List<VdLayerObj> lays;
                if (!DrawingFile.Read(Doc, tmp, out copies, out lays) || copies.Count == 0) return false;
                foreach (VdFigureObj c in copies) c.Translate(b[0] - a[0], b[1] - a[1], b[2] - a[2]);
                return Add(copies.ToArray());
            }
            finally { System.IO.File.Delete(tmp); }
        }

        static Func<double[], double[]> Rotation(double[] c, double ang)
        {
            double cos = Math.Cos(ang), sin = Math.Sin(ang);
            return p => new[] { c[0] + (p[0] - c[0]) * cos - (p[1] - c[1]) * sin, c[1] + (p[0] - c[0]) * sin + (p[1] - c[1]) * cos, p[2] };
        }

        public bool CmdRotate(object Selection, object BasePoint, object Angle)
        {
            List<VdFigureObj> figs = Select(Selection);
            if (figs == null) return false;
            double[] c = Ask(BasePoint, "Base point:");
            if (c == null) return false;
            double ang;
            if (Angle is double) ang = (double)Angle;
            else
            {
                double[] p = Ask(Angle, "Rotation angle:");
                if (p == null) return false;
                ang = Math.Atan2(p[1] - c[1], p[0] - c[0]);
            }
            return Apply(figs, f => Transform(f, Rotation(c, ang), ang, false), f => Transform(f, Rotation(c, -ang), -ang, false));
        }

        public bool CmdMirror(object Selection, object Point1, object Point2)
        {
            List<VdFigureObj> figs; double[] a, b;
            if (!TwoPoints(Selection, Point1, Point2, "First point of mirror line:", "Second point:", out figs, out a, out b)) return false;
            double dx = b[0] - a[0], dy = b[1] - a[1], len2 = dx * dx + dy * dy;
            if (len2 == 0) return false;
            Func<double[], double[]> map = p =>
            {
                double t = ((p[0] - a[0]) * dx + (p[1] - a[1]) * dy) / len2;
                double fx = a[0] + t * dx, fy = a[1] + t * dy;
                return new[] { 2 * fx - p[0], 2 * fy - p[1], p[2] };
            };
            double line = 2 * Math.Atan2(dy, dx);
            return Apply(figs, f => Transform(f, map, line, true), f => Transform(f, map, line, true));
        }

        public bool Undo(string Mode)
        {
            // BEGIN and END mark a group; each command here is one step already
            if (!string.IsNullOrEmpty(Mode)) return true;
            if (undoSteps.Count == 0) { ax.Prompt("Nothing to undo"); return false; }
            Step s = undoSteps.Pop();
            s.Undo();
            redoSteps.Push(s);
            Doc.SetModifiedFlag(true);
            ax.Invalidate();
            return true;
        }

        public bool Redo()
        {
            if (redoSteps.Count == 0) { ax.Prompt("Nothing to redo"); return false; }
            Step s = redoSteps.Pop();
            s.Redo();
            undoSteps.Push(s);
            Doc.SetModifiedFlag(true);
            ax.Invalidate();
            return true;
        }

        // commands this engine stand-in does not carry out: the first prompt, then nothing
        bool NotDone(string prompt)
        {
            ax.Prompt(prompt);
            ax.Prompt("*Not available*");
            return false;
        }

        public bool CmdEllipse(object Center, object MajorAxisEnd, object MinorDistance) { return NotDone("Center point:"); }
        public bool CmdDim(VdConstDimType DimType, object Point1, object Point2, double Rotation) { return NotDone("First extension line origin:"); }
        public bool CmdStretch(object Selection, object FromPoint, object ToPoint) { return NotDone("Select objects to stretch by crossing-window:"); }
        public bool CmdTrim(object Edges, object Entities) { return NotDone("Select cutting edges:"); }
        public bool CmdExtend(object Edges, object Entities) { return NotDone("Select boundary edges:"); }
        public bool CmdFillet(object Entity1, object Entity2) { return NotDone("Select first object:"); }
        public bool CmdOffset(object Distance, object Entity, object Side) { return NotDone("Offset distance:"); }
        public bool CmdBreak(object Entity, object Point1, object Point2) { return NotDone("Select object:"); }
        public bool CmdClipPaste(object InsertionPoint) { return NotDone("Insertion point:"); }
        public bool CmdImage(string FileName, object InsertionPoint) { return NotDone("Image file:"); }
        public bool CmdInsertBlockDialog() { return NotDone("Block name:"); }
        public bool CmdMakeBlock(object Name, object BasePoint, object Selection) { return NotDone("Block name:"); }
        public bool CmdWriteBlock(object Block, object FileName, object BasePoint) { return NotDone("File name:"); }
        public bool CmdXref(string Mode, string FileName, double X, double Y, double Z, double Xscale, double Yscale, double Zscale, double Rotation, int Flags) { return NotDone("Insertion point:"); }
        public bool AddAttribute() { return NotDone("Attribute tag:"); }
        public bool EditAttrib(object Selection) { return NotDone("Select block reference:"); }
        public bool LayerControl() { return NotDone("Layers:"); }
    }
}

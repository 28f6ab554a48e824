// Stands in for the entity objects of the ActiveX drawing engine (the COM objects behind the VDrawI5 interfaces).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using VDrawI5;

namespace AxVDrawLib5
{
    public class VdColorObj : vdColor
    {
        static readonly int[] aci = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
        short index = 7, r = 255, g = 255, b = 255;
        public short ColorIndex
        {
            get { return index; }
            // Indexes wrap round this ten-entry table by their absolute value, so 12 and -2 both
            // take entry 2's red, green and blue while ColorIndex still returns the number given;
            // the AutoCAD colour index that the engine's ColorIndex follows has 256 entries.
            set { index = value; int c = aci[Math.Abs(value) % aci.Length]; r = (short)(c >> 16); g = (short)((c >> 8) & 255); b = (short)(c & 255); ByLayer = ByBlock = false; }
        }
        public short Red { get { return r; } set { r = value; index = -1; ByLayer = ByBlock = false; } }
        public short Green { get { return g; } set { g = value; index = -1; ByLayer = ByBlock = false; } }
        public short Blue { get { return b; } set { b = value; index = -1; ByLayer = ByBlock = false; } }
        public int RGB { get { return r | (g << 8) | (b << 16); } set { Red = (short)(value & 255); Green = (short)((value >> 8) & 255); Blue = (short)((value >> 16) & 255); } }
        public bool ByBlock { get; set; }
        public bool ByLayer { get; set; }
        public void CopyFrom(vdColor from)
        {
            r = from.Red; g = from.Green; b = from.Blue; index = from.ColorIndex;
            ByLayer = from.ByLayer; ByBlock = from.ByBlock;
        }
        public Color ToColor() { return Color.FromArgb(r & 255, g & 255, b & 255); }
    }

    public class VdXPropertyObj : vdXProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public VdConstXPropType Type { get; set; }
    }

    public class VdXPropertiesObj : vdXProperties
    {
        internal readonly List<vdXProperty> items = new List<vdXProperty>();
        public IEnumerator GetEnumerator() { return new List<vdXProperty>(items).GetEnumerator(); }
        public bool RemoveItem(vdXProperty Object) { return items.Remove(Object); }
        public vdXProperty AddXProperty(string Name, VdConstXPropType Type, object Value)
        {
            VdXPropertyObj p = new VdXPropertyObj { Name = Name, Type = Type, Value = Value };
            items.Add(p);
            return p;
        }
    }

    /// <summary>Painting context: world to screen.</summary>
    public delegate PointF WorldToScreen(double x, double y);

    public abstract class VdFigureObj : vdFigure, vdPrimary, vdObject
    {
        internal VdDocumentObj doc;
        internal bool deleted;
        readonly VdXPropertiesObj xprops = new VdXPropertiesObj();
        readonly VdColorObj pen = new VdColorObj { ByLayer = true };

        protected VdFigureObj(VdDocumentObj doc) { this.doc = doc; LayerName = "0"; PenStyle = VdConstPen.VdPenByLayer; LineWeight = VdConstLineWeight.LW_BYLAYER; LineTypeScale = 1.0; ToolTip = ""; }

        public object WrapperObject { get { return this; } }
        public abstract string Type { get; }
        public string Handle { get; set; }
        public vdXProperties XProperties { get { return xprops; } }
        public string LayerName { get; set; }
        public VdConstHighLight HighLight { get; set; }
        public vdColor PenColor { get { return pen; } }
        public VdConstPen PenStyle { get; set; }
        public double PenWidth { get; set; }
        public bool ShowGrips { get; set; }
        public string ToolTip { get; set; }
        public double LineTypeScale { get; set; }
        public VdConstLineWeight LineWeight { get; set; }
        public object Grips { get { return Points(); } }

        /// <summary>
        /// Update does nothing here, because painting reads the fields directly; the engine's
        /// Update recomputes the figure after its properties change.
        /// </summary>
        public void Update() { }
        public void Invalidate() { if (doc != null) doc.Invalidate(); }
        public void DrawGrips() { ShowGrips = true; Invalidate(); }
        public void Erase()
        {
            if (doc != null && !doc.RaiseErase(this))
                return;
            deleted = true;
        }
        public void Move(object FromPoint, object ToPoint)
        {
            double[] a = Pt(FromPoint), b = Pt(ToPoint);
            Translate(b[0] - a[0], b[1] - a[1], b[2] - a[2]);
            if (doc != null) doc.SetModifiedFlag(true);
        }
        /// <summary>
        /// Indexes is ignored, so every point of the figure moves by dx, dy, dz, whereas the engine
        /// moves only the grips listed.
        /// </summary>
        public void MoveGripPointsAt(object Indexes, double dx, double dy, double dz = 0.0) { Translate(dx, dy, dz); }

        internal abstract void Translate(double dx, double dy, double dz);
        internal abstract double[] Points();
        internal virtual void Scale(double[] bp, double f) { }
        internal abstract void Paint(Graphics g, WorldToScreen ws, double pixelsPerUnit, Pen p);

        internal Color DrawColor
        {
            get
            {
                // ByBlock is resolved like ByLayer here, from the figure's own layer. In the
                // engine a ByBlock colour comes from the insert the figure is drawn through. When
                // there is no document or no such layer, the colour is black.
                if (pen.ByLayer || pen.ByBlock)
                {
                    VdLayerObj l = doc == null ? null : (VdLayerObj)doc.layers.FindName(LayerName);
                    return l == null ? Color.Black : ((VdColorObj)l.PenColor).ToColor();
                }
                return pen.ToColor();
            }
        }

        internal static double[] Pt(object o)
        {
            double[] d = o as double[];
            if (d == null)
                return new double[3];
            return new double[] { d.Length > 0 ? d[0] : 0, d.Length > 1 ? d[1] : 0, d.Length > 2 ? d[2] : 0 };
        }
    }

    public class VdPointObj : VdFigureObj, vdPoint
    {
        double[] p = new double[3];
        public VdPointObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDPOINT"; } }
        public object InsertionPoint { get { return (double[])p.Clone(); } set { p = Pt(value); } }
        internal override void Translate(double dx, double dy, double dz) { p[0] += dx; p[1] += dy; p[2] += dz; }
        internal override double[] Points() { return (double[])p.Clone(); }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) p[i] = bp[i] + (p[i] - bp[i]) * f; }
        // as the document's PtMode says (0 dot, 1 nothing, 2 plus, 3 cross, 4 tick; +32 circle, +64 square round it),
        // PtSize world units across (0: a fixed size on screen)
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            PointF s = ws(p[0], p[1]);
            int mode = doc == null ? 2 : doc.PtMode;
            float h = doc != null && doc.PtSize > 0 ? (float)(doc.PtSize * ppu / 2) : 3f;
            if ((mode & 7) == 0) g.DrawRectangle(pen, s.X, s.Y, 1, 1);
            if ((mode & 7) == 2) { g.DrawLine(pen, s.X - h, s.Y, s.X + h, s.Y); g.DrawLine(pen, s.X, s.Y - h, s.X, s.Y + h); }
            if ((mode & 7) == 3) { g.DrawLine(pen, s.X - h, s.Y - h, s.X + h, s.Y + h); g.DrawLine(pen, s.X - h, s.Y + h, s.X + h, s.Y - h); }
            if ((mode & 7) == 4) g.DrawLine(pen, s.X, s.Y, s.X, s.Y - h);
            if ((mode & 32) != 0) g.DrawEllipse(pen, s.X - h, s.Y - h, 2 * h, 2 * h);
            if ((mode & 64) != 0) g.DrawRectangle(pen, s.X - h, s.Y - h, 2 * h, 2 * h);
        }
    }

    public class VdLineObj : VdFigureObj, vdLine
    {
        double[] p1 = new double[3], p2 = new double[3];
        public VdLineObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDLINE"; } }
        public object StartPoint { get { return (double[])p1.Clone(); } set { p1 = Pt(value); } }
        public object EndPoint { get { return (double[])p2.Clone(); } set { p2 = Pt(value); } }
        internal override void Translate(double dx, double dy, double dz) { p1[0] += dx; p1[1] += dy; p1[2] += dz; p2[0] += dx; p2[1] += dy; p2[2] += dz; }
        internal override double[] Points() { return new double[] { p1[0], p1[1], p1[2], p2[0], p2[1], p2[2] }; }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) { p1[i] = bp[i] + (p1[i] - bp[i]) * f; p2[i] = bp[i] + (p2[i] - bp[i]) * f; } }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen) { g.DrawLine(pen, ws(p1[0], p1[1]), ws(p2[0], p2[1])); }
    }

    public class VdPolylineObj : VdFigureObj, vdPolyline
    {
        double[,] verts = new double[0, 3];
        double[] bulges = new double[0];
        readonly VdColorObj fill = new VdColorObj { ByLayer = true };
        public VdPolylineObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDPOLYLINE"; } }
        public vdColor FillColor { get { return fill; } }
        public VdConstFill FillMode { get; set; }
        public object VertexList
        {
            get { return verts.Clone(); }
            set
            {
                double[,] v2 = value as double[,];
                if (v2 == null)
                {
                    double[] flat = (double[])value;
                    v2 = new double[flat.Length / 3, 3];
                    for (int i = 0; i < flat.Length / 3 * 3; i++)
                        v2[i / 3, i % 3] = flat[i];
                }
                verts = new double[v2.GetLength(0), 3];
                for (int i = 0; i < v2.GetLength(0); i++)
                    for (int j = 0; j < Math.Min(3, v2.GetLength(1)); j++)
                        verts[i, j] = v2[i, j];
                if (bulges.Length != verts.GetLength(0))
                    Array.Resize(ref bulges, verts.GetLength(0));
            }
        }
        public int GetNumVerticies() { return verts.GetLength(0); }
        public double hatchScale { get; set; }
        public double hatchAngle { get; set; }
        public object BulgeList
        {
            get { return bulges.Clone(); }
            set { double[] b = (double[])value; bulges = new double[verts.GetLength(0)]; Array.Copy(b, bulges, Math.Min(b.Length, bulges.Length)); }
        }
        public bool ShowBoundary { get; set; }
        public int SolidFillTransparency { get; set; }
        internal override void Translate(double dx, double dy, double dz)
        {
            for (int i = 0; i < verts.GetLength(0); i++) { verts[i, 0] += dx; verts[i, 1] += dy; verts[i, 2] += dz; }
        }
        internal override double[] Points()
        {
            List<double> l = new List<double>();
            int n = verts.GetLength(0);
            for (int i = 0; i < n; i++)
            {
                l.Add(verts[i, 0]); l.Add(verts[i, 1]); l.Add(verts[i, 2]);
                if (i + 1 < n && bulges[i] != 0.0)
                    foreach (PointD q in ArcPoints(i)) { l.Add(q.X); l.Add(q.Y); l.Add(verts[i, 2]); }
            }
            return l.ToArray();
        }
        internal override void Scale(double[] bp, double f)
        {
            for (int i = 0; i < verts.GetLength(0); i++) for (int j = 0; j < 3; j++) verts[i, j] = bp[j] + (verts[i, j] - bp[j]) * f;
        }
        internal struct PointD { public double X, Y; }
        // points along the bulged segment i (bulge = tan(angle / 4))
        internal IEnumerable<PointD> ArcPoints(int i)
        {
            double x1 = verts[i, 0], y1 = verts[i, 1], x2 = verts[i + 1, 0], y2 = verts[i + 1, 1];
            double b = bulges[i], ang = 4 * Math.Atan(b), c = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            if (c == 0.0) yield break;
            double r = c / (2 * Math.Sin(ang / 2)), mx = (x1 + x2) / 2, my = (y1 + y2) / 2;
            double d = r * Math.Cos(ang / 2), nx = -(y2 - y1) / c, ny = (x2 - x1) / c;
            double cx = mx + nx * d, cy = my + ny * d;
            double a1 = Math.Atan2(y1 - cy, x1 - cx);
            const int steps = 16;
            for (int k = 1; k < steps; k++)
            {
                double a = a1 + ang * k / steps;
                yield return new PointD { X = cx + Math.Abs(r) * Math.Cos(a), Y = cy + Math.Abs(r) * Math.Sin(a) };
            }
        }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            double[] p = Points();
            if (p.Length < 6) return;
            PointF[] s = new PointF[p.Length / 3];
            for (int i = 0; i < s.Length; i++) s[i] = ws(p[3 * i], p[3 * i + 1]);
            // Only solid fill is painted. hatchScale, hatchAngle and SolidFillTransparency are
            // stored but never drawn, while the engine draws hatch patterns and transparent fills.
            if (FillMode == VdConstFill.VdFillModeSolid)
                using (Brush br = new SolidBrush(fill.ByLayer || fill.ByBlock ? DrawColor : fill.ToColor()))
                    g.FillPolygon(br, s);
            if (FillMode == VdConstFill.VdFillModeNone || ShowBoundary)
                g.DrawLines(pen, s);
        }
    }

    public class VdCircleObj : VdFigureObj, vdCircle, vdArc
    {
        protected double[] c = new double[3];
        readonly VdColorObj fill = new VdColorObj { ByLayer = true };
        public VdCircleObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDCIRCLE"; } }
        public object CenterPoint { get { return (double[])c.Clone(); } set { c = Pt(value); } }
        public double Radius { get; set; }
        public vdColor FillColor { get { return fill; } }
        public VdConstFill FillMode { get; set; }
        public double hatchScale { get; set; }
        public double hatchAngle { get; set; }
        public bool ShowBoundary { get; set; }
        public int SolidFillTransparency { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        internal override void Translate(double dx, double dy, double dz) { c[0] += dx; c[1] += dy; c[2] += dz; }
        internal override double[] Points() { return new double[] { c[0] - Radius, c[1] - Radius, c[2], c[0] + Radius, c[1] + Radius, c[2] }; }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) c[i] = bp[i] + (c[i] - bp[i]) * f; Radius *= f; }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            PointF s = ws(c[0], c[1]);
            float r = (float)(Radius * ppu);
            if (r < 0.5f) r = 0.5f;
            // Only a circle is filled, because an arc's FillMode is ignored here. As with
            // polylines, hatch settings and transparency are stored but not drawn.
            if (FillMode == VdConstFill.VdFillModeSolid && Type == "VDCIRCLE")
                using (Brush br = new SolidBrush(fill.ByLayer || fill.ByBlock ? DrawColor : fill.ToColor()))
                    g.FillEllipse(br, s.X - r, s.Y - r, 2 * r, 2 * r);
            if (Type == "VDCIRCLE")
                g.DrawEllipse(pen, s.X - r, s.Y - r, 2 * r, 2 * r);
            else
            {
                double sweep = EndAngle - StartAngle;
                while (sweep <= 0) sweep += 2 * Math.PI;
                // screen y grows downwards, so angles turn the other way
                g.DrawArc(pen, s.X - r, s.Y - r, 2 * r, 2 * r, (float)(-EndAngle * 180 / Math.PI), (float)(sweep * 180 / Math.PI));
            }
        }
    }

    public class VdArcObj : VdCircleObj
    {
        public VdArcObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDARC"; } }
    }

    public class VdTextObj : VdFigureObj, vdText
    {
        double[] p = new double[3], al = new double[3];
        public VdTextObj(VdDocumentObj d) : base(d) { TextString = ""; Height = 1.0; WidthFactor = 1.0; }
        public override string Type { get { return "VDTEXT"; } }
        public object InsertionPoint { get { return (double[])p.Clone(); } set { p = Pt(value); } }
        public object AlignmentPoint { get { return (double[])al.Clone(); } set { al = Pt(value); } }
        public double Height { get; set; }
        public double Rotation { get; set; }
        public string TextString { get; set; }
        public VdConstVerJust VerJustify { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public double WidthFactor { get; set; }
        /// <summary>
        /// The width is estimated at 0.8 × Height × WidthFactor per character rather than measured
        /// from the font's glyphs as the engine does. For example, "abc" with Height 2 and
        /// WidthFactor 1 gives 2 × 0.8 × 3 = 4.8.
        /// </summary>
        double Width { get { return Height * 0.8 * WidthFactor * (TextString ?? "").Length; } }
        // corners: lower left, lower right, upper right, upper left (x, y, z each)
        public object GetTextBox()
        {
            // HorJustify, VerJustify and AlignmentPoint are ignored: the box always has its lower
            // left corner at InsertionPoint. In the engine, justified text is placed relative to
            // its alignment point.
            double x = p[0], y = p[1], w = Width, h = Height;
            double cs = Math.Cos(Rotation), sn = Math.Sin(Rotation);
            double[] r = new double[12];
            double[,] loc = { { 0, 0 }, { w, 0 }, { w, h }, { 0, h } };
            for (int i = 0; i < 4; i++)
            {
                r[3 * i] = x + loc[i, 0] * cs - loc[i, 1] * sn;
                r[3 * i + 1] = y + loc[i, 0] * sn + loc[i, 1] * cs;
                r[3 * i + 2] = p[2];
            }
            return r;
        }
        internal override void Translate(double dx, double dy, double dz) { p[0] += dx; p[1] += dy; p[2] += dz; al[0] += dx; al[1] += dy; al[2] += dz; }
        internal override double[] Points() { return (double[])GetTextBox(); }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) { p[i] = bp[i] + (p[i] - bp[i]) * f; al[i] = bp[i] + (al[i] - bp[i]) * f; } Height *= f; }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            float h = (float)(Height * ppu);
            if (h < 1f || string.IsNullOrEmpty(TextString)) return;
            PointF s = ws(p[0], p[1]);
            var st = g.Save();
            g.TranslateTransform(s.X, s.Y);
            g.RotateTransform((float)(-Rotation * 180 / Math.PI));
            // in the font, width and weight of the document's text style
            var ts = doc == null ? null : doc.TextStyle;
            // Only the text style's width factor stretches the glyphs here, and the text's own
            // WidthFactor is not applied when painting. It does still widen the estimated box and
            // is multiplied in for the .NET twin.
            g.ScaleTransform((float)(ts == null ? 1.0 : ts.WidthFactor), 1f);
            FontStyle fs = ts == null ? FontStyle.Regular : (ts.Extra.Bold ? FontStyle.Bold : 0) | (ts.Extra.IsItalic ? FontStyle.Italic : 0);
            using (Font f = new Font(doc == null ? FontFamily.GenericSansSerif : doc.TextFont, h, fs, GraphicsUnit.Pixel))
            using (Brush br = new SolidBrush(pen.Color))
                g.DrawString(TextString, f, br, 0, -h * 1.2f);
            g.Restore(st);
        }
    }

    /// <summary>Attribute definition inside a block: a text with a tag.</summary>
    public class VdAttribDefObj : VdTextObj
    {
        public string Tag;
        public VdAttribDefObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDATTRIBDEF"; } }
    }

    public class VdInsertObj : VdFigureObj, vdInsert
    {
        double[] p = new double[3];
        internal VdBlockObj block;
        internal readonly List<KeyValuePair<string, string>> attribs = new List<KeyValuePair<string, string>>();
        public VdInsertObj(VdDocumentObj d) : base(d) { Xscale = Yscale = 1.0; }
        public override string Type { get { return "VDINSERT"; } }
        public object InsertionPoint { get { return (double[])p.Clone(); } set { p = Pt(value); } }
        public double Xscale { get; set; }
        public double Yscale { get; set; }
        public double Rotation { get; set; }
        public string BlockName
        {
            get { return block == null ? "" : block.Name; }
            set { block = (VdBlockObj)doc.blocks.FindName(value) ?? block; }
        }
        public IEnumerator GetEnumerator() { return attribs.GetEnumerator(); }
        public int GetNumOfAttributes() { return attribs.Count; }
        public bool SetAttribValue(string TagString, string ValueString)
        {
            int i = attribs.FindIndex(a => string.Equals(a.Key, TagString, StringComparison.OrdinalIgnoreCase));
            if (i < 0) return false;
            attribs[i] = new KeyValuePair<string, string>(attribs[i].Key, ValueString);
            return true;
        }
        public string GetAttribTagItem(short Index) { return Index >= 0 && Index < attribs.Count ? attribs[Index].Key : ""; }
        public string GetAttribValue(string TagString)
        {
            int i = attribs.FindIndex(a => string.Equals(a.Key, TagString, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? "" : attribs[i].Value;
        }
        // x1, y1, z1, x2, y2, z2
        public object GetBoundingBox()
        {
            double[] e = Extents();
            return new double[] { e[0], e[1], p[2], e[2], e[3], p[2] };
        }
        double[] Transform(double x, double y)
        {
            double cs = Math.Cos(Rotation), sn = Math.Sin(Rotation);
            double sx = x * Xscale, sy = y * Yscale;
            return new double[] { p[0] + sx * cs - sy * sn, p[1] + sx * sn + sy * cs };
        }
        // the block's figures placed; the insertion point alone when the block draws nothing
        internal double[] Extents()
        {
            double[] e = null;
            if (block != null)
                foreach (VdFigureObj f in block.items)
                {
                    if (f is VdAttribDefObj) continue;
                    double[] pts = f.Points();
                    for (int i = 0; i + 1 < pts.Length; i += 3)
                    {
                        double[] t = Transform(pts[i], pts[i + 1]);
                        if (e == null) e = new double[] { t[0], t[1], t[0], t[1] };
                        e[0] = Math.Min(e[0], t[0]); e[1] = Math.Min(e[1], t[1]); e[2] = Math.Max(e[2], t[0]); e[3] = Math.Max(e[3], t[1]);
                    }
                }
            return e ?? new double[] { p[0], p[1], p[0], p[1] };
        }
        internal override void Translate(double dx, double dy, double dz) { p[0] += dx; p[1] += dy; p[2] += dz; }
        internal override double[] Points() { double[] e = Extents(); return new double[] { e[0], e[1], p[2], e[2], e[3], p[2] }; }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) p[i] = bp[i] + (p[i] - bp[i]) * f; Xscale *= f; Yscale *= f; }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            if (block == null) return;
            WorldToScreen inner = (x, y) => { double[] t = Transform(x, y); return ws(t[0], t[1]); };
            // Nested figures scale their sizes, such as circle radius and text height, by |Xscale|
            // alone. With Xscale 2 and Yscale 1, a circle in the block still paints round, where
            // the engine would draw it stretched into an ellipse.
            double s = ppu * Math.Abs(Xscale);
            foreach (VdFigureObj f in block.items)
                if (!(f is VdAttribDefObj))
                    f.Paint(g, inner, s, pen);
            PointF o = ws(p[0], p[1]);
            float h = (float)Math.Max(8, Math.Min(40, ppu * Math.Abs(Yscale)));
            float y = 0;
            using (Font fnt = new Font(FontFamily.GenericSansSerif, h, GraphicsUnit.Pixel))
            using (Brush br = new SolidBrush(pen.Color))
                foreach (KeyValuePair<string, string> a in attribs)
                {
                    VdAttribDefObj def = block.items.Find(x => x is VdAttribDefObj && ((VdAttribDefObj)x).Tag == a.Key) as VdAttribDefObj;
                    PointF at = def == null ? new PointF(o.X, o.Y + (y += h)) : inner(((double[])def.InsertionPoint)[0], ((double[])def.InsertionPoint)[1]);
                    g.DrawString(a.Value ?? "", fnt, br, at.X, at.Y - h);
                }
        }
    }
}

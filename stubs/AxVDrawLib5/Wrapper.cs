// Stands in for the ActiveX drawing engine's tie to the .NET engine document it wraps: the ActiveX document's figures,
// layers and settings mirrored in its vdDocument (WrapperObject), drawing files read as blocks through the .NET engine's
// open and its file plug-ins, image blocks, and the object snap of picked points.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using VDrawI5;
using VectorDraw.Geometry;
using Net = VectorDraw.Professional.vdFigures;
using NetDoc = VectorDraw.Professional.vdObjects.vdDocument;
using NetFigure = VectorDraw.Professional.vdPrimaries.vdFigure;
using NetColor = VectorDraw.Professional.vdPrimaries.vdColor;

namespace AxVDrawLib5
{
    /// <summary>An image definition: the .NET engine's image definition behind it.</summary>
    public class VdImageDefObj : vdImageDef
    {
        internal readonly VectorDraw.Professional.vdPrimaries.vdImageDef def;
        Image image;
        public VdImageDefObj(VectorDraw.Professional.vdPrimaries.vdImageDef def) { this.def = def; }
        public object WrapperObject { get { return def; } }
        // the picture from the embedded bytes or the file; null when neither can be read
        internal Image Image
        {
            get
            {
                if (image != null) return image;
                byte[] b = def.InternalGetBytes();
                try { if (b != null) image = Image.FromStream(new MemoryStream(b)); }
                catch (ArgumentException) { }
                return image;
            }
        }
    }

    /// <summary>A raster image of its definition's picture, Width x Height drawing units from its insertion point.</summary>
    public class VdImageObj : VdFigureObj
    {
        double[] p = new double[3];
        internal VdImageDefObj def;
        internal double Width, Height;
        public VdImageObj(VdDocumentObj d) : base(d) { }
        public override string Type { get { return "VDIMAGE"; } }
        public object InsertionPoint { get { return (double[])p.Clone(); } set { p = Pt(value); } }
        internal override void Translate(double dx, double dy, double dz) { p[0] += dx; p[1] += dy; p[2] += dz; }
        internal override double[] Points() { return new double[] { p[0], p[1], p[2], p[0] + Width, p[1] + Height, p[2] }; }
        internal override void Scale(double[] bp, double f) { for (int i = 0; i < 3; i++) p[i] = bp[i] + (p[i] - bp[i]) * f; Width *= f; Height *= f; }
        internal override void Paint(Graphics g, WorldToScreen ws, double ppu, Pen pen)
        {
            Image img = def == null ? null : def.Image;
            if (img == null) return;
            // upper left, upper right and lower left corners
            g.DrawImage(img, new[] { ws(p[0], p[1] + Height), ws(p[0] + Width, p[1] + Height), ws(p[0], p[1]) });
        }
    }

    public partial class VdDocumentObj
    {
        // the .NET engine document behind this one, and the figures and blocks mirrored in it
        readonly NetDoc wrapper = new NetDoc();
        readonly Dictionary<VdFigureObj, NetFigure> mirrors = new Dictionary<VdFigureObj, NetFigure>();
        readonly Dictionary<VdBlockObj, VectorDraw.Professional.vdPrimaries.vdBlock> mirrorBlocks = new Dictionary<VdBlockObj, VectorDraw.Professional.vdPrimaries.vdBlock>();

        // ActiveX object snap bits (end, middle, centre, insertion, perpendicular, nearest, intersection) and the .NET ones
        static readonly int[,] osnapBits = { { 1, (int)VectorDraw.Geometry.OsnapMode.END }, { 2, (int)VectorDraw.Geometry.OsnapMode.MID }, { 4, (int)VectorDraw.Geometry.OsnapMode.CEN }, { 8, (int)VectorDraw.Geometry.OsnapMode.INS },
                                             { 16, (int)VectorDraw.Geometry.OsnapMode.PER }, { 32, (int)VectorDraw.Geometry.OsnapMode.NEA }, { 64, (int)VectorDraw.Geometry.OsnapMode.INTERS } };

        /// <summary>The object snap modes, kept in the .NET document's osnapMode.</summary>
        public int OsnapMode
        {
            get
            {
                int m = 0;
                for (int i = 0; i < osnapBits.GetLength(0); i++) if (((int)wrapper.osnapMode & osnapBits[i, 1]) != 0) m |= osnapBits[i, 0];
                return m;
            }
            set
            {
                int m = 0;
                for (int i = 0; i < osnapBits.GetLength(0); i++) if ((value & osnapBits[i, 0]) != 0) m |= osnapBits[i, 1];
                wrapper.osnapMode = (VectorDraw.Geometry.OsnapMode)m;
            }
        }

        /// <summary>The point display mode and size, kept in the .NET document's point style.</summary>
        public short PtMode { get { return (short)wrapper.PointStyleMode; } set { wrapper.PointStyleMode = value; } }
        public double PtSize { get { return wrapper.PointStyleSize; } set { wrapper.PointStyleSize = value; } }

        /// <summary>The text style the texts are drawn with: the .NET document's active one.</summary>
        internal VectorDraw.Professional.vdPrimaries.vdTextstyle TextStyle { get { return wrapper.ActiveTextStyle ?? wrapper.TextStyles.Standard; } }

        string fontName;
        FontFamily font;
        /// <summary>The font of the text style's font file; a sans serif font when this machine has no such font.</summary>
        internal FontFamily TextFont
        {
            get
            {
                string name = Path.GetFileNameWithoutExtension(TextStyle.FontFile ?? "");
                if (font != null && name == fontName) return font;
                fontName = name;
                font = new VectorDraw.Render.grTextStyle(name).FontFamily;
                return font;
            }
        }

        void ClearWrapper()
        {
            wrapper.ClearAll();
            wrapper.EnsureDefaults();
            mirrors.Clear();
            mirrorBlocks.Clear();
        }

        /// <summary>Brings the .NET document up to this one: its layers, and its model's figures in this drawing order.</summary>
        internal NetDoc SyncWrapper()
        {
            foreach (VdLayerObj l in layers.items) SetColor(NetLayer(l.LayerName).PenColor, l.PenColor);
            List<NetFigure> model = wrapper.Model.Entities;
            HashSet<NetFigure> own = new HashSet<NetFigure>(mirrors.Values);
            model.RemoveAll(own.Contains);
            foreach (VdFigureObj f in entities.items)
            {
                NetFigure n = Mirror(f);
                if (n != null) model.Add(n);
            }
            return wrapper;
        }

        /// <summary>Erases the figures' twins from the .NET document for good (the garbage collection of erased figures).</summary>
        void DropMirrors(IEnumerable<VdFigureObj> figs)
        {
            foreach (VdFigureObj f in figs)
            {
                NetFigure n;
                if (!mirrors.TryGetValue(f, out n)) continue;
                n.Deleted = true;
                mirrors.Remove(f);
            }
            wrapper.ClearEraseItems();
        }

        VectorDraw.Professional.vdPrimaries.vdLayer NetLayer(string name)
        {
            return wrapper.Layers.FindName(name) ?? wrapper.Layers.Add(name);
        }

        static void SetColor(NetColor n, vdColor c)
        {
            n.Red = (byte)c.Red; n.Green = (byte)c.Green; n.Blue = (byte)c.Blue;
            n.ByLayer = c.ByLayer;
            n.ByBlock = c.ByBlock;
        }

        static void SetColor(vdColor c, NetColor n)
        {
            c.Red = n.Red; c.Green = n.Green; c.Blue = n.Blue;
        }

        // the figure's .NET twin with the figure's values; null for a type the .NET engine is not given
        NetFigure Mirror(VdFigureObj f)
        {
            NetFigure n;
            mirrors.TryGetValue(f, out n);
            if (f is VdPointObj) { Net.vdPoint o = Twin<Net.vdPoint>(f, ref n); o.InsertionPoint = G(((VdPointObj)f).InsertionPoint); }
            else if (f is VdLineObj) { Net.vdLine o = Twin<Net.vdLine>(f, ref n); o.StartPoint = G(((VdLineObj)f).StartPoint); o.EndPoint = G(((VdLineObj)f).EndPoint); }
            else if (f is VdPolylineObj)
            {
                VdPolylineObj pl = (VdPolylineObj)f;
                Net.vdPolyline o = Twin<Net.vdPolyline>(f, ref n);
                double[,] v = (double[,])pl.VertexList;
                double[] b = (double[])pl.BulgeList;
                o.VertexList = new Vertexes();
                for (int i = 0; i < v.GetLength(0); i++) o.VertexList.Add(new Vertex(v[i, 0], v[i, 1], v[i, 2], b[i]));
                o.HatchProperties = null;
                if (pl.FillMode == VdConstFill.VdFillModeSolid)
                {
                    o.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties(VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid);
                    SetColor(o.HatchProperties.FillColor, pl.FillColor);
                }
            }
            else if (f is VdArcObj)
            {
                VdArcObj a = (VdArcObj)f;
                Net.vdArc o = Twin<Net.vdArc>(f, ref n);
                o.Center = G(a.CenterPoint); o.Radius = a.Radius; o.StartAngle = a.StartAngle; o.EndAngle = a.EndAngle;
            }
            else if (f is VdCircleObj) { Net.vdCircle o = Twin<Net.vdCircle>(f, ref n); o.Center = G(((VdCircleObj)f).CenterPoint); o.Radius = ((VdCircleObj)f).Radius; }
            else if (f is VdTextObj)
            {
                VdTextObj t = (VdTextObj)f;
                Net.vdText o = f is VdAttribDefObj ? Twin<Net.vdAttribDef>(f, ref n) : Twin<Net.vdText>(f, ref n);
                o.TextString = t.TextString ?? ""; o.InsertionPoint = G(t.InsertionPoint); o.Height = t.Height; o.Rotation = t.Rotation;
                o.Style = TextStyle;
                o.WidthFactor = t.WidthFactor * o.Style.WidthFactor;
                if (o is Net.vdAttribDef) { ((Net.vdAttribDef)o).TagString = ((VdAttribDefObj)f).Tag; ((Net.vdAttribDef)o).ValueString = o.TextString; }
            }
            else if (f is VdInsertObj)
            {
                VdInsertObj i = (VdInsertObj)f;
                Net.vdInsert o = Twin<Net.vdInsert>(f, ref n);
                o.Block = MirrorBlock(i.block);
                o.InsertionPoint = G(i.InsertionPoint); o.Xscale = i.Xscale; o.Yscale = i.Yscale; o.Rotation = i.Rotation;
                // the attributes of the block's definitions, with this insert's values
                o.Invalidate();
                foreach (Net.vdAttrib a in o.Attributes) a.ValueString = a.TextString = i.GetAttribValue(a.TagString);
            }
            else if (f is VdImageObj)
            {
                VdImageObj im = (VdImageObj)f;
                Net.vdImage o = Twin<Net.vdImage>(f, ref n);
                o.ImageDefinition = im.def == null ? null : im.def.def;
                o.InsertionPoint = G(im.InsertionPoint); o.Width = im.Width; o.Height = im.Height;
            }
            else return null;
            n.Layer = NetLayer(f.LayerName);
            SetColor(n.PenColor, f.PenColor);
            n.PenWidth = f.PenWidth;
            n.visibility = f.HighLight == VdConstHighLight.VdHightLightInvisible ? NetFigure.VisibilityEnum.Invisible : NetFigure.VisibilityEnum.Visible;
            n.Deleted = f.deleted;
            mirrors[f] = n;
            return n;
        }

        // the existing twin when it has the type, else a new one in the .NET document
        T Twin<T>(VdFigureObj f, ref NetFigure n) where T : NetFigure, new()
        {
            if (n is T) return (T)n;
            T t = new T();
            t.SetUnRegisterDocument(wrapper);
            t.setDocumentDefaults();
            n = t;
            return t;
        }

        VectorDraw.Professional.vdPrimaries.vdBlock MirrorBlock(VdBlockObj b)
        {
            if (b == null) return null;
            VectorDraw.Professional.vdPrimaries.vdBlock nb;
            if (!mirrorBlocks.TryGetValue(b, out nb))
            {
                mirrorBlocks[b] = nb = wrapper.Blocks.Add(b.Name);
                nb.Entities.Clear();
                foreach (VdFigureObj f in b.items)
                {
                    NetFigure n = Mirror(f);
                    if (n != null) nb.Entities.Add(n);
                }
            }
            return nb;
        }

        static gPoint G(object p) { double[] d = VdFigureObj.Pt(p); return new gPoint(d[0], d[1], d[2]); }
        static double[] A(gPoint p) { return new double[] { p.x, p.y, p.z }; }

        // ---- drawing files read as blocks

        static readonly string[] imageFiles = { ".png", ".jpg", ".jpeg", ".bmp" };

        /// <summary>
        /// The figures of a drawing file read by the .NET engine's open with its file plug-ins (.dxf, .vdf, .vdi), or of an
        /// image file as one image; null when the file is of neither kind or cannot be read. The drawing file's layers go
        /// into lays when given, else into this document.
        /// </summary>
        internal List<VdFigureObj> ReadForeign(string path, List<VdLayerObj> lays = null)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            if (imageFiles.Contains(ext))
            {
                VectorDraw.Professional.vdPrimaries.vdImageDef d = wrapper.Images.Add(path);
                VdImageDefObj def = new VdImageDefObj(d);
                Image img = def.Image;
                if (img == null) { wrapper.Images.Remove(d); return null; }
                // The picture's size in pixels becomes its size in drawing units, placed at the
                // origin. For example, a 640 × 480 pixel file becomes an image 640 × 480 units
                // across from (0, 0, 0).
                d.Width = img.Width; d.Height = img.Height;
                images.items.Add(def);
                return new List<VdFigureObj> { new VdImageObj(this) { def = def, Width = img.Width, Height = img.Height } };
            }
            if (!IsDrawingFile(path)) return null;
            NetDoc file = new NetDoc();
            file.OnLoadUnknownFileName += OpenByPlugins;
            if (!file.Open(path)) return null;
            foreach (VectorDraw.Professional.vdPrimaries.vdLayer l in file.Layers)
            {
                VdLayerObj al = lays == null ? (VdLayerObj)layers.Add(l.Name) : new VdLayerObj { LayerName = l.Name };
                SetColor(al.PenColor, l.PenColor);
                if (lays != null) lays.Add(al);
            }
            return FromNet(file.Model.Entities, new Dictionary<VectorDraw.Professional.vdPrimaries.vdBlock, VdBlockObj>());
        }

        static bool IsDrawingFile(string path)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            return ext == ".dxf" || ext == ".vdf" || ext == ".vdi";
        }

        // the file plug-ins of the .NET engine, in assemblies beside this one
        static void OpenByPlugins(object sender, string fileName, out bool success)
        {
            NetDoc d = (NetDoc)sender;
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            success = false;
            try
            {
                if (ext == ".dxf")
                {
                    Type t = Plugin("talveRia", "talveRia.vdDXFopen");
                    d.ClearAll();
                    success = t != null && (bool)t.GetMethod("LoadDXF", new[] { typeof(NetDoc), typeof(string) }).Invoke(Activator.CreateInstance(t), new object[] { d, fileName });
                    d.EnsureDefaults();
                    return;
                }
                Type conv = Plugin("OpenVDF", "OpenVDF.ConversionUtilities"), reader = Plugin("OpenVDF", "OpenVDF.StreamReader");
                if (conv == null || reader == null) return;
                Stream s = ext == ".vdi" ? (Stream)conv.GetMethod("OpenVdf_ConvertToStream").Invoke(null, new object[] { d, fileName, null }) : File.OpenRead(fileName);
                if (s == null) return;
                using (s) success = (bool)reader.GetMethod("LoadFromStream").Invoke(null, new object[] { d, s });
            }
            catch (TargetInvocationException ex)
            {
                d.RaiseGenericError("vdDocument.Open", ex.InnerException.Message);
                success = false;
            }
        }

        static void SaveByPlugins(object sender, string fileName, out bool success)
        {
            NetDoc d = (NetDoc)sender;
            success = false;
            try
            {
                if (Path.GetExtension(fileName).ToLowerInvariant() == ".dxf")
                {
                    Type t = Plugin("talveRia", "talveRia.vdDXFSAVE");
                    success = t != null && (bool)t.GetMethod("SaveDXF").Invoke(Activator.CreateInstance(t), new object[] { d, fileName });
                    return;
                }
                Type conv = Plugin("OpenVDF", "OpenVDF.ConversionUtilities");
                success = conv != null && (bool)conv.GetMethod("OpenVdf_SaveFromStream").Invoke(null, new object[] { fileName, d, null });
            }
            catch (TargetInvocationException ex)
            {
                d.RaiseGenericError("vdDocument.Save", ex.InnerException.Message);
                success = false;
            }
        }

        static Type Plugin(string assembly, string type)
        {
            string dll = Path.Combine(Path.GetDirectoryName(typeof(VdDocumentObj).Assembly.Location), assembly + ".dll");
            return File.Exists(dll) ? Assembly.LoadFrom(dll).GetType(type) : null;
        }

        // ActiveX figures of .NET figures: the ones this engine draws as they are, inserts with their blocks and attributes, the others
        // (paragraph texts, dimensions, hatches, faces and the like) by their parts or their outline
        List<VdFigureObj> FromNet(IEnumerable<NetFigure> figs, Dictionary<VectorDraw.Professional.vdPrimaries.vdBlock, VdBlockObj> blocksRead)
        {
            List<VdFigureObj> r = new List<VdFigureObj>();
            foreach (NetFigure n in figs)
            {
                if (n.Deleted) continue;
                VdFigureObj f = null;
                if (n is Net.vdLine) f = new VdLineObj(this) { StartPoint = A(((Net.vdLine)n).StartPoint), EndPoint = A(((Net.vdLine)n).EndPoint) };
                else if (n is Net.vdArc)
                {
                    Net.vdArc a = (Net.vdArc)n;
                    f = new VdArcObj(this) { CenterPoint = A(a.Center), Radius = a.Radius, StartAngle = a.StartAngle, EndAngle = a.EndAngle };
                }
                else if (n is Net.vdCircle) f = new VdCircleObj(this) { CenterPoint = A(((Net.vdCircle)n).Center), Radius = ((Net.vdCircle)n).Radius };
                else if (n is Net.vdPoint) f = new VdPointObj(this) { InsertionPoint = A(((Net.vdPoint)n).InsertionPoint) };
                else if (n is Net.vdPolyline && ((Net.vdPolyline)n).SPlineFlag == 0)
                {
                    Net.vdPolyline p = (Net.vdPolyline)n;
                    List<Vertex> v = new List<Vertex>(p.VertexList);
                    // A closed polyline becomes an open one whose last vertex repeats the first.
                    // Its closing segment is therefore still drawn, bent by the last original
                    // vertex's bulge.
                    if (p.Flag == VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE && v.Count > 0) v.Add(v[0]);
                    VdPolylineObj pl = new VdPolylineObj(this) { VertexList = v.SelectMany(x => new[] { x.x, x.y, x.z }).ToArray() };
                    pl.BulgeList = v.Select(x => x.Bulge).ToArray();
                    f = pl;
                }
                else if (n is Net.vdText)
                {
                    Net.vdText t = (Net.vdText)n;
                    Net.vdAttribDef d = n as Net.vdAttribDef;
                    VdTextObj vt = d == null ? new VdTextObj(this) : new VdAttribDefObj(this) { Tag = d.TagString };
                    vt.InsertionPoint = A(t.InsertionPoint); vt.Height = t.Height; vt.Rotation = t.Rotation; vt.TextString = d == null ? t.TextString : d.ValueString; vt.WidthFactor = t.WidthFactor;
                    f = vt;
                }
                else if (n is Net.vdMText) { r.AddRange(FromNet(((Net.vdMText)n).Explode(), blocksRead)); continue; }
                else if (n is Net.vdDimension) { r.AddRange(FromNet(((Net.vdDimension)n).Explode(), blocksRead)); continue; }
                else if (n is Net.vdInsert)
                {
                    Net.vdInsert ni = (Net.vdInsert)n;
                    if (ni.Block == null) continue;
                    VdBlockObj b;
                    if (!blocksRead.TryGetValue(ni.Block, out b))
                    {
                        blocksRead[ni.Block] = b = new VdBlockObj { Name = ni.Block.Name };
                        b.items.AddRange(FromNet(ni.Block.Entities, blocksRead));
                    }
                    f = new VdInsertObj(this) { block = b, InsertionPoint = A(ni.InsertionPoint), Xscale = ni.Xscale, Yscale = ni.Yscale, Rotation = ni.Rotation };
                    foreach (Net.vdAttrib a in ni.Attributes) ((VdInsertObj)f).attribs.Add(new KeyValuePair<string, string>(a.TagString, a.ValueString));
                }
                else
                {
                    // Splines, hatches, faces and any other figure not handled above become a
                    // plain polyline through 16 sample points. Fill, curvature between the samples
                    // and the figure's own type are lost, and a figure giving fewer than 2 points
                    // is dropped.
                    gPoints pts = n.GetSamplePoints(16, 0);
                    if (pts.Count < 2) continue;
                    f = new VdPolylineObj(this) { VertexList = pts.SelectMany(x => new[] { x.x, x.y, x.z }).ToArray() };
                }
                if (f == null) continue;
                f.LayerName = n.Layer == null ? "0" : n.Layer.Name;
                // A ByLayer or ByBlock colour in the file leaves the new figure's default pen,
                // which is ByLayer, so a ByBlock colour is read as ByLayer.
                if (!n.PenColor.ByLayer && !n.PenColor.ByBlock) SetColor(f.PenColor, n.PenColor);
                r.Add(f);
            }
            return r;
        }

        // ---- object snap

        /// <summary>
        /// The point snapped to the nearest insertion point, vertex, middle or centre (as OsnapMode asks) within the
        /// tolerance, with that point's z; the point itself when none is that near.
        /// </summary>
        internal double[] Snap(double[] p, double tolerance)
        {
            // Only insertion, end, middle and centre points are produced. The perpendicular,
            // nearest and intersection bits are kept in OsnapMode but never give a point here,
            // unlike the engine's object snap. Distance is measured in x and y only. Because of
            // the <= test, when two candidates are equally near, the later one wins.
            int mode = OsnapMode;
            if (p == null || mode == 0) return p;
            double[] best = null;
            double bestD = tolerance;
            foreach (VdFigureObj f in entities.Live)
                foreach (double[] c in SnapPoints(f, mode))
                {
                    double d = Math.Sqrt((c[0] - p[0]) * (c[0] - p[0]) + (c[1] - p[1]) * (c[1] - p[1]));
                    if (d <= bestD) { bestD = d; best = c; }
                }
            return best ?? p;
        }

        static IEnumerable<double[]> SnapPoints(VdFigureObj f, int mode)
        {
            List<double[]> r = new List<double[]>();
            object ins = f is VdInsertObj ? ((VdInsertObj)f).InsertionPoint : f is VdTextObj ? ((VdTextObj)f).InsertionPoint
                       : f is VdPointObj ? ((VdPointObj)f).InsertionPoint : f is VdImageObj ? ((VdImageObj)f).InsertionPoint : null;
            if ((mode & 8) != 0 && ins != null) r.Add(VdFigureObj.Pt(ins));
            if (f is VdLineObj)
            {
                double[] a = VdFigureObj.Pt(((VdLineObj)f).StartPoint), b = VdFigureObj.Pt(((VdLineObj)f).EndPoint);
                if ((mode & 1) != 0) { r.Add(a); r.Add(b); }
                if ((mode & 2) != 0) r.Add(new[] { (a[0] + b[0]) / 2, (a[1] + b[1]) / 2, (a[2] + b[2]) / 2 });
            }
            if (f is VdPolylineObj)
            {
                double[,] v = (double[,])((VdPolylineObj)f).VertexList;
                for (int i = 0; i < v.GetLength(0); i++)
                {
                    if ((mode & 1) != 0) r.Add(new[] { v[i, 0], v[i, 1], v[i, 2] });
                    // The middle of a bulged segment is taken on its chord, not on the arc the
                    // segment draws, so it lies off the drawn curve.
                    if ((mode & 2) != 0 && i + 1 < v.GetLength(0)) r.Add(new[] { (v[i, 0] + v[i + 1, 0]) / 2, (v[i, 1] + v[i + 1, 1]) / 2, (v[i, 2] + v[i + 1, 2]) / 2 });
                }
            }
            if ((mode & 1) != 0 && f is VdArcObj)
            {
                VdArcObj a = (VdArcObj)f;
                double[] c = VdFigureObj.Pt(a.CenterPoint);
                foreach (double ang in new[] { a.StartAngle, a.EndAngle }) r.Add(new[] { c[0] + a.Radius * Math.Cos(ang), c[1] + a.Radius * Math.Sin(ang), c[2] });
            }
            // VdArcObj derives from VdCircleObj, so arcs also snap to their centre.
            if ((mode & 4) != 0 && f is VdCircleObj) r.Add(VdFigureObj.Pt(((VdCircleObj)f).CenterPoint));
            return r;
        }
    }
}

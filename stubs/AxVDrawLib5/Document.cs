// Stands in for the document and collection objects of the ActiveX drawing engine (the COM objects behind the VDrawI5 interfaces).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using VDrawI5;

namespace AxVDrawLib5
{
    public class VdLayerObj : vdLayer, vdPrimary, vdObject
    {
        readonly VdColorObj pen = new VdColorObj { ColorIndex = 7 };
        readonly VdXPropertiesObj xprops = new VdXPropertiesObj();
        public string LayerName { get; set; }
        public vdColor PenColor { get { return pen; } }
        public string Handle { get; set; }
        public string Type { get { return "VDLAYER"; } }
        public vdXProperties XProperties { get { return xprops; } }
        public object WrapperObject { get { return this; } }
    }

    public class VdLayersObj : vdLayers
    {
        readonly VdDocumentObj doc;
        internal readonly List<VdLayerObj> items = new List<VdLayerObj>();
        public VdLayersObj(VdDocumentObj doc) { this.doc = doc; }
        public IEnumerator GetEnumerator() { return new List<VdLayerObj>(items).GetEnumerator(); }
        public int Count { get { return items.Count; } }
        public vdLayer Add(string Name)
        {
            vdLayer l = FindName(Name);
            if (l != null) return l;
            VdLayerObj n = new VdLayerObj { LayerName = Name, Handle = doc.NextHandle() };
            items.Add(n);
            doc.Register(n.Handle, n);
            return n;
        }
        public vdLayer FindName(string Name)
        {
            return items.Find(l => string.Equals(l.LayerName, Name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class VdBlockObj : vdBlock
    {
        internal readonly List<VdFigureObj> items = new List<VdFigureObj>();
        public string Name { get; set; }
        public IEnumerator GetEnumerator() { return new List<VdFigureObj>(items).GetEnumerator(); }
    }

    public class VdBlocksObj : vdBlocks
    {
        internal readonly List<VdBlockObj> items = new List<VdBlockObj>();
        public IEnumerator GetEnumerator() { return new List<VdBlockObj>(items).GetEnumerator(); }
        public int Count { get { return items.Count; } }
        public vdBlock FindName(string Name) { return items.Find(b => string.Equals(b.Name, Name, StringComparison.OrdinalIgnoreCase)); }
    }

    public class VdFilterObj : vdFilterObject
    {
        public object Layers { get; set; }
        public object Types { get; set; }
        internal bool Match(VdFigureObj f)
        {
            string[] l = Layers as string[], t = Types as string[];
            if (l != null && !l.Any(x => string.Equals(x, f.LayerName, StringComparison.OrdinalIgnoreCase))) return false;
            if (t != null && !t.Any(x => string.Equals(x, f.Type, StringComparison.OrdinalIgnoreCase))) return false;
            return true;
        }
    }

    public class VdSelectionObj : vdSelection
    {
        readonly VdDocumentObj doc;
        internal string name;
        internal readonly List<VdFigureObj> items = new List<VdFigureObj>();
        VdConstHighLight highLight;
        public VdSelectionObj(VdDocumentObj doc, string name) { this.doc = doc; this.name = name; }
        public IEnumerator GetEnumerator() { items.RemoveAll(f => f.deleted); return new List<VdFigureObj>(items).GetEnumerator(); }
        public int Count { get { items.RemoveAll(f => f.deleted); return items.Count; } }
        public bool AddItem(vdFigure Object)
        {
            VdFigureObj f = Object as VdFigureObj;
            if (f == null || items.Contains(f)) return false;
            items.Add(f);
            return true;
        }
        public void RemoveAll() { items.Clear(); }
        public void Update() { }
        public VdConstHighLight HighLight
        {
            get { return highLight; }
            set { highLight = value; foreach (VdFigureObj f in items) f.HighLight = value; }
        }
        public void Select(object Mode, object FirstCorner = null, object OtherCorner = null)
        {
            string mode = (Mode as string ?? "").ToUpperInvariant();
            IEnumerable<VdFigureObj> all = doc.entities.Live;
            if (mode == "ALL")
            {
                foreach (VdFigureObj f in all) AddItem(f);
                return;
            }
            if (FirstCorner is double[] && OtherCorner is double[])
                SelectWindow((double[])FirstCorner, (double[])OtherCorner);
        }
        internal void SelectWindow(double[] a, double[] b)
        {
            double x1 = Math.Min(a[0], b[0]), x2 = Math.Max(a[0], b[0]), y1 = Math.Min(a[1], b[1]), y2 = Math.Max(a[1], b[1]);
            foreach (VdFigureObj f in doc.entities.Live)
            {
                double[] p = f.Points();
                bool inside = p.Length >= 3;
                for (int i = 0; i + 1 < p.Length; i += 3)
                    inside &= p[i] >= x1 && p[i] <= x2 && p[i + 1] >= y1 && p[i + 1] <= y2;
                if (inside) AddItem(f);
            }
        }
        public void Invalidate() { doc.Invalidate(); }
        public bool StartSelectAtWindow(object RefPoint, bool RemoveMode = false)
        {
            if (doc.owner == null) return false;
            object other = doc.owner.Utility.GetCorner(RefPoint);
            if (other == null) return false;
            SelectWindow(VdFigureObj.Pt(RefPoint), VdFigureObj.Pt(other));
            return true;
        }
        public void ShowGrips(bool nvalue) { foreach (VdFigureObj f in items) f.ShowGrips = nvalue; doc.Invalidate(); }
        public bool ApplyFilter(vdFilterObject filter)
        {
            VdFilterObj fo = filter as VdFilterObj;
            if (fo == null) return false;
            items.RemoveAll(f => !fo.Match(f));
            return true;
        }
    }

    public class VdSelectionsObj : vdSelections
    {
        readonly VdDocumentObj doc;
        readonly List<VdSelectionObj> items = new List<VdSelectionObj>();
        public VdSelectionsObj(VdDocumentObj doc) { this.doc = doc; }
        public IEnumerator GetEnumerator() { return new List<VdSelectionObj>(items).GetEnumerator(); }
        public int Count { get { return items.Count; } }
        public vdSelection Add(string Name)
        {
            vdSelection s = FindName(Name);
            if (s != null) { s.RemoveAll(); return s; }
            VdSelectionObj n = new VdSelectionObj(doc, Name);
            items.Add(n);
            return n;
        }
        public vdSelection FindName(string Name) { return items.Find(s => string.Equals(s.name, Name, StringComparison.OrdinalIgnoreCase)); }
        public bool RemoveItem(vdSelection Object) { return items.Remove(Object as VdSelectionObj); }
        public vdFilterObject CreateFilter(object Layers, object Types) { return new VdFilterObj { Layers = Layers, Types = Types }; }
        public vdSelection FilterSelect(string Name, vdFilterObject filter)
        {
            vdSelection s = Add(Name);
            s.Select("ALL");
            s.ApplyFilter(filter);
            return s;
        }
    }

    public class VdEntitiesObj : vdEntities
    {
        readonly VdDocumentObj doc;
        internal readonly List<VdFigureObj> items = new List<VdFigureObj>();
        int position = -1;
        public VdEntitiesObj(VdDocumentObj doc) { this.doc = doc; }
        internal IEnumerable<VdFigureObj> Live { get { return items.Where(f => !f.deleted).ToList(); } }
        public IEnumerator GetEnumerator() { return Live.GetEnumerator(); }
        public vdFigure Last
        {
            get
            {
                position = items.FindLastIndex(f => !f.deleted);
                return position < 0 ? null : items[position];
            }
        }
        public vdFigure Next
        {
            get
            {
                do position++; while (position < items.Count && items[position].deleted);
                return position < items.Count ? items[position] : null;
            }
        }
        public bool SetPosition(vdFigure entity)
        {
            position = items.IndexOf(entity as VdFigureObj);
            return position >= 0;
        }
        public bool AddItem(vdFigure Object)
        {
            VdFigureObj f = Object as VdFigureObj;
            if (f == null || items.Contains(f)) return false;
            f.doc = doc;
            if (f.Handle == null) { f.Handle = doc.NextHandle(); doc.Register(f.Handle, f); }
            doc.layers.Add(f.LayerName);
            items.Add(f);
            doc.SetModifiedFlag(true);
            doc.Invalidate();
            return true;
        }
        public void ChangeOrder(vdFigure Object, short ToBack)
        {
            VdFigureObj f = Object as VdFigureObj;
            if (f == null || !items.Remove(f)) return;
            if (ToBack != 0) items.Insert(0, f); else items.Add(f);
            doc.Invalidate();
        }
        public void EraseAll()
        {
            foreach (VdFigureObj f in items.ToList()) f.Erase();
            doc.Invalidate();
        }
        public vdInsert InsertBlock(object InsertionPoint, string Name, double Xscale, double Yscale, double Rotation)
        {
            VdBlockObj b = doc.GetOrLoadBlock(Name);
            if (b == null) return null;
            VdInsertObj ins = new VdInsertObj(doc) { block = b, Xscale = Xscale, Yscale = Yscale, Rotation = Rotation, LayerName = doc.ActiveLayer };
            ins.InsertionPoint = InsertionPoint;
            foreach (VdFigureObj f in b.items)
                if (f is VdAttribDefObj)
                    ins.attribs.Add(new KeyValuePair<string, string>(((VdAttribDefObj)f).Tag, ((VdAttribDefObj)f).TextString));
            AddItem(ins);
            return ins;
        }
    }

    public class VdLayoutObj : vdLayout
    {
        readonly VdColorObj bk = new VdColorObj { ColorIndex = 7 };
        public string Name { get; set; }
        public VdConstSpaceMode SpaceMode { get; set; }
        public vdColor BkColorEx { get { return bk; } }
        // world (0), user (1) and view (2) coordinates: this engine has no user coordinate system
        // and no 3D view, so all three are the same
        public void TransPoint(ref object point, int from, int to) { point = VdFigureObj.Pt(point); }
    }

    public class VdImagesObj : vdImages
    {
        internal readonly List<VdImageDefObj> items = new List<VdImageDefObj>();
        public vdImageDef this[int Index] { get { return items[Index]; } }
        public int Count { get { return items.Count; } }
    }

    public class VdPrintObj : vdPrint
    {
        readonly VdDocumentObj doc;
        // the print settings as the .NET engine keeps them, printing the .NET document's active layout
        readonly VectorDraw.Professional.vdObjects.vdPrint settings = new VectorDraw.Professional.vdObjects.vdPrint();
        public VdPrintObj(VdDocumentObj doc) { this.doc = doc; }
        public object WrapperObject { get { settings.SetLayout(doc.SyncWrapper().ActiveLayOut); return settings; } }
        // a picture of the page (A4 at 100 dpi, the drawing fitted inside 10 mm margins) in a window
        public void Preview()
        {
            using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(827, 1169))
            using (System.Windows.Forms.Form dlg = new System.Windows.Forms.Form())
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(page))
                {
                    g.Clear(System.Drawing.Color.White);
                    if (doc.owner != null) doc.owner.PaintDrawing(g, new System.Drawing.Rectangle(40, 40, 747, 1089));
                }
                dlg.Text = "Print preview";
                dlg.ClientSize = new System.Drawing.Size(420, 590);
                System.Windows.Forms.PictureBox pb = new System.Windows.Forms.PictureBox();
                pb.Name = "page";
                pb.Dock = System.Windows.Forms.DockStyle.Fill;
                pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
                pb.Image = page;
                dlg.Controls.Add(pb);
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// This stub shows no printer setup dialog and always returns 0, unlike the VectorDraw
        /// engine, which opens the printer setup dialog.
        /// </summary>
        public short PrinterSetup() { return 0; }
    }

    public partial class VdDocumentObj : vdDocument, vdDrawing
    {
        internal readonly AxVDraw owner;
        internal VdLayersObj layers;
        internal VdBlocksObj blocks;
        internal VdEntitiesObj entities;
        internal VdSelectionsObj selections;
        readonly VdLayoutObj model = new VdLayoutObj { Name = "Model" };
        VdImagesObj images;
        readonly VdPrintObj printer;
        Dictionary<string, object> handles;
        int nextHandle;
        bool modified;
        double gridX = 1, gridY = 1, snapX = 1, snapY = 1;

        public VdDocumentObj(AxVDraw owner)
        {
            this.owner = owner;
            printer = new VdPrintObj(this);
            wrapper.OnSaveUnknownFileName += SaveByPlugins;
            Clear();
        }

        void Clear()
        {
            handles = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            nextHandle = 1;
            layers = new VdLayersObj(this);
            blocks = new VdBlocksObj();
            entities = new VdEntitiesObj(this);
            selections = new VdSelectionsObj(this);
            images = new VdImagesObj();
            ClearWrapper();
            layers.Add("0");
            ActiveLayer = "0";
            FileName = "";
            modified = false;
            Limits = new double[] { 0, 0, 0, 420, 297, 0 };
            SnapBase = new double[3];
        }

        internal string NextHandle() { return (nextHandle++).ToString("X"); }
        internal void Register(string handle, object o) { handles[handle] = o; }
        internal void Invalidate() { if (owner != null) owner.Invalidate(); }

        // true when the erase may go on
        internal bool RaiseErase(VdFigureObj f)
        {
            short cancel = 0;
            if (owner != null) owner.OnEraseEntity(f, ref cancel);
            if (cancel != 0) return false;
            SetModifiedFlag(true);
            return true;
        }

        // the .NET engine document behind this one (its settings, layout and printing), brought up to this one
        public object WrapperObject { get { return SyncWrapper(); } }
        public string FileName { get; set; }
        public bool OrthoMode { get; set; }
        public bool GridMode { get; set; }
        public void SetGridSpace(double xvalue, double yvalue) { gridX = xvalue; gridY = yvalue; }
        public void GetGridSpace(ref double xvalue, ref double yvalue) { xvalue = gridX; yvalue = gridY; }
        string activeLayer;
        public string ActiveLayer { get { return activeLayer; } set { activeLayer = layers.Add(value).LayerName; } }
        public vdBlocks Blocks { get { return blocks; } }
        public vdEntities Entities { get { return entities; } }
        public vdLayers Layers { get { return layers; } }
        public vdPrint Printer { get { return printer; } }
        public vdSelections Selections { get { return selections; } }
        public bool SnapMode { get; set; }
        public void SetSnapSpace(double xvalue, double yvalue) { snapX = xvalue; snapY = yvalue; }
        public void GetSnapSpace(ref double xvalue, ref double yvalue) { xvalue = snapX; yvalue = snapY; }
        public object Limits { get; set; }
        public object Axis3DRotations { get; set; }
        public object SnapBase { get; set; }
        /// <summary>
        /// The setter ignores its value, so the active layout stays the model layout in this stub,
        /// unlike the VectorDraw engine, where setting it switches to the given layout.
        /// </summary>
        public vdLayout ActiveLayOut { get { return model; } set { } }
        public vdLayout Model { get { return model; } }
        public vdImages Images { get { return images; } }
        public bool IsModified() { return modified; }
        public void SetModifiedFlag(bool Value) { modified = Value; }

        public void GarbageCollector()
        {
            DropMirrors(entities.items.Where(f => f.deleted));
            entities.items.RemoveAll(f => f.deleted);
            foreach (string h in handles.Where(kv => kv.Value is VdFigureObj && ((VdFigureObj)kv.Value).deleted).Select(kv => kv.Key).ToList())
                handles.Remove(h);
        }

        // x1, y1, z1, x2, y2, z2 of all live entities; null for an empty drawing
        public object GetBoundExtends()
        {
            double[] e = null;
            foreach (VdFigureObj f in entities.Live)
            {
                double[] p = f.Points();
                for (int i = 0; i + 2 < p.Length; i += 3)
                {
                    if (e == null) e = new double[] { p[i], p[i + 1], p[i + 2], p[i], p[i + 1], p[i + 2] };
                    for (int k = 0; k < 3; k++) { e[k] = Math.Min(e[k], p[i + k]); e[k + 3] = Math.Max(e[k + 3], p[i + k]); }
                }
            }
            return e;
        }

        public vdFigure GetEntityFromPOINT(object point)
        {
            double[] p = VdFigureObj.Pt(point);
            double tol = owner == null ? 0.0 : owner.PickTolerance;
            VdFigureObj best = null;
            foreach (VdFigureObj f in entities.Live)
            {
                double[] q = f.Points();
                double x1 = double.MaxValue, y1 = double.MaxValue, x2 = double.MinValue, y2 = double.MinValue;
                for (int i = 0; i + 1 < q.Length; i += 3)
                {
                    x1 = Math.Min(x1, q[i]); y1 = Math.Min(y1, q[i + 1]); x2 = Math.Max(x2, q[i]); y2 = Math.Max(y2, q[i + 1]);
                }
                if (p[0] >= x1 - tol && p[0] <= x2 + tol && p[1] >= y1 - tol && p[1] <= y2 + tol)
                    best = f;
            }
            return best;
        }

        /// <summary>
        /// This stub never finds a grip: it always returns false, with a null entity and index -1,
        /// unlike the VectorDraw engine, which reports the entity and grip index found at the
        /// point.
        /// </summary>
        public bool GetGripFromPOINT(object point, out vdFigure entity, out short Index)
        {
            entity = null;
            Index = -1;
            return false;
        }

        public vdPrimary GetFromHandle(string Handle)
        {
            object o;
            if (Handle == null || !handles.TryGetValue(Handle, out o)) return null;
            VdFigureObj f = o as VdFigureObj;
            if (f != null && f.deleted) return null;
            return o as vdPrimary;
        }

        public vdObject GetWrapperObject(object vdfObj) { return vdfObj as vdObject; }

        // a new entity of the type, on the active layer, not yet in the drawing
        public vdFigure CreateFigure(string Type)
        {
            VdFigureObj f;
            switch ((Type ?? "").ToUpperInvariant())
            {
                case "VDPOINT": f = new VdPointObj(this); break;
                case "VDLINE": f = new VdLineObj(this); break;
                case "VDPOLYLINE": f = new VdPolylineObj(this); break;
                case "VDCIRCLE": f = new VdCircleObj(this); break;
                case "VDARC": f = new VdArcObj(this); break;
                case "VDTEXT": f = new VdTextObj(this); break;
                default: return null;
            }
            f.LayerName = ActiveLayer;
            return f;
        }

        public bool New()
        {
            Clear();
            if (owner != null) owner.ResetView();
            Invalidate();
            return true;
        }

        public bool Save()
        {
            if (string.IsNullOrEmpty(FileName)) return false;
            return SaveAs(FileName, VdConstFileVer.DefaultVersion);
        }

        public bool SaveAs(string FileName, VdConstFileVer CadVer = VdConstFileVer.DefaultVersion)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                using (System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
                {
                    dlg.FileName = this.FileName;
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                    FileName = dlg.FileName;
                }
            }
            try
            {
                if (!IsDrawingFile(FileName)) DrawingFile.Write(this, FileName);
                else if (!SyncWrapper().SaveAs(FileName)) return false;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
            this.FileName = FileName;
            modified = false;
            return true;
        }

        public bool Open(string FileName, int WindowHandleToPlaceCaption = 0, short FileChecking = 0)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
                {
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                    FileName = dlg.FileName;
                }
            }
            List<VdLayerObj> lays = new List<VdLayerObj>();
            List<VdFigureObj> figs = IsDrawingFile(FileName) ? ReadForeign(FileName, lays) : null;
            if (figs == null && !DrawingFile.Read(this, FileName, out figs, out lays)) return false;
            Clear();
            foreach (VdLayerObj l in lays)
                ((VdLayerObj)layers.Add(l.LayerName)).PenColor.CopyFrom(l.PenColor);
            foreach (VdFigureObj f in figs)
            {
                VdInsertObj i = f as VdInsertObj;
                if (i != null && blocks.FindName(i.BlockName) == null) blocks.items.Add(i.block);
                entities.AddItem(f);
            }
            this.FileName = FileName;
            modified = false;
            if (owner != null) owner.ResetView();
            Invalidate();
            if (owner != null) owner.OnAfterOpenDocument();
            return true;
        }

        // a block by name, or read from a file named by the path: a drawing file (this engine's own, or one the .NET
        // engine's plug-ins read) or an image; a file that cannot be read gives no block
        internal VdBlockObj GetOrLoadBlock(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool isFile = Path.HasExtension(name) || name.IndexOfAny(new char[] { '/', '\\' }) >= 0;
            string blockName = isFile ? Path.GetFileNameWithoutExtension(name) : name;
            VdBlockObj b = (VdBlockObj)blocks.FindName(blockName);
            if (b != null) return b;
            if (!isFile) return null;
            b = new VdBlockObj { Name = blockName };
            List<VdFigureObj> figs = ReadForeign(name);
            List<VdLayerObj> lays;
            if (figs == null && !DrawingFile.Read(this, name, out figs, out lays))
                return null;
            b.items.AddRange(figs);
            blocks.items.Add(b);
            return b;
        }
    }

    /// <summary>The engine's own drawing file: entities and layers as XML.</summary>
    internal static class DrawingFile
    {
        static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        static string D(double[] p) { return string.Join(" ", p.Select(v => v.ToString("R", ci))); }
        static double[] P(XElement e, string a)
        {
            string s = (string)e.Attribute(a);
            return s == null ? new double[3] : s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, ci)).ToArray();
        }
        static double N(XElement e, string a) { string s = (string)e.Attribute(a); return s == null ? 0.0 : double.Parse(s, ci); }

        public static void Write(VdDocumentObj doc, string path)
        {
            XElement root = new XElement("drawing");
            foreach (VdLayerObj l in doc.layers.items)
                root.Add(new XElement("layer", new XAttribute("name", l.LayerName), new XAttribute("rgb", l.PenColor.RGB)));
            foreach (VdFigureObj f in doc.entities.Live)
                root.Add(ToXml(f));
            root.Save(path);
        }

        static XElement ToXml(VdFigureObj f)
        {
            XElement e = new XElement("entity", new XAttribute("type", f.Type), new XAttribute("layer", f.LayerName));
            if (!f.PenColor.ByLayer) e.Add(new XAttribute("rgb", f.PenColor.RGB));
            if (f is VdPointObj) e.Add(new XAttribute("p", D((double[])((VdPointObj)f).InsertionPoint)));
            else if (f is VdLineObj) e.Add(new XAttribute("p1", D((double[])((VdLineObj)f).StartPoint)), new XAttribute("p2", D((double[])((VdLineObj)f).EndPoint)));
            else if (f is VdPolylineObj)
            {
                VdPolylineObj pl = (VdPolylineObj)f;
                double[,] v = (double[,])pl.VertexList;
                e.Add(new XAttribute("vertices", D(v.Cast<double>().ToArray())), new XAttribute("bulges", D((double[])pl.BulgeList)), new XAttribute("fill", (int)pl.FillMode));
            }
            else if (f is VdCircleObj)
            {
                VdCircleObj c = (VdCircleObj)f;
                e.Add(new XAttribute("c", D((double[])c.CenterPoint)), new XAttribute("r", c.Radius.ToString("R", ci)),
                      new XAttribute("sa", c.StartAngle.ToString("R", ci)), new XAttribute("ea", c.EndAngle.ToString("R", ci)));
            }
            else if (f is VdTextObj)
            {
                VdTextObj t = (VdTextObj)f;
                e.Add(new XAttribute("p", D((double[])t.InsertionPoint)), new XAttribute("h", t.Height.ToString("R", ci)),
                      new XAttribute("rot", t.Rotation.ToString("R", ci)), new XAttribute("text", t.TextString ?? ""));
                if (f is VdAttribDefObj) e.Add(new XAttribute("tag", ((VdAttribDefObj)f).Tag ?? ""));
            }
            else if (f is VdInsertObj)
            {
                VdInsertObj i = (VdInsertObj)f;
                XElement b = new XElement("block", new XAttribute("name", i.BlockName));
                if (i.block != null) foreach (VdFigureObj bf in i.block.items) b.Add(ToXml(bf));
                e.Add(new XAttribute("p", D((double[])i.InsertionPoint)), new XAttribute("xs", i.Xscale.ToString("R", ci)),
                      new XAttribute("ys", i.Yscale.ToString("R", ci)), new XAttribute("rot", i.Rotation.ToString("R", ci)), b);
                foreach (KeyValuePair<string, string> a in i.attribs)
                    e.Add(new XElement("attrib", new XAttribute("tag", a.Key), new XAttribute("value", a.Value ?? "")));
            }
            return e;
        }

        public static bool Read(VdDocumentObj doc, string path, out List<VdFigureObj> figs, out List<VdLayerObj> lays)
        {
            figs = new List<VdFigureObj>();
            lays = new List<VdLayerObj>();
            XElement root;
            try { root = XElement.Load(path); }
            catch (Exception ex) when (ex is IOException || ex is System.Xml.XmlException || ex is UnauthorizedAccessException) { return false; }
            if (root.Name != "drawing") return false;
            foreach (XElement l in root.Elements("layer"))
            {
                VdLayerObj lo = new VdLayerObj { LayerName = (string)l.Attribute("name") };
                lo.PenColor.RGB = (int?)l.Attribute("rgb") ?? 0;
                lays.Add(lo);
            }
            foreach (XElement e in root.Elements("entity"))
            {
                VdFigureObj f = FromXml(doc, e);
                if (f != null) figs.Add(f);
            }
            return true;
        }

        static VdFigureObj FromXml(VdDocumentObj doc, XElement e)
        {
            VdFigureObj f;
            switch ((string)e.Attribute("type"))
            {
                case "VDPOINT": f = new VdPointObj(doc) { InsertionPoint = P(e, "p") }; break;
                case "VDLINE": f = new VdLineObj(doc) { StartPoint = P(e, "p1"), EndPoint = P(e, "p2") }; break;
                case "VDPOLYLINE":
                    VdPolylineObj pl = new VdPolylineObj(doc) { VertexList = P(e, "vertices") };
                    pl.BulgeList = P(e, "bulges");
                    pl.FillMode = (VdConstFill)((int?)e.Attribute("fill") ?? 0);
                    f = pl;
                    break;
                case "VDCIRCLE":
                case "VDARC":
                    VdCircleObj c = (string)e.Attribute("type") == "VDARC" ? new VdArcObj(doc) : new VdCircleObj(doc);
                    c.CenterPoint = P(e, "c"); c.Radius = N(e, "r"); c.StartAngle = N(e, "sa"); c.EndAngle = N(e, "ea");
                    f = c;
                    break;
                case "VDTEXT":
                case "VDATTRIBDEF":
                    VdTextObj t = (string)e.Attribute("type") == "VDATTRIBDEF" ? new VdAttribDefObj(doc) { Tag = (string)e.Attribute("tag") } : new VdTextObj(doc);
                    t.InsertionPoint = P(e, "p"); t.Height = N(e, "h"); t.Rotation = N(e, "rot"); t.TextString = (string)e.Attribute("text");
                    f = t;
                    break;
                case "VDINSERT":
                    XElement b = e.Element("block");
                    string name = b == null ? "" : (string)b.Attribute("name");
                    VdBlockObj blk = (VdBlockObj)doc.blocks.FindName(name);
                    if (blk == null)
                    {
                        blk = new VdBlockObj { Name = name };
                        if (b != null) foreach (XElement be in b.Elements("entity")) { VdFigureObj bf = FromXml(doc, be); if (bf != null) blk.items.Add(bf); }
                        doc.blocks.items.Add(blk);
                    }
                    VdInsertObj ins = new VdInsertObj(doc) { block = blk, InsertionPoint = P(e, "p"), Xscale = N(e, "xs"), Yscale = N(e, "ys"), Rotation = N(e, "rot") };
                    foreach (XElement a in e.Elements("attrib"))
                        ins.attribs.Add(new KeyValuePair<string, string>((string)a.Attribute("tag"), (string)a.Attribute("value")));
                    f = ins;
                    break;
                default: return null;
            }
            f.LayerName = (string)e.Attribute("layer") ?? "0";
            if (e.Attribute("rgb") != null) f.PenColor.RGB = (int)e.Attribute("rgb");
            return f;
        }
    }
}

// Stands in for the CAD engine's document and object base (VectorDraw.Professional.vdObjects): the document with its tables, handles and file properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;

namespace VectorDraw.Professional.vdObjects
{
	using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

	/// <summary>A hexadecimal object handle.</summary>
	public partial class vdHandle
	{
		public ulong Value;
		public vdHandle() { }
		public vdHandle(ulong value) { Value = value; }
		public vdHandle(string hex)
		{
			ulong v;
			if (hex != null && ulong.TryParse(hex.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) Value = v;
		}
		public string ToStringValue() { return Value.ToString("X"); }
		public override string ToString() { return ToStringValue(); }
	}

	public partial class vdBaseObject { }

	/// <summary>A figure that stands for an object of another application.</summary>
	public interface IvdProxyFigure { }

	/// <summary>Finds objects of a type inside tables, entity lists and blocks.</summary>
	public static partial class ObjectWalker
	{
		public static VectorDraw.Generics.vdArray<vdBaseObject> FilterObjectsOfType(object root, Type type)
		{
			VectorDraw.Generics.vdArray<vdBaseObject> r = new VectorDraw.Generics.vdArray<vdBaseObject>();
			Walk(root, type, r);
			return r;
		}
		static void Walk(object o, Type type, VectorDraw.Generics.vdArray<vdBaseObject> r)
		{
			if (o == null) return;
			if (type.IsInstanceOfType(o)) r.Add((vdBaseObject)o);
			vdBlock b = o as vdBlock;
			if (b != null) Walk(b.Entities, type, r);
			else if (o is IEnumerable && !(o is string))
				foreach (object c in (IEnumerable)o) Walk(c, type, r);
		}
	}

	public partial class vdObject : vdBaseObject
	{
		vdHandle mHandle = new vdHandle();
		internal vdDocument mDocument;
		public vdHandle Handle { get { return mHandle; } set { mHandle = value ?? new vdHandle(); } }
		public vdDocument Document { get { return mDocument; } }
		public virtual void SetUnRegisterDocument(vdDocument doc) { mDocument = doc; }
		/// <summary>Takes the document's defaults and a fresh handle.</summary>
		public virtual void setDocumentDefaults()
		{
			if (mDocument != null && mHandle.Value == 0) mDocument.RegisterObjectHandle(this, new vdHandle(mDocument.CreateNewHandle()));
		}
	}

	public partial class vdXProperty
	{
		public enum TransformationType
		{
			NoTransformation = 0, Translate, Displacement = Translate, Rotate, Rotation = Rotate, Scale, ScaleFactor = Scale,
			Distance, Xdir, Elevation, Thickness,
		}
		public string Name { get; set; }
		public object PropValue { get; set; }
		public TransformationType TransformID { get; set; }
		public bool Deleted { get; set; }
	}

	/// <summary>A figure that carries hatch properties.</summary>
	public interface IvdHatchFigure
	{
		vdHatchProperties HatchProperties { get; set; }
	}

	public partial class vdFileProperties
	{
		public string Title { get; set; }
		public string Subject { get; set; }
		public string Author { get; set; }
		public StringArray CustomProperties { get; } = new StringArray();
		public int DoublePrecision { get; set; } = 8;
		public VectorDraw.Render.grTextStyle.VdConstCodePage DefaultDrawingCodePage { get; set; } = VectorDraw.Render.grTextStyle.VdConstCodePage.ANSI_1252;
		/// <summary>Version a foreign format is written in: "DXF12", "DXF14", "DXF2000", "DXF2004" and the like.</summary>
		public string ExternalFileVersion { get; set; } = "DXF2000";
		public void Reset() { Title = ""; Subject = ""; Author = ""; CustomProperties.Clear(); }
	}

	/// <summary>Progress reports of long operations (kept for the caller; nothing is shown).</summary>
	public partial class vdProgressMeter
	{
		public string Text;
		public double Percent;
		public void start(string text, long total) { Text = text; Percent = 0; }
		public void start(string text, double total) { Text = text; Percent = 0; }
		public void SetProgressBarPercent(double p) { Percent = p; }
		public void Progress() { }
		public void stop() { Text = null; }
	}

	public partial class vdUndoHistory
	{
		readonly Stack<bool> mStack = new Stack<bool>();
		public bool Enable = true;
		public void PushEnable(bool enable) { mStack.Push(Enable); Enable = enable; }
		public void PopEnable() { if (mStack.Count > 0) Enable = mStack.Pop(); }
	}

	public partial class vdGlobalRenderProperties
	{
		public bool ShowHatches { get; set; } = true;
	}

	public partial class vdDocument
	{
		public enum InsUnitsEnum { Undefined = 0, Inches, Feet, Miles, Millimeters, Centimeters, Meters, Kilometers }

		readonly Dictionary<ulong, vdObject> mHandles = new Dictionary<ulong, vdObject>();
		ulong mCurrentHandle;

		public vdDocument() { ClearAll(); EnsureDefaults(); }

		public vdFileProperties FileProperties { get; } = new vdFileProperties();
		public vdProgressMeter MeterProgress { get; } = new vdProgressMeter();
		public vdUndoHistory UndoHistory { get; } = new vdUndoHistory();
		public vdGlobalRenderProperties GlobalRenderProperties { get; } = new vdGlobalRenderProperties();
		public bool FreezeActions { get; set; }
		public string Version { get; set; } = "";

		public vdLayers Layers { get; private set; }
		public vdLineTypes LineTypes { get; private set; }
		public vdTextstyles TextStyles { get; private set; }
		public vdDimstyles DimStyles { get; private set; }
		public vdBlocks Blocks { get; private set; }
		public vdLayouts LayOuts { get; private set; }
		public vdImages Images { get; private set; }
		public vdGroups Groups { get; private set; }
		public vdLayout Model { get; private set; }
		public vdPalette Palette { get; } = new vdPalette();

		public vdLayer ActiveLayer { get; set; }
		public vdLineType ActiveLineType { get; set; }
		public vdTextstyle ActiveTextStyle { get; set; }
		public vdDimstyle ActiveDimStyle { get; set; }
		public vdColor ActivePenColor { get; set; } = new vdColor();
		vdLayout mActiveLayout;
		public vdLayout ActiveLayOut { get { return mActiveLayout ?? Model; } set { mActiveLayout = value; } }
		public vdRender ActiveRender { get; set; }

		public VdConstAngDir Angdir { get; set; }
		public double AngBase { get; set; }
		public AUnits aunits { get; } = new AUnits();
		public LUnits lunits { get; } = new LUnits();
		public bool OrthoMode { get; set; }
		public int PointStyleMode { get; set; }
		public double PointStyleSize { get; set; }
		public InsUnitsEnum InsUnits { get; set; }
		public double LineTypeScale { get; set; } = 1.0;
		public bool LineWeightDisplay { get; set; }
		public gPoint BasePoint { get; set; } = new gPoint();
		public Box Limits { get; set; } = new Box();
		public gPoint ViewCenter { get { return ActiveLayOut.ViewCenter; } set { ActiveLayOut.ViewCenter = value; } }
		public double ViewSize { get { return ActiveLayOut.ViewSize; } set { ActiveLayOut.ViewSize = value; } }
		public vdRender.Mode RenderMode { get { return ActiveLayOut.RenderMode; } set { ActiveLayOut.RenderMode = value; } }

		/// <summary>Empties the document: empty tables and an empty model.</summary>
		public void ClearAll()
		{
			mHandles.Clear();
			mCurrentHandle = 0;
			Layers = new vdLayers(this);
			LineTypes = new vdLineTypes(this);
			TextStyles = new vdTextstyles(this);
			DimStyles = new vdDimstyles(this);
			Blocks = new vdBlocks(this);
			LayOuts = new vdLayouts(this);
			Images = new vdImages(this);
			Groups = new vdGroups(this);
			Model = new vdLayout();
			Model.SetUnRegisterDocument(this);
			Model.setDocumentDefaults();
			Model.Name = "Model";
			mActiveLayout = null;
			ActiveLayer = null; ActiveLineType = null; ActiveTextStyle = null; ActiveDimStyle = null;
			Limits = new Box();
			BasePoint = new gPoint();
		}

		/// <summary>Makes sure layer 0, the ByLayer/ByBlock/Continuous line types and the standard styles exist and the active ones are set.</summary>
		public void EnsureDefaults()
		{
			vdLineType bl = LineTypes.ByLayer, bb = LineTypes.ByBlock, so = LineTypes.Solid;
			vdTextstyle ts = TextStyles.Standard;
			vdDimstyle ds = DimStyles.Standard;
			vdLayer l0 = Layers.FindName("0") ?? Layers.Add("0");
			if (ActiveLayer == null) ActiveLayer = l0;
			if (ActiveLineType == null) ActiveLineType = bl;
			if (ActiveTextStyle == null) ActiveTextStyle = ts;
			if (ActiveDimStyle == null) ActiveDimStyle = ds;
		}

		/// <summary>Drops deleted objects from the tables and entity lists.</summary>
		public void ClearEraseItems()
		{
			Model.Entities.RemoveAll(f => f.Deleted);
			foreach (vdLayout l in LayOuts) l.Entities.RemoveAll(f => f.Deleted);
			foreach (vdBlock b in Blocks) b.Entities.RemoveAll(f => f.Deleted);
			LayOuts.RemoveAll(l => l.Deleted);
		}

		/// <summary>Redraws the document's views (there are none to redraw here).</summary>
		public void Update() { }

		public ulong CreateNewHandle() { return ++mCurrentHandle; }
		public ulong GetNextValidHandle() { return mCurrentHandle + 1; }
		public void SetCurrentHandle(ulong h) { if (h > mCurrentHandle) mCurrentHandle = h; }

		/// <summary>Gives the object the handle and records it; the handle counter moves past it.</summary>
		public void RegisterObjectHandle(vdObject obj, vdHandle handle)
		{
			if (obj == null || handle == null) return;
			vdObject old;
			if (obj.Handle.Value != 0 && mHandles.TryGetValue(obj.Handle.Value, out old) && old == obj) mHandles.Remove(obj.Handle.Value);
			obj.Handle = new vdHandle(handle.Value);
			if (handle.Value != 0) mHandles[handle.Value] = obj;
			SetCurrentHandle(handle.Value);
		}

		/// <summary>The object with this handle when it is of the given type, else null.</summary>
		public vdObject FindFromHandle(vdHandle handle, Type type)
		{
			vdObject o;
			if (handle == null || !mHandles.TryGetValue(handle.Value, out o)) return null;
			return type == null || type.IsInstanceOfType(o) ? o : null;
		}

		/// <summary>Handles in ascending order, each mapped to its object.</summary>
		public SortedList GetSortedHandleTable()
		{
			SortedList s = new SortedList();
			foreach (KeyValuePair<ulong, vdObject> kv in mHandles) s.Add(kv.Key, kv.Value);
			return s;
		}

		public event EventHandler<GenericErrorEventArgs> OnGenericError;
		public void RaiseGenericError(string membername, string error)
		{
			if (OnGenericError != null) OnGenericError(this, new GenericErrorEventArgs(membername, error));
		}

		/// <summary>Font files named by the text styles that are not TrueType fonts.</summary>
		public StringArray GetSHXFonts()
		{
			StringArray a = new StringArray();
			foreach (vdTextstyle t in TextStyles)
				if (!string.IsNullOrEmpty(t.FontFile) && !t.FontFile.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase) && !a.Contains(t.FontFile, true)) a.Add(t.FontFile);
			return a;
		}
		/// <summary>TrueType font names known on this machine (none are installed for the engine here).</summary>
		public StringArray GetTTFFonts() { return new StringArray(); }
		/// <summary>
		/// This stub always returns an empty map, so GetTTFFontName below gives null for every file
		/// name. The engine builds this map from the TrueType fonts installed on the machine.
		/// </summary>
		public static Dictionary<string, string> GetTTFFileNames() { return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase); }
		public static string GetTTFFontName(string fileName, Dictionary<string, string> names)
		{
			string r;
			return names != null && fileName != null && names.TryGetValue(fileName, out r) ? r : null;
		}
	}

	public partial class GenericErrorEventArgs : EventArgs
	{
		public string MemberName;
		public string Error;
		public GenericErrorEventArgs(string membername, string error) { MemberName = membername; Error = error; }
	}
}

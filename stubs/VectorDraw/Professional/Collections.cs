// Stands in for the CAD engine's collections (VectorDraw.Professional.vdCollections): the document's tables, entity lists and typed arrays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using VectorDraw.Generics;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;

namespace VectorDraw.Professional.vdCollections
{
	public partial class StringArray : vdArray<string>
	{
		public void RemoveAll() { Clear(); }
		public bool Contains(string s, bool ignoreCase)
		{
			foreach (string x in this)
				if (string.Compare(x, s, ignoreCase, CultureInfo.InvariantCulture) == 0) return true;
			return false;
		}
	}

	public partial class DoubleArray : vdArray<double> { }

	// Int32Array lives in VectorDraw.Geometry (Geometry/Int32Array.cs), where the control's grip events name it.

	public partial class ByteArray : vdArray<byte>
	{
		/// <summary>Appends the bytes a hexadecimal string spells.</summary>
		public void AddHexString(string hex)
		{
			if (hex == null) return;
			for (int i = 0; i + 1 < hex.Length; i += 2) Add(byte.Parse(hex.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
		}
		public string ToHexString() { return ToHexString(0, Count); }
		/// <summary>Upper-case hexadecimal text of count bytes from start (fewer at the end).</summary>
		public string ToHexString(int start, int count)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = start; i < Count && i < start + count; i++) sb.Append(this[i].ToString("X2"));
			return sb.ToString();
		}
	}

	public partial class vdXProperties : vdArray<vdXProperty>
	{
		public vdXProperty FindName(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			return Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
		}
		/// <summary>A new property of that name at the end.</summary>
		public vdXProperty Add(string name)
		{
			vdXProperty p = new vdXProperty();
			p.Name = name;
			Add(p);
			return p;
		}
	}

	public partial class LineTypeSegments : vdArray<LineTypeSegment>
	{
		public double Length { get; private set; }
		/// <summary>Sums the absolute dash lengths.</summary>
		public void UpdateLength()
		{
			double l = 0;
			foreach (LineTypeSegment s in this) l += Math.Abs(s.DashLen);
			Length = l;
		}
	}

	public partial class vdEntities : vdArray<vdFigure>
	{
		public vdEntities() { }
		public vdEntities(vdPrimary owner) { Owner = owner; }
		public vdPrimary Owner { get; set; }
		public vdFigure[] GetNotDeletedItems() { return FindAll(f => !f.Deleted).ToArray(); }
		/// <summary>Extents of the figures; a box at the origin when there are none.</summary>
		public Box GetBoundingBox(bool useLineWidth, bool ignoreInvisible)
		{
			Box b = new Box();
			foreach (vdFigure f in this)
				if (!f.Deleted && !(ignoreInvisible && f.visibility == vdFigure.VisibilityEnum.Invisible)) b.AddBox(f.BoundingBox);
			return b.IsEmpty ? new Box(new gPoint(), new gPoint()) : b;
		}
		/// <summary>Exchanges the places of two figures.</summary>
		public void swap(vdFigure a, vdFigure b)
		{
			int i = IndexOf(a), j = IndexOf(b);
			if (i < 0 || j < 0) return;
			this[i] = b; this[j] = a;
		}
		public void MakeIndexDictionary() { }
		public void ClearIndexDictionary() { }
	}

	public partial class vdCurves : vdArray<vdCurve> { }

	public partial class vdAttribs : vdArray<vdAttrib> { }

	/// <summary>A named table of the document: names compare without case, "" and unknown names find nothing.</summary>
	public partial class vdTable<T> : vdArray<T> where T : vdPrimary, new()
	{
		protected readonly vdDocument mDoc;
		public vdTable(vdDocument doc) { mDoc = doc; }
		protected virtual string NameOf(T item) { return null; }
		protected virtual void SetName(T item, string name) { }
		public T FindName(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			foreach (T t in this)
				if (!t.Deleted && string.Equals(NameOf(t), name, StringComparison.OrdinalIgnoreCase)) return t;
			return null;
		}
		/// <summary>Adds the item; an item of the same name that the table holds gives it its place.</summary>
		public new void AddItem(T item)
		{
			T old = FindName(NameOf(item));
			if (old != null && old != item) this[IndexOf(old)] = item;
			else if (old == null) Add(item);
		}
		/// <summary>The item of that name; a new one with the document's defaults when absent.</summary>
		public T Add(string name)
		{
			T t = FindName(name);
			if (t != null) return t;
			t = new T();
			t.SetUnRegisterDocument(mDoc);
			t.setDocumentDefaults();
			SetName(t, name);
			Add(t);
			return t;
		}
		/// <summary>A name made of the prefix and a number that no item has.</summary>
		public string getUniqueTableName(string prefix)
		{
			for (int i = 0; ; i++)
				if (FindName(prefix + i) == null) return prefix + i;
		}
		/// <summary>Sets the named item into the object's property now, or null when no item has the name.</summary>
		public void AddResolveProperty(object obj, string property, string name)
		{
			System.Reflection.PropertyInfo pi = obj.GetType().GetProperty(property);
			if (pi != null) pi.SetValue(obj, FindName(name), null);
		}
	}

	public partial class vdLayers : vdTable<vdLayer>
	{
		public vdLayers(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdLayer item) { return item.Name; }
		protected override void SetName(vdLayer item, string name) { item.Name = name; item.InitializeProperties(); }
	}

	public partial class vdLineTypes : vdTable<vdLineType>
	{
		public vdLineTypes(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdLineType item) { return item.Name; }
		protected override void SetName(vdLineType item, string name) { item.Name = name; }
		public vdLineType ByLayer { get { return Add("ByLayer"); } }
		public vdLineType ByBlock { get { return Add("ByBlock"); } }
		public vdLineType Solid { get { return Add("Continuous"); } }
	}

	public partial class vdTextstyles : vdTable<vdTextstyle>
	{
		public vdTextstyles(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdTextstyle item) { return item.Name; }
		protected override void SetName(vdTextstyle item, string name) { item.Name = name; }
		public vdTextstyle Standard { get { return Add("Standard"); } }
	}

	public partial class vdDimstyles : vdTable<vdDimstyle>
	{
		public vdDimstyles(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdDimstyle item) { return item.Name; }
		protected override void SetName(vdDimstyle item, string name) { item.Name = name; item.TextStyle = mDoc.TextStyles.Standard; }
		public vdDimstyle Standard { get { return Add("Standard"); } }
	}

	public partial class vdBlocks : vdTable<vdBlock>
	{
		public vdBlocks(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdBlock item) { return item.Name; }
		protected override void SetName(vdBlock item, string name) { item.Name = name; }
		/// <summary>The default dimension arrow: a closed filled triangle of unit length.</summary>
		public vdBlock VDDIM_DEFAULT
		{
			get
			{
				vdBlock b = FindName("VDDIM_DEFAULT");
				if (b != null) return b;
				b = Add("VDDIM_DEFAULT");
				vdPolyline p = new vdPolyline();
				p.SetUnRegisterDocument(mDoc);
				p.setDocumentDefaults();
				p.VertexList.Add(new Vertex(0, 0, 0));
				p.VertexList.Add(new Vertex(-1, 1.0 / 6, 0));
				p.VertexList.Add(new Vertex(-1, -1.0 / 6, 0));
				p.Flag = Constants.VdConstPlineFlag.PlFlagCLOSE;
				b.Entities.AddItem(p);
				return b;
			}
		}
	}

	public partial class vdLayouts : vdTable<vdLayout>
	{
		public vdLayouts(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdLayout item) { return item.Name; }
		protected override void SetName(vdLayout item, string name) { item.Name = name; item.SpaceMode = Constants.VdConstSpaceMode.vdPaperSpace; }
		/// <summary>Moves the layout to the front or the back of the list.</summary>
		public void ChangeOrder(vdLayout l, bool toFront)
		{
			if (!Remove(l)) return;
			if (toFront) Insert(0, l); else Add(l);
		}
		public vdLayout[] GetNotDeletedItems() { return FindAll(l => !l.Deleted).ToArray(); }
	}

	public partial class vdImages : vdTable<vdImageDef>
	{
		public vdImages(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdImageDef item) { return item.Name; }
		protected override void SetName(vdImageDef item, string name) { item.Name = name; item.FileName = name; }
	}

	public partial class vdGroups : vdTable<vdGroup>
	{
		public vdGroups(vdDocument doc) : base(doc) { }
		protected override string NameOf(vdGroup item) { return item.Name; }
		protected override void SetName(vdGroup item, string name) { item.Name = name; }
	}
}

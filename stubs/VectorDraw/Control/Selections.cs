// Stands in for the CAD engine's named selection sets (VectorDraw.Professional.vdCollections.vdSelections/vdSelection) with their change events,
// the action base (VectorDraw.Actions.BaseAction), object snap modes (VectorDraw.Geometry.OsnapMode), figure filter jobs (VdConstFilterFig) and progress reports.
using System;
using VectorDraw.Generics;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.vdCollections
{
	public delegate void AddItemEventHandler(object sender, object item, ref bool cancel);
	public delegate void RemoveItemEventHandler(object sender, object item);
	public delegate void RemoveAllItemsEventHandler(object sender);

	/// <summary>A named set of selected figures.</summary>
	public partial class vdSelection : vdArray<vdFigure>
	{
		public vdSelection() { }
		public vdSelection(string name) { Name = name; }
		public string Name { get; set; } = "";
	}

	/// <summary>The document's selection sets; adding can be cancelled by a subscriber.</summary>
	public partial class vdSelections : vdArray<vdSelection>
	{
		public event AddItemEventHandler OnAddItem;
		public event RemoveItemEventHandler OnRemoveItem;
		public event RemoveAllItemsEventHandler OnRemoveAllItems;

		public new bool AddItem(vdSelection item)
		{
			bool cancel = false;
			if (OnAddItem != null) OnAddItem(this, item, ref cancel);
			if (cancel) return false;
			Add(item);
			return true;
		}
		public new bool RemoveItem(vdSelection item)
		{
			if (!Remove(item)) return false;
			if (OnRemoveItem != null) OnRemoveItem(this, item);
			return true;
		}
		public void RemoveAll()
		{
			Clear();
			if (OnRemoveAllItems != null) OnRemoveAllItems(this);
		}
		public vdSelection FindName(string name) { return Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
	}
}

namespace VectorDraw.Professional.vdObjects
{
	public partial class vdDocument
	{
		VectorDraw.Professional.vdCollections.vdSelections mSelections;
		public VectorDraw.Professional.vdCollections.vdSelections Selections { get { return mSelections ?? (mSelections = new VectorDraw.Professional.vdCollections.vdSelections { Document = this }); } }
	}
}

namespace VectorDraw.Actions
{
	/// <summary>A user action (command) running on a layout.</summary>
	public partial class BaseAction
	{
	}
}

namespace VectorDraw.Geometry
{
	[Flags]
	public enum OsnapMode
	{
		NONE = 0, END = 1, MID = 2, CEN = 4, NODE = 8, QUA = 16, INTERS = 32, INS = 64, PER = 128, TANG = 256, NEA = 512, APPARENTINT = 1024, EXTENSION = 2048, PARALLEL = 4096,
	}
}

namespace VectorDraw.Professional.Constants
{
	/// <summary>What a figure filter is asked about.</summary>
	public enum VdConstFilterFig
	{
		Draw = 0,
		Select = 1,
	}
}

namespace VectorDraw.Professional.Utilities
{
	public delegate void ProgressEventHandler(object sender, long percent, string jobDescription);
}

// Stands in for the CAD engine's document component (VectorDraw.Professional.Components.vdDocumentComponent) and its drop target (VectorDraw.Professional.DragDrop.DropTarget).
using System.ComponentModel;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace VectorDraw.Professional.Components
{
	/// <summary>A designer component that owns a document.</summary>
	public partial class vdDocumentComponent : Component
	{
		public vdDocumentComponent(IContainer container)
		{
			if (container != null) container.Add(this);
		}
		public vdDocument Document { get; } = new vdDocument();
	}
}

namespace VectorDraw.Professional.DragDrop
{
	public static partial class DropTarget
	{
		/// <summary>The effect a drop onto the layout gets: copy when the source allows it, otherwise none.</summary>
		public static DragDropEffects GetDefualtEffect(DragEventArgs e, vdLayout layout)
		{
			return (e.AllowedEffect & DragDropEffects.Copy) != 0 ? DragDropEffects.Copy : DragDropEffects.None;
		}
	}
}

// Stands in for the CAD engine's selection set drawing and filling (VectorDraw.Professional.vdCollections.vdSelection).
using System.Drawing;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdCollections
{
	public partial class vdSelection
	{
		public enum AddItemCheck { None = 0, OnlyIfIsVisibleForPrint = 1 }

		public vdDocument Document { get; private set; }
		public void SetUnRegisterDocument(vdDocument document) { Document = document; }

		/// <summary>Adds the figures that pass the check (for print: visible, not deleted, on a layer that is not frozen).</summary>
		public void AddRange(vdEntities entities, AddItemCheck check)
		{
			foreach (vdFigure f in entities)
			{
				if (check == AddItemCheck.OnlyIfIsVisibleForPrint &&
					(f.Deleted || f.visibility != vdFigure.VisibilityEnum.Visible || (f.Layer != null && f.Layer.Frozen)))
					continue;
				Add(f);
			}
		}
		public void RemoveAll() { Clear(); }
		public Box GetBoundingBox()
		{
			Box b = new Box();
			foreach (vdFigure f in this) b.AddBox(vdDocument.ExtentsOf(f));
			return b;
		}
		/// <summary>Draws the figures onto the graphics: a size-pixel picture of the box (in the render's view coordinates) on the background colour.</summary>
		public void RenderToGraphics(Graphics graphics, object clip, Color background, vdRender render, Size size, Box box)
		{
			vdGdiRender r = new vdGdiRender(graphics);
			r.SetView(box, size.Width, size.Height);
			r.Clear(background, false);
			FigureDrawer drawer = new FigureDrawer();
			foreach (vdFigure f in this) drawer.Draw(r, f);
		}
	}
}

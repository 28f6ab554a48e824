// Stands in for the CAD engine's layout input handling (VectorDraw.Professional.vdPrimaries.vdLayout's mouse, keyboard, paint and resize entry points)
// and the action that receives the input (VectorDraw.Professional.Actions.ActionManager): zoom with the wheel, pan with the middle button or the arrow keys, the cursor's drawing point.
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Actions;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
	public partial class vdGlobalRenderProperties
	{
		/// <summary>Whether the engine draws its own cross-hair cursor.</summary>
		public bool ShowCursor { get; set; } = true;
	}
}

namespace VectorDraw.Professional.vdFigures
{
	public partial class vdViewport
	{
		/// <summary>The layout whose figures hold this viewport, or null.</summary>
		public VectorDraw.Professional.vdPrimaries.vdLayout OwnerLayout()
		{
			if (Document == null) return null;
			foreach (VectorDraw.Professional.vdPrimaries.vdLayout l in Document.LayOuts)
				if (l.Entities.Contains(this)) return l;
			return Document.Model.Entities.Contains(this) ? Document.Model : null;
		}
	}
}

namespace VectorDraw.Professional.Actions
{
	/// <summary>The base action of a layout: turns the control's input into view changes.</summary>
	public partial class ActionManager : VectorDraw.Actions.BaseAction
	{
		Point mPanStart;
		bool mPanning;

		public ActionManager(VectorDraw.Professional.vdPrimaries.vdLayout layout, vdViewport viewport)
		{
			Layout = layout;
			Viewport = viewport;
		}
		public VectorDraw.Professional.vdPrimaries.vdLayout Layout { get; private set; }
		public vdViewport Viewport { get; private set; }
		public bool Visible { get; private set; } = true;
		public void Show() { Visible = true; }
		public void Hide() { Visible = false; }

		/// <summary>The drawing point under the pixel, for a control of the given size.</summary>
		public gPoint PixelToWorld(Size client, Point pixel)
		{
			double unit = Layout.ViewSize / Math.Max(1, client.Height);
			return new gPoint(Layout.ViewCenter.x + (pixel.X - client.Width / 2.0) * unit, Layout.ViewCenter.y - (pixel.Y - client.Height / 2.0) * unit);
		}
		public void MouseDown(Control c, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle) { mPanning = true; mPanStart = e.Location; }
		}
		public void MouseUp(Control c, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Middle) mPanning = false;
		}
		public void MouseMove(Control c, MouseEventArgs e)
		{
			Layout.CursorPos = PixelToWorld(c.ClientSize, e.Location);
			if (!mPanning) return;
			Pan(c, e.X - mPanStart.X, e.Y - mPanStart.Y);
			mPanStart = e.Location;
		}
		/// <summary>Zooms by 1.25 per wheel notch, keeping the point under the cursor in place.</summary>
		public void MouseWheel(Control c, MouseEventArgs e)
		{
			gPoint at = PixelToWorld(c.ClientSize, e.Location);
			double f = Math.Pow(1.25, -e.Delta / 120.0);
			Layout.ViewSize *= f;
			Layout.ViewCenter = at + (Layout.ViewCenter - at) * f;
			c.Invalidate();
		}
		/// <summary>Arrow keys pan a tenth of the view.</summary>
		public void KeyDown(Control c, KeyEventArgs e)
		{
			int step = Math.Max(1, c.ClientSize.Height / 10);
			switch (e.KeyCode)
			{
				case Keys.Left: Pan(c, step, 0); break;
				case Keys.Right: Pan(c, -step, 0); break;
				case Keys.Up: Pan(c, 0, step); break;
				case Keys.Down: Pan(c, 0, -step); break;
			}
		}
		/// <summary>Moves the drawing with the pointer by dx, dy pixels.</summary>
		void Pan(Control c, int dx, int dy)
		{
			double unit = Layout.ViewSize / Math.Max(1, c.ClientSize.Height);
			Layout.ViewCenter = new gPoint(Layout.ViewCenter.x - dx * unit, Layout.ViewCenter.y + dy * unit, Layout.ViewCenter.z);
			c.Invalidate();
		}
	}
}

namespace VectorDraw.Professional.vdPrimaries
{
	public partial class vdLayout
	{
		ActionManager mActions;

		/// <summary>The drawing point last under the mouse.</summary>
		public gPoint CursorPos { get; set; } = new gPoint();
		/// <summary>The action that takes this layout's input, asked of the document's subscribers the first time; null when none supplies one.</summary>
		public ActionManager OverAllActiveActions
		{
			get
			{
				if (mActions == null && Document != null) mActions = Document.RaiseInitBaseAction(this) as ActionManager;
				return mActions;
			}
		}
		public ActionManager ActiveAction { get { return OverAllActiveActions; } }

		/// <summary>Draws the layout's figures on the control's graphics, the view (ViewCenter, ViewSize high) filling the control.</summary>
		public void Paint(object sender, PaintEventArgs e)
		{
			Control c = (Control)sender;
			Size s = c.ClientSize;
			if (s.Width <= 0 || s.Height <= 0) return;
			double h = ViewSize, w = ViewSize * s.Width / s.Height;
			vdGdiRender r = new vdGdiRender(e.Graphics);
			r.SetView(new Box(new gPoint(ViewCenter.x - w / 2, ViewCenter.y - h / 2), new gPoint(ViewCenter.x + w / 2, ViewCenter.y + h / 2)), s.Width, s.Height);
			r.Clear(c.BackColor, false);
			if (Document != null) Document.ActiveRender = r;
			new FigureDrawer().DrawShown(r, Entities);
		}
		public void RefreshGraphicsControl(object control) { Control c = control as Control; if (c != null) c.Refresh(); }
		public void Invalidated(object sender, Rectangle rect) { }
		public void Resize(object sender) { Control c = sender as Control; if (c != null) c.Invalidate(); }
		public void OnIdle(object sender) { }
		public void HandleDestroyed(object sender, EventArgs e) { mActions = null; }
		public void GotFocus(object sender, EventArgs e) { }
		public void LostFocus(object sender, EventArgs e) { }
		public void KeyDown(object sender, KeyEventArgs e) { if (OverAllActiveActions != null) mActions.KeyDown((Control)sender, e); }
		public void KeyPress(object sender, KeyPressEventArgs e) { }
		public void KeyUp(object sender, KeyEventArgs e) { }
		public void MouseClick(object sender, MouseEventArgs e) { }
		public void MouseDoubleClick(object sender, MouseEventArgs e) { }
		public void MouseDown(object sender, MouseEventArgs e) { if (OverAllActiveActions != null) mActions.MouseDown((Control)sender, e); }
		public void MouseUp(object sender, MouseEventArgs e) { if (OverAllActiveActions != null) mActions.MouseUp((Control)sender, e); }
		public void MouseMove(object sender, MouseEventArgs e) { if (OverAllActiveActions != null) mActions.MouseMove((Control)sender, e); }
		public void MouseWheel(object sender, MouseEventArgs e) { if (OverAllActiveActions != null) mActions.MouseWheel((Control)sender, e); }
		public void MouseEnter(object sender, EventArgs e) { }
		public void MouseLeave(object sender, EventArgs e) { }
		public void MouseHover(object sender, EventArgs e) { }
		public void DragDrop(object sender, DragEventArgs e) { }
		public void DragEnter(object sender, DragEventArgs e) { }
		public void DragLeave(object sender, EventArgs e) { }
		public void DragOver(object sender, DragEventArgs e) { }
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace GARNOTRO.Base.Drawing.UI.Toolbar
{
    /// <summary>
    /// Keeps the toolbars of a form in a docking area along the form's top edge (other sites dock
    /// the control straight to that side of the form) and shows or hides them by name.
    /// </summary>
    public class ToolBarManager
    {
        private Form mainForm;
        private Panel top;
        private List<ToolBarDockHolder> holders = new List<ToolBarDockHolder>();

        public ToolBarManager(ScrollableControl dockTarget, Form mainForm)
        {
            this.mainForm = mainForm;
            top = new Panel();
            top.Name = "toolBarManagerTop";
            top.Dock = DockStyle.Top;
            top.Height = 0;
            dockTarget.Controls.Add(top);
        }

        /// <summary>The docking area along the top edge.</summary>
        public Control Top
        {
            get { return top; }
        }

        public ToolBarDockHolder AddControl(Control control, DockStyle site)
        {
            ToolBarDockHolder holder = GetHolder(control);
            if (holder == null)
            {
                holder = new ToolBarDockHolder(this, control);
                holders.Add(holder);
            }
            if (site == DockStyle.Top)
            {
                control.Dock = DockStyle.Top;
                top.Controls.Add(control);
                // the newest toolbar goes under the ones added before it
                control.BringToFront();
            }
            else
            {
                control.Dock = site;
            }
            UpdateTopHeight();
            return holder;
        }

        public void ShowControl(Control control, bool visible)
        {
            ToolBarDockHolder holder = GetHolder(control);
            if (holder != null)
                holder.visible = visible;
            control.Visible = visible;
            UpdateTopHeight();
        }

        public ToolBarDockHolder GetHolder(Control control)
        {
            foreach (ToolBarDockHolder holder in holders)
                if (holder.Control == control)
                    return holder;
            return null;
        }

        public ToolBarDockHolder GetHolder(string title)
        {
            foreach (ToolBarDockHolder holder in holders)
                if (holder.ToolbarTitle == title)
                    return holder;
            return null;
        }

        public Control[] GetControls()
        {
            Control[] controls = new Control[holders.Count];
            for (int i = 0; i < holders.Count; i++)
                controls[i] = holders[i].Control;
            return controls;
        }

        internal void UpdateTopHeight()
        {
            int height = 0;
            foreach (ToolBarDockHolder holder in holders)
                if (holder.visible && holder.Control.Parent == top)
                    height += holder.Control.Height;
            top.Height = height;
        }
    }

    /// <summary>
    /// One toolbar (or other control) kept by a ToolBarManager.
    /// </summary>
    public class ToolBarDockHolder
    {
        private ToolBarManager manager;
        private Control control;
        private string title;
        internal bool visible = true;

        internal ToolBarDockHolder(ToolBarManager manager, Control control)
        {
            this.manager = manager;
            this.control = control;
            AllowedBorders = AllowedBorders.All;
        }

        public Control Control
        {
            get { return control; }
        }

        public AllowedBorders AllowedBorders { get; set; }

        /// <summary>The title; the control's text until one is given.</summary>
        public string ToolbarTitle
        {
            get { return title ?? control.Text; }
            set { title = value; }
        }

        /// <summary>Whether the toolbar is shown (kept here, as a control reads as hidden while its form is).</summary>
        public bool Visible
        {
            get { return visible; }
            set { manager.ShowControl(control, value); }
        }
    }
}

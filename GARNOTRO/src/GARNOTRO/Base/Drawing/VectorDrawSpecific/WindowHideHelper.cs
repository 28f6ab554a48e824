/*
 * Moves a window out of sight while the user picks points in the drawing, and lets its owner
 * window take clicks meanwhile; Dispose puts both back as they were. A modal dialog stays modal:
 * hiding it would end its modal loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public class WindowHideHelper : IDisposable
    {
        private Form form;
        private Point location;
        private Form owner;
        private bool ownerEnabled;

        public WindowHideHelper(Form form)
        {
            this.form = form;
            if (form == null)
                return;
            this.location = form.Location;
            this.owner = form.Owner;
            if (owner != null)
            {
                ownerEnabled = owner.Enabled;
                owner.Enabled = true;
            }
            form.Location = new Point(-32000, -32000);
        }

        public void Dispose()
        {
            if (form == null)
                return;
            form.Location = location;
            if (owner != null)
                owner.Enabled = ownerEnabled;
            form = null;
        }
    }
}

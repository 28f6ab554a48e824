/*
 * The CAD window of the .NET engine backend: a form with a text window where the drawing
 * interface writes its messages, newest line shown last.
 */
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing
{
    public class VDNetCad : Form
    {
        private ListBox textWindowList;

        public VDNetCad()
        {
            this.textWindowList = new ListBox();
            this.textWindowList.Dock = DockStyle.Bottom;
            this.textWindowList.Height = 80;
            this.textWindowList.Name = "textWindowList";
            this.Controls.Add(this.textWindowList);
            this.Text = "VDNetCad";
        }

        public ListBox TextWindow
        {
            get { return textWindowList; }
        }

        internal void TextWindowWrite(string format, params object[] arg)
        {
            TextWindowWrite(string.Format(format, arg));
        }

        internal void TextWindowWrite(string text)
        {
            if (text.Trim().Length == 0) return;

            textWindowList.Items.Add(text);
            textWindowList.TopIndex = textWindowList.Items.Count - 1;
        }
    }
}

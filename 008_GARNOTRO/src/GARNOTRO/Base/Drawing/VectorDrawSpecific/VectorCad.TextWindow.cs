/*
 * The text window of the CAD editor form, the part of VectorCad that the drawing interface
 * writes to while VectorCad.cs (the editor with its menus and toolbars) is out of the build.
 * Leave this file out once VectorCad.cs is built.
 */
namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    using System.Windows.Forms;

public partial class VectorCad : System.Windows.Forms.Form
{
    private ListBox textWindowList;

    public VectorCad()
    {
        textWindowList = new ListBox();
        textWindowList.Dock = DockStyle.Bottom;
        textWindowList.Name = "textWindowList";
        Controls.Add(textWindowList);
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

// Stands in for the parts of the .NET drawing engine that 008's CAD editor window (VectorCad) uses: the identity
// matrix, the document's object snap state, file name helper, PDF print preview (asks for the file and writes it) and
// the text style, point style and object snap dialogs (each a property window over the document's settings; the text
// style one over its active text style).
using System.Windows.Forms;

namespace VectorDraw.Geometry
{
    public partial class Matrix
    {
        public static Matrix Identity { get { return new Matrix(); } }
    }
}

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdDocument
    {
        public bool OsnapModePreserve { get; set; }
        public VectorDraw.Geometry.OsnapMode osnapMode { get; set; }
    }

    public partial class vdPrint
    {
        object layout;
        public void SetLayout(object layout) { this.layout = layout; }

        /// <summary>Asks where to write the PDF of the layout's extents (the printer name is the default file) and writes it.</summary>
        public bool DialogPreview()
        {
            using (SaveFileDialog dlg = new SaveFileDialog { FileName = PrinterName, Filter = "PDF (*.pdf)|*.pdf" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                PrinterName = dlg.FileName;
                PrintExtents();
                PrintOut();
                return true;
            }
        }
    }
}

namespace VectorDraw.Professional.Utilities
{
    public static partial class vdGlobals
    {
        public static string GetFileNameWithoutExtension(string fileName) { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName) ?? "", System.IO.Path.GetFileNameWithoutExtension(fileName)); }
    }
}

namespace VectorDraw.Professional.Dialogs
{
    static class SettingsWindow
    {
        internal static DialogResult Show(string title, object settings)
        {
            using (Form f = new Form { Text = title, Width = 360, Height = 420, StartPosition = FormStartPosition.CenterParent })
            {
                f.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings });
                return f.ShowDialog();
            }
        }
    }

    public static class frmTextStyle
    {
        public static DialogResult Show(VectorDraw.Professional.vdObjects.vdDocument doc) { return SettingsWindow.Show("Text style", doc == null ? null : doc.ActiveTextStyle ?? doc.TextStyles.Standard); }
    }

    public static class frmPointStyleDialog
    {
        public static DialogResult Show(VectorDraw.Professional.vdObjects.vdDocument doc) { return SettingsWindow.Show("Point style", doc); }
    }

    public static class OSnapDialog
    {
        public static DialogResult Show(VectorDraw.Professional.vdObjects.vdDocument doc, object actionControl) { return SettingsWindow.Show("Object snap", doc); }
    }
}

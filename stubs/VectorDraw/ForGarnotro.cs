// Stands in for the parts of the .NET drawing engine that GARNOTRO calls: the print object (vdPrint), the
// image definition's bytes (vdImageDef),
// the colour dialog (Dialogs.frmColor) and the
// property grid control (vdPropertyGrid.vdPropertyGrid).
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Professional.vdObjects
{
    /// <summary>Print settings of a document: the preview form's options and the printer name.</summary>
    public partial class vdPrint
    {
        public bool PreviewShowPrinterSetup { get; private set; }
        public bool PreviewShowPageSetup { get; private set; }
        public bool PreviewShowScale { get; private set; }
        public bool PreviewShowMargins { get; private set; }
        public string PrinterName { get; set; }

        public vdPrint() { PrinterName = ""; }

        public vdPrint(vdPrint other) : this()
        {
            if (other == null) return;
            InitializePreviewFormProperties(other.PreviewShowPrinterSetup, other.PreviewShowPageSetup, other.PreviewShowScale, other.PreviewShowMargins);
            PrinterName = other.PrinterName;
            layout = other.layout;
        }

        public void InitializePreviewFormProperties(bool printerSetup, bool pageSetup, bool scale, bool margins)
        {
            PreviewShowPrinterSetup = printerSetup;
            PreviewShowPageSetup = pageSetup;
            PreviewShowScale = scale;
            PreviewShowMargins = margins;
        }
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    /// <summary>An image definition's picture bytes; setting them embeds the image in the document.</summary>
    public partial class vdImageDef
    {
        byte[] imageBytes;

        public byte[] InternalGetBytes()
        {
            if (imageBytes == null && !string.IsNullOrEmpty(FileName) && System.IO.File.Exists(FileName))
                return System.IO.File.ReadAllBytes(FileName);
            return imageBytes;
        }

        public void InternalSetBytes(byte[] bytes)
        {
            imageBytes = bytes;
            IsEmbeded = bytes != null;
        }
    }
}

namespace VectorDraw.Professional.Dialogs
{
    /// <summary>The colour dialog: a standard colour dialog that writes the chosen colour into the given vdColor.</summary>
    public class frmColor : Form
    {
        readonly VectorDraw.Professional.vdPrimaries.vdColor color;

        public frmColor(VectorDraw.Professional.vdPrimaries.vdColor color, bool showByLayerByBlock)
        {
            this.color = color;
        }

        public new DialogResult ShowDialog()
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Color.FromArgb(color.Red, color.Green, color.Blue);
                DialogResult dr = dlg.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    color.Red = dlg.Color.R;
                    color.Green = dlg.Color.G;
                    color.Blue = dlg.Color.B;
                }
                return dr;
            }
        }
    }
}

namespace vdPropertyGrid
{
    /// <summary>The property grid control: a standard property grid.</summary>
    public class vdPropertyGrid : PropertyGrid
    {
        public new object SelectedObject
        {
            get { return base.SelectedObject; }
            set { base.SelectedObject = value is object[] ? null : value; }
        }
        public bool ReadOnly { get; set; }
        public bool ShowSelectedItemComboBox { get; set; }
    }
}

/*
 * Shows the VectorDraw color dialog for one document, converting the caller's color into the
 * document's color type and converting back only when the user confirms.
 */
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Dialogs;
using System.Windows.Forms;
using GARNOTRO.Base.Drawing.VDNetSpecific;

namespace GARNOTRO.Base.Drawing.UI.VDNetSpecific {
    public class VDNetGui : GUIInterface{

        private vdDocument vddoc;

        public VDNetGui(vdDocument vddoc) {
            this.vddoc = vddoc;
        }

        /// <summary>
        /// result is written only on OK; on Cancel or any other outcome it keeps its incoming
        /// value, and the dialog result is returned either way.
        /// </summary>
        public DialogResult ChooseColorDialog(ref RenderColor result, 
            bool includeByLayerByBlock, RenderColor current, bool trueColor) {
            VectorDraw.Professional.vdPrimaries.vdColor color = VDNetConvert.Conv(current, vddoc);
            VectorDraw.Professional.Dialogs.frmColor colorForm =
                    new VectorDraw.Professional.Dialogs.frmColor(color,
                        includeByLayerByBlock);

            DialogResult dr = colorForm.ShowDialog();
            colorForm.Dispose();
            if (dr == System.Windows.Forms.DialogResult.OK) {
                // The color is read after the form is disposed, so the value comes from the
                // vdColor object handed to the dialog, not from the form itself.
                result = VDNetConvert.Conv(color);
                vddoc.Redraw(true);
            }
            return dr;
        }
    }
}

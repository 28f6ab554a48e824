/*
 * Opens the VectorDraw color dialog on the control passed to the constructor. It converts the
 * current RenderColor for the control and converts the user's choice back.
 */
using System.Windows.Forms;
using vdColor = VDrawI5.vdColor;

namespace GARNOTRO.Base.Drawing.UI.VectorDrawSpecific
{
    public class VDrawGui : GUIInterface
    {
		private AxVDrawLib5.AxVDraw vdpro;
		
		public VDrawGui(AxVDrawLib5.AxVDraw vdpro)
		{
			this.vdpro = vdpro;
		} //*** PUBLIC Constructor VDrawGui ***//

		public DialogResult ChooseColorDialog(ref RenderColor result, bool includeByLayerByBlock, RenderColor current, bool trueColor)
		{
            // Both flags become 1 or 0 as shorts. The dialog's color is converted into result, and
            // the method returns OK in every case.
            result = GARNOTRO.Base.Drawing.VectorDrawSpecific.VDrawConvert.Conv(((VDrawI5.vdUtility)this.vdpro.Utility).GetColorDlgEx((short)(trueColor ? 1 : 0), (short)(includeByLayerByBlock ? 1 : 0), GARNOTRO.Base.Drawing.VectorDrawSpecific.VDrawConvert.Conv(current, this.vdpro), "ByLayer"));
            return System.Windows.Forms.DialogResult.OK;
        }
	
	} //*** PUBLIC Class VDrawGui ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing.UI.VectorDrawSpecific ***//

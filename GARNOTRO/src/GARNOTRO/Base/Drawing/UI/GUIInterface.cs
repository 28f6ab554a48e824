/*
 * Lets callers ask the user for a RenderColor through a dialog, getting the DialogResult back and
 * the chosen color through ref.
 */
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public interface GUIInterface
    {
        DialogResult ChooseColorDialog(ref RenderColor result, bool includeByLayerByBlock, RenderColor current, bool trueColor);
    }
}

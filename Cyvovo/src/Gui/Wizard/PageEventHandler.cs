/*
 * Signature of the wizard page events that carry a PageEventArgs.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard
{
	public delegate void PageEventHandler(object sender, PageEventArgs e);
}

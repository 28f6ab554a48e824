namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VectorCadCommands
    {
        /// <summary>
        /// Copies a picture of the entities to the clipboard; "USER" lets the user pick them
        /// with a window.
        /// </summary>
        public bool EditCopy(object selection)
        {
            return axVDPro.CommandAction.CmdClipCopy(selection);
        }
    }
}

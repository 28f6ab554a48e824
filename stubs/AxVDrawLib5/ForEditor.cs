// Stands in for the members of the ActiveX drawing engine that the soundings editor (009) calls: the
// document's point display settings, the control's status and progress bars, the command object
// as vdCommand.
using VDrawI5;

namespace AxVDrawLib5
{
    // PtMode and PtSize of the document are in Wrapper.cs, kept in the .NET document

    public partial class AxVDraw
    {
        /// <summary>Whether the control shows its status bar; this control draws none.</summary>
        public bool StatusBar { get; set; }
        /// <summary>Whether long operations show a progress bar; this control draws none.</summary>
        public bool EnableProgressBar { get; set; }
    }

    // OpenLoops, Cancel, Undo and Redo are in Commands.cs and CommandActions.cs
    public partial class VdCommandActionObj : vdCommand
    {
    }
}

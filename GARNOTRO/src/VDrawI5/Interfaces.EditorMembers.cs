using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    // members the soundings editor calls

    public partial interface vdPrimary
    {
        string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial interface vdFigure
    {
        string Handle { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    public partial interface vdPoint
    {
        void Move([In, MarshalAs(UnmanagedType.Struct)] object From, [In, MarshalAs(UnmanagedType.Struct)] object To);
    }

    public partial interface vdInsert
    {
        void Move([In, MarshalAs(UnmanagedType.Struct)] object From, [In, MarshalAs(UnmanagedType.Struct)] object To);
    }

    public partial interface vdDocument
    {
        // point display: PtMode is the point style, PtSize its size (0: a fixed size on screen)
        short PtMode { get; [param: In] set; }
        double PtSize { get; [param: In] set; }
    }

    // the command object behind AxVDraw.CommandAction: OpenLoops counts the commands that wait for user input
    [ComImport]
    [Guid("5C2E7A41-93B8-4D6F-A1E0-7B3F9D28C614")]
    public interface vdCommand
    {
        int OpenLoops { get; }
        void Cancel();
        bool Undo([In][MarshalAs(UnmanagedType.BStr)] string Mode);
        bool Redo();
    }

    // the space modes as the editor names them
    public static class ESpaceMode
    {
        public const VdConstSpaceMode VdModelSpace = VdConstSpaceMode.SPACEMOD_MODEL;
        public const VdConstSpaceMode VdPaperSpace = VdConstSpaceMode.SPACEMOD_PAPER;
    }
}

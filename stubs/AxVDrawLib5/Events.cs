// Stands in for the event-argument classes and event delegates of the ActiveX drawing engine's WinForms wrapper AxVDrawLib5.
using System;
using System.Runtime.InteropServices;

namespace AxVDrawLib5
{
    public class _DVdrawEvents_ChangeCoordEvent
    {
        public double x;
        public double y;
        public double z;
        public string newString;

        public _DVdrawEvents_ChangeCoordEvent(double x, double y, double z, string newString)
        {
            this.x = x; this.y = y; this.z = z; this.newString = newString;
        }
    }

    public class _DVdrawEvents_JobPromptEvent
    {
        public string promptText;
        public _DVdrawEvents_JobPromptEvent(string promptText) { this.promptText = promptText; }
    }

    public class _DVdrawEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;
        public _DVdrawEvents_KeyDownEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; }
    }

    public class _DVdrawEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;
        public _DVdrawEvents_MouseDownEvent(short button, short shift, int x, int y)
        {
            this.button = button; this.shift = shift; this.x = x; this.y = y;
        }
    }

    public class _DVdrawEvents_VDDragDropExEvent
    {
        public VDrawI5.vdDataObject dataObject;
        public short cancel;
        public _DVdrawEvents_VDDragDropExEvent(VDrawI5.vdDataObject dataObject, short cancel) { this.dataObject = dataObject; this.cancel = cancel; }
    }

    public delegate void _DVdrawEvents_ChangeCoordEventHandler(object sender, _DVdrawEvents_ChangeCoordEvent e);
    public delegate void _DVdrawEvents_JobPromptEventHandler(object sender, _DVdrawEvents_JobPromptEvent e);
    public delegate void _DVdrawEvents_KeyDownEventHandler(object sender, _DVdrawEvents_KeyDownEvent e);
    public delegate void _DVdrawEvents_MouseDownEventHandler(object sender, _DVdrawEvents_MouseDownEvent e);
    public delegate void _DVdrawEvents_VDDragDropExEventHandler(object sender, _DVdrawEvents_VDDragDropExEvent e);
    public delegate void _DVdrawEvents_EraseEntityEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] VDrawI5.vdPrimary Entity, [In()] [Out()] ref short Cancel);
}

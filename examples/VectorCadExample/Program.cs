// Opens the CAD editor window of 008 (VectorCad) on an empty drawing.
using System;
using System.Windows.Forms;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new VectorCad());
    }
}

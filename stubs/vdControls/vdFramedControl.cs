// Stands in for vdControls.vdFramedControl, the .NET drawing engine's framed control: here a panel that holds
// the engine's base control (001's VectorDrawBaseControl) filling it.
using System.Windows.Forms;

namespace vdControls
{
    public class vdFramedControl : UserControl
    {
        public vdFramedControl()
        {
            BaseControl = new VectorDraw.Professional.Control.VectorDrawBaseControl();
            BaseControl.Dock = DockStyle.Fill;
            Controls.Add(BaseControl);
        }

        public VectorDraw.Professional.Control.VectorDrawBaseControl BaseControl { get; private set; }
        public bool DisplayPolarCoord { get; set; }
        public uint HistoryLines { get; set; }
        public uint PropertyGridWidth { get; set; }
    }
}

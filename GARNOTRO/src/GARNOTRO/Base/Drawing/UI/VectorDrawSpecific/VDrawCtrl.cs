/*
 * A Windows Forms UserControl that hosts the VectorDraw ActiveX control built in
 * InitializeComponent and hands it to callers through VDPro.
 */
using System.Windows.Forms;

using VidLibNet;
using AxVDrawLib5;

namespace GARNOTRO.Base.Drawing.UI.VectorDrawSpecific
{
    public partial class VDrawCtrl : UserControl
    {
        public VDrawCtrl()
        {
            InitializeComponent();
        }
        public AxVDrawLib5.AxVDraw VDPro { get { return axVDPro1; } set { axVDPro1 = value; } }
    }
}

/*
 * Form filled by a docked vdFramedControl, exposing that control's active document for both
 * reading and replacing.
 */
using System.Windows.Forms;
using vdControls;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace GARNOTRO.Base.Drawing.UI.VDNetSpecific {
    public partial class VDNetCtrl : Form {
        public VDNetCtrl() {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes go straight through to the framed control's base control, and nothing
        /// is cached here.
        /// </summary>
        public vdDocument VDDoc {
            get {
                return vdFramedControl1.BaseControl.ActiveDocument;
            }
            set {
                vdFramedControl1.BaseControl.SetActiveDocument(value);
            }
        }
    }
}

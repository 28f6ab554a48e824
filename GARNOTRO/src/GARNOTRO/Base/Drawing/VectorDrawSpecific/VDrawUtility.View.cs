/*
 * Zooms the control to a window given by two corner points, and sets the document's 3D axis
 * rotations before redrawing.
 */
using VidLibNet;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VDrawUtility
    {
        public void ZoomWindow(Point3d ptA, Point3d ptB)
        {
            vdpro.CommandAction.Zoom("W", ptA.AsDoubleArray(), ptB.AsDoubleArray());
        }

        public void RotateView3D(double xRad, double yRad, double zRad)
        {
            vdpro.ActiveDocument.Axis3DRotations = new double[] { xRad, yRad, zRad };
            vdpro.Redraw();
        }
    }
}

/*
 * Holds the lower-left and upper-right corner points of a drawing.
 */
using VidLibNet;

namespace GARNOTRO.Base.Drawing
{
    public class DrawingExtends
    {
        public Point3d lowerLeft;
        public Point3d upperRight;
    }
}

/*
 * Holds a StartUp flag that always reads true and ignores any assignment.
 */
using VectorDraw.Geometry;

namespace vdxFcnv
{
    public static class Dump
    {
        public static bool StartUp
        {
            get { return true; }
            set { }
        }
    }
}

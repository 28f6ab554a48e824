/*
 * Pairs one Geometry with the RenderSettings to draw it with, so that Renderer's list overloads
 * can take a whole batch; the constructor does not check either value for null.
 */
using VidLibNet;

namespace GARNOTRO.Base.Drawing
{
    public class GeomRenderPair
    {
        private Geometry g;
        private RenderSettings rs;
        public GeomRenderPair(Geometry g, RenderSettings rs)
        {
            this.g = g;
            this.rs = rs;
        }
        public Geometry Geometry { get { return g; } set { g = value; } }
        public RenderSettings RenderSettings { get { return rs; } set { rs = value; } }
    }
}

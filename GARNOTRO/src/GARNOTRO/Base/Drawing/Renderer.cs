/*
 * Declares the contract that turns drawing primitives into control entities: every Draw overload
 * returns the ObjectId of what it created, which the Utility methods take to read back, erase or
 * tag that entity. Rotation and displacement transforms stay set until ClearAllTransforms.
 */
using System.Collections.Generic;
using VidLibNet;

namespace GARNOTRO.Base.Drawing
{
    public enum PolyLineConvPreference
    {
        AlwaysPolyArc,
        AlwaysPolyLine,
        Dynamic
    }
    /** Converts our drawing primitives into actual VectorDraw drawing commands. */
    public interface Renderer
    {
        /// <summary>
        /// Overloads are chosen at compile time, so a primitive held in a Geometry-typed variable
        /// reaches this overload rather than its specific one.
        /// </summary>
        ObjectId Draw(Geometry geometry, RenderSettings rs);

        ObjectId Draw(PolyLine poly, RenderSettings rs);
        ObjectId Draw3D(PolyLine poly, RenderSettings rs);
        ObjectId Draw(PolyArc poly, RenderSettings rs);
        ObjectId Draw(Line line, RenderSettings rs);
        ObjectId Draw(Point3d pt, RenderSettings rs);
        ObjectId Draw(Drawing.Entity.Text text, RenderSettings rs);
        ObjectId Draw(Circle circle, RenderSettings rs);
        ObjectId Draw(Arc arc, RenderSettings rs);
        ObjectId Draw(Drawing.Entity.Block block, RenderSettings rs);

        /// <summary>
        /// Batch forms over GeomRenderPair, so each primitive carries its own RenderSettings;
        /// Draw3D mirrors the single PolyLine Draw3D.
        /// </summary>
        List<ObjectId> Draw(List<GeomRenderPair> grp);
        List<ObjectId> Draw3D(List<GeomRenderPair> grp);

        /// <summary>
        /// Removes all transformations retains granted by methods
        /// AddDispacementTransform and AddRotationTransform
        /// </summary>
        void ClearAllTransforms();
        /// <summary>
        /// The rotation takes an angle, an axis given as a Line and a point, while the displacement
        /// takes only a point.
        /// </summary>
        void AddRotationTransform(double angle, Line axis, Point3d p);
        void AddDisplacementTransform(Point3d p);
    }
}

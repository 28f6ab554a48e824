/*
 * A block reference: the block's name (or the file it is read from), insertion point, scales,
 * rotation in radians and the attribute values to set on the inserted block.
 */
using System;
using VidLibNet;

namespace GARNOTRO.Base.Drawing.Entity
{
    /// <summary>
    /// SetZ moves only the insertion point, so the whole block changes height while its scales and
    /// rotation stay as they are.
    /// </summary>
    public class Block : Geometry
    {
        Point3d insertPt;
        string name;
        double xScale;
        double yScale;
        double zScale;
        double rotRad;
        /// <summary>
        /// Created empty with the block and never replaced, since the property has no setter, so
        /// callers fill this same collection.
        /// </summary>
        Attributes attributes = new Attributes();

        /// <summary>
        /// The constructor takes no Z scale; it starts at 1.0 and can be changed through ZScale
        /// afterwards.
        /// </summary>
        public Block(Point3d insertPt, string name, double xScale, double yScale, double rotRad)
        {
            this.insertPt = insertPt;
            this.name = name;
            this.xScale = xScale;
            this.yScale = yScale;
            this.zScale = 1.0;
            this.rotRad = rotRad;
        }

        public Point3d InsertPt
        {
            get { return this.insertPt; }
            set { this.insertPt = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public double XScale
        {
            get { return this.xScale; }
            set { this.xScale = value; }
        }

        public double YScale
        {
            get { return this.yScale; }
            set { this.yScale = value; }
        }

        public double ZScale
        {
            get { return this.zScale; }
            set { this.zScale = value; }
        }

        public double RotRad
        {
            get { return this.rotRad; }
            set { this.rotRad = value; }
        }

        public Attributes Attributes
        {
            get { return this.attributes; }
        }

        public override void SetZ(double z)
        {
            // Only the stored insertion point's Z changes; X and Y keep their values.
            this.insertPt.Z = z;
        }
    }
}

/*
 * A 3D cylinder entity given by a center point, a normal, a radius, a height and a fill color,
 * with a dictionary for extra data. Point3d is a reference type, since it takes null defaults, so
 * the center passed in is stored and not copied: SetZ, SwapZandY and Scale change the caller's
 * point object as well.
 */
using System;
using System.Collections.Generic;

using VidLibNet;
using System.Drawing;

namespace GARNOTRO.Base.Drawing
{
    public class Cylinder : Geometry
    {
        public Point3d center = null;
        public Point3d normal = null;

        public double radius;
        public double height;

        public Color fillColor;

        public Dictionary<String, object> metaData = new Dictionary<String, object>();

        public Cylinder(Point3d center, double _radius, double height, Color fillColor, Point3d normal = null, String infoText = null)
        {
            this.center = center;
            // A zero radius becomes 4; negative radii are kept as given.
            if (_radius == 0)
            {
                _radius = 4;
            }
            this.radius = _radius;
            this.height = height;
            // A zero height is still stored; it only breaks into an attached debugger.
            if (height == 0 && System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
            this.fillColor = fillColor;
            if (normal != null)
            {
                this.normal = normal;
            }
            else
            {
                // With no normal given, the axis points along +Z.
                this.normal = new Point3d(0, 0, 1);
            }
            if (infoText != null)
            {
                // The info text is stored under the key "info text" only when one is given.
                metaData["info text"] = infoText;
            }
        }
        public override void SetZ(double z)
        {
            center.Z = z;
        }
        public void SwapZandY()
        {
            // Swaps the Y and Z coordinates, so a center of (1, 2, 3) becomes (1, 3, 2); the
            // normal is not changed.
            double old = center.Y;
            double newV = center.Z;
            center.Z = old;
            center.Y = newV;
        }
        public void Move(Point3d howMuch)
        {
            // The normal, radius and height stay unchanged; only the center moves.
            this.center = new Point3d(this.center.X + howMuch.X, this.center.Y + howMuch.Y, this.center.Z + howMuch.Z);
        }
        public void Scale(Point3d scaleVector)
        {
            // X scales the radius, while Y scales both the height and center.Y; the Z component
            // and the normal are not used. Radius 2, height 10 and center.Y 5 scaled by (3, 0.5,
            // z) give radius 6, height 5 and center.Y 2.5.
            this.radius *= scaleVector.X;
            this.height *= scaleVector.Y;

            this.center.Y *= scaleVector.Y;
        }
    }
}

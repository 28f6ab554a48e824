/*
 * Managed wrappers for native points, line segments and polylines, with a Geometry base that
 * requires only SetZ. Each wrapper holds one native pointer. Coordinate properties read and write
 * doubles at fixed byte offsets in that block, and geometric operations forward to the native
 * struct's methods, passing other wrappers' blocks through WrappedObj. The equality operators
 * handle null on either side before comparing natively, and Release suppresses finalization and
 * frees the block at once. PolyLine can be enumerated vertex by vertex through PolyLineEnumerator,
 * which copies each vertex into a new Point3d.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using VidLib;

namespace VidLibNet
{
    public abstract class Geometry
    {
        /// <summary>
        /// Point3d and Line set every z coordinate they hold to the given value; PolyLine hands the
        /// value to its native SetZ.
        /// </summary>
        public abstract void SetZ(double z);
    }

    public unsafe partial class Point3d : Geometry, ICloneable
    {
        // Class implementation of a 3D point
        private unsafe VidLib.Point3d* p;

        /// <summary>
        /// Clone copies the coordinates into a new native block, so the clone and the original can
        /// be changed and released separately.
        /// </summary>
        public virtual object Clone()
            => new Point3d(this);

        public double X
        {
            // X, Y and Z are the doubles at byte offsets 0, 8 and 16 of the native block, and
            // writes change the native point directly.
            get => *(double*)p;

            set => *(double*)p = value;
        }

        public double Y
        {
            get => *(double*)((byte*)p + 8);

            set => *(double*)((byte*)p + 8) = value;
        }

        public double Z
        {
            get => *(double*)((byte*)p + 16);

            set => *(double*)((byte*)p + 16) = value;
        }

        public static bool operator >(Point3d one, Point3d other)
        {
            var otherPoint = other.p;

            // Both operands must be non-null here; the ordering itself is decided by the native
            // comparison method.
            return one.p->IsGreater(otherPoint);
        }

        public static bool operator <(Point3d one, Point3d other)
        {
            var otherPoint = other.p;

            return one.p->IsLess(otherPoint);
        }

        public static bool operator >=(Point3d one, Point3d other)
        {
            var otherPoint = other.p;

            return one.p->IsGreaterOrEqual(otherPoint);
        }

        public static bool operator <=(Point3d one, Point3d other)
        {
            var otherPoint = other.p;

            return one.p->IsLessOrEqual(otherPoint);
        }

        public static bool operator !=(Point3d one, Point3d other)
        {
            // Two null references count as equal, and null against a non-null point counts as
            // unequal. For example, null != p is true and null != null is false; the native
            // IsNotEqual is consulted only when both operands exist.
            if ((object)one == null)
            {
                return (object)other != null;
            }

            if ((object)other != null)
            {
                var otherPoint = other.p;

                return one.p->IsNotEqual(otherPoint);
            }

            return true;
        }

        public static bool operator ==(Point3d one, Point3d other)
        {
            // Mirrors !=: null == null is true, a single null gives false, and otherwise the
            // native IsEqual decides.
            if ((object)one == null)
            {
                return (object)other == null;
            }

            if ((object)other != null)
            {
                var otherPoint = other.p;

                return one.p->IsEqual(otherPoint);
            }

            return false;
        }

        public static implicit operator double[](Point3d pt)
        {
            // Returns a new three-element array each time, so changing it does not affect the
            // point.
            var ptArray = new double[3];
            var native = pt.p;

            ptArray[0] = native->x;
            ptArray[1] = native->y;
            ptArray[2] = native->z;

            return ptArray;
        }

        public static implicit operator Point3d(double[] ptArray)
        {
            double z;
            // Only an array of length exactly 3 supplies z, and any other length uses 0. So [1, 2]
            // becomes (1, 2, 0), and a four-element array also gets z 0. At least two elements are
            // needed for the X and Y reads.
            if (ptArray.Length == 3)
            {
                z = ptArray[2];
            }
            else
            {
                z = 0.0;
            }
            return new Point3d(ptArray[0], ptArray[1], z);
        }

        public double[] AsDoubleArray()
        {
            var ptArray = new double[3];
            var native = p;

            ptArray[0] = native->x;
            ptArray[1] = native->y;
            ptArray[2] = native->z;

            return ptArray;
        }

        /// <summary>
        /// Rotations change this point in place through the native rotate methods.
        /// </summary>
        public void Rotate(Point3d @base, double angleXY, double angleZ)
            => p->rotate(@base.p, angleXY, angleZ);

        public void Rotate(double angleXY)
            => p->rotate(angleXY);

        public void RotateAboutAxis(Point3d axisArg, double theta)
            => p->rotateAboutAxis(axisArg.p, theta);

        public double DistanceTo(Point3d pt)
        {
            var native = p;

            return native->distanceTo(pt.p);
        }

        public double DistanceToXY(Point3d pt)
        {
            var native = p;

            return native->distanceToXY(pt.p);
        }

        public double Angle(Point3d pt, Point3d center)
        {
            var native = p;
            var centerPoint = center.p;

            return native->angle(pt.p, centerPoint);
        }

        public double Angle(Point3d pt)
        {
            var native = p;

            return native->angle(pt.p);
        }

        public override bool Equals(object rhs)
        {
            var other = rhs as Point3d;

            if ((object)other == null)
            {
                return false;
            }

            var native = p;

            // The native IsEqual runs with other as the receiver; a null or non-Point3d argument
            // gives false.
            return other.p->IsEqual(native);
        }

        public static Point3d[] Conv(VidLib.Points* ar)
        {
            // The native list is read through two views: PointSequence for its size and PointList
            // for element access. Each element is copied into a new Point3d, so the returned array
            // does not refer to ar's memory.
            var array = new Point3d[(int)((VidLib.PointSequence*)ar)->Size()];

            for (var i = 0U; i < ((VidLib.PointSequence*)ar)->Size(); i++)
            {
                array[i] = new Point3d(((VidLib.PointList*)ar)->at(i));
            }
            return array;
        }

        public override void SetZ(double z)
            => p->z = z;

        /// <summary>
        /// Exposes the block for passing to other wrappers' native calls. This Point3d still owns
        /// the block, so the pointer is invalid once Release or the finalizer has run.
        /// </summary>
        public unsafe VidLib.Point3d* WrappedObj()
            => p;

        public void Release()
        {
            // Finalization is suppressed first so that the finalizer cannot free the block a
            // second time after ReleaseNative.
            GC.SuppressFinalize(this);
            ReleaseNative();
        }
    }

    public unsafe partial class Line : Geometry, ICloneable
    {
        // Class implementation of a 3D linesegment
        private unsafe VidLib.Line* l;

        public virtual object Clone()
            => new Line(this);

        public Point3d Point1
        {
            // The getter returns a new point built from the coordinates, so changing it leaves the
            // line unchanged; the setter hands the value's block to the native set_point1.
            get => new Point3d(X1, Y1, Z1);

            set => l->set_point1(value.WrappedObj());
        }

        public Point3d Point2
        {
            get => new Point3d(X2, Y2, Z2);

            set => l->set_point2(value.WrappedObj());
        }

        public double X1
        {
            // The line's coordinates sit at byte offsets 16 (X1), 24 (Y1), 32 (X2), 40 (Y2), 48
            // (Z1) and 56 (Z2), so the z values come after both x,y pairs rather than beside them.
            get => *(double*)((byte*)l + 16);

            set => *(double*)((byte*)l + 16) = value;
        }

        public double Y1
        {
            get => *(double*)((byte*)l + 24);

            set => *(double*)((byte*)l + 24) = value;
        }

        public double Z1
        {
            get => *(double*)((byte*)l + 48);

            set => *(double*)((byte*)l + 48) = value;
        }

        public double X2
        {
            get => *(double*)((byte*)l + 32);

            set => *(double*)((byte*)l + 32) = value;
        }

        public double Y2
        {
            get => *(double*)((byte*)l + 40);

            set => *(double*)((byte*)l + 40) = value;
        }

        public double Z2
        {
            get => *(double*)((byte*)l + 56);

            set => *(double*)((byte*)l + 56) = value;
        }

        public double Length2d => l->length2d();

        public void Move(Point3d m)
            => l->move(m.WrappedObj());

        public void ExtendAtBeginning(double len)
            => l->ExtendAtBeginning(len);

        public void ExtendAtEnd(double len)
            => l->ExtendAtEnd(len);

        public void ExtendBothEnds(double len)
            => l->ExtendBothEnds(len);

        /// <summary>
        /// The overloads without epsilon use a tolerance of 0.0001.
        /// </summary>
        public unsafe bool PointOnLine2d(double* x, double* y)
            => l->pointOnLine2d(x, y, 0.0001);

        public unsafe bool PointOnLine2d(double* x, double* y, double epsilon)
            => l->pointOnLine2d(x, y, epsilon);

        public bool PointOnLine2d(Point3d testPoint)
            => l->pointOnLine2d(testPoint.WrappedObj(), 0.0001);

        public bool PointOnLine2d(Point3d testPoint, double epsilon)
            => l->pointOnLine2d(testPoint.WrappedObj(), epsilon);

        public double Angle => l->Angle();

        public double AngleZ => l->AngleZ();

        /// <summary>
        /// Native results are cast straight to LineSide and PointContainment, so those enums must
        /// match the native values.
        /// </summary>
        public LineSide Side(Point3d p, bool wantOnBoundary)
            => (LineSide)l->Side(p.WrappedObj(), wantOnBoundary);

        public double SignedSideArea(Point3d p)
            => l->SignedSideArea(p.WrappedObj());

        public PointContainment LevelPoint(double z, Point3d crossPoint)
            => (PointContainment)l->LevelPoint(z, crossPoint.WrappedObj());

        public PointContainment Crossing2d(Line with, Point3d crossPoint, bool wantBoundaries)
        {
            // with's native block is passed directly, so with must not have been released.
            var otherLine = with.l;

            return (PointContainment)l->Crossing2d(otherLine, crossPoint.WrappedObj(), wantBoundaries);
        }

        public PointContainment Crossing2dZ(Line with, Point3d crossPoint, int interpolateFrom, bool wantBoundaries)
        {
            var otherLine = with.l;

            return (PointContainment)l->Crossing2dZ(otherLine, crossPoint.WrappedObj(), interpolateFrom, wantBoundaries);
        }

        public PointContainment DownCrossing2d(Point3d downFrom, Point3d crossPoint, bool wantBoundaries)
            => (PointContainment)l->DownCrossing2d(downFrom.WrappedObj(), crossPoint.WrappedObj(), wantBoundaries);

        public PointContainment DownCrossing2dExact(Point3d downFrom, Point3d crossPoint, bool wantBoundaries)
            => (PointContainment)l->DownCrossing2dExact(downFrom.WrappedObj(), crossPoint.WrappedObj());

        public PointContainment DownCrossing2dSpecial(Point3d downFrom, Point3d crossPoint)
            => (PointContainment)l->DownCrossing2dSpecial(downFrom.WrappedObj(), crossPoint.WrappedObj());

        public bool UnderLine(Point3d p)
            => l->UnderLine(p.WrappedObj());

        public static bool operator !=(Line one, Line other)
        {
            if ((object)one == null)
            {
                return (object)other != null;
            }

            if ((object)other != null)
            {
                var otherLine = other.l;

                // != is the negation of the native IsEqual, after the same null handling as
                // Point3d.
                return !one.l->IsEqual(otherLine);
            }

            return true;
        }

        public static bool operator ==(Line one, Line other)
        {
            if ((object)one == null)
            {
                return (object)other == null;
            }

            if ((object)other != null)
            {
                var otherLine = other.l;

                return one.l->IsEqual(otherLine);
            }

            return false;
        }

        public override bool Equals(object rhs)
        {
            var other = rhs as Line;

            if ((object)other == null)
            {
                return false;
            }

            var native = l;

            return other.l->IsEqual(native);
        }

        public void Rotate(Point3d @base, double angleXY, double angleZ)
            => l->rotate(@base.WrappedObj(), angleXY, angleZ);

        public void Rotate(double angleXY)
            => l->rotate(angleXY);

        public void RotateAboutAxis(Line axisArg, double theta)
            => l->rotateAboutAxis(axisArg.l, theta);

        public void RotateAboutAxis(Point3d axisArg, double theta)
            => l->rotateAboutAxis(axisArg.WrappedObj(), theta);

        public override void SetZ(double z)
        {
            // Both endpoints get the same z, which flattens the segment to that height.
            l->z1 = z;
            l->z2 = z;
        }

        public unsafe VidLib.Line* WrappedObj() => l;

        public void Release()
        {
            GC.SuppressFinalize(this);
            ReleaseNative();
        }
    }

    public unsafe partial class PolyLine : Geometry, IEnumerable, ICloneable
    {
        // Class implementation of a 3D polyline
        private unsafe VidLib.PolyLine* p;

        public virtual object Clone()
            => new PolyLine(this);

        public int Count
        {
            // Count reads the native size through the PointSequence view of the polyline.
            get => (int)((VidLib.PointSequence*)p)->Size();
        }

        public int Append(Point3d pt)
            => (int)((VidLib.PointList*)p)->append(pt.WrappedObj());

        public int Append(params Point3d[] pts)
        {
            // Starts at -1 so that an empty pts returns -1; otherwise the result of the last
            // append is returned.
            var num = -1;
            for (var i = 0; i < pts.Length; i++)
            {
                var pt = pts[i];

                num = (int)((VidLib.PointList*)p)->append(pt.WrappedObj());
            }
            return num;
        }

        public bool IsClosed => p->IsClosed();

        public double GeomLength => p->GeomLength();

        public double Length => ((VidLib.PointSequence*)p)->length();

        public void Move(Point3d pt)
            => p->move(pt.WrappedObj());

        public void Merge(Line other, int checkForCommonPoint)
            => p->Merge(other.WrappedObj(), checkForCommonPoint);

        public void Merge(PolyLine other, int checkForCommonPoint)
            => p->Merge(other.p, checkForCommonPoint);

        public void MergeAt(PolyLine other, int at)
            => p->MergeAt(other.p, at);

        public void Prepend(Point3d pnt)
            => p->prepend(pnt.WrappedObj());

        public void Prepend(Line other, int checkForCommonPoint)
            => p->prepend(other.WrappedObj(), checkForCommonPoint);

        public void AddLine(Line l)
            => p->addLine(l.WrappedObj());

        public double[,] AsDoubleArray()
        {
            // One row per vertex, with columns X, Y and Z; get_VertexAt first copies each vertex
            // into a temporary Point3d.
            var array = new double[(int)((VidLib.PointSequence*)p)->Size(), 3];
            for (var i = 0; i < (int)((VidLib.PointSequence*)p)->Size(); i++)
            {
                var point = get_VertexAt(i);
                double z = point.Z;
                var num = point.Y;
                var num2 = point.X;
                array[i, 0] = num2;
                array[i, 1] = num;
                array[i, 2] = z;
            }
            return array;
        }

        public static implicit operator PolyLine(double[,] coords)
        {
            var result = new PolyLine();
            // Reads columns 0 to 2 of each row, so coords needs at least three columns and any
            // extra columns are ignored; a 2 by 3 array yields a two-vertex polyline.
            for (var i = 0; i < coords.GetLength(0);)
            {
                var pt = new Point3d(coords[i, 0], coords[i, 1], coords[i, 2]);
                ((VidLib.PointList*)result.p)->append(pt.WrappedObj());
                i++;
            }
            return result;
        }

        public override void SetZ(double z)
            => p->SetZ(z);

        public double Perimeter => p->Perimeter();

        public double Area => p->Area();

        public bool Is2d => p->Is2d();

        public bool GoesClockwise => p->GoesClockwise();

        public bool APointInside(Point3d result)
            => p->APointInside(result.WrappedObj());

        public double Distance(Point3d pt)
            => p->Distance(pt.WrappedObj());

        public PointContainment PointInPoly(Point3d testPoint, bool testBounds, bool wantOnBoundary)
            => (PointContainment)p->PointInPoly(testPoint.WrappedObj(), testBounds, wantOnBoundary);

        public PointContainment Crosses(Line line)
            => (PointContainment)p->Crosses(line.WrappedObj());

        public unsafe PointContainment Crosses(Line line, Point3d crossPnt, bool interpPoly, int* idx)
            => (PointContainment)p->CrossesAt(line.WrappedObj(), crossPnt.WrappedObj(), interpPoly, idx);

        /// <summary>
        /// The remaining native Simplify parameters are fixed at false, 0 and 0.
        /// </summary>
        public int Simplify(double maxDeclination, double maxLen)
            => p->Simplify(maxDeclination, maxLen, false, 0, 0);

        public LineSide Side(Point3d pt)
            => (LineSide)p->Side(pt.WrappedObj());

        public void RemoveSuccessiveXYDups(double tolerance)
            => p->RemoveSuccessiveXYDups(tolerance);

        public void Rotate(Point3d @base, double angleXY, double angleZ)
            => p->rotate(@base.WrappedObj(), angleXY, angleZ);

        public void Rotate(double angleXY)
            => p->rotate(angleXY);

        public void RotateAboutAxis(Line axisArg, double theta)
            => p->RotateAboutAxis(axisArg.WrappedObj(), theta);

        public void RotateAboutAxis(Point3d axisArg, double theta)
            => p->RotateAboutAxis(axisArg.WrappedObj(), theta);

        public static bool operator !=(PolyLine one, PolyLine other)
        {
            if ((object)one == null)
            {
                return (object)other != null;
            }

            if ((object)other != null)
            {
                var otherPoly = other.p;

                // != compares through the PointList view with IsNotEqual, after the same null
                // handling as ==.
                return ((VidLib.PointList*)one.p)->IsNotEqual((VidLib.PointList*)otherPoly);
            }

            return true;
        }

        public static bool operator ==(PolyLine one, PolyLine other)
        {
            if ((object)one == null)
            {
                return (object)other == null;
            }

            if ((object)other != null)
            {
                var otherPoly = other.p;

                return one.p->IsEqual(otherPoly);
            }

            return false;
        }

        public override bool Equals(object rhs)
        {
            var other = rhs as PolyLine;

            if ((object)other == null)
            {
                return false;
            }

            var native = p;

            return other.p->IsEqual(native);
        }

        /// <summary>
        /// Each enumeration gets its own enumerator, positioned before the first vertex.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
            => new PolyLineEnumerator(this);

        public unsafe VidLib.PolyLine* WrappedObj() => p;

        public void Release()
        {
            GC.SuppressFinalize(this);
            ReleaseNative();
        }

        /// <summary>
        /// Plain holder that pairs a segment index with a distance and a LineSide.
        /// </summary>
        public class NearestLineResult
        {
            public uint Idx;

            public double Distance;

            public LineSide Side;

            public NearestLineResult(uint idx, double distance, LineSide side)
            {
                Idx = idx;
                Distance = distance;
                Side = side;
            }
        }
    }

    public class PolyLineEnumerator : IEnumerator
    {
        public int pos;

        public PolyLine polyLine;

        public PolyLineEnumerator(PolyLine polyline)
        {
            polyLine = polyline;
            // pos starts at -1 so that the first MoveNext lands on vertex 0.
            pos = -1;
        }

        public virtual void Reset() => pos = -1;

        public virtual bool MoveNext()
        {
            pos++;
            // Count is read on every step, so vertices appended during enumeration are reached.
            if (pos < polyLine.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each read of Current builds a new Point3d from the vertex at pos, so changing it does
        /// not alter the polyline.
        /// </summary>
        object IEnumerator.Current => polyLine.get_VertexAt(pos);
    }
}

/*
 * Wraps a native PolyArc pointer that every member reads. Many operations reuse polyline routines
 * by casting the pointer to VertexContainer* or PolyLine*, while curvature, bulge, arc length,
 * area and merging use PolyArc-specific calls. Points added without a curvature get zero curvature
 * and have the common-point check on. Vertices convert to and from N×3 arrays of X, Y, Z. Equality
 * compares native contents through PolyLine_Equals, and enumeration goes through
 * PolyArcEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using VidLib;
using static NativeMethods;

namespace VidLibNet
{
	public partial class PolyArc : Geometry, IEnumerable, ICloneable
	{
		private unsafe VidLib.PolyArc* native;
		public virtual object Clone()
		{
			return new PolyArc(this);
		}
		public unsafe int Count
		{
			get
			{
				// The native count is read through the VertexContainer view and truncated to int.
				return (int)PolyLine_NumVertices_get((VertexContainer*)native);
			}
		}
		
		public unsafe uint Append(Point3d pt, double curvature, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			// The native uint result is returned unchanged, unlike the int-returning overloads.
			return PolyArc_AddPointCurv(native, pt.WrappedObj(), curvature, checkForCommonPoint);
		}
		
		public unsafe int Append(Point3d pt)
		{
			// Uses zero curvature with the common-point check on, and casts the native result to
			// int.
			return (int)PolyArc_AddPointCurv(native, pt.WrappedObj(), 0, true);
		}
		
		/// <summary>
		/// Appends the points in order and returns the result of the last append, or -1 for an
		/// empty array. For example, three points give the value from the third call. A null array
		/// throws at pts.Length.
		/// </summary>
		public unsafe int Append(params Point3d[] pts)
		{
			int i;
			int num = -1;
			i = 0;
			// This guard is needed because the do-while would otherwise read pts[0] on an empty
			// array and throw.
			if (0 < pts.Length)
			{
				do
				{
					Point3d pt = pts[i];
					num = (int)PolyArc_AddPointCurv(native, pt.WrappedObj(), 0, true);
					i = i + 1;
				}
				while (i < pts.Length);
			}
			return num;
		}
		public unsafe bool IsClosed
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return PolyLine_IsClosed((VidLib.PolyLine*)native);
			}
		}
		public unsafe double GeomLength
		{
			get
			{
				// Uses the PolyArc-specific native length, while Length goes through the
				// VertexContainer view.
				return PolyArc_GeomLength(native);
			}
		}
		public unsafe double Length
		{
			get
			{
				return PolyLine_Length((VertexContainer*)native);
			}
		}
		public unsafe void Move(Point3d pt)
		{
			PolyLine_Move((VidLib.PolyLine*)native, pt.WrappedObj());
		}
		public unsafe void Merge(Arc other, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			PolyArc_Merge(native, other.WrappedObj(), checkForCommonPoint);
		}
		public unsafe void Merge(Line other, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			PolyArc_Merge(native, other.WrappedObj(), checkForCommonPoint);
		}
		public unsafe void Merge(PolyLine other, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			PolyArc_Merge(native, other.WrappedObj(), checkForCommonPoint);
		}
		public unsafe void Merge(PolyArc other, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			// Another PolyArc's private pointer is reachable here, so it is passed without calling
			// WrappedObj.
			PolyArc_Merge(native, other.native, checkForCommonPoint);
		}
		public unsafe void MergeAt(PolyArc other, int at)
		{
			// Both pointers are viewed as PolyLine*, and the other path is merged at index at.
			PolyLine_MergeAt((VidLib.PolyLine*)native, (VidLib.PolyLine*)other.native, at);
		}
		public unsafe void AddLine(Line l)
		{
			PolyLine_Add((VidLib.PolyLine*)native, l.WrappedObj());
		}
		
		public unsafe void Prepend(Point3d pnt, double curvature, [MarshalAs(UnmanagedType.U1)] bool checkForCommonPoint)
		{
			PolyArc_Prepend(native, pnt.WrappedObj(), curvature, checkForCommonPoint);
		}
		
		public unsafe void Prepend(Point3d pnt)
		{
			// Uses the same defaults as Append(Point3d): zero curvature and the common-point check
			// on.
			PolyArc_Prepend(native, pnt.WrappedObj(), 0, true);
		}
		public unsafe double CurvatureAt(uint idx)
		{
			return PolyArc_CurvatureAt(native, idx);
		}
		public unsafe double BulgeAt(uint idx)
		{
			return PolyArc_BulgeAt(native, idx);
		}
		public unsafe void SetCurvatureAt(uint idx, double curvature)
		{
			PolyArc_set_CurvatureAt(native, idx, curvature);
		}
		public unsafe void SetBulgeAt(uint idx, double bulge)
		{
			PolyArc_set_BulgeAt(native, idx, bulge);
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsBent(uint idx)
		{
			return PolyArc_IsBentAt(native, idx);
		}
		public unsafe bool HasCurves
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return PolyArc_HasCurves(native);
			}
		}
		/// <summary>
		/// Builds one row per vertex holding X, Y and Z. For example, two vertices give
		/// [[x0,y0,z0],[x1,y1,z1]]. The vertex count is read again from native on every pass.
		/// </summary>
		public unsafe double[,] AsDoubleArray()
		{
			int i;
			double[,] coords = new double[(int)PolyLine_NumVertices_get((VertexContainer*)native), 3];
			i = 0;
			// The guard skips the do-while for zero vertices, so get_VertexAt(0) is never called
			// on an empty path.
			if (0 < (int)PolyLine_NumVertices_get((VertexContainer*)native))
			{
				do
				{
					Point3d vertexAt = get_VertexAt(i);
                    double y = vertexAt.Y;
                    double z = vertexAt.Z;
					coords[i, 0] = vertexAt.X;
					coords[i, 1] = y;
					coords[i, 2] = z;
					i = i + 1;
				}
				while (i < (int)PolyLine_NumVertices_get((VertexContainer*)native));
			}
			return coords;
		}
		/// <summary>
		/// Each row becomes one vertex with zero curvature and the common-point check on. Columns 0
		/// to 2 are read as X, Y and Z, so fewer than three columns throws. Zero rows give an empty
		/// PolyArc.
		/// </summary>
		public static unsafe implicit operator PolyArc(double[,] coords)
		{
			int i;
			PolyArc polyArc = new PolyArc();
			i = 0;
			if (0 < coords.GetLength(0))
			{
				Point3d point3d;
				// The native pointer is fetched once and reused for every row.
				VidLib.PolyArc* ptr = polyArc.native;
				do
				{
					point3d = new Point3d(coords[i, 0], coords[i, 1], coords[i, 2]);
					// The index returned by the native append is discarded.
					PolyArc_AddPointCurv(ptr, point3d.WrappedObj(), 0, true);
					i = i + 1;
				}
				while (i < coords.GetLength(0));
			}
			return polyArc;
		}
		
		public override unsafe void SetZ(double z)
		{
			PolyLine_SetZ((VidLib.PolyLine*)native, z);
		}
		public unsafe double Perimeter
		{
			get
			{
				return PolyLine_Perimeter((VidLib.PolyLine*)native);
			}
		}
		
		public unsafe double GeomLengthAtVertex(int vertex)
		{
			return PolyArc_GeomLengthAt(native, vertex);
		}
		public unsafe double Area
		{
			get
			{
				return PolyArc_Area(native);
			}
		}
		public unsafe bool Is2d
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return PolyLine_Is2d((VidLib.PolyLine*)native);
			}
		}
		public unsafe bool GoesClockwise
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return PolyLine_GoesClockwise((VidLib.PolyLine*)native);
			}
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool APointInside(Point3d result)
		{
			return PolyLine_APointInside((VidLib.PolyLine*)native, result.WrappedObj());
		}
		public unsafe LineSide Side(Point3d p)
		{
			// The native integer is cast directly: 1 is RIGHT, 0 is ONLINE and -1 is LEFT.
			return (LineSide)PolyArc_Side(native, p.WrappedObj());
		}
		public unsafe double Distance(Point3d pt)
		{
			return PolyArc_GeomDistance(native, pt.WrappedObj());
		}
		public unsafe PointContainment PointInPoly(Point3d testPoint, [MarshalAs(UnmanagedType.U1)] bool testBounds, [MarshalAs(UnmanagedType.U1)] bool wantOnBoundary)
		{
			// Both flags go to native unchanged, and the integer result is cast to
			// PointContainment.
			return (PointContainment)PolyArc_PointInPoly(native, testPoint.WrappedObj(), testBounds, wantOnBoundary);
		}
		
		public unsafe PointContainment Crosses(Line line)
		{
			return (PointContainment)PolyLine_Crosses((VidLib.PolyLine*)native, line.WrappedObj());
		}
		
		/// <summary>
		/// idx is a raw pointer handed straight to native, so the caller supplies the memory it
		/// refers to.
		/// </summary>
		public unsafe PointContainment Crosses(Line line, Point3d crossPnt, [MarshalAs(UnmanagedType.U1)] bool interpPoly, int* idx)
		{
			return (PointContainment)PolyLine_CrossesAtPnt((VidLib.PolyLine*)native, line.WrappedObj(), crossPnt.WrappedObj(), interpPoly, idx);
		}
		
		/// <summary>
		/// A plain holder with public, mutable fields that are set once by the constructor.
		/// </summary>
		public class NearestArcResult
		{
			public uint Idx;
			public double Distance;
			public double DistanceOnPolyArc;
			public LineSide Side;
			
			public NearestArcResult(uint idx, double distance, double distOnPolyArc, LineSide side)
			{
				Idx = idx;
				Distance = distance;
				DistanceOnPolyArc = distOnPolyArc;
				Side = side;
			}
		}
		public unsafe int Simplify(double maxDeclination, double maxLen)
		{
			// Passes false, 0 and 0 for the remaining native parameters and returns the native
			// integer.
			return PolyLine_Simplify((VidLib.PolyLine*)native, maxDeclination, maxLen, false, 0, 0);
		}
		public unsafe void RemoveSuccessiveXYDups(double tolerance)
		{
			PolyLine_RemoveSuccessiveXYDups((VidLib.PolyLine*)native, tolerance);
		}
		public unsafe void Rotate(Point3d @base, double angleXY, double angleZ)
		{
			PolyLine_Rotate((VidLib.PolyLine*)native, @base.WrappedObj(), angleXY, angleZ);
		}
		public unsafe void Rotate(double angleXY)
		{
			PolyLine_Rotate((VidLib.PolyLine*)native, angleXY);
		}
		public unsafe void RotateAboutAxis(Line axisArg, double theta)
		{
			PolyLine_RotateAboutAxis((VidLib.PolyLine*)native, axisArg.WrappedObj(), theta);
		}
		public unsafe void RotateAboutAxis(Point3d axisArg, double theta)
		{
			PolyLine_RotateAboutAxis((VidLib.PolyLine*)native, axisArg.WrappedObj(), theta);
		}
		[return:MarshalAs(UnmanagedType.U1)]
		public static unsafe bool operator !=(PolyArc one, PolyArc other)
		{
			// The casts to object force a reference null check; comparing PolyArc operands
			// directly would call this operator again and recurse. Both null gives false, and
			// exactly one null gives true.
			if ((object)one == null)
			{
				return (object)other != null;
			}
			if ((object)other == null)
			{
				return true;
			}
			VidLib.PolyArc* ptr = other.native;
			return !PolyLine_Equals((VidLib.PolyLine*)one.native, (VidLib.PolyLine*)ptr);
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public static unsafe bool operator ==(PolyArc one, PolyArc other)
		{
			// Both null gives true and exactly one null gives false; otherwise the result comes
			// from native content equality.
			if ((object)one == null)
			{
				return (object)other == null;
			}
			if ((object)other != null)
			{
				VidLib.PolyArc* ptr = other.native;
				return PolyLine_Equals((VidLib.PolyLine*)one.native, (VidLib.PolyLine*)ptr);
			}
			return false;
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object rhs)
		{
			// A null argument or one that is not a PolyArc gives false before any native call is
			// made.
			PolyArc polyArc = rhs as PolyArc;
			if ((object)polyArc == null)
			{
				return false;
			}
			VidLib.PolyArc* ptr = native;
			return PolyLine_Equals((VidLib.PolyLine*)polyArc.native, (VidLib.PolyLine*)ptr);
		}
		/// <summary>
		/// The enumerator yields ArcAt items by index, not vertices.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new PolyArcEnumerator(this) as IEnumerator;
		}
		
		public unsafe VidLib.PolyArc* WrappedObj()
		{
			return native;
		}
		public void ReleaseHandle()
		{
			GC.SuppressFinalize(this);
			ReleaseNative();
		}
	}
}

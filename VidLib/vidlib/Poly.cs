/*
 * Keeps a growable sequence of 3D vertices in unmanaged memory, with one curvature per vertex for
 * the segment that leaves it. VertexContainer owns two parallel arrays that Insert and RemoveAt
 * keep in step, and builds segments as Arc values from neighbouring vertices. Each view struct
 * holds only a VertexContainer, so NativeMethods casts pointers between them, and the PolyLine
 * members forward to those functions.
 */
using System;
using System.Runtime.InteropServices;

namespace VidLib
{
	// Storage shared by every vertex sequence: the vertices and, per vertex, the curvature (signed sagitta)
	// of the segment that leaves it. Points, PointSequence, PointList, PolyLine and PolyArc are views of it.
	public unsafe struct VertexContainer
	{
		/// <summary>
		/// pts and curv are parallel: index i of each describes vertex i, and both have room for
		/// cap entries, of which count are in use.
		/// </summary>
		public Point3d* pts;
		public double* curv;
		public int count, cap;

		internal Point3d this[int i] => pts[i];

		/// <summary>
		/// Needs i + 1 &lt; count, since it reads the following vertex; the segment takes the
		/// curvature stored at its start vertex.
		/// </summary>
		internal Arc Seg(int i) => Arc.Make(pts[i], pts[i + 1], curv[i]);

		internal void Insert(int at, Point3d p, double c)
		{
			if (at < 0 || at > count)
				throw new ArgumentOutOfRangeException(nameof(at));
			// Grows both arrays together to max(8, cap * 2), so capacities run 8, 16, 32.
			// ReAllocHGlobal may move a block, so Point3d pointers taken earlier, as from
			// PointList.at, can go stale after an insert.
			if (count == cap)
			{
				cap = Math.Max(8, cap * 2);
				pts = (Point3d*)Grow(pts, cap * sizeof(Point3d));
				curv = (double*)Grow(curv, cap * sizeof(double));
			}
			// Shifts from the end downwards so no element is overwritten before it has moved.
			for (int i = count; i > at; i--)
			{
				pts[i] = pts[i - 1];
				curv[i] = curv[i - 1];
			}
			pts[at] = p;
			curv[at] = c;
			count++;
		}

		static void* Grow(void* p, int bytes)
			=> p == null ? (void*)Marshal.AllocHGlobal(bytes) : (void*)Marshal.ReAllocHGlobal((IntPtr)p, (IntPtr)bytes);

		internal void RemoveAt(int at)
		{
			for (int i = at; i < count - 1; i++)
			{
				pts[i] = pts[i + 1];
				curv[i] = curv[i + 1];
			}
			count--;
		}

		internal void Add(Point3d p, double c) => Insert(count, p, c);

		internal void Free()
		{
			if (pts != null) Marshal.FreeHGlobal((IntPtr)pts);
			if (curv != null) Marshal.FreeHGlobal((IntPtr)curv);
			pts = null;
			curv = null;
			count = cap = 0;
		}

		internal bool Same(int i, Point3d* p) => pts[i].IsEqual(p);

		/// <summary>
		/// Needs at least three vertices, so two equal points do not count as closed.
		/// </summary>
		internal bool Closed => count > 2 && Same(0, pts + count - 1);

		// Segments of the ring: the stored ones plus a straight closing one when not closed.
		internal int RingSegs => count < 2 ? 0 : Closed ? count - 1 : count;

		/// <summary>
		/// Example: an open triangle of 3 vertices has 3 ring segments, the third a straight one
		/// from pts[2] back to pts[0]; adding a 4th vertex equal to pts[0] closes it, leaving 3
		/// stored segments.
		/// </summary>
		internal Arc RingSeg(int i) => i < count - 1 ? Seg(i) : Arc.Make(pts[count - 1], pts[0], 0);
	}

	public unsafe struct Points
	{
		public VertexContainer v;
	}

	public unsafe struct PointSequence
	{
		public VertexContainer v;

		public uint Size() => (uint)v.count;

		// The number of vertices (the geometric length is PolyLine.GeomLength).
		public double length() => v.count;
	}

	public unsafe struct PointList
	{
		public VertexContainer v;

		public Point3d* at(uint i)
		{
			if (i >= (uint)v.count)
				throw new ArgumentOutOfRangeException(nameof(i));
			return v.pts + i;
		}

		public uint append(Point3d* p)
		{
			// New points get curvature 0, a straight segment to the next.
			v.Add(*p, 0);
			return (uint)v.count - 1;
		}

		public bool IsNotEqual(PointList* o)
		{
			// fixed pins this struct so its address can be passed to PolyLine_Equals, which
			// compares counts, points within G.Eps and curvatures.
			fixed (PointList* me = &this)
				return !NativeMethods.PolyLine_Equals((PolyLine*)me, (PolyLine*)o);
		}
	}

	public unsafe struct PolyArc
	{
		public VertexContainer v;
	}

	public unsafe struct PolyLine
	{
		public VertexContainer v;

		PolyLine* Me { get { fixed (PolyLine* me = &this) return me; } }
		PolyArc* Pa => (PolyArc*)Me;

		public bool IsClosed() => v.Closed;
		public double GeomLength() => NativeMethods.PolyArc_GeomLength(Pa);
		public void move(Point3d* p) => NativeMethods.PolyLine_Move(Me, p);
		public void Merge(Line* o, int c) => NativeMethods.PolyArc_Merge(Pa, o, c != 0);
		public void Merge(PolyLine* o, int c) => NativeMethods.PolyArc_Merge(Pa, (PolyArc*)o, c != 0);
		public void MergeAt(PolyLine* o, int a) => NativeMethods.PolyLine_MergeAt(Me, o, a);
		public void prepend(Point3d* p) => v.Insert(0, *p, 0);

		// Puts the line in front; with c set, a point2 equal to the first vertex is not doubled.
		public void prepend(Line* l, int c)
		{
			Point3d p1 = l->P1, p2 = l->P2;
			if (!(c != 0 && v.count > 0 && v.Same(0, &p2)))
				v.Insert(0, p2, 0);
			// p2 goes in first so that p1, inserted at index 0 after it, ends up ahead of it; both
			// segments are straight.
			v.Insert(0, p1, 0);
		}

		public void addLine(Line* l) => NativeMethods.PolyLine_Add(Me, l);
		public void SetZ(double z) => NativeMethods.PolyLine_SetZ(Me, z);
		public double Perimeter() => NativeMethods.PolyLine_Perimeter(Me);
		public double Area() => NativeMethods.PolyArc_Area(Pa);
		public bool Is2d() => NativeMethods.PolyLine_Is2d(Me);
		public bool GoesClockwise() => NativeMethods.PolyLine_GoesClockwise(Me);
		public bool APointInside(Point3d* r) => NativeMethods.PolyLine_APointInside(Me, r);
		public double Distance(Point3d* p) => NativeMethods.PolyArc_GeomDistance(Pa, p);
		public int PointInPoly(Point3d* p, bool a, bool b) => NativeMethods.PolyArc_PointInPoly(Pa, p, a, b);
		public int Crosses(Line* l) => NativeMethods.PolyLine_Crosses(Me, l);
		public int CrossesAt(Line* l, Point3d* c, bool i, int* idx) => NativeMethods.PolyLine_CrossesAtPnt(Me, l, c, i, idx);
		/// <summary>
		/// The arguments map in order to maxDecl, maxLen, b3d, from and to of PolyLine_Simplify.
		/// </summary>
		public int Simplify(double a, double b, bool c, int d, int e) => NativeMethods.PolyLine_Simplify(Me, a, b, c, d, e);
		public int Side(Point3d* p) => NativeMethods.PolyArc_Side(Pa, p);
		public void RemoveSuccessiveXYDups(double t) => NativeMethods.PolyLine_RemoveSuccessiveXYDups(Me, t);
		public void rotate(Point3d* b, double a, double z) => NativeMethods.PolyLine_Rotate(Me, b, a, z);
		public void rotate(double a) => NativeMethods.PolyLine_Rotate(Me, a);
		public void RotateAboutAxis(Line* a, double t) => NativeMethods.PolyLine_RotateAboutAxis(Me, a, t);
		public void RotateAboutAxis(Point3d* a, double t) => NativeMethods.PolyLine_RotateAboutAxis(Me, a, t);
		public bool IsEqual(PolyLine* o) => NativeMethods.PolyLine_Equals(Me, o);
	}
}

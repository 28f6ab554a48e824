/*
 * Creates and frees the native memory behind each geometry wrapper and behind the free-space
 * objects. Point3d, Line, Arc and Circle allocate a block of their native struct's size with Alloc
 * and fill it. PolyLine and PolyArc get their block from PolyLine_New instead. The copy
 * constructors here allocate a fresh block and copy into it, so the copy and the source do not
 * share memory. Each finalizer calls ReleaseNative, which frees the block and nulls the pointer,
 * while the FreeSpace types allocate on first use rather than at construction.
 */
using System;
using System.Collections;
using static NativeMethods;

namespace VidLibNet
{
	// Every wrapper owns its native object: made here, freed by Release/ReleaseHandle or the finalizer.
	public unsafe partial class Point3d
	{
		public Point3d() : this(0, 0, 0)
		{
		}

		public Point3d(double x, double y, double z)
		{
			p = (VidLib.Point3d*)Alloc(sizeof(VidLib.Point3d));
			*p = new VidLib.Point3d(x, y, z);
		}

		public Point3d(Point3d o) : this(o.X, o.Y, o.Z)
		{
		}

		/// <summary>
		/// Copies the three coordinates out of n into a new allocation, so the wrapper never owns n
		/// and the caller keeps responsibility for it.
		/// </summary>
		public Point3d(VidLib.Point3d* n) : this(n->x, n->y, n->z)
		{
		}

		~Point3d()
		{
			ReleaseNative();
		}

		void ReleaseNative()
		{
			// global:: is needed because this namespace declares its own NativeMethods class,
			// which would otherwise be chosen; nulling p afterwards keeps the wrapper from holding
			// a pointer to freed memory.
			global::NativeMethods.Delete(p);
			p = null;
		}
	}

	public unsafe partial class Line
	{
		public Line() : this(0, 0, 0, 0, 0, 0)
		{
		}

		public Line(double x1, double y1, double z1, double x2, double y2, double z2)
		{
			l = (VidLib.Line*)Alloc(sizeof(VidLib.Line));
			// The coordinates go through the property setters, which write at fixed byte offsets
			// in the freshly allocated block.
			X1 = x1; Y1 = y1; Z1 = z1;
			X2 = x2; Y2 = y2; Z2 = z2;
		}

		public Line(Point3d p1, Point3d p2) : this(p1.X, p1.Y, p1.Z, p2.X, p2.Y, p2.Z)
		{
		}

		public Line(Line o) : this(o.X1, o.Y1, o.Z1, o.X2, o.Y2, o.Z2)
		{
		}

		// The direction of the line, Point2 - Point1.
		public Point3d AsVector => new Point3d(X2 - X1, Y2 - Y1, Z2 - Z1);

		~Line()
		{
			ReleaseNative();
		}

		void ReleaseNative()
		{
			global::NativeMethods.Delete(l);
			l = null;
		}
	}

	public unsafe partial class PolyLine
	{
		public PolyLine()
		{
			p = PolyLine_New();
		}

		public PolyLine(PolyLine o) : this()
		{
			// Casting p to a PolyArc pointer lets the same merge routine that PolyArc uses copy
			// o's vertices into the new, empty polyline.
			PolyArc_Merge((VidLib.PolyArc*)p, o.p, false);
		}

		public PolyLine(Point3d[] pts) : this()
		{
			Append(pts);
		}

		public Point3d this[int i] => get_VertexAt(i);

		public Point3d get_VertexAt(int i)
			=> new Point3d(((VidLib.PointList*)p)->at((uint)i));

		public void MakeClosed()
			=> PolyLine_MakeClosed(p);

		~PolyLine()
		{
			ReleaseNative();
		}

		void ReleaseNative()
		{
			PolyLine_Delete(p);
			p = null;
		}
	}

	public unsafe partial class Arc
	{
		public Arc(double curvature, Line chord)
		{
			native = (VidLib.Arc*)Alloc(sizeof(VidLib.Arc));
			*(VidLib.Line*)native = *chord.WrappedObj();
			native->curvature = curvature;
		}

		public Arc(Arc o)
		{
			native = (VidLib.Arc*)Alloc(sizeof(VidLib.Arc));
			*native = *o.native;
		}

		public Point3d Center
		{
			get
			{
				var c = new Point3d();
				// The native call writes the computed centre into the new point's block, which is
				// why an empty point is made first.
				Arc_get_Center(native, c.WrappedObj());
				return c;
			}
		}

		~Arc()
		{
			ReleaseNative();
		}

		unsafe void ReleaseNative()
		{
			global::NativeMethods.Delete(native);
			native = null;
		}
	}

	public unsafe partial class Circle
	{
		public Circle(Point3d center, double radius)
		{
			// Checked before Alloc, so a rejected radius leaves nothing allocated; a radius of 0
			// is accepted.
			if (radius < 0)
				throw new ArgumentOutOfRangeException(nameof(radius));
			native = (VidLib.Circle*)Alloc(sizeof(VidLib.Circle));
			Center = center;
			native->radius = radius;
		}

		public Circle(Circle o)
		{
			native = (VidLib.Circle*)Alloc(sizeof(VidLib.Circle));
			*native = *o.native;
		}

		/// <summary>
		/// Only the centre's z changes; the radius is left as it is.
		/// </summary>
		public override void SetZ(double z)
			=> native->center.z = z;

		~Circle()
		{
			ReleaseNative();
		}

		void ReleaseNative()
		{
			global::NativeMethods.Delete(native);
			native = null;
		}
	}

	public unsafe partial class PolyArc
	{
		public PolyArc()
		{
			// PolyArc uses the same native constructor and destructor as PolyLine and casts
			// between the two pointer types.
			native = (VidLib.PolyArc*)PolyLine_New();
		}

		public PolyArc(PolyArc o) : this()
		{
			PolyArc_Merge(native, o.native, false);
		}

		public PolyArc(PolyLine o) : this()
		{
			PolyArc_Merge(native, o.WrappedObj(), false);
		}

		public PolyArc(Line o) : this()
		{
			PolyArc_Merge(native, o.WrappedObj(), false);
		}

		public PolyArc(Arc o) : this()
		{
			PolyArc_Merge(native, o.WrappedObj(), false);
		}

		// bulges[i] belongs to the segment that leaves vertex i.
		public PolyArc(Point3d[] pts, double[] bulges, bool isClosed) : this()
		{
			Append(pts);
			if (isClosed)
				MakeClosed();
			// The loop stops at the shorter of bulges and the vertex count. With 4 points and 2
			// bulges, only vertices 0 and 1 get SetBulgeAt; with 2 points and 5 bulges, the last 3
			// bulges are ignored.
			for (uint i = 0; i < bulges.Length && i < Count; i++)
				SetBulgeAt(i, bulges[i]);
		}

		public Point3d this[int i] => get_VertexAt(i);

		public Point3d get_VertexAt(int i)
			=> new Point3d(((VidLib.PointList*)native)->at((uint)i));

		// The segment from vertex i to vertex i + 1.
		public Arc ArcAt(uint i)
			=> new Arc(CurvatureAt(i), new Line(get_VertexAt((int)i), get_VertexAt((int)i + 1)));

		public void MakeClosed()
			=> PolyLine_MakeClosed((VidLib.PolyLine*)native);

		~PolyArc()
		{
			ReleaseNative();
		}

		void ReleaseNative()
		{
			// The pointer is cast back to PolyLine so the matching native delete frees what
			// PolyLine_New made.
			PolyLine_Delete((VidLib.PolyLine*)native);
			native = null;
		}
	}

	public unsafe partial class FreeSpace
	{
		VidLib.FreeSpace* fsno()
		{
			// Allocation waits for the first member that needs the native object. Every native
			// access goes through here, so once the pointer has been cleared, a later call
			// allocates a new block.
			if (freespace == null)
				freespace = (VidLib.FreeSpace*)Alloc(sizeof(VidLib.FreeSpace));
			return freespace;
		}
	}

	public unsafe partial class HeightFreeSpace
	{
		VidLib.HeightFreeSpace* fsno()
		{
			// Same lazy allocation as FreeSpace.fsno, for the height variant.
			if (freespace == null)
				freespace = (VidLib.HeightFreeSpace*)Alloc(sizeof(VidLib.HeightFreeSpace));
			return freespace;
		}
	}

	// What FreeSpace.cs reaches as NativeMethods from inside this namespace: reading a native height slice
	// into its managed form, and freeing native memory.
	static unsafe class NativeMethods
	{
		/// <summary>
		/// Forwards to the global NativeMethods.Delete, so FreeSpace.cs can free native blocks
		/// without naming the global class.
		/// </summary>
		public static void Delete(void* p)
			=> global::NativeMethods.Delete(p);

		// Fills s (made when null and create is set) from the native slice at p; typeLen < 0 reads the
		// type up to its terminating zero.
		public static void ReadHeightSlice(ref HeightSlice s, nint p, bool create, int typeLen)
		{
			// p is the address of one element inside the native slice vector, as passed by
			// HeightFreeSpace.GetSlices.
			var h = (VidLib.HeightSlice*)p;
			// A null s is replaced by a new HeightSlice only when create is true, otherwise it
			// throws; a non-null s is filled in place.
			if (s == null)
			{
				if (!create)
					throw new ArgumentNullException(nameof(s));
				s = new HeightSlice();
			}
			s.pos = h->pos;
			s.size = h->size;
			// For example, typeLen 3 copies exactly the first three characters, while -1 stops at
			// the first zero.
			s.type = typeLen < 0 ? new string(h->type) : new string(h->type, 0, typeLen);
		}
	}
}

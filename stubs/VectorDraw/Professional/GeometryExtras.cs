// Stands in for the CAD engine's unit settings and the geometry helpers (VectorDraw.Geometry, VectorDraw.Generics) that the DXF reader and writer call: equality, line intersection, vertex transforms, box reset, list capacity.
using System;

namespace VectorDraw.Geometry
{
	public static partial class Globals
	{
		public const double DefaultLinearEquality = 1e-9;

		/// <summary>Intersection of the infinite lines p1-p2 and p3-p4 on the XY plane; 0 when they are parallel, else 1.</summary>
		public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint ret)
		{
			double d = (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
			if (Math.Abs(d) < 1e-12) return 0;
			double t = ((p3.x - p1.x) * (p4.y - p3.y) - (p3.y - p1.y) * (p4.x - p3.x)) / d;
			ret.x = p1.x + t * (p2.x - p1.x);
			ret.y = p1.y + t * (p2.y - p1.y);
			ret.z = p1.z;
			return 1;
		}
	}

	public partial class LUnits
	{
		public enum LUnitType { Scientific = 1, Decimal = 2, Engineering = 3, Architectural = 4, Fractional = 5 }
		[Flags]
		public enum LZeroSuppression { None = 0, Feet = 1, Inches = 2, Leading = 4, Trailing = 8 }
		public LUnitType UType { get; set; } = LUnitType.Decimal;
		public short Precision { get; set; } = 4;
	}

	public partial class AUnits
	{
		public enum AUnitType { Decimal = 0, DegreesMinutesSeconds = 1, Gradians = 2, Radians = 3, Surveyor = 4 }
		[Flags]
		public enum AZeroSuppression { None = 0, Leading = 1, Trailing = 2 }
		public AUnitType UType { get; set; } = AUnitType.Decimal;
		public short Precision { get; set; }
	}
}

namespace VectorDraw.Geometry
{
	public partial class Matrix
	{
		/// <summary>A transformed copy of the vertex that keeps its bulge.</summary>
		public Vertex Transform(Vertex v)
		{
			gPoint p = Transform((gPoint)v);
			return new Vertex(p.x, p.y, p.z, v.Bulge);
		}
		/// <summary>Transforms the vertices in place.</summary>
		public void Transform(Vertexes verts)
		{
			for (int i = 0; i < verts.Count; i++) verts[i] = Transform(verts[i]);
		}
	}

	public partial class Vertexes
	{
		public void AddRange(gPoints pts) { foreach (gPoint p in pts) Add(p); }
	}

	public partial class Box
	{
		/// <summary>Makes the box empty.</summary>
		public void Empty()
		{
			mMin = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue);
			mMax = new gPoint(double.MinValue, double.MinValue, double.MinValue);
		}
	}
}

namespace VectorDraw.Generics
{
	public partial class vdArray<T>
	{
		public vdArray(int capacity) : base(capacity) { }
	}
}

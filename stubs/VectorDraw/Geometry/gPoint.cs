// Stands in for the CAD engine's geometry value types (VectorDraw.Geometry): points and vectors.
using System;

namespace VectorDraw.Geometry
{
	public partial class gPoint
	{
		public double x;
		public double y;
		public double z;

		public gPoint() { }
		public gPoint(double x, double y) { this.x = x; this.y = y; }
		public gPoint(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
		public gPoint(gPoint p) { if (p != null) { x = p.x; y = p.y; z = p.z; } }

		public void CopyFrom(gPoint p) { x = p.x; y = p.y; z = p.z; }
		public gPoint Clone() { return new gPoint(this); }

		public double Distance2D(gPoint p) { double dx = p.x - x, dy = p.y - y; return Math.Sqrt(dx * dx + dy * dy); }
		public double Distance3D(gPoint p) { double dx = p.x - x, dy = p.y - y, dz = p.z - z; return Math.Sqrt(dx * dx + dy * dy + dz * dz); }
		public bool AreEqual(gPoint p) { return AreEqual(p, Globals.DefaultPointEquality); }
		public bool AreEqual(gPoint p, double equality)
		{
			return p != null && Globals.AreEqual(x, p.x, equality) && Globals.AreEqual(y, p.y, equality) && Globals.AreEqual(z, p.z, equality);
		}
		public gPoint Polar(double angle, double dist) { return Polar(this, angle, dist); }
		public static gPoint Polar(gPoint p, double angle, double dist)
		{
			return new gPoint(p.x + dist * Math.Cos(angle), p.y + dist * Math.Sin(angle), p.z);
		}
		public static gPoint MidPoint(gPoint a, gPoint b) { return new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2); }

		public static gPoint operator +(gPoint a, gPoint b) { return new gPoint(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static gPoint operator -(gPoint a, gPoint b) { return new gPoint(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static gPoint operator *(gPoint a, double d) { return new gPoint(a.x * d, a.y * d, a.z * d); }
		public static gPoint operator /(gPoint a, double d) { return new gPoint(a.x / d, a.y / d, a.z / d); }

		public override string ToString()
		{
			return VectorDraw.Serialize.Serializer.DoubleToString(x, null) + "," + VectorDraw.Serialize.Serializer.DoubleToString(y, null) + "," + VectorDraw.Serialize.Serializer.DoubleToString(z, null);
		}
	}

	public partial class Vector : gPoint
	{
		public Vector() { }
		public Vector(double x, double y, double z) : base(x, y, z) { }
		public Vector(gPoint p) : base(p) { }
		public Vector(gPoint from, gPoint to) : base(to.x - from.x, to.y - from.y, to.z - from.z) { }

		public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }
		public void Normalize()
		{
			double l = Length;
			if (l == 0) return;
			x /= l; y /= l; z /= l;
		}
		public Vector CrossProduct(gPoint v) { return new Vector(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x); }
		public double DotProduct(gPoint v) { return x * v.x + y * v.y + z * v.z; }
		/// <summary>Angle of the vector's projection on the XY plane, in [0, 2pi).</summary>
		public double Angle2DDirection() { return Globals.FixAngle(Math.Atan2(y, x)); }
		public static Vector operator *(Vector a, double d) { return new Vector(a.x * d, a.y * d, a.z * d); }
	}
}

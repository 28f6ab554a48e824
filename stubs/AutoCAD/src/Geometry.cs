// Stands in for the CAD host's geometry namespace (Autodesk.AutoCAD.Geometry): points, vectors, a plane,
// a point collection and 4x4 transformation matrices.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
	public struct Point2d
	{
		public Point2d(double x, double y) { X = x; Y = y; }
		public double X { get; private set; }
		public double Y { get; private set; }
		public static Point2d operator +(Point2d p, Vector2d v) { return new Point2d(p.X + v.X, p.Y + v.Y); }
		public static Vector2d operator -(Point2d a, Point2d b) { return new Vector2d(a.X - b.X, a.Y - b.Y); }
		public override string ToString() { return "(" + X + "," + Y + ")"; }
	}

	public struct Vector2d
	{
		public Vector2d(double x, double y) { X = x; Y = y; }
		public double X { get; private set; }
		public double Y { get; private set; }
		public static Vector2d operator /(Vector2d v, double d) { return new Vector2d(v.X / d, v.Y / d); }
	}

	public struct Point3d
	{
		public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
		public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0) { }
		public double X { get; private set; }
		public double Y { get; private set; }
		public double Z { get; private set; }
		public static Point3d Origin { get { return new Point3d(); } }
		public double DistanceTo(Point3d p) { return Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z)); }
		public double[] ToArray() { return new[] { X, Y, Z }; }
		public Point3d TransformBy(Matrix3d m) { return m.Apply(X, Y, Z, 1); }
		public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
		public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
	}

	public struct Vector3d
	{
		public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
		public double X { get; private set; }
		public double Y { get; private set; }
		public double Z { get; private set; }
		public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
		public Vector3d TransformBy(Matrix3d m) { Point3d p = m.Apply(X, Y, Z, 0); return new Vector3d(p.X, p.Y, p.Z); }
	}

	/// <summary>A 4x4 matrix in row-major order, applied to column vectors (translation in the last column).</summary>
	public struct Matrix3d
	{
		readonly double[] m;

		public Matrix3d(double[] data)
		{
			if (data == null || data.Length != 16) throw new ArgumentException("16 values expected");
			m = (double[])data.Clone();
		}

		double[] M { get { return m ?? new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; } }
		public double this[int row, int column] { get { return M[row * 4 + column]; } }
		public static Matrix3d Identity { get { return new Matrix3d(); } }

		public static Matrix3d Displacement(Vector3d v)
		{
			return new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
		}

		public static Matrix3d Scaling(double s, Point3d center)
		{
			return new Matrix3d(new double[] { s, 0, 0, center.X * (1 - s), 0, s, 0, center.Y * (1 - s), 0, 0, s, center.Z * (1 - s), 0, 0, 0, 1 });
		}

		/// <summary>Rotation by angle (radians, counterclockwise) about the axis through center.</summary>
		public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
		{
			double l = axis.Length, x = axis.X / l, y = axis.Y / l, z = axis.Z / l, c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
			var r = new Matrix3d(new double[] {
				t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
				t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
				t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0,
				0, 0, 0, 1 });
			return Displacement(new Vector3d(center.X, center.Y, center.Z)) * r * Displacement(new Vector3d(-center.X, -center.Y, -center.Z));
		}

		public static Matrix3d operator *(Matrix3d a, Matrix3d b)
		{
			var r = new double[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i * 4 + j] += a[i, k] * b[k, j];
			return new Matrix3d(r);
		}

		/// <summary>leftSide * this: this transformation followed by leftSide.</summary>
		public Matrix3d PreMultiplyBy(Matrix3d leftSide) { return leftSide * this; }
		public Matrix3d PostMultiplyBy(Matrix3d rightSide) { return this * rightSide; }

		internal Point3d Apply(double x, double y, double z, double w)
		{
			return new Point3d(this[0, 0] * x + this[0, 1] * y + this[0, 2] * z + this[0, 3] * w,
				this[1, 0] * x + this[1, 1] * y + this[1, 2] * z + this[1, 3] * w,
				this[2, 0] * x + this[2, 1] * y + this[2, 2] * z + this[2, 3] * w);
		}
	}

	public struct Scale3d
	{
		public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
		public double X { get; private set; }
		public double Y { get; private set; }
		public double Z { get; private set; }
	}

	public class Plane
	{
		public Plane() : this(Point3d.Origin, new Vector3d(0, 0, 1)) { }
		public Plane(Point3d origin, Vector3d normal) { PointOnPlane = origin; Normal = normal; }
		public Point3d PointOnPlane { get; private set; }
		public Vector3d Normal { get; private set; }
	}

	public class Point3dCollection : System.Collections.IEnumerable
	{
		readonly List<Point3d> items = new List<Point3d>();
		public int Add(Point3d p) { items.Add(p); return items.Count - 1; }
		public int Count { get { return items.Count; } }
		public Point3d this[int i] { get { return items[i]; } }
		public System.Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

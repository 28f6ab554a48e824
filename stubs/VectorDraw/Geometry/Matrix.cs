// Stands in for the CAD engine's 4x4 transformation matrix (VectorDraw.Geometry.Matrix).
using System;

namespace VectorDraw.Geometry
{
	/// <summary>
	/// A 4x4 affine matrix acting on column points (p' = M p). Every operation (translate, scale, rotate, Multiply)
	/// is applied after the transformation the matrix already holds.
	/// </summary>
	public partial class Matrix
	{
		double[,] a = new double[4, 4];

		public Matrix() { IdentityMatrix(); }
		public Matrix(Matrix m) { CopyFrom(m); }

		public double this[int row, int col] { get { return a[row, col]; } set { a[row, col] = value; } }
		public double A00 { get { return a[0, 0]; } set { a[0, 0] = value; } }
		public double A01 { get { return a[0, 1]; } set { a[0, 1] = value; } }
		public double A03 { get { return a[0, 3]; } set { a[0, 3] = value; } }
		public double A10 { get { return a[1, 0]; } set { a[1, 0] = value; } }
		public double A11 { get { return a[1, 1]; } set { a[1, 1] = value; } }
		public double A13 { get { return a[1, 3]; } set { a[1, 3] = value; } }
		public double A23 { get { return a[2, 3]; } set { a[2, 3] = value; } }

		public void CopyFrom(Matrix m) { Array.Copy(m.a, a, 16); }
		public Matrix Clone() { return new Matrix(this); }

		public void IdentityMatrix()
		{
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					a[i, j] = i == j ? 1 : 0;
		}
		public bool IsIdentity
		{
			get
			{
				for (int i = 0; i < 4; i++)
					for (int j = 0; j < 4; j++)
						if (!Globals.AreEqual(a[i, j], i == j ? 1 : 0, Globals.DefaultVectorEquality)) return false;
				return true;
			}
		}

		void PreMultiply(double[,] op)
		{
			double[,] r = new double[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
				{
					double s = 0;
					for (int k = 0; k < 4; k++) s += op[i, k] * a[k, j];
					r[i, j] = s;
				}
			a = r;
		}
		static double[,] IdentityArray()
		{
			double[,] m = new double[4, 4];
			for (int i = 0; i < 4; i++) m[i, i] = 1;
			return m;
		}

		/// <summary>Applies m after this matrix's transformation.</summary>
		public void Multiply(Matrix m) { PreMultiply(m.a); }

		public void TranslateMatrix(double x, double y, double z)
		{
			double[,] op = IdentityArray();
			op[0, 3] = x; op[1, 3] = y; op[2, 3] = z;
			PreMultiply(op);
		}
		public void TranslateMatrix(gPoint p) { TranslateMatrix(p.x, p.y, p.z); }
		public void ScaleMatrix(double sx, double sy, double sz)
		{
			double[,] op = IdentityArray();
			op[0, 0] = sx; op[1, 1] = sy; op[2, 2] = sz;
			PreMultiply(op);
		}
		/// <summary>Counter-clockwise rotation about the Z axis by rad radians.</summary>
		public void RotateZMatrix(double rad)
		{
			double[,] op = IdentityArray();
			double c = Math.Cos(rad), s = Math.Sin(rad);
			op[0, 0] = c; op[0, 1] = -s; op[1, 0] = s; op[1, 1] = c;
			PreMultiply(op);
		}

		/// <summary>Axes of the object coordinate system whose Z axis is the extrusion (the arbitrary axis rule).</summary>
		static void EcsAxes(gPoint extrusion, out Vector ax, out Vector ay, out Vector az)
		{
			az = new Vector(extrusion);
			az.Normalize();
			if (az.Length == 0) az = new Vector(0, 0, 1);
			if (Math.Abs(az.x) < 1.0 / 64 && Math.Abs(az.y) < 1.0 / 64)
				ax = new Vector(0, 1, 0).CrossProduct(az);
			else
				ax = new Vector(0, 0, 1).CrossProduct(az);
			ax.Normalize();
			ay = az.CrossProduct(ax);
			ay.Normalize();
		}
		/// <summary>Appends the object-to-world transformation of the extrusion's coordinate system.</summary>
		public void ApplyECS2WCS(gPoint extrusion)
		{
			if (extrusion == null) return;
			Vector ax, ay, az;
			EcsAxes(extrusion, out ax, out ay, out az);
			double[,] op = IdentityArray();
			op[0, 0] = ax.x; op[1, 0] = ax.y; op[2, 0] = ax.z;
			op[0, 1] = ay.x; op[1, 1] = ay.y; op[2, 1] = ay.z;
			op[0, 2] = az.x; op[1, 2] = az.y; op[2, 2] = az.z;
			PreMultiply(op);
		}
		/// <summary>Appends the world-to-object transformation of the extrusion's coordinate system.</summary>
		public void ApplyWCS2ECS(gPoint extrusion)
		{
			if (extrusion == null) return;
			Vector ax, ay, az;
			EcsAxes(extrusion, out ax, out ay, out az);
			double[,] op = IdentityArray();
			op[0, 0] = ax.x; op[0, 1] = ax.y; op[0, 2] = ax.z;
			op[1, 0] = ay.x; op[1, 1] = ay.y; op[1, 2] = ay.z;
			op[2, 0] = az.x; op[2, 1] = az.y; op[2, 2] = az.z;
			PreMultiply(op);
		}

		public gPoint Transform(gPoint p)
		{
			return new gPoint(a[0, 0] * p.x + a[0, 1] * p.y + a[0, 2] * p.z + a[0, 3],
				a[1, 0] * p.x + a[1, 1] * p.y + a[1, 2] * p.z + a[1, 3],
				a[2, 0] * p.x + a[2, 1] * p.y + a[2, 2] * p.z + a[2, 3]);
		}
		public gPoint Transform(double x, double y, double z) { return Transform(new gPoint(x, y, z)); }
		/// <summary>Transforms the points in place.</summary>
		public void Transform(gPoints pts)
		{
			for (int i = 0; i < pts.Count; i++)
				pts[i] = Transform(pts[i]);
		}
		/// <summary>A transformed copy of the points (the strip flag keeps the points in their given order).</summary>
		public gPoints Transform(gPoints pts, bool isTriangleStrip)
		{
			gPoints r = new gPoints();
			foreach (gPoint p in pts) r.Add(Transform(p));
			return r;
		}
		/// <summary>Transforms a direction in place (no translation).</summary>
		public void TransformVector(gPoint v)
		{
			double x = a[0, 0] * v.x + a[0, 1] * v.y + a[0, 2] * v.z;
			double y = a[1, 0] * v.x + a[1, 1] * v.y + a[1, 2] * v.z;
			double z = a[2, 0] * v.x + a[2, 1] * v.y + a[2, 2] * v.z;
			v.x = x; v.y = y; v.z = z;
		}

		public Matrix GetInvertion()
		{
			Matrix r = new Matrix(this);
			r.Invert();
			return r;
		}
		/// <summary>Inverts in place (Gauss-Jordan); a singular matrix is left unchanged and false returned.</summary>
		public bool Invert()
		{
			double[,] m = (double[,])a.Clone();
			double[,] inv = IdentityArray();
			for (int c = 0; c < 4; c++)
			{
				int piv = c;
				for (int r = c + 1; r < 4; r++)
					if (Math.Abs(m[r, c]) > Math.Abs(m[piv, c])) piv = r;
				if (Math.Abs(m[piv, c]) < 1e-300) return false;
				for (int k = 0; k < 4; k++)
				{
					double t = m[c, k]; m[c, k] = m[piv, k]; m[piv, k] = t;
					t = inv[c, k]; inv[c, k] = inv[piv, k]; inv[piv, k] = t;
				}
				double d = m[c, c];
				for (int k = 0; k < 4; k++) { m[c, k] /= d; inv[c, k] /= d; }
				for (int r = 0; r < 4; r++)
				{
					if (r == c) continue;
					double f = m[r, c];
					if (f == 0) continue;
					for (int k = 0; k < 4; k++) { m[r, k] -= f * m[c, k]; inv[r, k] -= f * inv[c, k]; }
				}
			}
			a = inv;
			return true;
		}

		/// <summary>
		/// The XY part for a y-down unit space (images, glyphs of SVG and GDI): { a, b, c, d, e, f } with
		/// x' = a x + c y + e, y' = b x + d y + f, placing the local point (x, y) where this matrix places (x, 1 - y).
		/// Null when the matrix flattens the plane.
		/// </summary>
		public double[] As2dMatrix()
		{
			double det = a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0];
			if (Globals.AreEqual(det, 0, 1e-20)) return null;
			return new double[] { a[0, 0], a[1, 0], -a[0, 1], -a[1, 1], a[0, 1] + a[0, 3], a[1, 1] + a[1, 3] };
		}

		public MatrixProperties Properties { get { return new MatrixProperties(this); } }
	}

	/// <summary>Scales, Z rotation and offset read off a matrix.</summary>
	public partial class MatrixProperties
	{
		public Vector Scales;
		public double Zangle;
		public gPoint Offset;

		public MatrixProperties(Matrix m)
		{
			Scales = new Vector(Math.Sqrt(m[0, 0] * m[0, 0] + m[1, 0] * m[1, 0] + m[2, 0] * m[2, 0]),
				Math.Sqrt(m[0, 1] * m[0, 1] + m[1, 1] * m[1, 1] + m[2, 1] * m[2, 1]),
				Math.Sqrt(m[0, 2] * m[0, 2] + m[1, 2] * m[1, 2] + m[2, 2] * m[2, 2]));
			Zangle = Globals.FixAngle(Math.Atan2(m[1, 0], m[0, 0]));
			Offset = new gPoint(m[0, 3], m[1, 3], m[2, 3]);
		}
	}
}

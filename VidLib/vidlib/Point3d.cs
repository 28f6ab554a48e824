using System;

namespace VidLib
{
	// Shared tolerances and angle helpers.
	internal static class G
	{
		public const double Eps = 1e-6;

		public static double Norm(double a)
		{
			a %= 2 * Math.PI;
			return a < 0 ? a + 2 * Math.PI : a;
		}

		public static double DistXY(double x1, double y1, double x2, double y2)
			=> Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

		// Distance in XY from (px,py) to the segment (x1,y1)-(x2,y2).
		public static double SegDist(double px, double py, double x1, double y1, double x2, double y2)
		{
			double dx = x2 - x1, dy = y2 - y1, l2 = dx * dx + dy * dy;
			double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((px - x1) * dx + (py - y1) * dy) / l2));
			return DistXY(px, py, x1 + t * dx, y1 + t * dy);
		}
	}

	public unsafe struct Point3d
	{
		public double x, y, z;

		public Point3d(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		// Lexicographic order on x, then y, then z, each within the tolerance.
		internal int Compare(Point3d* o)
		{
			if (Math.Abs(x - o->x) > G.Eps) return x < o->x ? -1 : 1;
			if (Math.Abs(y - o->y) > G.Eps) return y < o->y ? -1 : 1;
			if (Math.Abs(z - o->z) > G.Eps) return z < o->z ? -1 : 1;
			return 0;
		}

		public bool IsGreater(Point3d* o) => Compare(o) > 0;
		public bool IsLess(Point3d* o) => Compare(o) < 0;
		public bool IsGreaterOrEqual(Point3d* o) => Compare(o) >= 0;
		public bool IsLessOrEqual(Point3d* o) => Compare(o) <= 0;
		public bool IsNotEqual(Point3d* o) => Compare(o) != 0;
		public bool IsEqual(Point3d* o) => Compare(o) == 0;

		// Tilts the point by angleZ in the vertical plane through b, then turns it by angleXY about b.
		public void rotate(Point3d* b, double angleXY, double angleZ)
		{
			double dx = x - b->x, dy = y - b->y, dz = z - b->z;
			double h = Math.Sqrt(dx * dx + dy * dy), dir = Math.Atan2(dy, dx);
			double h2 = h * Math.Cos(angleZ) - dz * Math.Sin(angleZ);
			double dz2 = h * Math.Sin(angleZ) + dz * Math.Cos(angleZ);
			dir += angleXY;
			x = b->x + h2 * Math.Cos(dir);
			y = b->y + h2 * Math.Sin(dir);
			z = b->z + dz2;
		}

		// Turns the point about the origin in XY.
		public void rotate(double a)
		{
			double c = Math.Cos(a), s = Math.Sin(a), nx = x * c - y * s;
			y = x * s + y * c;
			x = nx;
		}

		// Turns the point by t about the axis direction a through the origin (right-hand rule).
		public void rotateAboutAxis(Point3d* a, double t)
		{
			double len = Math.Sqrt(a->x * a->x + a->y * a->y + a->z * a->z);
			if (len == 0)
				throw new ArgumentException("zero axis");
			double kx = a->x / len, ky = a->y / len, kz = a->z / len;
			double c = Math.Cos(t), s = Math.Sin(t), dot = kx * x + ky * y + kz * z;
			double nx = x * c + (ky * z - kz * y) * s + kx * dot * (1 - c);
			double ny = y * c + (kz * x - kx * z) * s + ky * dot * (1 - c);
			double nz = z * c + (kx * y - ky * x) * s + kz * dot * (1 - c);
			x = nx; y = ny; z = nz;
		}

		public double distanceTo(Point3d* o)
			=> Math.Sqrt((o->x - x) * (o->x - x) + (o->y - y) * (o->y - y) + (o->z - z) * (o->z - z));

		public double distanceToXY(Point3d* o) => G.DistXY(x, y, o->x, o->y);

		// Counter-clockwise angle at c from o to this point, 0..2pi.
		public double angle(Point3d* o, Point3d* c)
			=> G.Norm(Math.Atan2(y - c->y, x - c->x) - Math.Atan2(o->y - c->y, o->x - c->x));

		// Direction from this point to o in XY, 0..2pi.
		public double angle(Point3d* o) => G.Norm(Math.Atan2(o->y - y, o->x - x));
	}
}

using System;

namespace VidLib
{
	public struct XY
	{
		public double _x, _y;
	}

	public unsafe struct Line
	{
		public long hdr0, hdr1;
		public XY _vp1, _vp2;
		public double _Zvp1, _Zvp2;

		public double z1 { get => _Zvp1; set => _Zvp1 = value; }
		public double z2 { get => _Zvp2; set => _Zvp2 = value; }

		internal Point3d P1 => new Point3d(_vp1._x, _vp1._y, _Zvp1);
		internal Point3d P2 => new Point3d(_vp2._x, _vp2._y, _Zvp2);

		internal void Set(Point3d a, Point3d b)
		{
			_vp1._x = a.x; _vp1._y = a.y; _Zvp1 = a.z;
			_vp2._x = b.x; _vp2._y = b.y; _Zvp2 = b.z;
		}

		public void set_point1(Point3d* p) => Set(*p, P2);
		public void set_point2(Point3d* p) => Set(P1, *p);

		public double length2d() => G.DistXY(_vp1._x, _vp1._y, _vp2._x, _vp2._y);

		public void move(Point3d* p)
		{
			_vp1._x += p->x; _vp1._y += p->y; _Zvp1 += p->z;
			_vp2._x += p->x; _vp2._y += p->y; _Zvp2 += p->z;
		}

		// Moves the chosen ends outwards so that the XY length grows by len (z follows the slope).
		void Extend(double len, bool begin, bool end)
		{
			double l = length2d();
			if (l == 0)
				throw new InvalidOperationException("a zero-length line has no direction");
			double f = len / l, dx = (_vp2._x - _vp1._x) * f, dy = (_vp2._y - _vp1._y) * f, dz = (_Zvp2 - _Zvp1) * f;
			if (begin) { _vp1._x -= dx; _vp1._y -= dy; _Zvp1 -= dz; }
			if (end) { _vp2._x += dx; _vp2._y += dy; _Zvp2 += dz; }
		}

		public void ExtendAtBeginning(double l) => Extend(l, true, false);
		public void ExtendAtEnd(double l) => Extend(l, false, true);
		public void ExtendBothEnds(double l) => Extend(l, true, true);

		public bool pointOnLine2d(double* x, double* y, double e)
			=> G.SegDist(*x, *y, _vp1._x, _vp1._y, _vp2._x, _vp2._y) <= e;

		public bool pointOnLine2d(Point3d* p, double e) => pointOnLine2d(&p->x, &p->y, e);

		public double Angle() => G.Norm(Math.Atan2(_vp2._y - _vp1._y, _vp2._x - _vp1._x));

		// Slope angle: rise against the XY length.
		public double AngleZ() => Math.Atan2(_Zvp2 - _Zvp1, length2d());

		internal double Cross(double px, double py)
			=> (_vp2._x - _vp1._x) * (py - _vp1._y) - (_vp2._y - _vp1._y) * (px - _vp1._x);

		// LineSide: RIGHT = 1, ONLINE = 0, LEFT = -1 seen along point1 -> point2. With wantOnBoundary
		// points within the tolerance count as on the line, otherwise only exact ones do.
		public int Side(Point3d* p, bool wantOnBoundary)
		{
			double c = Cross(p->x, p->y);
			if (wantOnBoundary ? Math.Abs(c) <= G.Eps * Math.Max(length2d(), 1e-300) : c == 0)
				return 0;
			return c > 0 ? -1 : 1;
		}

		// Signed area of the triangle point1, point2, p: positive when p is on the left.
		public double SignedSideArea(Point3d* p) => Cross(p->x, p->y) / 2;

		// Point where the line is at height z. PointContainment: Inside 1, OnBoundary 2 (an end), Outside 0.
		public int LevelPoint(double z, Point3d* c)
		{
			if (Math.Abs(_Zvp2 - _Zvp1) <= G.Eps)
			{
				if (Math.Abs(z - _Zvp1) > G.Eps)
					return 0;
				*c = P1;
				return 2;
			}
			double t = (z - _Zvp1) / (_Zvp2 - _Zvp1);
			if (t < 0 || t > 1)
				return 0;
			*c = new Point3d(_vp1._x + t * (_vp2._x - _vp1._x), _vp1._y + t * (_vp2._y - _vp1._y), z);
			return Math.Abs(z - _Zvp1) <= G.Eps || Math.Abs(z - _Zvp2) <= G.Eps ? 2 : 1;
		}

		// XY crossing of two segments; t and u are the parameters on this and on o.
		// Result: Inside 1 (interiors cross), OnBoundary 2 (at an end), PartlyContained 3 (collinear overlap), Outside 0.
		internal int Cross2d(Line* o, bool wantBoundaries, out double t, out double u)
		{
			double dx = _vp2._x - _vp1._x, dy = _vp2._y - _vp1._y;
			double ex = o->_vp2._x - o->_vp1._x, ey = o->_vp2._y - o->_vp1._y;
			double wx = o->_vp1._x - _vp1._x, wy = o->_vp1._y - _vp1._y;
			double l1 = Math.Sqrt(dx * dx + dy * dy), l2 = Math.Sqrt(ex * ex + ey * ey);
			double den = dx * ey - dy * ex;
			t = u = 0;
			if (l1 == 0 || l2 == 0)
				return 0;
			if (Math.Abs(den) <= 1e-12 * l1 * l2)
			{
				if (Math.Abs(dx * wy - dy * wx) / l1 > G.Eps)
					return 0;
				double a = (wx * dx + wy * dy) / (l1 * l1), b = a + (ex * dx + ey * dy) / (l1 * l1);
				double lo = Math.Max(0, Math.Min(a, b)), hi = Math.Min(1, Math.Max(a, b));
				if (lo > hi + G.Eps / l1)
					return 0;
				t = lo;
				u = (lo - a) / (b - a);
				if (hi - lo <= G.Eps / l1)
					return wantBoundaries ? 2 : 0;
				return 3;
			}
			t = (wx * ey - wy * ex) / den;
			u = (wx * dy - wy * dx) / den;
			double ta = G.Eps / l1, tb = G.Eps / l2;
			if (t < -ta || t > 1 + ta || u < -tb || u > 1 + tb)
				return 0;
			if (t <= ta || t >= 1 - ta || u <= tb || u >= 1 - tb)
				return wantBoundaries ? 2 : 0;
			return 1;
		}

		internal Point3d At(double t)
			=> new Point3d(_vp1._x + t * (_vp2._x - _vp1._x), _vp1._y + t * (_vp2._y - _vp1._y), _Zvp1 + t * (_Zvp2 - _Zvp1));

		// Crossing point in XY; c's z is left as it is.
		public int Crossing2d(Line* o, Point3d* c, bool b)
		{
			int r = Cross2d(o, b, out double t, out double u);
			if (r != 0)
			{
				Point3d p = At(t);
				c->x = p.x;
				c->y = p.y;
			}
			return r;
		}

		// Crossing point with z interpolated from this line (interpolateFrom 0) or from o (1).
		public int Crossing2dZ(Line* o, Point3d* c, int i, bool b)
		{
			if (i != 0 && i != 1)
				throw new ArgumentOutOfRangeException(nameof(i));
			int r = Cross2d(o, b, out double t, out double u);
			if (r != 0)
			{
				Point3d p = At(t);
				*c = new Point3d(p.x, p.y, i == 0 ? p.z : o->At(u).z);
			}
			return r;
		}

		// Where a ray from d straight down (towards -y) meets the line. Touching an end or d on the line
		// is the boundary case: OnBoundary 2 when wanted, else Outside 0. A crossing is Inside 1.
		int Down(Point3d* d, Point3d* c, double eps, bool b)
		{
			double x1 = _vp1._x, x2 = _vp2._x;
			if (Math.Abs(x2 - x1) <= eps)
			{
				if (Math.Abs(d->x - x1) > eps || Math.Min(_vp1._y, _vp2._y) > d->y + eps)
					return 0;
				bool low = _vp1._y < _vp2._y;
				*c = new Point3d(x1, Math.Min(d->y, Math.Max(_vp1._y, _vp2._y)), low ? _Zvp2 : _Zvp1);
				return b ? 2 : 0;
			}
			if (d->x < Math.Min(x1, x2) - eps || d->x > Math.Max(x1, x2) + eps)
				return 0;
			Point3d p = At((d->x - x1) / (x2 - x1));
			if (p.y > d->y + eps)
				return 0;
			*c = p;
			if (Math.Abs(p.y - d->y) <= eps || Math.Abs(d->x - x1) <= eps || Math.Abs(d->x - x2) <= eps)
				return b ? 2 : 0;
			return 1;
		}

		public int DownCrossing2d(Point3d* d, Point3d* c, bool b) => Down(d, c, G.Eps, b);

		public int DownCrossing2dExact(Point3d* d, Point3d* c) => Down(d, c, 0, true);

		// Half-open rule for counting ray crossings: an end counts only on the side x > d.x.
		public int DownCrossing2dSpecial(Point3d* d, Point3d* c)
		{
			if ((_vp1._x > d->x) == (_vp2._x > d->x))
				return 0;
			Point3d p = At((d->x - _vp1._x) / (_vp2._x - _vp1._x));
			if (p.y > d->y)
				return 0;
			*c = p;
			return p.y == d->y ? 2 : 1;
		}

		// True when p lies straight below the line (smaller y within its x span).
		public bool UnderLine(Point3d* p)
		{
			double x1 = _vp1._x, x2 = _vp2._x;
			if (x1 == x2 || p->x < Math.Min(x1, x2) || p->x > Math.Max(x1, x2))
				return false;
			return p->y < At((p->x - x1) / (x2 - x1)).y;
		}

		public bool IsEqual(Line* o)
		{
			Point3d a = P1, b = P2, c = o->P1, d = o->P2;
			return a.IsEqual(&c) && b.IsEqual(&d);
		}

		public void rotate(Point3d* b, double a, double z)
		{
			Point3d p = P1, q = P2;
			p.rotate(b, a, z);
			q.rotate(b, a, z);
			Set(p, q);
		}

		public void rotate(double a)
		{
			Point3d p = P1, q = P2;
			p.rotate(a);
			q.rotate(a);
			Set(p, q);
		}

		// Turns the line about the axis line a (through its point1, along point1 -> point2).
		public void rotateAboutAxis(Line* a, double t)
		{
			Point3d p = P1, q = P2;
			RotateAbout(&p, a, t);
			RotateAbout(&q, a, t);
			Set(p, q);
		}

		public void rotateAboutAxis(Point3d* a, double t)
		{
			Point3d p = P1, q = P2;
			p.rotateAboutAxis(a, t);
			q.rotateAboutAxis(a, t);
			Set(p, q);
		}

		internal static void RotateAbout(Point3d* p, Line* a, double t)
		{
			Point3d o = a->P1, k = a->P2;
			k.x -= o.x; k.y -= o.y; k.z -= o.z;
			p->x -= o.x; p->y -= o.y; p->z -= o.z;
			p->rotateAboutAxis(&k, t);
			p->x += o.x; p->y += o.y; p->z += o.z;
		}
	}
}

using System;

namespace VidLib
{
	// A circular arc over the chord point1 -> point2. curvature is the signed sagitta: the arc's middle lies
	// |curvature| from the chord's middle, on the right of the chord when positive (the arc then runs
	// counter-clockwise), on the left when negative; 0 is the straight chord. bulge = 2 * sagitta / chord.
	public unsafe struct Arc
	{
		public long hdr0, hdr1;
		public XY _vp1, _vp2;
		public double _Zvp1, _Zvp2;
		public double curvature;

		internal static Arc Make(Point3d a, Point3d b, double s)
		{
			Arc r = default;
			((Line*)&r)->Set(a, b);
			r.curvature = s;
			return r;
		}

		internal Point3d P1 => new Point3d(_vp1._x, _vp1._y, _Zvp1);

		internal Line* L { get { fixed (Arc* me = &this) return (Line*)me; } }
		internal double Chord => G.DistXY(_vp1._x, _vp1._y, _vp2._x, _vp2._y);
		internal bool Bent => Math.Abs(curvature) > G.Eps * 1e-3;
		internal double Bulge => Chord == 0 ? 0 : 2 * curvature / Chord;
		internal double Theta => 4 * Math.Atan(Math.Abs(Bulge));

		internal double Radius
		{
			get
			{
				double c = Chord, s = Math.Abs(curvature);
				return Bent ? (c * c / 4 + s * s) / (2 * s) : double.PositiveInfinity;
			}
		}

		internal Point3d Center
		{
			get
			{
				if (!Bent)
					throw new InvalidOperationException("a straight arc has no centre");
				double c = Chord, ux = (_vp2._x - _vp1._x) / c, uy = (_vp2._y - _vp1._y) / c;
				double off = curvature - Math.Sign(curvature) * Radius;
				return new Point3d((_vp1._x + _vp2._x) / 2 + off * uy, (_vp1._y + _vp2._y) / 2 - off * ux, (_Zvp1 + _Zvp2) / 2);
			}
		}

		internal double AngleOf(double x, double y)
		{
			Point3d c = Center;
			return G.Norm(Math.Atan2(y - c.y, x - c.x));
		}

		internal double StartAngle => AngleOf(_vp1._x, _vp1._y);
		internal double EndAngle => AngleOf(_vp2._x, _vp2._y);

		// XY length along the arc.
		internal double Length => Bent ? Radius * Theta : Chord;

		internal double SegmentArea
		{
			get
			{
				double r = Radius, t = Theta;
				return Bent ? r * r / 2 * (t - Math.Sin(t)) : 0;
			}
		}

		// Whether the direction from the centre to (x,y) falls within the arc's sweep.
		internal bool InSpan(double x, double y)
		{
			double a = AngleOf(x, y), s = StartAngle;
			double swept = curvature > 0 ? G.Norm(a - s) : G.Norm(s - a);
			return swept <= Theta + 1e-12 || swept >= 2 * Math.PI - 1e-12;
		}

		internal bool OnArc(double x, double y)
		{
			if (!Bent)
				return G.SegDist(x, y, _vp1._x, _vp1._y, _vp2._x, _vp2._y) <= G.Eps;
			Point3d c = Center;
			return Math.Abs(G.DistXY(x, y, c.x, c.y) - Radius) <= G.Eps && InSpan(x, y);
		}

		// Strictly inside the region between the chord and the arc.
		internal bool InSegment(double x, double y)
		{
			if (!Bent)
				return false;
			Point3d c = Center;
			double side = L->Cross(x, y);
			return G.DistXY(x, y, c.x, c.y) < Radius - G.Eps && (curvature > 0 ? side < 0 : side > 0);
		}

		internal double Distance(double x, double y)
		{
			if (!Bent)
				return G.SegDist(x, y, _vp1._x, _vp1._y, _vp2._x, _vp2._y);
			Point3d c = Center;
			if (InSpan(x, y))
				return Math.Abs(G.DistXY(x, y, c.x, c.y) - Radius);
			return Math.Min(G.DistXY(x, y, _vp1._x, _vp1._y), G.DistXY(x, y, _vp2._x, _vp2._y));
		}

		// LineSide of p against the arc as it runs from point1 to point2.
		internal int Side(Point3d* p, bool wantOnBoundary)
		{
			if (!Bent)
				return L->Side(p, wantOnBoundary);
			if (wantOnBoundary && OnArc(p->x, p->y))
				return 0;
			double cr = L->Cross(p->x, p->y);
			int side = cr == 0 ? (curvature > 0 ? -1 : 1) : (cr > 0 ? -1 : 1);
			return InSegment(p->x, p->y) ? -side : side;
		}
	}

	public unsafe struct Circle
	{
		public Point3d center;
		public double radius;
	}
}

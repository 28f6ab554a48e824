using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using VidLib;

// Flat entry points of VidLib over its structs in unmanaged memory.
public static unsafe partial class NativeMethods
{
	// Zeroed unmanaged memory; free it with Delete.
	public static void* Alloc(int bytes)
	{
		byte* p = (byte*)Marshal.AllocHGlobal(bytes);
		for (int i = 0; i < bytes; i++)
			p[i] = 0;
		return p;
	}

	public static void Delete(void* p)
	{
		if (p != null)
			Marshal.FreeHGlobal((IntPtr)p);
	}

	public static VidLib.PolyLine* PolyLine_New() => (VidLib.PolyLine*)Alloc(sizeof(VertexContainer));

	public static void PolyLine_Delete(VidLib.PolyLine* p)
	{
		if (p == null)
			return;
		p->v.Free();
		Delete(p);
	}

	static VertexContainer* V(void* p) => (VertexContainer*)p;

	public static uint PolyLine_NumVertices_get(VertexContainer* v) => (uint)v->count;

	public static double PolyLine_Length(VertexContainer* v) => v->count;

	public static bool PolyLine_IsClosed(VidLib.PolyLine* p) => V(p)->Closed;

	// Appends a copy of the first vertex unless the polyline is closed already.
	public static void PolyLine_MakeClosed(VidLib.PolyLine* p)
	{
		VertexContainer* v = V(p);
		if (v->count >= 2 && !v->Closed)
			v->Add(v->pts[0], 0);
	}

	public static void PolyLine_Move(VidLib.PolyLine* p, Point3d* m)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
		{
			v->pts[i].x += m->x;
			v->pts[i].y += m->y;
			v->pts[i].z += m->z;
		}
	}

	public static void PolyLine_SetZ(VidLib.PolyLine* p, double z)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			v->pts[i].z = z;
	}

	// Vertex i gets curvature c for the segment that leaves it; with chk a point equal to the last vertex
	// is not added again (the last vertex takes c). Returns the index of the vertex.
	public static uint PolyArc_AddPointCurv(VidLib.PolyArc* a, Point3d* p, double c, bool chk)
	{
		VertexContainer* v = V(a);
		if (chk && v->count > 0 && v->Same(v->count - 1, p))
			v->curv[v->count - 1] = c;
		else
			v->Add(*p, c);
		return (uint)v->count - 1;
	}

	public static void PolyArc_Prepend(VidLib.PolyArc* a, Point3d* p, double c, bool chk)
	{
		VertexContainer* v = V(a);
		if (!(chk && v->count > 0 && v->Same(0, p)))
			v->Insert(0, *p, c);
	}

	public static void PolyArc_Merge(VidLib.PolyArc* a, Arc* o, bool c)
	{
		Point3d p1 = ((VidLib.Line*)o)->P1, p2 = ((VidLib.Line*)o)->P2;
		PolyArc_AddPointCurv(a, &p1, o->curvature, c);
		V(a)->Add(p2, 0);
	}

	public static void PolyArc_Merge(VidLib.PolyArc* a, VidLib.Line* o, bool c)
	{
		Arc arc = Arc.Make(o->P1, o->P2, 0);
		PolyArc_Merge(a, &arc, c);
	}

	public static void PolyArc_Merge(VidLib.PolyArc* a, VidLib.PolyLine* o, bool c) => PolyArc_Merge(a, (VidLib.PolyArc*)o, c);

	// Appends o's vertices (with their curvatures); with c a first vertex equal to the last one is not doubled.
	public static void PolyArc_Merge(VidLib.PolyArc* a, VidLib.PolyArc* o, bool c)
	{
		VertexContainer* w = V(o);
		int n = w->count;
		for (int i = 0; i < n; i++)
			PolyArc_AddPointCurv(a, w->pts + i, w->curv[i], c && i == 0);
	}

	// Inserts o's vertices before vertex at.
	public static void PolyLine_MergeAt(VidLib.PolyLine* p, VidLib.PolyLine* o, int at)
	{
		VertexContainer* v = V(p), w = V(o);
		if (at < 0 || at > v->count)
			throw new ArgumentOutOfRangeException(nameof(at));
		int n = w->count;
		for (int i = 0; i < n; i++)
			v->Insert(at + i, w->pts[i], w->curv[i]);
	}

	// Appends the line, sharing its point1 with an equal last vertex.
	public static void PolyLine_Add(VidLib.PolyLine* p, VidLib.Line* l) => PolyArc_Merge((VidLib.PolyArc*)p, l, true);

	static void CheckIndex(VertexContainer* v, uint i)
	{
		if (i >= (uint)v->count)
			throw new ArgumentOutOfRangeException(nameof(i));
	}

	// Chord of the segment leaving vertex i (0 for the last vertex).
	static double ChordAt(VertexContainer* v, uint i)
		=> i + 1 < (uint)v->count ? v->pts[i].distanceToXY(v->pts + i + 1) : 0;

	public static double PolyArc_CurvatureAt(VidLib.PolyArc* a, uint i)
	{
		CheckIndex(V(a), i);
		return V(a)->curv[i];
	}

	public static double PolyArc_BulgeAt(VidLib.PolyArc* a, uint i)
	{
		double c = ChordAt(V(a), i), s = PolyArc_CurvatureAt(a, i);
		return c == 0 ? 0 : 2 * s / c;
	}

	public static void PolyArc_set_CurvatureAt(VidLib.PolyArc* a, uint i, double c)
	{
		CheckIndex(V(a), i);
		V(a)->curv[i] = c;
	}

	public static void PolyArc_set_BulgeAt(VidLib.PolyArc* a, uint i, double b)
		=> PolyArc_set_CurvatureAt(a, i, Arc_CalculateCurvature(b, ChordAt(V(a), i)));

	public static bool PolyArc_IsBentAt(VidLib.PolyArc* a, uint i)
	{
		CheckIndex(V(a), i);
		return i + 1 < (uint)V(a)->count && V(a)->Seg((int)i).Bent;
	}

	public static bool PolyArc_HasCurves(VidLib.PolyArc* a)
	{
		for (uint i = 0; i + 1 < (uint)V(a)->count; i++)
			if (PolyArc_IsBentAt(a, i))
				return true;
		return false;
	}

	static double SegLength3d(Arc s) => Math.Sqrt(s.Length * s.Length + (s._Zvp2 - s._Zvp1) * (s._Zvp2 - s._Zvp1));

	public static double PolyArc_GeomLength(VidLib.PolyArc* a) => PolyArc_GeomLengthAt(a, Math.Max(V(a)->count - 1, 0));

	// Length along the polyarc (arcs as arcs, with the rise) from the start to vertex vx.
	public static double PolyArc_GeomLengthAt(VidLib.PolyArc* a, int vx)
	{
		VertexContainer* v = V(a);
		if (vx < 0 || (vx >= v->count && !(vx == 0 && v->count == 0)))
			throw new ArgumentOutOfRangeException(nameof(vx));
		double sum = 0;
		for (int i = 0; i < vx; i++)
			sum += SegLength3d(v->Seg(i));
		return sum;
	}

	// XY length of the ring, with a straight closing segment when the polyline is not closed.
	public static double PolyLine_Perimeter(VidLib.PolyLine* p)
	{
		VertexContainer* v = V(p);
		double sum = 0;
		for (int i = 0; i < v->RingSegs; i++)
			sum += v->RingSeg(i).Length;
		return sum;
	}

	// Positive when the ring runs counter-clockwise; arcs add or take their segment areas.
	static double SignedArea(VertexContainer* v)
	{
		double sum = 0;
		for (int i = 0; i < v->RingSegs; i++)
		{
			Arc s = v->RingSeg(i);
			sum += (s._vp1._x * s._vp2._y - s._vp2._x * s._vp1._y) / 2 + Math.Sign(s.curvature) * s.SegmentArea;
		}
		return sum;
	}

	public static double PolyArc_Area(VidLib.PolyArc* a) => Math.Abs(SignedArea(V(a)));

	public static bool PolyLine_GoesClockwise(VidLib.PolyLine* p) => SignedArea(V(p)) < 0;

	// 2D: every vertex lies at z = 0.
	public static bool PolyLine_Is2d(VidLib.PolyLine* p)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			if (v->pts[i].z != 0)
				return false;
		return true;
	}

	public static double PolyArc_GeomDistance(VidLib.PolyArc* a, Point3d* p)
	{
		VertexContainer* v = V(a);
		if (v->count == 0)
			throw new InvalidOperationException("no vertices");
		if (v->count == 1)
			return v->pts[0].distanceToXY(p);
		double best = double.MaxValue;
		for (int i = 0; i < v->count - 1; i++)
			best = Math.Min(best, v->Seg(i).Distance(p->x, p->y));
		return best;
	}

	// LineSide of p against the nearest segment.
	public static int PolyArc_Side(VidLib.PolyArc* a, Point3d* p)
	{
		VertexContainer* v = V(a);
		if (v->count < 2)
			throw new InvalidOperationException("no segments");
		int near = 0;
		double best = double.MaxValue;
		for (int i = 0; i < v->count - 1; i++)
		{
			double d = v->Seg(i).Distance(p->x, p->y);
			if (d < best)
			{
				best = d;
				near = i;
			}
		}
		return v->Seg(near).Side(p, true);
	}

	// PointContainment of p in the ring: Inside 1, Outside 0, OnBoundary 2 (only with wantOnBoundary).
	// testBounds rejects points outside the bounding box first.
	public static int PolyArc_PointInPoly(VidLib.PolyArc* a, Point3d* p, bool testBounds, bool wantOnBoundary)
	{
		VertexContainer* v = V(a);
		int n = v->RingSegs;
		for (int i = 0; wantOnBoundary && i < n; i++)
			if (v->RingSeg(i).Distance(p->x, p->y) <= G.Eps)
				return 2;
		if (v->count < 3)
			return 0;
		if (testBounds)
		{
			double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue, m = 0;
			for (int i = 0; i < v->count; i++)
			{
				x0 = Math.Min(x0, v->pts[i].x); x1 = Math.Max(x1, v->pts[i].x);
				y0 = Math.Min(y0, v->pts[i].y); y1 = Math.Max(y1, v->pts[i].y);
			}
			// an arc keeps within its sagitta of the chord, a major arc within its diameter of the ends
			for (int i = 0; i < n; i++)
			{
				Arc s = v->RingSeg(i);
				if (s.Bent)
					m = Math.Max(m, Math.Abs(s.curvature) <= s.Chord / 2 ? Math.Abs(s.curvature) : 2 * s.Radius);
			}
			if (p->x < x0 - m || p->x > x1 + m || p->y < y0 - m || p->y > y1 + m)
				return 0;
		}
		bool inside = false;
		Point3d c;
		for (int i = 0; i < n; i++)
		{
			Arc s = v->RingSeg(i);
			if (((VidLib.Line*)&s)->DownCrossing2dSpecial(p, &c) != 0)
				inside = !inside;
			if (s.InSegment(p->x, p->y))
				inside = !inside;
		}
		return inside ? 1 : 0;
	}

	// Finds a point strictly inside the ring: on scan lines between the heights of the vertices and of
	// points along the arcs, midway between crossings, checked against the ring itself.
	public static bool PolyLine_APointInside(VidLib.PolyLine* p, Point3d* r)
	{
		VertexContainer* v = V(p);
		var ring = new List<Point3d>();
		for (int i = 0; i < v->RingSegs; i++)
		{
			Arc s = v->RingSeg(i);
			ring.Add(s.P1);
			for (int k = 1; s.Bent && k < 16; k++)
			{
				Point3d c = s.Center;
				double a = s.StartAngle + Math.Sign(s.curvature) * s.Theta * k / 16;
				ring.Add(new Point3d(c.x + s.Radius * Math.Cos(a), c.y + s.Radius * Math.Sin(a), c.z));
			}
		}
		var ys = ring.Select(q => q.y).OrderBy(y => y).ToList();
		for (int j = 1; j < ys.Count; j++)
		{
			double y = (ys[j] + ys[j - 1]) / 2;
			if (ys[j] - ys[j - 1] <= G.Eps)
				continue;
			var xs = new List<double>();
			for (int i = 0; i < ring.Count; i++)
			{
				Point3d a = ring[i], b = ring[(i + 1) % ring.Count];
				if ((a.y > y) != (b.y > y))
					xs.Add(a.x + (y - a.y) * (b.x - a.x) / (b.y - a.y));
			}
			xs.Sort();
			for (int i = 0; i + 1 < xs.Count; i += 2)
			{
				Point3d c = new Point3d((xs[i] + xs[i + 1]) / 2, y, v->pts[0].z);
				if (xs[i + 1] - xs[i] > G.Eps && PolyArc_PointInPoly((VidLib.PolyArc*)p, &c, false, true) == 1)
				{
					*r = c;
					return true;
				}
			}
		}
		return false;
	}

	public static int PolyLine_Crosses(VidLib.PolyLine* p, VidLib.Line* l)
	{
		Point3d c;
		return PolyLine_CrossesAtPnt(p, l, &c, false, null);
	}

	// The crossing of l with the polyline's segments that is nearest to l's point1 (PointContainment of
	// Line.Crossing2d, Outside when none); c gets its point, z from the polyline (ip) or from l, idx the segment.
	public static int PolyLine_CrossesAtPnt(VidLib.PolyLine* p, VidLib.Line* l, Point3d* c, bool ip, int* idx)
	{
		VertexContainer* v = V(p);
		int res = 0, at = -1;
		double best = double.MaxValue, bu = 0;
		for (int i = 0; i < v->count - 1; i++)
		{
			VidLib.Line s = default;
			s.Set(v->pts[i], v->pts[i + 1]);
			int r = l->Cross2d(&s, true, out double t, out double u);
			if (r != 0 && t < best)
			{
				best = t;
				bu = u;
				res = r;
				at = i;
			}
		}
		if (idx != null)
			*idx = at;
		if (at >= 0)
		{
			Point3d q = l->At(best);
			VidLib.Line s = default;
			s.Set(v->pts[at], v->pts[at + 1]);
			*c = new Point3d(q.x, q.y, ip ? s.At(bu).z : q.z);
		}
		return res;
	}

	// Drops inner vertices where the direction turns by at most maxDecl (radians; with b3d the slope too)
	// and the joined segment stays within maxLen (0: any length). Works on vertices from..to (to 0: the last).
	// Arc segments stay. Returns the number of vertices dropped.
	public static int PolyLine_Simplify(VidLib.PolyLine* p, double maxDecl, double maxLen, bool b3d, int from, int to)
	{
		VertexContainer* v = V(p);
		int last = to <= 0 || to >= v->count ? v->count - 1 : to;
		int k = Math.Max(from, 0), i = k + 1, removed = 0;
		while (i < last)
		{
			Point3d* a = v->pts + k, b = v->pts + i, c = v->pts + i + 1;
			double d = Math.Abs(G.Norm(b->angle(c) - a->angle(b) + Math.PI) - Math.PI);
			if (b3d)
				d = Math.Max(d, Math.Abs(Math.Atan2(c->z - b->z, b->distanceToXY(c)) - Math.Atan2(b->z - a->z, a->distanceToXY(b))));
			bool straight = !v->Seg(k).Bent && !v->Seg(i).Bent;
			if (straight && d <= maxDecl && (maxLen <= 0 || a->distanceToXY(c) <= maxLen))
			{
				v->RemoveAt(i);
				last--;
				removed++;
			}
			else
			{
				k = i;
				i++;
			}
		}
		return removed;
	}

	public static void PolyLine_RemoveSuccessiveXYDups(VidLib.PolyLine* p, double t)
	{
		VertexContainer* v = V(p);
		for (int i = 1; i < v->count;)
		{
			if (v->pts[i - 1].distanceToXY(v->pts + i) <= t)
			{
				v->curv[i - 1] = v->curv[i];
				v->RemoveAt(i);
			}
			else
				i++;
		}
	}

	public static void PolyLine_Rotate(VidLib.PolyLine* p, Point3d* b, double a, double z)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			v->pts[i].rotate(b, a, z);
	}

	public static void PolyLine_Rotate(VidLib.PolyLine* p, double a)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			v->pts[i].rotate(a);
	}

	public static void PolyLine_RotateAboutAxis(VidLib.PolyLine* p, VidLib.Line* a, double t)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			VidLib.Line.RotateAbout(v->pts + i, a, t);
	}

	public static void PolyLine_RotateAboutAxis(VidLib.PolyLine* p, Point3d* a, double t)
	{
		VertexContainer* v = V(p);
		for (int i = 0; i < v->count; i++)
			v->pts[i].rotateAboutAxis(a, t);
	}

	// Same vertices and curvatures in the same order.
	public static bool PolyLine_Equals(VidLib.PolyLine* a, VidLib.PolyLine* b)
	{
		VertexContainer* v = V(a), w = V(b);
		if (v->count != w->count)
			return false;
		for (int i = 0; i < v->count; i++)
			if (!v->Same(i, w->pts + i) || Math.Abs(v->curv[i] - w->curv[i]) > G.Eps)
				return false;
		return true;
	}

	public static double Arc_get_Curvature(Arc* a) => a->curvature;
	public static void Arc_set_Curvature(Arc* a, double v) => a->curvature = v;
	public static double Arc_get_Bulge(Arc* a) => a->Bulge;
	public static void Arc_set_Bulge(Arc* a, double v) => a->curvature = Arc_CalculateCurvature(v, a->Chord);
	public static double Arc_CalculateCurvature(double b, double l) => b * l / 2;
	public static bool Arc_IsBent(Arc* a) => a->Bent;

	// The arc lies on the left of its chord (runs clockwise).
	public static bool Arc_Leftish(Arc* a) => a->curvature < 0;

	public static bool Arc_RightSide(Arc* a, Point3d* p) => a->Side(p, false) == 1;

	// Within the pie between the centre and the arc.
	public static bool Arc_IsOnSector(Arc* a, Point3d* p)
	{
		if (!a->Bent)
			return false;
		Point3d c = a->Center;
		return G.DistXY(p->x, p->y, c.x, c.y) <= a->Radius + G.Eps && a->InSpan(p->x, p->y);
	}

	// Seen from the centre (along the chord when straight), p falls within the arc's extent.
	public static bool Arc_IsInsideSpan(Arc* a, Point3d* p)
	{
		if (a->Bent)
			return a->InSpan(p->x, p->y);
		double c = a->Chord, t = ((p->x - a->_vp1._x) * (a->_vp2._x - a->_vp1._x) + (p->y - a->_vp1._y) * (a->_vp2._y - a->_vp1._y)) / (c * c);
		return t >= 0 && t <= 1;
	}

	public static int Arc_Side(Arc* a, Point3d* p, bool b) => a->Side(p, b);
	public static double Arc_get_Radius(Arc* a) => a->Radius;

	// Direction of travel at point1.
	public static double Arc_get_TangentAngle(Arc* a)
		=> G.Norm(((VidLib.Line*)a)->Angle() - Math.Sign(a->curvature) * a->Theta / 2);

	public static double Arc_get_CenterAngle(Arc* a) => a->Theta;
	public static double Arc_get_StartAngle(Arc* a) => a->StartAngle;
	public static double Arc_get_EndAngle(Arc* a) => a->EndAngle;
	public static double Arc_StraightLength(Arc* a) => a->Chord;
	public static double Arc_Area(Arc* a) => a->SegmentArea;

	public static void Arc_get_Center(Arc* a, Point3d* c) => *c = a->Center;

	public static void Line_StartsAt(VidLib.Line* l, Point3d* p) => l->set_point1(p);
	public static void Line_EndsAt(VidLib.Line* l, Point3d* p) => l->set_point2(p);

	public static void Circle_SetCenter(Circle* c, Point3d* p) => c->center = *p;
	public static double Circle_Radius(Circle* c) => c->radius;
	public static double Circle_Area(Circle* c) => Math.PI * c->radius * c->radius;
	public static double Circle_Circumference(Circle* c) => 2 * Math.PI * c->radius;

	public static int Circle_PointInPoly(Circle* c, Point3d* p, bool b)
	{
		double d = c->center.distanceToXY(p);
		if (b && Math.Abs(d - c->radius) <= G.Eps)
			return 2;
		return d < c->radius ? 1 : 0;
	}
}

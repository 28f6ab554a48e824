// Stands in for the CAD engine's geometry value types (VectorDraw.Geometry): point lists and boxes.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
	public partial class gPoints : vdArray<gPoint>
	{
		public gPoints() { }
		public gPoints(IEnumerable<gPoint> pts) : base(pts) { }

		public Box GetBox()
		{
			Box b = new Box();
			foreach (gPoint p in this) b.AddPoint(p);
			return b;
		}
		public bool IsClosed()
		{
			return Count > 2 && this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality);
		}
		public void makeClosed()
		{
			if (Count > 0 && !IsClosed()) Add(new gPoint(this[0]));
		}
		public void RemoveEqualPoints()
		{
			for (int i = Count - 1; i > 0; i--)
				if (this[i].AreEqual(this[i - 1], Globals.DefaultPointEquality)) RemoveAt(i);
		}
		/// <summary>Signed area on the XY plane (positive when counter-clockwise).</summary>
		public double Area()
		{
			double a = 0;
			for (int i = 0; i < Count; i++)
			{
				gPoint p = this[i], q = this[(i + 1) % Count];
				a += p.x * q.y - q.x * p.y;
			}
			return a / 2;
		}
		public double Length()
		{
			double l = 0;
			for (int i = 1; i < Count; i++) l += this[i - 1].Distance3D(this[i]);
			return l;
		}
		public gPoints Clone()
		{
			gPoints r = new gPoints();
			foreach (gPoint p in this) r.Add(new gPoint(p));
			return r;
		}
	}

	public partial class Box
	{
		gPoint mMin = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue);
		gPoint mMax = new gPoint(double.MinValue, double.MinValue, double.MinValue);

		public Box() { }
		public Box(Box b) { if (b != null && !b.IsEmpty) { mMin = new gPoint(b.mMin); mMax = new gPoint(b.mMax); } }
		public Box(gPoint a, gPoint b) { AddPoint(a); AddPoint(b); }

		public bool IsEmpty { get { return mMin.x > mMax.x; } }
		public gPoint Min { get { return mMin; } }
		public gPoint Max { get { return mMax; } }
		public double Left { get { return mMin.x; } }
		public double Right { get { return mMax.x; } }
		public double Bottom { get { return mMin.y; } }
		public double Top { get { return mMax.y; } }
		public double Width { get { return IsEmpty ? 0 : mMax.x - mMin.x; } }
		public double Height { get { return IsEmpty ? 0 : mMax.y - mMin.y; } }
		public gPoint UpperLeft { get { return new gPoint(mMin.x, mMax.y, mMax.z); } }
		public gPoint LowerRight { get { return new gPoint(mMax.x, mMin.y, mMin.z); } }
		public gPoint MidPoint { get { return gPoint.MidPoint(mMin, mMax); } }

		public void AddPoint(gPoint p)
		{
			mMin.x = Math.Min(mMin.x, p.x); mMin.y = Math.Min(mMin.y, p.y); mMin.z = Math.Min(mMin.z, p.z);
			mMax.x = Math.Max(mMax.x, p.x); mMax.y = Math.Max(mMax.y, p.y); mMax.z = Math.Max(mMax.z, p.z);
		}
		public void AddBox(Box b)
		{
			if (b == null || b.IsEmpty) return;
			AddPoint(b.mMin);
			AddPoint(b.mMax);
		}
		public void AddWidth(double w)
		{
			if (IsEmpty) return;
			mMin -= new gPoint(w, w, 0);
			mMax += new gPoint(w, w, 0);
		}
		public bool PointInBox(gPoint p)
		{
			return !IsEmpty && p.x >= mMin.x && p.x <= mMax.x && p.y >= mMin.y && p.y <= mMax.y;
		}
		public void TransformBy(Matrix m)
		{
			if (IsEmpty) return;
			gPoint a = mMin, b = mMax;
			mMin = new gPoint(double.MaxValue, double.MaxValue, double.MaxValue);
			mMax = new gPoint(double.MinValue, double.MinValue, double.MinValue);
			foreach (gPoint c in new gPoint[] { new gPoint(a.x, a.y, a.z), new gPoint(b.x, a.y, a.z), new gPoint(a.x, b.y, a.z), new gPoint(b.x, b.y, a.z),
				new gPoint(a.x, a.y, b.z), new gPoint(b.x, a.y, b.z), new gPoint(a.x, b.y, b.z), new gPoint(b.x, b.y, b.z) })
				AddPoint(m.Transform(c));
		}
	}
}

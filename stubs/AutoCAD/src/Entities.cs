// Stands in for the CAD host's entities (Autodesk.AutoCAD.DatabaseServices.Entity, Line, Arc, Circle,
// Polyline, Polyline2d, DBText, DBPoint, BlockReference) with their intersection in the XY plane.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using AcException = Autodesk.AutoCAD.Runtime.Exception;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum Intersect { OnBothOperands = 0, ExtendThis = 1, ExtendArgument = 2, ExtendBoth = 3 }

	public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
	public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }

	/// <summary>A piece of a curve: a segment (or a whole line) from A to B, or an arc around C counterclockwise from A0 to A1.</summary>
	internal struct Seg
	{
		public bool IsArc, Unbounded;
		public Point3d A, B, C;
		public double R, A0, A1;

		public static Seg Line(Point3d a, Point3d b, bool unbounded) { return new Seg { A = a, B = b, Unbounded = unbounded }; }
		public static Seg Arc(Point3d c, double r, double a0, double a1, bool full) { return new Seg { IsArc = true, C = c, R = r, A0 = a0, A1 = a1, Unbounded = full }; }
	}

	public abstract class Entity : DBObject
	{
		const double Eps = 1e-9;
		string layer = "0";

		public string Layer
		{
			get { return layer; }
			set { LayerId = LayerTable()[value]; }
		}

		public ObjectId LayerId
		{
			get { var t = LayerTable(); return t != null && t.Has(layer) ? t[layer] : ObjectId.Null; }
			set { AssertWrite(); layer = ((SymbolTableRecord)value.Database.Find(value.Handle)).Name; }
		}

		/// <summary>
		/// doSubents is ignored here, whereas in AutoCAD a true value also sets the layer of the
		/// entity's sub-entities.
		/// </summary>
		public void SetLayerId(ObjectId layerId, bool doSubents) { LayerId = layerId; }

		LayerTable LayerTable()
		{
			Database db = Database ?? HostApplicationServices.WorkingDatabase;
			return db == null ? null : (LayerTable)db.Find(db.LayerTableId.Handle);
		}

		int colorIndex = 256;
		Colors.Color color;

		public int ColorIndex
		{
			get { return colorIndex; }
			set { colorIndex = value; color = null; }
		}

		public Colors.Color Color
		{
			get { return color ?? Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)colorIndex); }
			set { color = value; colorIndex = value.ColorIndex; }
		}

		public string Linetype { get; set; } = "ByLayer";
		public double LinetypeScale { get; set; } = 1.0;
		public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;

		/// <summary>Moves, turns or scales the entity; kinds that cannot be transformed throw.</summary>
		public virtual void TransformBy(Matrix3d transform) { throw new AcException(ErrorStatus.NotApplicable); }

		internal static double TurnOf(Matrix3d m) { return Math.Atan2(m[1, 0], m[0, 0]); }
		internal static double ScaleOf(Matrix3d m) { return Math.Sqrt(m[0, 0] * m[0, 0] + m[1, 0] * m[1, 0]); }

		internal virtual IEnumerable<Seg> Segments(bool extend) { return Enumerable.Empty<Seg>(); }
		internal virtual IEnumerable<Point3d> ExtentPoints()
		{
			foreach (Seg s in Segments(false))
				if (!s.IsArc) { yield return s.A; yield return s.B; }
				else
				{
					yield return Polar(s.C, s.R, s.A0);
					yield return Polar(s.C, s.R, s.A1);
					for (int q = 0; q < 4; q++)
						if (OnArc(s, q * Math.PI / 2)) yield return Polar(s.C, s.R, q * Math.PI / 2);
				}
		}

		/// <summary>Distance in the XY plane from p to the entity, for picking.</summary>
		internal virtual double DistanceTo(Point3d p)
		{
			double best = double.MaxValue;
			foreach (Seg s in Segments(false))
			{
				double d;
				if (s.IsArc)
				{
					double a = Math.Atan2(p.Y - s.C.Y, p.X - s.C.X);
					double dc = Math.Sqrt(Sq(p.X - s.C.X) + Sq(p.Y - s.C.Y));
					d = OnArc(s, a) ? Math.Abs(dc - s.R)
						: Math.Min(Dist2d(p, Polar(s.C, s.R, s.A0)), Dist2d(p, Polar(s.C, s.R, s.A1)));
				}
				else
				{
					double dx = s.B.X - s.A.X, dy = s.B.Y - s.A.Y, l2 = dx * dx + dy * dy;
					double t = l2 < Eps ? 0 : Math.Max(0, Math.Min(1, ((p.X - s.A.X) * dx + (p.Y - s.A.Y) * dy) / l2));
					d = Dist2d(p, new Point3d(s.A.X + t * dx, s.A.Y + t * dy, 0));
				}
				best = Math.Min(best, d);
			}
			return best;
		}

		public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, long thisGraphicSystemMarker, long otherGraphicSystemMarker)
		{
			Intersections(entityPointer, intersectType, null, points);
		}

		public void IntersectWith(Entity entityPointer, Intersect intersectType, Plane projectionPlane, Point3dCollection points, long thisGraphicSystemMarker, long otherGraphicSystemMarker)
		{
			Intersections(entityPointer, intersectType, projectionPlane, points);
		}

		public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, int thisGraphicSystemMarker, int otherGraphicSystemMarker)
		{
			Intersections(entityPointer, intersectType, null, points);
		}

		public void IntersectWith(Entity entityPointer, Intersect intersectType, Plane projectionPlane, Point3dCollection points, int thisGraphicSystemMarker, int otherGraphicSystemMarker)
		{
			Intersections(entityPointer, intersectType, projectionPlane, points);
		}

		/// <summary>
		/// Intersections computed in the XY plane. ExtendThis/ExtendArgument/ExtendBoth make a line infinite and an arc
		/// a full circle. Points take the Z of this entity, or the Z of the projection plane when one is given.
		/// </summary>
		void Intersections(Entity other, Intersect type, Plane plane, Point3dCollection points)
		{
			// AutoCAD intersects in 3D when no plane is given, so curves at different Z that meet
			// only in plan give no points there but do give points here.
			bool extThis = type == Intersect.ExtendThis || type == Intersect.ExtendBoth;
			bool extOther = type == Intersect.ExtendArgument || type == Intersect.ExtendBoth;
			var found = new List<Point3d>();
			foreach (Seg s1 in Segments(extThis))
				foreach (Seg s2 in other.Segments(extOther))
					foreach (Point3d p in Cross(s1, s2))
					{
						Point3d q = plane == null ? p : new Point3d(p.X, p.Y, plane.PointOnPlane.Z);
						if (!found.Any(f => Dist2d(f, q) < 1e-7)) found.Add(q);
					}
			foreach (Point3d p in found) points.Add(p);
		}

		static IEnumerable<Point3d> Cross(Seg s1, Seg s2)
		{
			if (!s1.IsArc && !s2.IsArc)
			{
				double d1x = s1.B.X - s1.A.X, d1y = s1.B.Y - s1.A.Y, d2x = s2.B.X - s2.A.X, d2y = s2.B.Y - s2.A.Y;
				double den = d1x * d2y - d1y * d2x;
				if (Math.Abs(den) < Eps) yield break;
				double wx = s2.A.X - s1.A.X, wy = s2.A.Y - s1.A.Y;
				double t = (wx * d2y - wy * d2x) / den, u = (wx * d1y - wy * d1x) / den;
				if (InRange(s1, t) && InRange(s2, u)) yield return At(s1, t);
			}
			else if (!s1.IsArc)
			{
				foreach (double t in LineCircle(s1, s2))
					if (InRange(s1, t)) yield return At(s1, t);
			}
			else if (!s2.IsArc)
			{
				foreach (double t in LineCircle(s2, s1))
					if (InRange(s2, t)) { Point3d p = At(s2, t); yield return new Point3d(p.X, p.Y, s1.C.Z); }
			}
			else
			{
				double dx = s2.C.X - s1.C.X, dy = s2.C.Y - s1.C.Y, d = Math.Sqrt(dx * dx + dy * dy);
				if (d < Eps || d > s1.R + s2.R + Eps || d < Math.Abs(s1.R - s2.R) - Eps) yield break;
				double a = (s1.R * s1.R - s2.R * s2.R + d * d) / (2 * d), h = Math.Sqrt(Math.Max(0, s1.R * s1.R - a * a));
				double mx = s1.C.X + a * dx / d, my = s1.C.Y + a * dy / d;
				var cands = h < 1e-9 ? new[] { new Point3d(mx, my, s1.C.Z) }
					: new[] { new Point3d(mx - h * dy / d, my + h * dx / d, s1.C.Z), new Point3d(mx + h * dy / d, my - h * dx / d, s1.C.Z) };
				foreach (Point3d p in cands)
					if (OnArc(s1, Math.Atan2(p.Y - s1.C.Y, p.X - s1.C.X)) && OnArc(s2, Math.Atan2(p.Y - s2.C.Y, p.X - s2.C.X)))
						yield return p;
			}
		}

		// Parameters t along line s where it meets the circle of arc c, kept only where the point lies on the arc.
		static IEnumerable<double> LineCircle(Seg s, Seg c)
		{
			double dx = s.B.X - s.A.X, dy = s.B.Y - s.A.Y, fx = s.A.X - c.C.X, fy = s.A.Y - c.C.Y;
			double a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), cc = fx * fx + fy * fy - c.R * c.R;
			double disc = b * b - 4 * a * cc;
			if (a < Eps || disc < -Eps) yield break;
			double sq = Math.Sqrt(Math.Max(0, disc));
			var ts = sq < 1e-9 ? new[] { -b / (2 * a) } : new[] { (-b - sq) / (2 * a), (-b + sq) / (2 * a) };
			foreach (double t in ts)
				if (OnArc(c, Math.Atan2(s.A.Y + t * dy - c.C.Y, s.A.X + t * dx - c.C.X))) yield return t;
		}

		static bool InRange(Seg s, double t) { return s.Unbounded || (t >= -1e-9 && t <= 1 + 1e-9); }
		static Point3d At(Seg s, double t) { return new Point3d(s.A.X + t * (s.B.X - s.A.X), s.A.Y + t * (s.B.Y - s.A.Y), s.A.Z + t * (s.B.Z - s.A.Z)); }

		internal static bool OnArc(Seg s, double angle)
		{
			if (s.Unbounded) return true;
			double sweep = Norm(s.A1 - s.A0);
			return Norm(angle - s.A0) <= sweep + 1e-9 || Norm(angle - s.A0) >= 2 * Math.PI - 1e-9;
		}

		internal static double Norm(double a) { a %= 2 * Math.PI; return a < 0 ? a + 2 * Math.PI : a; }
		internal static Point3d Polar(Point3d c, double r, double a) { return new Point3d(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a), c.Z); }
		static double Sq(double v) { return v * v; }
		static double Dist2d(Point3d a, Point3d b) { return Math.Sqrt(Sq(a.X - b.X) + Sq(a.Y - b.Y)); }
	}

	public abstract class Curve : Entity { }

	public class Line : Curve
	{
		public Line() { }
		public Line(Point3d pointer1, Point3d pointer2) { StartPoint = pointer1; EndPoint = pointer2; }
		public Point3d StartPoint { get; set; }
		public Point3d EndPoint { get; set; }
		internal override IEnumerable<Seg> Segments(bool extend) { yield return Seg.Line(StartPoint, EndPoint, extend); }
		/// <summary>
		/// Neither this nor any property setter of Line, Circle, Arc, DBText, DBPoint or
		/// BlockReference checks that the entity is open for write, whereas AutoCAD throws
		/// NotOpenForWrite for an entity opened only for read.
		/// </summary>
		public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
	}

	public class Circle : Curve
	{
		public Circle() { }
		/// <summary>
		/// The normal is ignored, so every circle here lies parallel to XY, whereas AutoCAD keeps
		/// the normal and can tilt the circle.
		/// </summary>
		public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Radius = radius; }
		public Point3d Center { get; set; }
		public double Radius { get; set; }
		internal override IEnumerable<Seg> Segments(bool extend) { yield return Seg.Arc(Center, Radius, 0, 0, true); }
		public override void TransformBy(Matrix3d m) { Center = Center.TransformBy(m); Radius *= ScaleOf(m); }
	}

	public class Arc : Curve
	{
		public Arc() { }
		public Arc(Point3d center, double radius, double startAngle, double endAngle)
		{
			Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle;
		}
		public Point3d Center { get; set; }
		public double Radius { get; set; }
		public double StartAngle { get; set; }
		public double EndAngle { get; set; }
		public Point3d StartPoint { get { return Polar(Center, Radius, StartAngle); } }
		public Point3d EndPoint { get { return Polar(Center, Radius, EndAngle); } }
		internal override IEnumerable<Seg> Segments(bool extend) { yield return Seg.Arc(Center, Radius, StartAngle, EndAngle, extend); }
		public override void TransformBy(Matrix3d m)
		{
			Center = Center.TransformBy(m); Radius *= ScaleOf(m); StartAngle = Norm(StartAngle + TurnOf(m)); EndAngle = Norm(EndAngle + TurnOf(m));
		}
	}

	/// <summary>Lightweight polyline: 2D vertices at one elevation, each with the bulge and widths of the segment that starts there.</summary>
	public class Polyline : Curve
	{
		class Vertex { public Point2d P; public double Bulge, StartWidth, EndWidth; }
		readonly List<Vertex> vertices = new List<Vertex>();

		public Polyline() { }
		public Polyline(int vertices) { }

		public int NumberOfVertices { get { return vertices.Count; } }
		public bool Closed { get; set; }
		public double Elevation { get; set; }
		public bool Plinegen { get; set; }
		public bool HasBulges { get { return vertices.Any(v => v.Bulge != 0); } }

		public double ConstantWidth
		{
			get { return vertices.Count == 0 ? 0 : vertices[0].StartWidth; }
			set { AssertWrite(); foreach (Vertex v in vertices) v.StartWidth = v.EndWidth = value; }
		}

		Vertex At(int index)
		{
			if (index < 0 || index >= vertices.Count) throw new AcException(ErrorStatus.InvalidInput);
			return vertices[index];
		}

		public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
		{
			AssertWrite();
			if (index < 0 || index > vertices.Count) throw new AcException(ErrorStatus.InvalidInput);
			vertices.Insert(index, new Vertex { P = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
		}

		public void RemoveVertexAt(int index) { AssertWrite(); At(index); vertices.RemoveAt(index); }
		public Point2d GetPoint2dAt(int index) { return At(index).P; }
		public Point3d GetPoint3dAt(int index) { return new Point3d(At(index).P.X, At(index).P.Y, Elevation); }
		public double GetBulgeAt(int index) { return At(index).Bulge; }
		public void SetBulgeAt(int index, double bulge) { AssertWrite(); At(index).Bulge = bulge; }
		public double GetStartWidthAt(int index) { return At(index).StartWidth; }
		public double GetEndWidthAt(int index) { return At(index).EndWidth; }
		public void SetStartWidthAt(int index, double startWidth) { AssertWrite(); At(index).StartWidth = startWidth; }
		public void SetEndWidthAt(int index, double endWidth) { AssertWrite(); At(index).EndWidth = endWidth; }

		public override void TransformBy(Matrix3d m)
		{
			AssertWrite();
			foreach (Vertex v in vertices)
			{
				Point3d p = new Point3d(v.P.X, v.P.Y, Elevation).TransformBy(m);
				v.P = new Point2d(p.X, p.Y);
			}
			if (vertices.Count > 0) Elevation = new Point3d(vertices[0].P.X, vertices[0].P.Y, Elevation).TransformBy(m).Z;
		}

		internal override DBObject Copy()
		{
			var c = (Polyline)base.Copy();
			typeof(Polyline).GetField("vertices", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.SetValue(c, vertices.Select(v => new Vertex { P = v.P, Bulge = v.Bulge, StartWidth = v.StartWidth, EndWidth = v.EndWidth }).ToList());
			return c;
		}

		internal override IEnumerable<Seg> Segments(bool extend)
		{
			int n = Closed ? vertices.Count : vertices.Count - 1;
			for (int i = 0; i < n; i++)
			{
				Point3d a = GetPoint3dAt(i), b = GetPoint3dAt((i + 1) % vertices.Count);
				double bulge = vertices[i].Bulge;
				if (bulge == 0) { yield return Seg.Line(a, b, false); continue; }
				// bulge = tan(sweep/4); the centre lies left of the chord for a counterclockwise arc (bulge > 0).
				double theta = 4 * Math.Atan(bulge), cx = b.X - a.X, cy = b.Y - a.Y, c = Math.Sqrt(cx * cx + cy * cy);
				double r = c / (2 * Math.Sin(theta / 2)), off = r * Math.Cos(theta / 2);
				var center = new Point3d((a.X + b.X) / 2 - off * cy / c, (a.Y + b.Y) / 2 + off * cx / c, Elevation);
				double aa = Math.Atan2(a.Y - center.Y, a.X - center.X), ab = Math.Atan2(b.Y - center.Y, b.X - center.X);
				yield return bulge > 0 ? Seg.Arc(center, Math.Abs(r), aa, ab, false) : Seg.Arc(center, Math.Abs(r), ab, aa, false);
			}
		}
	}


	public class DBText : Entity
	{
		public Point3d Position { get; set; }
		public Point3d AlignmentPoint { get; set; }
		public string TextString { get; set; } = "";
		public double Height { get; set; } = 2.5;
		public double Rotation { get; set; }
		public double WidthFactor { get; set; } = 1.0;
		public TextHorizontalMode HorizontalMode { get; set; }
		public TextVerticalMode VerticalMode { get; set; }
		/// <summary>
		/// Only the insertion point counts toward the drawing extents here, whereas AutoCAD's
		/// extents cover the whole text box.
		/// </summary>
		internal override IEnumerable<Point3d> ExtentPoints() { yield return Position; }
		internal override double DistanceTo(Point3d p) { return Math.Sqrt(Math.Pow(p.X - Position.X, 2) + Math.Pow(p.Y - Position.Y, 2)); }
		public override void TransformBy(Matrix3d m)
		{
			Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m); Rotation += TurnOf(m); Height *= ScaleOf(m);
		}
	}

	public class DBPoint : Entity
	{
		public DBPoint() { }
		public DBPoint(Point3d position) { Position = position; }
		public Point3d Position { get; set; }
		internal override IEnumerable<Point3d> ExtentPoints() { yield return Position; }
		internal override double DistanceTo(Point3d p) { return Math.Sqrt(Math.Pow(p.X - Position.X, 2) + Math.Pow(p.Y - Position.Y, 2)); }
		public override void TransformBy(Matrix3d m) { Position = Position.TransformBy(m); }
	}

	public class BlockReference : Entity
	{
		public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
		public Point3d Position { get; set; }
		public ObjectId BlockTableRecord { get; set; }
		public double Rotation { get; set; }
		public Scale3d ScaleFactors { get; set; } = new Scale3d(1, 1, 1);
		public AttributeCollection AttributeCollection { get; private set; } = new AttributeCollection();
		public string Name { get { return BlockTableRecord.IsValid ? ((SymbolTableRecord)BlockTableRecord.Database.Find(BlockTableRecord.Handle)).Name : ""; } }

		/// <summary>Block coordinates to drawing: scale, then rotate about Z, then move to the insertion point.</summary>
		public Matrix3d BlockTransform
		{
			get
			{
				var scale = new Matrix3d(new double[] { ScaleFactors.X, 0, 0, 0, 0, ScaleFactors.Y, 0, 0, 0, 0, ScaleFactors.Z, 0, 0, 0, 0, 1 });
				return Matrix3d.Displacement(Position - Point3d.Origin) * Matrix3d.Rotation(Rotation, new Vector3d(0, 0, 1), Point3d.Origin) * scale;
			}
		}

		public override void TransformBy(Matrix3d m)
		{
			Position = Position.TransformBy(m);
			Rotation += TurnOf(m);
			double s = ScaleOf(m);
			ScaleFactors = new Scale3d(ScaleFactors.X * s, ScaleFactors.Y * s, ScaleFactors.Z * s);
		}

		internal override void OnAdded() { AttributeCollection.owner = this; }
		/// <summary>
		/// Only the insertion point counts toward the drawing extents here, whereas AutoCAD's
		/// extents cover the transformed geometry of the block's entities.
		/// </summary>
		internal override IEnumerable<Point3d> ExtentPoints() { yield return Position; }
		internal override double DistanceTo(Point3d p) { return Math.Sqrt(Math.Pow(p.X - Position.X, 2) + Math.Pow(p.Y - Position.Y, 2)); }
	}
}

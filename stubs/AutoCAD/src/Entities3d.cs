// Stands in for more of the CAD host's drawing objects (Autodesk.AutoCAD.DatabaseServices): polylines with
// vertex objects, hatches, block attributes, regions and solids, object collections, views, line weights and
// DXF group codes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using AcException = Autodesk.AutoCAD.Runtime.Exception;
using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;

namespace Autodesk.AutoCAD.DatabaseServices
{
	public enum LineWeight
	{
		ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9,
		LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30,
		LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70,
		LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120,
		LineWeight140 = 140, LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211,
	}

	public enum DxfCode { Operator = -4, Start = 0, Text = 1, LayerName = 8, ExtendedDataRegAppName = 1001 }

	public enum Poly3dType { SimplePoly = 0, QuadSplinePoly = 1, CubicSplinePoly = 2 }
	public enum HatchLoopTypes { Default = 0, External = 1, Polyline = 2, Derived = 4, Textbox = 8, Outermost = 16 }
	public enum HatchPatternType { UserDefined = 0, PreDefined = 1, CustomDefined = 2 }

	/// <summary>Used by callers only as a name.</summary>
	public sealed class DynamicProperties { }

	public class ObjectIdCollection : IEnumerable
	{
		readonly List<ObjectId> ids = new List<ObjectId>();
		public int Add(ObjectId value) { ids.Add(value); return ids.Count - 1; }
		public int Count { get { return ids.Count; } }
		public ObjectId this[int index] { get { return ids[index]; } }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class DBObjectCollection : Runtime.DisposableWrapper, IEnumerable
	{
		readonly List<DBObject> items = new List<DBObject>();
		public int Add(DBObject value) { items.Add(value); return items.Count - 1; }
		public int Count { get { return items.Count; } }
		public DBObject this[int index] { get { return items[index]; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>Owns sub-objects (vertices) that enter the database with it.</summary>
	public abstract class VertexOwner : Curve, IEnumerable
	{
		internal readonly List<DBObject> vertices = new List<DBObject>();
		public bool Closed { get; set; }

		internal override void OnAdded() { foreach (DBObject v in vertices) Database.Add(v, ObjectId); }

		internal ObjectId AppendVertexObject(DBObject v)
		{
			AssertWrite();
			vertices.Add(v);
			return ObjectId.IsNull ? ObjectId.Null : Database.Add(v, ObjectId);
		}

		internal abstract Point3d PositionOf(DBObject v);

		public IEnumerator GetEnumerator() { return vertices.Select(v => v.ObjectId).GetEnumerator(); }

		internal override IEnumerable<Seg> Segments(bool extend)
		{
			int n = Closed ? vertices.Count : vertices.Count - 1;
			for (int i = 0; i < n; i++)
				yield return Seg.Line(PositionOf(vertices[i]), PositionOf(vertices[(i + 1) % vertices.Count]), false);
		}
	}

	public class PolylineVertex3d : DBObject
	{
		public PolylineVertex3d() { }
		public PolylineVertex3d(Point3d position) { Position = position; }
		public Point3d Position { get; set; }
	}

	public class Polyline3d : VertexOwner
	{
		public Polyline3d() { }
		/// <summary>
		/// The type argument is ignored, so every vertex stays a plain point and every segment
		/// stays straight, whereas AutoCAD builds the quadratic or cubic spline fit that the
		/// Poly3dType asks for.
		/// </summary>
		public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
		{
			foreach (Point3d p in vertices) this.vertices.Add(new PolylineVertex3d(p));
			Closed = closed;
		}
		public ObjectId AppendVertex(PolylineVertex3d vertexToAdd) { return AppendVertexObject(vertexToAdd); }
		internal override Point3d PositionOf(DBObject v) { return ((PolylineVertex3d)v).Position; }
		public override void TransformBy(Matrix3d m) { foreach (PolylineVertex3d v in vertices) v.Position = v.Position.TransformBy(m); }
	}

	public class Vertex2d : DBObject
	{
		public Vertex2d() { }
		/// <summary>
		/// Only the position and the bulge are kept here; the start width, end width and tangent
		/// are dropped, while AutoCAD stores all of them on the vertex.
		/// </summary>
		public Vertex2d(Point3d position, double bulge, double startWidth, double endWidth, double tangent) { Position = position; Bulge = bulge; }
		public Point3d Position { get; set; }
		public double Bulge { get; set; }
	}

	/// <summary>Old-style 2D polyline; its segments are taken as straight.</summary>
	public class Polyline2d : VertexOwner
	{
		public ObjectId AppendVertex(Vertex2d vertexToAdd) { return AppendVertexObject(vertexToAdd); }
		internal override Point3d PositionOf(DBObject v) { return ((Vertex2d)v).Position; }
		public override void TransformBy(Matrix3d m) { foreach (Vertex2d v in vertices) v.Position = v.Position.TransformBy(m); }
	}

	/// <summary>A fill bounded by loops of closed curves of the same database.</summary>
	public class Hatch : Entity
	{
		readonly List<ObjectId[]> loops = new List<ObjectId[]>();
		public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);
		public double Elevation { get; set; }
		public bool Associative { get; set; }
		public double PatternAngle { get; set; }
		public double PatternScale { get; set; } = 1.0;
		public string PatternName { get; private set; } = "";
		public HatchPatternType PatternType { get; private set; }
		public int NumberOfLoops { get { return loops.Count; } }

		public void SetHatchPattern(HatchPatternType patType, string patName) { PatternType = patType; PatternName = patName; }

		public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
		{
			var ids = dbObjIds.Cast<ObjectId>().ToArray();
			foreach (ObjectId id in ids)
			{
				var curve = id.IsValid ? id.Database.Find(id.Handle) : null;
				bool closed = curve is Circle || (curve is Polyline && ((Polyline)curve).Closed) || (curve is VertexOwner && ((VertexOwner)curve).Closed);
				if (!closed) throw new AcException(ErrorStatus.InvalidInput);
			}
			loops.Add(ids);
		}

		/// <summary>
		/// This stub only checks that at least one loop exists and computes nothing, unlike
		/// AutoCAD, which builds the hatch pattern lines from the loops in this call.
		/// </summary>
		public void EvaluateHatch(bool underEstimateNumLines)
		{
			if (loops.Count == 0) throw new AcException(ErrorStatus.InvalidInput);
		}

		/// <summary>
		/// Only the elevation follows the matrix; the normal, the loops, the pattern angle and the
		/// pattern scale stay as they were, whereas AutoCAD transforms the whole hatch.
		/// </summary>
		public override void TransformBy(Matrix3d m) { Elevation = new Point3d(0, 0, Elevation).TransformBy(m).Z; }
	}

	public class AttributeDefinition : DBText
	{
		public string Tag { get; set; } = "";
		public string Prompt { get; set; } = "";
	}

	public class AttributeReference : DBText
	{
		public string Tag { get; set; } = "";

		/// <summary>Takes tag, text and text settings of the definition, placed by the block's transform.</summary>
		public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, Matrix3d blockTransform)
		{
			Tag = attributeDefinition.Tag;
			TextString = attributeDefinition.TextString;
			Height = attributeDefinition.Height;
			Rotation = attributeDefinition.Rotation;
			WidthFactor = attributeDefinition.WidthFactor;
			HorizontalMode = attributeDefinition.HorizontalMode;
			VerticalMode = attributeDefinition.VerticalMode;
			Position = attributeDefinition.Position;
			AlignmentPoint = attributeDefinition.AlignmentPoint;
			Layer = attributeDefinition.Layer;
			TransformBy(blockTransform);
		}
	}

	/// <summary>The attributes of a block reference.</summary>
	public class AttributeCollection : IEnumerable
	{
		readonly List<ObjectId> ids = new List<ObjectId>();
		internal BlockReference owner;

		public ObjectId AppendAttribute(AttributeReference attributeToAdd)
		{
			if (owner == null) throw new AcException(ErrorStatus.NotInDatabase);
			owner.AssertWrite();
			ObjectId id = owner.Database.Add(attributeToAdd, owner.ObjectId);
			ids.Add(id);
			return id;
		}

		public int Count { get { return ids.Count; } }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	/// <summary>A planar area bounded by one closed curve.</summary>
	public class Region : Entity
	{
		internal Entity Boundary { get; private set; }

		public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
		{
			var regions = new DBObjectCollection();
			foreach (DBObject o in curveSegments)
			{
				// Each input curve must be closed on its own and open curves are skipped; AutoCAD
				// can also join open lines and arcs that meet end to end into one region.
				bool closed = o is Circle || (o is Polyline && ((Polyline)o).Closed) || (o is VertexOwner && ((VertexOwner)o).Closed);
				if (closed) regions.Add(new Region { Boundary = (Entity)o.Copy() });
			}
			if (regions.Count == 0) throw new AcException(ErrorStatus.InvalidInput);
			return regions;
		}

		internal override IEnumerable<Seg> Segments(bool extend) { return Boundary.Segments(false); }
		public override void TransformBy(Matrix3d m) { Boundary.TransformBy(m); }
	}

	/// <summary>A solid made by extruding a region along its normal (Z).</summary>
	public class Solid3d : Entity
	{
		Region profile;
		double height;

		/// <summary>
		/// The taper angle is ignored, so the walls always rise straight, whereas AutoCAD narrows
		/// or widens the profile by that angle along the extrusion.
		/// </summary>
		public void Extrude(Region region, double height, double taperAngle)
		{
			if (height == 0) throw new AcException(ErrorStatus.InvalidInput);
			profile = (Region)region.Copy();
			this.height = height;
		}

		internal override IEnumerable<Seg> Segments(bool extend) { return profile == null ? Enumerable.Empty<Seg>() : profile.Segments(false); }
		internal override IEnumerable<Point3d> ExtentPoints()
		{
			foreach (Point3d p in base.ExtentPoints()) { yield return p; yield return new Point3d(p.X, p.Y, p.Z + height); }
		}
		public override void TransformBy(Matrix3d m) { if (profile != null) profile.TransformBy(m); }
	}

	public class ViewTableRecord : SymbolTableRecord
	{
		public Point2d CenterPoint { get; set; }
		public double Height { get; set; }
		public double Width { get; set; }
	}
}

// Stands in for the CAD engine's polyline vertices (VectorDraw.Geometry.Vertex/Vertexes): points with a bulge.
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
	public partial class Vertex : gPoint
	{
		/// <summary>Tangent of a quarter of the arc's included angle to the next vertex (0: straight).</summary>
		public double Bulge;

		public Vertex() { }
		public Vertex(double x, double y, double z) : base(x, y, z) { }
		public Vertex(double x, double y, double z, double bulge) : base(x, y, z) { Bulge = bulge; }
		public Vertex(gPoint p) : base(p) { Vertex v = p as Vertex; if (v != null) Bulge = v.Bulge; }
	}

	public partial class Vertexes : vdArray<Vertex>
	{
		public Vertexes() { }
		public Vertexes(int capacity) { Capacity = capacity; }
		public Vertexes(IEnumerable<Vertex> items) : base(items) { }

		public void Add(gPoint p) { base.Add(p as Vertex ?? new Vertex(p)); }
		/// <summary>Index of the first vertex at the point, -1 when there is none.</summary>
		public int FindVertexPoint(gPoint p)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].AreEqual(p, Globals.DefaultPointEquality)) return i;
			return -1;
		}
		public gPoints ToPoints()
		{
			gPoints r = new gPoints();
			foreach (Vertex v in this) r.Add(new gPoint(v));
			return r;
		}
	}
}

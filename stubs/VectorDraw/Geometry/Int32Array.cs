// Stands in for the CAD engine's integer list (VectorDraw.Geometry.Int32Array): face indexes, grip indexes.
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
	public partial class Int32Array : vdArray<int> { }
}

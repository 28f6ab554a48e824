// Stands in for the CAD engine's object tree namespace (VectorDraw.Tree), which the plug-ins import but whose types they do not call;
// a namespace only exists in an assembly through a type, hence the empty marker class.
namespace VectorDraw.Tree
{
	internal static class NamespaceMarker
	{
	}
}

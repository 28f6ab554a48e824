// Stands in for CAD engine namespaces that the control imports but whose types it does not call (VectorDraw.Professional.Modifiers,
// .Interfaces), a namespace only existing in an assembly through a type; and the control's toolbox image type (VectorDraw.Professional.Resources.toolboximage).
namespace VectorDraw.Professional.Modifiers { internal static class NamespaceMarker { } }
namespace VectorDraw.Professional.Interfaces { internal static class NamespaceMarker { } }

namespace VectorDraw.Professional.Resources
{
	/// <summary>The type whose (absent) embedded bitmap names the control's toolbox image.</summary>
	public sealed class toolboximage { }
}

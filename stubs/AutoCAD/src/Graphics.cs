// Stands in for the CAD host's display namespaces (Autodesk.AutoCAD.GraphicsInterface, Autodesk.AutoCAD.GraphicsSystem),
// which the callers only name; each holds the one enumeration of its kind that this machine needs to name them.
namespace Autodesk.AutoCAD.GraphicsInterface
{
	public enum TransientDrawingMode { DirectShortTerm = 0, DirectTopmost = 1, Highlight = 2, Main = 3, Contrast = 4 }
}

namespace Autodesk.AutoCAD.GraphicsSystem
{
	public enum DefaultLightingType { OneLight = 0, TwoLights = 1, BackLighting = 2 }
}

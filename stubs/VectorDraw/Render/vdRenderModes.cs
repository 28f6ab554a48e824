// Stands in for the CAD engine's render base (VectorDraw.Render.vdRender): the view mode enumerations that layouts and hatches keep.
namespace VectorDraw.Render
{
	public partial class vdRender
	{
		public enum Mode
		{
			Wire2d = 0,
			Wire3d = 1,
			Hide = 2,
			Shade = 3,
			ShadeOn = 4,
		}
		public enum VdConstPerspectiveMod
		{
			PerspectOFF = 0,
			PerspectON = 1,
		}
		public enum HatchingMethod
		{
			htBoundary = 0,
		}
	}
}

/*
 * Containment codes that native integer results are cast to directly, with no mapping step.
 */
namespace VidLibNet
{
	public enum PointContainment
	{
		InsideAndOnBoundary = 5,
		OutsideAndOnBoundary = 4,
		PartlyContained = 3,
		OnBoundary = 2,
		Inside = 1,
		Outside = 0
	}
}

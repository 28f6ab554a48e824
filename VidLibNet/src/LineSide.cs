/*
 * Side of a point relative to a path; PolyArc.Side casts the native integer directly to it.
 */
namespace VidLibNet
{
	public enum LineSide
	{
		RIGHT = 1,
		ONLINE = 0,
		LEFT = -1
	}
}

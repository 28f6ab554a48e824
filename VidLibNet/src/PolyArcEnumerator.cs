/*
 * Walks a PolyArc by index and returns ArcAt(pos) as Current, re-reading Count on each step.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace VidLibNet
{
	public class PolyArcEnumerator : IEnumerator
	{
		public int pos;
		public PolyArc polyArc;
		public PolyArcEnumerator(PolyArc PolyArc)
		{
			polyArc = PolyArc;
			pos = -1;
		}
		public virtual void Reset()
		{
			pos = -1;
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			pos = pos + 1;
			// pos starts at -1, so the first call moves to 0. The walk stops before Count-1, so
			// four vertices yield arcs 0, 1 and 2.
			return pos < polyArc.Count - 1;
		}
		object IEnumerator.Current
		{
			get
			{
				return polyArc.ArcAt((uint)pos);
			}
		}
	}
}

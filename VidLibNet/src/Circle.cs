/*
 * Wraps a native circle pointer and forwards each property and query to a native function, so
 * results reflect the native object's current state. Center is read from the address of the native
 * center field and written back through Circle_SetCenter.
 */
using System;
using VidLib;
using static NativeMethods;

namespace VidLibNet
{
	public partial class Circle : Geometry, ICloneable
	{
		private unsafe VidLib.Circle* native;
		public virtual object Clone()
		{
			return new Circle(this);
		}
		public unsafe Point3d Center
		{
			get
			{
				return new Point3d(&native->center);
			}
			set
			{
				Circle_SetCenter(native, value.WrappedObj());
			}
		}
		public unsafe double Radius
		{
			get
			{
				return Circle_Radius(native);
			}
		}
		public unsafe double Area
		{
			get
			{
				return Circle_Area(native);
			}
		}
		public unsafe double Circumference
		{
			get
			{
				return Circle_Circumference(native);
			}
		}
		
		public unsafe PointContainment IsInside(Point3d pt)
		{
			// The native containment code is cast directly to PointContainment, and true is always
			// passed as the third native argument.
			return (PointContainment)Circle_PointInPoly(native, pt.WrappedObj(), true);
		}
		
		public unsafe VidLib.Circle* WrappedObj()
		{
			return native;
		}

		public void ReleaseHandle()
		{
			// The finalizer is suppressed before the native side is released here, so finalization
			// does not run for this object afterwards.
			GC.SuppressFinalize(this);
			ReleaseNative();
		}
	}
}

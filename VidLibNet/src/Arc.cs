/*
 * Wraps a pointer to an unmanaged VidLib.Arc for managed callers. Most members forward to the
 * Arc_* and Line_* functions of NativeMethods, imported by the static using, passing Point3d
 * arguments as their wrapped pointers. The endpoint coordinates and SetZ read and write the
 * struct's fields directly, and the Bulge setter stores only a curvature.
 */
using System;
using System.Runtime.InteropServices;
using VidLib;
using static NativeMethods;

namespace VidLibNet
{
	public partial class Arc : Geometry, ICloneable
	{
		private unsafe VidLib.Arc* native;
		public virtual object Clone()
		{
			return new Arc(this);
		}
		public unsafe double Curvature
		{
			get
			{
				return Arc_get_Curvature(native);
			}
			set
			{
				Arc_set_Curvature(native, value);
			}
		}
		public unsafe double Bulge
		{
			get
			{
				return Arc_get_Bulge(native);
			}
			set
			{
				// Stores curvature = bulge * chord / 2 from the current endpoints, so set those
				// first; bulge 0.5 on a chord of 4 gives curvature 1.
				Arc_set_Bulge(native, value);
			}
		}
		
		public static double CalculateCurvature(double bulge, double segmentLen)
		{
			return Arc_CalculateCurvature(bulge, segmentLen);
		}
		public unsafe bool IsBent
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return Arc_IsBent(native);
			}
		}
		public unsafe bool Leftish
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get
			{
				return Arc_Leftish(native);
			}
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool RightSide(Point3d p)
		{
			return Arc_RightSide(native, p.WrappedObj());
		}
		
		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsOnSector(Point3d p)
		{
			// False for a straight arc; otherwise p must lie within the radius plus G.Eps of the
			// centre and inside the arc's angular span.
			return Arc_IsOnSector(native, p.WrappedObj());
		}

		[return:MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsInsideSpan(Point3d p)
		{
			// For a straight arc, p is projected onto the chord: on (0,0)-(4,0), the point (2,5)
			// gives parameter 0.5 and so true.
			return Arc_IsInsideSpan(native, p.WrappedObj());
		}
		public unsafe LineSide Side(Point3d p, [MarshalAs(UnmanagedType.U1)] bool wantOnBoundary)
		{
            return (LineSide)Arc_Side(native, p.WrappedObj(), wantOnBoundary);
		}
		public unsafe double Radius
		{
			get
			{
				return Arc_get_Radius(native);
			}
		}
		public unsafe double TangentAngle
		{
			get
			{
				// Chord direction minus half the centre angle for positive curvature, plus for
				// negative, normalised to 0..2π; a chord along +x with centre angle π/2 and
				// positive curvature gives 7π/4.
				return Arc_get_TangentAngle(native);
			}
		}
		public unsafe double CenterAngle
		{
			get
			{
				return Arc_get_CenterAngle(native);
			}
		}
		public unsafe double StartAngle
		{
			get
			{
				return Arc_get_StartAngle(native);
			}
		}
		public unsafe double EndAngle
		{
			get
			{
				return Arc_get_EndAngle(native);
			}
		}
		public unsafe double StraightLength
		{
			get
			{
				return Arc_StraightLength(native);
			}
		}
		public unsafe double Area
		{
			get
			{
				return Arc_Area(native);
			}
		}
		public unsafe Point3d Point1
		{
			set
			{
				// native is passed as a VidLib.Line so the line's endpoint setter moves point1.
				Line_StartsAt((VidLib.Line*)native, value.WrappedObj());
			}
		}
		public unsafe Point3d Point2
		{
			set
			{
				Line_EndsAt((VidLib.Line*)native, value.WrappedObj());
			}
		}
		public unsafe double X1
		{
			get
			{
				return native->_vp1._x;
			}
			set
			{
				native->_vp1._x = value;
			}
		}
		public unsafe double Y1
		{
			get
			{
				return native->_vp1._y;
			}
			set
			{
				native->_vp1._y = value;
			}
		}
		public unsafe double Z1
		{
			get
			{
				return native->_Zvp1;
			}
			set
			{
				native->_Zvp1 = value;
			}
		}
		public unsafe double X2
		{
			get
			{
				return native->_vp2._x;
			}
			set
			{
				native->_vp2._x = value;
			}
		}
		public unsafe double Y2
		{
			get
			{
				return native->_vp2._y;
			}
			set
			{
				native->_vp2._y = value;
			}
		}
		public unsafe double Z2
		{
			get
			{
				return native->_Zvp2;
			}
			set
			{
				native->_Zvp2 = value;
			}
		}
		
		/// <summary>
		/// Sets both end heights; the XY coordinates and curvature stay.
		/// </summary>
		public override unsafe void SetZ(double level)
		{
			native->_Zvp1 = level;
			native->_Zvp2 = level;
		}
		public unsafe VidLib.Arc* WrappedObj()
		{
			return native;
		}

		public void ReleaseHandle()
		{
			// GC.SuppressFinalize keeps the runtime from running this object's finalizer later,
			// and ReleaseNative is then called directly.
			GC.SuppressFinalize(this);
			ReleaseNative();
		}
	}
}

// Stands in for the CAD engine's geometry functions (VectorDraw.Geometry.Globals and the polygon clipper's operation names).
using System;

namespace VectorDraw.Geometry
{
	public static partial class Globals
	{
		public const double DefaultPointEquality = 1e-9;
		public const double DefaultVectorEquality = 1e-9;
		public const double DefaultAreaEquality = 1e-9;
		public const double DefaultAngularEquality = 1e-9;
		public const double PI = Math.PI;
		public const double VD_TWOPI = 2 * Math.PI;
		public const double HALF_PI = Math.PI / 2;

		public static bool AreEqual(double a, double b, double equality) { return Math.Abs(a - b) <= equality; }
		/// <summary>Compares two angles given in degrees modulo 360.</summary>
		public static bool AreEqualAngle(double a, double b, double equality)
		{
			double d = Math.Abs(a - b) % 360.0;
			return d <= equality || 360.0 - d <= equality;
		}
		public static double DegreesToRadians(double d) { return d * Math.PI / 180.0; }
		public static double RadiansToDegrees(double r) { return r * 180.0 / Math.PI; }
		/// <summary>Brings a radian angle into [0, 2pi).</summary>
		public static double FixAngle(double a)
		{
			a %= VD_TWOPI;
			if (a < 0) a += VD_TWOPI;
			if (a >= VD_TWOPI) a = 0;
			return a;
		}
		public static double GetAngle(gPoint from, gPoint to) { return FixAngle(Math.Atan2(to.y - from.y, to.x - from.x)); }
	}

	public static partial class GpcWrapper
	{
		public enum ClippingOperation
		{
			GPC_DIFF = 0,
			GPC_INT = 1,
			GPC_XOR = 2,
			GPC_UNION = 3,
			and = GPC_INT,
			or = GPC_UNION,
		}
	}
}

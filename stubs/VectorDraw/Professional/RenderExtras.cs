// Stands in for the CAD engine's render settings that the document model carries (VectorDraw.Render: gradient kinds, code pages, background colour).
using System;

namespace VectorDraw.Render
{
	public partial class vdRender
	{
		public System.Drawing.Color BkColor { get; set; } = System.Drawing.Color.Black;
	}

	public partial class vdGdiPenStyle
	{
		public enum GradientType
		{
			None = 0, NONE = 0, LINEAR = 1, LeftRight = 1, INVERSEDLINEAR = 2, Diagonal = 2, SPHERICAL = 3, Sphirical = 3,
			INVSPHERICAL = 4, InverseSphirical = 4, HEMISPHERICAL = 5, Curved = 5, INVHEMISPHERICAL = 6, InverseCurved = 6,
			GT_None = 0, GT_Linear = 1, GT_LinearInverted = 2, GT_Spherical = 3, GT_SphericalInverted = 4, GT_HemiSpherical = 5, GT_HemiSphericalInverted = 6,
		}
	}

	public partial class grTextStyle
	{
		public enum VdConstCodePage { ANSI_1252 = 1252, ANSI_1250 = 1250, ANSI_1251 = 1251, ANSI_1253 = 1253, ISO8859_1 = 28591, ISO8859_7 = 28597 }
	}
}

namespace VectorDraw.DrawElements
{
	/// <summary>One line family of a hatch pattern: angle (radians), origin, offset to the next line and dash lengths.</summary>
	public partial class grPatternLine
	{
		public double Angle;
		public VectorDraw.Geometry.gPoint Origin;
		public VectorDraw.Geometry.gPoint Offset;
		public VectorDraw.Professional.vdCollections.DoubleArray Dashes;
		public grPatternLine(double angle, double originX, double originY, double offsetX, double offsetY, double[] dashes, bool angleInDegrees)
		{
			Angle = angleInDegrees ? angle * Math.PI / 180 : angle;
			Origin = new VectorDraw.Geometry.gPoint(originX, originY, 0);
			Offset = new VectorDraw.Geometry.gPoint(offsetX, offsetY, 0);
			Dashes = new VectorDraw.Professional.vdCollections.DoubleArray();
			if (dashes != null) Dashes.AddRange(dashes);
		}
	}
}

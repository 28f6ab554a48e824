// Stands in for the CAD engine's enumerations (VectorDraw.Professional.Constants); several values carry the older and newer names both.
using System;

namespace VectorDraw.Professional.Constants
{
	public enum VdConstHorJust
	{
		HorLeft = 0, VdTextHLeft = 0, VdTextHorLeft = 0, vdLeft = 0,
		HorCenter = 1, VdTextHCenter = 1, VdTextHorCenter = 1, vdCenter = 1,
		HorRight = 2, VdTextHRight = 2, VdTextHorRight = 2, vdRight = 2,
		HorAligned = 3, VdTextHAligned = 3, vdAligned = 3,
		vdTextHorMid = 4,
		HorFit = 5, VdTextHFit = 5, vdFit = 5,
	}

	public enum VdConstVerJust
	{
		VerBaseline = 0, VdTextVBaseLine = 0, vdBaseLine = 0,
		VerBottom = 1, VdTextVBottom = 1, VdTextVerBottom = 1, vdBottom = 1,
		VerMiddle = 2, VdTextVAligned = 2, VdTextVerMiddle = 2, vdMiddle = 2,
		VerTop = 3, VdTextVTop = 3, VdTextVerTop = 3, vdTop = 3,
		vdTextUnder = 4,
	}

	public enum VdConstDimTextVerJust { DimVerJustCenter = 0, VdTextVerCenter = 0, DimTextVerUpper = 1, VdTextVerJustAbove = 1 }
	public enum VdConstDimTextHorRot { Aligned = 0, Horizontal = 1 }
	public enum VdConstDimTextMovement { vdDTMOne = 0, vdDTMTwo = 1, vdDTMThree = 2 }
	public enum VdConstDimType { vdLinear = 0, vdAligned = 1, vdAngular = 2, vdDiametric = 3, vdRadius = 4 }

	public enum VdConstLineWeight
	{
		LW_0 = 0, LW_5 = 5, LW_9 = 9, LW_13 = 13, LW_15 = 15, LW_18 = 18, LW_20 = 20, LW_25 = 25, LW_30 = 30, LW_35 = 35,
		LW_40 = 40, LW_50 = 50, LW_53 = 53, LW_60 = 60, LW_70 = 70, LW_80 = 80, LW_90 = 90, LW_100 = 100, LW_106 = 106,
		LW_120 = 120, LW_140 = 140, LW_158 = 158, LW_200 = 200, LW_211 = 211,
		LW_BYLAYER = -1, LW_BYBLOCK = -2, LW_DEFAULT = -3,
		vdLnWt000 = 0, vdLnWt005 = 5, vdLnWt009 = 9, vdLnWt013 = 13, vdLnWt015 = 15, vdLnWt018 = 18, vdLnWt020 = 20, vdLnWt025 = 25, vdLnWt030 = 30, vdLnWt035 = 35, vdLnWt040 = 40, vdLnWt050 = 50,
		vdLnWt053 = 53, vdLnWt060 = 60, vdLnWt070 = 70, vdLnWt080 = 80, vdLnWt090 = 90, vdLnWt100 = 100, vdLnWt106 = 106, vdLnWt120 = 120, vdLnWt140 = 140, vdLnWt158 = 158, vdLnWt200 = 200, vdLnWt211 = 211,
		vdLnWtByLayer = -1, vdLnWtByBlock = -2, vdLnWtNegative = -3,
	}

	public enum VdConstPlineFlag { PlFlagOPEN = 0, plClose = 1, PlFlagCLOSE = 1, VdPFclosed = 1 }

	public enum VdConstSplineFlag
	{
		SPLINE_NONE = 0, vdSPLineNone = 0,
		vdSPLineFit = 1,
		vdSPLineQuadric = 2,
		vdSPLineCubic = 3,
		SFlagCONTROLPOINTS = 4,
	}

	[Flags]
	public enum VdConstTextstyleFlag { None = 0, Backward = 2, UpsideDown = 4 }

	public enum VdConstFill
	{
		VdFillModeNone = 0, VdFillModeSolid = 1, VdFillModeHatchHorizontal = 2, VdFillModeHatchVertical = 3,
		VdFillModeHatchFDiagonal = 4, VdFillModeHatchBDiagonal = 5, VdFillModeHatchCross = 6, VdFillModeHatchDiagCross = 7,
		VdFillModePattern = 8, VdFillModeSingleHatch = 9, VdFillModeDoubleHatch = 10, VdFillModeDoublePattern = 11,
		VdFillModeBoth = 12, VdFillModeUserDefined = 13, VdFillModeSignFlowReversed = 14,
		VdFillModeHorizontal = 2, VdFillModeVertical = 3, VdFillModeFDiagonal = 4, VdFillModeBDiagonal = 5, VdFillModeCross = 6,
		VdFillModeDiagCross = 7, VdFillModeLine = 9,
	}

	[Flags]
	public enum VdConstImg { vdDisplay = 1, vdClip = 4, vdUseTransparency = 8 }

	public enum VdConstSpaceMode { vdModelSpace = 0, vdPaperSpace = 1 }

	public enum VdConstXPropType
	{
		PropNothing = 0, PropString, PropInt32, PropInt64, PropDouble, PropDist, PropScale, PropPoint, PropXY, Vector,
		PropWleDir, PropHandle, PropBytes,
	}
}

namespace VectorDraw.Professional.Constants
{
	public enum VdConstAngDir { VdAngDirCounterClockWise = 0, VdAngDirClockWise = 1 }
}

namespace VectorDraw.Professional.Constants
{
	/// <summary>Line weight names of the newer interface.</summary>
	public static class LineweightEnum
	{
		public const VdConstLineWeight ByLayer = VdConstLineWeight.LW_BYLAYER;
		public const VdConstLineWeight ByBlock = VdConstLineWeight.LW_BYBLOCK;
	}
}

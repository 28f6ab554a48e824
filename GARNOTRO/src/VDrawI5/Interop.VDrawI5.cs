/*
 * Declares the enums and the vdArc interface of the VDrawI5 COM type library for use from .NET.
 * Each type carries a Guid (the interfaces also ComImport), which ties it to its counterpart in
 * the library. The enum values cross the COM boundary as plain
 * integers, so each one must equal the library's constant exactly; renaming members is harmless,
 * but changing a value is not.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using VDrawI5;

namespace VDrawI5
{
    #region Enums
    /// <summary>
    /// Each _Tp member equals its base member plus 128, for example dim_Aligned 1 and
    /// dim_Aligned_Tp 129; the value 2 is not listed, and default(VdConstDimType) is dim_Rotated.
    /// </summary>
    [Guid("7596E7A0-A3DD-49B8-8275-813A03617301")]
    public enum VdConstDimType
    {
        dim_Rotated = 0,
        dim_Aligned = 1,
        dim_Diameter = 3,
        dim_Radial = 4,
        dim_Angular = 5,
        dim_Rotated_Tp = 128,
        dim_Aligned_Tp = 129,
        dim_Diameter_Tp = 131,
        dim_Radial_Tp = 132,
        dim_Angular_Tp = 133
    }

    /// <summary>
    /// VDF and VDF501 share the value 501, so both names compare equal and converting 501 to text
    /// may give either name.
    /// </summary>
    [Guid("5AFCB0E8-69AE-46C0-89F3-95A9BF851FD3")]
    public enum VdConstFileVer
    {
        DefaultVersion = 100,
        XML = 600,
        VDF = 501,
        DXF9 = 2,
        DXF10 = 3,
        DXF11 = 4,
        DXF13 = 5,
        DXF14 = 6,
        DXF2000 = 7,
        DXF2004 = 8,
        DXF2007 = 9,
        DGN8 = 51,
        VDF301 = 301,
        VDF302 = 302,
        VDF303 = 303,
        VDF304 = 304,
        VDF305 = 305,
        VDF306 = 306,
        VDF307 = 307,
        VDF308 = 308,
        VDF400 = 400,
        VDF401 = 401,
        VDF402 = 402,
        VDF403 = 403,
        VDF404 = 404,
        VDF405 = 405,
        VDF406 = 406,
        VDF500 = 500,
        VDF501 = 501
    }

    /// <summary>
    /// default(VdConstFill) is VdFillModeNone, so an unset field of this type means no fill.
    /// </summary>
    [Guid("3CB62B15-727E-40E2-BFD3-926619695343")]
    public enum VdConstFill
    {
        VdFillModeNone = 0,
        VdFillModeSolid = 1,
        VdFillModeHatchBDiagonal = 2,
        VdFillModeHatchCross = 3,
        VdFillModeHatchDiagCross = 4,
        VdFillModeHatchFDiagonal = 5,
        VdFillModeHatchHorizontal = 6,
        VdFillModeHatchVertical = 7,
        VdFillModeImage = 8,
        VdFillModeSingleHatch = 9,
        VdFillModeDoubleHatch = 10,
        VdFillModeHatchBlock = 11,
        VdFillModeUnknown = 12
    }

    /// <summary>
    /// Members are not listed in numeric order; VdHightLightShowNormal = 0 is the default value.
    /// </summary>
    [Guid("67CC729D-805F-40E2-82CF-BE6FC3C905E7")]
    public enum VdConstHighLight
    {
        VdHightLightDot = 1,
        VdHightLightInvisible = 2,
        VdHightLightShowNormal = 0
    }

    /// <summary>
    /// VdTextHorLeft = 0 is the default value; the other values are not consecutive, so they cannot
    /// be used as array indexes.
    /// </summary>
    [Guid("F56C2643-9281-45B0-8C4C-42AA15998B0C")]
    public enum VdConstHorJust
    {
        VdTextHorCenter = 6,
        VdTextHorLeft = 0,
        VdTextHorRight = 2,
        VdTextHorAligned = 103,
        VdTextHorFit = 105
    }

    /// <summary>
    /// The three negative members stand apart from the numeric weights, which rise from LW_0 = 0 to
    /// LW_211 = 211; LW_0 is the default value.
    /// </summary>
    [Guid("9A2FCC8A-CDF5-4DC8-B0E3-272F0C41E2D1")]
    public enum VdConstLineWeight
    {
        LW_DOCUMENTDEFAULT = -3,
        LW_BYBLOCK = -2,
        LW_BYLAYER = -1,
        LW_0 = 0,
        LW_5 = 5,
        LW_9 = 9,
        LW_13 = 13,
        LW_15 = 15,
        LW_18 = 18,
        LW_20 = 20,
        LW_25 = 25,
        LW_30 = 30,
        LW_35 = 35,
        LW_40 = 40,
        LW_50 = 50,
        LW_53 = 53,
        LW_60 = 60,
        LW_70 = 70,
        LW_80 = 80,
        LW_90 = 90,
        LW_100 = 100,
        LW_106 = 106,
        LW_120 = 120,
        LW_140 = 140,
        LW_158 = 158,
        LW_200 = 200,
        LW_211 = 211
    }

    /// <summary>
    /// VdPenSolid = 0 is the default value; the by-layer and by-block pens sit at 999 and 998, away
    /// from the two ranges of pens (0 to 5) and line types (100 to 123).
    /// </summary>
    [Guid("56E2423C-65CF-400D-99B0-3AEDB877273C")]
    public enum VdConstPen
    {
        VdPenByLayer = 999,
        VdPenByBlock = 998,
        VdPenSolid = 0,
        VdPenDash = 1,
        VdPenDot = 2,
        VdPenDashDot = 3,
        VdPenDashDotDot = 4,
        VdPenInvisible = 5,
        VdLineTypeCENTER = 100,
        VdLineTypeDASHDOT = 101,
        VdLineTypeDASHED = 102,
        VdLineTypeHIDDEN = 103,
        VdLineTypeHIDDEN2 = 104,
        VdLineTypeBORDER = 105,
        VdLineTypeBORDER2 = 106,
        VdLineTypeBORDERX2 = 107,
        VdLineTypeCENTER2 = 108,
        VdLineTypeCENTERX2 = 109,
        VdLineTypeDASHDOT2 = 110,
        VdLineTypeDASHDOTX2 = 111,
        VdLineTypeDASHED2 = 112,
        VdLineTypeDASHEDX2 = 113,
        VdLineTypeDIVIDE = 114,
        VdLineTypeDIVIDE2 = 115,
        VdLineTypeDIVIDEX2 = 116,
        VdLineTypeDOT = 117,
        VdLineTypeDOT2 = 118,
        VdLineTypeDOTX2 = 119,
        VdLineTypeHIDDENX2 = 120,
        VdLineTypePHANTOM = 121,
        VdLineTypePHANTOM2 = 122,
        VdLineTypePHANTOMX2 = 123
    }

    /// <summary>
    /// Model space is 0 and therefore the default value.
    /// </summary>
    [Guid("04CABC08-3AED-4C06-AD23-7B480D92B9CC")]
    public enum VdConstSpaceMode
    {
        SPACEMOD_MODEL = 0,
        SPACEMOD_PAPER = 1
    }

    /// <summary>
    /// VdTextVerTop = 0 is the default value, and the members are not in numeric order.
    /// </summary>
    [Guid("409066FB-8F40-409A-A5EC-3FE791AA3E79")]
    public enum VdConstVerJust
    {
        VdTextVerBaseLine = 24,
        VdTextVerCen = 100,
        VdTextVerBottom = 8,
        VdTextVerTop = 0
    }

    /// <summary>
    /// The string, real, int and long codes match Xdata.Types in Xdata.cs; the other codes have no
    /// Xdata.Types counterpart, so such items cannot be expressed through that enum.
    /// </summary>
    [Guid("A171263B-3547-4CC1-8E07-91850C8D3F44")]
    public enum VdConstXPropType
    {
        XD_STRING = 1000,
        XD_BINDATA = 1004,
        XD_OBJHANDLE = 1005,
        XD_POINT = 1010,
        XD_WORLDPOS = 1011,
        XD_WORLDDISP = 1012,
        XD_WORLDDIR = 1013,
        XD_REAL = 1040,
        XD_DIST = 1041,
        XD_SCALE = 1042,
        XD_INT = 1070,
        XD_LONG = 1071
    }
    #endregion

    #region Interfaces
    /// <summary>
    /// A COM interface for an arc entity: each property's get and set share one DispId, so a
    /// late-bound call reaches the same member for reading and writing.
    /// </summary>
    [ComImport, Guid("7479517A-07B7-4B00-AF05-6D8E18B4E85F")]
    public interface vdArc
    {
        /// <summary>
        /// The center point is marshaled as a VARIANT, so it arrives as an object, and the caller
        /// has to cast it to the concrete type.
        /// </summary>
        object CenterPoint {[DispId(20)][return: MarshalAs(UnmanagedType.Struct)] get;[DispId(20)][param: In, MarshalAs(UnmanagedType.Struct)] set; }/*prop*/
        double Radius {[DispId(21)] get;[DispId(21)][param: In] set; }/*prop*/
        /// <summary>
        /// FillColor declares only a getter, so it is read through the returned vdColor interface
        /// and cannot be replaced through this property.
        /// </summary>
        vdColor FillColor {[DispId(5048)][return: MarshalAs(UnmanagedType.Interface)] get; }/*prop*/
        /// <summary>
        /// Takes the VdConstFill values declared above; the hatch scale and angle sit next to it.
        /// </summary>
        VdConstFill FillMode {[DispId(5045)] get;[DispId(5045)][param: In] set; }/*prop*/
        double EndAngle {[DispId(25)] get;[DispId(25)][param: In] set; }/*prop*/
        double StartAngle {[DispId(26)] get;[DispId(26)][param: In] set; }/*prop*/
        double hatchScale {[DispId(28)] get;[DispId(28)][param: In] set; }/*prop*/
        double hatchAngle {[DispId(1002)] get;[DispId(1002)][param: In] set; }/*prop*/
        bool ShowBoundary {[DispId(5109)] get;[DispId(5109)][param: In] set; }/*prop*/
        int SolidFillTransparency {[DispId(5114)] get;[DispId(5114)][param: In] set; }/*prop*/
    }
    #endregion
}

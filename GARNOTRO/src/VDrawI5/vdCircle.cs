/*
 * Declares a COM-imported interface for a circle entity: its center and radius, plus fill, hatch,
 * boundary and transparency settings.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("38A7D12B-D3E1-43A9-95FA-7BAC7BA77283")]
    public interface vdCircle
    {
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT, so the boxed .NET type depends on
        /// what the COM side stores.
        /// </summary>
        [DispId(20)]
        object CenterPoint { [DispId(20)][return: MarshalAs(UnmanagedType.Struct)]get; [DispId(20)][param: In][param: MarshalAs(UnmanagedType.Struct)]set; }

        [DispId(21)]
        double Radius { [DispId(21)]get; [DispId(21)][param: In]set; }

        /// <summary>
        /// There is no setter for FillColor; the vdColor it returns has its own setters and
        /// CopyFrom.
        /// </summary>
        [DispId(5048)]
        vdColor FillColor { [DispId(5048)][return: MarshalAs(UnmanagedType.Interface)]get; }

        [DispId(5045)]
        VdConstFill FillMode { [DispId(5045)]get; [DispId(5045)][param: In]set; }

        [DispId(26)]
        double hatchScale { [DispId(26)]get; [DispId(26)][param: In]set; }

        [DispId(1002)]
        double hatchAngle { [DispId(1002)]get; [DispId(1002)][param: In]set; }

        [DispId(5109)]
        bool ShowBoundary { [DispId(5109)]get; [DispId(5109)][param: In]set; }

        [DispId(5114)]
        int SolidFillTransparency { [DispId(5114)]get; [DispId(5114)][param: In]set; }
    }
}

/*
 * Declares the vdUtility COM interface. Its point, corner, angle, distance and line calls each
 * take a reference point VARIANT and return their answer as a VARIANT, while GetEntity, GetString
 * and GetReal hand values back through ref parameters and a separate result.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("9C4E2A17-3B8D-4F60-A5E1-6B2D8F0C7A39")]
    public interface vdUtility
    {
        /// <summary>
        /// RefPoint is optional only here; the other Get calls require it, although a VARIANT can
        /// still carry an empty value.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPoint([In, Optional][MarshalAs(UnmanagedType.Struct)] object RefPoint);

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCorner([In][MarshalAs(UnmanagedType.Struct)] object RefPoint);

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAngle([In][MarshalAs(UnmanagedType.Struct)] object RefPoint);

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDist([In][MarshalAs(UnmanagedType.Struct)] object RefPoint);

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLine([In][MarshalAs(UnmanagedType.Struct)] object RefPoint);

        /// <summary>
        /// PickPoint is in/out, so the VARIANT passed in may be replaced before the call returns,
        /// alongside the vdFigure result.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdFigure GetEntity([In, Out][MarshalAs(UnmanagedType.Struct)] ref object PickPoint);

        /// <summary>
        /// GetString and GetReal pass Value in and read it back after the call; the bool result is
        /// separate from the value written back.
        /// </summary>
        [DispId(7)]
        bool GetString([In, Out][MarshalAs(UnmanagedType.BStr)] ref string Value);

        [DispId(8)]
        bool GetReal([In, Out] ref double Value);

        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdColor GetColorDlgEx([In] short TrueColor, [In] short ByLayerByBlock, [In][MarshalAs(UnmanagedType.Interface)] vdColor Current, [In][MarshalAs(UnmanagedType.BStr)] string Title);
    }
}

/*
 * Gives vdCommandAction its COM identity through ComImport and Guid, and declares the view and
 * editing members that carry explicit dispatch ids, together with the read-only OpenLoops count.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("E3A91C5D-7F28-4B16-9D0A-48C6B2E1F753")]
    public partial interface vdCommandAction
    {
        [DispId(1)]
        bool Zoom([In][MarshalAs(UnmanagedType.Struct)] object Mode, [In][MarshalAs(UnmanagedType.Struct)] object Value1, [In][MarshalAs(UnmanagedType.Struct)] object Value2);

        [DispId(2)]
        bool Pan();

        [DispId(3)]
        void RegenAll();

        [DispId(4)]
        bool UCS([In][MarshalAs(UnmanagedType.Struct)] object Mode);

        [DispId(5)]
        bool View3D([In][MarshalAs(UnmanagedType.BStr)] string Mode);

        [DispId(6)]
        bool CmdScale([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In][MarshalAs(UnmanagedType.Struct)] object ScaleFactor);

        [DispId(7)]
        bool CmdExplode([In][MarshalAs(UnmanagedType.Struct)] object Selection);

        [DispId(8)]
        bool LookAt([In][MarshalAs(UnmanagedType.Struct)] object LowerLeft, [In][MarshalAs(UnmanagedType.Struct)] object UpperRight);

        [DispId(9)]
        void Cancel();

        /// <summary>
        /// Dispatch ids need not follow declaration order: CmdClipCopy uses 11 while the OpenLoops
        /// property after it uses 10. Late-bound callers resolve members by these ids, and
        /// early-bound calls go by position.
        /// </summary>
        [DispId(11)]
        bool CmdClipCopy([In][MarshalAs(UnmanagedType.Struct)] object Selection);

        [DispId(10)]
        int OpenLoops { [DispId(10)]get; }
    }
}

/*
 * Declares a COM-imported color interface that exposes a color index, separate red/green/blue
 * components, one combined RGB integer, ByBlock/ByLayer flags and a copy operation.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("AC0869EA-4938-4EA5-A3BE-9CAA3FFBC894")]
    [DefaultMember("StringValue")]
    public interface vdColor
    {
        [DispId(1)]
        short ColorIndex { [DispId(1)]get; [DispId(1)][param: In]set; }

        [DispId(2)]
        short Red { [DispId(2)]get; [DispId(2)][param: In]set; }

        [DispId(3)]
        short Green { [DispId(3)]get; [DispId(3)][param: In]set; }

        [DispId(4)]
        short Blue { [DispId(4)]get; [DispId(4)][param: In]set; }

        /// <summary>
        /// RGB is one int, while Red, Green and Blue are separate shorts on the same object.
        /// </summary>
        [DispId(5)]
        int RGB { [DispId(5)]get; [DispId(5)][param: In]set; }

        [DispId(6)]
        bool ByBlock { [DispId(6)]get; [DispId(6)][param: In]set; }

        [DispId(7)]
        bool ByLayer { [DispId(7)]get; [DispId(7)][param: In]set; }

        /// <summary>
        /// The source color is passed in as a COM interface pointer.
        /// </summary>
        [DispId(9)]
        void CopyFrom([In][MarshalAs(UnmanagedType.Interface)]vdColor from);
    }
}

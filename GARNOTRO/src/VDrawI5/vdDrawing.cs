/*
 * Declares the vdDrawing COM interface, which exposes its IDispatch wrapper object and creates a
 * vdFigure from a type name passed as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("2B7F4C83-1E6D-4A5F-8C21-7D9E0A4B6C52")]
    public interface vdDrawing
    {
        [DispId(6010)]
        object WrapperObject { [DispId(6010)][return: MarshalAs(UnmanagedType.IDispatch)]get; }

        [DispId(6011)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdFigure CreateFigure([In][MarshalAs(UnmanagedType.BStr)] string Type);
    }
}

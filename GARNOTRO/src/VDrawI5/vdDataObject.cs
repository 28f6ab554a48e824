/*
 * Declares a COM-imported interface that reads items by index as VARIANTs, with an in/out type
 * code.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("94135D29-E755-4CBD-B6BD-E18DF3750860")]
    public interface vdDataObject
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItem([In] int Index, [In][Out] ref int ItemType);

        [DispId(3)]
        int FindItemType([In] int ItemType);
    }
}

/*
 * Declares a COM-imported interface for a named block; each member call is forwarded to the COM
 * object by its dispatch ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("C126E51C-2E93-429A-8119-4E1EBDCEA133")]
    [DefaultMember("Item")]
    public interface vdBlock : IEnumerable
    {
        [DispId(16)]
        string Name { [DispId(16)][return: MarshalAs(UnmanagedType.BStr)]get; [DispId(16)][param: In][param: MarshalAs(UnmanagedType.BStr)]set; }

        /// <summary>
        /// Dispatch ID -4 is the COM new-enum slot; the custom marshaler wraps the returned
        /// enumerator so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}

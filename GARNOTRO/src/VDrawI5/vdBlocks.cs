/*
 * Declares a COM-imported collection of vdBlock objects that can be counted, enumerated with
 * foreach, or searched by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("74BB0EC4-8E20-4857-947A-D42813105B12")]
    [DefaultMember("Item")]
    public interface vdBlocks : IEnumerable
    {
        /// <summary>
        /// Dispatch ID -4 is the COM new-enum slot; the marshaler adapts its enumerator for .NET
        /// foreach.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(1)]
        int Count { [DispId(1)]get; }

        /// <summary>
        /// The name goes across as a BSTR, and the match comes back as a vdBlock interface pointer.
        /// </summary>
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdBlock FindName([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}

/*
 * Declares vdSelections as a COM collection of vdSelection objects. The collection can be counted,
 * extended by name, searched by name, shrunk by removing an item, and filtered through a
 * vdFilterObject built from layer and type VARIANTs.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    [ComImport]
    [Guid("5D0B7E41-6A0C-4C7B-9E55-3C2A1F8E9B10")]
    [DefaultMember("Item")]
    public interface vdSelections : IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 is the standard DISPID_NEWENUM. The custom marshaler turns the returned
        /// IEnumVARIANT into an IEnumerator, so foreach works directly on the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(1)]
        int Count { [DispId(1)]get; }

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdSelection Add([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdSelection FindName([In][MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(5)]
        bool RemoveItem([In][MarshalAs(UnmanagedType.Interface)] vdSelection Object);

        [DispId(4079)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdFilterObject CreateFilter([In][MarshalAs(UnmanagedType.Struct)] object Layers, [In][MarshalAs(UnmanagedType.Struct)] object Types);

        [DispId(4080)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdSelection FilterSelect([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.Interface)] vdFilterObject filter);
    }
}

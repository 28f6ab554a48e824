/*
 * Declares a COM-imported collection of extended properties that can be enumerated, grown by
 * AddXProperty and shrunk by RemoveItem.
 */
namespace VDrawI5 {
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("B0829AEB-1263-4074-B5BE-14A8A7A09383")]
    [DefaultMember("Item")]
    public interface vdXProperties : IEnumerable {
        
        /// <summary>
        /// DispId -4 together with the enumerator marshaler lets foreach walk the COM collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        new IEnumerator GetEnumerator();
        
        [DispId(5)]
        bool RemoveItem([In()] [MarshalAs(UnmanagedType.Interface)] vdXProperty Object);
        
        /// <summary>
        /// Creates an entry from a name, a type and a VARIANT value, and returns the new entry's
        /// interface, which RemoveItem later takes to delete it.
        /// </summary>
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdXProperty AddXProperty([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] VdConstXPropType Type, [In()] [MarshalAs(UnmanagedType.Struct)] object Value);
    }
}

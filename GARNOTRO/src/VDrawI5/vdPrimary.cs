/*
 * Declares a COM-imported interface that exposes an object's string handle and its collection of
 * extended properties.
 */
namespace VDrawI5 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("D5324C3C-2E18-402A-B2DB-28B88122BBF5")]
    public partial interface vdPrimary {
        [DispId(54)]
        string Handle {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// This property has only a getter. The collection is a COM interface, so properties are
        /// added or removed through its methods, not by assignment.
        /// </summary>
        [DispId(100)]
        vdXProperties XProperties {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}

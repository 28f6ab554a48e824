/*
 * Declares a COM-imported print interface for previewing, opening printer setup and reaching a
 * wrapper object.
 */
namespace VDrawI5 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("168B06A3-38FB-469D-AD86-E5F5F94754DE")]
    [DefaultMember("PrinterName")]
    public interface vdPrint {
        
        [DispId(6010)]
        object WrapperObject {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        [DispId(10)]
        void Preview();
        
        [DispId(16)]
        short PrinterSetup();
    }
}

/*
 * Declares a COM-imported single extended property with a name, a value and its type tag.
 */
namespace VDrawI5 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("BF034D52-5E8A-4972-97E8-BA70AB7B5C65")]
    [DefaultMember("Name")]
    public interface vdXProperty {
        
        /// <summary>
        /// DispId 0 together with DefaultMember makes Name the object's default value, so
        /// late-bound reads of the object itself yield the name.
        /// </summary>
        [DispId(0)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The value crosses as a VARIANT, so callers cast the returned object themselves.
        /// </summary>
        [DispId(1)]
        object Value {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(2)]
        VdConstXPropType Type {
            get;
            [param: In()]
            set;
        }
    }
}

/*
 * Declares a COM-imported selection set of figures. It can be enumerated with foreach and filled
 * one item at a time, by a mode with corner points, or interactively from a window point. It can
 * then be filtered, highlighted or cleared.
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
    [Guid("EA89E37E-A8B3-48AD-8EE6-82D6B098C53F")]
    [DefaultMember("Item")]
    public interface vdSelection : IEnumerable {
        
        /// <summary>
        /// DispId -4 is the standard enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and new hides IEnumerable.GetEnumerator so foreach uses
        /// this one.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler))]
        new IEnumerator GetEnumerator();
        
        [DispId(1)]
        int Count {
            get;
        }
        
        [DispId(4)]
        bool AddItem([In()] [MarshalAs(UnmanagedType.Interface)] vdFigure Object);
        
        [DispId(101)]
        void RemoveAll();
        
        [DispId(103)]
        void Update();
        
        [DispId(104)]
        VdConstHighLight HighLight {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Mode and both corners travel as VARIANTs. The corners are optional, so a call may pass
        /// only a mode.
        /// </summary>
        [DispId(106)]
        void Select([In()] [MarshalAs(UnmanagedType.Struct)] object Mode, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object FirstCorner, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object OtherCorner);
        
        [DispId(109)]
        void Invalidate();
        
        [DispId(110)]
        bool StartSelectAtWindow([In()] [MarshalAs(UnmanagedType.Struct)] object RefPoint, [In()] bool RemoveMode = false);
        
        [DispId(4091)]
        void ShowGrips([In()] bool nvalue);
        
        [DispId(4078)]
        bool ApplyFilter([In()] [MarshalAs(UnmanagedType.Interface)] vdFilterObject filter);
    }
}

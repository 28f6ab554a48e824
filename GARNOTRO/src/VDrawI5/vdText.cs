/*
 * Declares a COM-imported text entity. Its string, placement points, height, rotation, width
 * factor and justification are properties, and GetTextBox returns box data as a VARIANT.
 */
namespace VDrawI5 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("AA2F8F3E-97CB-43D5-B9CA-62E1F1050428")]
    public interface vdText {
        
        /// <summary>
        /// Points cross as VARIANTs, so the getter hands back whatever the COM side stores and the
        /// setter marshals the given object back. AlignmentPoint works the same way.
        /// </summary>
        [DispId(20)]
        object InsertionPoint {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(21)]
        double Height {
            get;
            [param: In()]
            set;
        }
        
        [DispId(22)]
        double Rotation {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The text is marshaled as a BSTR in both directions, so the managed string is converted
        /// on each get and set.
        /// </summary>
        [DispId(24)]
        string TextString {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(25)]
        VdConstVerJust VerJustify {
            get;
            [param: In()]
            set;
        }
        
        [DispId(26)]
        VdConstHorJust HorJustify {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// The returned VARIANT has a shape the interface does not state, so check its runtime type
        /// before casting.
        /// </summary>
        [DispId(27)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetTextBox();
        
        [DispId(3783)]
        double WidthFactor {
            get;
            [param: In()]
            set;
        }
        
        [DispId(3784)]
        object AlignmentPoint {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
    }
}

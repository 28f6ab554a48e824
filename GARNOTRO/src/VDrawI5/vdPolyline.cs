/*
 * Declares a COM-imported polyline interface. The runtime forwards each property get, set and call
 * to the underlying COM object, which covers the polyline's fill, hatch, boundary and vertex data.
 */
namespace VDrawI5 {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [ComImport()]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Guid("3E2C115D-A904-4D86-B2BD-E72A7DBD25EA")]
    public interface vdPolyline {
        
        /// <summary>
        /// This property has only a getter. The color comes back as a COM interface reference, and
        /// callers cannot replace it through this interface.
        /// </summary>
        [DispId(5048)]
        vdColor FillColor {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispId(5045)]
        VdConstFill FillMode {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// VertexList and BulgeList cross as VARIANTs. The managed value's type is whatever the COM
        /// side stores, so callers must cast it, and the setter marshals the given object back the
        /// same way.
        /// </summary>
        [DispId(23)]
        object VertexList {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        /// <summary>
        /// Gets the count in one call instead of marshaling VertexList to measure it.
        /// </summary>
        [DispId(24)]
        int GetNumVerticies();
        
        [DispId(32)]
        double hatchScale {
            get;
            [param: In()]
            set;
        }
        
        [DispId(1002)]
        double hatchAngle {
            get;
            [param: In()]
            set;
        }

        [DispId(5040)]
        object BulgeList {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        
        [DispId(5109)]
        bool ShowBoundary {
            get;
            [param: In()]
            set;
        }
        
        [DispId(5114)]
        int SolidFillTransparency {
            get;
            [param: In()]
            set;
        }
    }
}

/*
 * Declares the drawing and editing half of the vdCommandAction COM interface; the other partial
 * declaration carries its ComImport and Guid attributes. Each method is a call into the native
 * component and reports its outcome as a bool, which COM interop marshals as a VARIANT_BOOL for
 * interface methods. Nearly every argument is an object marshalled as a VARIANT, so the native
 * side decides whether a value holds a point, a number, a selection or nothing. No InterfaceType
 * attribute is given, so the interface is dual and early-bound calls use vtable slots in
 * declaration order; reordering members here or across the two parts shifts every later slot.
 */
using System;
using System.Runtime.InteropServices;

namespace VDrawI5
{
    // the interactive commands of the CAD editor (VectorCad): "USER" asks the user for that input
    public partial interface vdCommandAction
    {
        bool CmdLine([In][MarshalAs(UnmanagedType.Struct)] object Points);
        bool CmdPolyLine([In][MarshalAs(UnmanagedType.Struct)] object Points);
        bool CmdRect([In][MarshalAs(UnmanagedType.Struct)] object Corner1, [In][MarshalAs(UnmanagedType.Struct)] object Corner2);
        bool CmdCircle([In][MarshalAs(UnmanagedType.Struct)] object Center, [In][MarshalAs(UnmanagedType.Struct)] object Radius);
        bool CmdArc([In][MarshalAs(UnmanagedType.Struct)] object Center, [In][MarshalAs(UnmanagedType.Struct)] object Radius, [In][MarshalAs(UnmanagedType.Struct)] object StartAngle, [In][MarshalAs(UnmanagedType.Struct)] object EndAngle);
        bool CmdEllipse([In][MarshalAs(UnmanagedType.Struct)] object Center, [In][MarshalAs(UnmanagedType.Struct)] object MajorAxisEnd, [In][MarshalAs(UnmanagedType.Struct)] object MinorDistance);
        bool CmdPoint([In][MarshalAs(UnmanagedType.Struct)] object Point);
        bool CmdText([In][MarshalAs(UnmanagedType.BStr)] string Text, [In][MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In][MarshalAs(UnmanagedType.Struct)] object Rotation);
        /// <summary>
        /// Unlike the VARIANT arguments around it, DimType is a typed VdConstDimType enum and
        /// Rotation a plain double, so the caller must supply concrete values for both.
        /// </summary>
        bool CmdDim([In] VdConstDimType DimType, [In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2, [In] double Rotation);
        bool CmdErase([In][MarshalAs(UnmanagedType.Struct)] object Selection);
        bool CmdMove([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);
        bool CmdCopy([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);
        bool CmdRotate([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In][MarshalAs(UnmanagedType.Struct)] object Angle);
        bool CmdMirror([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);
        bool CmdStretch([In][MarshalAs(UnmanagedType.Struct)] object Selection, [In][MarshalAs(UnmanagedType.Struct)] object FromPoint, [In][MarshalAs(UnmanagedType.Struct)] object ToPoint);
        bool CmdTrim([In][MarshalAs(UnmanagedType.Struct)] object Edges, [In][MarshalAs(UnmanagedType.Struct)] object Entities);
        bool CmdExtend([In][MarshalAs(UnmanagedType.Struct)] object Edges, [In][MarshalAs(UnmanagedType.Struct)] object Entities);
        bool CmdFillet([In][MarshalAs(UnmanagedType.Struct)] object Entity1, [In][MarshalAs(UnmanagedType.Struct)] object Entity2);
        bool CmdOffset([In][MarshalAs(UnmanagedType.Struct)] object Distance, [In][MarshalAs(UnmanagedType.Struct)] object Entity, [In][MarshalAs(UnmanagedType.Struct)] object Side);
        bool CmdBreak([In][MarshalAs(UnmanagedType.Struct)] object Entity, [In][MarshalAs(UnmanagedType.Struct)] object Point1, [In][MarshalAs(UnmanagedType.Struct)] object Point2);
        bool CmdClipPaste([In][MarshalAs(UnmanagedType.Struct)] object InsertionPoint);
        bool CmdImage([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In][MarshalAs(UnmanagedType.Struct)] object InsertionPoint);
        /// <summary>
        /// CmdInsertBlockDialog, AddAttribute, LayerControl and Redo take no arguments, so whatever
        /// they act on comes from the native component's own state.
        /// </summary>
        bool CmdInsertBlockDialog();
        bool CmdMakeBlock([In][MarshalAs(UnmanagedType.Struct)] object Name, [In][MarshalAs(UnmanagedType.Struct)] object BasePoint, [In][MarshalAs(UnmanagedType.Struct)] object Selection);
        bool CmdWriteBlock([In][MarshalAs(UnmanagedType.Struct)] object Block, [In][MarshalAs(UnmanagedType.Struct)] object FileName, [In][MarshalAs(UnmanagedType.Struct)] object BasePoint);
        /// <summary>
        /// CmdXref takes its insertion point, scales and rotation as separate doubles and an int of
        /// flags rather than VARIANTs, while Mode and FileName travel as BSTR strings.
        /// </summary>
        bool CmdXref([In][MarshalAs(UnmanagedType.BStr)] string Mode, [In][MarshalAs(UnmanagedType.BStr)] string FileName, [In] double X, [In] double Y, [In] double Z, [In] double Xscale, [In] double Yscale, [In] double Zscale, [In] double Rotation, [In] int Flags);
        bool AddAttribute();
        bool EditAttrib([In][MarshalAs(UnmanagedType.Struct)] object Selection);
        bool LayerControl();
        /// <summary>
        /// Undo takes its Mode as a BSTR string, whereas Redo takes nothing.
        /// </summary>
        bool Undo([In][MarshalAs(UnmanagedType.BStr)] string Mode);
        bool Redo();
    }
}

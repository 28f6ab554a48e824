/*
 * Declares the COM interfaces of the VectorDraw library as .NET interfaces, so the renderer,
 * options and editor code can call the control's documents, entities, layers, layouts and figures
 * directly. Each member carries the DispId it has for late-bound IDispatch callers. MarshalAs
 * tells the interop layer how to pass each value: BStr for strings, Struct for VARIANT-held values
 * such as point arrays, and Interface or IDispatch for object pointers. These ComImport interfaces
 * are dual by default, so early-bound calls go through vtable slots in declaration order; members
 * must keep their order, and none may be inserted or removed in between.
 */
namespace VDrawI5
{
    #pragma warning disable 1591

    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("8DD1AF68-F50C-4D99-8BE6-74F36DC41C2C")]
    public partial interface vdFigure
    {
        /// <summary>
        /// Read as an IDispatch pointer; vdDocument, vdImageDef and vdObject declare a member with
        /// the same DispId 6010.
        /// </summary>
        [DispId(6010)]
        object WrapperObject { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(6010)] get; }
        [DispId(7)]
        string Type { [return: MarshalAs(UnmanagedType.BStr)] [DispId(7)] get; }
        [DispId(12)]
        void Update();
        [DispId(13)]
        void Erase();
        [DispId(100)]
        vdXProperties XProperties { [DispId(100)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Names the figure's layer; the renderer sets it to a layer it has just added to the
        /// document's layer table.
        /// </summary>
        [DispId(2)]
        string LayerName { 
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(3)]
        VdConstHighLight HighLight { 
            [DispId(3)]
            get; 
            [DispId(3)]
            [param: In]
            set;
        }
        /// <summary>
        /// Get-only: the colour is changed by writing to the returned vdColor, as the renderer does
        /// with its RGB and index members.
        /// </summary>
        [DispId(4)]
        vdColor PenColor { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Set by the renderer from the converted line type, and only when one is named.
        /// </summary>
        [DispId(5)]
        VdConstPen PenStyle { 
            [DispId(5)]
            get; 
            [DispId(5)]
            [param: In]
            set;
        }
        [DispId(6)]
        double PenWidth { 
            [DispId(6)]
            get; 
            [DispId(6)]
            [param: In]
            set;
        }
        [DispId(11)]
        void Invalidate();
        [DispId(0x10)]
        void Move([In, MarshalAs(UnmanagedType.Struct)] object FromPoint, [In, MarshalAs(UnmanagedType.Struct)] object ToPoint);
        [DispId(50)]
        bool ShowGrips { 
            [DispId(50)]
            get; 
            [DispId(50)]
            [param: In]
            set;
        }
        [DispId(0x33)]
        object Grips { [DispId(0x33)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(0x34)]
        void DrawGrips();
        /// <summary>
        /// dz is optional and defaults to 0.0, so a call from .NET may give only the indexes and
        /// the X and Y offsets.
        /// </summary>
        [DispId(0x35)]
        void MoveGripPointsAt([In, MarshalAs(UnmanagedType.Struct)] object Indexes, [In] double dx, [In] double dy, [In, Optional, DefaultParameterValue(0.0)] double dz);
        [DispId(0x3b)]
        string ToolTip { 
            [DispId(0x3b)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(0x3b)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        /// <summary>
        /// The renderer copies RenderSettings.LineTypeScale here unchanged.
        /// </summary>
        [DispId(0x3e8)]
        double LineTypeScale { 
            [DispId(0x3e8)]
            get; 
            [DispId(0x3e8)]
            [param: In]
            set;
        }
        /// <summary>
        /// Takes a VdConstLineWeight value, which the renderer gets by converting its own line
        /// weight setting.
        /// </summary>
        [DispId(0x3e9)]
        VdConstLineWeight LineWeight { 
            [DispId(0x3e9)]
            get; 
            [DispId(0x3e9)]
            [param: In]
            set;
        }
    }

    [ComImport, Guid("7E5D16A5-72BC-491E-A423-461C7337475D")]
    public interface vdFilterObject
    {
        /// <summary>
        /// Both filter members are passed as VARIANTs, so their .NET type is object and what they
        /// hold is checked only by the control at call time.
        /// </summary>
        [DispId(2)]
        object Layers { 
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; 
        }
        [DispId(3)]
        object Types { 
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(3)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; 
        }
    }

    [ComImport, DefaultMember("Name"), Guid("8D50B72B-2934-453A-BF53-179170BF0D3F")]
    public interface vdImageDef
    {
        [DispId(6010)]
        object WrapperObject { [DispId(6010)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [Guid("EA8207F9-08E1-47FE-99FD-FF7F1B91EC95"), ComImport]
    public interface vdImages
    {
        /// <summary>
        /// DispId 0 marks the indexer as the default value member, so late-bound callers can index
        /// the collection directly.
        /// </summary>
        [DispId(0)]
        vdImageDef this[[In] int Index] { 
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        [DispId(1)]
        int Count { 
            [DispId(1)]
            get;
        }
    }

    [Guid("F672DA09-530D-497A-9519-D4FD985B9323"), DefaultMember("Attribute"), ComImport]
    public partial interface vdInsert : IEnumerable
    {
        [DispId(12)]
        void Update();
        [DispId(2)]
        string LayerName { 
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(11)]
        void Invalidate();
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetBoundingBox();
        /// <summary>
        /// Point properties such as InsertionPoint take VARIANTs; the renderer assigns them the
        /// double arrays returned by AsDoubleArray.
        /// </summary>
        [DispId(20)]
        object InsertionPoint { 
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get; 
            [DispId(20)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; }
        [DispId(0x15)]
        double Xscale { 
            [DispId(0x15)]
            get; 
            [DispId(0x15)]
            [param: In]
            set;
        }
        [DispId(0x16)]
        double Yscale { 
            [DispId(0x16)]
            get; 
            [DispId(0x16)]
            [param: In]
            set;
        }
        [DispId(0x17)]
        double Rotation { 
            [DispId(0x17)]
            get; 
            [DispId(0x17)]
            [param: In]
            set;
        }
        [DispId(0x18)]
        string BlockName { 
            [DispId(0x18)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(0x18)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(0x1b)]
        int GetNumOfAttributes();
        [DispId(0x1c)]
        bool SetAttribValue([In, MarshalAs(UnmanagedType.BStr)] string TagString, [In, MarshalAs(UnmanagedType.BStr)] string ValueString);
        /// <summary>
        /// Attributes are otherwise reached by tag string; only this member takes an index, and
        /// that index is a short.
        /// </summary>
        [DispId(0x1d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttribTagItem([In] short Index);
        [DispId(30)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttribValue([In, MarshalAs(UnmanagedType.BStr)] string TagString);
    }

    [Guid("BCE761DE-0BDA-48D3-980A-A2C691C84E24"), ComImport]
    public interface vdLayer
    {
        [DispId(2)]
        string LayerName { 
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(4)]
        vdColor PenColor { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("588DC7AB-5DEF-4E00-8E88-2B6755E6BEA3"), DefaultMember("Item"), ComImport]
    public interface vdLayers : IEnumerable
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM: the custom marshaler turns the enumerator the control
        /// returns into an IEnumerator, and new hides the inherited IEnumerable member, so foreach
        /// over the layers uses this one.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(1)]
        int Count { 
            [DispId(1)]
            get;
        }
        /// <summary>
        /// The renderer calls Add with the layer name from RenderSettings before assigning that
        /// name to a figure, and reads ActiveLayer before and after the call.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdLayer Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(3)]
        vdLayer FindName([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }

    [Guid("0B6AB958-C7E0-4EA9-9737-24A8A53453A9"), ComImport]
    public interface vdLayout
    {
        [DispId(0x11)]
        string Name { 
            [DispId(0x11)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(0x11)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(0xfa1)]
        VdConstSpaceMode SpaceMode { 
            [DispId(0xfa1)]
            get; 
            [DispId(0xfa1)]
            [param: In]
            set;
        }
        /// <summary>
        /// point is passed in and out by reference: the caller's variable holds the point before
        /// the call and whatever the control writes back after it.
        /// </summary>
        [DispId(0xffd)]
        void TransPoint([In, Out, MarshalAs(UnmanagedType.Struct)] ref object point, [In] int from, [In] int to);

        /// <summary>
        /// Get-only; the options code changes the model background by calling CopyFrom on the
        /// returned colour.
        /// </summary>
        [DispId(0xff5)]
        vdColor BkColorEx { [DispId(0xff5)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("90052DCC-D584-46A1-88ED-A2FFF7C18666"), ComImport]
    public interface vdLine
    {
        /// <summary>
        /// Set from Point3d.AsDoubleArray when a line is drawn.
        /// </summary>
        [DispId(20)]
        object StartPoint { 
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(20)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; 
        }
        [DispId(0x15)]
        object EndPoint { 
            [DispId(0x15)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0x15)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; 
        }
    }

    [ComImport, Guid("3B73A70F-CEE0-4F58-8D2E-17237AEA9F79")]
    public interface vdObject
    {
        [DispId(6010)]
        object WrapperObject { [DispId(6010)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [ComImport, Guid("80559FF4-38BE-455A-9E7B-0EE1B1E8C381")]
    public partial interface vdPoint
    {
        [DispId(20)]
        object InsertionPoint { 
            [DispId(20)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(20)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; 
        }
    }

    [Guid("BBD168D0-9A59-41ED-9A03-8969E5760314"), ComImport, DefaultMember("Item")]
    public interface vdEntities : IEnumerable
    {
        [DispId(0x3ea)]
        vdFigure Last { [DispId(0x3ea)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x3ed)]
        vdFigure Next { [DispId(0x3ed)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x3ef)]
        bool SetPosition([In, MarshalAs(UnmanagedType.Interface)] vdFigure entity);
        /// <summary>
        /// Its bool result is what AddFigure checks: false makes the Draw methods return null
        /// instead of an object id.
        /// </summary>
        [DispId(4)]
        bool AddItem([In, MarshalAs(UnmanagedType.Interface)] vdFigure Object);
        [DispId(6)]
        void ChangeOrder([In, MarshalAs(UnmanagedType.Interface)] vdFigure Object, [In] short ToBack);
        [DispId(100)]
        void EraseAll();
        /// <summary>
        /// Places a block by name at a VARIANT insertion point, with separate X and Y scales and a
        /// rotation, and returns the new vdInsert.
        /// </summary>
        [DispId(0x6a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdInsert InsertBlock([In, MarshalAs(UnmanagedType.Struct)] object InsertionPoint, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In] double Xscale, [In] double Yscale, [In] double Rotation);
    }

    [Guid("133EE400-FB29-4842-B667-851C7CC718C7"), ComImport]
    public partial interface vdDocument
    {
        [DispId(6010)]
        object WrapperObject { 
            [DispId(6010)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        [DispId(4)]
        string FileName { 
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(4)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(5)]
        bool OrthoMode { 
            [DispId(5)]
            get; 
            [DispId(5)]
            [param: In]
            set;
        }
        [DispId(9)]
        bool GridMode { 
            [DispId(9)]
            get; 
            [DispId(9)]
            [param: In]
            set;
        }
        /// <summary>
        /// The options code calls this only when both spacings are greater than zero, and does the
        /// same with SetSnapSpace.
        /// </summary>
        [DispId(10)]
        void SetGridSpace([In] double xvalue, [In] double yvalue);

        /// <summary>
        /// Fills the two ref variables the caller passes in with the current grid spacing.
        /// </summary>
        [DispId(0xfd2)]
        void GetGridSpace([In, Out] ref double xvalue, [In, Out] ref double yvalue);
        [DispId(11)]
        int OsnapMode { 
            [DispId(11)]
            get; 
            [DispId(11)]
            [param: In]
            set;
        }
        /// <summary>
        /// Holds a layer name, not a layer object; the renderer reads it before Layers.Add and
        /// writes the same string back afterwards.
        /// </summary>
        [DispId(12)]
        string ActiveLayer { 
            [DispId(12)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get; 
            [DispId(12)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(14)]
        vdBlocks Blocks { [DispId(14)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The renderer adds every new figure through this collection's AddItem.
        /// </summary>
        [DispId(15)]
        vdEntities Entities { [DispId(15)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x10)]
        vdLayers Layers { [DispId(0x10)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x11)]
        vdPrint Printer { [DispId(0x11)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// SelectionOrAsk looks up and adds its named selection through this collection.
        /// </summary>
        [DispId(0x12)]
        vdSelections Selections { [DispId(0x12)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// CadVer is optional and defaults to VdConstFileVer.DefaultVersion when a .NET caller
        /// leaves it out.
        /// </summary>
        [DispId(0x1f)]
        bool SaveAs([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] VdConstFileVer CadVer = VdConstFileVer.DefaultVersion);
        [DispId(0x20)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetBoundExtends();
        [DispId(0x21)]
        bool New();
        [DispId(0x22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdFigure GetEntityFromPOINT([In, MarshalAs(UnmanagedType.Struct)] object point);
        [DispId(0x23)]
        bool IsModified();
        [DispId(0x24)]
        bool Save();
        /// <summary>
        /// The window handle and file checking arguments are optional and default to 0.
        /// </summary>
        [DispId(0x25)]
        bool Open([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, Optional, DefaultParameterValue(0)] int WindowHandleToPlaceCaption, [In, Optional, DefaultParameterValue((short) 0)] short FileChecking);
        [DispId(0x27)]
        bool SnapMode { 
            [DispId(0x27)]
            get; 
            [DispId(0x27)]
            [param: In]
            set;
        }
        [DispId(40)]
        void SetSnapSpace([In] double xvalue, [In] double yvalue);
        /// <summary>
        /// Fills the two ref variables with the current snap spacing.
        /// </summary>
        [DispId(0xfd3)]
        void GetSnapSpace([In, Out] ref double xvalue, [In, Out] ref double yvalue);
        /// <summary>
        /// The options code assigns six doubles here, built from its four grid limits: grid limits
        /// {0, 0, 100, 50} become {0, 0, 0, 100, 50, 0}.
        /// </summary>
        [DispId(0x29)]
        object Limits { 
            [DispId(0x29)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get; 
            [DispId(0x29)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; }
        /// <summary>
        /// Both the figure and its short grip index come back through out parameters, alongside the
        /// bool result.
        /// </summary>
        [DispId(0x2b)]
        bool GetGripFromPOINT([In, MarshalAs(UnmanagedType.Struct)] object point, [MarshalAs(UnmanagedType.Interface)] out vdFigure entity, out short Index);
        [DispId(0x2e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdPrimary GetFromHandle([In, MarshalAs(UnmanagedType.BStr)] string Handle);
        /// <summary>
        /// RotateView3D assigns three angles here, one per axis in the order x, y, z, and then
        /// redraws the control.
        /// </summary>
        [DispId(0x34)]
        object Axis3DRotations { 
            [DispId(0x34)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get; 
            [DispId(0x34)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; }
        [DispId(0x3a)]
        void SetModifiedFlag([In] bool Value);
        [DispId(0x131)]
        vdLayout ActiveLayOut { 
            [DispId(0x131)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get; 
            [DispId(0x131)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set; }
        [DispId(0x13ff)]
        void GarbageCollector();
        /// <summary>
        /// The model layout; its BkColorEx is where the options code puts the background colour.
        /// </summary>
        [DispId(0xfaf)]
        vdLayout Model { [DispId(0xfaf)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Written by the options code as a three-element array: snap base X, snap base Y and 0.
        /// </summary>
        [DispId(0xfd7)]
        object SnapBase { 
            [DispId(0xfd7)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get; 
            [DispId(0xfd7)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set; }
        [DispId(0xfe6)]
        vdImages Images { [DispId(0xfe6)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x177e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        vdObject GetWrapperObject([In, MarshalAs(UnmanagedType.Struct)] object vdfObj);
    }

    #pragma warning restore 1591
}

/*
 * Writes a VectorDraw document out as DXF. SaveDXF picks a target version from the document's file
 * properties and sets the number format. It then either hands off to SaveDXF12 or writes the
 * header, classes, tables, blocks, model entities and the OBJECTS section in a fixed order before
 * closing the file. AddDictionary builds the OBJECTS section: it creates fresh handles for a root
 * dictionary and its child dictionaries, then writes the objects those children point to.
 * AddEntityViewport writes one VIEWPORT entity, while addcommonproperties12,
 * addhatchcommonproperties12 and Addvport12 write shorter common-entity and single-VPORT-table
 * records without subclass markers. All of them share the partial class's MainDoc, version and
 * handle fields and emit group-code/value pairs through AddRecord.
 */
namespace talveRia
{
    public partial class vdDXFSAVE
{
        
    /// <summary>
    /// Emits nothing when the figure is not a vdViewport. count is incremented before it is
    /// written, so a count of 0 passed in gives code 68 as "1" and code 69 as "0".
    /// </summary>
    private void AddEntityViewport(VectorDraw.Professional.vdPrimaries.vdFigure entity,string owner,int count, bool add67)
    {
    VectorDraw.Professional.vdFigures.vdViewport viewport;
    viewport = entity as VectorDraw.Professional.vdFigures.vdViewport;
    if (viewport == null) return;

    VectorDraw.Geometry.gPoint Target;
    VectorDraw.Geometry.Vector ViewDir;
    double ViewTwist;

    count++;
    // Splits the viewport's world-to-view matrix into a target point, a view direction and a twist
    // angle in radians. These feed codes 16-37 and, after conversion to degrees, code 51.
    MatrixViewProperties(viewport.World2ViewMatrix,out Target,out ViewDir,out ViewTwist);
    AddRecord(0, "VIEWPORT");
    // Common entity fields (handle, owner, layer and so on) must follow the entity type and
    // precede the AcDbViewport-specific codes.
    addcommonproperties(viewport, owner, "AcDbViewport", add67,"");
    VectorDraw.Geometry.gPoint p;
    p = viewport.Center;
    AddRecord(10,p.x);
    AddRecord(20,p.y);
    AddRecord(30,p.z);
    AddRecord(40,viewport.Width);
    AddRecord(41,viewport.Height);
    AddRecord(68, count.ToString());
    AddRecord(69, (count - 1).ToString());
    // Only the x and y of ViewCenter are written, as codes 12/22.
    p = viewport.ViewCenter;
    AddRecord(12,p.x);
    AddRecord(22,p.y);
    AddRecord(13,0.0);
    AddRecord(23,0.0);
    AddRecord(14,1.0);
    AddRecord(24,1.0);
    AddRecord(15,0.0);
    AddRecord(25,0.0);
    AddRecord(16,ViewDir.x);
    AddRecord(26,ViewDir.y);
    AddRecord(36,ViewDir.z);
    AddRecord(17,Target.x);
    AddRecord(27,Target.y);
    AddRecord(37,Target.z);
    AddRecord(42,0.0);
    AddRecord(43,0.0);
    AddRecord(44,0.0);
    AddRecord(45,viewport.ViewSize);
    AddRecord(50,0.0);
    AddRecord(51,VectorDraw.Geometry.Globals.RadiansToDegrees(ViewTwist));
    AddRecord(72,"100");
    //add frozen layers
    VectorDraw.Professional.vdPrimaries.vdLayer Lay;
        // Each frozen layer name is looked up in the document's layer table. Names with no
        // matching layer are skipped, so the 331 list can be shorter than FrozenLayerList.
        for (int i = 0; i < viewport.FrozenLayerList.Count; i++)
        {
            Lay = MainDoc.Layers.FindName(viewport.FrozenLayerList[i]);
            if (Lay != null)
            {
                AddRecord(331, Lay.Handle.ToStringValue());
            }
        }

    //add clip boundary 
    if (viewport.ClipObj != null)
    {
        AddRecord(90, "98336");
        AddRecord(340, viewport.ClipObj.Handle.ToStringValue());
    }
    else AddRecord(90, "32800");

    AddRecord(1, "");

    // Render modes map to shade codes: Wire2d 0, Wire3d 1, Hide 2, Shade 3, ShadeOn 5. Any other
    // mode keeps the starting value 0.
    int shademode = 0;
    if (viewport.RenderMode == VectorDraw.Render.vdRender.Mode.Wire2d)
        shademode = 0;
    else if (viewport.RenderMode == VectorDraw.Render.vdRender.Mode.Wire3d)
        shademode = 1;
    else if (viewport.RenderMode == VectorDraw.Render.vdRender.Mode.Hide)
        shademode = 2;
    else if (viewport.RenderMode == VectorDraw.Render.vdRender.Mode.Shade)
        shademode = 3;
    else if (viewport.RenderMode == VectorDraw.Render.vdRender.Mode.ShadeOn)
        shademode = 5;

    AddRecord(281, shademode.ToString());
    AddRecord(71, "0");
    AddRecord(74, "0");
    AddRecord(110, 0.0);//ucs origin
    AddRecord(120, 0.0);
    AddRecord(130, 0.0);
    AddRecord(111, 1.0);//ucs x direction
    AddRecord(121, 0.0);
    AddRecord(131, 0.0);
    AddRecord(112, 0.0);//ucs y direction
    AddRecord(122, 1.0);
    AddRecord(132, 0.0);
    AddRecord(79, "0");//orthographic type
    AddRecord(146, 0.0);//elevation
    }
    /// <summary>
    /// Writes the whole OBJECTS section. Child dictionary handles are created with
    /// MainDoc.CreateNewHandle while the root dictionary lists them, because the child dictionaries
    /// written later must repeat them, and the objects inside those children name their parent slot
    /// as reactor and owner. dictHandles slots are 0 groups, 1 layouts, 2 mline styles, 3 plot
    /// settings, 4 plot style names, 5 VECTORDRAW_OBJECTS, 6 images and 7 DWGPROPS. Slots 4 and 6
    /// stay null when their entries are not listed.
    /// </summary>
    private void AddDictionary()
    {
    string handle0;
    string MlineStyle = "";
    string customhandle = "";
    string[] dictHandles = new string[9];
    VectorDraw.Geometry.Box limits;
    VectorDraw.Geometry.Box extents;
    AddRecord(0, "SECTION");
    AddRecord(2, "OBJECTS");

    AddRecord(0, "DICTIONARY");
    // handle0 is the root dictionary's handle. Every child dictionary and the DWGPROPS record use
    // it as both reactor and owner.
    handle0 = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(5, handle0);
    AddRecord(330, "0");
    AddRecord(100, "AcDbDictionary");
    AddRecord(281, "1");

    AddRecord(3, "ACAD_GROUP");
    dictHandles[0] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[0]);

    // ACAD_IMAGE_DICT is listed only when the document has images. The child-dictionary loop below
    // uses the same test to decide whether slot 6 is written.
    if (MainDoc.Images.Count > 0)
    {
        AddRecord(3, "ACAD_IMAGE_DICT");
        dictHandles[6] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
        AddRecord(350, dictHandles[6]);
    }

    AddRecord(3, "ACAD_LAYOUT");
    dictHandles[1] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[1]);

    AddRecord(3, "ACAD_MLINESTYLE");
    dictHandles[2] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[2]);

    AddRecord(3, "ACAD_PLOTSETTINGS");
    dictHandles[3] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[3]);
    // ACAD_PLOTSTYLENAME is listed only for versions after 1999. This matches the dictcounter 4
    // skip in the loop and the ACDBPLACEHOLDER written near the end.
    if (version > 1999)
    {
        AddRecord(3, "ACAD_PLOTSTYLENAME");
        dictHandles[4] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
        AddRecord(350, dictHandles[4]);
    }
    AddRecord(3, "VECTORDRAW_OBJECTS");
    dictHandles[5] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[5]);

    AddRecord(3, "DWGPROPS");
    dictHandles[7] = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
    AddRecord(350, dictHandles[7]);

    string h;
    //imagedef reactors
    for (int i = 0; i < imagedefarray.Count; i++)
    {
        ImageRecord IdDefReactor;

        IdDefReactor = imagedefarray[i];
        AddRecord(0, "IMAGEDEF_REACTOR");

        h = IdDefReactor.Handle;
        AddRecord(5, h);
        AddRecord(330, IdDefReactor.ImageHandle);
        AddRecord(100, "AcDbRasterImageDefReactor");
        AddRecord(90, 2.0);
        AddRecord(330, IdDefReactor.ImageHandle);
    }

    //Dictionary records
    int c = 5;
    // c is the last dictHandles slot to write: 5 without images, 6 with them. The loop bound is
    // inclusive, so slots 0..5 or 0..6 are written. Slot 7 is written separately as an XRECORD at
    // the end.
    if (MainDoc.Images.Count > 0)
        c = 6;
    for (int dictcounter = 0; dictcounter < c + 1; dictcounter++)
    {
        MainDoc.MeterProgress.Progress();
        // Slot 4 is skipped for version 14. When it is written, it uses the ACDBDICTIONARYWDFLT
        // type instead of a plain DICTIONARY.
        if (version > 1999 || dictcounter != 4)
        {
            if (dictcounter != 4)
                AddRecord(0, "DICTIONARY");
            else AddRecord(0, "ACDBDICTIONARYWDFLT");

            AddRecord(5, dictHandles[dictcounter]);
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, handle0);
            AddRecord(102, "}");
            AddRecord(330, handle0);
            AddRecord(100, "AcDbDictionary");
            AddRecord(281, "1");

            switch (dictcounter)
            {
                case 0:
                    // Deleted groups are left out here and in the GROUP objects below, so every
                    // listed handle has a matching object.
                    foreach (VectorDraw.Professional.vdPrimaries.vdGroup g in MainDoc.Groups)
                    {
                        if (!g.Deleted)
                        {
                            AddRecord(3, StringToDXF(g.Name));
                            AddRecord(350, g.Handle.ToStringValue());
                        }
                    }
                    break;
                case 1:
                    // For version 14 the loop stops after the first non-deleted layout. The model
                    // layout is always appended after the paper layouts.
                    foreach (VectorDraw.Professional.vdPrimaries.vdLayout l in MainDoc.LayOuts)
                    {
                        if (l.Deleted) continue;
                        AddRecord(3, l.Name);
                        AddRecord(350, l.Handle.ToStringValue());
                        if (version == 14) break;
                    }
                    AddRecord(3, MainDoc.Model.Name);
                    AddRecord(350, MainDoc.Model.Handle.ToStringValue());
                    break;
                case 2:
                    AddRecord(3, "Standard");
                    // The Standard mline style handle is created here and kept in MlineStyle. The
                    // MLINESTYLE object further down is written with this value, so this case has
                    // to run first.
                    MlineStyle = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
                    AddRecord(350, MlineStyle);
                    break;
                case 4:
                    AddRecord(3, "Normal");
                    // m_plothandle serves both as the Normal entry and as the default (code 340).
                    // The same handle is given to the ACDBPLACEHOLDER object written later.
                    AddRecord(350, m_plothandle);
                    AddRecord(100, "AcDbDictionaryWithDefault");
                    AddRecord(340, m_plothandle);
                    break;
                case 5:
                    AddRecord(3, "SERIALNO");
                    // customhandle is created here and reused as the handle of the XRECORD written
                    // near the end of the section.
                    customhandle = (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue();
                    AddRecord(350, customhandle);
                    break;
                case 6://imagedef
                    foreach (VectorDraw.Professional.vdPrimaries.vdImageDef imgdef in MainDoc.Images)
                    {
                        if (imgdef.Deleted) continue;
                        // Dots in image names become underscores for the dictionary key, so
                        // "logo.png" is listed as "logo_png". The entry still points at the
                        // imagedef's own handle.
                        string defname = imgdef.Name.Replace('.', '_');
                        AddRecord(3, defname);
                        AddRecord(350, imgdef.Handle.ToStringValue());
                    }
                    break;
            }
        }
    }


    // Each non-deleted group becomes a GROUP owned by the group dictionary. Code 71 reflects
    // Selectable, and each member figure's handle is written as a 340 entry.
    foreach (VectorDraw.Professional.vdPrimaries.vdGroup grp in MainDoc.Groups)
    {
        if (!grp.Deleted)
        {
            AddRecord(0, "GROUP");
            AddRecord(5, grp.Handle.ToStringValue());
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, dictHandles[0]);
            AddRecord(102, "}");
            AddRecord(330, dictHandles[0]);
            AddRecord(100, "AcDbGroup");
            AddRecord(300, StringToDXF(grp.Description));
            AddRecord(70, "0");
            if (grp.Selectable)
                AddRecord(71, "1");
            else AddRecord(71, "0");
            foreach (VectorDraw.Professional.vdPrimaries.vdFigure figure in grp)
            {
                AddRecord(340, figure.Handle.ToStringValue());
            }
        }
    }
    foreach (VectorDraw.Professional.vdPrimaries.vdImageDef imgdef in MainDoc.Images)
    {
        if (!imgdef.Deleted)
        {
            AddRecord(0, "IMAGEDEF");
            AddRecord(5, imgdef.Handle.ToStringValue());
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, dictHandles[6]);
            // The reactor list gets every IMAGEDEF_REACTOR whose DefName exactly equals this
            // image's name, alongside the image dictionary.
            for (int i = 0; i < imagedefarray.Count; i++)
            {
                if (imagedefarray[i].DefName == imgdef.Name)
                    AddRecord(330, imagedefarray[i].Handle);
            }
            AddRecord(102, "}");
            AddRecord(330, dictHandles[6]);
            AddRecord(100, "AcDbRasterImageDef");
            AddRecord(90, "0");
            AddRecord(1, imgdef.FileName);
            AddRecord(10, imgdef.Width.ToString());
            AddRecord(20, imgdef.Height.ToString());
            AddRecord(280, "1");
            AddRecord(281, "0");
        }
    }
    // layoutindex counts written paper layouts starting at 1 and is written as code 71. PaperIndex
    // numbers the paper-space blocks beyond the first.
    int layoutindex = 1;
    int PaperIndex = 0;
    foreach (VectorDraw.Professional.vdPrimaries.vdLayout layout in MainDoc.LayOuts)
    {
        if (!layout.Deleted)
        {
            MainDoc.MeterProgress.Progress();

            AddRecord(0, "LAYOUT");
            AddRecord(5, layout.Handle.ToStringValue());
            AddRecord(102, "{ACAD_REACTORS");
            AddRecord(330, dictHandles[1]);
            AddRecord(102, "}");
            AddRecord(330, dictHandles[1]);
            AddRecord(100, "AcDbPlotSettings");
            AddRecord(1, "");
            AddRecord(2, layout.Printer.PrinterName);
            AddRecord(4, "");
            AddRecord(6, "");
            // Margins and paper size are multiplied by 0.254 before writing; for example, a left
            // margin of 100 is written as 25.4.
            AddRecord(40, layout.Printer.margins.Left * 0.254);
            AddRecord(41, layout.Printer.margins.Bottom * 0.254);
            AddRecord(42, layout.Printer.margins.Right * 0.254);
            AddRecord(43, layout.Printer.margins.Top * 0.254);
            AddRecord(44, layout.Printer.paperSize.Width * 0.254);
            AddRecord(45, layout.Printer.paperSize.Height * 0.254);
            AddRecord(46, 0.0);
            AddRecord(47, 0.0);
            AddRecord(48, layout.Printer.PrintWindow.Min.x);
            AddRecord(49, layout.Printer.PrintWindow.Min.y);
            AddRecord(140, layout.Printer.PrintWindow.Max.x);
            AddRecord(141, layout.Printer.PrintWindow.Max.y);
            AddRecord(142, layout.Printer.PrintScale.Numerator);
            AddRecord(143, layout.Printer.PrintScale.Denumerator);
            AddRecord(70, "688");
            AddRecord(72, "1");
            if (layout.Printer.LandScape)
                AddRecord(73, "1");
            else
                AddRecord(73, "0");
            AddRecord(74, "4");
            VectorDraw.Professional.vdObjects.vdXProperty prop = layout.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
            if (prop != null)
                AddRecord(7, prop.PropValue.ToString());

            AddRecord(75, "16");
            AddRecord(147, 1.0);
            // Codes 148/149 are the negated print window minimum, so a window starting at (10, 5)
            // writes -10 and -5.
            AddRecord(148, -layout.Printer.PrintWindow.Min.x);
            AddRecord(149, -layout.Printer.PrintWindow.Min.y);


            AddRecord(100, "AcDbLayout");
            AddRecord(1, layout.Name);
            AddRecord(70, "1");
            AddRecord(71, layoutindex.ToString());
            limits = layout.Limits;
            AddRecord(10, limits.Left);
            AddRecord(20, limits.Bottom);
            AddRecord(11, limits.Right);
            AddRecord(21, limits.Top);
            AddRecord(12, 0.0);
            AddRecord(22, 0.0);
            AddRecord(32, 0.0);
            extents = layout.Entities.GetBoundingBox(true, false);
            AddRecord(14, extents.Left);
            AddRecord(24, extents.Bottom);
            AddRecord(34, extents.Min.z);
            AddRecord(15, extents.Right);
            AddRecord(25, extents.Top);
            AddRecord(35, extents.Max.z);
            AddRecord(146, 0.0);
            AddRecord(13, 0.0);
            AddRecord(23, 0.0);
            AddRecord(33, 0.0);
            AddRecord(16, 1.0);
            AddRecord(26, 0.0);
            AddRecord(36, 0.0);
            AddRecord(17, 0.0);
            AddRecord(27, 1.0);
            AddRecord(37, 0.0);
            AddRecord(76, "0");
            // Each layout is linked to a paper-space block. With model active, the first written
            // layout gets "*Paper_Space" and later ones "*Paper_Space0", "*Paper_Space1" and so
            // on. With paper layout B active among A, B, C, A gets "*Paper_Space0", B
            // "*Paper_Space" and C "*Paper_Space1". Only the numbered ones also write a 331
            // viewport handle.
            if (MainDoc.ActiveLayOut.Name.ToLowerInvariant() == "model")
            {
                if (layoutindex != 1)
                {
                    AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + PaperIndex.ToString()));
                    AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + PaperIndex.ToString()));
                    PaperIndex++;
                }
                else
                    AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
            }
            else if (layout.Name != MainDoc.ActiveLayOut.Name)
            {
                AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space" + PaperIndex.ToString()));
                AddRecord(331, viewporthandles.FindHandleFromBlockTable("*Paper_Space" + PaperIndex.ToString()));
                PaperIndex++;
            }
            else
                AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Paper_Space"));
            layoutindex++;
            if (layout.XProperties.Count != 0)
            {
                Addxproperties(layout);
            }
            // Version 14 writes only the first non-deleted layout object, matching the single
            // layout entry listed in the layout dictionary.
            if (version == 14) break;
        }
    }
    // The model layout is written last, with code 71 as "0" and owned by the *Model_Space block.
    // Unlike the paper layouts it writes no 70 plot flags, and it uses 75 "0".
    AddRecord(0, "LAYOUT");
    AddRecord(5, MainDoc.Model.Handle.ToStringValue());
    AddRecord(102, "{ACAD_REACTORS");
    AddRecord(330, dictHandles[1]);
    AddRecord(102, "}");
    AddRecord(330, dictHandles[1]);
    AddRecord(100, "AcDbPlotSettings");
    AddRecord(1, "VectorDraw Printer Drawing");
    AddRecord(2, MainDoc.Model.Printer.PrinterName);
    AddRecord(4, "");
    AddRecord(6, "");
    AddRecord(40, MainDoc.Model.Printer.margins.Left * 0.254);
    AddRecord(41, MainDoc.Model.Printer.margins.Bottom * 0.254);
    AddRecord(42, MainDoc.Model.Printer.margins.Right * 0.254);
    AddRecord(43, MainDoc.Model.Printer.margins.Top * 0.254);
    AddRecord(44, MainDoc.Model.Printer.paperSize.Width * 0.254);
    AddRecord(45, MainDoc.Model.Printer.paperSize.Height * 0.254);
    AddRecord(46, 0.0);
    AddRecord(47, 0.0);
    AddRecord(48, MainDoc.Model.Printer.PrintWindow.Min.x);
    AddRecord(49, MainDoc.Model.Printer.PrintWindow.Min.y);
    AddRecord(140, MainDoc.Model.Printer.PrintWindow.Max.x);
    AddRecord(141, MainDoc.Model.Printer.PrintWindow.Max.y);
    AddRecord(142, MainDoc.Model.Printer.PrintScale.Numerator);
    AddRecord(143, MainDoc.Model.Printer.PrintScale.Denumerator);
    AddRecord(72, "1");
    if (MainDoc.Model.Printer.LandScape)
        AddRecord(73, "1");
    else
        AddRecord(73, "0");
    AddRecord(74, "4");
    VectorDraw.Professional.vdObjects.vdXProperty prop2 = MainDoc.Model.XProperties.FindName("VD_EX_PRINTER_DWG_STYLE_SHEET");
    if (prop2 != null)
        AddRecord(7, prop2.PropValue.ToString());

    AddRecord(75, "0");
    AddRecord(147, 1.0);
    AddRecord(148, -MainDoc.Model.Printer.PrintWindow.Min.x);
    AddRecord(149, -MainDoc.Model.Printer.PrintWindow.Min.y);

    AddRecord(100, "AcDbLayout");
    AddRecord(1, MainDoc.Model.Name);
    AddRecord(70, "1");
    AddRecord(71, "0");
    limits = MainDoc.Model.Limits;
    AddRecord(10, limits.Left);
    AddRecord(20, limits.Bottom);
    AddRecord(11, limits.Right);
    AddRecord(21, limits.Top);
    AddRecord(12, 0.0);
    AddRecord(22, 0.0);
    AddRecord(32, 0.0);
    extents = MainDoc.Model.Entities.GetBoundingBox(true, false);
    AddRecord(14, extents.Left);
    AddRecord(24, extents.Bottom);
    AddRecord(34, extents.Min.z);
    AddRecord(15, extents.Right);
    AddRecord(25, extents.Top);
    AddRecord(35, extents.Max.z);
    AddRecord(146, 0.0);
    AddRecord(13, 0.0);
    AddRecord(23, 0.0);
    AddRecord(33, 0.0);
    AddRecord(16, 1.0);
    AddRecord(26, 0.0);
    AddRecord(36, 0.0);
    AddRecord(17, 0.0);
    AddRecord(27, 1.0);
    AddRecord(37, 0.0);
    AddRecord(76, "0");

    AddRecord(330, BlockHandles.FindHandleFromBlockTable("*Model_Space"));

    if (MainDoc.Model.XProperties.Count != 0)
    {
        Addxproperties(MainDoc.Model);
    }

    // The single Standard MLINESTYLE takes the handle created in case 2. It has two elements at
    // offsets 0.5 and -0.5, both with color 256 and BYLAYER linetype.
    AddRecord(0, "MLINESTYLE");
    AddRecord(5, MlineStyle);
    AddRecord(102, "{ACAD_REACTORS");
    AddRecord(330, dictHandles[2]);
    AddRecord(102, "}");
    AddRecord(330, dictHandles[2]);
    AddRecord(100, "AcDbMlineStyle");
    AddRecord(2, "Standard");
    AddRecord(70, "0");//flags
    AddRecord(3, "");//desct
    AddRecord(62, "256");
    AddRecord(51, 90.0);//start
    AddRecord(52, 90.0);//end
    AddRecord(71, "2");//num.of elements
    AddRecord(49, 0.5);
    AddRecord(62, "256");
    AddRecord(6, "BYLAYER");//lattype
    AddRecord(49, -0.5);
    AddRecord(62, "256");
    AddRecord(6, "BYLAYER");//lattype    

    // Written only after 1999, matching the plot-style-name dictionary whose Normal entry and
    // default point at m_plothandle.
    if (version > 1999)//2000
    {
        AddRecord(0, "ACDBPLACEHOLDER");
        AddRecord(5, m_plothandle);
        AddRecord(102, "{ACAD_REACTORS");
        AddRecord(330, dictHandles[4]);
        AddRecord(102, "}");
        AddRecord(330, dictHandles[4]);
    }

    // The XRECORD referenced by the SERIALNO entry uses customhandle and is owned by the
    // VECTORDRAW_OBJECTS dictionary in slot 5.
    AddRecord(0, "XRECORD");
    AddRecord(5, customhandle);
    AddRecord(102, "{ACAD_REACTORS");
    AddRecord(330, dictHandles[5]);
    AddRecord(102, "}");
    AddRecord(330, dictHandles[5]);
    AddRecord(100, "AcDbXrecord");
    AddRecord(280, "1");
    AddRecord(1000, "udnjVM6OT3ptXXPNDrqErnGX8");
    AddRecord(1070, "5");
    AddRecord(1070, "1");

    //DWGPROPS DICT
    AddRecord(0, "XRECORD");
    // DWGPROPS is an XRECORD owned directly by the root dictionary, using slot 7. Its property
    // strings are empty and its numbers are zero.
    AddRecord(5, dictHandles[7]);
    AddRecord(102, "{ACAD_REACTORS");
    AddRecord(330, handle0);
    AddRecord(102, "}");
    AddRecord(330, handle0);
    AddRecord(100, "AcDbXrecord");
    AddRecord(280, "1");
    AddRecord(1, "DWGPROPS COOKIE");
    AddRecord(2, "");
    AddRecord(3, "");
    AddRecord(4, "");
    AddRecord(6, "");
    AddRecord(7, "");
    AddRecord(8, "");
    AddRecord(9, "");
    AddRecord(40, 0.0);
    AddRecord(41, 0.0);
    AddRecord(42, 0.0);
    AddRecord(1, "");
    AddRecord(90, "0");

    AddRecord(0, "ENDSEC");
    }
    /// <summary>
    /// Returns true after the file is written and closed. Returns false when SaveDXF12 reports
    /// failure or when an exception occurs inside the try. The number format is set first:
    /// DoublePrecision above 15 uses the round-trip "R" format, otherwise that many decimals, so 4
    /// gives "0.0000".
    /// </summary>
    public bool SaveDXF(VectorDraw.Professional.vdObjects.vdDocument input_MainDoc, string cFilename)
    {
        if (input_MainDoc.FileProperties.DoublePrecision > 15)
            doubleformat = "R";
        else
            doubleformat = "0." + new string('0', input_MainDoc.FileProperties.DoublePrecision);
        // Opens the file for overwriting before the try block, so an error opening it reaches the
        // caller instead of producing false.
        file = new System.IO.StreamWriter(cFilename, false);
        try
        {
            MainDoc = input_MainDoc;
            // A document with no layouts gets one created before anything is counted or written.
            if (MainDoc.LayOuts.Count == 0)
                Create1Layout();

            // The total from calcall sizes the progress meter that the writing steps advance.
            long calc = calcall();
            MainDoc.MeterProgress.start("Exporting Drawing", calc);

            shxfonts = MainDoc.GetSHXFonts();
            ttffonts = MainDoc.GetTTFFonts();


            // Version names map to three output levels. DXFMinimum and DXF10 through DXF12 give
            // 12, DXF13 and DXF14 give 14, DXF2000 gives 2000, and DXF2004 or any unrecognized
            // name gives 2004.
            switch (input_MainDoc.FileProperties.ExternalFileVersion)
            {
                case "DXFMinimum": version = 12;
                    break;
                case "DXF10": version = 12;
                    break;
                case "DXF11": version = 12;
                    break;
                case "DXF12": version = 12;
                    break;                
                case "DXF13": version = 14;
                    break;
                case "DXF14": version = 14;
                    break;
                case "DXF2000": version = 2000;
                    break;
                case "DXF2004": version = 2004;
                    break;
                default:version = 2004;    
                    break;
            }

            bool m_OK = true;

            if (version == 12) m_OK = SaveDXF12(); 
            else
            {
                // The sorted handle table is fetched before any section is written, for use by the
                // section writers.
                Handlelist = MainDoc.GetSortedHandleTable();

                // Sections are written in DXF order: header, classes, the tables between
                // StartTables and EndTables, blocks, then the model entities owned by
                // generalhandle. AddDictionary must come last because it writes the OBJECTS
                // section.
                AddHeader();
                AddClasses();
                StartTables();
                Addvport();
                AddLinetypes();
                AddLayers();
                AddTextStyles();
                AddView_UCS();
                AddAPPID();
                AddBlockRecords();
                AddDimStyles();
                EndTables();
                AddBlocks();
                addentities(MainDoc.Model.Entities, generalhandle, true, true);
                AddDictionary();

                System.Reflection.Assembly a = this.GetType().Assembly;
                System.Reflection.AssemblyName ass = new System.Reflection.AssemblyName(a.FullName);
                // A 999 comment records the version of this assembly before the file end marker.
                AddRecord(999, "Created By VectorDraw :" + ass.Version);

                EndFile();
            }

            if (m_OK == true)
            {
                // Finishing the file and stopping the progress meter happen only when the export
                // succeeded.
                AddMaxHandle_CloseFile();
                MainDoc.MeterProgress.stop();

                return true;
            }
            else
                return false;
        }
        catch
        {
            // Any exception inside the try closes the writer and turns into a false result.
            file.Close();
            return false;
        }
    }
    /// <summary>
    /// Writes the handle, the paper-space flag and the layer, then only the non-default properties.
    /// Linetype is written when not by layer, color when not by layer, linetype scale when not
    /// exactly 1.0, and 60 "1" when the figure is invisible. A figure with an empty handle gets a
    /// newly created handle instead.
    /// </summary>
    private void addcommonproperties12(VectorDraw.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
    {
        if (entity.Handle.ToStringValue() == "")
            AddRecord(5, (new VectorDraw.Professional.vdObjects.vdHandle(MainDoc.CreateNewHandle())).ToStringValue());
        else
            AddRecord(5, entity.Handle.ToStringValue());

        // Code 67 is written only when the owner differs from generalhandle and add67 is set.
        if (generalhandle != owner)
        {
            if (add67)
                AddRecord(67, "1");
        }
        AddRecord(8, entity.Layer.Name);
        if (!entity.LineType.IsByLayer())
            AddRecord(6, entity.LineType.Name);
        if (!entity.PenColor.ByLayer)
            AddRecord(62, fixColor(entity.PenColor));
        if (entity.LineTypeScale != 1.0)
            AddRecord(48, entity.LineTypeScale);
        if (entity.visibility == VectorDraw.Professional.vdPrimaries.vdFigure.VisibilityEnum.Invisible)
            AddRecord(60, "1");
    }
    /// <summary>
    /// Variant for hatch figures that always writes the existing handle. It takes color from the
    /// hatch fill instead of the pen and writes no linetype scale or visibility.
    /// </summary>
    private void addhatchcommonproperties12(VectorDraw.Professional.vdPrimaries.vdFigure entity, string owner, bool add67)
    {   VectorDraw.Professional.vdObjects.IvdHatchFigure hatch = entity as VectorDraw.Professional.vdObjects.IvdHatchFigure; 

        AddRecord(5, entity.Handle.ToStringValue());

        if (generalhandle != owner)
        {
            if (add67)
                AddRecord(67, "1");
        }
        AddRecord(8, entity.Layer.Name);
        if (!entity.LineType.IsByLayer())
            AddRecord(6, entity.LineType.Name);
        // A ByBlock fill color falls back to the pen color. A figure that is not an IvdHatchFigure
        // writes no color code at all.
        if (hatch != null)
        {
            if (hatch.HatchProperties.FillColor.ByBlock)
                AddRecord(62, fixColor(entity.PenColor));
            else AddRecord(62, fixColor(hatch.HatchProperties.FillColor));
        }
    }
    /// <summary>
    /// Writes a VPORT table holding one *Active entry built from the Model layout's view center,
    /// view size, focal length and view matrix. The twist is converted from radians to degrees.
    /// </summary>
    private void Addvport12()
    {
    VectorDraw.Professional.vdPrimaries.vdLayout curlayout;
    VectorDraw.Geometry.gPoint Target;
    VectorDraw.Geometry.Vector ViewDir;
    double ViewTwist;

    curlayout = MainDoc.Model;
    MatrixViewProperties(curlayout.World2ViewMatrix, out Target, out ViewDir, out ViewTwist);
    AddRecord(0, "TABLE");
    AddRecord(2, "VPORT");
    AddRecord(70, "2");
    AddRecord(0, "VPORT");
    AddRecord(2, "*Active");
    AddRecord(70, "0");
    AddRecord(10, 0.0);
    AddRecord(20, 0.0);
    AddRecord(11, 1.0);
    AddRecord(21, 1.0);
    AddRecord(12, curlayout.ViewCenter.x);
    AddRecord(22, curlayout.ViewCenter.y);
    AddRecord(13, 0.0);
    AddRecord(23, 0.0);
    AddRecord(14, 1.0);
    AddRecord(24, 1.0);
    AddRecord(15, 1.0);
    AddRecord(25, 1.0);
    AddRecord(16, ViewDir.x);
    AddRecord(26, ViewDir.y);
    AddRecord(36, ViewDir.z);
    AddRecord(17, Target.x);
    AddRecord(27, Target.y);
    AddRecord(37, Target.z);
    AddRecord(40, curlayout.ViewSize);
    AddRecord(41, 1.0);
    AddRecord(42, curlayout.FocalLength);
    AddRecord(43, 0.0);
    AddRecord(44, 0.0);
    AddRecord(50, 0.0);
    AddRecord(51, VectorDraw.Geometry.Globals.RadiansToDegrees(ViewTwist));
    AddRecord(71, "0");
    AddRecord(72, "100");
    AddRecord(73, "1");
    AddRecord(74, "3");
    AddRecord(75, "0");
    AddRecord(76, "0");
    AddRecord(77, "0");
    AddRecord(78, "0");
    AddRecord(0, "ENDTAB");

    }
}
}

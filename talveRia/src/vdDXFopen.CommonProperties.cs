/*
 * Reads the entity parts of a DXF file into a VectorDraw document. ReadEntities walks the records
 * of an entity section or block and dispatches on each entity name to the matching Add method. It
 * stops at ENDBLK or ENDSEC and updates the progress meter on every pass. IsCommonProperty applies
 * the group codes shared by figures (handle, layer, linetype, color, visibility, lineweight), and
 * InitFigureValues sets ByLayer defaults that those codes overwrite. HasXprops consumes one
 * extended-data block that starts with a 1001 application name: it applies the data to the entity,
 * stores it as XProperties, or hands values back through exportvalue and tp. All of them advance
 * the reader's shared current record in place.
 */
using System;
using talveRia.Converter;
using VectorDraw.Geometry;
using VectorDraw.Serialize;
using VectorDraw.Render;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.ScriptWork;
using vdGraphicsFormatConversion;
using VectorDraw.Generics;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        #region common

        /// <summary>
        /// Called with rec on a 1001 record whose value names an application; consumes that
        /// application's extended data and leaves the reader at or near the record that ends it.
        /// Every path returns true, so the caller learns what was read only through exportvalue,
        /// through tp and through changes made to entity. The MVIEW path writes exportvalue[0] to
        /// [3], so the array needs at least four entries there.
        /// </summary>
        bool HasXprops(vdPrimary entity, double[] exportvalue, Record rec,gPoint tp)
        {
            bool ret = true;
            string res = "";
            vdFigure ent = entity as vdFigure;



            // The application name is captured before rec is rebound to the reader's current
            // record. From here on, every loop tests rec right after ReadCurrentRecord, so each
            // one depends on rec showing the record just read.
            res = rec.ValueStr;
            rec = CurrentRecord;                                   //  application name;
            // These application blocks are skipped up to the next code 0 or 1001. The -1001 placed
            // in exportvalue[0] is the only sign left for the caller that such a block was met.
            if (res == "VD_INVISIBLE_NOT_FOR_READ" || res == "VD_EXTRASTYLE" || res == "VD_HANDLE")// read extended entity ;
            {
                do
                {
                    this.ReadCurrentRecord();
                } while ((rec.CodeStr != 0) && (rec.CodeStr != 1001));
                exportvalue[0] = (double)(-1001);
                return true;
            }
            // Skipped like the block above, but without the -1001 marker, so exportvalue is left
            // untouched.
            if (res == "VD_TEMPHATCH")
            {
                do
                {
                    this.ReadCurrentRecord();
                } while ((rec.CodeStr != 0) && (rec.CodeStr != 1001));
                return true;
            }
            // ACAD data holds several kinds of payload, told apart by the 1000 string right after
            // the application name. DSTYLE, MVIEW and OLEBEGIN are tested in turn, and a 1010
            // point is checked last whichever branch ran.
            if (res == "ACAD")
            {
                int codefortype = 0;
                this.ReadCurrentRecord();
                if (rec.CodeStr == 1000 && rec.ValueStr == "DSTYLE")                  //  application name;
                {
                    vdDimension dim = entity as vdDimension;
                    vdLeader leader = entity as vdLeader;
                    // Moves past the DSTYLE string. The loop then reads pairs: a 1070 whose value
                    // names a setting, followed by the record that holds that setting's value.
                    this.ReadCurrentRecord();
                    // Set from setting 173, this flag decides whether handle settings 341/342 or
                    // 343/344 are used. It starts false, so it only affects handle settings that
                    // come after 173 in the list.
                    bool DimBlock = false;

                    do
                    {
                        // Only a 1070 starts a pair; any other record here is passed over by the
                        // read at the end of the loop.
                        if (rec.CodeStr == 1070)
                        {
                            codefortype = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                            // rec now holds the value of the setting named by codefortype.
                            this.ReadCurrentRecord();
                            // For a polyline, setting 176 is handed back in exportvalue[0] rather
                            // than applied to the entity.
                            if (codefortype == 176 && entity is vdPolyline)
                            {
                                exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                // lwpolyline are drawn with linetypescale as exportvalue ;
                            }
                            if (dim != null)
                            {
                                // The value is applied only when its record carries one of these
                                // group codes; settings whose value comes with another code are
                                // ignored.
                                if (rec.CodeStr == 1070 || rec.CodeStr == 1040 || rec.CodeStr == 1000 || rec.CodeStr == 1005)
                                {
                                    // Maps each setting number to a dimension property. Reals go
                                    // through ReadDouble with the activator's number format.
                                    // Integers are parsed and either cast to the matching enum or
                                    // compared with 1 for a flag, so 1 gives true and any other
                                    // number false.
                                    switch (codefortype)
                                    {
                                        case 3:
                                            dim.PostString = rec.ValueStr;
                                            break;
                                        case 40:
                                            dim.ScaleFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 41:
                                            dim.ArrowSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 140:
                                            dim.TextHeight = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 147:
                                            dim.TextDist = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 73:
                                            dim.TextHorRotation = (VdConstDimTextHorRot)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                            break;
                                        // For a dimension, 176 to 178 are color indexes stored as
                                        // parsed, without fixcolor. For a polyline, 176 has
                                        // already gone to exportvalue[0].
                                        case 176:
                                            dim.DimLineColor.OldColorIndex = Int16.Parse(rec.ValueStr);
                                            break;
                                        case 178:
                                            dim.TextColor.OldColorIndex = (short)Int16.Parse(rec.ValueStr);
                                            break;
                                        case 177:
                                            dim.ExtLineColor.OldColorIndex = (short)Int16.Parse(rec.ValueStr);
                                            break;
                                        case 44:
                                            dim.ExtLineDist2 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 42:
                                            dim.ExtLineDist1 = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 75:
                                            dim.ExtLineVisible = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                            break;
                                        case 144:
                                            dim.LinearScaleFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 179:
                                            dim.DimAdec = Int16.Parse(rec.ValueStr);
                                            break;
                                        // Both settings write DecimalPrecision, so whichever
                                        // appears later in the list wins.
                                        case 271:
                                        case 272:
                                            dim.DecimalPrecision = Int16.Parse(rec.ValueStr);
                                            break;
                                        case 71:
                                            dim.DimTol = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                            break;
                                        case 47:
                                            dim.DimTp = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 48:
                                            dim.DimTm = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 78:
                                            dim.DimZin = (VectorDraw.Geometry.LUnits.LZeroSuppression)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                            break;
                                        case 79:
                                            dim.DimaZin = (VectorDraw.Geometry.AUnits.AZeroSuppression)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                            break;
                                        case 282:
                                            dim.LineIsInvisible = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                            break;
                                        case 277:
                                            dim.DimLunit = (VectorDraw.Geometry.LUnits.LUnitType)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                            break;
                                        case 275:
                                            dim.DimAunit = (VectorDraw.Geometry.AUnits.AUnitType)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                            break;
                                        case 173:
                                            DimBlock = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1;
                                            break;
                                        // A handle resolves to a block in two steps: blockslist
                                        // maps the handle to a block name, then MainDoc.Blocks
                                        // finds that name. If either step finds nothing,
                                        // ArrowBlock keeps its value. With both 341 and 342
                                        // present, the later one that resolves wins.
                                        case 341:
                                        case 342:
                                            if (DimBlock == true)
                                                break;
                                            string handleblock = blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                            if (handleblock == null)
                                                break;
                                            vdBlock vdBlocktmp = MainDoc.Blocks.FindName(handleblock) as vdBlock;
                                            if (vdBlocktmp == null)
                                                break;
                                            dim.ArrowBlock = vdBlocktmp;
                                            break;
                                        // The counterpart of 341/342: used only when setting 173
                                        // was read as 1 earlier in this same list.
                                        case 343:
                                        case 344:
                                            if (DimBlock == false)
                                                break;
                                            string handleblock1 = blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                            if (handleblock1 == null)
                                                break;
                                            vdBlock vdBlocktmp1 = MainDoc.Blocks.FindName(handleblock1) as vdBlock;
                                            if (vdBlocktmp1 == null)
                                                break;
                                            dim.ArrowBlock = vdBlocktmp1;
                                            break;



                                    }
                                }
                            }
                            // A leader takes a smaller set of settings. An entity that is neither
                            // a dimension nor a leader gets only the polyline handling above, and
                            // the pairs are simply consumed.
                            if (leader != null)
                            {
                                if (rec.CodeStr == 1070 || rec.CodeStr == 1040 || rec.CodeStr == 1000 || rec.CodeStr == 1005)
                                {
                                    switch (codefortype)
                                    {
                                        case 40:
                                            leader.ScaleOverall = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        case 41:
                                            leader.ArrowSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        // A value of 0 gives vertically centered text; any other
                                        // number puts the text above.
                                        case 77:
                                            if (int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 0)
                                                leader.TextIsAbove = VdConstDimTextVerJust.VdTextVerCenter;
                                            else
                                                leader.TextIsAbove = VdConstDimTextVerJust.VdTextVerJustAbove;
                                            break;
                                        case 147:
                                            leader.TextOffset = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                            break;
                                        // For a leader all four handle settings resolve the same
                                        // way and none depends on setting 173, so the last one
                                        // that resolves sets ArrowBlock.
                                        case 341:
                                        case 342:
                                        case 343:
                                        case 344:
                                            string handleblock = blockslist.SearchList(checkBlocksorLayout.DXFBlock, rec.ValueStr, "m_handle1", "m_name");
                                            if (handleblock == null)
                                                break;
                                            vdBlock vdBlocktmp = MainDoc.Blocks.FindName(handleblock) as vdBlock;
                                            if (vdBlocktmp == null)
                                                break;
                                            leader.ArrowBlock = vdBlocktmp;
                                            break;
                                        case 176:
                                            // Unlike the dimension colors, the leader color index
                                            // passes through fixcolor before it is stored.
                                            leader.LineColor.OldColorIndex = fixcolor((Int16)Int16.Parse(rec.ValueStr));
                                            break;



                                    }
                                }
                            }
                        }
                        // Advances past the value or the unmatched record. The loop stops at the
                        // closing "}" string or at a code 0, which starts the next entity.
                        this.ReadCurrentRecord();

                    } while (rec.ValueStr != "}" && rec.CodeStr != 0);
                }
                // View data is read by position, not by group code, so the records must appear in
                // exactly the order the reads below expect.
                if (rec.CodeStr == 1000 && rec.ValueStr == "MVIEW")      //extrastyle viewport and layout
                {
                    //1010 to 1022 viewport center ;
                    //1040 viewsize ;
                    //1013 ivewcenter ;
                    //1003 list of frozenlayers;
                    //473 parent viewport  messy;
                    do
                    {
                        this.ReadCurrentRecord();
                        // A code 0 before any 1010 means there is no view point. The inner while
                        // does not run because its condition is already false on code 0, so the
                        // method returns with that record current for the caller.
                        if (rec.CodeStr == 0)
                        {
                            while ((rec.CodeStr != 0) && (rec.CodeStr != 1001))
                            {
                                this.ReadCurrentRecord();
                            }

                            return true;
                        }
                    } while (rec.CodeStr != 1010);

                    // The 1010 record and the two after it fill tp as x, y and z.
                    tp.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    tp.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    tp.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    // Two records are passed over before the next three values are taken.
                    this.ReadCurrentRecord();
                    this.ReadCurrentRecord();
                    this.ReadCurrentRecord();
                    // These three consecutive records fill exportvalue[0] to [2].
                    exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    exportvalue[2] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());// ViewDir  ;

                    // Skips ahead to the first 1040 record; everything from here is read relative
                    // to it.
                    do
                    {
                        this.ReadCurrentRecord();
                    } while (rec.CodeStr != 1040);

                    gPoint ViewCenter= new gPoint();
                    vdLayout layout = entity as vdLayout;
                    // For a layout, the first 1040 value is passed over. With values a, b, c, d
                    // from the 1040 onwards, ViewSize = b and ViewCenter = (c, d, 0). The rest is
                    // then skipped up to the next 1001 or code 0.
                    if (layout != null)
                    {
                        this.ReadCurrentRecord();
                        layout.ViewSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        this.ReadCurrentRecord();
                        ViewCenter.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        this.ReadCurrentRecord();
                        ViewCenter.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        ViewCenter.z = 0;
                        layout.ViewCenter = ViewCenter;
                        do
                        {
                            this.ReadCurrentRecord();
                            if (rec.CodeStr == 0)
                                break;
                        } while (rec.CodeStr != 1001);
                    }
                    else
                    {
                        vdViewport vport=entity as vdViewport;
                     
                        if (vport != null)
                        {
                            // For a viewport the first 1040 value is kept instead of skipped. With
                            // values a, b, c, d from the 1040 onwards, exportvalue[3] = a,
                            // ViewSize = b and ViewCenter = (c, d, 0).
                            exportvalue[3] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            this.ReadCurrentRecord();
                            vport.ViewSize = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            this.ReadCurrentRecord();
                            ViewCenter.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            this.ReadCurrentRecord();
                            ViewCenter.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ViewCenter.z = 0;
                            vport.ViewCenter = ViewCenter;
                        }
                        // Each 1003 string up to the next 1001 or code 0 is added to the
                        // viewport's frozen layer list.
                        do
                        {

                            this.ReadCurrentRecord();
                            if (rec.CodeStr == 1003)
                                vport.FrozenLayerList.AddItem(rec.ValueStr);
                        } while ((rec.CodeStr != 0) && (rec.CodeStr != 1001));
                    }
                }
                // OLE data comes as pairs, a 1070 setting number followed by its value, until a
                // 1000 OLEEND. Settings 41 and 42 go to exportvalue[0] and [1]. A non-image entity
                // returns at once, leaving these records unread.
                if (rec.CodeStr == 1000 && rec.ValueStr == "OLEBEGIN")        //OLE extrastyle
                {
                    vdImage img = entity as vdImage;
                    if (img == null) return true;
                    int codefortype1 = 0;
                    do
                    {
                        // Reads the setting number. codefortype1 keeps its last value when this
                        // record is not a 1070.
                        this.ReadCurrentRecord();
                        if (rec.CodeStr == 1070)
                        {
                            codefortype1 = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                        }
                        if (rec.CodeStr == 1000 && rec.ValueStr == "OLEEND")        //OLE extrastyle
                            break;

                        // Reads the value of the pair; the loop condition also stops if OLEEND
                        // turns up here.
                        this.ReadCurrentRecord();
                        switch (codefortype1)
                        {
                            case 41:
                                exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 42:
                                exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            default:
                                break;
                        }
                    } while (rec.ValueStr != "OLEEND");
                }

                // A 1010 point current after the reads above is returned in exportvalue[0] to [2].
                // Reading stops early, leaving later entries unchanged, when the expected 1020 or
                // 1030 does not follow.
                if (rec.CodeStr == 1010)
                {
                    exportvalue[0] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    if (rec.CodeStr != 1020)
                        return true;
                    exportvalue[1] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    this.ReadCurrentRecord();
                    if (rec.CodeStr != 1030)
                        return true;
                    exportvalue[2] = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                }
            }

            else
            {

                // A 1071 right after this name selects the figure's linetype through
                // ConvertLineType, and only that one record is consumed. Otherwise, or for a
                // non-figure entity, the block is skipped to the next 1001 or code 0.
                if (res == "VDEXTRALINETYPE")
                {
                    this.ReadCurrentRecord();
                    if (rec.CodeStr == 1071 && ent != null)
                    {
                        ent.LineType = ConvertLineType(rec.ValueStr, MainDoc.LineTypes);

                    }

                    else
                        do
                        {
                            this.ReadCurrentRecord();
                        } while ((rec.CodeStr != 0) && (rec.CodeStr != 1001));
                    return true;
                }
                if (res == "VDEXTRAPARAM")
                {
                    do
                    {
                        this.ReadCurrentRecord();
                    } while ((rec.CodeStr != 0) && (rec.CodeStr != 1001));
                    return true;
                }
                // 1000 strings set the URL until a 1002 is seen; later 1000 strings set the
                // ToolTip instead, the last of each kind winning. For a non-figure entity the
                // records are still consumed but nothing is stored.
                if (res == "PE_URL")
                {
                    bool url = false;
                    this.ReadCurrentRecord();
                    do
                    {
                        switch (rec.CodeStr)
                        {
                            case 1000:
                                if (ent == null)
                                    break;
                                if (url)
                                {
                                    ent.ToolTip = rec.ValueStr;
                                }
                                else
                                {
                                    ent.URL = rec.ValueStr;
                                }
                                break;
                            case 1002:
                                url = true;
                                break;
                        }
                        this.ReadCurrentRecord();
                        // A code 0 ends the entity. As in the MVIEW branch, the inner while does
                        // not run, so the method returns with that record current. A "}" ends the
                        // loop normally.
                        if (rec.CodeStr == 0)
                        {
                            while ((rec.CodeStr != 0) && (rec.CodeStr != 1001))
                            {
                                this.ReadCurrentRecord();
                            }

                            return true;
                        }
                    } while (rec.ValueStr != "}");
                }
                    //Xproperties
                else
                {
                    // Any other application name becomes XProperties on the entity, each one added
                    // under the application name, so one block can add several properties with the
                    // same name. Reading stops at the next 1001 or a code 0.
                    bool done = false;
                    this.ReadCurrentRecord();

                    vdXProperty prop = new vdXProperty();
                    gPoint val=new gPoint();;
                    do
                    {
                        switch (rec.CodeStr)
                        {
                            case 1000:
                                prop = entity.XProperties.Add(res);
                                prop.PropValue =  rec.ValueStr;
                                break;
                            case 1004:
                                // A 1004 binary chunk is stored as a ByteArray filled from its hex
                                // string.
                                string hexstr = rec.ValueStr;
                                ByteArray har = new ByteArray();
                                har.AddHexString(hexstr);
                                prop = entity.XProperties.Add(res);
                                prop.PropValue =  har;
                                break;
                            case 1005:
                                prop = entity.XProperties.Add(res);
                                vdHandle vhand = new vdHandle(rec.ValueStr);
                                prop.PropValue = vhand;
                                break;
                            // Point components are gathered in val across records and stored only
                            // when a z code from 1030 to 1033 arrives. The z code also picks the
                            // TransformID: 1030 stores a plain point, while 1031, 1032 and 1033
                            // mark it as translate, rotate or scale.
                            case 1010:
                            case 1011:
                            case 1012:
                            case 1013:
                                val.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 1020:
                            case 1021:
                            case 1022:
                            case 1023:
                                val.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 1030:
                                val.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = val;
                                break;
                            case 1031:
                                val.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = val;
                                prop.TransformID = vdXProperty.TransformationType.Translate;
                                break;
                            case 1032:
                                val.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = val;
                                prop.TransformID = vdXProperty.TransformationType.Rotate;
                                break;
                            case 1033:
                                val.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = val;
                                prop.TransformID = vdXProperty.TransformationType.Scale;
                                break;
                            // Reals: 1040 is stored plain, while 1041 and 1042 are tagged
                            // Elevation and Thickness.
                            case 1040:
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                break;
                            case 1041:
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop.TransformID = vdXProperty.TransformationType.Elevation;
                                break;
                            case 1042:
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                                prop.TransformID = vdXProperty.TransformationType.Thickness;
                                break;
                            case 1070:
                                prop = entity.XProperties.Add(res);
                                prop.PropValue = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                                break;
                            // A 1071 value that Int64.Parse rejects is stored as 0 instead of
                            // ending the read.
                            case 1071:
                                prop = entity.XProperties.Add(res);
                                try
                                {
                                    prop.PropValue = Int64.Parse(rec.ValueStr);
                                }
                                catch
                                {
                                    prop.PropValue = 0;
                                }
                                break;
                            // Code 0 starts the next entity; the loop exits without reading
                            // further, so the caller sees that record.
                            case 0:
                                done = true;
                                break;
                            default:
                                break;
                        }
                        if (done == true)
                            break;
                        // The loop condition is tested on the record just read, so a 1001 that
                        // starts another application's data is left current for the caller.
                        this.ReadCurrentRecord();
                    }
                    while (rec.CodeStr != 1001);
                }
                return ret;
            }
            return true;
        }
        /// <summary>
        /// Applies one group code shared by figures to entity and returns true. It returns false
        /// for a non-figure entity or any other code, so the caller can handle that record itself.
        /// When Ishatch is set, the color codes are also written to the fill color of the entity
        /// cast to vdPolyhatch.
        /// </summary>
        bool IsCommonProperty(vdPrimary entity, Record rec, bool Ishatch)
        {
            vdFigure ent = entity as vdFigure;
            if (ent == null) return false;

            switch (rec.CodeStr)
            {
                case 5:
                    // Registers the entity in MainDoc under the handle value read from the file.
                    MainDoc.RegisterObjectHandle(entity, new vdHandle(rec.ValueStr));
                    break;
                case 8:
                    // The layer name goes through ConvertString before Layers.Add, and the layer
                    // that call returns becomes the entity's layer.
                    ent.Layer = MainDoc.Layers.Add(ConvertString(rec.ValueStr));
                    break;
                case 6:
                    ent.LineType = ConvertLineType(rec.ValueStr, MainDoc.LineTypes);
                    break;
                case 48:
                    ent.LineTypeScale = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    break;
                case 62:
                    // The index passes through fixcolor once, and the same result goes to both the
                    // pen color and, for a hatch, the fill color.
                    short tmpcolor=fixcolor(Int16.Parse(rec.ValueStr));
                    ent.PenColor.OldColorIndex =tmpcolor;
                    if (Ishatch)
                    {
                        vdPolyhatch hatch = ent as VectorDraw.Professional.vdFigures.vdPolyhatch ;
                        hatch.HatchProperties.FillColor.OldColorIndex = tmpcolor;
                    }
                    break;
                // 420 packs a true color as 0xRRGGBB in one integer; for example, 16744448
                // (0xFF8000) gives red 255, green 128 and blue 0. ColorFlag is set to Byte along
                // with the three channels.
                case 420:
                    int truecolor = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                    ent.PenColor.ColorFlag = vdColor.ColorType.Byte;
                    ent.PenColor.Red = (byte)((truecolor >> 16) & 0xFF);
                    ent.PenColor.Green = (byte)((truecolor >> 8) & 0xFF);
                    ent.PenColor.Blue = (byte)(truecolor & 0xFF);
                    if (Ishatch)
                    {
                        vdPolyhatch hatch1 = ent as VectorDraw.Professional.vdFigures.vdPolyhatch;
                        hatch1.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.Byte;
                        hatch1.HatchProperties.FillColor.Red = (byte)((truecolor >> 16) & 0xFF);
                        hatch1.HatchProperties.FillColor.Green = (byte)((truecolor >> 8) & 0xFF);
                        hatch1.HatchProperties.FillColor.Blue = (byte)(truecolor & 0xFF);
                    }
                    break;
                case 60:
                    // Only 1 makes the figure invisible; 0 and any other number leave it visible.
                    int visibility = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                    switch (visibility)
                    {
                        case 0:
                            ent.visibility = vdFigure.VisibilityEnum.visVisible;
                            break;
                        case 1:
                            ent.visibility = vdFigure.VisibilityEnum.visInVisible;
                            break;
                        default:
                            ent.visibility = vdFigure.VisibilityEnum.visVisible;
                            break;
                    }
                    break;
                case 370:
                    // The value is cast directly to VdConstLineWeight.
                    ent.LineWeight = (VdConstLineWeight)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                    break;
                default:
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Sets a figure to ByLayer color, linetype and lineweight with linetype scale 1.0. Any
        /// later IsCommonProperty call for the same figure overwrites the matching value. A null
        /// figure is ignored.
        /// </summary>
        void InitFigureValues(vdFigure fig)
        {
            if (fig == null)
                return;
            fig.PenColor.ByLayer = true;
            fig.LineType = this.MainDoc.LineTypes.ByLayer;
            fig.LineTypeScale = 1.0;
            fig.LineWeight = VdConstLineWeight.LW_BYLAYER;
        }
        /// <summary>
        /// Dispatches entities until an ENDBLK or ENDSEC record, each time on the current record's
        /// value, which names the entity type. Each Add method is called with the reader on that
        /// name and has to leave it on the next code 0 record, since the loop itself reads nothing
        /// between dispatches for those types.
        /// </summary>
        void ReadEntities(vdEntities addto)
        {
            double length = file.BaseStream.Length;
            double  prog = 0;
            // ttt is the reader's current record and changes as the Add methods read, so each pass
            // of the loop sees the record they stopped on.
            Record ttt = this.CurrentRecord;
            // height counts the VIEWPORT entities handled in this call; the first one is handled
            // differently from the rest.
            int height = 0;
            bool EndOfStream = false;

            do
            {
                // Progress is the stream position as a fraction of the file length; 2500 bytes
                // into a 10000-byte file gives 0.25.
                prog = ((double)file.BaseStream.Position / length);

                this.MainDoc.MeterProgress.SetProgressBarPercent(prog);

                switch (ttt.ValueStr)
                {

                    case "LINE":
                        AddLine(addto);
                        break;
                    case "CIRCLE":
                        AddCircle(addto);
                        break;
                    case "POLYLINE":
                        Add2D3DPolyline(addto);
                        break;
                    case "LWPOLYLINE":
                        Addlwpolyline(addto);
                        break;
                    case "ARC":
                        AddArc(addto);
                        break;
                    case "TEXT":
                        AddText(addto);
                        break;
                    case "INSERT":
                        AddInsert(addto);
                        break;
                    case "ELLIPSE":
                        AddEllipse(addto);
                        break;
                    case "DIMENSION":
                        AddDim(addto);
                        break;
                    case "HATCH":
                        AddHatch(addto,null );
                        break;
                    case "MTEXT":
                        AddMtext(addto);
                        break;
                    case "ENDBLK":
                        EndOfStream = true;
                        break;
                    case "VIEWPORT":
                        // The first viewport (height 0) is added with true as the second argument
                        // and the others with false. When adding the first one fails, height is
                        // lowered, so the increment below brings it back to 0 and the next
                        // viewport is again treated as the first.
                        bool ret = true;
                        vdLayout addtolayout = new vdLayout();
                        if (height != 0)
                        {
                            ret = AddViewport(addto,false);
                        }
                        else
                        {
                            // For versions above 14, the first viewport goes into addto like the
                            // others.
                            if (version > 14)
                            {
                                ret = AddViewport(addto, true);
                                if (ret == false)
                                    height--;
                            }
                            else
                            {
                                // For version 14 and below, the first viewport goes into the first
                                // layout, and a PaperSpace layout is created when there is none.
                                // If addto already holds entities and version is not 14, the rest
                                // of this call adds to that layout's entities instead of addto.
                                if (MainDoc.LayOuts.Count == 0)
                                {
                                    addtolayout = MainDoc.LayOuts.Add("PaperSpace");
                                }
                                else
                                    addtolayout = MainDoc.LayOuts[0] as vdLayout;
                                ret = AddViewport(addtolayout.Entities,true);
                                if (addto.Count != 0 && version != 14)
                                    addto = addtolayout.Entities;
                                if (ret == false)
                                    height--;
                            }
                        }
                        height++;
                        break;
                    case "SPLINE":
                        AddSPline(addto);
                        break;
                    case "3DFACE":
                        Add3dface(addto);
                        break;
                    case "SOLID":
                        AddSolid(addto);
                        break;
                    case "ATTDEF":
                        Addattribute(null, addto, -1);
                        break;
                    case "TRACE":
                        AddTrace(addto);
                        break;
                    case "ACAD_PROXY_ENTITY":
                        AddProxy(addto);
                        break;
                    case "POINT":
                        AddPoint(addto);
                        break;
                    case "LEADER":
                        AddLeader(addto);
                        break;
                    case "IMAGE":
                        AddImage(addto);
                        break;
                    case "TOLERANCE":
                        AddTolerance(addto);
                        break;
                    case "RAY":
                        // RAY and XLINE share AddInfinityLine; the flag is true only for RAY.
                        AddInfinityLine(addto,true );
                        break;
                    case "XLINE":
                        AddInfinityLine(addto, false);
                        break;
                    case "3DSOLID":
                    case "BODY":
                    case "REGION":
                        AddAcis(addto);
                        break;
                    case "OLEFRAME":
                    case "OLE2FRAME":
                        AddOLE(addto);
                        break;
                    case "MLINE":

                    case "MULTILEADER":
                    case "SHAPE":
                    case "TABLE":
                    case "ACAD_TABLE":
                    case "WIPEOUT":
                        // These types are skipped. The first read leaves the name record and the
                        // loop reads at least once more, stopping at the next code 0 so the
                        // following entity is dispatched next.
                        this.ReadCurrentRecord();
                        do
                        {
                            this.ReadCurrentRecord();
                        } while (ttt.CodeStr != 0);
                        break;
                    case "ENDSEC":
                        EndOfStream = true;
                        break;
                    case "SEQEND":
                        // SEQEND is skipped the same way, up to the next code 0.
                        this.ReadCurrentRecord();
                        do
                        {
                            this.ReadCurrentRecord();
                        } while ((ttt.CodeStr != 0) );
                        break;
                    default:
                        // Any entity name not listed above is handed to AddProxy.
                        AddProxy(addto);
                        break;
                }

            } while (EndOfStream == false);
        }
        #endregion
    }
}

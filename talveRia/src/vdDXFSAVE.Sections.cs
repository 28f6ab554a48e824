/*
 * Writes the HEADER, CLASSES, TABLES and BLOCKS sections of a DXF file from MainDoc as
 * group-code/value pairs through AddRecord. The version field picks the output: 12 writes the
 * plain R12 form, and higher values add handles, owner (330) and subclass (100) markers. AddHeader
 * must run first because it sets generalhandle and m_plothandle, which AddLayers, AddBlockRecords
 * and AddBlocks reuse. AddBlockRecords registers each block record handle in BlockHandles, and
 * AddBlocks looks those handles up, so the block records have to be written before the blocks.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Generics;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region header, classes and tables

        /// <summary>
        /// Asks the document for a new handle and returns it in the string form DXF uses; each call
        /// produces another handle.
        /// </summary>
        string NewHandle()
        {
            return new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
        }

        /// <summary>
        /// The HEADER section. $HANDSEED gets a blank placeholder of 10 characters whose position
        /// AddMaxHandle_CloseFile fills in when the file is complete.
        /// </summary>
        private void AddHeader()
        {
            // R12 gets no model space record handle, which does no harm because BeginTableRecord
            // and WriteBlock write no handles at version 12.
            generalhandle = version == 12 ? "" : NewHandle();
            // The plot style handle exists only above R12, and AddLayers writes it (group 390)
            // only from version 2000 on.
            if (version > 12)
                m_plothandle = NewHandle();
            AddRecord(0, "SECTION");
            AddRecord(2, "HEADER");
            AddRecord(9, "$ACADVER");
            // 12 gives AC1009, 14 gives AC1014 and 2000 gives AC1015; any other value, including
            // unknown ones, falls through to AC1018.
            switch (version)
            {
                case 12: AddRecord(1, "AC1009"); break;
                case 14: AddRecord(1, "AC1014"); break;
                case 2000: AddRecord(1, "AC1015"); break;
                default: AddRecord(1, "AC1018"); break;
            }
            AddRecord(9, "$DWGCODEPAGE");
            AddRecord(3, MainDoc.FileProperties.DefaultDrawingCodePage.ToString());
            AddRecord(9, "$INSBASE");
            AddRecord(10, MainDoc.BasePoint.x);
            AddRecord(20, MainDoc.BasePoint.y);
            AddRecord(30, MainDoc.BasePoint.z);
            Box limits = MainDoc.Model.Limits;
            // With empty limits the $LIMMIN and $LIMMAX variables are left out entirely rather
            // than written with meaningless bounds.
            if (!limits.IsEmpty)
            {
                AddRecord(9, "$LIMMIN");
                AddRecord(10, limits.Left);
                AddRecord(20, limits.Bottom);
                AddRecord(9, "$LIMMAX");
                AddRecord(10, limits.Right);
                AddRecord(20, limits.Top);
            }
            AddRecord(9, "$LTSCALE");
            AddRecord(40, MainDoc.LineTypeScale);
            if (MainDoc.ActiveLayer != null)
            {
                AddRecord(9, "$CLAYER");
                AddRecord(8, StringToDXF(MainDoc.ActiveLayer.Name));
            }
            if (MainDoc.ActiveLineType != null)
            {
                AddRecord(9, "$CELTYPE");
                AddRecord(6, GetLineTypeName(MainDoc.ActiveLineType));
            }
            if (MainDoc.ActiveTextStyle != null)
            {
                AddRecord(9, "$TEXTSTYLE");
                AddRecord(7, StringToDXF(MainDoc.ActiveTextStyle.Name));
            }
            if (MainDoc.ActiveDimStyle != null)
            {
                AddRecord(9, "$DIMSTYLE");
                AddRecord(2, StringToDXF(MainDoc.ActiveDimStyle.Name));
            }
            AddRecord(9, "$ANGBASE");
            // AngBase is held in radians while the header value is written in degrees.
            AddRecord(50, Globals.RadiansToDegrees(MainDoc.AngBase));
            AddRecord(9, "$ANGDIR");
            AddRecord(70, ((int)MainDoc.Angdir).ToString());
            AddRecord(9, "$AUNITS");
            AddRecord(70, ((int)MainDoc.aunits.UType).ToString());
            AddRecord(9, "$AUPREC");
            AddRecord(70, MainDoc.aunits.Precision.ToString());
            AddRecord(9, "$LUNITS");
            AddRecord(70, ((int)MainDoc.lunits.UType).ToString());
            AddRecord(9, "$LUPREC");
            AddRecord(70, MainDoc.lunits.Precision.ToString());
            AddRecord(9, "$ORTHOMODE");
            AddRecord(70, MainDoc.OrthoMode ? "1" : "0");
            AddRecord(9, "$PDMODE");
            AddRecord(70, MainDoc.PointStyleMode.ToString());
            AddRecord(9, "$PDSIZE");
            AddRecord(40, MainDoc.PointStyleSize);
            AddRecord(9, "$FILLMODE");
            AddRecord(70, MainDoc.GlobalRenderProperties.ShowHatches ? "1" : "0");
            AddRecord(9, "$TILEMODE");
            // TILEMODE is 1 only when the model is the active layout, and 0 when a paper space
            // layout is active.
            AddRecord(70, MainDoc.ActiveLayOut == MainDoc.Model ? "1" : "0");
            if (version >= 2000)
            {
                AddRecord(9, "$INSUNITS");
                AddRecord(70, ((int)MainDoc.InsUnits).ToString());
                AddRecord(9, "$LWDISPLAY");
                AddRecord(290, MainDoc.LineWeightDisplay ? "1" : "0");
            }
            if (version == 12)
            {
                AddRecord(9, "$HANDLING");
                AddRecord(70, "1");
            }
            // $HANDSEED cannot be known yet because handles keep being created while the rest of
            // the file is written. The group code is therefore written by hand, and the stream is
            // flushed so that BaseStream.Position includes all buffered text. Ten blanks follow as
            // a placeholder whose byte offset is kept in maxhandlepos, so the final handle must
            // fit in ten characters when it is written over them.
            AddRecord(9, "$HANDSEED");
            file.Write("  ");
            file.WriteLine(5);
            file.Flush();
            maxhandlepos = file.BaseStream.Position;
            file.WriteLine(new string(' ', 10));
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes an empty CLASSES section: only the section start and ENDSEC.
        /// </summary>
        private void AddClasses()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "CLASSES");
            AddRecord(0, "ENDSEC");
        }

        private void StartTables()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "TABLES");
        }

        private void EndTables()
        {
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Opens a table; from R14 on it gets a handle (returned) and its subclass marker.
        /// </summary>
        string BeginTable(string name, int count)
        {
            // Stays empty for R12, so the records of an R12 table are written with no owner
            // reference.
            string handle = "";
            AddRecord(0, "TABLE");
            AddRecord(2, name);
            if (version > 12)
            {
                handle = NewHandle();
                AddRecord(5, handle);
                // A symbol table has no owner, so its owner reference is "0".
                AddRecord(330, "0");
                AddRecord(100, "AcDbSymbolTable");
            }
            // The maximum entry count comes from the caller as given.
            AddRecord(70, count.ToString());
            return handle;
        }

        /// <summary>
        /// Starts a table record: the entry type, its handle (group 105 for dimension styles), the
        /// owning table and subclass markers from R14 on.
        /// </summary>
        void BeginTableRecord(string type, string handle, string tablehandle, string subclass)
        {
            AddRecord(0, type);
            if (version > 12)
            {
                // DIMSTYLE entries carry their handle in group 105; every other table uses group
                // 5.
                AddRecord(type == "DIMSTYLE" ? 105 : 5, handle);
                AddRecord(330, tablehandle);
                AddRecord(100, "AcDbSymbolTableRecord");
                AddRecord(100, subclass);
            }
        }

        void EndTable()
        {
            AddRecord(0, "ENDTAB");
        }

        private void Addvport()
        {
            // Only the model layout's current view is exported, as a single *Active viewport.
            // MatrixViewProperties derives the target, view direction and twist from its
            // World2ViewMatrix, and the corners, snap and grid values are written as fixed
            // numbers.
            vdLayout curlayout = MainDoc.Model;
            gPoint Target;
            Vector ViewDir;
            double ViewTwist;
            MatrixViewProperties(curlayout.World2ViewMatrix, out Target, out ViewDir, out ViewTwist);
            string table = BeginTable("VPORT", 1);
            BeginTableRecord("VPORT", NewHandle(), table, "AcDbViewportTableRecord");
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
            // The twist angle comes out of the matrix in radians and is converted to degrees.
            AddRecord(51, Globals.RadiansToDegrees(ViewTwist));
            AddRecord(71, "0");
            AddRecord(72, "100");
            AddRecord(73, "1");
            AddRecord(74, "3");
            AddRecord(75, "0");
            AddRecord(76, "0");
            AddRecord(77, "0");
            AddRecord(78, "0");
            EndTable();
        }

        /// <summary>
        /// A null line type is written as BYLAYER.
        /// </summary>
        string GetLineTypeName(vdLineType lt)
        {
            if (lt == null)
                return "BYLAYER";
            return StringToDXF(lt.Name);
        }

        private void AddLinetypes()
        {
            string table = BeginTable("LTYPE", MainDoc.LineTypes.Count);
            // Makes sure the three standard line types always appear. When the document lacks one
            // of them, it is written with no dashes and a newly created handle. Entries the
            // document does have are written in the next loop with their own handles.
            foreach (string name in new string[] { "ByBlock", "ByLayer", "Continuous" })
            {
                vdLineType lt = MainDoc.LineTypes.FindName(name);
                if (lt == null)
                    AddLinetype(name, "", null, NewHandle(), table);
            }
            foreach (vdLineType lt in MainDoc.LineTypes)
            {
                if (lt.Deleted) continue;
                AddLinetype(lt.Name, lt.Comment, lt.Segments, lt.Handle.ToStringValue(), table);
            }
            EndTable();
        }

        /// <summary>
        /// Delegates to the general writer, which already branches on version inside BeginTable and
        /// BeginTableRecord; the same holds for the other methods ending in 12.
        /// </summary>
        private void AddLinetypes12()
        {
            AddLinetypes();
        }

        void AddLinetype(string name, string comment, LineTypeSegments segments, string handle, string table)
        {
            BeginTableRecord("LTYPE", handle, table, "AcDbLinetypeTableRecord");
            AddRecord(2, StringToDXF(name));
            AddRecord(70, "0");
            AddRecord(3, StringToDXF(comment));
            AddRecord(72, "65");
            // Null segments give a dash count of 0 and a total length of 0.
            int count = segments == null ? 0 : segments.Count;
            AddRecord(73, count.ToString());
            // The total pattern length adds the absolute value of each dash, so dashes 0.5 and
            // -0.25 give 0.75. The signed values, negative for gaps, are still written one by one
            // in group 49.
            double length = 0.0;
            for (int i = 0; i < count; i++)
                length += Math.Abs(segments[i].DashLen);
            AddRecord(40, length);
            for (int i = 0; i < count; i++)
            {
                AddRecord(49, segments[i].DashLen);
                // From R14 on, each dash gets a group 74 value of 0 after it, meaning a plain dash
                // with no embedded shape or text.
                if (version > 12)
                    AddRecord(74, "0");
            }
        }

        private void AddLayers()
        {
            string table = BeginTable("LAYER", MainDoc.Layers.Count);
            foreach (vdLayer lay in MainDoc.Layers)
            {
                if (lay.Deleted) continue;
                BeginTableRecord("LAYER", lay.Handle.ToStringValue(), table, "AcDbLayerTableRecord");
                AddRecord(2, StringToDXF(lay.Name));
                // Frozen sets bit 1 and locked sets bit 4, so a layer that is both frozen and
                // locked gets flag 5.
                int flag = (lay.Frozen ? 1 : 0) | (lay.Lock ? 4 : 0);
                AddRecord(70, flag.ToString());
                string color = fixColor(lay.PenColor);
                // 0 (ByBlock) and 256 (ByLayer) cannot serve as a layer's own color, so either one
                // is written as 7.
                if (color == "0" || color == "256")
                    color = "7";
                AddRecord(62, color);
                // A layer with no line type is written as Continuous rather than the BYLAYER that
                // GetLineTypeName would return for null.
                AddRecord(6, lay.LineType == null ? "Continuous" : GetLineTypeName(lay.LineType));
                if (version >= 2000)
                {
                    AddRecord(370, ((int)lay.LineWeight).ToString());
                    if (m_plothandle != "")
                        AddRecord(390, m_plothandle);
                }
                // Extended data is written only for layers that have any.
                if (lay.XProperties.Count != 0)
                    Addxproperties(lay);
            }
            EndTable();
        }

        private void AddLayers12()
        {
            AddLayers();
        }

        private void AddTextStyles()
        {
            string table = BeginTable("STYLE", MainDoc.TextStyles.Count);
            foreach (vdTextstyle st in MainDoc.TextStyles)
            {
                if (st.Deleted) continue;
                BeginTableRecord("STYLE", st.Handle.ToStringValue(), table, "AcDbTextStyleTableRecord");
                AddRecord(2, StringToDXF(st.Name));
                AddRecord(70, "0");
                AddRecord(40, st.Height);
                AddRecord(41, st.WidthFactor);
                AddRecord(50, 0.0);
                AddRecord(71, ((int)st.Flag).ToString());
                // A style with height 0 gets 0.2 as its last used height; for example, height 0
                // writes 0 in group 40 and 0.2 in group 42.
                AddRecord(42, st.Height == 0.0 ? 0.2 : st.Height);
                AddRecord(3, st.FontFile);
                AddRecord(4, st.BigFontFile);
            }
            EndTable();
        }

        private void AddTextStyles12()
        {
            AddTextStyles();
        }

        private void AddView_UCS()
        {
            // Writes empty VIEW and UCS tables; the handles BeginTable returns are not used.
            BeginTable("VIEW", 0);
            EndTable();
            BeginTable("UCS", 0);
            EndTable();
        }

        private void AddView_UCS12()
        {
            AddView_UCS();
        }

        /// <summary>
        /// The application names that extended data of the drawing uses.
        /// </summary>
        StringArray GetAppNames()
        {
            // ACAD and PE_URL are always listed first. The loops then gather every figure of the
            // model, the layouts and the blocks, along with the layers, the layouts and the model
            // itself. The name of each of their extended properties is added when it is non-empty
            // and not already present.
            StringArray names = new StringArray();
            names.AddItem("ACAD");
            names.AddItem("PE_URL");
            List<vdEntities> lists = new List<vdEntities>();
            lists.Add(MainDoc.Model.Entities);
            foreach (vdLayout layout in MainDoc.LayOuts) lists.Add(layout.Entities);
            foreach (vdBlock block in MainDoc.Blocks) lists.Add(block.Entities);
            List<vdPrimary> owners = new List<vdPrimary>();
            foreach (vdEntities list in lists)
                foreach (vdFigure fig in list) owners.Add(fig);
            foreach (vdLayer lay in MainDoc.Layers) owners.Add(lay);
            foreach (vdLayout layout in MainDoc.LayOuts) owners.Add(layout);
            owners.Add(MainDoc.Model);
            foreach (vdPrimary owner in owners)
                foreach (vdXProperty xp in owner.XProperties)
                    if (!string.IsNullOrEmpty(xp.Name) && !names.Contains(xp.Name, true))
                        names.AddItem(xp.Name);
            return names;
        }

        private void AddAPPID()
        {
            StringArray names = GetAppNames();
            string table = BeginTable("APPID", names.Count);
            foreach (string name in names)
            {
                // Each APPID record gets a newly created handle rather than one stored in the
                // document.
                BeginTableRecord("APPID", NewHandle(), table, "AcDbRegAppTableRecord");
                AddRecord(2, name);
                AddRecord(70, "0");
            }
            EndTable();
        }

        private void AddAPPID12()
        {
            AddAPPID();
        }

        /// <summary>
        /// Block record names of the layouts: the active layout (or the first when the model is
        /// active) is *Paper_Space, the others *Paper_Space0, *Paper_Space1 ... in their order.
        /// </summary>
        List<KeyValuePair<vdLayout, string>> GetLayoutBlockNames()
        {
            List<KeyValuePair<vdLayout, string>> result = new List<KeyValuePair<vdLayout, string>>();
            // The model is recognised only by the active layout's name being "model" in any letter
            // case.
            bool modelActive = MainDoc.ActiveLayOut.Name.ToLowerInvariant() == "model";
            int paperIndex = 0;
            bool first = true;
            foreach (vdLayout layout in MainDoc.LayOuts)
            {
                if (layout.Deleted) continue;
                string name;
                // When the model is active, the first layout that is not deleted takes
                // *Paper_Space. Otherwise the layout whose name matches the active one takes it.
                // For layouts A, B and C with B active, the result is A *Paper_Space0, B
                // *Paper_Space and C *Paper_Space1. With the model active, it is A *Paper_Space, B
                // *Paper_Space0 and C *Paper_Space1.
                if (modelActive ? first : layout.Name == MainDoc.ActiveLayOut.Name)
                    name = "*Paper_Space";
                else
                {
                    name = "*Paper_Space" + paperIndex.ToString();
                    paperIndex++;
                }
                first = false;
                result.Add(new KeyValuePair<vdLayout, string>(layout, name));
            }
            return result;
        }

        private void AddBlockRecords()
        {
            List<KeyValuePair<vdLayout, string>> layouts = GetLayoutBlockNames();
            // The count covers the blocks, the layouts and one more entry for *Model_Space.
            string table = BeginTable("BLOCK_RECORD", MainDoc.Blocks.Count + layouts.Count + 1);
            // *Model_Space reuses generalhandle from AddHeader, and AddBlocks passes the same
            // handle when it writes the *Model_Space block, so the BLOCK's owner reference matches
            // this record.
            BeginTableRecord("BLOCK_RECORD", generalhandle, table, "AcDbBlockTableRecord");
            AddRecord(2, "*Model_Space");
            // Group 340 links the record to its layout object; ordinary blocks get "0" because
            // they have no layout.
            AddRecord(340, MainDoc.Model.Handle.ToStringValue());
            BlockHandles.AddItem("*Model_Space", generalhandle);
            foreach (KeyValuePair<vdLayout, string> item in layouts)
            {
                string handle = NewHandle();
                BeginTableRecord("BLOCK_RECORD", handle, table, "AcDbBlockTableRecord");
                AddRecord(2, item.Value);
                AddRecord(340, item.Key.Handle.ToStringValue());
                // Stores the handle under the layout's block name so AddBlocks can find it. A
                // separate new handle for the layout is also kept in viewporthandles under the
                // same name.
                BlockHandles.AddItem(item.Value, handle);
                viewporthandles.AddItem(item.Value, NewHandle());
            }
            foreach (vdBlock block in MainDoc.Blocks)
            {
                if (block.Deleted) continue;
                string handle = NewHandle();
                BeginTableRecord("BLOCK_RECORD", handle, table, "AcDbBlockTableRecord");
                AddRecord(2, StringToDXF(block.Name));
                AddRecord(340, "0");
                // The handle is keyed by the raw block name, not the StringToDXF form, because
                // AddBlocks looks it up with block.Name as well.
                BlockHandles.AddItem(block.Name, handle);
            }
            EndTable();
        }

        private void AddDimStyles()
        {
            string table = BeginTable("DIMSTYLE", MainDoc.DimStyles.Count);
            // From R14 on, the DIMSTYLE table gets a second subclass marker after its entry count.
            if (version > 12)
                AddRecord(100, "AcDbDimStyleTable");
            foreach (vdDimstyle ds in MainDoc.DimStyles)
            {
                if (ds.Deleted) continue;
                BeginTableRecord("DIMSTYLE", ds.Handle.ToStringValue(), table, "AcDbDimStyleTableRecord");
                AddRecord(2, StringToDXF(ds.Name));
                AddRecord(70, "0");
                AddRecord(3, ds.PostString);
                AddRecord(40, ds.ScaleFactor);
                AddRecord(41, ds.ArrowSize);
                AddRecord(42, ds.ExtLineDist1);
                AddRecord(44, ds.ExtLineDist2);
                AddRecord(140, ds.TextHeight);
                AddRecord(147, ds.TextDist);
                AddRecord(144, ds.LinearScaleFactor);
                AddRecord(71, ds.DimTol ? "1" : "0");
                // Group 77 is 1 only for text placed above the dimension line; every other
                // vertical justification writes 0.
                AddRecord(77, ds.TextVerJust == VdConstDimTextVerJust.DimTextVerUpper ? "1" : "0");
                AddRecord(176, fixColor(ds.DimLineColor));
                AddRecord(177, fixColor(ds.ExtLineColor));
                AddRecord(178, fixColor(ds.TextColor));
                AddRecord(271, ds.DecimalPrecision.ToString());
                // The text style is referenced by handle only from R14 on, and only when the
                // dimension style has one.
                if (version > 12 && ds.TextStyle != null)
                    AddRecord(340, ds.TextStyle.Handle.ToStringValue());
            }
            EndTable();
        }

        private void AddDimStyles12()
        {
            AddDimStyles();
        }

        #endregion

        #region blocks

        /// <summary>
        /// Writes a BLOCK header, the block's entities and the closing ENDBLK. From R14 on, BLOCK
        /// and ENDBLK each get a new handle and name recordhandle as their owner, and add67 marks
        /// both as paper space. Entities go through addblkentities12 for R12 and through
        /// addentities otherwise, with recordhandle passed along. Null entities produce an empty
        /// block.
        /// </summary>
        void WriteBlock(string name, string recordhandle, gPoint origin, int flag, string xref, vdEntities entities, bool add67)
        {
            AddRecord(0, "BLOCK");
            if (version > 12)
            {
                AddRecord(5, NewHandle());
                AddRecord(330, recordhandle);
                AddRecord(100, "AcDbEntity");
                if (add67)
                    AddRecord(67, "1");
            }
            // Block start and end entities are always placed on layer 0.
            AddRecord(8, "0");
            if (version > 12)
                AddRecord(100, "AcDbBlockBegin");
            AddRecord(2, StringToDXF(name));
            AddRecord(70, flag.ToString());
            AddRecord(10, origin.x);
            AddRecord(20, origin.y);
            AddRecord(30, origin.z);
            // The name is repeated in group 3, and group 1 holds the external reference path.
            AddRecord(3, StringToDXF(name));
            AddRecord(1, xref);
            if (entities != null)
            {
                if (version == 12)
                    addblkentities12(entities, recordhandle, false);
                else
                    addentities(entities, recordhandle, false, false);
            }
            AddRecord(0, "ENDBLK");
            if (version > 12)
            {
                AddRecord(5, NewHandle());
                AddRecord(330, recordhandle);
                AddRecord(100, "AcDbEntity");
                if (add67)
                    AddRecord(67, "1");
            }
            AddRecord(8, "0");
            if (version > 12)
                AddRecord(100, "AcDbBlockEnd");
        }

        private void AddBlocks()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "BLOCKS");
            // *Model_Space is written here as an empty block with no entities.
            WriteBlock("*Model_Space", generalhandle, new gPoint(), 0, "", null, false);
            foreach (KeyValuePair<vdLayout, string> item in GetLayoutBlockNames())
                WriteBlock(item.Value, BlockHandles.FindHandleFromBlockTable(item.Value), new gPoint(), 0, "", item.Key.Entities, true);
            foreach (vdBlock block in MainDoc.Blocks)
            {
                if (block.Deleted) continue;
                // Only genuine attribute definitions count here; an object that is also a vdAttrib
                // does not set the flag.
                bool hasattdefs = block.Entities.Exists(f => f is vdAttribDef && !(f is vdAttrib));
                // Xref adds 4 and attribute definitions add 2. For example, a normal block with
                // attribute definitions gets 2, and an xref gets at least 4. An xref is written
                // with no entities, only its path in group 1.
                int flag = (block.IsXref ? 4 : 0) | (hasattdefs ? 2 : 0);
                WriteBlock(block.Name, BlockHandles.FindHandleFromBlockTable(block.Name), block.Origin, flag, block.ExternalReferencePath,
                    block.IsXref ? null : block.Entities, false);
            }
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// In R12 only the user blocks are written: there are no *Model_Space or paper space
        /// blocks, and the owner handle is always empty.
        /// </summary>
        private void AddBlocks12()
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "BLOCKS");
            foreach (vdBlock block in MainDoc.Blocks)
            {
                if (block.Deleted) continue;
                bool hasattdefs = block.Entities.Exists(f => f is vdAttribDef && !(f is vdAttrib));
                int flag = (block.IsXref ? 4 : 0) | (hasattdefs ? 2 : 0);
                WriteBlock(block.Name, "", block.Origin, flag, block.ExternalReferencePath, block.IsXref ? null : block.Entities, false);
            }
            AddRecord(0, "ENDSEC");
        }

        #endregion
    }
}

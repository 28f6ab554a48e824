/*
 * Reads entity records one code/value pair at a time from the shared current record and turns them
 * into document figures: attributes, attribute definitions, block references and lightweight
 * polylines. Each reader creates its figure unregistered with document defaults and lets the
 * shared common-property handler take general groups first. It handles the remaining groups in a
 * switch and stops at the next group 0 record, leaving that record current for whoever reads next.
 * Points stored in the entity's object coordinate system are mapped to world coordinates through
 * the extrusion vector. Block references read their trailing ATTRIB records through the attribute
 * reader, and polylines pass per-segment widths to a helper that builds filled outlines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdPrimaries;
using Serialize = VectorDraw.Serialize;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Reads one ATTRIB or ATTDEF record up to the next group 0. With isdef equal to -1 it
        /// builds an attribute definition and adds it to addtoblk; any other value builds an
        /// attribute and adds it to addto, so the collection that is not used may be null. The
        /// justification codes decide which coordinate group becomes the insertion point.
        /// </summary>
        void Addattribute(vdAttribs addto, vdEntities addtoblk, int isdef)
        {
            vdText newatt;
            if (isdef == -1)
                newatt = new vdAttribDef();
            else
                newatt = new vdAttrib();
            newatt.SetUnRegisterDocument(MainDoc);
            newatt.setDocumentDefaults();
            this.InitFigureValues(newatt);
            newatt.VerJustify = VdConstVerJust.VdTextVBaseLine;
            newatt.HorJustify = VdConstHorJust.VdTextHLeft;
            newatt.WidthFactor = 1.0;
            newatt.Rotation = 0.0;
            int alignment = 0;
            gPoint insertPoint = new gPoint();
            gPoint alignPoint = new gPoint();
            string valuestr = "";
            string tagstr = "";
            string stylename = "Standard";
            bool ISINVISIBLE = false;
            bool ISCONSTANT = false;
            // current is read after each ReadCurrentRecord call, so the loop depends on that call
            // refilling this same record object.
            Record current = CurrentRecord;
            while (true)
            {       // code and value pairs            
                ReadCurrentRecord();
                // Groups the shared handler consumes skip the switch below.
                if (!(this.IsCommonProperty(newatt, current, false)))
                {
                    switch (current.CodeStr)
                    {
                        case 1:
                            valuestr = this.ConvertString(current.ValueStr);
                            break;
                        case 2:
                            tagstr = this.ConvertString(current.ValueStr);
                            break;
                        case 3:
                            // For an ATTDEF, group 3 is the prompt in DXF; it is stored as the
                            // figure's TextString.
                            newatt.TextString = this.ConvertString(current.ValueStr);
                            break;
                        case 7:
                            stylename = this.ConvertString(current.ValueStr);
                            break;
                        case 70:
                            // Bit 1 marks invisible and bit 2 constant; for example 3 sets both,
                            // and 2 sets only constant.
                            int par70 = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any);
                            ISCONSTANT = ((par70 & 2) == 2);
                            ISINVISIBLE = ((par70 & 1) == 1);
                            break;
                        case 71:
                            newatt.Flag = (VdConstTextstyleFlag)int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any);
                            break;
                        case 72:
                            // alignment keeps the horizontal code so that a later group 74 of 0
                            // can recognise the Middle case 4; if 74 arrives before 72, it still
                            // sees 0.
                            alignment = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any);
                            int par72 = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any);
                            switch (par72)
                            {
                                case 1:
                                    newatt.HorJustify = VdConstHorJust.VdTextHCenter;
                                    break;      //Center aligned  (text height value)
                                case 2:
                                    newatt.HorJustify = VdConstHorJust.VdTextHRight;
                                    break;      //Right aligned   (text height value)
                                case 0:
                                    newatt.HorJustify = VdConstHorJust.VdTextHLeft;
                                    break;      //Left aligned    (Text height value)
                                case 3:
                                    newatt.HorJustify = VdConstHorJust.VdTextHAligned;
                                    break;      //Aligned         (if vertical alignment = 0)
                                case 4:
                                    newatt.HorJustify = VdConstHorJust.VdTextHCenter;
                                    // Value 4 is the Middle mode, which centres horizontally and
                                    // vertically at once.
                                    newatt.VerJustify = VdConstVerJust.VdTextVAligned;
                                    break;     //Middle          (if vertical alignment = 0)
                                case 5:
                                    newatt.HorJustify = VdConstHorJust.VdTextHFit;
                                    break;             //Fit
                            }
                            break;
                        case 74:
                            // The reset to baseline comes first so that values outside 0 to 3
                            // leave baseline rather than whatever group 72 set.
                            newatt.VerJustify = VdConstVerJust.VdTextVBaseLine;
                            int par74 = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any);
                            switch (par74)
                            {
                                case 0:
                                    newatt.VerJustify = VdConstVerJust.VdTextVBaseLine; //Baseline
                                    // Restores the vertical centring set by a preceding 72 of 4,
                                    // which the reset above would otherwise lose.
                                    if (alignment == 4)
                                        newatt.VerJustify = VdConstVerJust.VdTextVAligned;
                                    break;
                                case 1:
                                    newatt.VerJustify = VdConstVerJust.VdTextVBottom;   //Bottom (of text)
                                    break;
                                case 2:
                                    newatt.VerJustify = VdConstVerJust.VdTextVAligned;  //Middle (of text)
                                    break;
                                case 3:
                                    newatt.VerJustify = VdConstVerJust.VdTextVTop;      //Top    (of text cap height)
                                    break;
                            }
                            break;
                        case 40: newatt.Height = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 41: newatt.WidthFactor = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 39: newatt.Thickness = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        // Converts degrees to radians: 90 becomes about 1.5708.
                        case 50: newatt.Rotation = (this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()) * Math.PI / 180); break;
                        // Group 10 goes to alignPoint and group 11 to insertPoint; the test after
                        // the loop decides which one becomes the real insertion point.
                        case 10: alignPoint.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 20: alignPoint.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 30: alignPoint.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 11: insertPoint.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 21: insertPoint.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 31: insertPoint.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 210: newatt.ExtrusionVector.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 220: newatt.ExtrusionVector.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 230: newatt.ExtrusionVector.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        // Extended data may span many groups, so HasXprops is called again for as
                        // long as the current record is still group 1001.
                        case 1001: do
                            {
                                this.HasXprops(newatt, new double[3], current, new gPoint());
                            } while (current.CodeStr == 1001);
                            break;
                    }
                }
                // The group 0 record that ends the entity stays current, so the caller sees the
                // next entity's type without another read.
                if (current.CodeStr == 0)   //end of attdef definition
                    break;
            }
            // Left-baseline, Aligned and Fit text take their position from group 10 and the second
            // point from group 11. Every other justification uses group 11 as the insertion point
            // and group 10 as the alignment point. Because | binds tighter than ||, the test reads
            // as ((left and baseline) or Aligned) or Fit.
            if ((((newatt.VerJustify == VdConstVerJust.VdTextVBaseLine) && (newatt.HorJustify == VdConstHorJust.VdTextHLeft))
                | (newatt.HorJustify == VdConstHorJust.VdTextHAligned) || (newatt.HorJustify == VdConstHorJust.VdTextHFit)))
            {
                newatt.InsertionPoint = alignPoint;
                newatt.AlignmentPoint = insertPoint;
            }
            else
            {
                newatt.InsertionPoint = insertPoint;
                newatt.AlignmentPoint = alignPoint;
            }
            // Here | binds tighter than &&, so the test reads as ((Fit or Aligned) or Left) and
            // baseline; when that is false, the insertion point is set to group 11. For centred
            // bottom text (72 = 1, 74 = 1) this agrees with the else branch above.
            if (!(((newatt.HorJustify == VdConstHorJust.VdTextHFit) || (newatt.HorJustify == VdConstHorJust.VdTextHAligned)) |
            (newatt.HorJustify == VdConstHorJust.VdTextHLeft) && (newatt.VerJustify == VdConstVerJust.VdTextVBaseLine))) newatt.InsertionPoint = insertPoint;
            if (isdef != -1)
            {
                vdAttrib figatt = newatt as vdAttrib;
                // An attribute's style is resolved later by name through the text style
                // collection, while a definition below looks up its style at once.
                MainDoc.TextStyles.AddResolveProperty(figatt, "Style", stylename);
                figatt.ValueString = valuestr;
                figatt.TagString = tagstr;
                figatt.InVisibleMode = ISINVISIBLE;
                figatt.IsConstant = ISCONSTANT;
                addto.AddItem(figatt);
            }
            else
            {
                vdAttribDef figattdef = newatt as vdAttribDef;
                figattdef.Style = MainDoc.TextStyles.FindName(stylename);
                figattdef.ValueString = valuestr;
                figattdef.TagString = tagstr;
                figattdef.InVisibleMode = ISINVISIBLE;
                figattdef.IsConstant = ISCONSTANT;
                addtoblk.AddItem(figattdef);
            }
        }

        /// <summary>
        /// Reads an INSERT record into a vdInsert and places it in a layout or in addto. When group
        /// 66 is 1, it then reads the following ATTRIB records into the insert's own attribute list
        /// up to SEQEND.
        /// </summary>
        void AddInsert(vdEntities addto)
        {
            int ncolumns = 0;
            int nrows = 0;
            double coldist = 0.0;
            double rowdist = 0.0;
            int hasatt = 0;
            string layname = "";
            string blockname = "";
            gPoint InsertPoint = new gPoint();
            vdInsert insertfig = new vdInsert();
            insertfig.SetUnRegisterDocument(MainDoc);
            insertfig.setDocumentDefaults();
            this.InitFigureValues(insertfig);
            Record current = CurrentRecord;
            while (true)
            {       // code and value pairs            
                ReadCurrentRecord();
                if (!(this.IsCommonProperty(insertfig, current, false)))
                {
                    switch (current.CodeStr)
                    {
                        case 2:
                            blockname = this.ConvertString(current.ValueStr);
                            // Anonymous block names begin with an asterisk and are looked up with
                            // a VD_ANONYM_ prefix instead; for example, *U12 becomes VD_ANONYM_U12
                            // when the list has no match and the file version is below 13.
                            if (blockname.StartsWith("*"))
                            {
                                string blockn = blockslist.SearchList(checkBlocksorLayout.DXFBlock, "VD_ANONYM_" + blockname.Substring(1, blockname.Length - 1), "m_handle", "m_handle1");
                                if (blockn != null)
                                    blockname = "VD_ANONYM_" + blockn;
                                else if (this.version < 13)
                                    blockname = "VD_ANONYM_" + blockname.Substring(1, blockname.Length - 1);
                            }
                            // Lookup order is the mapped name, then the prefixed raw value with
                            // its first character dropped, then a new block added under the mapped
                            // name, and finally a block built by hand if Add returns null, so the
                            // insert always ends up with a block.
                            vdBlock NewBlock = MainDoc.Blocks.FindName(blockname);
                            if (NewBlock == null)
                                NewBlock = MainDoc.Blocks.FindName("VD_ANONYM_" + current.ValueStr.Remove(0, 1));
                            if (NewBlock == null)
                                NewBlock = MainDoc.Blocks.Add(blockname);
                            if (NewBlock == null)
                            {
                                NewBlock = new vdBlock();
                                NewBlock.SetUnRegisterDocument(MainDoc);
                                NewBlock.setDocumentDefaults();
                                NewBlock.Name = blockname;
                                MainDoc.Blocks.AddItem(NewBlock);
                            }
                            if (!(this.FinishedBlocks))     //before all blocks imported cannot resolve it
                                Resolvetypes.AddItem(new DXFResolve(checkResolve.InvInsert, insertfig.Handle.ToStringValue(), NewBlock.Name, -1));
                            insertfig.Block = NewBlock;
                            break;
                        case 10: InsertPoint.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 20: InsertPoint.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 30: InsertPoint.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;

                        case 41: insertfig.Xscale = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 42: insertfig.Yscale = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 43: insertfig.Zscale = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;

                        case 50: insertfig.Rotation = (this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()) * Math.PI / 180); break;
                        case 70: ncolumns = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any); break;
                        case 71: nrows = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any); break;
                        case 44: coldist = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 45: rowdist = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 210: insertfig.ExtrusionVector.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 220: insertfig.ExtrusionVector.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 230: insertfig.ExtrusionVector.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        // The owner handle is kept as text and later used as a layout name lookup;
                        // if no layout of that name exists, the insert goes to addto.
                        case 330: layname = current.ValueStr; break;
                        case 66: hasatt = int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any); break;
                        case 1001: do
                            {
                                this.HasXprops(insertfig, new double[3], current, new gPoint());
                            } while (current.CodeStr == 1001);
                            break;
                        case 67:
                            if (current.ValueStr.Trim() == "1")  //Paperspace
                            {
                                // A paper space entity without an owner goes to the first layout,
                                // while an owner read earlier is kept.
                                if (layname == "")
                                    layname = MainDoc.LayOuts[0].Name;
                            }
                            break;
                    }
                }
                if (current.CodeStr == 0)
                    break;
            }
            // The insertion point is read in the object coordinate system of the extrusion vector
            // and mapped to world coordinates; an extrusion of 0,0,1 leaves it unchanged.
            Matrix mm1 = new Matrix();
            mm1.ApplyECS2WCS(insertfig.ExtrusionVector);
            insertfig.InsertionPoint = mm1.Transform(InsertPoint);
            // Row and column counts and spacings stay 0 when groups 70, 71, 44 and 45 are absent.
            insertfig.Rows = nrows;
            insertfig.Columns = ncolumns;
            insertfig.RowDist = rowdist;
            insertfig.ColumnDist = coldist;
            vdLayout lay = MainDoc.LayOuts.FindName(layname);
            if (lay != null)
                lay.Entities.AddItem(insertfig);
            else addto.AddItem(insertfig);
            // Attributes follow the insert as separate records ending with SEQEND, and they are
            // read into its Attributes collection after the insert has been placed.
            if (hasatt == 1)
            {
                int att = 0;
                // Addattribute stops on the next group 0 record, so ATTRIB and SEQEND are seen
                // here without another read, while any other record is skipped one at a time. att
                // starts at 0 and only grows, so Addattribute always builds attributes, never
                // definitions, and its null block argument goes unused.
                while (current.ValueStr != "SEQEND")
                {
                    switch (current.ValueStr)
                    {
                        case "ATTRIB": this.Addattribute(insertfig.Attributes, null, att); break;
                        default: this.ReadCurrentRecord(); break;
                    }
                    att++;
                }
            }
        }


        /// <summary>
        /// Builds a solid-filled outline for one wide segment from vertex1 to vertex2, copying the
        /// polyline's properties, and adds it to the layout named hand or to addto. Each end is
        /// offset by half its width to both sides, perpendicular to the segment, and a zero width
        /// collapses that end to one point, giving a triangle. For vertex1 (0,0), vertex2 (10,0),
        /// startwidth 2 and endwidth 0, the outline is (0,1), (0,-1), (10,0).
        /// </summary>
        void addextrapol(double startwidth, double endwidth, Vertex vertex1, Vertex vertex2, vdPolyline poly,
              string hand, vdEntities addto)
        {
            double ang = 0.0;
            vdPolyline plyline = new vdPolyline();
            plyline.SetUnRegisterDocument(MainDoc);
            plyline.setDocumentDefaults();
            plyline.MatchProperties(poly, null);
            // ang is the direction from vertex1 to vertex2; adding and subtracting half pi gives
            // the two sides.
            ang = Globals.GetAngle(vertex1, vertex2);
            gPoint Poin1 = gPoint.Polar(vertex1, (ang + (0.5 * Math.PI)), (startwidth / 2));
            gPoint Poin2 = gPoint.Polar(vertex1, (ang - (0.5 * Math.PI)), (startwidth / 2));
            gPoint Poin3 = gPoint.Polar(vertex2, (ang + (0.5 * Math.PI)), (endwidth / 2));
            gPoint Poin4 = gPoint.Polar(vertex2, (ang - (0.5 * Math.PI)), (endwidth / 2));
            if (!(Globals.AreEqual(startwidth, 0.0,equality)))
            {
                plyline.VertexList.Add(Poin1);
                plyline.VertexList.Add(Poin2);
            }
            else
                plyline.VertexList.Add(Poin1);
            if (!(Globals.AreEqual(endwidth, 0.0,equality)))
            {
                // Adding Poin4 before Poin3 walks around the outline instead of crossing it,
                // keeping the fill a simple quadrilateral.
                plyline.VertexList.Add(Poin4);
                plyline.VertexList.Add(Poin3);
            }
            else
                plyline.VertexList.Add(Poin3);
            plyline.HatchProperties = new vdHatchProperties();
            plyline.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            // The fill takes the pen colour index of the source polyline.
            plyline.HatchProperties.FillColor.OldColorIndex = poly.PenColor.OldColorIndex;
            vdLayout lay = MainDoc.LayOuts.FindName(hand);
            if (lay != null)
                lay.Entities.AddItem(plyline);
            else
                addto.AddItem(plyline);
        }

        /// <summary>
        /// Reads an LWPOLYLINE record into a vdPolyline. Vertices are collected as their groups 10
        /// arrive, elevation and extrusion are applied at the end, and the polyline is added only
        /// if at least two vertices remain. Segment widths are not kept on the vertices but drawn
        /// as separate filled outlines by addextrapol.
        /// </summary>
        void Addlwpolyline(vdEntities addto)
        {
            // temp is the index the vertex being read will take; it stays -1 until the first group
            // 10.
            int temp = -1;
            bool hasextra = false;
            string hand = "";
            string handles = "";
            Vertex vertices = new Vertex();
            Vertexes Vertices = new Vertexes();
            // txtstyle holds the elevation from group 38 and extrusio the start width from group
            // 40, while hasextra marks a width pair that waits for the next vertex.
            double txtstyle = 0.0;
            double extrusio = 0.0;
            double endwidthprev = 0.0;
            double startwidthprev = 0.0;
            double endwidth = 0.0;
            vdPolyline plyline = new vdPolyline();
            plyline.SetUnRegisterDocument(MainDoc);
            plyline.setDocumentDefaults();
            this.InitFigureValues(plyline);
            Record current = CurrentRecord;
            while (true)
            {       // code and value pairs            
                ReadCurrentRecord();
                if (!(this.IsCommonProperty(plyline, current, false)))
                {
                    switch (current.CodeStr)
                    {
                        // The count is not needed because vertices are counted as their groups 10
                        // arrive.
                        case 90: break; //Number of vertices 
                        case 70:
                            if ((int.Parse(current.ValueStr, System.Globalization.NumberStyles.Any) & 1) == 1)
                                plyline.Flag = VdConstPlineFlag.VdPFclosed;
                            break;
                        case 39: plyline.Thickness = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 38: txtstyle = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        // A group 10 starts a new vertex, so a copy of the finished one is stored
                        // first; groups 20, 30 and 42 that follow apply to the new one.
                        case 10: if (temp >= 0)
                            {
                                Vertices.Add(new Vertex(vertices));
                            }
                            vertices = new Vertex();
                            vertices.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            temp = temp + 1;
                            break;
                        case 20: vertices.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 30: vertices.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        // Group 43 is the constant width, kept as the pen width of the whole
                        // polyline.
                        case 43: plyline.PenWidth = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat()); break;
                        case 40: extrusio = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        case 42: vertices.Bulge = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        case 210: plyline.ExtrusionVector.x = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        case 220: plyline.ExtrusionVector.y = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        case 230: plyline.ExtrusionVector.z = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            break;
                        case 330: hand = current.ValueStr; break;
                        case 1001: do
                            {
                                this.HasXprops(plyline, new double[3], current, new gPoint());
                            } while (current.CodeStr == 1001);
                            break;
                        case 67:    //Paperspace
                            if ((current.ValueStr.Trim() == "1") && (hand == ""))
                            {
                                hand = MainDoc.LayOuts[0].Name;
                            }
                            break;
                        // A width pair is drawn once the next vertex's width arrives: the segment
                        // from the last stored vertex to the current one becomes a filled outline,
                        // and that stored vertex is removed. With three vertices that all carry
                        // widths, two outlines are drawn and only the last vertex remains, so the
                        // method returns below without adding the polyline. The outline uses hand
                        // as read so far, so owner and paper space groups must come before the
                        // vertex groups.
                        case 41: if (hasextra == true)
                            {
                                this.addextrapol(startwidthprev, endwidth, (Vertex)Vertices[temp - 1], vertices, plyline, hand, addto);
                                Vertices.RemoveAt(temp - 1);
                                temp--;
                                hasextra = false;
                            }
                            endwidthprev = this.ReadDouble(current.ValueStr, Serialize.Activator.GetNumberFormat());
                            // The start width from the group 40 read just before pairs with this
                            // end width.
                            startwidthprev = extrusio;
                            endwidth = endwidthprev;
                            hasextra = true;
                            break;
                        case 102:
                            // The extra read consumes the record after the tag inside the switch,
                            // and only that record's handle is kept; a non-empty handle makes the
                            // method build a hatch from the polyline at the end.
                            if (current.ValueStr == "{ACAD_REACTORS")
                            {
                                this.ReadCurrentRecord();
                                if (current.CodeStr == 330)
                                    handles = current.ValueStr;
                            }
                            break;
                    }
                }
                if (current.CodeStr == 0)       // end of section?
                    break;
            }

            // The last vertex has no following group 10, so it is stored here; a record with only
            // one vertex then fails the count test, and nothing is added.
            Vertices.Add(new Vertex(vertices));
            if (Vertices.Count < 2)
                return;

            Matrix mm1 = new Matrix();
            mm1.ApplyECS2WCS(plyline.ExtrusionVector);
            foreach (Vertex vert in Vertices)
            {
                // Elevation raises each vertex before the ECS-to-WCS mapping: elevation 5, vertex
                // (1,2,0) and extrusion 0,0,1 give (1,2,5).
                vert.z = vert.z + txtstyle;
                Vertex temp1 = mm1.Transform(vert);
                vert.x = temp1.x;
                vert.y = temp1.y;
                vert.z = temp1.z;
            }
            plyline.VertexList = Vertices;
            vdLayout lay = MainDoc.LayOuts.FindName(hand);
            if (lay != null)
                lay.Entities.AddItem(plyline);
            else
                addto.AddItem(plyline);
            // AddHatch is given addto, not the layout found above.
            if (handles != "")
                this.AddHatch(addto, plyline);
        }
    }
}

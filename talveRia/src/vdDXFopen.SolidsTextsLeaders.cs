/*
 * Each Add method turns one entity of the exchange file into a drawing object: a filled four-sided
 * shape, a single-line text, a wide segment, a point or an arrowed callout line. Each one reads
 * group-code/value records from the shared CurrentRecord until the next group code 0, which begins
 * the following entity. Properties that all entities share go to IsCommonProperty, and extended
 * data goes to HasXprops. Points are then mapped from the entity's extrusion-based coordinate
 * system to world coordinates by a Matrix, except in AddPoint. The finished object goes into the
 * layout named by group 330 (or the first layout when group 67 is 1), or into the caller's addto
 * collection when no layout has that name.
 */
using System;
using System.Linq;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Serialize;
using Activator = VectorDraw.Serialize.Activator;



namespace talveRia
{
    /// <summary>
    /// Παρέχει τις απαραίτητες κλάσεις για το άνοιγμα ενός DXF αρχείου.
    /// </summary>
    public partial class vdDXFopen
    {
        /// <summary>
        /// Builds a closed polyline with a solid fill of its own pen colour from a four-corner
        /// filled-shape entity. Coincident corners are merged, so a shape whose last two corners
        /// are equal becomes a triangle.
        /// </summary>
        private void AddSolid(vdEntities addto)
        {
            //we are in children of blovk so we cannot use ActiveDocument. We must do . 
            // not MainDoc.Model.Entities because we must be allways callable after the Creation of blocks if any.
            vdPolyline vdpline = new vdPolyline();
            // The object is tied to MainDoc without being registered, and document defaults are
            // applied first, so InitFigureValues and every record read below overwrite whatever
            // these set.
            vdpline.SetUnRegisterDocument(MainDoc);
            vdpline.setDocumentDefaults();

            this.InitFigureValues(vdpline);

            // Collects the corners in outline order once the loop ends; nothing is added while the
            // records are being read.
            Vertexes verts = new Vertexes();
            gPoint p1 = new gPoint();
            gPoint p2 = new gPoint();
            gPoint p3 = new gPoint();
            gPoint p4 = new gPoint();
            // Stays (0,0,1) when the entity carries no 210/220/230 groups; it is kept in a local
            // and only assigned to the polyline after the loop.
            Vector Extrusion = new Vector(0, 0, 1);
            string LayoutName = "";
            // rec refers to the same object as CurrentRecord, so each ReadCurrentRecord call is
            // seen through rec; the loop ends once the record just read has code 0.
            Record rec = this.CurrentRecord;

            do
            {
                this.ReadCurrentRecord();

                // A record consumed as a common property skips the switch; in a do-while, continue
                // still goes through the code-0 test, so the loop cannot run past the next entity.
                if (IsCommonProperty(vdpline, rec, false))
                    continue;

                switch (rec.CodeStr)
                {
                    case 10:
                        p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        p1.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        p2.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        p2.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        p2.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // Groups 12 and 13 are stored crosswise (12 into p4, 13 into p3). The file
                    // lists a filled shape's corners in crossed order, and this swap gives an
                    // outline p1, p2, p3, p4 that does not cross itself.
                    case 12:
                        p4.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:
                        p4.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:
                        p4.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 13:
                        p3.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:
                        p3.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 33:
                        p3.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 39:
                        vdpline.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        Extrusion.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        Extrusion.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        Extrusion.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        LayoutName = rec.ValueStr;
                        break;
                    // HasXprops is called again as long as the record it leaves behind is another
                    // 1001, so several extended-data groups in a row are all handed to it.
                    case 1001: //Xdata
                        while (true)
                        {
                            this.HasXprops(vdpline, new double[3], rec, new gPoint());

                            if (rec.CodeStr != 1001)
                                break;
                        }
                        break;
                    // A value of 1 places the entity on the first layout, but only when no owner
                    // name has been read yet; a 330 record that comes later still replaces it.
                    case 67:
                        if (rec.ValueStr.Trim() == "1")
                        {
                            if (LayoutName == "")
                            {
                                LayoutName = MainDoc.LayOuts[0].Name;
                            }

                        }
                        break;

                }
            } while (rec.CodeStr != 0);


            Matrix m = new Matrix();
            // The matrix is built from the extrusion read above, so it maps the shape's corner
            // coordinates into world coordinates.
            m.ApplyECS2WCS(Extrusion);

            // p1 is always kept, and each later corner is added only when FindVertexPoint finds no
            // equal vertex (-1). Example: p1 (0,0), p2 (4,0), group 12 (0,3) and group 13 (0,3)
            // give three vertices, a triangle.
            verts.Add(p1);
            if (verts.FindVertexPoint(p2) == -1)
                verts.Add(p2);
            if (verts.FindVertexPoint(p3) == -1)
                verts.Add(p3);
            if (verts.FindVertexPoint(p4) == -1)
                verts.Add(p4);

            // The transform runs on the merged vertex list, after duplicates have been removed
            // from the raw corner values.
            m.Transform(verts);
            vdpline.HatchProperties = new vdHatchProperties();
            vdpline.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            // Read after the loop, so a colour set by a common-property record is already in
            // PenColor and the fill matches the outline.
            vdpline.HatchProperties.FillColor = vdpline.PenColor;
            vdpline.Flag = VdConstPlineFlag.plClose;
            vdpline.ExtrusionVector = Extrusion;
            vdpline.VertexList = verts;

            // When FindName finds no layout with the collected name, including an empty one, the
            // shape goes into addto instead.
            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            if (RealOwner != null)
            {
                RealOwner.Entities.AddItem(vdpline);
                return;
            }
            addto.AddItem(vdpline);
        }


        /// <summary>
        /// Builds a single-line text. Its justification comes from groups 72 and 73, and it gets
        /// its insertion and alignment points from the first (10–30) and second (11–31) coordinate
        /// groups, chosen by that justification.
        /// </summary>
        private void AddText(vdEntities addto)
        {
            gPoint p1 = new gPoint();
            gPoint p2 = new gPoint();
            vdText vdText = new vdText();
            vdText.SetUnRegisterDocument(MainDoc);
            vdText.setDocumentDefaults();

            this.InitFigureValues(vdText);

            // Baseline/left and the standard style are the defaults, which stay in place when
            // groups 72, 73 or 7 are missing.
            vdText.VerJustify = VdConstVerJust.VerBaseline;
            vdText.HorJustify = VdConstHorJust.HorLeft;
            vdText.Style = MainDoc.TextStyles.Standard;

            // SetStyle is applied to Flag only after the loop; horizontaljust keeps the raw
            // group-72 value so that group 73 can consult it.
            VdConstTextstyleFlag SetStyle = VdConstTextstyleFlag.None;
            int horizontaljust = 0;
            string LayoutName = "";
            Record rec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(vdText, rec, false))
                    continue;

                switch (rec.CodeStr)
                {
                    case 39:
                        vdText.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 10:
                        p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        p1.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 40:
                        vdText.Height = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    // Text content passes through ConvertString before it is stored, and so does
                    // the style name read from group 7.
                    case 1: // content
                        vdText.TextString = ConvertString(rec.ValueStr);
                        break;
                    case 50:
                        vdText.Rotation = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()) * 0.017453292519943334;
                        break;
                    case 41:// width factor
                        vdText.WidthFactor = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        p2.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        p2.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        p2.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 7:
                        // FindName can leave Style null for an unknown name; that case is fixed
                        // after the loop by falling back to the standard style.
                        vdText.Style = MainDoc.TextStyles.FindName(ConvertString(rec.ValueStr));
                        break;
                    case 71:
                        // int.Parse with NumberStyles.Any throws a FormatException on a value that
                        // is not a number, and the same holds for groups 72 and 73; there is no
                        // catch here.
                        SetStyle = (VdConstTextstyleFlag)int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                        break;
                    case 72:
                        horizontaljust = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);

                        // Values outside 0–5 match no case and leave the current horizontal
                        // justification unchanged.
                        switch (horizontaljust)
                        {
                            case 1: // center
                                {
                                    vdText.HorJustify = VdConstHorJust.HorCenter;
                                    break;
                                }
                            case 0: // left
                                {
                                    vdText.HorJustify = VdConstHorJust.HorLeft;
                                    break;
                                }
                            case 2: // right
                                {
                                    vdText.HorJustify = VdConstHorJust.HorRight;
                                    break;
                                }
                            case 5: // fit
                                {
                                    vdText.HorJustify = VdConstHorJust.HorFit;
                                    break;
                                }
                            // Value 4 sets both axes at once: centred horizontally and middle
                            // vertically.
                            case 4: // middle
                                {
                                    vdText.HorJustify = VdConstHorJust.HorCenter;
                                    vdText.VerJustify = VdConstVerJust.VerMiddle;
                                    break;
                                }
                            case 3: // Aligned
                                {
                                    vdText.HorJustify = VdConstHorJust.HorAligned;
                                    break;
                                }
                        }
                        break;
                    case 73:
                        switch (int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any))
                        {
                            case 0:
                                vdText.VerJustify = VdConstVerJust.VerBaseline;
                                // Group 73 usually follows group 72, and a vertical value of 0
                                // would otherwise overwrite the middle alignment that horizontal
                                // value 4 just set. Example: 72=4, then 73=0, still gives
                                // VerMiddle.
                                if (horizontaljust == 4)
                                {
                                    vdText.VerJustify = VdConstVerJust.VerMiddle;
                                }
                                break;

                            case 1:
                                vdText.VerJustify = VdConstVerJust.VerBottom;
                                break;

                            case 2:
                                vdText.VerJustify = VdConstVerJust.VerMiddle;
                                break;

                            case 3:
                                vdText.VerJustify = VdConstVerJust.VerTop;
                                break;
                        }
                        break;
                    case 210:
                        vdText.ExtrusionVector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        vdText.ExtrusionVector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        vdText.ExtrusionVector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        LayoutName = rec.ValueStr;
                        break;
                    case 1001: //Xdata
                        while (true)
                        {
                            this.HasXprops(vdText, new double[3], rec, new gPoint());

                            if (rec.CodeStr != 1001)
                                break;
                        }
                        break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1")
                        {
                            if (LayoutName == "")
                            {
                                LayoutName = MainDoc.LayOuts[0].Name;
                            }

                        }
                        break;

                }
            } while (rec.CodeStr != 0);


            // Covers a group-7 name that was not found in the document's text styles.
            if (vdText.Style == null)
            {
                vdText.Style = MainDoc.TextStyles.Standard;
            }
            vdText.Flag = SetStyle;

            // The text's own extrusion vector, filled by groups 210–230, sets up the matrix; both
            // collected points are mapped to world coordinates before they are assigned.
            Matrix m = new Matrix();
            m.ApplyECS2WCS(vdText.ExtrusionVector);
            p1 = m.Transform(p1);
            p2 = m.Transform(p2);

            // Baseline-left, aligned and fit text take the group-10 point as insertion and the
            // group-11 point as alignment; any other justification swaps them. Example: 72=1 with
            // 73 missing gives HorCenter/VerBaseline, so InsertionPoint is p2 and AlignmentPoint
            // is p1.
            if (((vdText.VerJustify == VdConstVerJust.VerBaseline) && (vdText.HorJustify == VdConstHorJust.HorLeft)) ||
                ((vdText.HorJustify == VdConstHorJust.HorAligned) || (vdText.HorJustify == VdConstHorJust.HorFit)))
            {
                vdText.InsertionPoint = p1;
                vdText.AlignmentPoint = p2;
            }
            else
            {
                vdText.InsertionPoint = p2;
                vdText.AlignmentPoint = p1;
            }

            // && binds tighter than ||, so this holds for every justification whose horizontal
            // part is not fit, aligned or left, and for every non-baseline vertical part. It only
            // changes the result when the first branch above ran with a non-baseline vertical
            // value, such as 72=3 with 73=2; InsertionPoint then becomes p2 while AlignmentPoint
            // also stays p2.
            if ((vdText.HorJustify != VdConstHorJust.HorFit) && (vdText.HorJustify != VdConstHorJust.HorAligned) &&
                (vdText.HorJustify != VdConstHorJust.HorLeft) || 
                (vdText.VerJustify != VdConstVerJust.VerBaseline))
            {
                vdText.InsertionPoint = p2;
            }

            // The text goes to the layout with the collected name when one exists, otherwise to
            // addto.
            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            if (RealOwner != null)
            {
                RealOwner.Entities.AddItem(vdText);
                return;
            }

            addto.AddItem(vdText);

            return;
        }


        /// <summary>
        /// Builds a closed, unfilled four-vertex polyline from a wide segment entity. The third and
        /// fourth corners are swapped as in AddSolid, and no duplicates are removed.
        /// </summary>
        private void AddTrace(vdEntities addto)
        {
            vdPolyline vdpline = new vdPolyline();
            vdpline.SetUnRegisterDocument(MainDoc);
            vdpline.setDocumentDefaults();

            this.InitFigureValues(vdpline);

            gPoint p1 = new gPoint();
            gPoint p2 = new gPoint();
            gPoint p3 = new gPoint();
            gPoint p4 = new gPoint();
            // Filled only after every corner has been transformed.
            Vertexes verts = new Vertexes();
            string LayoutName = "";
            Record rec = this.CurrentRecord;

            do
            {
                this.ReadCurrentRecord();

                if (IsCommonProperty(vdpline, rec, false))
                    continue;

                switch (rec.CodeStr)
                {
                    case 10:
                        p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        p1.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 11:
                        p2.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21:
                        p2.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 31:
                        p2.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 12:
                        p4.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 22:
                        p4.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 32:
                        p4.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 13:
                        p3.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 23:
                        p3.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 33:
                        p3.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 39:
                        vdpline.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        // Extrusion groups write straight into the polyline's own ExtrusionVector,
                        // which the matrix below is then built from.
                        vdpline.ExtrusionVector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        vdpline.ExtrusionVector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        vdpline.ExtrusionVector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        LayoutName = rec.ValueStr;
                        break;
                    case 1001: //Xdata
                        while (true)
                        {
                            this.HasXprops(vdpline, new double[3], rec, new gPoint());

                            if (rec.CodeStr != 1001)
                                break;
                        }
                        break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1")
                        {
                            if (LayoutName == "")
                            {
                                LayoutName = MainDoc.LayOuts[0].Name;
                            }

                        }
                        break;

                }
            } while (rec.CodeStr != 0);


            Matrix m = new Matrix();
            m.ApplyECS2WCS(vdpline.ExtrusionVector);
            // Unlike AddSolid, each corner is transformed on its own before it is added to the
            // list.
            p1 = m.Transform(p1);
            p2 = m.Transform(p2);
            p3 = m.Transform(p3);
            p4 = m.Transform(p4);

            // Corners follow the group order 10, 11, 13, 12, the same crosswise swap as AddSolid,
            // with no duplicate check, so there are always exactly four vertices.
            verts.Add(p1);
            verts.Add(p2);
            verts.Add(p3);
            verts.Add(p4);

            // Closing the polyline joins the fourth corner back to the first.
            vdpline.Flag = VdConstPlineFlag.plClose;
            vdpline.VertexList = verts;

            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            if (RealOwner != null)
            {
                RealOwner.Entities.AddItem(vdpline);
                return;
            }

            addto.AddItem(vdpline);
        }


        /// <summary>
        /// Builds a point entity. Its coordinates are stored exactly as read, with no coordinate
        /// transformation, and points on the DEFPOINTS layer are dropped.
        /// </summary>
        private void AddPoint(vdEntities addto)
        {
            vdPoint vdpoint = new vdPoint();
            vdpoint.SetUnRegisterDocument(MainDoc);
            vdpoint.setDocumentDefaults();

            this.InitFigureValues(vdpoint);
            string LayoutName = "";
            Record rec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();

                if (IsCommonProperty(vdpoint, rec, false))
                    continue;

                switch (rec.CodeStr)
                {
                    case 10:
                        // Coordinates go straight into InsertionPoint, and the extrusion groups go
                        // straight into ExtrusionVector; neither is transformed later.
                        vdpoint.InsertionPoint.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20:
                        vdpoint.InsertionPoint.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 30:
                        vdpoint.InsertionPoint.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 210:
                        vdpoint.ExtrusionVector.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        vdpoint.ExtrusionVector.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        vdpoint.ExtrusionVector.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 330:
                        LayoutName = rec.ValueStr;
                        break;
                    case 1001: //Xdata
                        while (true)
                        {
                            this.HasXprops(vdpoint, new double[3], rec, new gPoint());

                            if (rec.CodeStr != 1001)
                                break;
                        }
                        break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1")
                        {
                            if (LayoutName == "")
                            {
                                LayoutName = MainDoc.LayOuts[0].Name;
                            }

                        }
                        break;
                }
            } while (rec.CodeStr != 0);

            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            // The layer name is compared without regard to case, so a point on a DEFPOINTS layer
            // in any spelling is never added to any collection and is simply discarded.
            if (vdpoint.Layer.Name.ToUpper().CompareTo("DEFPOINTS") == 0)
            {
                return;
            }
            if (RealOwner != null)
            {
                RealOwner.Entities.AddItem(vdpoint);
                return;
            }
            addto.AddItem(vdpoint);

        }


        /// <summary>
        /// Builds an arrowed callout line from its vertex list, flags and dimension style. It
        /// stores the result in the Leader member, so the leader and the group-340 handle in
        /// LeaderMtextHandle stay available to the rest of the class after it returns.
        /// </summary>
        private void AddLeader(vdEntities addto)
        {
            double[] Xprop = new double[3];
            gPoint p1;
            Vector normal = new Vector(0, 0, 1);
            // DimDirection starts as the +X axis and normal as the +Z axis; groups 211–231 and
            // 210–230 overwrite them when present.
            Vector DimDirection = new Vector(1, 0, 0);
            Vertexes verts = new Vertexes();
            vdLeader vdleader = new vdLeader();
            vdleader.SetUnRegisterDocument(MainDoc);
            vdleader.setDocumentDefaults();

            this.InitFigureValues(vdleader);
            // When there is no group 71, the arrow flag is treated as on.
            bool arrowflag = true;
            string LayoutName = "";
            string DimStyle = "";
            int HasArrow = 0;
            int cnt = 0;

            Record rec = CurrentRecord;

            do
            {
                ReadCurrentRecord();

                if (IsCommonProperty(vdleader, rec, false))
                    continue;

                switch (rec.CodeStr)
                {
                    case 71:
                        arrowflag = (int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any) == 1);
                        break;
                    case 72:
                        // The dimension style is looked up here, so group 3 must come before group
                        // 72; otherwise DimStyle is still empty when FindName runs. When no 72
                        // record appears, Style and TextOffset keep their defaults.
                        HasArrow = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                        var foundDimStyle = MainDoc.DimStyles.FindName(DimStyle);
                        if (foundDimStyle != null)
                        {
                            vdleader.Style = foundDimStyle;
                            vdleader.TextOffset = vdleader.Style.TextDist;
                        }
                        break;
                    case 3:
                        DimStyle = rec.ValueStr;
                        break;
                    case 40:
                        ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); //Arrow size
                        break;
                    case 41:
                        ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); //Line width
                        break;
                    case 76:
                        // Group 76 gives the vertex count, and that many 10/20/30 triples are read
                        // right away. Any other code stops the loop early and drops the incomplete
                        // point; that record is then the current one for the code-0 test. Example:
                        // count 3 with three full triples yields three vertices in file order.
                        cnt = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);

                        for (int i = 0; i < cnt; i++)
                        {
                            p1 = new gPoint();
                            ReadCurrentRecord();
                            if (rec.CodeStr != 10)
                                break;
                            p1.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (rec.CodeStr != 20)
                                break;
                            p1.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            ReadCurrentRecord();
                            if (rec.CodeStr != 30)
                                break;
                            p1.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                            verts.Add(p1);
                        }
                        break;
                    case 210:
                        normal.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 220:
                        normal.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 230:
                        normal.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 211:
                        DimDirection.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 221:
                        DimDirection.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 231:
                        DimDirection.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 340:
                        LeaderMtextHandle = rec.ValueStr;
                        break;
                    case 330:
                        LayoutName = rec.ValueStr;
                        break;
                    case 1001: //Xdata
                        while (true)
                        {
                            this.HasXprops(vdleader, Xprop, rec, new gPoint());

                            if (rec.CodeStr != 1001)
                                break;
                        }
                        break;
                    case 77:
                        int anotherflag = int.Parse(rec.ValueStr, System.Globalization.NumberStyles.Any);
                        break;

                    case 67:
                        if (rec.ValueStr.Trim() == "1")
                        {
                            if (LayoutName == "")
                            {
                                LayoutName = MainDoc.LayOuts[0].Name;
                            }

                        }
                        break;

                }
            } while (rec.CodeStr != 0);

            // Combines the two flags into a leader type: 71 on with 72=0 gives Origin; 71 on with
            // 72 nonzero gives Mtext; 71 off with 72=0 gives None; 71 off with 72 nonzero gives
            // MtextNoLand.
            if (arrowflag)
            {
                if (HasArrow == 0)
                {
                    vdleader.LeaderType = vdLeader.DimLeaderType.dvDLTOrigin;
                }
                else
                {
                    vdleader.LeaderType = vdLeader.DimLeaderType.dvDLTMtext;
                }

            }
            else
            {
                if (HasArrow == 0)
                {
                    vdleader.LeaderType = vdLeader.DimLeaderType.dvDLTNone;
                }
                else
                {
                    vdleader.LeaderType = vdLeader.DimLeaderType.dvDLTMtextNoLand;
                }
            }

            vdleader.HorizontalDirection = DimDirection;
            // The normal and direction are assigned as read; the vertices themselves are never
            // passed through a Matrix.
            vdleader.ExtrusionVector = normal;

            // Only applies to paths of three or more vertices. Origin and None types drop the last
            // vertex. Other types pull its x back by ArrowSize times ScaleOverall. Then the last
            // remaining vertex moves right by TextOffset, and also up by TextOffset when the text
            // sits above. Example: x=10, arrow 0.18, scale 1, offset 0.09 gives 9.91.
            if (verts.Count > 2)
            {
                if (vdleader.LeaderType == vdLeader.DimLeaderType.dvDLTOrigin || vdleader.LeaderType == vdLeader.DimLeaderType.dvDLTNone)
                    verts.RemoveAt(verts.Count - 1);
                else
                    verts[verts.Count - 1].x = -(vdleader.ArrowSize * vdleader.ScaleOverall) + verts.Last().x;

                verts[verts.Count - 1].x += (vdleader.TextOffset);
                if (vdleader.TextIsAbove == VdConstDimTextVerJust.DimTextVerUpper)
                    verts[verts.Count - 1].y += (vdleader.TextOffset);


            }

            vdleader.VertexList = verts;

            // Set before the owner lookup, so Leader refers to this object whichever collection
            // receives it.
            Leader = vdleader;

            // As with the other entities, a layout found by name takes the leader; otherwise it
            // goes into addto.
            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            if (RealOwner != null)
            {
                RealOwner.Entities.AddItem(vdleader);
                return;
            }
            addto.AddItem(vdleader);

        }

    }

}

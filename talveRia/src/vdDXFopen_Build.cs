/*
 * Reads one dimension, OLE picture or raster image entity from the exchange file and turns it into
 * a document figure. Each reader runs the same record loop: it reads records into the shared
 * current record, lets IsCommonProperty take the shared properties, and handles the codes specific
 * to its entity until it reaches a code 0 record, which opens the next entity and stays current
 * for the caller. The gathered values are then converted (coordinate-system transforms, degrees to
 * radians, clip outlines, picture decoding). The figure then goes into the layout named by the
 * owner value from code 330, or by the first layout when code 67 marks paper space, and into addto
 * when no layout of that name exists. Dimensions may take over or queue an anonymous block, and
 * images are registered in Imagelist by their code 340 handle.
 */
using System;
using System.Windows.Forms;

using VectorDraw.Serialize;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.dGraphics;
using VectorDraw.Professional.vdColor;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdSelection;
using VectorDraw.Professional.vdObjects;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Builds a vdDimension from the records of one dimension entity. Code 70 chooses the
        /// geometry mapping. Ordinate-type values produce a leader polyline plus a text instead of
        /// a dimension, unless a populated anonymous block is found for it.
        /// </summary>
        private void AddDim(vdEntities addto)
        {
            vdPolyline myLeader = null;
            vdText myTextLeader = null;
            gPoint Point10 = new gPoint();
            gPoint Point13 = new gPoint();
            gPoint Point14 = new gPoint();
            gPoint Point15 = new gPoint();
            gPoint Point16 = new gPoint();
            gPoint Point11 = new gPoint();
            gPoint Point12 = new gPoint();
            Vector extrusion = new Vector(0, 0, 1);
            // The dimension is attached to MainDoc without being registered and gets the document
            // defaults first, so the style, text and color values read below override those
            // defaults.
            vdDimension myDimension = new vdDimension();
            myDimension.SetUnRegisterDocument(MainDoc);
            myDimension.setDocumentDefaults();
            InitFigureValues(myDimension);
            // When true, the leader polyline and text are added in place of the dimension; only
            // the ordinate branch sets it, and a populated block clears it again.
            bool NeedLastAdd = false;
            double measurement = 0;
            double rotation = 0;
            double horrot = 0;
            // Holds the owner value from code 330, or the first layout's name for paper-space
            // entities; it is later looked up as a layout name.
            string linetype_handle = "";
            string name = "";
            int dimtype = 0;
            // readrec is taken once and ReadCurrentRecord refills the same record, so
            // readrec.CodeStr always shows the record just read and ends the loop when it is 0.
            Record readrec = this.CurrentRecord;
            do
            {
                ReadCurrentRecord();
                // Records that IsCommonProperty consumes skip the switch, so only entity-specific
                // codes reach it.
                if (!IsCommonProperty(myDimension, readrec, false))
                    switch (readrec.CodeStr)
                    {
                        // The measurement is kept as well, because the ordinate branch uses it as
                        // the default leader text.
                        case 42:
                            measurement = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                            myDimension.Measurement = measurement;
                            break;
                        case 330: linetype_handle = readrec.ValueStr; break;
                        case 2: name = ConvertString(readrec.ValueStr); break;
                        case 3:
                            // An unknown style name falls back to the document's Standard
                            // dimension style, so Style is never left null here.
                            myDimension.Style = this.MainDoc.DimStyles.FindName(ConvertString(readrec.ValueStr));
                            if (myDimension.Style == null)
                                myDimension.Style = MainDoc.DimStyles.Standard;
                            break;
                        case 10: Point10.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 20: Point10.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 30: Point10.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 11: Point16.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 21: Point16.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 31: Point16.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 12: Point11.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 22: Point11.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 32: Point11.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 13: Point13.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 23: Point13.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 33: Point13.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 14: Point14.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 24: Point14.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 34: Point14.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 15: Point15.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 25: Point15.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 35: Point15.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 16: Point12.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 26: Point12.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 36: Point12.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 210: extrusion.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 220: extrusion.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 230: extrusion.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        // Parsed with NumberStyles.Any; flag bits such as 32, 64 and 128 stay in
                        // the value, which is why each dimension kind below lists several case
                        // labels.
                        case 70: dimtype = Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any); break;
                        case 1: myDimension.dimText = ConvertString(readrec.ValueStr); break;
                        case 50: rotation = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        // HasXprops is repeated while the current record is still 1001, so
                        // consecutive extended-data groups are consumed here before the outer loop
                        // reads on.
                        case 1001:
                            do
                                HasXprops(myDimension, new double[3], readrec, new gPoint());
                            while (readrec.CodeStr == 1001);
                            break;
                        // A code 330 owner read earlier takes priority; code 67 only supplies the
                        // first layout's name when no owner has been set yet.
                        case 67://isPaperSpace=1
                            if (readrec.ValueStr.Trim() == "1")
                                if (linetype_handle == "")
                                    linetype_handle = MainDoc.LayOuts[0].Name;
                            break;
                        case 54:
                            ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                            break;
                        // Degrees; converted to radians below and stored as HorizontalRotation.
                        case 51:
                            horrot = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                            break;
                    }
            } while (readrec.CodeStr != 0);

            // Only points 14, 12 and 16 are moved from the extrusion's coordinate system to world
            // coordinates; points 10, 13, 15 and 11 are used as read.
            Matrix MM = new Matrix();
            MM.ApplyECS2WCS(extrusion);
            Point14 = MM.Transform(Point14);
            Point12 = MM.Transform(Point12);
            Point16 = MM.Transform(Point16);
            myDimension.TextPosition = Point14;
            myDimension.ExtrusionVector = extrusion;
            // 0.017453292519943334 is pi/180, so a value of 90 becomes about 1.5708 radians.
            myDimension.HorizontalRotation = horrot * 0.017453292519943334;

            // Each group lists a base type with its flag bit combinations added (for example 0,
            // 32, 128 and 160 are all linear), so a flagged record maps the same as the plain one.
            switch (dimtype)
            {
                case 0:
                case 32:
                case 128:
                case 160:
                    myDimension.dimType = VdConstDimType.vdLinear;
                    myDimension.DefPoint1 = Point13;
                    myDimension.DefPoint2 = Point15;
                    myDimension.LinePosition = Point10;
                    // Only the linear kind takes the code 50 rotation; for aligned dimensions the
                    // direction follows from the two definition points.
                    myDimension.Rotation = rotation * 0.017453292519943334;
                    break;
                case 1:
                case 33:
                case 129:
                case 161:
                    myDimension.dimType = VdConstDimType.vdAligned;
                    myDimension.DefPoint1 = Point13;
                    myDimension.DefPoint2 = Point15;
                    myDimension.LinePosition = Point10;
                    break;
                case 2:
                case 34:
                case 130:
                case 162:
                    myDimension.dimType = VdConstDimType.vdAngular;
                    {
                        double[] sa = new double[4];
                        gPoint interP = new gPoint();
                        int rez = VectorDraw.Geometry.Globals.IntersectionLL2D(Point13, Point15, Point10, Point14, interP);
                        // A 0 result from IntersectionLL2D means no usable vertex, so the method
                        // returns and nothing is added to any layout.
                        if (rez == 0)
                        {
                            while (readrec.CodeStr != 0) ReadCurrentRecord();
                            return;
                        }
                        double ang1 = VectorDraw.Geometry.Globals.GetAngle(interP, Point16);
                        double len = interP.Distance3D(Point16);
                        // Each line contributes its direction and the opposite direction (plus pi,
                        // normalized by FixAngle), giving four rays around the vertex.
                        sa[0] = VectorDraw.Geometry.Globals.GetAngle(Point10, Point14);
                        sa[1] = VectorDraw.Geometry.Globals.FixAngle(sa[0] + 3.1415926535898);
                        sa[2] = VectorDraw.Geometry.Globals.GetAngle(Point13, Point15);
                        sa[3] = VectorDraw.Geometry.Globals.FixAngle(sa[2] + 3.1415926535898);
                        // After sorting, adjacent entries bound the four sectors; the loop picks
                        // the first pair where ang1 is at or past sa[i] by less than that sector's width.
                        // Example: rays at 0, pi/2, pi and 3pi/2 with point 16 at pi/4 give i = 0,
                        // so DefPoint3 is placed at angle 0 and DefPoint4 at pi/2.
                        Array.Sort(sa);
                        bool isAssign = false;
                        for (int i = 0; i < 3; i++)
                            if (ang1 >= sa[i] && (ang1 - sa[i]) < (sa[i + 1] - sa[i]))
                            {
                                myDimension.DefPoint3 = gPoint.Polar(interP, sa[i], len);
                                myDimension.DefPoint4 = gPoint.Polar(interP, sa[i + 1], len);
                                isAssign = true;
                                break;
                            }
                        // When no pair matched, the sector that wraps through zero is used, from
                        // the largest angle sa[3] to the smallest sa[0]; point 16 at 7pi/4 in the
                        // example above lands here, as does one below sa[0].
                        if (!isAssign)
                        {
                            myDimension.DefPoint3 = gPoint.Polar(interP, sa[3], len);
                            myDimension.DefPoint4 = gPoint.Polar(interP, sa[0], len);
                        }
                        myDimension.LinePosition = Point16;
                        myDimension.DefPoint1 = interP;
                    }
                    break;
                case 3:
                case 35:
                case 131:
                case 163:
                    // Diameter and radius dimensions share one mapping: point 10 becomes DefPoint1
                    // and the transformed point 14 becomes the line position.
                    myDimension.dimType = VdConstDimType.vdDiametric;
                    myDimension.DefPoint1 = Point10;
                    myDimension.LinePosition = Point14;
                    break;
                case 4:
                case 36:
                case 132:
                case 164:
                    myDimension.dimType = VdConstDimType.vdRadius;
                    myDimension.DefPoint1 = Point10;
                    myDimension.LinePosition = Point14;
                    break;
                case 5:
                case 37:
                case 133:
                case 165:
                    // Three-point angular: point 14 is the vertex and points 13 and 15 mark the
                    // two rays, with no intersection needed.
                    myDimension.dimType = VdConstDimType.vdAngular;
                    myDimension.DefPoint1 = Point14;
                    myDimension.DefPoint3 = Point13;
                    myDimension.DefPoint4 = Point15;
                    myDimension.LinePosition = Point10;
                    break;
                case 6:
                case 38:
                case 70:
                case 102:
                case 134:
                case 166:
                    {
                        // Ordinate values are not stored as a vdDimension; a leader polyline and a
                        // text are built from the dimension's style, layer, colors and scale.
                        NeedLastAdd = true;
                        vdDimstyle mystyle = myDimension.Style;
                        double ArrowSize = mystyle.ArrowSize;
                        short prec = mystyle.DecimalPrecision;
                        myLeader = new vdPolyline();
                        myLeader.SetUnRegisterDocument(this.MainDoc);
                        myLeader.setDocumentDefaults();
                        myTextLeader = new vdText();
                        myTextLeader.SetUnRegisterDocument(this.MainDoc);
                        myTextLeader.setDocumentDefaults();
                        myTextLeader.Style = this.MainDoc.TextStyles.FindName(myDimension.TextStyle.Name);
                        // Default text is the raw measurement; it is replaced by code 1 text when
                        // present, or else cut to the style's decimal precision below.
                        myTextLeader.TextString = measurement.ToString();
                        myTextLeader.InsertionPoint = Point14;
                        myTextLeader.Height = myDimension.TextHeight;
                        myTextLeader.PenColor.OldColorIndex = myDimension.TextColor.OldColorIndex;
                        Matrix MMscale = new Matrix();
                        // The text is scaled by the dimension scale factor in x and y only, so its
                        // height follows the same scale as the rest of the dimension.
                        MMscale.ScaleMatrix(myDimension.ScaleFactor, myDimension.ScaleFactor, 1);
                        myTextLeader.Transformby(MMscale);
                        string dimText = myDimension.dimText;
                        if (dimText != "")
                            myTextLeader.TextString = dimText;
                        else
                        {
                            // The decimal point becomes a comma, and the digits are cut after prec
                            // decimals. Example: "12.3456" with prec 2 becomes "12,3456", the
                            // comma is at index 2, and Substring(0, min(5, 7)) gives "12,34".
                            myTextLeader.TextString = myTextLeader.TextString.Replace(".", ",");
                            int rr = myTextLeader.TextString.IndexOf(',');
                            if (rr != -1)
                                myTextLeader.TextString = myTextLeader.TextString.Substring(0, Math.Min(rr + 1 + prec, myTextLeader.TextString.Length));
                        }
                        myTextLeader.Layer = this.MainDoc.Layers.FindName(myDimension.Layer.Name);
                        myTextLeader.HorJustify = VdConstHorJust.vdTextHorMid;
                        myTextLeader.VerJustify = VdConstVerJust.vdTextUnder;

                        gPoint TopRight = new gPoint();
                        gPoint tpR = new gPoint();
                        gPoints pts = new gPoints();
                        pts.AddRange(myTextLeader.TextBox);
                        myTextLeader.ECSMatrix.Transform(pts);
                        // The distance between the first two corners of the transformed text box
                        // is used as the length of the leader's last segment under the text.
                        double dimlen = pts[0].Distance2D(pts[1]);

                        // Bit 64 (an X-type ordinate) rotates the text a quarter turn and lays the
                        // leader out along y; otherwise it runs along x.
                        if ((dimtype & 64) == 64)
                        {
                            myTextLeader.Rotation = 1.5707963267949;
                            // The leader jogs from point 13 toward point 15, with bends at four
                            // and two arrow sizes before point 15. Point 15 is then pushed past
                            // its old position by the text length, so the last segment extends
                            // under the text.
                            if (Point13.y < Point15.y)
                            {
                                TopRight.x = Point13.x;
                                TopRight.y = Point15.y - ArrowSize * 4;
                                tpR.x = Point15.x;
                                tpR.y = Point15.y - ArrowSize * 2;
                                Point15.y += dimlen;
                            }
                            else
                            {
                                TopRight.x = Point13.x;
                                TopRight.y = Point15.y + ArrowSize * 4;
                                tpR.x = Point15.x;
                                tpR.y = Point15.y + ArrowSize * 2;
                                Point15.y -= dimlen;
                            }
                        }
                        else
                        {
                            // Example: point 15 = (10, 5), ArrowSize 0.18, point 13 below it:
                            // TopRight = (9.28, point13.y), tpR = (9.64, 5), then point 15.x
                            // becomes 10 + dimlen.
                            if (Point13.y < Point15.y)
                            {
                                TopRight.x = Point15.x - ArrowSize * 4;
                                TopRight.y = Point13.y;
                                tpR.x = Point15.x - ArrowSize * 2;
                                tpR.y = Point15.y;
                                Point15.x += dimlen;
                            }
                            else
                            {
                                TopRight.x = Point15.x + ArrowSize * 4;
                                TopRight.y = Point13.y;
                                tpR.x = Point15.x + ArrowSize * 2;
                                tpR.y = Point15.y;
                                Point15.x -= dimlen;
                            }
                        }
                        myLeader.Layer = this.MainDoc.Layers.FindName(myDimension.Layer.Name);
                        // Vertex order is feature point, first bend, second bend, then the
                        // extended end under the text.
                        myLeader.VertexList.Add(Point13);
                        myLeader.VertexList.Add(TopRight);
                        myLeader.VertexList.Add(tpR);
                        myLeader.VertexList.Add(Point15);

                        myLeader.PenColor.OldColorIndex = myDimension.ExtLineColor.OldColorIndex;
                        NeedLastAdd = true;
                    }
                    break;
            }//end constants switch
            // Values of 128 and above turn off the default text position so the read text position
            // is kept, with text movement set to vdDTMThree.
            if (dimtype > 127)
            {
                myDimension.UsingDefaultTextPosition = false;
                myDimension.TextMovement = VdConstDimTextMovement.vdDTMThree;
            }
            // A non-empty code 2 name links the dimension to a block; an empty name leaves the
            // dimension to draw its own geometry.
            if (name != "")
            {
                // The first character of the name is dropped and the prefix added; for example
                // "*D12" becomes "VD_ANONYM_D12".
                string s_name = "VD_ANONYM_" + name.Substring(1, name.Length - 1);
                // The block is looked up in order: the name found through blockslist, then the
                // prefixed name, then the raw name as read.
                string blocklinename = blockslist.SearchList(checkBlocksorLayout.DXFBlock, s_name, "m_handle", "m_name");
                vdBlock myblock = null;
                if (blocklinename != null)
                    myblock = this.MainDoc.Blocks.FindName(blocklinename);
                if (myblock == null)
                {
                    myblock = this.MainDoc.Blocks.FindName(s_name);
                    if (myblock == null)
                    {
                        myblock = this.MainDoc.Blocks.FindName(name);
                    }
                }
                // A block with entities becomes the dimension's user block; an empty block is only
                // queued for later linking while blocks are still being read.
                if (myblock != null)
                    if (myblock.Entities.Count > 0)
                    {
                        // The block is taken out of the document's block table before its entities
                        // are moved, so it remains only as this dimension's UserBlock.
                        this.MainDoc.Blocks.RemoveItem(myblock);
                        Matrix MMb3 = new Matrix();
                        MMb3.ApplyWCS2ECS(extrusion);
                        //do this we know where is the first point according to the OCS
                        MMb3.Transform(Point10);

                        MMb3.IdentityMatrix();
                        // Every entity in the block is moved by point 11's coordinates, measured
                        // from the origin.
                        MMb3.TranslateMatrix(Point11.x, Point11.y, Point11.z);
                        for (int k = 0; k < myblock.Entities.Count; k++)
                            myblock.Entities[k].Transformby(MMb3);
                        // Because the block now carries the drawing, NeedLastAdd is cleared and
                        // the dimension itself is added, even for ordinate types whose leader was
                        // already built.
                        myDimension.UserBlock = myblock;
                        NeedLastAdd = false;
                    }
                    else
                    {
                        if (!FinishedBlocks)
                        {
                            Matrix MMb3 = new Matrix();
                            MMb3.ApplyWCS2ECS(extrusion);
                            //do this we know where is the first point according to the OCS
                            gPoint p;
                            p = MMb3.Transform(Point10);

                            MMb3.IdentityMatrix();
                            // The entities are shifted in z only, by the z of point 10 in the
                            // extrusion's coordinate system.
                            MMb3.TranslateMatrix(0, 0, p.z);
                            for (int k = 0; k < myblock.Entities.Count; k++)
                                myblock.Entities[k].Transformby(MMb3);
                            // A DimensionBlock resolve entry pairs this dimension's handle with
                            // the block name, so the two can be matched again once blocks are
                            // finished.
                            this.Resolvetypes.AddItem(new DXFResolve(checkResolve.DimensionBlock, myDimension.Handle.ToStringValue(), myblock.Name, -1));
                        }
                    }
            }
            // Exactly one route is taken: the dimension alone, or the leader text and polyline
            // instead of it.
            if (!NeedLastAdd)
            {
                //add to the right LayOut
                vdLayout vd = MainDoc.LayOuts.FindName(linetype_handle);
                if (vd != null)
                    vd.Entities.AddItem(myDimension);
                else
                    addto.AddItem(myDimension);
            }
            else
            {
                //add to the right LayOut
                vdLayout vd = MainDoc.LayOuts.FindName(linetype_handle);
                if (vd != null)
                {
                    vd.Entities.AddItem(myTextLeader);
                    vd.Entities.AddItem(myLeader);
                }
                else
                {
                    addto.AddItem(myTextLeader);
                    addto.AddItem(myLeader);
                }
            }
        }//end of Add dimension
        /// <summary>
        /// Reads an embedded OLE object, converts its binary data to an image definition of 1024
        /// units wide through ConversionUtilities, and places it as a vdImage over the rectangle
        /// between the two corner points.
        /// </summary>
        private void AddOLE(vdEntities addto)
        {
            vdImage myImage = new vdImage();
            myImage.SetUnRegisterDocument(MainDoc);
            myImage.setDocumentDefaults();
            InitFigureValues(myImage);
            // The defaults give a unit box from (0, 1) to (1, 0), so missing corner records still
            // leave a non-empty rectangle.
            gPoint p1 = new gPoint(0, 1);
            gPoint p2 = new gPoint(1, 0);
            string linetypehandle = "";
            double[] xProp = new double[3];
            ByteArray bytes = new ByteArray();
            Record readrec = this.CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(myImage, readrec, false))
                {
                    switch (readrec.CodeStr)
                    {
                        case 10: { p1.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 20: { p1.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 30: { p1.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 11: { p2.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 21: { p2.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 31: { p2.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break; }
                        case 330: linetypehandle = readrec.ValueStr; break;
                        case 1001:
                            do
                                HasXprops(myImage, xProp, readrec, new gPoint());
                            while (readrec.CodeStr == 1001);
                            break;
                        // Paper space maps to the first layout only when code 330 has not already
                        // named an owner.
                        case 67://isPaperSpace=1
                            if (readrec.ValueStr.Trim() == "1")
                                if (linetypehandle == "")
                                    linetypehandle = MainDoc.LayOuts[0].Name;
                            break;
                        case 71:
                            Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any);
                            break;
                        // The count value is parsed but not kept. The binary part must start with
                        // a 310 record; otherwise the method returns and no image is added.
                        case 90:
                            long.Parse(readrec.ValueStr);
                            ReadCurrentRecord();//310
                            if (readrec.CodeStr != 310)
                                return;
                            int tt = 0;
                            while (readrec.CodeStr != 1)//read all strings until END OF LINE;
                            {
                                tt++;
                                if (tt > 4)//first 4 records contains DXF group code - 310 and Binary data group code - 310 and length of binary chunk
                                    bytes.AddHexString(readrec.ValueStr);
                                ReadCurrentRecord();
                            }
                            break;
                    }
                }
            } while (readrec.CodeStr != 0);
            // The aspect ratio of the corner rectangle sets the conversion height; for a box 4
            // wide and 2 high, h = 1024 * 2 / 4 = 512.
            Box boxOld = new Box(p1, p2);
            double w = 1024;
            double h = w * boxOld.Height / boxOld.Width;
            VectorDraw.Professional.vdPrimaries.vdImageDef imOleDef = vdxFcnv.ConversionUtilities.OleBytesToImageBytes(this.MainDoc, bytes, w, h);
            // When conversion gives no image definition, nothing is added and the entity's records
            // are already consumed.
            if (imOleDef != null)
            {
                myImage.ImageDefinition = imOleDef;
                // The insertion point takes x from the first corner and y from the second; width
                // and height are absolute differences, so corner order does not give negative
                // sizes.
                myImage.InsertionPoint = new gPoint(p1.x, p2.y, 0);
                myImage.Width = Math.Abs(p1.x - p2.x);
                myImage.Height = Math.Abs(p1.y - p2.y);
                //add to the right LayOut
                vdLayout vd = MainDoc.LayOuts.FindName(linetypehandle);
                if (vd != null)
                    vd.Entities.AddItem(myImage);
                else
                    addto.AddItem(myImage);
            }
        }//end of AddOLE
        /// <summary>
        /// Reads a raster image reference: insertion point, pixel u and v vectors, display scale,
        /// display flags and clip outline. It sets size and rotation from the scaled vectors, adds
        /// the image to its layout and registers it in Imagelist under its code 340 handle.
        /// </summary>
        private void AddImage(vdEntities addto)
        {
            vdImage myImage = new vdImage();
            myImage.SetUnRegisterDocument(MainDoc);
            myImage.setDocumentDefaults();
            InitFigureValues(myImage);
            gPoint p = new gPoint();
            gPoint u = new gPoint();
            gPoint v = new gPoint();
            double displayscaleX = 0;
            double displayscaleY = 0;
            double sbndl = 0;
            double sbndr = 0;
            double sbndt = 0;
            double sbndb = 0;
            string id = "";
            string linetypehandle = "";
            int clipType = 0;
            int clipverts = 0;
            // The same shared record is refilled by each ReadCurrentRecord, including the extra
            // reads for clip vertices inside the switch.
            Record readrec = this.CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(myImage, readrec, false))
                    switch (readrec.CodeStr)
                    {
                        case 10: p.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 20: p.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 30: p.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        // Display is reset, then rebuilt from bit 1 (shown) and bit 8
                        // (transparency); a value of 9 sets both, and 0 leaves the image with no
                        // display flags.
                        case 70:
                            myImage.Display = 0;
                            if ((Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any) & 1) == 1)
                                myImage.Display |= VdConstImg.vdDisplay;
                            if ((Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any) & 8) == 8)
                                myImage.Display |= VdConstImg.vdUseTransparency;
                            break;
                        case 11: u.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 21: u.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 31: u.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 12: v.x = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 22: v.y = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 32: v.z = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 13: displayscaleX = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 23: displayscaleY = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()); break;
                        case 340: id = readrec.ValueStr; break; //handle
                        case 71: clipType = Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any); break;
                        case 91:
                            clipverts = Int32.Parse(readrec.ValueStr, System.Globalization.NumberStyles.Any);
                            // The records after the vertex count are read here directly, so the
                            // outer loop never sees them as separate codes.
                            if (clipType == 1)
                            {
                                // Rectangular clip reads two corners as x, y, x, y. They are
                                // stored as a closed five-point outline, with the first corner
                                // repeated; for example (0,0) and (4,3) give (0,0), (4,0), (4,3),
                                // (0,3), (0,0).
                                ReadCurrentRecord(); sbndl = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                ReadCurrentRecord(); sbndb = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                ReadCurrentRecord(); sbndr = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                ReadCurrentRecord(); sbndt = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                myImage.ClipBoundary.Add(new gPoint(sbndl, sbndb));
                                myImage.ClipBoundary.Add(new gPoint(sbndr, sbndb));
                                myImage.ClipBoundary.Add(new gPoint(sbndr, sbndt));
                                myImage.ClipBoundary.Add(new gPoint(sbndl, sbndt));
                                myImage.ClipBoundary.Add(new gPoint(sbndl, sbndb));
                            }
                            else
                            {
                                // Polygonal clip reads clipverts x, y pairs in order and adds them
                                // unchanged.
                                for (int ii = 0; ii < clipverts; ii++)
                                {
                                    ReadCurrentRecord(); sbndl = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                    ReadCurrentRecord(); sbndb = ReadDouble(readrec.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                                    myImage.ClipBoundary.Add(new gPoint(sbndl, sbndb));
                                }
                                // vdClip is set only for polygon outlines whose first vertex x is
                                // not -0.5; the rectangular branch never sets it.
                                if (myImage.ClipBoundary[0] != null)
                                    if (myImage.ClipBoundary[0].x != -0.5)
                                        myImage.Display |= VdConstImg.vdClip;
                            }
                            break;
                        case 330: linetypehandle = readrec.ValueStr; break;
                        case 1001:
                            do
                                HasXprops(myImage, new double[3], readrec, new gPoint());
                            while (readrec.CodeStr == 1001);
                            break;
                        case 67://isPaperSpace=1
                            if (readrec.ValueStr.Trim() == "1")
                                if (linetypehandle == "")
                                    linetypehandle = MainDoc.LayOuts[0].Name;
                            break;
                    }
            } while (readrec.CodeStr != 0);
            //correction
            if (displayscaleX == 0 && displayscaleY == 0)
                displayscaleX = displayscaleY = 1;
            gPoint pU = new gPoint();
            gPoint pV = new gPoint();
            // Only the x and y parts of u and v are used, each scaled by its display scale.
            // Example: u = (0.01, 0) with scale 500 gives pU = (5, 0), a width of 5 and rotation
            // 0.
            pU.x = u.x * displayscaleX;
            pU.y = u.y * displayscaleX;
            pV.x = v.x * displayscaleY;
            pV.y = v.y * displayscaleY;
            // Width and height are the lengths of the scaled vectors; if only one display scale
            // was zero, that side stays zero.
            myImage.Width = Math.Sqrt(Math.Pow(pU.x, 2) + Math.Pow(pU.y, 2));
            myImage.Height = Math.Sqrt(Math.Pow(pV.x, 2) + Math.Pow(pV.y, 2));
            // ImageScale is set equal to the width.
            myImage.ImageScale = myImage.Width;
            // Rotation is the direction of the scaled u vector in radians; u = (1, 1) gives pi/4.
            myImage.Rotation = Math.Atan2(pU.y, pU.x);
            myImage.InsertionPoint = p;
            // The extrusion is always reset to +z, whatever the common properties set.
            myImage.ExtrusionVector = new Vector(0, 0, 1);
            // The same layout lookup as the other readers applies: a missing layout name sends the
            // image to addto.
            vdLayout vd = MainDoc.LayOuts.FindName(linetypehandle);
            if (vd != null)
            {
                vd.Entities.AddItem(myImage);
            }
            else
            {
                addto.AddItem(myImage);
            }
            //register imaged
            this.Imagelist.AddItem(new ImageTable(id, myImage));
        }//end of photo AddImage
    }//end of class vdDXFopen class
}//end of namespace

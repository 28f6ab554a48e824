/*
 * Reads hatch, multiline text, proxy graphics, ACIS data and tolerance records into the document.
 * Each reader follows the same loop as the other entity readers: it calls ReadCurrentRecord until
 * group 0, hands shared groups to IsCommonProperty, and switches on the rest. Groups 330 and 67
 * name a layout, and the result goes to that layout or to addto. Hatches pass nested parts to
 * AddPatternData, AddBoundaryPath and AddGradientData, which keep reading from the same current
 * record. An mtext can complete a pending Leader. Proxy, ACIS and tolerance data are turned into
 * figures by ReadProxy.explodeProxies, with a vdLine that only carries the common properties read.
 */
using System;
using System.Globalization;

using VectorDraw.Serialize;
using VectorDraw.Professional;
using VectorDraw.Professional.ldrySavers;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Render;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Utilities;
using VectorDraw.Generics;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {

        /// <summary>
        /// Reads a HATCH into a vdPolyhatch. When hatchedfig is given and group 97 is 1, it copies
        /// the hatch properties onto that figure instead. With hatchedfig set, the call does
        /// nothing unless the current record is HATCH. Nested pattern, boundary and gradient groups
        /// are read by helper methods, and a false return from the pattern or boundary helper
        /// abandons the hatch with nothing added. After reading, FillMode is chosen from the
        /// pattern name and line angles, and the hatch is lifted by its elevation before being
        /// placed.
        /// </summary>
        void AddHatch(VectorDraw.Professional.vdCollections.vdEntities addto, vdFigure hatchedfig)
        {
            Record csrec = CurrentRecord;
            if (hatchedfig != null && csrec.ValueStr != "HATCH") return;

            vdPolyhatch myhatch = new vdPolyhatch();
            myhatch.SetUnRegisterDocument(MainDoc);
            myhatch.setDocumentDefaults();
            myhatch.HatchProperties = new vdHatchProperties();
            myhatch.HatchProperties.SetUnRegisterDocument(MainDoc);
            InitFigureValues(myhatch);
            // Both fill colors start as ByBlock. After the loop a non-gradient hatch takes its pen
            // color as fill, so only a gradient hatch keeps colors set here or by AddGradientData.
            myhatch.HatchProperties.FillBkColor.ByBlock = true;
            myhatch.HatchProperties.FillColor.ByBlock = true;
            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeUserDefined;
            myhatch.HatchProperties.DrawBoundary = false;
            Vector myextr = new Vector(0.0, 0.0, 1.0);
            string hatchlayer = "";
            string patternname = "";
            int assoc = 0;
            double elevation = 0.0;
            bool gradient = false;
            int withedge = 0;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(myhatch, csrec, true))
                {
                    double[] temparr;
                    switch (csrec.CodeStr)
                    {
                        case 330: hatchlayer = csrec.ValueStr; break;
                        case 30: elevation = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 210: myextr.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 220: myextr.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 230: myextr.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 2: patternname = csrec.ValueStr; break;
                        case 52:
                            // Group 52 is in degrees, and the constant is π/180, so 90 becomes
                            // about 1.5708 radians.
                            myhatch.HatchProperties.HatchAngle = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()) * 0.017453292519943334;
                            break;
                        case 41:
                            myhatch.HatchProperties.HatchScale = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat());
                            break;
                        case 77: assoc = int.Parse(csrec.ValueStr, NumberStyles.Any); break;
                        case 1001:
                            do
                            {
                               // HasXprops gets a fresh array each time. If any of the three
                               // values comes back nonzero, they become the hatch origin;
                               // otherwise the origin stays as it was.
                               temparr = new double[3];
                               this.HasXprops(myhatch, temparr, csrec, new gPoint());
                               if(temparr[0] != 0.0 || temparr[1] != 0.0 || temparr[2] != 0.0)
                               {
                                   myhatch.HatchProperties.HatchOrigin.x = temparr[0];
                                   myhatch.HatchProperties.HatchOrigin.y = temparr[1];
                                   myhatch.HatchProperties.HatchOrigin.z = temparr[2];
                               }
                            }while (csrec.CodeStr == 1001);
                            continue;
                        case 67:
                            // Paper-space flag 1 picks the first layout only when no group 330
                            // value came before it.
                            if (csrec.ValueStr.Trim() == "1" && hatchlayer == "")
                                hatchlayer = MainDoc.LayOuts[0].Name;
                            break;
                        case 78:
                            // Group 78 starts the pattern-line data, which AddPatternData reads
                            // using the group 2 name seen so far. A false return ends AddHatch
                            // with nothing added.
                            if (!this.AddPatternData(myhatch, patternname)) return;
                            break;
                        case 91:
                            // Group 91 starts the boundary paths, which AddBoundaryPath reads into
                            // myhatch. A false return likewise drops the whole hatch.
                            if (!this.AddBoundaryPath(myhatch)) return;
                            break;
                        case 75:
                            int.Parse(csrec.ValueStr, NumberStyles.Any);
                            break;
                        case 450:
                            // Group 450 equal to 1 marks a gradient. AddGradientData is called
                            // whatever the value is, and it reads on through group 470.
                            gradient = int.Parse(csrec.ValueStr, NumberStyles.Any) == 1;
                            this.AddGradientData(myhatch);
                            break;
                        // Group 97 is used only at the end: a value of 1 together with a
                        // hatchedfig moves the properties onto that figure.
                        case 97: withedge = int.Parse(csrec.ValueStr, NumberStyles.Any);
                            break;
                    }
                }
            } while (csrec.CodeStr != 0);
            if (!gradient)
                myhatch.HatchProperties.FillColor = myhatch.PenColor;
            // SOLID, in any letter case, means a solid fill. _USER is mapped to a built-in hatch
            // style by angle. Any other name keeps the user-defined fill mode set at the start.
            if (patternname.ToUpper().Equals("SOLID"))
                myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeSolid;
            else
            {
                if (patternname.ToUpper().Equals("_USER"))
                {
                    // When group 77 (the DXF pattern-double flag) is not 1, the first pattern
                    // line's angle, matched within 0.01 degrees, picks the style: 45 forward
                    // diagonal, 135 back diagonal, 0 horizontal, 90 vertical, anything else a
                    // pattern. With no pattern lines the angle stays 0, so the mode is horizontal.
                    if (assoc != 1)
                    {
                        double ang = 0.0;
                        if (myhatch.HatchProperties.HatchPattern.PatternLines.Count != 0)
                            ang = Globals.RadiansToDegrees(myhatch.HatchProperties.HatchPattern.PatternLines[0].Angle);
                        if (Globals.AreEqualAngle(ang, 45.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchFDiagonal;
                        else if (Globals.AreEqualAngle(ang, 135.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchBDiagonal;
                        else if (Globals.AreEqualAngle(ang, 0.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchHorizontal;
                        else if (Globals.AreEqualAngle(ang, 90.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchVertical;
                        else
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModePattern;
                    }
                    else
                    {
                        // For a double hatch the angle starts from group 52 and is replaced by the
                        // first pattern line's angle when there is one. An angle of 0 gives a
                        // cross hatch, 45 a diagonal cross, and anything else a double pattern.
                        // For example, a first line at π/4 radians is 45 degrees and gives
                        // VdFillModeHatchDiagCross.
                        double ang = Globals.RadiansToDegrees(myhatch.HatchProperties.HatchAngle);
                        if (myhatch.HatchProperties.HatchPattern.PatternLines.Count != 0)
                            ang = Globals.RadiansToDegrees(myhatch.HatchProperties.HatchPattern.PatternLines[0].Angle);
                        if (Globals.AreEqualAngle(ang, 0.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchCross;
                        else if (Globals.AreEqualAngle(ang, 45.0, 0.01))
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeHatchDiagCross;
                        else
                            myhatch.HatchProperties.FillMode = VdConstFill.VdFillModeDoublePattern;
                    }
                }
            }
            myhatch.HatchProperties.HatchPattern.Name = patternname;
            Matrix mtx = new Matrix();
            // The boundaries are read without the elevation, so translating along z by the group
            // 30 value lifts them before the extrusion vector is attached.
            mtx.TranslateMatrix(0.0, 0.0, elevation);
            myhatch.Transformby(mtx);
            myhatch.ExtrusionVector = myextr;
            // With a hatched figure and group 97 equal to 1, the figure gets a fresh property set
            // copied from this hatch with its boundary drawn, and myhatch itself is not added. In
            // every other case myhatch goes to the layout named by group 330 or 67, or else to
            // addto.
            if (hatchedfig != null && withedge == 1)
            {
                IvdHatchFigure fig = hatchedfig as IvdHatchFigure;
                fig.HatchProperties = new vdHatchProperties();
                fig.HatchProperties.CopyFrom(myhatch.HatchProperties);
                fig.HatchProperties.DrawBoundary = true;
            }
            else
            {
                vdLayout lay = MainDoc.LayOuts.FindName(hatchlayer);
                if (lay != null) lay.Entities.AddItem(myhatch);
                else
                {
                    addto.AddItem(myhatch);
                }
            }
        }
        /// <summary>
        /// Reads gradient groups for myhatch, starting at the record that triggered the call (group
        /// 450 in AddHatch) and stopping right after group 470. The starting record's value is
        /// parsed as an int; when it is 0, the gradient type is set to None once group 470 arrives.
        /// The first group 63 and the first group 421 set the fill color, and each later one sets
        /// the second gradient color, so the last one read wins there. Groups after 470 are left to
        /// the caller's loop.
        /// </summary>
        void AddGradientData(vdPolyhatch myhatch)
        {
            Record csrec = CurrentRecord;
            int gradientNumColors = int.Parse(csrec.ValueStr, NumberStyles.Any);
            // AddHatch always sets HatchProperties before calling this method. This check covers a
            // hatch without them by creating a solid-fill property set.
            if (myhatch.HatchProperties == null)
            {
                myhatch.HatchProperties = new vdHatchProperties(VdConstFill.VdFillModeSolid);
            }
            myhatch.HatchProperties.DrawBoundary = false;
            bool mybool = true;
            bool mybool2 = true;
            string gradienttype = "";
            do
            {
                ReadCurrentRecord();
                switch (csrec.CodeStr)
                {
                    case 452: int.Parse(csrec.ValueStr, NumberStyles.Any); break;
                    case 460: myhatch.HatchProperties.gradientAngle = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                    case 470:
                        // Gradient names are compared in upper case. CYLINDER and any unknown name
                        // both map to LeftRight.
                        gradienttype = csrec.ValueStr.ToUpper();
                        if (gradienttype == "LINEAR")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.LeftRight;
                        else if (gradienttype == "SPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.Sphirical;
                        else if (gradienttype == "INVSPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.InverseSphirical;
                        else if (gradienttype == "HEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.Curved;
                        else if (gradienttype == "INVHEMISPHERICAL")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.InverseCurved;
                        else if (gradienttype == "CYLINDER")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.LeftRight;
                        else if (gradienttype == "INVCYLINDER")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.Diagonal;
                        else if (gradienttype == "CURVED")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.Curved;
                        else if (gradienttype == "INVCURVED")
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.InverseCurved;
                        else myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.LeftRight;
                        // This runs after the name mapping, so a starting value of 0 overrides
                        // whatever type group 470 named.
                        if (gradientNumColors == 0)
                        {
                            myhatch.HatchProperties.gradientTypeProp = vdGdiPenStyle.GradientType.None;
                        }
                        break;
                    case 63:
                        // mybool turns false after the first group 63, so every later 63
                        // overwrites the second gradient color.
                        if (mybool)
                        {
                            myhatch.HatchProperties.FillColor.OldColorIndex = fixcolor(short.Parse(csrec.ValueStr));
                            mybool = false;
                        }
                        else
                        {
                            myhatch.HatchProperties.gradientColor2.OldColorIndex = fixcolor(short.Parse(csrec.ValueStr));
                        }
                        break;
                    case 421:
                        // Group 421 packs a true color as 0xRRGGBB in an int, and the shifts and
                        // masks split it. For example, 16744512 (0xFF8040) gives red 255, green
                        // 128 and blue 64.
                        int colorindex = int.Parse(csrec.ValueStr, NumberStyles.Any);
                        if (mybool2)
                        {
                            myhatch.HatchProperties.FillColor.ColorFlag = vdColor.ColorType.RGB | vdColor.ColorType.IgnoreOLE;
                            myhatch.HatchProperties.FillColor.Red = (byte)(colorindex >> 16 & 255);
                            myhatch.HatchProperties.FillColor.Green = (byte)(colorindex >> 8 & 255);
                            myhatch.HatchProperties.FillColor.Blue = (byte)(colorindex & 255);
                            mybool2 = false;
                        }
                        else
                        {
                            myhatch.HatchProperties.gradientColor2.ColorFlag = vdColor.ColorType.RGB | vdColor.ColorType.IgnoreOLE;
                            myhatch.HatchProperties.gradientColor2.Red = (byte)(colorindex >> 16 & 255);
                            myhatch.HatchProperties.gradientColor2.Green = (byte)(colorindex >> 8 & 255);
                            myhatch.HatchProperties.gradientColor2.Blue = (byte)(colorindex & 255);
                        }
                        break;
                }
            } while (csrec.CodeStr != 470);
        }
        /// <summary>
        /// Reads an MTEXT into a vdMText and places it the way the other readers do. Text chunks
        /// from groups 3 and 1 are joined in file order and passed through ConvertString. The
        /// rotation comes either from group 50 or from the direction vector in groups 11/21/31,
        /// whichever was read last. After the text is placed, a pending Leader whose stored mtext
        /// handle equals this text's handle is linked to it, and the pending leader is cleared
        /// either way.
        /// </summary>
        void AddMtext(vdEntities addto)
        {
            vdMText mymtext = new vdMText();
            mymtext.SetUnRegisterDocument(MainDoc);
            mymtext.setDocumentDefaults();
            InitFigureValues(mymtext);
            double rot = 0.0;
            double height = 0.0;
            double width = 0.0;
            double linespacing = 1.0;
            string layername = "";
            string mytext = "";
            string styls = "STANDARD";
            int attachpointflag = 1;
            int linespacingstyle = 0;
            gPoint pt = new gPoint();
            Vector exvec = new Vector(1.0, 0.0, 0.0);
            // doRot records which rotation source came last: 50 for a group 50 angle, 11 once
            // group 31 completes a direction vector. A direction given only by groups 11 and 21,
            // without 31, does not switch it. With neither source present the rotation stays 0.
            int doRot =50;
            Vector myextr = new Vector(0.0, 0.0, 1.0);
            Record csrec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(mymtext, csrec, false))
                {
                    switch (csrec.CodeStr)
                    {
                        // DXF splits long text into group 3 chunks followed by a final group 1, so
                        // appending both in reading order rebuilds the string.
                        case 3: mytext += csrec.ValueStr; break;
                        case 1: mytext += csrec.ValueStr; break;
                        case 10: pt.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 20: pt.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 30: pt.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 7: styls = csrec.ValueStr; break;
                        case 11: exvec.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 21: exvec.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 31: exvec.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); doRot = 11; break;
                        case 210: myextr.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 220: myextr.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 230: myextr.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        // Group 50 is in degrees and is converted to radians here.
                        case 50: rot = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); rot = Globals.DegreesToRadians(rot); doRot = 50; break;
                        case 40: height = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 41: width = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 44: linespacing = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 71: attachpointflag = int.Parse(csrec.ValueStr, NumberStyles.Any); break;
                        case 72: int.Parse(csrec.ValueStr, NumberStyles.Any); break;
                        // Group 73 is stored minus one to fit LineSpaceFlag, so 1 becomes 0 and 2
                        // becomes 1. When the group is absent the value stays 0.
                        case 73: linespacingstyle = int.Parse(csrec.ValueStr, NumberStyles.Any) - 1; break;
                        case 330: layername = csrec.ValueStr; break;
                        case 1001:
                            do
                            {
                                this.HasXprops(mymtext, new double[3], csrec, new gPoint());
                            } while (csrec.CodeStr == 1001);
                            continue;
                        case 67:
                            if (csrec.ValueStr.Trim() == "1" && layername == "")
                                layername = MainDoc.LayOuts[0].Name;
                            break;
                    }
                }
            } while (csrec.CodeStr != 0);
            // Attachment points 1 to 9 run row by row from top-left to bottom-right. Any other
            // value keeps the justification the defaults gave.
            switch (attachpointflag)
            {
                case 1: //TopLeft
                    mymtext.HorJustify = VdConstHorJust.VdTextHorLeft;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerTop;
                    break;
                case 2: //TopCenter
                    mymtext.HorJustify = VdConstHorJust.VdTextHorCenter;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerTop;
                    break;
                case 3: //TopRight
                    mymtext.HorJustify = VdConstHorJust.VdTextHorRight;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerTop;
                    break;
                case 4: //MiddleLeft
                    mymtext.HorJustify = VdConstHorJust.VdTextHorLeft;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerMiddle;
                    break;
                case 5: //MiddleCenter
                    mymtext.HorJustify = VdConstHorJust.VdTextHorCenter;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerMiddle;
                    break;
                case 6: //MiddleRight
                    mymtext.HorJustify = VdConstHorJust.VdTextHorRight;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerMiddle;
                    break;
                case 7: //BottomLeft
                    mymtext.HorJustify = VdConstHorJust.VdTextHorLeft;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerBottom;
                    break;
                case 8: //BottomCenter
                    mymtext.HorJustify = VdConstHorJust.VdTextHorCenter;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerBottom;
                    break;
                case 9: //BottomRight
                    mymtext.HorJustify = VdConstHorJust.VdTextHorRight;
                    mymtext.VerJustify = VdConstVerJust.VdTextVerBottom;
                    break;
            }
            // The style is looked up by the group 7 name, which is STANDARD when the group is
            // absent.
            mymtext.Style = MainDoc.TextStyles.FindName(styls);
            mymtext.InsertionPoint = pt;
            mymtext.TextString = this.ConvertString(mytext);
            mymtext.BoxWidth = width;
            mymtext.Height = height;
            mymtext.LineSpacingFactor = linespacing;
            mymtext.LineSpaceStyle = (vdMText.LineSpaceFlag)linespacingstyle;
            mymtext.ExtrusionVector = myextr;
            // When the direction vector was read last, it is mapped back into the text's own plane
            // by the inverse of the ECS-to-world matrix, and its 2D direction angle becomes the
            // rotation in place of any group 50 value.
            if (doRot == 11)
            {
                Matrix mtx = new Matrix();
                mtx.ApplyECS2WCS(myextr);
                mtx.Invert();
                mtx.TransformVector(exvec);
                rot = exvec.Angle2DDirection();
            }
            mymtext.Rotation = rot;
            vdLayout lay = MainDoc.LayOuts.FindName(layername);
            if (lay != null) lay.Entities.AddItem(mymtext);
            else
            {
                addto.AddItem(mymtext);
            }
            if (Leader != null)
            {
                // Only an mtext whose handle string equals the one stored for the pending leader
                // is attached, and Update then recomputes the leader. The pending leader is
                // cleared even when nothing matches, so after this MTEXT no later one can be
                // linked to it.
                if (this.LeaderMtextHandle == mymtext.Handle.ToStringValue())
                {
                    Leader.LeaderMText = mymtext;
                    Leader.Update();
                }
                this.Leader = null;
                this.LeaderMtextHandle = "";
            }

        }
        /// <summary>
        /// Collects the graphics data of a proxy entity and replaces the entity with the figures
        /// ReadProxy.explodeProxies builds from that data. The vdLine only gathers common
        /// properties for explodeProxies and is never added itself. When no data was read, nothing
        /// is placed.
        /// </summary>
        void AddProxy(vdEntities addto)
        {
            vdLine fig = new vdLine();
            fig.SetUnRegisterDocument(MainDoc);
            fig.setDocumentDefaults();
            InitFigureValues(fig);
            string layername = "";
            string rasterdata = "";
            Record csrec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(fig, csrec, false))
                {
                    switch (csrec.CodeStr)
                    {
                        case 92:
                            // Group 92 starts the data; its value is parsed and not kept, and the
                            // group 310 records that follow are joined in order. The inner loop
                            // stops on the first other group, which the outer test then checks for
                            // 0 so the entity can end there.
                            int.Parse(csrec.ValueStr, NumberStyles.Any);
                            ReadCurrentRecord();
                            while (csrec.CodeStr == 310)
                            {
                                rasterdata += csrec.ValueStr;
                                ReadCurrentRecord();
                            }
                            break;
                        case 330: layername = csrec.ValueStr; break;
                        case 1001:
                            do
                            {
                                this.HasXprops(fig, new double[3], csrec, new gPoint());
                            } while (csrec.CodeStr == 1001);
                            continue;
                        case 67:
                            if (csrec.ValueStr.Trim() == "1" && layername == "")
                                   layername = MainDoc.LayOuts[0].Name;
                            break;
                    }
                }
            } while (csrec.CodeStr != 0);

            if (rasterdata == "") return;
            vdEntities ent = ReadProxy.explodeProxies(rasterdata, MainDoc, fig);

            vdLayout lay = MainDoc.LayOuts.FindName(layername);
            if (lay != null)
            {
                // Each exploded figure goes to the named layout if one is found, otherwise to
                // addto.
                foreach (vdFigure fg in ent) { lay.Entities.AddItem(fg); }
            }
            else
            {
                foreach (vdFigure fg in ent) { addto.AddItem(fg); }
            }
        }
        /// <summary>
        /// Reads the text lines of an entity that carries ACIS data, decodes each line to bytes,
        /// and converts the collected bytes to proxy records. Those records are exploded into
        /// figures, which are placed like the other readers' results. As in AddProxy, the vdLine
        /// only carries common properties to explodeProxies, and a null result adds nothing.
        /// </summary>
        void AddAcis(vdEntities addto)
        {
            vdLine fig = new vdLine();
            fig.SetUnRegisterDocument(MainDoc);
            fig.setDocumentDefaults();
            InitFigureValues(fig);
            string layername = "";
            Record csrec = CurrentRecord;
            vdArray<byte[]> acisData = new vdArray<byte[]>();
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(fig, csrec, false))
                {
                    switch (csrec.CodeStr)
                    {
                        case 1:
                            string txt = csrec.ValueStr;
                            // Each group 1 line is decoded on its own, in reading order, after
                            // every "^ " pair in it is collapsed to "^".
                            if (txt.Contains("^ ")) txt = txt.Replace("^ ", "^");
                            acisData.AddItem(DecodeAcis(txt));
                            break;
                        case 330: layername = csrec.ValueStr; break;
                        case 1001:
                            do
                            {
                                this.HasXprops(fig, new double[3], csrec, new gPoint());
                            } while (csrec.CodeStr == 1001);
                            continue;
                        case 67:
                            if (csrec.ValueStr.Trim() == "1" && layername == "")
                                      layername = MainDoc.LayOuts[0].Name;
                            break;
                    }
                }
            } while (csrec.CodeStr != 0);
            // The byte arrays are converted together into proxy records, which are then exploded
            // with fig's properties.
            var acisproxydata = vdxFcnv.ConversionUtilities.AcisDataToProxyRecords(acisData);
            vdEntities ent = ReadProxy.explodeProxies(acisproxydata, MainDoc, fig);
            if (ent == null) return;
            vdLayout lay = MainDoc.LayOuts.FindName(layername);
            if (lay != null)
            {
                foreach (vdFigure fg in ent) { lay.Entities.AddItem(fg); }
            }
            else
            {
                foreach (vdFigure fg in ent) { addto.AddItem(fg); }
            }
        }
        /// <summary>
        /// Reads a TOLERANCE into a vdInsert that refers to a new block named TOLBLK_ plus a
        /// freshly created handle, so each tolerance gets its own block. The text, insertion point,
        /// direction and extrusion are turned into proxy records. So are the dimension style's text
        /// color, text height, scale factor and line color. The records are exploded into figures
        /// and put into that block, and the insert is then placed in the named layout or in addto.
        /// </summary>
        void AddTolerance(vdEntities addto)
        {
            vdInsert fig = new vdInsert();
            fig.SetUnRegisterDocument(MainDoc);
            fig.setDocumentDefaults();
            fig.Block = MainDoc.Blocks.Add("TOLBLK_" + MainDoc.CreateNewHandle().ToString());

            string layername = "";
            string dimstylename = "";
            string tolerancestr = "";
            gPoint pt = new gPoint();
            Vector vec = new Vector(1.0, 0.0, 0.0);
            Vector myextr = new Vector(0.0, 0.0, 1.0);
            Record csrec = CurrentRecord;
            do
            {
                ReadCurrentRecord();
                if (!IsCommonProperty(fig, csrec, false))
                {
                    switch (csrec.CodeStr)
                    {
                        case 1: tolerancestr = csrec.ValueStr; break;
                        case 3: dimstylename = csrec.ValueStr; break;
                        case 10: pt.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 20: pt.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 30: pt.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 11: vec.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 21: vec.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 31: vec.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 210: myextr.x = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 220: myextr.y = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 230: myextr.z = this.ReadDouble(csrec.ValueStr, Activator.GetNumberFormat()); break;
                        case 330: layername = csrec.ValueStr; break;
                        case 1001:
                            do
                            {
                                this.HasXprops(fig, new double[3], csrec, new gPoint());
                            } while (csrec.CodeStr == 1001);
                            continue;
                        case 67:
                            if (csrec.ValueStr.Trim() == "1" && layername == "")
                                  layername = MainDoc.LayOuts[0].Name;
                            break;
                    }
                }
            } while (csrec.CodeStr != 0);
            // In the tolerance string ^J marks a line break, and it becomes a newline character
            // before conversion.
            tolerancestr = tolerancestr.Replace("^J", "\n");
            vdDimstyle dimstyle = MainDoc.DimStyles.FindName(dimstylename);
            // An unknown or empty style name falls back to the document's Standard dimension
            // style.
            if (dimstyle == null) dimstyle = MainDoc.DimStyles.Standard;
            var acisproxydata = vdxFcnv.ConversionUtilities.ToleranceDataToProxyRecords(tolerancestr,
                pt, myextr, vec, dimstyle.TextColor, dimstyle.TextHeight, dimstyle.ScaleFactor, dimstyle.DimLineColor);
            vdEntities ent = ReadProxy.explodeProxies(acisproxydata, MainDoc, fig);

            if (ent == null) return;
            // The exploded figures become the block's contents, and the insert brings them into
            // the drawing.
            foreach (vdFigure fg in ent) fig.Block.Entities.AddItem(fg);
            vdLayout lay = MainDoc.LayOuts.FindName(layername);
            if (lay != null) lay.Entities.AddItem(fig);
            else
            { 
                addto.AddItem(fig);
            }
        }
        /// <summary>
        /// Appends every XProperty of from to the XProperties collection of to; nothing already in
        /// to is removed here.
        /// </summary>
        void CopyXproperties(vdLayout from, vdLayout to)
        {
            foreach (vdXProperty xp in from.XProperties)
            {
                to.XProperties.AddItem(xp);
            }
        }
    }
}

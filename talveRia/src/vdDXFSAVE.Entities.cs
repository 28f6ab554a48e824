/*
 * Writes the document's figures as DXF entity groups, for R12 files and for later versions.
 * addentities and addblkentities12 walk a figure collection, skip deleted figures, advance the
 * progress meter and dispatch each figure by type, either inline or to a helper. An entity is
 * written as group 0, then the common properties for the file version, then geometry, extrusion
 * and, from R13 on, the tail groups. The version field chooses between these group sets. Figures
 * the target format lacks are written as polylines or as the parts they explode into.
 */
using System;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region entities

        /// <summary>
        /// The y and z codes are the x code plus 10 and plus 20. For example, code 10 writes groups
        /// 10, 20 and 30, and code 11 writes groups 11, 21 and 31.
        /// </summary>
        void AddPoint3(int code, gPoint p)
        {
            AddRecord(code, p.x);
            AddRecord(code + 10, p.y);
            AddRecord(code + 20, p.z);
        }

        void AddExtrusion(gPoint v)
        {
            // Nothing is written for a null vector or for (0,0,1), the DXF default extrusion, so
            // plain 2D figures carry no 210/220/230 groups.
            if (v == null || (v.x == 0.0 && v.y == 0.0 && v.z == 1.0))
                return;
            AddRecord(210, v.x);
            AddRecord(220, v.y);
            AddRecord(230, v.z);
        }

        /// <summary>
        /// Circles, arcs, text and inserts store their points in the coordinate system of their
        /// extrusion, so world points pass through this transform first. Lines, points and ellipse
        /// centres are written without it.
        /// </summary>
        gPoint ToECS(gPoint p, gPoint extrusion)
        {
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(extrusion);
            return m.Transform(p);
        }

        /// <summary>
        /// Extended data, hyperlink and the hatch of a filled figure, written after the figure's own groups.
        /// </summary>
        void AddEntityTail(vdFigure entity, string owner, bool add67)
        {
            // The tail groups come in a fixed order: extended data, then URL and tooltip, then the
            // extra hatch parameters. The hatch parameters are written only for figures that
            // implement IvdHatchFigure and have hatch properties set.
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);
            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            IvdHatchFigure hatchfig = entity as IvdHatchFigure;
            if (hatchfig != null && hatchfig.HatchProperties != null)
                AddVDEXTRAPARAM(entity, owner, add67);
        }

        /// <summary>
        /// Groups 10 and 11 of a text: baseline-left, aligned and fit text give the insertion point
        /// first, other justifications the alignment point first.
        /// </summary>
        void AddTextPoints(vdText text)
        {
            // Left-baseline, aligned and fit text take their anchor from the insertion point;
            // every other justification takes it from the alignment point.
            bool inspoint = (text.HorJustify == VdConstHorJust.HorLeft && text.VerJustify == VdConstVerJust.VerBaseline)
                || text.HorJustify == VdConstHorJust.HorAligned || text.HorJustify == VdConstHorJust.HorFit;
            AddPoint3(10, ToECS(inspoint ? text.InsertionPoint : text.AlignmentPoint, text.ExtrusionVector));
            AddRecord(40, text.Height);
            AddRecord(1, StringToDXF(text.TextString));
            if (text.Rotation != 0.0)
                AddRecord(50, Globals.RadiansToDegrees(text.Rotation));
            if (text.WidthFactor != 1.0)
                AddRecord(41, text.WidthFactor);
            if (text.Style != null)
                AddRecord(7, StringToDXF(text.Style.Name));
            if (text.Flag != VdConstTextstyleFlag.None)
                AddRecord(71, ((int)text.Flag).ToString());
            if (text.HorJustify != VdConstHorJust.HorLeft)
                AddRecord(72, ((int)text.HorJustify).ToString());
            // For left-baseline text the alignment point is not written. Every other justification
            // writes the second point under group 11, so both points reach the file.
            if (!(text.HorJustify == VdConstHorJust.HorLeft && text.VerJustify == VdConstVerJust.VerBaseline))
                AddPoint3(11, ToECS(inspoint ? text.AlignmentPoint : text.InsertionPoint, text.ExtrusionVector));
            AddExtrusion(text.ExtrusionVector);
        }

        void AddAttribute(vdAttribDef att, string owner, bool add67, bool isdef)
        {
            AddRecord(0, isdef ? "ATTDEF" : "ATTRIB");
            // R12 uses its own set of common groups, which carries no subclass markers.
            if (version == 12)
                addcommonproperties12(att, owner, add67);
            else
                addcommonproperties(att, owner, "AcDbText", add67, "");
            if (att.Thickness != 0.0)
                AddRecord(39, att.Thickness);
            // The text string is swapped for the value string around AddTextPoints, so group 1
            // carries the value. The original string is then put back, and for ATTDEF it is
            // written as group 3.
            string text = att.TextString;
            att.TextString = isdef ? att.ValueString : att.ValueString;
            AddTextPoints(att);
            att.TextString = text;
            if (version > 12)
                AddRecord(100, isdef ? "AcDbAttributeDefinition" : "AcDbAttribute");
            if (isdef)
                AddRecord(3, StringToDXF(text));
            AddRecord(2, StringToDXF(att.TagString));
            // Bit 1 marks the attribute invisible and bit 2 marks it constant. For example, an
            // invisible constant attribute writes "3".
            AddRecord(70, ((att.InVisibleMode ? 1 : 0) | (att.IsConstant ? 2 : 0)).ToString());
            if (att.VerJustify != VdConstVerJust.VerBaseline)
                AddRecord(74, ((int)att.VerJustify).ToString());
            AddEntityTail(att, owner, add67);
        }

        void AddInsertEntity(vdInsert ins, string owner, bool add67)
        {
            // An insert without a block writes nothing at all, not even its group 0.
            if (ins.Block == null)
                return;
            AddRecord(0, "INSERT");
            if (version == 12)
                addcommonproperties12(ins, owner, add67);
            else
                addcommonproperties(ins, owner, "AcDbBlockReference", add67, "");
            // Group 66 announces that attributes follow. It is written exactly when the attribute
            // loop below runs, which closes the run with SEQEND.
            if (ins.Attributes.Count > 0)
                AddRecord(66, "1");
            AddRecord(2, StringToDXF(ins.Block.Name));
            AddPoint3(10, ToECS(ins.InsertionPoint, ins.ExtrusionVector));
            if (ins.Xscale != 1.0) AddRecord(41, ins.Xscale);
            if (ins.Yscale != 1.0) AddRecord(42, ins.Yscale);
            if (ins.Zscale != 1.0) AddRecord(43, ins.Zscale);
            if (ins.Rotation != 0.0) AddRecord(50, Globals.RadiansToDegrees(ins.Rotation));
            if (ins.Columns > 1) AddRecord(70, ins.Columns.ToString());
            if (ins.Rows > 1) AddRecord(71, ins.Rows.ToString());
            if (ins.ColumnDist != 0.0) AddRecord(44, ins.ColumnDist);
            if (ins.RowDist != 0.0) AddRecord(45, ins.RowDist);
            AddExtrusion(ins.ExtrusionVector);
            if (ins.XProperties.Count != 0)
                Addxproperties(ins);
            if (ins.URL != "" || ins.ToolTip != "")
                AddURLTool(ins);
            if (ins.Attributes.Count == 0)
                return;
            // From R13 on, the attributes and the SEQEND are owned by the insert's handle; in R12
            // the attributes keep the outer owner.
            string insHandle = ins.Handle.ToStringValue();
            foreach (vdAttrib att in ins.Attributes)
                AddAttribute(att, version == 12 ? owner : insHandle, false, false);
            AddRecord(0, "SEQEND");
            // SEQEND is not a figure in the document, so it receives a fresh handle.
            AddRecord(5, NewHandle());
            if (version > 12)
            {
                AddRecord(330, insHandle);
                AddRecord(100, "AcDbEntity");
            }
            AddRecord(8, StringToDXF(ins.Layer.Name));
        }

        /// <summary>
        /// True when the polyline can be written as a LWPOLYLINE: no spline and all vertices in one
        /// plane of its extrusion.
        /// </summary>
        bool IsPlanarPolyline(vdPolyline pl)
        {
            // Splines and polylines without vertices are reported as not planar; the caller sends
            // splines elsewhere and skips empty polylines before this test.
            if (pl.SPlineFlag != VdConstSplineFlag.vdSPLineNone || pl.VertexList.Count == 0)
                return false;
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(pl.ExtrusionVector);
            // The first vertex's height in the extrusion's coordinates is the reference. Every
            // other vertex must match it within the equality tolerance.
            double z = m.Transform((gPoint)pl.VertexList[0]).z;
            foreach (Vertex v in pl.VertexList)
                if (!Globals.AreEqual(m.Transform((gPoint)v).z, z, equality))
                    return false;
            return true;
        }

        void AddLwPolyline(vdPolyline pl, string owner, bool add67)
        {
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(pl.ExtrusionVector);
            AddRecord(0, "LWPOLYLINE");
            addcommonproperties(pl, owner, "AcDbPolyline", add67, "");
            // The groups are: 90 the vertex count, 70 the closed bit, 43 the constant width taken
            // from PenWidth, 38 the elevation and 39 the thickness.
            AddRecord(90, pl.VertexList.Count.ToString());
            AddRecord(70, pl.Flag == VdConstPlineFlag.PlFlagCLOSE ? "1" : "0");
            AddRecord(43, pl.PenWidth);
            // A LWPOLYLINE has a single elevation, taken from the first vertex. The vertices below
            // are written as 2D x and y in the extrusion's coordinates, each with a bulge only
            // when it is not zero.
            double elevation = m.Transform((gPoint)pl.VertexList[0]).z;
            if (elevation != 0.0)
                AddRecord(38, elevation);
            if (pl.Thickness != 0.0)
                AddRecord(39, pl.Thickness);
            foreach (Vertex v in pl.VertexList)
            {
                gPoint p = m.Transform((gPoint)v);
                AddRecord(10, p.x);
                AddRecord(20, p.y);
                if (v.Bulge != 0.0)
                    AddRecord(42, v.Bulge);
            }
            AddExtrusion(pl.ExtrusionVector);
            AddEntityTail(pl, owner, add67);
        }

        void AddSplineEntity(vdPolyline pl, string owner, bool add67)
        {
            AddRecord(0, "SPLINE");
            addcommonproperties(pl, owner, "AcDbSpline", add67, "");
            AddExtrusion(pl.ExtrusionVector);
            // In the DXF spline flags, 8 marks the spline planar and 1 marks it closed. The
            // rational bit 4 is added below when weights are written.
            int flag = 8 | (pl.Flag == VdConstPlineFlag.PlFlagCLOSE ? 1 : 0);
            // A fit spline is written as degree 3, with zero knots and zero control points, and
            // with its vertices as fit points under group 11.
            if (pl.SPlineFlag == VdConstSplineFlag.vdSPLineFit)
            {
                AddRecord(70, flag.ToString());
                AddRecord(71, "3");
                AddRecord(72, "0");
                AddRecord(73, "0");
                AddRecord(74, pl.VertexList.Count.ToString());
                foreach (Vertex v in pl.VertexList)
                    AddPoint3(11, v);
            }
            else
            {
                // Stored knots are used when present; otherwise they are calculated from the
                // polyline.
                DoubleArray knots = pl.Knots != null && pl.Knots.Count > 0 ? pl.Knots : pl.CalculateKnots();
                // Weights count only when there is one weight per vertex. Any other count writes
                // none and leaves the rational bit clear.
                bool weighted = pl.Weights != null && pl.Weights.Count == pl.VertexList.Count;
                AddRecord(70, (flag | (weighted ? 4 : 0)).ToString());
                // A quadric spline is written with degree 2, and every other non-fit spline with
                // degree 3.
                AddRecord(71, pl.SPlineFlag == VdConstSplineFlag.vdSPLineQuadric ? "2" : "3");
                AddRecord(72, knots.Count.ToString());
                AddRecord(73, pl.VertexList.Count.ToString());
                AddRecord(74, "0");
                foreach (double k in knots)
                    AddRecord(40, k);
                if (weighted)
                    foreach (double w in pl.Weights)
                        AddRecord(41, w);
                foreach (Vertex v in pl.VertexList)
                    AddPoint3(10, v);
            }
            AddEntityTail(pl, owner, add67);
        }

        /// <summary>
        /// Writes the figures as entities (R14 and later). With issection the ENTITIES section is
        /// opened and closed around them, and the figures of the layouts follow in paper space.
        /// </summary>
        void addentities(vdEntities entities, string owner, bool add67, bool issection)
        {
            if (issection)
            {
                AddRecord(0, "SECTION");
                AddRecord(2, "ENTITIES");
            }
            // Viewports are numbered from 1 in the order they are written, and each number goes to
            // AddEntityViewport.
            int viewportcount = 1;
            foreach (vdFigure entity in entities)
            {
                // Deleted figures are skipped without advancing the progress meter.
                if (entity.Deleted)
                    continue;
                MainDoc.MeterProgress.Progress();
                switch (GetFigureType(entity))
                {
                    case figuretype.line:
                        {
                            vdLine l = entity as vdLine;
                            AddRecord(0, "LINE");
                            addcommonproperties(l, owner, "AcDbLine", add67, "");
                            if (l.Thickness != 0.0) AddRecord(39, l.Thickness);
                            AddPoint3(10, l.StartPoint);
                            AddPoint3(11, l.EndPoint);
                            AddExtrusion(l.ExtrusionVector);
                            AddEntityTail(l, owner, add67);
                        }
                        break;
                    case figuretype.circle:
                        {
                            vdCircle c = entity as vdCircle;
                            AddRecord(0, "CIRCLE");
                            addcommonproperties(c, owner, "AcDbCircle", add67, "");
                            if (c.Thickness != 0.0) AddRecord(39, c.Thickness);
                            AddPoint3(10, ToECS(c.Center, c.ExtrusionVector));
                            AddRecord(40, c.Radius);
                            AddExtrusion(c.ExtrusionVector);
                            AddEntityTail(c, owner, add67);
                        }
                        break;
                    case figuretype.arc:
                        {
                            vdArc a = entity as vdArc;
                            AddRecord(0, "ARC");
                            // ARC writes the AcDbCircle groups first, then the AcDbArc marker and
                            // its angles, converted from radians to degrees.
                            addcommonproperties(a, owner, "AcDbCircle", add67, "");
                            if (a.Thickness != 0.0) AddRecord(39, a.Thickness);
                            AddPoint3(10, ToECS(a.Center, a.ExtrusionVector));
                            AddRecord(40, a.Radius);
                            AddExtrusion(a.ExtrusionVector);
                            AddRecord(100, "AcDbArc");
                            AddRecord(50, Globals.RadiansToDegrees(a.StartAngle));
                            AddRecord(51, Globals.RadiansToDegrees(a.EndAngle));
                            AddEntityTail(a, owner, add67);
                        }
                        break;
                    case figuretype.ellipse:
                        {
                            vdEllipse e = entity as vdEllipse;
                            AddRecord(0, "ELLIPSE");
                            addcommonproperties(e, owner, "AcDbEllipse", add67, "");
                            AddPoint3(10, e.Center);
                            Matrix m = new Matrix();
                            m.ApplyECS2WCS(e.ExtrusionVector);
                            // The major axis endpoint is written relative to the centre. For
                            // example, MajorAngle 0 with MajorLength 5 gives (5,0,0) before it is
                            // turned into world coordinates.
                            gPoint major = new gPoint(0, 0, 0).Polar(e.MajorAngle, e.MajorLength);
                            m.TransformVector(major);
                            AddPoint3(11, major);
                            // The ELLIPSE groups always include the extrusion, even when it is the
                            // default.
                            AddRecord(210, e.ExtrusionVector.x);
                            AddRecord(220, e.ExtrusionVector.y);
                            AddRecord(230, e.ExtrusionVector.z);
                            // Group 40 is the minor-to-major ratio. For example, a minor length of
                            // 2 and a major length of 5 give 0.4. A zero major length writes 1.0
                            // instead of dividing by zero.
                            AddRecord(40, e.MajorLength == 0.0 ? 1.0 : e.MinorLength / e.MajorLength);
                            // The ellipse's start and end angles are written as stored, without
                            // the degree conversion used for arcs.
                            AddRecord(41, e.StartAngle);
                            AddRecord(42, e.EndAngle);
                            AddEntityTail(e, owner, add67);
                        }
                        break;
                    case figuretype.polyline:
                        {
                            vdPolyline pl = entity as vdPolyline;
                            if (pl.VertexList.Count == 0)
                                break;
                            // The choice follows this order: any spline becomes SPLINE, a planar
                            // polyline becomes LWPOLYLINE, and the rest go to the R12-style
                            // writer.
                            if (pl.SPlineFlag != VdConstSplineFlag.vdSPLineNone)
                                AddSplineEntity(pl, owner, add67);
                            else if (IsPlanarPolyline(pl))
                                AddLwPolyline(pl, owner, add67);
                            else
                                AddPolyline12(pl, owner, add67);
                        }
                        break;
                    case figuretype.text:
                        {
                            vdText t = entity as vdText;
                            AddRecord(0, "TEXT");
                            addcommonproperties(t, owner, "AcDbText", add67, "");
                            if (t.Thickness != 0.0) AddRecord(39, t.Thickness);
                            AddTextPoints(t);
                            AddRecord(100, "AcDbText");
                            if (t.VerJustify != VdConstVerJust.VerBaseline)
                                AddRecord(73, ((int)t.VerJustify).ToString());
                            AddEntityTail(t, owner, add67);
                        }
                        break;
                    case figuretype.attdef:
                        AddAttribute(entity as vdAttribDef, owner, add67, true);
                        break;
                    case figuretype.attrib:
                        AddAttribute(entity as vdAttrib, owner, add67, false);
                        break;
                    case figuretype.Mtext:
                        {
                            vdMText mt = entity as vdMText;
                            AddRecord(0, "MTEXT");
                            addcommonproperties(mt, owner, "AcDbMText", add67, "");
                            AddPoint3(10, mt.InsertionPoint);
                            AddRecord(40, mt.Height);
                            AddRecord(41, mt.BoxWidth);
                            // Vertical justification is clamped to 1–3 and horizontal
                            // justification capped at 2, giving the MTEXT attachment point. For
                            // example, vertical 3 with horizontal 0 gives (3-3)*3+0+1 = 1, and
                            // vertical 1 with horizontal 2 gives (3-1)*3+2+1 = 9.
                            int attach = (3 - Math.Max(1, Math.Min(3, (int)mt.VerJustify))) * 3 + Math.Min(2, (int)mt.HorJustify) + 1;
                            AddRecord(71, attach.ToString());
                            AddRecord(72, "1");
                            AddRecord(1, StringToDXF(mt.TextString));
                            if (mt.Style != null)
                                AddRecord(7, StringToDXF(mt.Style.Name));
                            AddExtrusion(mt.ExtrusionVector);
                            AddRecord(50, Globals.RadiansToDegrees(mt.Rotation));
                            AddRecord(73, ((int)mt.LineSpaceStyle + 1).ToString());
                            AddRecord(44, mt.LineSpacingFactor);
                            AddEntityTail(mt, owner, add67);
                        }
                        break;
                    case figuretype.insert:
                        AddInsertEntity(entity as vdInsert, owner, add67);
                        break;
                    case figuretype.dimension:
                        // A dimension is written as its exploded parts. The recursive call passes
                        // false so that no second ENTITIES section is opened.
                        addentities((entity as vdDimension).Explode(), owner, add67, false);
                        break;
                    case figuretype.Leader:
                        {
                            vdLeader ld = entity as vdLeader;
                            // A leader is written as a LWPOLYLINE built from its vertices. It
                            // keeps the leader's handle and properties, and no planarity test is
                            // made.
                            vdPolyline pl = new vdPolyline();
                            pl.SetUnRegisterDocument(MainDoc);
                            pl.MatchProperties(ld, MainDoc);
                            pl.Handle = ld.Handle;
                            pl.VertexList = new Vertexes(ld.VertexList);
                            if (pl.VertexList.Count > 0)
                                AddLwPolyline(pl, owner, add67);
                        }
                        break;
                    case figuretype.Infinity:
                        {
                            vdInfinityLine xl = entity as vdInfinityLine;
                            // Any infinity type other than Ray is written as XLINE.
                            bool ray = xl.InfinityType == vdInfinityLine.InfinityTypes.Ray;
                            AddRecord(0, ray ? "RAY" : "XLINE");
                            addcommonproperties(xl, owner, ray ? "AcDbRay" : "AcDbXline", add67, "");
                            AddPoint3(10, xl.BasePoint);
                            AddPoint3(11, xl.Direction);
                            AddEntityTail(xl, owner, add67);
                        }
                        break;
                    case figuretype.polyhatch:
                        AddPolyhatch(entity, owner, add67);
                        break;
                    case figuretype.image:
                        AddImage(entity, owner, add67);
                        break;
                    case figuretype.rect:
                        AddRect(entity, owner, add67);
                        break;
                    case figuretype.point:
                        AddPoint(entity, owner, add67);
                        break;
                    case figuretype.vd3dface:
                        Add3DFace(entity, owner, add67);
                        break;
                    case figuretype.polyface:
                        AddPolyface(entity, owner, add67);
                        break;
                    case figuretype.viewport:
                        AddEntityViewport(entity, owner, viewportcount, add67);
                        viewportcount++;
                        break;
                }
            }
            if (issection)
                AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// The ENTITIES section of an R12 file: the model's figures, then the first layout's in
        /// paper space (group 67).
        /// </summary>
        void addentities12(vdEntities entities, string owner, bool add67)
        {
            AddRecord(0, "SECTION");
            AddRecord(2, "ENTITIES");
            addblkentities12(entities, owner, add67);
            // Only the first layout that is not deleted is written; the break ends the loop after
            // it.
            foreach (vdLayout layout in MainDoc.LayOuts)
            {
                if (layout.Deleted) continue;
                // Paper-space figures are owned by *Paper_Space and carry group 67.
                addblkentities12(layout.Entities, "*Paper_Space", true);
                break;
            }
            AddRecord(0, "ENDSEC");
        }

        /// <summary>
        /// Writes the figures as R12 entities. Figures that R12 lacks are written as what they
        /// look like: ellipses as polylines, multiline text and dimensions as their parts.
        /// </summary>
        void addblkentities12(vdEntities entities, string owner, bool add67)
        {
            foreach (vdFigure entity in entities)
            {
                if (entity.Deleted)
                    continue;
                MainDoc.MeterProgress.Progress();
                switch (GetFigureType(entity))
                {
                    case figuretype.line:
                        {
                            vdLine l = entity as vdLine;
                            AddRecord(0, "LINE");
                            addcommonproperties12(l, owner, add67);
                            if (l.Thickness != 0.0) AddRecord(39, l.Thickness);
                            AddPoint3(10, l.StartPoint);
                            AddPoint3(11, l.EndPoint);
                            AddExtrusion(l.ExtrusionVector);
                        }
                        break;
                    case figuretype.circle:
                        {
                            vdCircle c = entity as vdCircle;
                            AddRecord(0, "CIRCLE");
                            addcommonproperties12(c, owner, add67);
                            if (c.Thickness != 0.0) AddRecord(39, c.Thickness);
                            AddPoint3(10, ToECS(c.Center, c.ExtrusionVector));
                            AddRecord(40, c.Radius);
                            AddExtrusion(c.ExtrusionVector);
                        }
                        break;
                    case figuretype.arc:
                        {
                            vdArc a = entity as vdArc;
                            AddRecord(0, "ARC");
                            addcommonproperties12(a, owner, add67);
                            if (a.Thickness != 0.0) AddRecord(39, a.Thickness);
                            AddPoint3(10, ToECS(a.Center, a.ExtrusionVector));
                            AddRecord(40, a.Radius);
                            AddRecord(50, Globals.RadiansToDegrees(a.StartAngle));
                            AddRecord(51, Globals.RadiansToDegrees(a.EndAngle));
                            AddExtrusion(a.ExtrusionVector);
                        }
                        break;
                    case figuretype.polyline:
                        // In R12 every polyline, including splines and planar ones, goes to the
                        // R12-style writer.
                        AddPolyline12(entity, owner, add67);
                        break;
                    case figuretype.ellipse:
                    case figuretype.rect:
                        {
                            // Ellipses and rects have no R12 form, so a polyline is built with
                            // their properties and handle, and its vertices are their sample
                            // points.
                            vdPolyline pl = new vdPolyline();
                            pl.SetUnRegisterDocument(MainDoc);
                            pl.MatchProperties(entity, MainDoc);
                            pl.Handle = entity.Handle;
                            pl.VertexList = new Vertexes();
                            pl.VertexList.AddRange(entity.GetSamplePoints(32, 0.0));
                            AddPolyline12(pl, owner, add67);
                        }
                        break;
                    case figuretype.text:
                        {
                            vdText t = entity as vdText;
                            AddRecord(0, "TEXT");
                            addcommonproperties12(t, owner, add67);
                            if (t.Thickness != 0.0) AddRecord(39, t.Thickness);
                            AddTextPoints(t);
                            // R12 text has no AcDbText marker, so group 73 follows the text groups
                            // directly.
                            if (t.VerJustify != VdConstVerJust.VerBaseline)
                                AddRecord(73, ((int)t.VerJustify).ToString());
                        }
                        break;
                    case figuretype.attdef:
                        AddAttribute(entity as vdAttribDef, owner, add67, true);
                        break;
                    case figuretype.attrib:
                        AddAttribute(entity as vdAttrib, owner, add67, false);
                        break;
                    case figuretype.Mtext:
                        AddMtext12(entity, owner, add67);
                        break;
                    case figuretype.dimension:
                        AddDimension12(entity, owner, add67);
                        break;
                    case figuretype.insert:
                        AddInsertEntity(entity as vdInsert, owner, add67);
                        break;
                    case figuretype.polyface:
                        AddPolyface12(entity, owner, add67);
                        break;
                    case figuretype.point:
                        {
                            vdPoint p = entity as vdPoint;
                            AddRecord(0, "POINT");
                            addcommonproperties12(p, owner, add67);
                            AddPoint3(10, p.InsertionPoint);
                            AddExtrusion(p.ExtrusionVector);
                        }
                        break;
                    case figuretype.vd3dface:
                        {
                            vd3DFace f = entity as vd3DFace;
                            AddRecord(0, "3DFACE");
                            addcommonproperties12(f, owner, add67);
                            for (int i = 0; i < 4; i++)
                                AddPoint3(10 + i, f.VertexList[Math.Min(i, f.VertexList.Count - 1)]);
                            AddRecord(70, f.visibility.ToString());
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The hatch's elevation: the height of its first boundary point in its own coordinates.
        /// </summary>
        double getPolyHatchElevation(vdPolyhatch hatch)
        {
            // The elevation is the height, in the extrusion's coordinates, of the first sample
            // point found in the boundary paths. It is 0 when no curve yields a point.
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(hatch.ExtrusionVector);
            foreach (vdCurves paths in hatch.PolyCurves)
                foreach (vdCurve curve in paths)
                {
                    gPoints pts = curve.GetSamplePoints(4, 0.0);
                    if (pts.Count > 0)
                        return m.Transform(pts[0]).z;
                }
            return 0.0;
        }

        bool HasPolyline(vdCurves paths)
        {
            // Reports whether any curve in the path is a polyline.
            foreach (vdCurve curve in paths)
                if (curve is vdPolyline)
                    return true;
            return false;
        }

        /// <summary>
        /// Writes the fill of a figure with hatch properties as a HATCH bounded by the figure's
        /// outline; its handle is the one the figure's reactor group announced.
        /// </summary>
        void addVDEXTRAhatch(vdFigure fig, string owner, bool add67)
        {
            // Callers must pass a figure that implements IvdHatchFigure with hatch properties set,
            // because its properties are read below without a null check.
            IvdHatchFigure hatchfig = fig as IvdHatchFigure;
            vdPolyline outline = new vdPolyline();
            outline.SetUnRegisterDocument(MainDoc);
            outline.MatchProperties(fig, MainDoc);
            outline.Flag = VdConstPlineFlag.PlFlagCLOSE;
            vdPolyline pl = fig as vdPolyline;
            // A polyline without a spline gives its own vertices as the boundary; any other figure
            // gives sample points taken from GetSamplePoints.
            if (pl != null && pl.SPlineFlag == VdConstSplineFlag.vdSPLineNone)
                outline.VertexList = pl.VertexList;
            else
                outline.VertexList.AddRange(fig.GetSamplePoints(32, 0.0));
            // A boundary with fewer than two points writes no hatch.
            if (outline.VertexList.Count < 2)
                return;
            vdPolyhatch hatch = new vdPolyhatch();
            hatch.SetUnRegisterDocument(MainDoc);
            hatch.MatchProperties(fig, MainDoc);
            hatch.HatchProperties = hatchfig.HatchProperties;
            // The extrusion is copied only from polylines; other figures leave the hatch with its
            // default extrusion.
            if (pl != null)
                hatch.ExtrusionVector = pl.ExtrusionVector;
            vdCurves paths = new vdCurves();
            paths.AddItem(outline);
            hatch.PolyCurves.AddItem(paths);
            // The hatch gets a new handle registered in the document before AddPolyhatch writes
            // it.
            MainDoc.RegisterObjectHandle(hatch, new vdHandle(MainDoc.CreateNewHandle()));
            AddPolyhatch(hatch, owner, add67);
        }

        #endregion
    }
}

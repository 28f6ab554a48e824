/*
 * Turns DXF POLYLINE entities (with their VERTEX and SEQEND records), SPLINE entities and 3DFACE
 * entities into VectorDraw figures and places them in the document. Each reader builds its figure
 * unregistered, then calls ReadCurrentRecord until group code 0. IsCommonProperty takes the shared
 * groups first, and the reader's switch handles the rest. When the loop ends, the current record
 * already holds the next entity's name. Groups 330 and 67 yield a layout name, and AddToOwner uses
 * it to put the finished figure either in that layout's entities or in the collection passed in.
 */
using System;
using System.Globalization;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using Activator = VectorDraw.Serialize.Activator;

namespace talveRia
{
    public partial class vdDXFopen
    {
        /// <summary>
        /// Adds the figure to the layout named by the owner or paper space groups, else to addto.
        /// </summary>
        void AddToOwner(vdEntities addto, vdFigure fig, string LayoutName)
        {
            // The string collected from group 330, or the first layout's name from group 67, is
            // looked up as a layout name. When no layout has that name, the empty string included,
            // the figure goes to addto.
            vdLayout RealOwner = MainDoc.LayOuts.FindName(LayoutName);
            if (RealOwner != null)
                RealOwner.Entities.AddItem(fig);
            else
                addto.AddItem(fig);
        }

        /// <summary>
        /// Reads a POLYLINE with its VERTEX records and SEQEND. A polyface mesh (flag 64) becomes a
        /// vdPolyface, a 3D polyline or a 2D one (points in the extrusion's coordinates) a vdPolyline.
        /// Spline frame points (vertex flag 16) are kept, spline fit points (flag 8) are skipped.
        /// </summary>
        void Add2D3DPolyline(vdEntities addto)
        {
            // pl collects the common properties and the handle during the header loop even when
            // the entity turns out to be a polyface; the polyface later takes them from pl.
            vdPolyline pl = new vdPolyline();
            pl.SetUnRegisterDocument(MainDoc);
            pl.setDocumentDefaults();
            this.InitFigureValues(pl);
            int flag = 0;
            int curvetype = 0;
            double elevation = 0.0;
            double width = 0.0;
            Vector extrusion = new Vector(0, 0, 1);
            string LayoutName = "";
            // rec is tested again after every ReadCurrentRecord call without being reassigned, so
            // the loops depend on ReadCurrentRecord updating the record this reference points at.
            Record rec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                // Groups that IsCommonProperty consumes skip the switch. Inside a do-while,
                // continue still goes through the group-0 test below.
                if (IsCommonProperty(pl, rec, false))
                    continue;
                switch (rec.CodeStr)
                {
                    // Group 30 of the POLYLINE header is its elevation, which later becomes the z
                    // of every 2D vertex.
                    case 30: elevation = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 39: pl.Thickness = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 40: width = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 70: flag = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    case 75: curvetype = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    case 210: extrusion.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 220: extrusion.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 230: extrusion.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 330: LayoutName = rec.ValueStr; break;
                    case 67:
                        // Paper-space flag 1 sends the figure to the first layout only when no
                        // group 330 value came before it. A 330 read later still replaces it.
                        if (rec.ValueStr.Trim() == "1" && LayoutName == "")
                            LayoutName = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        // HasXprops is called again as long as the current group stays 1001, so
                        // consecutive extended-data blocks are all taken in one pass.
                        do
                        {
                            this.HasXprops(pl, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);

            // Under the DXF standard, header bit 8 marks a 3D polyline, 16 a 3D polygon mesh and
            // 64 a polyface mesh. is3d keeps each vertex z as read and skips the ECS transform.
            bool is3d = (flag & (8 | 16)) != 0;
            bool isface = (flag & 64) != 0;
            Vertexes verts = new Vertexes();
            Int32Array faces = new Int32Array();
            // Each VERTEX is a full entity of its own. The loop runs while the name left by the
            // previous loop is VERTEX, so it stops on SEQEND or on any other entity name.
            while (rec.ValueStr == "VERTEX")
            {
                Vertex v = new Vertex();
                int vflag = 0;
                int[] idx = new int[4];
                // 256 is used as the face color when a face record has no group 62.
                int facecolor = 256;
                do
                {
                    this.ReadCurrentRecord();
                    switch (rec.CodeStr)
                    {
                        case 10: v.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                        case 20: v.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                        case 30: v.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                        case 42: v.Bulge = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                        case 62: facecolor = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                        case 70: vflag = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                        case 71: idx[0] = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                        case 72: idx[1] = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                        case 73: idx[2] = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                        case 74: idx[3] = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    }
                } while (rec.CodeStr != 0);
                // In a polyface, a vertex with flag 128 set and 64 clear is a face record, not a
                // point. It appends five ints to faces: the four indices from groups 71 to 74,
                // then the color. For example, indices 1, 2, 3 with no 74 and no 62 append 1, 2,
                // 3, 0, 256.
                if (isface && (vflag & 128) == 128 && (vflag & 64) == 0)
                {
                    faces.AddRange(idx);
                    faces.Add(facecolor);
                }
                else if ((vflag & 8) == 0)
                {
                    // Vertices with flag 8 (spline fit points) fail the test above and are
                    // dropped. Any other vertex is kept, and a 2D one takes the header elevation
                    // as its z.
                    if (!is3d && !isface)
                        v.z = elevation;
                    verts.Add(v);
                }
            }
            // SEQEND and its groups are read through to the next group 0, leaving the current
            // record on the following entity's name. Without a SEQEND nothing more is consumed.
            if (rec.ValueStr == "SEQEND")
            {
                do
                {
                    this.ReadCurrentRecord();
                } while (rec.CodeStr != 0);
            }

            vdFigure result = pl;
            if (isface)
            {
                vdPolyface pf = new vdPolyface();
                pf.SetUnRegisterDocument(MainDoc);
                pf.setDocumentDefaults();
                // The polyface is registered under the handle pl got while reading, and
                // MatchProperties gives it the properties read into pl.
                MainDoc.RegisterObjectHandle(pf, pl.Handle);
                pf.MatchProperties(pl, MainDoc);
                foreach (Vertex v in verts)
                    pf.VertexList.Add(new gPoint(v));
                // The face list is taken as built: five ints per face, laid out as described
                // above.
                pf.FaceList = faces;
                result = pf;
            }
            else
            {
                if (!is3d)
                {
                    // A 2D polyline's points are in the extrusion's coordinate system.
                    // ApplyECS2WCS builds the mapping from that system to world coordinates for
                    // the points, and the extrusion vector is also kept on the figure.
                    Matrix m = new Matrix();
                    m.ApplyECS2WCS(extrusion);
                    m.Transform(verts);
                    pl.ExtrusionVector = extrusion;
                }
                // Header bit 1 closes the polyline. Bit 4 marks a spline-fit polyline: curve type
                // 5 from group 75 makes it quadric, and any other value, an absent group included,
                // makes it cubic.
                if ((flag & 1) == 1)
                    pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
                if ((flag & 4) == 4)
                    pl.SPlineFlag = curvetype == 5 ? VdConstSplineFlag.vdSPLineQuadric : VdConstSplineFlag.vdSPLineCubic;
                // A width of 0, the default, leaves PenWidth as the document defaults set it.
                if (width != 0.0)
                    pl.PenWidth = width;
                pl.VertexList = verts;
                // A 2D or 3D polyline with no kept vertices returns without being added. A
                // polyface is added even when it has no vertices.
                if (verts.Count == 0)
                    return;
            }
            AddToOwner(addto, result, LayoutName);
        }

        /// <summary>
        /// Reads a SPLINE: control points with knots and weights, or fit points when the file
        /// holds only those.
        /// </summary>
        void AddSPline(vdEntities addto)
        {
            // A SPLINE becomes a vdPolyline with SPlineFlag set; no separate spline type is built.
            vdPolyline pl = new vdPolyline();
            pl.SetUnRegisterDocument(MainDoc);
            pl.setDocumentDefaults();
            this.InitFigureValues(pl);
            int flag = 0;
            // The degree defaults to 3 when group 71 is absent. Only 2 later selects a quadric
            // spline; every other value selects cubic.
            int degree = 3;
            Vertexes control = new Vertexes();
            Vertexes fit = new Vertexes();
            DoubleArray knots = new DoubleArray();
            DoubleArray weights = new DoubleArray();
            Vertex cp = null;
            Vertex fp = null;
            Vector extrusion = new Vector(0, 0, 1);
            string LayoutName = "";
            Record rec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(pl, rec, false))
                    continue;
                switch (rec.CodeStr)
                {
                    case 70: flag = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    case 71: degree = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    // Every group 40 is a knot and every group 41 a weight. They are appended in
                    // file order and handed over unchanged.
                    case 40: knots.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat())); break;
                    case 41: weights.Add(ReadDouble(rec.ValueStr, Activator.GetNumberFormat())); break;
                    // A group 10 opens a new control point, and the 20 and 30 that follow fill the
                    // most recent one. The null check ignores a 20 or 30 that comes before any 10.
                    // For example, 10, 20, 30, 10, 20 gives two points, the second with z 0.
                    case 10:
                        cp = new Vertex();
                        control.Add(cp);
                        cp.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 20: if (cp != null) cp.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 30: if (cp != null) cp.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    // Fit points follow the same pattern, with groups 11, 21 and 31.
                    case 11:
                        fp = new Vertex();
                        fit.Add(fp);
                        fp.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                        break;
                    case 21: if (fp != null) fp.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 31: if (fp != null) fp.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 210: extrusion.x = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 220: extrusion.y = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 230: extrusion.z = ReadDouble(rec.ValueStr, Activator.GetNumberFormat()); break;
                    case 330: LayoutName = rec.ValueStr; break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1" && LayoutName == "")
                            LayoutName = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(pl, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);

            // Control points win when both kinds are present. Fit points are used only when there
            // are no control points, and a spline with neither is not added.
            if (control.Count > 0)
            {
                pl.VertexList = control;
                pl.SPlineFlag = degree == 2 ? VdConstSplineFlag.vdSPLineQuadric : VdConstSplineFlag.vdSPLineCubic;
                pl.Knots = knots;
                pl.Weights = weights;
            }
            else if (fit.Count > 0)
            {
                pl.VertexList = fit;
                pl.SPlineFlag = VdConstSplineFlag.vdSPLineFit;
            }
            else
                return;
            if ((flag & 1) == 1)
                pl.Flag = VdConstPlineFlag.PlFlagCLOSE;
            // The extrusion is only stored on the figure. Unlike a 2D polyline's points, these
            // points are not transformed by it.
            pl.ExtrusionVector = extrusion;
            AddToOwner(addto, pl, LayoutName);
        }

        /// <summary>
        /// Reads a 3DFACE: four corners (the fourth equal to the third for a triangle) and the
        /// invisible-edge flags of group 70.
        /// </summary>
        void Add3dface(vdEntities addto)
        {
            vd3DFace face = new vd3DFace();
            face.SetUnRegisterDocument(MainDoc);
            face.setDocumentDefaults();
            this.InitFigureValues(face);
            // There are four corners starting at zero, so any corner the file leaves out stays at
            // the origin.
            gPoint[] pts = new gPoint[] { new gPoint(), new gPoint(), new gPoint(), new gPoint() };
            string LayoutName = "";
            Record rec = this.CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(face, rec, false))
                    continue;
                int code = rec.CodeStr;
                // Corner groups are 10–13, 20–23 and 30–33: the last digit picks the corner and
                // the tens digit picks the axis. For example, group 22 sets pts[2].y, while group
                // 14 fails the code % 10 <= 3 test and falls to the switch.
                if (code >= 10 && code <= 33 && code % 10 <= 3)
                {
                    gPoint p = pts[code % 10];
                    double val = ReadDouble(rec.ValueStr, Activator.GetNumberFormat());
                    if (code < 20) p.x = val;
                    else if (code < 30) p.y = val;
                    else p.z = val;
                    continue;
                }
                switch (code)
                {
                    // Group 70 is stored as read; by the DXF standard each of its bits marks one
                    // invisible edge.
                    case 70: face.visibility = int.Parse(rec.ValueStr, NumberStyles.Any); break;
                    case 330: LayoutName = rec.ValueStr; break;
                    case 67:
                        if (rec.ValueStr.Trim() == "1" && LayoutName == "")
                            LayoutName = MainDoc.LayOuts[0].Name;
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(face, new double[3], rec, new gPoint());
                        } while (rec.CodeStr == 1001);
                        break;
                }
            } while (rec.CodeStr != 0);
            face.VertexList = new gPoints(pts);
            AddToOwner(addto, face, LayoutName);
        }
    }
}

/*
 * Writes DXF group-code and value records for hatches, embedded and linked raster images,
 * rectangles, points, 3D faces and polyface meshes, as one part of the vdDXFSAVE class. Each Add
 * method casts the figure, writes the entity name as group 0, lets addcommonproperties or
 * addhatchcommonproperties write the owner, handle and layer data, then writes its own geometry,
 * and ends with the optional extended data from Addxproperties, AddURLTool and AddVDEXTRAPARAM.
 * Every value goes out through AddRecord in call order, so the order of the calls is the order of
 * the records in the file. Hatch boundaries are converted from world to object coordinates with a
 * matrix built from the extrusion vector. While the edges are walked, a running end point decides
 * which way each arc runs. Images and polyface meshes take fresh handles from MainDoc for the
 * sub-records they write.
 */
using System;
using System.Collections.Generic;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;
using VectorDraw.Professional.ExceptionHandling;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Render;

namespace talveRia
{
    public partial class vdDXFSAVE
    {
        #region PRIVATE_FUNCTIONS //////////////////////////////////////////////////////////
        /// <summary>
        /// Writes one HATCH entity, and writes nothing when the hatch has no boundary curves; the
        /// entity must be a vdPolyhatch. Boundary paths and edges are written in the order they are
        /// stored, and the pattern, gradient and extra data follow after all paths.
        /// </summary>
        void AddPolyhatch(vdFigure entity, string owner, bool add67)
        {
            vdPolyhatch e = entity as vdPolyhatch;
            if (e.PolyCurves.Count == 0) return;
            // The elevation point is written as 10/20/30 with zero x and y, so only its z carries
            // the value from getPolyHatchElevation.
            double Elevation = getPolyHatchElevation(e);

            AddRecord(0, "HATCH");
            addhatchcommonproperties(e, owner, "AcDbHatch", e.Handle.ToStringValue(), add67);

            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, Elevation);
            // The extrusion is always written here, while points and rectangles write it only when
            // it differs from (0,0,1).
            Vector _extrusionvector = e.ExtrusionVector;
            AddRecord(210, _extrusionvector.x);
            AddRecord(220, _extrusionvector.y);
            AddRecord(230, _extrusionvector.z);

            // Solid, Both and SignFlowReversed fill modes all become "SOLID". Any other
            // non-pattern mode becomes "_USER", and only the pattern mode uses the pattern's own
            // name.
            string patternname = "";
            if (e.HatchProperties.FillMode == VdConstFill.VdFillModeSolid || e.HatchProperties.FillMode == VdConstFill.VdFillModeBoth
                || e.HatchProperties.FillMode == VdConstFill.VdFillModeSignFlowReversed)
                patternname = "SOLID";
            else if (e.HatchProperties.FillMode != VdConstFill.VdFillModePattern)
                patternname = "_USER";
            else
                patternname = e.HatchProperties.HatchPattern.Name;

            AddRecord(2, patternname);
            // Group 70 is the solid-fill flag, so it is 1 only for the "SOLID" name chosen above.
            if (patternname == "SOLID")
                AddRecord(70, "1");
            else
                AddRecord(70, "0");

            AddRecord(71, "0");
            bool hasPolyLine;
            // m maps world points into the hatch plane, so the boundary coordinates below can be
            // written as 2D x/y pairs.
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(_extrusionvector);

            // Group 91 is the number of boundary paths, one for each curve list in PolyCurves.
            AddRecord(91, e.PolyCurves.Count.ToString());

            foreach (vdCurves paths in e.PolyCurves)
            {
                // A path that HasPolyline accepts is written with type 2 and its vertex count
                // comes later from the polyline branch. Any other path is written with type 1 and
                // an edge count in group 93.
                hasPolyLine = HasPolyline(paths);
                if (hasPolyLine)
                {
                    AddRecord(92, "2");
                }
                else
                {
                    AddRecord(92, "1");
                    AddRecord(93, paths.Count.ToString());
                }
                // last holds the world end point of the previous edge. It is null at the start of
                // each path and after a circle or rectangle, and then arcs and ellipses keep their
                // stored direction.
                gPoint last = null;
                foreach (vdCurve fig in paths)
                {

                    figuretype fugType = GetFigureType(fig);
                    switch (fugType)
                    {
                        case figuretype.line:
                            vdLine line = fig as vdLine;

                            // Edge type 72 is 1 for a line, 2 for a circular arc, 3 for an
                            // elliptic arc and 4 for a spline. Line ends are transformed into the
                            // hatch plane, but last keeps the untransformed world EndPoint so that
                            // it can be compared with arc start points built from world centres.
                            AddRecord(72, "1");

                            gPoint start = m.Transform(line.StartPoint);
                            AddRecord(10, start.x);
                            AddRecord(20, start.y);

                            gPoint end = m.Transform(line.EndPoint);
                            AddRecord(11, end.x);
                            AddRecord(21, end.y);

                            last = line.EndPoint;
                            break;

                        case figuretype.circle:
                            vdCircle circle = fig as vdCircle;
                            // A full circle is written as a circular-arc edge from 0 to 360
                            // degrees with the counterclockwise flag set.
                            AddRecord(72, "2");

                            gPoint center = m.Transform(circle.Center);

                            AddRecord(10, center.x);
                            AddRecord(20, center.y);
                            AddRecord(40, circle.Radius);
                            AddRecord(50, 0.0);
                            AddRecord(51, 360.0);
                            AddRecord(73, "1");

                            last = null;

                            break;

                        case figuretype.arc:
                            vdArc arc = fig as vdArc;

                            AddRecord(72, "2");

                            gPoint arcCenter = m.Transform(arc.Center);

                            AddRecord(10, arcCenter.x);
                            AddRecord(20, arcCenter.y);
                            AddRecord(40, arc.Radius);

                            // The arc's world start point is rebuilt from centre, start angle and
                            // radius, so it can be compared with the previous edge's end.
                            double startang = arc.StartAngle;
                            double endang = arc.EndAngle;
                            gPoint startpt = gPoint.Polar(arc.Center, arc.StartAngle, arc.Radius);
                            int counterclock = 1;

                            // When the previous end does not meet this arc's start, the arc is
                            // taken as running the other way: both angles are mirrored and flag 73
                            // becomes 0. Example: start 0, end π/2 becomes start 3π/2 (270°) and
                            // end 2π (360°).
                            if (last != null)
                                if (!startpt.AreEqual(last, equality))
                                {
                                    startang = 2.0 * Math.PI - endang;
                                    endang = 2.0 * Math.PI - arc.StartAngle;
                                    counterclock = 0;
                                }

                            startang = startang * 180.0 / Math.PI;
                            endang = endang * 180.0 / Math.PI;

                            // The new last comes from endang before the 360 wrap below. In the
                            // clockwise case, 360 minus endang gives back the arc's own start
                            // angle: in the example above 360−360 = 0, which is the point where
                            // the reversed arc ends.
                            last = gPoint.Polar(arc.Center, ((counterclock == 1 ? endang : 360.0 - endang) * Math.PI / 180.0), arc.Radius);
                            // Makes the end angle follow the start angle, for example start 300°
                            // and end 30° are written as 300 and 390.
                            if (endang < startang)
                                endang += 360;
                            AddRecord(50, startang);
                            AddRecord(51, endang);
                            AddRecord(73, counterclock.ToString());
                            break;

                        case figuretype.ellipse:
                            vdEllipse ellipse = fig as vdEllipse;
                            // fixMajorMinorLength is called before any of the ellipse lengths are
                            // read below.
                            ellipse.fixMajorMinorLength();
                            AddRecord(72, "3");

                            gPoint sp = new gPoint();
                            gPoint ep = new gPoint();
                            sp.x = Math.Cos(ellipse.StartAngle) * ellipse.MajorLength;
                            sp.y = Math.Sin(ellipse.StartAngle) * ellipse.MinorLength;
                            ep.x = Math.Cos(ellipse.EndAngle) * ellipse.MajorLength;
                            ep.y = Math.Sin(ellipse.EndAngle) * ellipse.MinorLength;
                            startang = Globals.GetAngle(new gPoint(0.0, 0.0, 0.0), sp);
                            endang = Globals.GetAngle(new gPoint(0.0, 0.0, 0.0), ep);

                            gPoint ElArCenter = ellipse.Center;
                            gPoint ElArStart = new gPoint();
                            gPoint ElArEnd = new gPoint();

                            // getEllipseStarts fills ElArStart and ElArEnd through ref. ElArStart
                            // is compared with last to pick the direction, and ElArEnd becomes the
                            // new last.
                            getEllipseStarts(ellipse.Center, ellipse.MajorAngle, ellipse.MajorLength,
                                            ellipse.MinorLength, ellipse.StartAngle, ellipse.EndAngle, ref ElArStart, ref ElArEnd);

                            ElArCenter = m.Transform(ellipse.Center);
                            AddRecord(10, ElArCenter.x);
                            AddRecord(20, ElArCenter.y);

                            // The major-axis end point is relative to the centre and is built from
                            // the major angle and length alone; for example angle 0 and length 5
                            // give (5,0).
                            gPoint ElArMajorAxisEndPoint = new gPoint(0.0, 0.0, 0.0).Polar(ellipse.MajorAngle, ellipse.MajorLength);
                            AddRecord(11, ElArMajorAxisEndPoint.x);
                            AddRecord(21, ElArMajorAxisEndPoint.y);

                            // The minor-to-major ratio goes into group 40; for example lengths 2
                            // and 5 give 0.4.
                            double ElArRatio = ellipse.MinorLength / ellipse.MajorLength;
                            AddRecord(40, ElArRatio);

                            startang = ellipse.StartAngle;
                            endang = ellipse.EndAngle;
                            counterclock = 1;

                            // The same mirroring as for arcs is applied, but here last is set to
                            // ElArEnd whichever direction is chosen.
                            if (last != null)
                                if (!ElArStart.AreEqual(last, equality))
                                {

                                    startang = 2.0 * Math.PI - endang;
                                    endang = 2.0 * Math.PI - ellipse.StartAngle;
                                    counterclock = 0;

                                }

                            startang = startang * 180.0 / Math.PI;
                            endang = endang * 180.0 / Math.PI;

                            if (endang < startang)
                                endang += 360;
                            AddRecord(50, startang);
                            AddRecord(51, endang);
                            AddRecord(73, counterclock.ToString());

                            last = ElArEnd;
                            break;

                        case figuretype.polyline:
                            // In a polyline path, group 72 says whether bulges follow and 73 = 1
                            // marks the path closed. Group 93 gives the vertex count, and then
                            // each vertex is written as 10/20, with a 42 bulge when bulges are on.
                            if (hasPolyLine)
                            { // 2D Polyline
                                vdPolyline polyline = fig as vdPolyline;
                                Vertexes polyPoints = polyline.VertexList;
                                bool hasBulges = polyline.HasBulges();
                                if (hasBulges)
                                    AddRecord(72, "1");
                                else
                                    AddRecord(72, "0");

                                AddRecord(73, "1");
                                // A spline-fitted polyline is replaced by 64 sample points without
                                // bulges, so the curve is written as its sampled outline.
                                if (polyline.SPlineFlag != VdConstSplineFlag.SPLINE_NONE)
                                {
                                    polyPoints = new Vertexes();
                                    polyPoints.AddRange(fig.GetSamplePoints(64));
                                    hasBulges = false;
                                }

                                // fixpoints is applied with the hatch extrusion before the vertex
                                // count is written, so group 93 counts the points after that call.
                                polyPoints = fixpoints(polyPoints, _extrusionvector);
                                AddRecord(93, polyPoints.Count.ToString());
                                foreach (Vertex pt in polyPoints)
                                {
                                    AddRecord(10, pt.x);
                                    AddRecord(20, pt.y);
                                    if (hasBulges)
                                        AddRecord(42, pt.Bulge);
                                }
                                last = polyPoints.Last();
                            }
                            else
                            { // 3D Polyline
                                // A polyline inside an edge path is written as a spline edge of
                                // degree 3, non-rational and non-periodic. Its knot count is the
                                // vertex count plus 4, for example 6 vertices give 10 knots.
                                vdPolyline polyline = fig as vdPolyline;
                                int pcount = polyline.VertexList.Count;
                                AddRecord(72, "4");
                                AddRecord(94, "3");
                                AddRecord(73, "0");
                                AddRecord(74, "0");
                                int knotCount = pcount + 4;
                                AddRecord(95, knotCount.ToString());
                                AddRecord(96, pcount.ToString());
                                DoubleArray knots = polyline.CalculateKnots();
                                // When CalculateKnots returns nothing, the declared number of knot
                                // values is filled with 1.0. Otherwise every calculated knot is
                                // written as it stands.
                                if (knots.Count == 0)
                                {
                                    for (int i = 0; i < knotCount; i++)
                                        AddRecord(40, 1.0);
                                }
                                else
                                {
                                    foreach (double knot in knots)
                                        AddRecord(40, knot);
                                }

                                // The spline control points are the polyline vertices written as
                                // raw x and y.
                                foreach (gPoint pt in polyline.VertexList)
                                {
                                    AddRecord(10, pt.x);
                                    AddRecord(20, pt.y);
                                }

                                last = polyline.VertexList.Last();
                            }
                            break;
                        case figuretype.rect:
                            // A rectangle is sampled at four corners and written as polyline-style
                            // data (72 = 0, 73 = 1, 93 = count) after fixpoints. Each corner is
                            // then mapped through the rectangle's own ECSMatrix.
                            vdRect rect = fig as vdRect;
                            gPoints rectPoints = rect.GetSamplePoints(4);
                            Vertexes recPoints = new Vertexes();
                            recPoints.AddRange(rectPoints);
                            AddRecord(72, "0");
                            AddRecord(73, "1");

                            recPoints = fixpoints(recPoints, _extrusionvector);
                            Matrix m2 = new Matrix();
                            m2.ApplyECS2WCS(_extrusionvector);
                            AddRecord(93, recPoints.Count.ToString());
                            foreach (gPoint pt in recPoints)
                            {
                                gPoint mypt = rect.ECSMatrix.Transform(pt);
                                AddRecord(10, mypt.x);
                                AddRecord(20, mypt.y);
                            }

                            // Clearing last means an arc that follows a rectangle keeps its stored
                            // direction.
                            last = null;
                            break;
                    }
                }
                // Group 97 is the count of source boundary objects, always written as zero.
                AddRecord(97, "0");
            }
            addpattern(patternname, e.HatchProperties);
            // Gradient records are written only when a gradient type is set and the output version
            // is above 2000.
            if (e.HatchProperties.gradientTypeProp != vdGdiPenStyle.GradientType.NONE && version > 2000)
            {
                addGradientData(e.HatchProperties);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            // The extra VectorDraw parameters are written when there is any fill mode other than
            // None, a non-empty label, or a non-zero pen width.
            if ((vdHatchProperties)e.HatchProperties != null)
            {
                if (e.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != ""
                        || entity.PenWidth != 0.0)
                    AddVDEXTRAPARAM(entity, owner, add67);
            }

        }
        /// <summary>
        /// Writes the gradient group codes for a hatch. The gradient type is mapped to its DXF
        /// name, and an inverted linear gradient becomes "LINEAR" with its angle turned by π, for
        /// example 0.5 becomes about 3.64. Any type not listed falls back to "LINEAR".
        /// </summary>
        void addGradientData(vdHatchProperties vdHatchProperties)
        {
            double gradientangle = vdHatchProperties.gradientAngle;
            string gradienttype = "LINEAR";
            switch (vdHatchProperties.gradientTypeProp)
            {
                case vdGdiPenStyle.GradientType.LINEAR:
                    gradienttype = "LINEAR";
                    break;
                case vdGdiPenStyle.GradientType.SPHERICAL:
                    gradienttype = "SPHERICAL";
                    break;
                case vdGdiPenStyle.GradientType.INVERSEDLINEAR:
                    gradienttype = "LINEAR";
                    gradientangle += Math.PI;
                    break;
                case vdGdiPenStyle.GradientType.INVSPHERICAL:
                    gradienttype = "INVSPHERICAL"; break;
                case vdGdiPenStyle.GradientType.HEMISPHERICAL:
                    gradienttype = "HEMISPHERICAL"; break;
                case vdGdiPenStyle.GradientType.INVHEMISPHERICAL:
                    gradienttype = "INVHEMISPHERICAL"; break;
                default:
                    gradienttype = "LINEAR";
                    break;
            }
            // 450 turns the gradient on, 460 carries the angle in radians, and 453 says two
            // colours follow. Each colour is introduced by a 463 position (0.0 and then 1.0) and
            // given both as an index colour in 63 and as RGB in 421.
            AddRecord(450, "1");
            AddRecord(451, "0");
            AddRecord(460, gradientangle);
            AddRecord(461, "0.0");
            AddRecord(452, "0");
            AddRecord(462, "0.0");
            AddRecord(453, "2");
            AddRecord(463, "0.0");
            // first color
            AddRecord(63, fixColor(vdHatchProperties.FillColor));
            AddRecord(421, GetRGB(vdHatchProperties.FillColor));

            AddRecord(463, "1.0");
            //second color
            if ((vdHatchProperties.gradientColor2.ByBlock || vdHatchProperties.gradientColor2.ByLayer))
            {
                vdColor bkground = new vdColor(MainDoc.ActiveRender.BkColor);
                bkground.Palette = MainDoc.Palette;
                AddRecord(63, fixColor(bkground));
                AddRecord(421, GetRGB(bkground));
            }
            else
            {
                AddRecord(63, fixColor(vdHatchProperties.gradientColor2));
                AddRecord(421, GetRGB(vdHatchProperties.gradientColor2));
            }

            // The gradient name in group 470 comes last, after both colours.
            AddRecord(470, gradienttype);

        }
        /// <summary>
        /// Writes the image as an OLE2FRAME with its bytes embedded as hex. It returns false,
        /// having written nothing, when no OLE bytes can be produced, and AddImage then falls back
        /// to an IMAGE entity.
        /// </summary>
        bool AddOleImage(vdImage myimage, vdImageDef imagedef, string owner,
                            bool add67)
        {
            ByteArray imagebytes = vdxFcnv.ConversionUtilities.OleBytesFromImageBytes(myimage);
            if (imagebytes == null)
                return false;

            AddRecord(0, "OLE2FRAME");

            addcommonproperties(myimage, owner, "AcDbOle2Frame", add67, "");

            AddRecord(70, "2");
            AddRecord(3, "Bitmap Image");

            // The two corners are the insertion point moved Height units at Rotation plus
            // 1.5707963267948 radians, and moved Width units along Rotation. With rotation 0 and
            // width 4 from (0,0), the second corner is (4,0).
            gPoint InsPt1 = myimage.InsertionPoint.Polar(1.5707963267948 + myimage.Rotation, myimage.Height);
            gPoint InsPt2 = myimage.InsertionPoint.Polar(myimage.Rotation, myimage.Width);
            AddRecord(10, InsPt1.x);
            AddRecord(20, InsPt1.y);
            AddRecord(30, InsPt1.z);
            AddRecord(11, InsPt2.x);
            AddRecord(21, InsPt2.y);
            AddRecord(31, InsPt2.z);
            AddRecord(71, "2");
            // Group 72 is 0 only when the owner differs from generalhandle and add67 is set; in
            // every other case it is 1.
            if (generalhandle != owner && add67 != false)
                AddRecord(72, "0");
            else
                AddRecord(72, "1");
            AddRecord(90, imagebytes.Count.ToString());

            // Group 90 holds the total byte count, and the bytes follow in 310 records that start
            // every 32 bytes. For example 70 bytes give records starting at offsets 0, 32 and 64.
            for (int i = 0; i < imagebytes.Count; i += 32)
            {
                AddRecord(310, imagebytes.ToHexString(i, 32));
            }
            AddRecord(1, "OLE");
            if (myimage.XProperties.Count != 0)
                Addxproperties(myimage);

            if (myimage.URL != "" || myimage.ToolTip != "")
                AddURLTool(myimage);

            return true;
        }
        /// <summary>
        /// Writes a raster IMAGE entity for an image whose definition is found by name in
        /// MainDoc.Images; without a definition nothing is written. Embedded definitions are tried
        /// as OLE first, and only a failed OLE write reaches the IMAGE path.
        /// </summary>
        void AddImage(vdFigure entity, string owner, bool add67)
        {
            vdImage image = entity as vdImage;
            vdImageDef imagedef = MainDoc.Images.FindName(image.ImageDefinition.Name);
            if (imagedef == null)
                return;
            if(imagedef.IsEmbeded)
            {
                bool done = AddOleImage(image, imagedef, owner, add67);
                if (done)
                    return;
            }
            AddRecord(0, "IMAGE");

            addcommonproperties(image, owner, "AcDbRasterImage", add67, "");

            AddRecord(90, "0");

            gPoint insertionpoint = image.InsertionPoint;
            AddRecord(10, insertionpoint.x);
            AddRecord(20, insertionpoint.y);
            AddRecord(30, insertionpoint.z);

            double[] point1 = new double[3];
            double[] point2 = new double[3];
            // The definition's pixel height and width are the divisors below. Each defaults to 1
            // when the definition reports zero, so the division stays finite.
            double det = 1d;
            double det2 = 1d;
            if (imagedef.Height != 0)
                det = imagedef.Height;
            if (imagedef.Width != 0)
                det2 = imagedef.Width;

            // The u and v vectors are the size of one pixel in drawing units along the rotated
            // axes. For example width 10 over 200 pixels at rotation 0 gives u = (0.05, 0).
            point1[0] = image.Width * Math.Cos(image.Rotation) / det2;
            point1[1] = image.Width * Math.Sin(image.Rotation) / det2;
            point2[0] = image.Height * Math.Cos(image.Rotation + Math.PI / 2.0) / det;
            point2[1] = image.Height * Math.Sin(image.Rotation + Math.PI / 2.0) / det;

            AddRecord(11, point1[0]);
            AddRecord(21, point1[1]);
            AddRecord(31, 0.0);

            AddRecord(12, point2[0]);
            AddRecord(22, point2[1]);
            AddRecord(32, 0.0);

            // Groups 13/23 give the image size in pixels, and 340 links the entity to its
            // definition's handle.
            AddRecord(13, det2);
            AddRecord(23, det);
            AddRecord(340, imagedef.Handle.ToStringValue());
            int i = 0;
            // The display enum's integer value is turned into the DXF display flags: bit 1 adds 3,
            // bit 4 adds 4 and bit 8 adds 8. For example a value of 5 gives 7.
            int cdisplay = image.Display.GetHashCode();
            if ((cdisplay & 1) == 1) i += 3;
            if ((cdisplay & 4) == 4) i += 4;
            if ((cdisplay & 8) == 8) i += 8;
            AddRecord(70, i.ToString());
            // Clipping (280) is on only when the flags include 4. Brightness and contrast are
            // written as 50 and fade as 0.
            if ((i & 4) == 4)
                AddRecord(280, "1");
            else
                AddRecord(280, "0");

            AddRecord(281, "50");
            AddRecord(282, "50");
            AddRecord(283, "0");

            // A new handle is written in group 360 and saved in imagedefarray together with the
            // image handle and the definition's name and file name.
            string handle = new vdHandle(MainDoc.CreateNewHandle()).ToStringValue();
            AddRecord(360, handle);

            imagedefarray.AddItem(new ImageRecord(handle, image.Handle.ToStringValue(), imagedef.Name, imagedef.FileName));

            gPoints ClipBoundary = image.ClipBoundary;
            // A clip boundary is written as polygonal (type 2) only when clipping is on and there
            // are at least two points. Otherwise a rectangular boundary covers the whole image in
            // pixel space, for example 200×100 gives (-0.5,-0.5) to (199.5,99.5).
            if ((cdisplay & 4) == 4 && ClipBoundary != null && ClipBoundary.Count > 1)
            {
                AddRecord(71, "2");
                AddRecord(91, ClipBoundary.Count.ToString());
                foreach (gPoint p in ClipBoundary)
                {
                    AddRecord(14, p.x);
                    AddRecord(24, p.y);
                }
            }
            else
            {
                AddRecord(71, "1");
                AddRecord(91, "2");

                AddRecord(14, -0.5);
                AddRecord(24, -0.5);

                double det3 = det2 - 0.5;
                AddRecord(14, det3);
                det3 = det - 0.5;
                AddRecord(24, det3);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);

        }
        /// <summary>
        /// Writes a rectangle as a closed four-vertex LWPOLYLINE whose constant width (43) is the
        /// pen width. Group 39 is written only for a non-zero thickness.
        /// </summary>
        void AddRect(vdFigure entity, string owner, bool add67)
        {
            vdRect rect = entity as vdRect;

            AddRecord(0, "LWPOLYLINE");
            addcommonproperties(rect, owner, "AcDbPolyline", add67, "");
            if (rect.Thickness != 0.0)
                AddRecord(39, rect.Thickness);
            AddRecord(90, "4");
            AddRecord(70, "1");
            AddRecord(43, rect.PenWidth);
            gPoints rectPoints = rect.GetSamplePoints(4);
            // The sampled corners go first through the rectangle's ECSMatrix and then through the
            // world-to-ECS matrix. The z of the first result becomes the elevation in group 38,
            // and each corner is then written as 2D x/y.
            rect.ECSMatrix.Transform(rectPoints);
            gPoint tmppoint = new gPoint();
            Vector _extrusionvector = rect.ExtrusionVector;
            Matrix m = new Matrix();
            m.ApplyWCS2ECS(_extrusionvector);
            tmppoint = rectPoints[0];
            tmppoint = m.Transform(tmppoint);
            double Elevation = tmppoint.z;
            AddRecord(38, Elevation);
            for (int i = 0; i < 4; i++)
            {
                tmppoint = new Vertex(rectPoints[i]);
                tmppoint = m.Transform(tmppoint);
                AddRecord(10, tmppoint.x);
                AddRecord(20, tmppoint.y);
            }
            // The extrusion is written only when it differs from the default (0,0,1).
            if (_extrusionvector.x != 0.0 || _extrusionvector.y != 0.0 || _extrusionvector.z != 1.0)
            {
                AddRecord(210, _extrusionvector.x);
                AddRecord(220, _extrusionvector.y);
                AddRecord(230, _extrusionvector.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if ((vdHatchProperties)rect.HatchProperties != null)
            {
                // The same rule as for hatches decides whether the extra VectorDraw parameters are
                // written.
                if (rect.HatchProperties.FillMode != VdConstFill.VdFillModeNone || entity.Label != ""
                        || entity.PenWidth != 0.0)
                    AddVDEXTRAPARAM(entity, owner, add67);
            }
        }
        /// <summary>
        /// Writes a POINT entity at the insertion point, with the extrusion only when it differs
        /// from (0,0,1), followed by the optional extended data.
        /// </summary>
        void AddPoint(vdFigure entity, string owner, bool add67)
        {
            vdPoint point = entity as vdPoint;
            AddRecord(0, "POINT");
            addcommonproperties(point, owner, "AcDbPoint", add67, "");
            gPoint insertionpoint = point.InsertionPoint;

            AddRecord(10, insertionpoint.x);
            AddRecord(20, insertionpoint.y);
            AddRecord(30, insertionpoint.z);
            Vector _extrusionvector = point.ExtrusionVector;
            if (_extrusionvector.x != 0.0 || _extrusionvector.y != 0.0 || _extrusionvector.z != 1.0)
            {
                AddRecord(210, _extrusionvector.x);
                AddRecord(220, _extrusionvector.y);
                AddRecord(230, _extrusionvector.z);
            }
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0.0)
                AddVDEXTRAPARAM(entity, owner, add67);
        }
        /// <summary>
        /// Writes a 3DFACE only when the vertex list has exactly four points; for any other count
        /// nothing is written. Group 70 takes the integer value of the visibility enum as the edge
        /// flags.
        /// </summary>
        void Add3DFace(vdFigure entity, string owner, bool add67)
        {
            vd3DFace face = entity as vd3DFace;
            gPoints points = face.VertexList;
            if (points.Count != 4)
                return;

            AddRecord(0, "3DFACE");

            addcommonproperties(face, owner, "AcDbFace", add67, "");

            AddRecord(10, points[0].x);
            AddRecord(20, points[0].y);
            AddRecord(30, points[0].z);
            AddRecord(11, points[1].x);
            AddRecord(21, points[1].y);
            AddRecord(31, points[1].z);
            AddRecord(12, points[2].x);
            AddRecord(22, points[2].y);
            AddRecord(32, points[2].z);
            AddRecord(13, points[3].x);
            AddRecord(23, points[3].y);
            AddRecord(33, points[3].z);
            AddRecord(70, face.visibility.GetHashCode().ToString());

            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);
            if (entity.Label != "" || entity.PenWidth != 0.0)
                AddVDEXTRAPARAM(entity, owner, add67);
        }
        /// <summary>
        /// Writes a polyface mesh as a POLYLINE header, then one VERTEX record for each point, one
        /// face record for each group of five integers in FaceList, and a closing SEQEND. Each of
        /// these sub-records gets a new handle and has the mesh handle as its owner. Nothing is
        /// written when there are no vertices.
        /// </summary>
        void AddPolyface(vdFigure entity, string owner, bool add67)
        {
            vdPolyface face = entity as vdPolyface;
            gPoints points = face.VertexList;
            Int32Array faces = face.FaceList;
            if (points.Count == 0)
                return;

            double elevation = points[0].z;
            AddRecord(0, "POLYLINE");

            addcommonproperties(face, owner, "AcDbPolyFaceMesh", add67, "");
            // Group 66 = 1 says vertex entities follow, and 70 = 64 marks a polyface mesh. Groups
            // 71 and 72 give the vertex and face counts, for example 15 face integers give 3
            // faces.
            AddRecord(66, "1");
            AddRecord(10, 0.0);
            AddRecord(20, 0.0);
            AddRecord(30, elevation);
            AddRecord(70, "64");
            AddRecord(71, points.Count.ToString());
            int vcount = faces.Count / 5;
            AddRecord(72, vcount.ToString());

            // The extended data goes after the header and before the first VERTEX.
            if (entity.XProperties.Count != 0)
                Addxproperties(entity);

            if (entity.URL != "" || entity.ToolTip != "")
                AddURLTool(entity);

            if (entity.Label != "" || entity.PenWidth != 0.0)
                AddVDEXTRAPARAM(entity, owner, add67);
            gPoint pt = null;
            int i;
            for (i = 0; i < points.Count; i++)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, face.Handle.ToStringValue());
                AddRecord(100, "AcDbEntity");
                AddRecord(8, face.Layer.Name);
                AddRecord(100, "AcDbVertex");
                AddRecord(100, "AcDbPolyFaceMeshVertex");

                pt = new gPoint(points[i]);
                AddRecord(10, pt.x);
                AddRecord(20, pt.y);
                AddRecord(30, pt.z);
                // Flag 192 (128 + 64) marks each record as a mesh vertex carrying a real
                // coordinate.
                AddRecord(70, "192");
            }
            for (i = 0; i < faces.Count; i += 5)
            {
                AddRecord(0, "VERTEX");
                AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
                AddRecord(330, face.Handle.ToStringValue());
                AddRecord(100, "AcDbEntity");
                AddRecord(8, face.Layer.Name);
                // The fifth integer of each face is its colour: -1 uses the mesh pen colour
                // through fixColor, and any other value n is written as n + 1, for example 0 gives
                // 1.
                int i5 = faces[i + 4];
                string c = fixColor(face.PenColor);
                if (i5 == -1)
                    AddRecord(62, c);
                else
                    AddRecord(62, (i5 + 1).ToString());
                AddRecord(100, "AcDbFaceRecord");
                AddRecord(10, 0.0);
                AddRecord(20, 0.0);
                AddRecord(30, 0.0);
                // Face records carry a zero point and flag 128, and groups 71 to 74 take the first
                // four integers of the group as the face's vertex references.
                AddRecord(70, "128");
                AddRecord(71, faces[i].ToString());
                AddRecord(72, faces[i + 1].ToString());
                AddRecord(73, faces[i + 2].ToString());
                AddRecord(74, faces[i + 3].ToString());
            }
            // SEQEND ends the vertex sequence, under the mesh's layer passed through StringToDXF.
            AddRecord(0, "SEQEND");
            AddRecord(5, new vdHandle(MainDoc.CreateNewHandle()).ToStringValue());
            AddRecord(330, face.Handle.ToStringValue());
            AddRecord(100, "AcDbEntity");
            AddRecord(8, StringToDXF(face.Layer.Name));
        }
        #endregion
    }
}

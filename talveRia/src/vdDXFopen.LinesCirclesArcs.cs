/*
 * Reads one drawing-exchange entity at a time and turns it into a VectorDraw figure. The entity
 * kinds are a line, a construction line or ray, a circle, an arc and an ellipse. Each Add method
 * follows the same path: create the figure and attach it to MainDoc, then consume group-code/value
 * records through ReadCurrentRecord until a code 0 record begins the next entity. Shared codes go
 * to IsCommonProperty and type-specific codes fill fields or locals. Coordinates that need
 * converting are converted only after the loop, because the extrusion vector may arrive after the
 * points. The figure is then added to the layout named by the collected layout value, or else to
 * addto. Circles and ellipses carrying a reactor group also get a hatch through AddHatch.
 */
using System;
using System.Xml.Serialization;
using VectorDraw.Serialize;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdFigures;
using talveRia;

namespace talveRia
{
    using VectorDraw.Generics;
    using VectorDraw.Geometry;

    public partial class vdDXFopen
    {
        void test(VectorDraw.Professional.vdCollections.vdEntities addto)
        {
            VectorDraw.Professional.vdFigures.vdLine lentity = new VectorDraw.Professional.vdFigures.vdLine();
            lentity.SetUnRegisterDocument(MainDoc);
            lentity.setDocumentDefaults();
            InitFigureValues(lentity);
            Record current = CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                switch (current.CodeStr)
                {
                    case 10:
                        lentity.StartPoint.x = ReadDouble("0.0122", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        lentity.StartPoint.x = ReadDouble("0.0222", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        lentity.StartPoint.x = ReadDouble("0.0111", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        lentity.StartPoint.x = ReadDouble("0.02223", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        lentity.StartPoint.x = ReadDouble("0.03332", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        lentity.StartPoint.x = ReadDouble("0.131230", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 5:
                        lentity.StartPoint.x = ReadDouble("0.1231230", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 6:
                        lentity.StartPoint.x = ReadDouble("0.123123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 7:
                        lentity.StartPoint.x = ReadDouble("0.123123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 9:
                        lentity.StartPoint.x = ReadDouble("0.123123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 8:
                        lentity.StartPoint.x = ReadDouble("0.12312310", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 1001:
                        lentity.StartPoint.x = ReadDouble("0.12312310",VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 420:
                        lentity.StartPoint.x = ReadDouble("0.123123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 62:
                        lentity.StartPoint.x = ReadDouble("0.12312310", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 39:
                        lentity.StartPoint.x = ReadDouble("0.1231230", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        lentity.StartPoint.x = ReadDouble("0.2131230", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        lentity.StartPoint.x = ReadDouble("0.0213123", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 210:
                        lentity.StartPoint.x = ReadDouble("0.123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        lentity.StartPoint.x = ReadDouble("0.21312310", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    default:
                        lentity.StartPoint.x = ReadDouble("0.123123120", VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                }
            } while (current.CodeStr != 0);
        }


        /// <summary>
        /// Builds a vdInfinityLine from the records that follow the current one; isray decides
        /// after reading whether it becomes a one-sided ray or an unbounded construction line, so
        /// both entity kinds share the same parsing.
        /// </summary>
        void AddInfinityLine(VectorDraw.Professional.vdCollections.vdEntities addto, bool isray)
        {
            VectorDraw.Professional.vdFigures.vdInfinityLine ray = new VectorDraw.Professional.vdFigures.vdInfinityLine();
            // The figure is tied to MainDoc and given document defaults before any record is read,
            // so values from the file overwrite the defaults rather than the other way round.
            ray.SetUnRegisterDocument(MainDoc);
            ray.setDocumentDefaults();
            this.InitFigureValues(ray);
            // Empty means no layout was named; it stays empty unless a code 67 or 330 record sets
            // it, and an empty or unknown name makes the final lookup fail, sending the figure to
            // addto.
            string layoutHandle = "";
            // current is read again after every ReadCurrentRecord call; the loop condition and the
            // switch both depend on it reflecting the record just read.
            Record current = CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                // When the record is a property shared by all figures it is consumed here; in a
                // do-while, continue still runs the code 0 test, so a shared record can never skip
                // the end of the entity.
                if (IsCommonProperty(ray, current, false)) continue;
                switch (current.CodeStr)
                {
                    // Code 0 starts the next entity; nothing is stored, and the loop condition
                    // stops reading with that record left current for the caller.
                    case 0:

                        break;
                    case 10:
                        ray.BasePoint.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        ray.BasePoint.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        ray.BasePoint.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        ray.Direction.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        ray.Direction.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        ray.Direction.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    // Code 67 with value "1" picks the first layout by name, but only if no layout
                    // value was set yet, so an earlier 330 record wins over this one.
                    case 67:
                        if (current.ValueStr.Trim() == "1" && layoutHandle == "")
                        {
                            layoutHandle = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    // A 330 value always replaces whatever 67 chose, because it is assigned
                    // unconditionally; it is later matched against layout names with FindName.
                    case 330:
                        layoutHandle = (current.ValueStr);
                        break;
                    case 1001:
                        // HasXprops is called again as long as the record it leaves current still
                        // has code 1001, so consecutive extended-data groups are each handed over
                        // with fresh scratch arguments.
                        do
                        {
                            this.HasXprops(ray, new double[3], current, new gPoint());
                        } while (current.CodeStr == 1001);
                        break;
                    default:
                        break;

                }
            } while (current.CodeStr != 0);

            // The type is set only after every record is read, so no record in the entity can
            // override the isray choice.
            if (isray)
            {
                ray.InfinityType = VectorDraw.Professional.vdFigures.vdInfinityLine.InfinityTypes.Ray;
            }
            else
            {
                ray.InfinityType = VectorDraw.Professional.vdFigures.vdInfinityLine.InfinityTypes.XLine;
            }


            // Lookup is by name; when it returns null, for example because the value was empty or
            // matched no layout, the figure goes to addto instead.
            VectorDraw.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layoutHandle);
            if (layout != null)
                layout.Entities.AddItem(ray);
            else addto.AddItem(ray);
        }

        /// <summary>
        /// Reads a line entity; start, end, thickness and extrusion are stored on the vdLine as
        /// they are read, and unlike circles and arcs no coordinate conversion is applied
        /// afterwards.
        /// </summary>
        void AddLine(VectorDraw.Professional.vdCollections.vdEntities addto)
        {
            VectorDraw.Professional.vdFigures.vdLine l = new VectorDraw.Professional.vdFigures.vdLine();
            l.SetUnRegisterDocument(MainDoc);
            l.setDocumentDefaults();
            this.InitFigureValues(l);
            string layoutHandle = "";
            Record current = CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(l, current, false)) continue;
                switch (current.CodeStr)
                {
                    case 0:

                        break;
                    case 10:
                        l.StartPoint.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        l.StartPoint.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        l.StartPoint.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        l.EndPoint.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        l.EndPoint.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        l.EndPoint.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    // Code 39 sets the thickness directly; if absent, the value from
                    // setDocumentDefaults remains.
                    case 39:
                        l.Thickness = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 67:
                        if (current.ValueStr.Trim() == "1" && layoutHandle == "")
                        {
                            layoutHandle = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    // The extrusion components are stored on the figure, but for a line they do
                    // not feed any point conversion in this method.
                    case 210:
                        l.ExtrusionVector.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        l.ExtrusionVector.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        l.ExtrusionVector.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        layoutHandle = (current.ValueStr);
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(l, new double[3], current, new gPoint());
                        } while (current.CodeStr == 1001);
                        break;

                }
            } while (current.CodeStr != 0);

            // Placement follows the same rule as in AddInfinityLine: a named layout if one
            // matches, otherwise addto.
            VectorDraw.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layoutHandle);
            if (layout != null)
                layout.Entities.AddItem(l);
            else addto.AddItem(l);
        }

        /// <summary>
        /// Reads a circle whose centre comes in the entity's own coordinate system; the centre is
        /// collected in a local point and converted only once the extrusion vector is fully known.
        /// </summary>
        void AddCircle(VectorDraw.Professional.vdCollections.vdEntities addto)
        {
            // Kept separate from circle.Center because codes 210/220/230 may come after 10/20/30;
            // converting early would use an incomplete extrusion vector.
            gPoint center = new gPoint();
            VectorDraw.Professional.vdFigures.vdCircle circle = new VectorDraw.Professional.vdFigures.vdCircle();
            circle.SetUnRegisterDocument(MainDoc);
            circle.setDocumentDefaults();
            this.InitFigureValues(circle);
            string layoutHandle = "";
            // Acts only as a flag: a non-empty value after the loop means a reactor handle was
            // seen, and the handle text itself is not passed on.
            string hatchHandle = "";
            Record current = CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(circle, current, false)) continue;
                switch (current.CodeStr)
                {
                    case 0:

                        break;
                    case 10:
                        center.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        center.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        center.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 40:
                        circle.Radius = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 39:
                        circle.Thickness = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());

                        break;
                    case 67:
                        if (current.ValueStr.Trim() == "1" && layoutHandle == "")
                        {
                            layoutHandle = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    case 210:
                        circle.ExtrusionVector.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        circle.ExtrusionVector.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        circle.ExtrusionVector.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        layoutHandle = (current.ValueStr);
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(circle, new double[3], current, new gPoint());
                        } while (current.CodeStr == 1001);
                        break;
                    // Inside a reactor group, only the record right after the opening marker is
                    // checked, and it is kept only when it has code 330.
                    case 102:
                        if (current.ValueStr == "{ACAD_REACTORS")
                        {
                            // Reading here consumes the record inside the case, so that record is
                            // not seen by IsCommonProperty or the switch.
                            this.ReadCurrentRecord();
                            if (current.CodeStr == 330) hatchHandle = (current.ValueStr);
                        }
                        break;
                }
            } while (current.CodeStr != 0);

            // The matrix built from the final extrusion vector maps the collected centre into
            // world space. For an extrusion of (0,0,1) the entity axes match the world axes, so a
            // centre of (5,3,0) stays (5,3,0).
            Matrix mat2 = new Matrix();
            mat2.ApplyECS2WCS(circle.ExtrusionVector);
            circle.Center = mat2.Transform(center);


            VectorDraw.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layoutHandle);
            if (layout != null)
                layout.Entities.AddItem(circle);
            else addto.AddItem(circle);

            // The hatch is added to addto, after the circle has been placed, regardless of whether
            // the circle itself went to a layout.
            if (hatchHandle != "")
            {
                AddHatch(addto, circle);
            }
        }
        /// <summary>
        /// Reads an arc the same way as a circle, plus start and end angles; there is no reactor
        /// handling, so arcs never get a hatch here.
        /// </summary>
        void AddArc(VectorDraw.Professional.vdCollections.vdEntities addto)
        {
            string layoutHandle = "";
            VectorDraw.Professional.vdFigures.vdArc arc = new VectorDraw.Professional.vdFigures.vdArc();
            arc.SetUnRegisterDocument(MainDoc);
            arc.setDocumentDefaults();
            this.InitFigureValues(arc);
            Record current = CurrentRecord;
            // Collected separately for the same reason as the circle centre: it is converted with
            // the extrusion vector after the loop.
            gPoint center = new gPoint();
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(arc, current, false)) continue;
                switch (current.CodeStr)
                {
                    case 0:

                        break;
                    case 10:
                        center.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        center.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        center.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 40:
                        arc.Radius = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    // The value read is multiplied by the constant before Globals.FixAngle is
                    // applied; for example 90 becomes about 1.5708 and 180 about 3.1416.
                    case 50:
                        arc.StartAngle = Globals.FixAngle(ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()) * 0.017453292519943334);
                        break;
                    // The end angle is scaled the same way as the start angle; if code 51 is
                    // missing, the end angle keeps its default from setDocumentDefaults.
                    case 51:
                        arc.EndAngle = Globals.FixAngle(ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat()) * 0.017453292519943334);
                        break;
                    case 39:
                        arc.Thickness = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());

                        break;
                    case 67:
                        if (current.ValueStr.Trim() == "1" && layoutHandle == "")
                        {
                            layoutHandle = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    case 210:
                        arc.ExtrusionVector.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        arc.ExtrusionVector.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        arc.ExtrusionVector.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        layoutHandle = (current.ValueStr);
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(arc, new double[3], current, new gPoint());
                        } while (current.CodeStr == 1001);
                        break;
                }
            } while (current.CodeStr != 0);

            // Converts the centre only; radius and angles are stored as read, so they stay
            // relative to the arc's own plane.
            Matrix mat2 = new Matrix();
            mat2.ApplyECS2WCS(arc.ExtrusionVector);
            arc.Center = mat2.Transform(center);


            // Placement follows the same layout-or-addto rule as the other figures.
            VectorDraw.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layoutHandle);
            if (layout != null)
                layout.Entities.AddItem(arc);
            else addto.AddItem(arc);
        }

        /// <summary>
        /// Reads an ellipse and derives the VectorDraw parameters from the stored ones. The major
        /// axis vector, axis ratio and start/end parameters from the file become major and minor
        /// lengths, a major angle, and start and end angles.
        /// </summary>
        void AddEllipse(VectorDraw.Professional.vdCollections.vdEntities addto)
        {
            VectorDraw.Professional.vdFigures.vdEllipse ent = new VectorDraw.Professional.vdFigures.vdEllipse();
            ent.SetUnRegisterDocument(MainDoc);
            ent.setDocumentDefaults();
            this.InitFigureValues(ent);
            // Holds the major axis vector from codes 11/21/31; it starts at the origin, so a
            // missing vector gives a major length of 0.
            gPoint m = new gPoint();
            double ellipseAngle1 = 0;
            double ellipseAngle2 = 0;
            // Defaults to 0, so an ellipse with no code 40 ends with a minor length of 0.
            double ellipseRatio = 0;
            double ellipseMajorLenght = 0;
            string layoutHandle = "";
            string hatchHandle = "";
            Record current = CurrentRecord;
            do
            {
                this.ReadCurrentRecord();
                if (IsCommonProperty(ent, current, false)) continue;
                switch (current.CodeStr)
                {
                    case 0:

                        break;
                    case 10:
                        ent.Center.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 20:
                        ent.Center.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 30:
                        ent.Center.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 11:
                        m.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 21:
                        m.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 31:
                        m.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    // Code 40 is a ratio, not a length; it is applied to the major length only
                    // after the loop.
                    case 40:
                        ellipseRatio = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    // Codes 41 and 42 are used below as parameters in cos/sin, so they are read
                    // without the scaling applied to arc angles.
                    case 41:
                        ellipseAngle1 = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 42:
                        ellipseAngle2 = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 39:
                        ent.Thickness = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());

                        break;
                    case 67:
                        if (current.ValueStr.Trim() == "1" && layoutHandle == "")
                        {
                            layoutHandle = MainDoc.LayOuts[0].Name;
                        }
                        break;
                    case 210:
                        ent.ExtrusionVector.x = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 220:
                        ent.ExtrusionVector.y = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 230:
                        ent.ExtrusionVector.z = ReadDouble(current.ValueStr, VectorDraw.Serialize.Activator.GetNumberFormat());
                        break;
                    case 330:
                        layoutHandle = (current.ValueStr);
                        break;
                    case 1001:
                        do
                        {
                            this.HasXprops(ent, new double[3], current, new gPoint());
                        } while (current.CodeStr == 1001);
                        break;
                    case 102:
                        if (current.ValueStr == "{ACAD_REACTORS")
                        {
                            this.ReadCurrentRecord();
                            if (current.CodeStr == 330) hatchHandle = (current.ValueStr);
                        }
                        break;
                }
            } while (current.CodeStr != 0);

            // The matrix is built from the extrusion and then inverted, so the major axis vector
            // is taken from world space into the ellipse's own plane, where its length and
            // direction are measured.
            Matrix m2 = new Matrix();
            m2.ApplyECS2WCS(ent.ExtrusionVector);
            m2.Invert();
            m = m2.Transform(m);
            // The major length is the distance of the transformed vector from the origin; for
            // example, a vector of (3,4,0) gives 5.
            ellipseMajorLenght = m.Distance3D(new gPoint(0, 0, 0));
            ent.MinorLength = 0;
            ent.MajorLength = ellipseMajorLenght;
            // The major angle is the direction of the same vector from the origin, measured in the
            // ellipse plane after the inverse transform.
            ent.MajorAngle = Globals.GetAngle(new gPoint(0, 0, 0), m);
            // MinorLength is assigned after MajorLength, since it depends on it; with a major
            // length of 10 and a ratio of 0.5 the minor length is 5.
            ent.MinorLength = ellipseRatio * ent.MajorLength;
            gPoint startPoint = new gPoint(0, 0, 0);
            gPoint endPoint = new gPoint(0, 0, 0);
            // The start and end points are built in axes where the major axis lies along x, so the
            // angles derived from them are measured from the major axis and are not rotated by
            // MajorAngle.
            startPoint.x = Math.Cos(ellipseAngle1) * ent.MajorLength;
            startPoint.y = Math.Sin(ellipseAngle1) * ent.MinorLength;
            endPoint.x = Math.Cos(ellipseAngle2) * ent.MajorLength;
            endPoint.y = Math.Sin(ellipseAngle2) * ent.MinorLength;
            // This converts a parameter into the actual angle of that point. With major 10, minor
            // 5 and parameter 0.7854, the point is (7.071, 3.536) and its angle is about 0.4636,
            // not 0.7854; for a circle-like ratio of 1 the two would match.
            ent.StartAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0, 0, 0), startPoint));
            ent.EndAngle = Globals.FixAngle(Globals.GetAngle(new gPoint(0, 0, 0), endPoint));



            // Placement uses the same layout-or-addto rule; the centre was stored directly on ent
            // while reading and is not transformed like the circle and arc centres.
            VectorDraw.Professional.vdPrimaries.vdLayout layout = MainDoc.LayOuts.FindName(layoutHandle);
            if (layout != null)
                layout.Entities.AddItem(ent);
            else addto.AddItem(ent);

            // As with circles, the hatch goes into addto only when a reactor handle was found,
            // after the ellipse has been placed.
            if (hatchHandle != "")
            {
                AddHatch(addto, ent);
            }


        }

    }
}

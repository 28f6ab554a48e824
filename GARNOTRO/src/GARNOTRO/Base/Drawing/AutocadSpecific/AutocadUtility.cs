/*
 * Implements the Utility interface on top of the AutoCAD managed API. It reads user input through
 * the active document's Editor and converts AutoCAD database entities into VidLibNet geometry and
 * the project's own drawing entities. It also reads and writes extended data, render settings,
 * views and linetypes. Ids cross the interface wrapped as AutocadObjectId: the selection and pick
 * methods create them, and GetObjectFromId, EraseEntity, GetRenderSettings and the xdata methods
 * unwrap them inside a TransactionHelper. They return null, false or an empty list when an id is
 * not of that kind. GetObjectFromId dispatches on the entity's runtime type to the Convert
 * overloads, and a PolyLineConvPreference decides whether lines, arcs and polylines come back as
 * PolyLine, PolyArc or their plain type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARNOTRO.Base.Drawing.Entity;

using System.Collections;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using VidLibNet;
using System.IO;
using System.Text.RegularExpressions;
using ZedGraph;
using Point3d = VidLibNet.Point3d;

namespace GARNOTRO.Base.Drawing.AutocadSpecific
{
    /// <summary>
    /// Holds no fields of its own. Every member reaches AutoCAD through the static
    /// DocumentManager.MdiActiveDocument, so each result depends on which document is active at the
    /// moment of the call.
    /// </summary>
    public class AutocadUtility : Utility
    {
        #region constructors
        public AutocadUtility()
            : base()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Sends the text to the active document's command line through Editor.WriteMessage; no
        /// line break is added.
        /// </summary>
        public void Write(string str)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;
            ed.WriteMessage(str);
        }

        /// <summary>
        /// Explicit interface member, reachable only through a Utility reference; WriteMessage
        /// substitutes the arguments into the format string.
        /// </summary>
        void Utility.Write(string format, params object[] arg)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;
            ed.WriteMessage(format, arg);
        }

        /// <summary>
        /// Returns null for any non-OK prompt status, such as a cancel. Otherwise it copies the
        /// picked X, Y and Z, as the editor reports them, into a new VidLibNet point with no
        /// coordinate transform applied.
        /// </summary>
        public Point3d GetPoint(string prompt)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult point = ed.GetPoint(prompt);
            if (point.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return null;
            return new Point3d(point.Value.ToArray());
        }

        public Entity.Text GetText(out RenderSettings settings, string prompt)
        {
            settings = null;
            return null;
        }

        /// <summary>
        /// Convenience overload that runs the full selection and discards the entity id.
        /// </summary>
        public PolyLine GetPolyline(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyline(out settings, out id, prompt);
        }

        public PolyLine GetPolyline(out RenderSettings settings, out ObjectId id, string prompt)
        {
            // Both out values are assigned before any prompt, so every return path leaves them
            // defined; settings stays null on all paths.
            settings = null;
            id = null;

            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            if (prompt == null)
            {
                // A null prompt falls back to this default text, while an empty string is passed
                // through as given.
                prompt = "Select polyline:";
            }
            // GetEntity accepts any entity type; whether it is a polyline is only decided by the
            // conversion below.
            PromptEntityResult entSelect = ed.GetEntity(prompt);

            if (entSelect.Status != PromptStatus.OK)
            {
                return null;
            }

            // The id is set before conversion, so a caller still receives the selected entity's id
            // even when the conversion result is null.
            id = new AutocadObjectId(entSelect.ObjectId);
            // AlwaysPolyLine turns plain polylines and lines into PolyLine. When the conversion
            // produces anything that is not a PolyLine, the as-cast yields null.
            PolyLine pl = GetObjectFromId(
                id, PolyLineConvPreference.AlwaysPolyLine) as PolyLine;
            return pl;
        }

        public PolyArc GetPolyArc(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyArc(out settings, out id, prompt);
        }

        /// <summary>
        /// Same flow as the PolyLine variant, differing only in the preference passed to the
        /// conversion and the type of the cast.
        /// </summary>
        public PolyArc GetPolyArc(out RenderSettings settings, out ObjectId id, string prompt)
        {
            settings = null;
            id = null;

            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            if (prompt == null)
            {
                prompt = "Select polyline:";
            }
            PromptEntityResult entSelect = ed.GetEntity(prompt);

            if (entSelect.Status != PromptStatus.OK)
            {
                return null;
            }

            id = new AutocadObjectId(entSelect.ObjectId);
            // AlwaysPolyArc makes every polyline kind, line and arc come back as a PolyArc. Other
            // entity types give a result the cast turns into null.
            PolyArc pArc = GetObjectFromId(
                id, PolyLineConvPreference.AlwaysPolyArc) as PolyArc;
            return pArc;
        }

        /// <summary>
        /// Prompts for a string on the command line; a cancelled or otherwise failed prompt gives
        /// null rather than an empty string.
        /// </summary>
        public string GetString(string prompt)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            if (prompt == null)
            {
                prompt = "Enter string:";
            }

            PromptResult pr = ed.GetString(prompt);

            if (pr.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                return null;
            }

            return pr.StringResult;
        }


        public bool GetReal(ref double val, string prompt)
        {
            return false;
        }


        public bool GetAngle(out double angle, Point3d refPoint, string prompt)
        {
            angle = 0.0;
            return false;
        }

        /// <summary>
        /// Collects two opposite corners in order: a point pick, then a corner pick anchored at the
        /// first point. It returns true only when both prompts succeed. If the second prompt fails,
        /// p1 is already set while p2 stays null.
        /// </summary>
        public bool GetRectangle(out Point3d p1, out Point3d p2, string prompt1, string prompt2)
        {
            p1 = null;
            p2 = null;

            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            PromptPointResult point1 = ed.GetPoint(prompt1);
            if (point1.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return false;

            p1 = new Point3d(point1.Value.ToArray());

            // The corner prompt is based on the raw AutoCAD point from the first pick, so the
            // dashed rubber-band rectangle starts at that corner while the cursor moves.
            PromptCornerOptions opt = new PromptCornerOptions(prompt2, point1.Value);
            opt.UseDashedLine = true;

            // The same result variable is reused for the corner pick; p1 was already copied out,
            // so overwriting it loses nothing.
            point1 = ed.GetCorner(opt);
            if (point1.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return false;

            p2 = new Point3d(point1.Value.ToArray());

            return true;
        }

        /// <summary>
        /// Translates the project's SelectionFilter into an AutoCAD DXF filter list. Each non-empty
        /// criterion becomes its own &lt;OR ... OR&gt; group, and separate groups must all match.
        /// For example, layers A and B with the LINE type bit produce &lt;OR, 8:A, 8:B, OR&gt;,
        /// &lt;OR, 0:LINE, OR&gt;, which selects lines lying on A or on B. Results are returned as
        /// AutocadObjectId wrappers.
        /// </summary>
        public List<ObjectId> GetFilterSelectionSet(SelectionFilter filter, bool silent, string prompt)
        {
            List<TypedValue> acadFilter = new List<TypedValue>();
            List<ObjectId> outSet = new List<ObjectId>();

            // An empty layer list adds no layer group, so layer does not restrict the selection.
            if (filter.Layers.Count > 0)
            {
                acadFilter.Add(new TypedValue((int)DxfCode.Operator, "<OR"));

                foreach (string layer in filter.Layers)
                {
                    acadFilter.Add(new TypedValue((int)DxfCode.LayerName, layer));
                }

                acadFilter.Add(new TypedValue((int)DxfCode.Operator, "OR>"));
            }
            if (filter.XdataAppNames.Count > 0)
            {
                acadFilter.Add(new TypedValue((int)DxfCode.Operator, "<OR"));

                foreach (string appName in filter.XdataAppNames)
                {
                    // Group code 1001 is the xdata application name, so this matches entities
                    // carrying extended data for any of the listed applications.
                    acadFilter.Add(new TypedValue(1001, appName));
                }

                acadFilter.Add(new TypedValue((int)DxfCode.Operator, "OR>"));
            }
            {
                List<string> lstTypes = new List<string>();
                // Types is a flag set. Each set bit adds one DXF entity name, so several types can
                // be requested together.
                if ((filter.Types & SelectionFilter.Type.LINE) != 0)
                {
                    lstTypes.Add("LINE");
                }

                if ((filter.Types & SelectionFilter.Type.POINT) != 0)
                {
                    lstTypes.Add("POINT");
                }

                if ((filter.Types & SelectionFilter.Type.POLYLINE) != 0)
                {
                    lstTypes.Add("POLYLINE");
                }

                if ((filter.Types & SelectionFilter.Type.TEXT) != 0)
                {
                    lstTypes.Add("TEXT");
                }

                // With no type bit set, no type group is added and entities of every type pass.
                if (lstTypes.Count > 0)
                {
                    acadFilter.Add(new TypedValue((int)DxfCode.Operator, "<OR"));
                    foreach (string linew in lstTypes)
                    {
                        acadFilter.Add(new TypedValue((int)DxfCode.Start, linew));
                    }
                    acadFilter.Add(new TypedValue((int)DxfCode.Operator, "OR>"));
                }
                Autodesk.AutoCAD.EditorInput.SelectionFilter selFilter = new Autodesk.AutoCAD.EditorInput.SelectionFilter(acadFilter.ToArray());
                {
                    PromptSelectionResult result;

                    // In silent mode SelectAll scans the drawing without any user interaction, and
                    // the prompt argument is ignored.
                    if (silent)
                    {
                        result = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(selFilter);
                    }
                    else
                    {
                        PromptSelectionOptions opt = new PromptSelectionOptions();
                        if (prompt != null)
                        {
                            // Only a non-null prompt replaces the editor's default selection
                            // message.
                            opt.MessageForAdding = prompt;
                        }

                        result = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.GetSelection(opt, selFilter);
                    }

                    // Any non-OK status, including a cancelled selection, yields an empty list
                    // rather than null.
                    if (result.Status != PromptStatus.OK)
                    {
                        return outSet;
                    }
                    else
                    {
                        SelectionSet selection = result.Value;

                        if (selection == null)
                        {
                            return outSet;
                        }

                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in selection.GetObjectIds())
                        {
                            // Each raw AutoCAD id is wrapped so the rest of the program can pass
                            // it back into the methods of this class.
                            outSet.Add(new AutocadObjectId(objId));
                        }

                        return outSet;
                    }
                }
            }
        }

        public void Regen()
        {
            // Recomputes the display of the active document's drawing.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.Regen();
        }

        public void Redraw()
        {
            // Refreshes the screen only, without the full regeneration that Regen performs.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
        }

        #region get/set objects
        /// <summary>
        /// Dynamic keeps each entity in its natural shape. Lines stay Line and arcs stay Arc.
        /// Lightweight and 2D polylines become PolyArc only when they have bulges, and PolyLine
        /// otherwise.
        /// </summary>
        public Geometry GetObjectFromId(ObjectId id)
        {
            return GetObjectFromId(id, PolyLineConvPreference.Dynamic);
        }

        /// <summary>
        /// returns object or null if nothing found
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pb">how to convert polylines, lines and arcs</param>
        /// <returns></returns>
        public Geometry GetObjectFromId(ObjectId id, PolyLineConvPreference pb)
        {
            // Ids from another backend cannot be opened here and give null.
            AutocadObjectId aid = id as AutocadObjectId;

            if (aid == null)
            {
                return null;
            }

            // The transaction stays open for the whole dispatch because the polyline converters
            // open their vertex objects through it.
            using (TransactionHelper tr = new TransactionHelper())
            {
                // Opened read-only. Objects that are not entities, such as table records, fail the
                // cast and give null.
                Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.CurTransaction.GetObject(aid.AcadObjId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;

                if (ent == null)
                {
                    return null;
                }

                // Each branch passes the same preference on, except blocks, texts and points,
                // which have a single target type. An AttributeReference is a DBText, so it would
                // take the text branch.
                if (ent is Polyline3d)
                {
                    return Convert(ent as Polyline3d, tr.CurTransaction, pb);
                }
                else if (ent is Polyline)
                {
                    return Convert(ent as Polyline, tr.CurTransaction, pb);
                }
                else if (ent is Polyline2d)
                {
                    return Convert(ent as Polyline2d, tr.CurTransaction, pb);
                }
                else if (ent is Autodesk.AutoCAD.DatabaseServices.Line)
                {
                    return Convert(ent as Autodesk.AutoCAD.DatabaseServices.Line, pb);
                }
                else if (ent is Autodesk.AutoCAD.DatabaseServices.BlockReference)
                {
                    return Convert(ent as Autodesk.AutoCAD.DatabaseServices.BlockReference);
                }
                else if (ent is Autodesk.AutoCAD.DatabaseServices.Arc)
                {
                    return Convert(ent as Autodesk.AutoCAD.DatabaseServices.Arc, pb);
                }
                else if (ent is Autodesk.AutoCAD.DatabaseServices.DBText)
                {
                    return Convert(ent as Autodesk.AutoCAD.DatabaseServices.DBText);
                }
                else if (ent is Autodesk.AutoCAD.DatabaseServices.DBPoint)
                {
                    return Convert(ent as Autodesk.AutoCAD.DatabaseServices.DBPoint);
                }

                // Any other entity type, for example a circle or a hatch, yields null.
                return null;
            }
        }
        #endregion


        #region conversion to VidLib

        #region geometry
        /// <summary>
        /// Reads a 3D polyline by opening each vertex object through the caller's transaction. A
        /// zero bulge is recorded for every vertex because these polylines hold only straight
        /// segments.
        /// </summary>
        internal Geometry Convert(
            Autodesk.AutoCAD.DatabaseServices.Polyline3d pl3d,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            PolyLineConvPreference pb)
        {
            if (pl3d == null)
            {
                return null;
            }

            List<VidLibNet.Point3d> pts = new List<Point3d>();
            List<double> bulges = new List<double>();

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in pl3d)
            {
                Autodesk.AutoCAD.DatabaseServices.PolylineVertex3d vx =
                    tr.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.PolylineVertex3d;
                Point3d pt = new VidLibNet.Point3d(vx.Position.X, vx.Position.Y, vx.Position.Z);
                pts.Add(pt);
                bulges.Add(0);
            }

            // Only AlwaysPolyArc yields a PolyArc; Dynamic and AlwaysPolyLine both yield a closed
            // or open PolyLine.
            if (pb == PolyLineConvPreference.AlwaysPolyArc)
            {
                return ConvertToPolyArc(pts, bulges, pl3d.Closed);
            }
            else
            {
                return ConvertToPolyLine(pts, pl3d.Closed);
            }
        }

        /// <summary>
        /// Reads a lightweight polyline by vertex index; the bulge at index i describes the segment
        /// that starts at vertex i.
        /// </summary>
        internal Geometry Convert(
            Autodesk.AutoCAD.DatabaseServices.Polyline pl,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            PolyLineConvPreference pb)
        {
            if (pl == null)
            {
                return null;
            }

            List<VidLibNet.Point3d> pts = new List<Point3d>();
            List<double> bulges = new List<double>();

            for (int i = 0; i < pl.NumberOfVertices; i++)
            {
                VidLibNet.Point3d pt = new VidLibNet.Point3d(pl.GetPoint3dAt(i).X,
                    pl.GetPoint3dAt(i).Y, pl.GetPoint3dAt(i).Z);
                double bulge = pl.GetBulgeAt(i);
                pts.Add(pt);
                bulges.Add(bulge);
            }

            // A polyline with bulges always becomes a PolyArc, so even a caller asking for
            // AlwaysPolyLine gets a PolyArc here.
            if (pb == PolyLineConvPreference.AlwaysPolyArc || pl.HasBulges)
            {
                return ConvertToPolyArc(pts, bulges, pl.Closed);
            }
            else
            {
                return ConvertToPolyLine(pts, pl.Closed);
            }
        }

        /// <summary>
        /// Reads a 2D polyline through its vertex objects, keeping each vertex's bulge and noting
        /// whether any segment is curved.
        /// </summary>
        internal Geometry Convert(
            Autodesk.AutoCAD.DatabaseServices.Polyline2d pl,
            Autodesk.AutoCAD.DatabaseServices.Transaction tr,
            PolyLineConvPreference pb)
        {
            if (pl == null)
            {
                return null;
            }

            List<VidLibNet.Point3d> pts = new List<Point3d>();
            List<double> bulges = new List<double>();
            bool isArc = false;

            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in pl)
            {
                Autodesk.AutoCAD.DatabaseServices.Vertex2d vx =
                    tr.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Vertex2d;
                Point3d pt = new VidLibNet.Point3d(vx.Position.X, vx.Position.Y, vx.Position.Z);
                pts.Add(pt);
                bulges.Add(vx.Bulge);

                // double.Epsilon is the smallest positive double, so this test marks the polyline
                // as curved on any nonzero bulge.
                if (Math.Abs(vx.Bulge) > double.Epsilon)
                {
                    isArc = true;
                }
            }

            if (pb == PolyLineConvPreference.AlwaysPolyArc || isArc)
            {
                return ConvertToPolyArc(pts, bulges, pl.Closed);
            }
            else
            {
                return ConvertToPolyLine(pts, pl.Closed);
            }
        }

        /// <summary>
        /// Points and bulges are parallel lists of equal length; bulge i belongs to the segment
        /// leaving point i, and the closed flag goes to the constructor.
        /// </summary>
        internal Geometry ConvertToPolyArc(List<Point3d> pts, List<double> bulges, bool isClosed)
        {
            PolyArc arc = new PolyArc(pts.ToArray(), bulges.ToArray(), isClosed);

            return arc;
        }

        /// <summary>
        /// PolyLine takes no closed flag in its constructor, so closing is a separate step after
        /// construction.
        /// </summary>
        internal Geometry ConvertToPolyLine(List<Point3d> pts, bool isClosed)
        {
            PolyLine pline = new PolyLine(pts.ToArray());

            if (isClosed)
                pline.MakeClosed();

            return pline;
        }

        /// <summary>
        /// A line becomes a one-segment PolyArc under AlwaysPolyArc, a two-point PolyLine under
        /// AlwaysPolyLine, and stays a VidLibNet Line under Dynamic.
        /// </summary>
        internal Geometry Convert(
            Autodesk.AutoCAD.DatabaseServices.Line acadLine,
            PolyLineConvPreference pb)
        {
            if (acadLine == null)
            {
                return null;
            }

            VidLibNet.Line line = new VidLibNet.Line(acadLine.StartPoint.X, acadLine.StartPoint.Y, acadLine.StartPoint.Z,
                acadLine.EndPoint.X, acadLine.EndPoint.Y, acadLine.EndPoint.Z);

            if (pb == PolyLineConvPreference.AlwaysPolyArc)
            {
                return new PolyArc(line);
            }
            else if (pb == PolyLineConvPreference.AlwaysPolyLine)
            {
                Point3d[] pts = new Point3d[2];
                pts[0] = line.Point1;
                pts[1] = line.Point2;

                return new PolyLine(pts);
            }

            return line;
        }

        /// <summary>
        /// Re-expresses an AutoCAD arc, which is given by center, radius and counterclockwise start
        /// and end angles, as a VidLibNet Arc built from its chord p1 to p2 and a signed height.
        /// </summary>
        internal Geometry Convert(
            Autodesk.AutoCAD.DatabaseServices.Arc acadArc,
            PolyLineConvPreference pb)
        {
            if (acadArc == null)
            {
                return null;
            }

            Point3d p1 = new VidLibNet.Point3d(acadArc.StartPoint.X, acadArc.StartPoint.Y,
                acadArc.StartPoint.Z); ;
            Point3d p2 = new VidLibNet.Point3d(acadArc.EndPoint.X, acadArc.EndPoint.Y,
                acadArc.EndPoint.Z);

            double div2chord = p1.DistanceTo(p2) / 2.0;
            double r = acadArc.Radius;
            // Height of the minor arc over its chord. For example, r = 10 and a chord of 12 give a
            // half chord of 6, the square root of 100 − 36 = 8, and a height of 10 − 8 = 2.
            double div2sag = Math.Abs(r - Math.Sqrt(r * r - div2chord * div2chord));

            double sa = acadArc.StartAngle;
            double ea = acadArc.EndAngle;

            // Both conditions are the two ways a counterclockwise sweep from StartAngle to
            // EndAngle exceeds π. The second wraps past zero: sa = 5, ea = 3 sweeps 2π − 2 ≈ 4.28.
            // The value then becomes the negated major-arc height, −(2r − height); with the
            // numbers above, −20 + 2 = −18.
            if (ea > sa && Math.Abs(ea - sa) > Math.PI)
            {
                div2sag = -r * 2.0 + Math.Abs(div2sag);
            }
            else if (ea < sa && Math.Abs(ea - sa) < Math.PI)
            {
                div2sag = -r * 2.0 + Math.Abs(div2sag);
            }

            Point3d c = new VidLibNet.Point3d(acadArc.Center.X, acadArc.Center.Y, acadArc.Center.Z);
            // The sign is flipped once more when p1.Angle(p2, c) is below π, so the final sign
            // depends on both the sweep test and this angle test. The −18 above would become +18.
            if (p1.Angle(p2, c) < Math.PI)
            {
                div2sag = -div2sag;
            }

            // The arc is rebuilt from the signed height and the chord line; the center and radius
            // are not passed on.
            VidLibNet.Arc arc = new VidLibNet.Arc(div2sag, new VidLibNet.Line(p1, p2));

            if (pb == PolyLineConvPreference.AlwaysPolyArc)
            {
                return new PolyArc(arc);
            }

            return arc;
        }

        /// <summary>
        /// A point entity maps to its position alone; other point properties are not carried over.
        /// </summary>
        internal Point3d Convert(
            Autodesk.AutoCAD.DatabaseServices.DBPoint acadPoint)
        {
            if (acadPoint == null)
            {
                return null;
            }

            Point3d pt = new VidLibNet.Point3d(acadPoint.Position.X, acadPoint.Position.Y,
                acadPoint.Position.Z);
            return pt;
        }

        /// <summary>
        /// Builds the project's Block from a block reference. The name is read from the referenced
        /// block definition, not from the reference, and the X and Y scale, rotation and attributes
        /// are copied. The Z scale is not passed on.
        /// </summary>
        internal GARNOTRO.Base.Drawing.Entity.Block Convert(Autodesk.AutoCAD.DatabaseServices.BlockReference acadBlockRef)
        {
            if (acadBlockRef == null)
            {
                return null;
            }

            string name;
            // This opens a transaction of its own, independent of any transaction the caller
            // holds.
            using (TransactionHelper tr = new TransactionHelper())
            {
                Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.
                    DatabaseServices.HostApplicationServices.WorkingDatabase;

                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord btr =
                    tr.CurTransaction.GetObject(acadBlockRef.BlockTableRecord,
                    OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;

                // If the definition record cannot be opened as a BlockTableRecord, no block is
                // returned at all.
                if (btr == null)
                {
                    return null;
                }

                name = btr.Name;

                Point3d pt = new VidLibNet.Point3d(acadBlockRef.Position.X, acadBlockRef.Position.Y,
                    acadBlockRef.Position.Z);

                Entity.Block bref = new GARNOTRO.Base.Drawing.Entity.Block(
                    pt, name, acadBlockRef.ScaleFactors.X, acadBlockRef.ScaleFactors.Y,
                    acadBlockRef.Rotation);

                // Every attribute reference is converted to an AttributeText and keyed by its tag.
                if (acadBlockRef.AttributeCollection != null)
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId id in acadBlockRef.AttributeCollection)
                    {
                        Autodesk.AutoCAD.DatabaseServices.AttributeReference attr =
                            tr.CurTransaction.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.AttributeReference;

                        if (attr == null)
                        {
                            continue;
                        }

                        string tag = attr.Tag;
                        // The origin point and height 1.0 are placeholders; ConvertHelper
                        // overwrites the insertion point, height, width factor and rotation from
                        // the attribute.
                        AttributeText val = new AttributeText(attr.TextString, new VidLibNet.Point3d(), 1.0);
                        ConvertHelper(attr, val);

                        bref.Attributes.Add(tag, val);
                    }
                }

                return bref;
            }
        }

        /// <summary>
        /// Copies justification, placement, height, width factor and rotation from an AutoCAD text
        /// or attribute onto a project Text. The insertion point is chosen from Position or
        /// AlignmentPoint according to the justification.
        /// </summary>
        internal void ConvertHelper(Autodesk.AutoCAD.DatabaseServices.DBText acadText, GARNOTRO.Base.Drawing.Entity.Text text)
        {
            Point3d center = null;
            Point3d alignment = null;

            // All four AutoCAD vertical modes are mapped.
            switch (acadText.VerticalMode)
            {
                case Autodesk.AutoCAD.DatabaseServices.TextVerticalMode.TextBase:
                    text.VerJustify = Entity.Text.VerJustifyType.BASELINE;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextVerticalMode.TextBottom:
                    text.VerJustify = Entity.Text.VerJustifyType.BOTTOM;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextVerticalMode.TextTop:
                    text.VerJustify = Entity.Text.VerJustifyType.TOP;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextVerticalMode.TextVerticalMid:
                    text.VerJustify = Entity.Text.VerJustifyType.MIDDLE;
                    break;
            }

            // All six AutoCAD horizontal modes are mapped; TextMid and TextCenter both map to
            // CENTER.
            switch (acadText.HorizontalMode)
            {
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextAlign:
                    text.HorJustify = Entity.Text.HorJustifyType.ALIGNED;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextFit:
                    text.HorJustify = Entity.Text.HorJustifyType.FIT;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextLeft:
                    text.HorJustify = Entity.Text.HorJustifyType.LEFT;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextCenter:
                    text.HorJustify = Entity.Text.HorJustifyType.CENTER;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextRight:
                    text.HorJustify = Entity.Text.HorJustifyType.RIGHT;
                    break;
                case Autodesk.AutoCAD.DatabaseServices.TextHorizontalMode.TextMid:
                    text.HorJustify = Entity.Text.HorJustifyType.CENTER;
                    break;
            }

            // AutoCAD keeps a text's placement in Position only for left-baseline, aligned and fit
            // justifications; every other justification places the text at AlignmentPoint. This
            // flag selects which of the two points is read.
            bool needCenter = (text.VerJustify == Entity.Text.VerJustifyType.BASELINE)
                && (text.HorJustify == Entity.Text.HorJustifyType.LEFT
                || text.HorJustify == Entity.Text.HorJustifyType.ALIGNED
                || text.HorJustify == Entity.Text.HorJustifyType.FIT);

            if (needCenter)
            {
                center = new VidLibNet.Point3d(acadText.Position.X, acadText.Position.Y,
                    acadText.Position.Z);

                // Aligned and fit text span the baseline from Position to AlignmentPoint, so both
                // points are kept.
                if (text.HorJustify == Entity.Text.HorJustifyType.ALIGNED
                    || text.HorJustify == Entity.Text.HorJustifyType.FIT)
                {
                    alignment = new VidLibNet.Point3d(acadText.AlignmentPoint.X,
                        acadText.AlignmentPoint.Y, acadText.AlignmentPoint.Z);
                }
            }
            else
            {
                // For example, right-justified text takes AlignmentPoint as its insertion point,
                // and the alignment point stays null.
                center = new VidLibNet.Point3d(acadText.AlignmentPoint.X,
                    acadText.AlignmentPoint.Y, acadText.AlignmentPoint.Z);
            }

            text.InsertionPoint = center;
            text.AlignmentPoint = alignment;
            text.Height = acadText.Height;
            text.WidthFactor = acadText.WidthFactor;
            text.Rotation = acadText.Rotation;
        }

        /// <summary>
        /// The origin point is a placeholder that ConvertHelper replaces with the text's real
        /// insertion point.
        /// </summary>
        internal Entity.Text Convert(Autodesk.AutoCAD.DatabaseServices.DBText acadText)
        {
            if (acadText == null)
            {
                return null;
            }

            Entity.Text text = new Text(acadText.TextString,
                new VidLibNet.Point3d(), acadText.Height);

            ConvertHelper(acadText, text);

            return text;
        }
        #endregion
        #endregion

        #region misc
        /// <summary>
        /// Collects the layer name, the converted lineweight and the color of an entity. Null is
        /// returned for ids of another backend and for non-entities.
        /// </summary>
        public RenderSettings GetRenderSettings(ObjectId id)
        {
            AutocadObjectId aid = id as AutocadObjectId;
            if (aid == null)
            {
                return null;
            }

            using (TransactionHelper tr = new TransactionHelper())
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.CurTransaction.GetObject(aid.AcadObjId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;

                if (ent == null)
                {
                    return null;
                }

                RenderSettings settings = new RenderSettings();
                settings.Layer = ent.Layer;
                settings.LineWeight =
                    AutocadRenderer.LineWeightConv(ent.LineWeight);

                // The ByLayer and ByBlock flags are stored next to the RGB values so a consumer
                // can tell that the shown color comes from the layer or from the enclosing block.
                RenderColor rc = new RenderColor(ent.Color.Red, ent.Color.Green,
                    ent.Color.Blue);
                rc.ByLayer = ent.Color.IsByLayer;
                rc.ByBlock = ent.Color.IsByBlock;

                settings.ColorRgb = rc;

                return settings;
            }
        }

        /// <summary>
        /// Opens the object for write and erases it. Any exception, for example from an already
        /// erased object or one on a locked layer, is caught and reported as false.
        /// </summary>
        public bool EraseEntity(ObjectId id)
        {
            AutocadObjectId aid = id as AutocadObjectId;
            if (aid == null)
            {
                return false;
            }

            try
            {
                using (TransactionHelper tr = new TransactionHelper())
                {
                    Autodesk.AutoCAD.DatabaseServices.DBObject ent =
                        tr.CurTransaction.GetObject(aid.AcadObjId, OpenMode.ForWrite);
                    ent.Erase();
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public void EraseAllEntities()
        {
        }

        /// <summary>
        /// Erases everything SelectAll finds on the listed layers, each entity in its own
        /// transaction. Entities that fail to erase are skipped without notice.
        /// </summary>
        public void EraseFromLayers(ArrayList layers)
        {
            SelectionFilter flt = new SelectionFilter();
            foreach (object layer in layers)
            {
                flt.Layers.Add(layer);
            }
            // Silent mode runs SelectAll, so the empty prompt is never shown.
            List<ObjectId> ids = GetFilterSelectionSet(flt, true, "");
            foreach (ObjectId id in ids)
            {
                EraseEntity(id);
            }
        }

        /// <summary>
        /// Single-layer form of the method above; an entity that cannot be erased is skipped.
        /// </summary>
        public void EraseFromLayer(string layer)
        {
            SelectionFilter flt = new SelectionFilter();
            flt.Layers.Add(layer);
            List<ObjectId> ids = GetFilterSelectionSet(flt, true, "");
            foreach (ObjectId id in ids)
            {
                EraseEntity(id);
            }
        }

        void Utility.EraseFromLayer(Regex layer)
        {
        }

        #endregion

        #region xdata
        /// <summary>
        /// Writes one xdata record as three values: group code 1001 with the application name, 1000
        /// with the entry name, and then the value. The numeric value of xdata.Type is used
        /// directly as the group code of the value.
        /// </summary>
        public bool AddXdata(Xdata xdata, ObjectId objId)
        {
            AutocadObjectId aid = objId as AutocadObjectId;
            if (aid == null)
            {
                return false;
            }

            using (TransactionHelper tr = new TransactionHelper())
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.CurTransaction.GetObject(aid.AcadObjId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;

                if (ent == null)
                {
                    return false;
                }

                ResultBuffer rb = new ResultBuffer(new TypedValue(1001, xdata.AppName));
                rb.Add(new TypedValue(1000, xdata.Name.ToString()));
                rb.Add(new TypedValue((int)xdata.Type, xdata.Value));

                // Registration of the application and the xdata write go through the same
                // transaction as the entity opened above.
                WriteXData(xdata.AppName, ent, rb, tr.CurTransaction);
            }

            return true;
        }

        /// <summary>
        /// Makes sure the application name is registered, then writes or appends the record for
        /// that application on the object. The caller's transaction must be open.
        /// </summary>
        private void WriteXData(string xdataAppName,
            DBObject obj, ResultBuffer rb, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc =
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            {
                RegAppTable rat = (RegAppTable)tr.GetObject(doc.Database.RegAppTableId,
                    OpenMode.ForRead);
                // Xdata for an application missing from the RegApp table is rejected by AutoCAD,
                // so the name is registered first when needed.
                if (!rat.Has(xdataAppName))
                {
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = xdataAppName;

                    // The table is switched to write mode only when a record is actually added.
                    rat.UpgradeOpen();
                    rat.Add(ratr);
                    // Adding the new record to the transaction ties its lifetime to the commit or
                    // abort of that transaction.
                    tr.TransactionManager.AddNewlyCreatedDBObject(ratr, true);
                }
            }

            ResultBuffer orb = obj.GetXDataForApplication(xdataAppName);
            if (orb == null)
            {
                // When the object has no xdata for this application yet, the whole new buffer,
                // including its 1001 header, is stored as it is.
                obj.XData = rb;
                return;
            }

            // Otherwise the new buffer's 1001 header is skipped and its name/value pair is
            // appended after the existing ones. Writing "W" twice thus leaves 1001 app, 1000 W,
            // v1, 1000 W, v2, and GetXdata then returns v1.
            ResultBufferEnumerator it = rb.GetEnumerator();

            bool bFirst = true;
            while (it.MoveNext())
            {
                if (bFirst)
                {
                    bFirst = false;
                    continue;
                }

                orb.Add(it.Current);
            }

            // Assigning a buffer headed by one application replaces only that application's xdata;
            // data of other applications on the object remains.
            obj.XData = orb;
        }

        /// <summary>
        /// Scans the parsed records in stored order and returns the first whose name equals
        /// xdataName. When nothing matches it returns false, and result keeps a fresh default
        /// Xdata.
        /// </summary>
        public bool GetXdata(string appName, string xdataName, ObjectId objId, out Xdata result)
        {
            result = new Xdata();
            List<Xdata> lst = GetXdataByAppName(appName, objId);
            foreach (Xdata xd in lst)
            {
                if (xd.AppName == xd.AppName && xdataName == xd.Name)
                {
                    result = xd;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the layout written by AddXdata: the 1001 header is skipped, then values are read
        /// in pairs of name and value.
        /// </summary>
        public List<Xdata> GetXdataByAppName(string appName, ObjectId objId)
        {
            List<Xdata> lst = new List<Xdata>();

            AutocadObjectId aid = objId as AutocadObjectId;
            if (aid == null)
            {
                return lst;
            }

            using (TransactionHelper tr = new TransactionHelper())
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.CurTransaction.GetObject(aid.AcadObjId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;

                ResultBuffer rb = ent.GetXDataForApplication(appName);

                if (rb == null)
                {
                    return lst;
                }

                ResultBufferEnumerator etor = rb.GetEnumerator();

                bool firstIter = true;

                while (etor.MoveNext())
                {
                    if (firstIter)
                    {
                        firstIter = false;
                        continue;
                    }

                    TypedValue tvName = etor.Current;

                    // A name with no value after it ends the loop, so a trailing unpaired entry is
                    // dropped.
                    if (!etor.MoveNext())
                    {
                        break;
                    }

                    TypedValue tvVal = etor.Current;

                    // The name is taken as text, and the value's group code is cast back to
                    // Xdata.Types, mirroring the cast that AddXdata performs.
                    Xdata xd = new Xdata(appName, tvName.Value.ToString(),
                        (Xdata.Types)tvVal.TypeCode, tvVal.Value);
                    lst.Add(xd);
                }
            }

            return lst;
        }

        /// <summary>
        /// Removes one application's xdata from an entity; ids of another backend and entities
        /// without that xdata are left alone.
        /// </summary>
        public void EraseXdataByAppName(string appName, ObjectId objId)
        {
            AutocadObjectId aid = objId as AutocadObjectId;
            if (aid == null)
            {
                return;
            }

            using (TransactionHelper tr = new TransactionHelper())
            {
                Autodesk.AutoCAD.DatabaseServices.Entity ent =
                    tr.CurTransaction.GetObject(aid.AcadObjId,
                    OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Entity;

                ResultBuffer rb = ent.GetXDataForApplication(appName);

                if (rb == null)
                {
                    return;
                }

                // Setting XData to a buffer that holds only the 1001 application header clears
                // that application's data and leaves other applications' data in place.
                ent.XData = new ResultBuffer(new TypedValue(1001, appName));
            }
        }

        #region move
        public void Move(List<ObjectId> ids, Point3d ptFrom, Point3d ptTo)
        {
        }

        void Utility.Move(ObjectId objId, Point3d ptFrom, Point3d ptTo)
        {
        }

        public void MoveAll(Point3d ptFrom, Point3d ptTo)
        {
        }
        #endregion

        #endregion

        #region database
        /// <summary>
        /// Sets the current view to exactly the drawing's extents, with no margin. For example,
        /// extents (0,0) to (100,50) give center (50,25), width 100 and height 50.
        /// </summary>
        public void ZoomExtends()
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Database;
            // Recomputing the extents first keeps Extmin and Extmax from lagging behind entities
            // added or erased since the last update.
            db.UpdateExt(true);
            // The view record is never added to the database; it only carries the center and size
            // to SetCurrentView.
            using (ViewTableRecord v = new ViewTableRecord())
            {
                Point2d max = new Point2d(
                    db.Extmax.X, db.Extmax.Y
                    );
                Point2d min = new Point2d(
                    db.Extmin.X, db.Extmin.Y
                    );

                v.CenterPoint = min + ((max - min) / 2.0);

                v.Height = Math.Abs(max.Y - min.Y);
                v.Width = Math.Abs(max.X - min.X);

                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.
                    SetCurrentView(v);
            }
        }

        /// <summary>
        /// Centers the view between the two points and sizes it to their spread; Z is ignored.
        /// </summary>
        public void ZoomWindow(Point3d ptA, Point3d ptB)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Database;

            using (ViewTableRecord v = new ViewTableRecord())
            {
                Point2d a = new Point2d(
                    ptA.X, ptA.Y
                    );
                Point2d b = new Point2d(
                    ptB.X, ptB.Y
                    );

                // The midpoint and the absolute differences make the result the same whichever
                // corner is passed first.
                v.CenterPoint = b + ((a - b) / 2.0);

                v.Height = Math.Abs(a.Y - b.Y);
                v.Width = Math.Abs(a.X - b.X);

                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.
                    SetCurrentView(v);
            }
        }

        public void ZoomScaled(double factor)
        {
        }
        #endregion

        #region drawing extends
        public DrawingExtends GetDrawingExtends()
        {
            return null;
        }
        #endregion

        #region render
        public RenderColor GetModelBkColor()
        {
            return default(RenderColor);
        }
        #endregion

        #region blocks
        /// <summary>
        /// Delegates to AutocadRenderer with the Z scale fixed at 1.
        /// </summary>
        public ObjectId InsertBlock(Point3d insertPt, string path,
            double xScale, double yScale, double rotRad, string layer,
            Attributes attributes)
        {
            return AutocadRenderer.InsertBlock(insertPt, path, xScale, yScale, 1, rotRad, layer,
                attributes);
        }
        #endregion
        #region render helpers
        public void InsertZedGraphAsVector(MasterPane pane, Point3d insertPt, string name,
            double xScale, double yScale)
        {
        }

        public void InsertZedGraphAsBitmap(MasterPane pane, Point3d insertPt, string name,
            double xScale, double yScale)
        {
        }
        #endregion

        #region misc

        #region move
        public void ScaleAll(Point3d basePt, double scaleFactor)
        {
        }
        #endregion
        #region Text Extends
        public DrawingExtends GetTextExtends(ObjectId textId)
        {
            return null;
        }
        #endregion
        public void SetView3D(View3D view)
        {
        }

        public void RotateView3D(double xRad, double yRad, double zRad)
        {
        }
        #endregion

        #region linetypes
        /// <summary>
        /// Looks for a linetype file relative to this assembly. It first goes two directories up
        /// from the assembly folder and checks the Autocad folder of each immediate subdirectory
        /// there. Then it searches that whole tree recursively. If nothing is found, or the search
        /// throws, the name is returned unchanged.
        /// </summary>
        static private string locateLinetypeFile(string filename)
        {
            try
            {
                string asmPath = Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location);
                asmPath = Path.Combine(asmPath, "..\\..");

                string[] dirs = Directory.GetDirectories(asmPath, "*", SearchOption.TopDirectoryOnly);
                foreach (string dir in dirs)
                {
                    string path = Path.Combine(dir, "Autocad");
                    path = Path.Combine(path, filename);
                    if (File.Exists(path))
                    {
                        return path;
                    }
                }

                // The recursive search returns the first match in the order the file system
                // reports it.
                string[] files = Directory.GetFiles(asmPath, filename, SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    return files[0];
                }

                return filename;
            }
            catch (Exception ex)
            {
                return filename;
            }
        }

        /// <summary>
        /// Makes sure a linetype exists in the working database within the caller's open
        /// transaction, in at most two attempts. It first loads from the name as given. After any
        /// exception it retries once with the path found by locateLinetypeFile, and a second
        /// exception gives false.
        /// </summary>
        internal static bool LoadLineType(string linetype,
            string filename, Autodesk.AutoCAD.DatabaseServices.Transaction tr)
        {
            int loadTry = 0;
            Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Autodesk.AutoCAD.DatabaseServices.Database db =
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            while (true)
            {
                try
                {
                    Autodesk.AutoCAD.DatabaseServices.LinetypeTable linetypeTable =
                        (Autodesk.AutoCAD.DatabaseServices.LinetypeTable)(tr.GetObject(
                        db.LinetypeTableId, OpenMode.ForRead));

                    // A linetype that is already defined returns true without reading any file.
                    if (linetypeTable.Has(linetype))
                    {
                        return true;
                    }

                    Autodesk.AutoCAD.DatabaseServices.
                        HostApplicationServices.WorkingDatabase.LoadLineTypeFile(
                        linetype, filename);

                    // The result is whether the table now holds the linetype, checked on the table
                    // opened before loading.
                    return linetypeTable.Has(linetype);
                }
                catch
                {
                    if (loadTry == 0)
                    {
                        loadTry++;

                        // The located path replaces the name for the single retry; loadTry ensures
                        // the loop runs at most twice.
                        filename = locateLinetypeFile(filename);

                        continue;
                    }
                    return false;
                }
            }
        } 
        #endregion

        public ObjectId CreateLayer(LayerSettings l)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ModifyLayer(LayerSettings l)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ModifyLayer(ObjectId objId, LayerSettings l)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetToolTip(ObjectId objId, string tooltip)
        {
        }

        public List<string> GetLayers()
        {
            return null;
        }
        #endregion
    }
}

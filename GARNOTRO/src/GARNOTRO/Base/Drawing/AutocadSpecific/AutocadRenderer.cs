/*
 * Turns VidLibNet geometry and GARNOTRO text, block and cylinder entities into AutoCAD entities in
 * model space. Most Draw overloads build one AutoCAD entity and pass it to AddEntityToDb. That
 * method works inside a TransactionHelper: it applies layer, line weight, linetype and color,
 * appends the entity, applies the settings matrix and then the stored local transform, and can add
 * an associative hatch through CreateFill. Displacement and rotation transforms build up in static
 * fields until ClearAllTransforms resets them, so they affect every later draw and block
 * insertion. Draw(Geometry) and the list overloads pick an overload from the runtime geometry
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mml = VidLibNet;
using Acdb = Autodesk.AutoCAD.DatabaseServices;
using Acgi = Autodesk.AutoCAD.GraphicsInterface;
using Acg = Autodesk.AutoCAD.Geometry;
using Acgs = Autodesk.AutoCAD.GraphicsSystem;
using Aced = Autodesk.AutoCAD.EditorInput;
using Acrx = Autodesk.AutoCAD.Runtime;
using Actm = Autodesk.AutoCAD.ApplicationServices;
using Actmi = Autodesk.AutoCAD.DatabaseServices;
using Acl = Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using System.IO;
using System.Windows.Forms;
using GARNOTRO.Base.Drawing.Entity;

namespace GARNOTRO.Base.Drawing.AutocadSpecific
{
    /// <summary>
    /// The transform fields below are static, so transforms added through one instance also apply
    /// to drawing done through any other instance.
    /// </summary>
    public class AutocadRenderer : Renderer
    {
        public AutocadRenderer() : base() { }

        /// <summary>
        /// Builds a lightweight 2D polyline from each point's X and Y, so Z survives only as one
        /// elevation. Returns null when the polyline has no points.
        /// </summary>
        public ObjectId Draw(Mml.PolyLine poly, RenderSettings render)
        {
            if (poly.Count == 0) return null;

            Polyline mpoly = new Polyline();

            foreach (Mml.Point3d p in poly)
            {
                // Inserting at NumberOfVertices appends, which keeps the input order; a bulge of 0
                // makes each segment straight.
                mpoly.AddVertexAt(mpoly.NumberOfVertices, new Acg.Point2d(p.X, p.Y), 0, -1, -1);
            }
            // Only the first point's Z is used as the elevation; the Z values of the other points
            // are dropped.
            if (render.UseZForElevation && poly.Count > 0) mpoly.Elevation = poly[0].Z;
            mpoly.Closed = poly.IsClosed;
            mpoly.Plinegen = render.AcadLinetypeGeneration;
            // Two points or fewer cannot enclose an area, so AddEntityToDb is told not to hatch.
            bool disableHatch = poly.Count <= 2;

            if (render.FillMode != RenderSettings.FillModeType.NONE && poly.Count >= 2)
            {
                // Orients the hatch along the first segment, read as radians, converted to degrees
                // and folded into 0 to 90. Example: a segment at 120° gives (360 + 120) % 90 =
                // 30°, and one at -45° gives 315 % 90 = 45°.
                double angle = (360 + (180 / Math.PI) * poly[0].Angle(poly[1])) % 90;
                // The angle is written into the caller's RenderSettings, so CreateFill reads it
                // from there, and the same settings object still carries it after this call.
                render.HatchAngle = (angle * Math.PI) / 180.0d;
            }

            return AddEntityToDb(mpoly, render, disableHatch);
        }

        /// <summary>
        /// Builds a lightweight polyline whose segments may be arcs. Each vertex except the last
        /// takes its bulge from BulgeAt. Returns null when there are no points.
        /// </summary>
        public ObjectId Draw(Mml.PolyArc polyArc, RenderSettings render)
        {
            if (polyArc.Count == 0) return null;

            Polyline mpoly = new Polyline(polyArc.Count);
            Mml.Point3d p = null;
            int i = 0;
            // After the loop i equals Count - 1, the index of the last vertex. With a single point
            // the loop body never runs and i stays 0.
            for (; i < polyArc.Count - 1; i++)
            {
                double bulge = polyArc.BulgeAt((uint)i);
                p = polyArc[i];
                mpoly.AddVertexAt(i, new Acg.Point2d(p.X, p.Y), bulge, -1, -1);
            }
            p = polyArc[i];
            // The last vertex gets bulge 0, so the closing segment of a closed shape is straight.
            mpoly.AddVertexAt(i, new Acg.Point2d(p.X, p.Y), 0, -1, -1);
            mpoly.Closed = polyArc.IsClosed;
            mpoly.Plinegen = render.AcadLinetypeGeneration;
            // The first point's Z becomes the elevation of the whole polyline; the empty case has
            // already returned, so polyArc[0] exists.
            if (render.UseZForElevation) mpoly.Elevation = polyArc[0].Z;
            // As with PolyLine, two vertices or fewer are never hatched.
            bool disableHatch = polyArc.Count <= 2;
            return AddEntityToDb(mpoly, render, disableHatch);
        }

        /// <summary>
        /// Insert a block (.dwg file)  from file specified by path
        /// </summary>
        /// <param name="insertPt"></param>
        /// <param name="xScale"></param>
        /// <param name="yScale"></param>
        /// <param name="zScale"></param>
        /// <param name="rotRad">rotation angle in radians</param>
        /// <param name="path"></param>
        /// <param name="layer"></param>
        internal static ObjectId InsertBlock(Mml.Point3d insertPt, string path,
            double xScale, double yScale, double zScale, double rotRad, string layer, GARNOTRO.Base.Drawing.Attributes attributes)
        {
            // Insert the drawing

            using (TransactionHelper th = new TransactionHelper())
            {
                // Uses the host's working database, while AddEntityToDb uses the active document's
                // database.
                Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
                Autodesk.AutoCAD.DatabaseServices.BlockTable bt = th.CurTransaction.GetObject(db.BlockTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTable;
                // If the block table or model space cannot be opened, nothing is inserted and null
                // is returned.
                if (bt == null) return null;

                Autodesk.AutoCAD.DatabaseServices.BlockTableRecord space = th.CurTransaction.GetObject(bt[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                if (space == null) return null;
                
                // The definition name is the file name without extension, for example
                // "parts/valve.dwg" becomes "valve". Two files with the same name in different
                // folders therefore share whichever definition was loaded first.
                string blockName = Path.GetFileNameWithoutExtension(path);
                Autodesk.AutoCAD.DatabaseServices.ObjectId blockId;
                // A live definition with that name is reused and the file is not read again, so
                // later changes to the file are not picked up.
                if (bt.Has(blockName))
                {
                    // An erased definition with the name is treated like a missing one, and the
                    // file is loaded again.
                    if (!bt[blockName].IsErased)
                    {
                        Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockTemplate = th.CurTransaction.GetObject(bt[blockName], Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
                        if (blockTemplate == null) return null;

                        blockId = blockTemplate.ObjectId;
                    }
                    else
                    {
                        try
                        {
                            // A side database with no default contents and no document, used only
                            // to read the DWG file.
                            using (Autodesk.AutoCAD.DatabaseServices.Database blockDatabase = new Autodesk.AutoCAD.DatabaseServices.Database(false, true))
                            {
                                blockDatabase.ReadDwgFile(path, System.IO.FileShare.ReadWrite, true, "");

                                // Copies the side database's model space into a new block
                                // definition called blockName and returns that definition's id.
                                blockId = db.Insert(blockName, blockDatabase, false);
                            }
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception e)
                        {
                            // Only AutoCAD runtime errors are caught; the user sees a message box
                            // and gets null. Other exception types propagate.
                            MessageBox.Show("Error: Could not load file\n'" + path + "': " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                    }
                }
                else
                {
                    try
                    {
                        using (Autodesk.AutoCAD.DatabaseServices.Database blockDatabase = new Autodesk.AutoCAD.DatabaseServices.Database(false, true))
                        {
                            blockDatabase.ReadDwgFile(path, System.IO.FileShare.ReadWrite, true, "");

                            blockId = db.Insert(blockName, blockDatabase, false);
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        // Same handling as the erased case: show the error and return null without
                        // inserting anything.
                        MessageBox.Show("Error: Could not load file\n'" + path + "': " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }

                // The reference is placed at insertPt, rotated by rotRad and scaled per axis
                // before any local transform is applied.
                Autodesk.AutoCAD.DatabaseServices.BlockReference blkRef = new Autodesk.AutoCAD.DatabaseServices.BlockReference(
                    new Autodesk.AutoCAD.Geometry.Point3d(insertPt.X, insertPt.Y, insertPt.Z), blockId);
                blkRef.Rotation = rotRad;

                // Set the insertion layer for the block reference
                CreateLayer(layer, Color.FromColorIndex(ColorMethod.None, 7), th.CurTransaction);
                // CreateLayer runs first so the layer exists before it is assigned; a new layer
                // gets color index 7.
                blkRef.Layer = layer;
                blkRef.ScaleFactors = new Autodesk.AutoCAD.Geometry.Scale3d(xScale, yScale, zScale);

                // Add the block reference to model space
                space.AppendEntity(blkRef);
                // The local transform runs after scale and rotation are set and after the append,
                // so it moves or rotates the whole reference as placed.
                if (localTranformMatrix != null)
                    blkRef.TransformBy(localTranformMatrix.Value);

                th.CurTransaction.AddNewlyCreatedDBObject(blkRef, true);

                // Attribute references are not created by the insert itself. One is made for each
                // attribute definition whose tag has text in attributes. Definitions without
                // matching text get no reference.
                if (attributes != null)
                { // the below code "fixes" the block to work with attributes and changes
                    BlockTableRecord btr = th.CurTransaction.GetObject(blockId, OpenMode.ForRead) as BlockTableRecord;
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in btr) // go over all the definitions
                    {
                        AttributeDefinition attDef = th.CurTransaction.GetObject(objId, OpenMode.ForRead) as AttributeDefinition;
                        if (attDef == null) continue;
                        string tag = attDef.Tag;
                        GARNOTRO.Base.Drawing.AttributeText txt = attributes.GetAttributeText(tag);
                        if (txt != null)
                        {
                            AttributeReference attRef = new AttributeReference();
                            // Builds the attribute from its definition using the reference's final
                            // BlockTransform, which already includes the local transform applied
                            // above.
                            attRef.SetAttributeFromBlock(attDef, blkRef.BlockTransform);
                            // Custom text settings replace those copied from the definition;
                            // otherwise the definition's position, height and style are kept.
                            if (!txt.UseDefaultAttributeTextSettings)
                            {
                                SetDBTextSettingsFromGARNOTRO(attRef, txt);
                            }
                            attRef.TextString = txt.Value;
                            blkRef.AttributeCollection.AppendAttribute(attRef);
                            th.CurTransaction.AddNewlyCreatedDBObject(attRef, true);
                        }
                    }

                }
                return new AutocadObjectId(blkRef.ObjectId);
            }
        }

        /// <summary>
        /// block.Name is passed as the DWG file path. From the render settings only the layer is
        /// used; color, linetype and fill are ignored.
        /// </summary>
        public ObjectId Draw(GARNOTRO.Base.Drawing.Entity.Block block, RenderSettings render)
        {
            return InsertBlock(block.InsertPt, block.Name,
                block.XScale, block.YScale, block.ZScale, block.RotRad, render.Layer,
                block.Attributes);
        }

        /// <summary>
        /// A plain enum cast: each RenderSettings.LW value maps to the LineWeight member with the
        /// same numeric value.
        /// </summary>
        internal static LineWeight LineWeightConv(RenderSettings.LW lw)
        {
            return (LineWeight)lw;
        }

        /// <summary>
        /// The reverse cast, which also keeps the numeric value unchanged.
        /// </summary>
        internal static RenderSettings.LW LineWeightConv(LineWeight lw)
        {
            return (RenderSettings.LW)lw;
        }

        /// <summary>
        /// Keeps both endpoints in full 3D. It is always drawn without a hatch.
        /// </summary>
        public ObjectId Draw(Mml.Line line, RenderSettings render)
        {
            Autodesk.AutoCAD.Geometry.Point3d p1 = new Point3d(line.Point1.AsDoubleArray());
            Autodesk.AutoCAD.Geometry.Point3d p2 = new Point3d(line.Point2.AsDoubleArray());
            Autodesk.AutoCAD.DatabaseServices.Line acadLine = new Autodesk.AutoCAD.DatabaseServices.Line(p1, p2);

            return AddEntityToDb(acadLine, render, true);
        }

        /// <summary>
        /// A single point entity at the full 3D position, never hatched.
        /// </summary>
        public ObjectId Draw(Mml.Point3d pt, RenderSettings render)
        {
            DBPoint p = new DBPoint(new Point3d(pt.X, pt.Y, pt.Z));
            return AddEntityToDb(p, render, true);
        }

        /// <summary>
        /// Builds a single-line text entity from the GARNOTRO text and never hatches it.
        /// </summary>
        public ObjectId Draw(GARNOTRO.Base.Drawing.Entity.Text text, RenderSettings render)
        {
            DBText acadText = new DBText();
            SetDBTextSettingsFromGARNOTRO(acadText, text);
            return AddEntityToDb(acadText, render,  true);
        }

        /// <summary>
        /// Copies justification, rotation, width, height and string onto an AutoCAD text. It also
        /// serves attribute references, which derive from DBText.
        /// </summary>
        private static void SetDBTextSettingsFromGARNOTRO(DBText acadText, GARNOTRO.Base.Drawing.Entity.Text text)
        {
            acadText.WidthFactor = text.WidthFactor;

            acadText.VerticalMode = VerJustifyConv(text.VerJustify);
            acadText.HorizontalMode = HorJustifyConv(text.HorJustify);
            acadText.Rotation = text.Rotation;


            // Baseline with left, aligned or fit placement is placed through Position. Every other
            // combination is placed through AlignmentPoint.
            bool defaultVerAndHor = text.VerJustify == GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BASELINE
                && (text.HorJustify == GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.LEFT
                    || text.HorJustify == GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED
                    || text.HorJustify == GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT);

            if (defaultVerAndHor)
            {
                // For these justifications the insertion point is the text's left baseline point.
                acadText.Position = new Acg.Point3d(text.InsertionPoint.AsDoubleArray());

                if ((text.HorJustify == GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED
                    || text.HorJustify == GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT)
                    && (text.AlignmentPoint != null))
                {
                    // Aligned and fit also use a second point to set the text span; if none is
                    // given, only Position is set.
                    acadText.AlignmentPoint = new Acg.Point3d(text.AlignmentPoint.AsDoubleArray());
                }
            }
            else
            {
                // For all other justifications AutoCAD places the text by its alignment point, so
                // the insertion point goes there instead.
                acadText.AlignmentPoint = new Acg.Point3d(text.InsertionPoint.AsDoubleArray());
            }
            acadText.Height = text.Height;
            acadText.TextString = text.TextString;
        }

        /// <summary>
        /// Builds a circle whose normal is +Z, so it lies in a horizontal plane through the center.
        /// Passing true to AddEntityToDb means these circles are never hatched.
        /// </summary>
        public ObjectId Draw(Mml.Circle circle, RenderSettings settings)
        {
            Acg.Point3d p = new Acg.Point3d(circle.Center.X, circle.Center.Y, circle.Center.Z);

            Circle c = new Circle(p, new Vector3d(0, 0, 1), circle.Radius);

            c.Color = Color.FromRgb((byte)settings.FillColorRgb.Red, (byte)settings.FillColorRgb.Green, (byte)settings.FillColorRgb.Blue);

            return AddEntityToDb(c, settings, true);
        }

        /// <summary>
        /// Builds an arc from the center and radius with the default +Z normal. It is never
        /// hatched.
        /// </summary>
        public ObjectId Draw(Mml.Arc arc, RenderSettings settings)
        {
            Autodesk.AutoCAD.DatabaseServices.Arc acadArc = new Autodesk.AutoCAD.DatabaseServices.Arc(
                new Acg.Point3d(arc.Center.X, arc.Center.Y, arc.Center.Z), arc.Radius, arc.EndAngle, arc.StartAngle);

            return AddEntityToDb(acadArc, settings, true);
        }
        /// <summary>
        /// All displacements and rotations, composed in the order they were added. It is applied to
        /// every drawn entity and block reference.
        /// </summary>
        private static Matrix3d? localTranformMatrix;
        /// <summary>
        /// Only the composed rotations. CreateFill applies this matrix to hatches instead of the
        /// full transform.
        /// </summary>
        private static Matrix3d? localRotationTranformMatrix;
        /// <summary>
        /// Clears both matrices, so entities drawn afterwards get no local transform.
        /// </summary>
        public void ClearAllTransforms()
        {
            localTranformMatrix = null;
            localRotationTranformMatrix = null;
        }

        /// <summary>
        /// PreMultiplyBy gives tran × current, so the new displacement applies after the earlier
        /// ones. Example: (1,0,0) and then (0,2,0) combine into a shift of (1,2,0).
        /// </summary>
        public void AddDisplacementTransform(Mml.Point3d p)
        {
            Matrix3d tran = Matrix3d.Displacement(
                new Autodesk.AutoCAD.Geometry.Vector3d(p.X, p.Y, p.Z));
            if (localTranformMatrix == null)
                localTranformMatrix = tran;
            else localTranformMatrix = localTranformMatrix.Value.PreMultiplyBy(tran);
        }

        /// <summary>
        /// Rotates by angle radians about an axis that runs along the line's direction and passes
        /// through p. The rotation is composed into both the rotation matrix and the full matrix.
        /// </summary>
        public void AddRotationTransform(double angle, Mml.Line axis, Mml.Point3d p)
        {
            Mml.Point3d vec = axis.AsVector;
            var vector = new Vector3d(vec.X, vec.Y, vec.Z);
            Matrix3d tran = Matrix3d.Rotation(angle,vector,
                new Autodesk.AutoCAD.Geometry.Point3d(p.X, p.Y, p.Z));
            if (localRotationTranformMatrix == null)
                localRotationTranformMatrix = tran;
            else localRotationTranformMatrix = localRotationTranformMatrix.Value.PreMultiplyBy(tran);
            if (localTranformMatrix == null)
                localTranformMatrix = tran;
            else localTranformMatrix = localTranformMatrix.Value.PreMultiplyBy(tran);
        }

        /// <summary>
        /// Shared final step for the entity overloads. It applies settings, appends the entity to
        /// model space, applies transforms and registers it, all inside one TransactionHelper. It
        /// can then add a hatch whose id is stored on the returned id.
        /// </summary>
        private ObjectId AddEntityToDb(Autodesk.AutoCAD.DatabaseServices.Entity ent, RenderSettings render, bool disableHatch)
        {
            using (TransactionHelper th = new TransactionHelper())
            {
                Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                // Settings are applied before the append, so the layer is created and the linetype
                // loaded within the same transaction.
                SetRenderSettings(ent, render, th.CurTransaction);

                BlockTable bt = th.CurTransaction.GetObject(doc.Database.BlockTableId, OpenMode.ForRead, false) as BlockTable;
                // "*MODEL_SPACE" is the fixed name of the model space record; it is opened for
                // write so the entity can be appended.
                BlockTableRecord btr = th.CurTransaction.GetObject(bt["*MODEL_SPACE"], OpenMode.ForWrite, false) as BlockTableRecord;
                btr.AppendEntity(ent);

                // Copies the 4×4 settings matrix row by row into the 16-value array that Matrix3d
                // expects. Element [i, j] goes to index 4i + j, so [1, 3] goes to index 7.
                if(render.TransformMatrix != null)
                {
                    int k = 0;
                    double[] allComps = new double[16];
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 4; j++) allComps[k++] = render.TransformMatrix[i, j];
                    }
                    var m = new Matrix3d(allComps);
                    ent.TransformBy(m);
                }
                
                // The local transform runs after the settings matrix, so it moves the result of
                // the settings transform.
                if (localTranformMatrix != null)
                    ent.TransformBy(localTranformMatrix.Value);

                ObjectId id = new AutocadObjectId(ent);
                th.CurTransaction.AddNewlyCreatedDBObject(ent, true);

                // A hatch is attempted only when the caller allows it and the entity is a 2D
                // polyline, a 3D polyline or a circle.
                if (!disableHatch)
                {
                    if (ent is Polyline3d || ent is Polyline || (ent is Circle))
                    {
                        id.HatchId = CreateFill(ent, btr, th, render);
                    }
                }
                return id;
            }
        }

        /// <summary>
        /// Builds an associative hatch bounded by ent, which must already be in the database
        /// because its ObjectId is used as the loop. Returns null when there is no fill or the
        /// hatch cannot be built.
        /// </summary>
        private ObjectId CreateFill(Autodesk.AutoCAD.DatabaseServices.Entity ent, BlockTableRecord btr, TransactionHelper th, RenderSettings render)
        {            
            if (render.FillMode == RenderSettings.FillModeType.NONE)
            {
                return null;
            }

            ObjectIdCollection idColParent = new ObjectIdCollection();
            idColParent.Add(ent.ObjectId);
            // FillModeConv returns null for NONE and for modes it does not map; no hatch is
            // created in that case.
            Hatch h = FillModeConv(render.FillMode, render.HatchAngle, render.HatchScale);
            if (h == null) return null;

            Acg.Vector3d normal = new Acg.Vector3d(0, 0, 1);
            h.Normal = normal;

            // Takes the elevation from the polyline after its transforms. For other entity types
            // the hatch keeps its default elevation.
            if (ent is Polyline)
                h.Elevation = (ent as Polyline).Elevation;
            h.Layer = render.Layer;
            // The hatch color comes from FillColorRgb, separate from the outline's ColorRgb.
            SetEntityColor(render.FillColorRgb, h);
            btr.AppendEntity(h);

            // Only the rotation part is applied to the hatch, not the displacements.
            if (localRotationTranformMatrix != null)
                (h as Autodesk.AutoCAD.DatabaseServices.Entity).TransformBy(localRotationTranformMatrix.Value);

            th.CurTransaction.AddNewlyCreatedDBObject(h, true);

            // Associative is set before the loop is appended, so the hatch is linked to its
            // boundary entity and follows changes to it.
            h.Associative = true;

            try
            {
                h.AppendLoop(HatchLoopTypes.Default, idColParent);

                h.EvaluateHatch(true);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                // An AutoCAD error in building or evaluating the hatch erases it. The null return
                // leaves the caller's HatchId empty, while the boundary entity itself stays drawn.
                h.Erase();
                return null;
            } 
               
            return new AutocadObjectId(h.ObjectId);
        }

        /// <summary>
        /// Creates the named layer with color c unless a layer with that name already exists. It
        /// uses the active document's layer table in the given transaction.
        /// </summary>
        internal static void CreateLayer(string layer, Color c, Transaction tr)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            LayerTable layTbl = tr.GetObject(doc.Database.LayerTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as LayerTable;


            // An existing layer is left unchanged, including its color.
            if (layTbl.Has(layer)) return;
            // The table is opened for read and switched to write only when a record must be added.
            layTbl.UpgradeOpen();

            LayerTableRecord layrec = new LayerTableRecord();
            layrec.Name = layer;
            layrec.Color = c;
            layTbl.Add(layrec);

            tr.AddNewlyCreatedDBObject(layrec, true);
        }

        /// <summary>
        /// Creates the layer if needed, then sets layer, line weight, linetype scale, linetype and
        /// color on ent.
        /// </summary>
        private void SetRenderSettings(Autodesk.AutoCAD.DatabaseServices.Entity ent, RenderSettings render, Transaction tr)
        {
            CreateLayer(render.Layer, Color.FromColorIndex(ColorMethod.None, 7), tr);
            ent.Layer = render.Layer;
            ent.LineWeight = LineWeightConv(render.LineWeight);
            ent.LinetypeScale = render.LineTypeScale;
            // First tries the custom linetype name, if there is one. If it cannot be loaded from
            // acadiso.lin, the predefined name for the same type is tried. If neither loads, the
            // entity keeps its default linetype.
            string linetype = LineTypeConv(render.LineType, false);
            if (linetype != null)
            {
                if (AutocadUtility.LoadLineType(linetype, "acadiso.lin", tr))
                    ent.Linetype = linetype;
                else
                {
                    linetype = LineTypeConv(render.LineType, true);
                    if (AutocadUtility.LoadLineType(linetype, "acadiso.lin", tr))
                        ent.Linetype = linetype;
                }
            }
            // The outline color comes from ColorRgb.
            SetEntityColor(render.ColorRgb, ent);
        }

        private Acl.Color ColorConv(GARNOTRO.Base.Drawing.RenderColor rc)
        {
            return Autodesk.AutoCAD.Colors.Color.FromRgb((byte)rc.Red, (byte)rc.Green, (byte)rc.Blue);
        }
      
        /// <summary>
        /// ByBlock wins over ByLayer, and both win over RGB values. Pure white becomes color index
        /// 7 rather than a true RGB color.
        /// </summary>
        private void SetEntityColor(GARNOTRO.Base.Drawing.RenderColor rc, Autodesk.AutoCAD.DatabaseServices.Entity ent)
        {
            if (rc.ByBlock)
            {
                // Index 0 is the ByBlock color index.
                ent.Color = Acl.Color.FromColorIndex(ColorMethod.ByBlock, 0);

                return;
            }
            if (rc.ByLayer)
            {
                // Index 256 is the ByLayer color index.
                ent.Color = Acl.Color.FromColorIndex(ColorMethod.ByLayer, 256);
                return;
            }

            if (rc.Red == 255 && rc.Green == 255 && rc.Blue == 255)
            {
                // Index 7 shows as white or black depending on the background, which an RGB white
                // does not.
                ent.ColorIndex = 7;
                return;
            }

            
            ent.Color = ColorConv(rc);
        }

        /// <summary>
        /// Maps AutoCAD horizontal modes back to GARNOTRO types. Modes not listed, such as TextMid,
        /// reach the throw.
        /// </summary>
        internal static GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType HorJustifyConv(Acdb.TextHorizontalMode hor)
        {


            switch (hor)
            {
                case Acdb.TextHorizontalMode.TextAlign: return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED;
                case Acdb.TextHorizontalMode.TextCenter: return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER;
                case Acdb.TextHorizontalMode.TextFit: return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT;
                case Acdb.TextHorizontalMode.TextLeft: return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.LEFT;
                case Acdb.TextHorizontalMode.TextRight: return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.RIGHT;
            }

            throw new System.Exception("invalid hor justify type");
        }

        /// <summary>
        /// converts from the GARNOTRO HorJustifyType to TextHorizontalMode
        /// </summary>
        /// <param name="hor"></param>
        /// <returns></returns>
        internal static TextHorizontalMode HorJustifyConv(GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType hor)
        {
            // Only these five types are mapped; any other value throws.
            switch (hor)
            {
                case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED: return TextHorizontalMode.TextAlign;
                case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER: return TextHorizontalMode.TextCenter;
                case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT: return TextHorizontalMode.TextFit;
                case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.LEFT: return TextHorizontalMode.TextLeft;
                case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.RIGHT: return TextHorizontalMode.TextRight;
            }

            throw new System.Exception("invalid hor justify type");
        }

        /// <summary>
        /// Maps GARNOTRO vertical justification to AutoCAD's four vertical modes; any other value
        /// throws.
        /// </summary>
        internal static TextVerticalMode VerJustifyConv(GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType ver)
        {
            switch (ver)
            {
                case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BASELINE: return TextVerticalMode.TextBase;
                case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BOTTOM: return TextVerticalMode.TextBottom;
                case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.MIDDLE: return TextVerticalMode.TextVerticalMid;
                case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.TOP: return TextVerticalMode.TextTop;
                default: throw new System.Exception("invalid ver justify type");
            }
        }

        /// <summary>
        /// The reverse mapping, which throws for values outside the four listed.
        /// </summary>
        internal static GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType VerJustifyConv(Acdb.TextVerticalMode ver)
        {
            switch (ver)
            {
                case Acdb.TextVerticalMode.TextBase: return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BASELINE;
                case Acdb.TextVerticalMode.TextBottom: return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BOTTOM;
                case Acdb.TextVerticalMode.TextVerticalMid: return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.MIDDLE;
                case Acdb.TextVerticalMode.TextTop: return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.TOP;
                default: throw new System.Exception("invalid ver justify type");
            }
        }
        /// <summary>
        /// Builds a solid cylinder in three steps: a circle at the center with the given normal, a
        /// region made from that circle, and an extrusion of the region. Only the solid is added to
        /// the drawing; the circle and the regions are disposed.
        /// </summary>
        public ObjectId Draw(Cylinder c, RenderSettings rs)
        {
            ObjectId orgId = null;
            Acg.Point3d p = new Acg.Point3d(c.center.X,c.center.Y,c.center.Z);
            
           
            using (Circle circle = new Circle(p,
                new Vector3d(c.normal.X, c.normal.Y, c.normal.Z),
                c.radius))
            {

                using (DBObjectCollection curves = new DBObjectCollection())
                {
                    curves.Add((DBObject)circle);
                    // CreateFromCurves turns the closed circle into one region, which regions[0]
                    // then takes.
                    using (DBObjectCollection regions =
                        Region.CreateFromCurves(curves))
                    {
                        using (Solid3d soled = new Solid3d())
                        {

                            // Extrudes by -height with a taper angle of 0, so the solid extends
                            // from the circle's plane in the direction opposite to the region's
                            // normal.
                            soled.Extrude((Region)regions[0], -c.height, 0);

                            if (c.metaData != null && c.metaData.Count != 0)
                            {
                                // Metadata is attached as extended data under the given
                                // application name, and only when there is at least one entry.
                                AutocadUtilities.SetXData(soled, c.metaData, "VID_VR");
                            }

                            // The solid is drawn with hatching disabled.
                            orgId = AddEntityToDb(soled, rs, true);
                            soled.Color = Color.FromRgb(c.fillColor.R, c.fillColor.G, c.fillColor.B);
                        }

                        // Regions returned by CreateFromCurves are owned by this code and are
                        // disposed here.
                        foreach (DBObject o in regions) o.Dispose();
                    }
                }
            }

            return orgId;

        }

        /// <summary>
        /// Picks the overload from the runtime type; the first matching test wins, and an
        /// unrecognised type throws.
        /// </summary>
        public ObjectId Draw(Mml.Geometry geometry, RenderSettings rs)
        {
            if (geometry is Mml.PolyLine) return Draw(geometry as Mml.PolyLine, rs);
            if (geometry is Mml.PolyArc) return Draw(geometry as Mml.PolyArc, rs);
            if (geometry is Mml.Point3d) return Draw(geometry as Mml.Point3d, rs);
            if (geometry is Mml.Line) return Draw(geometry as Mml.Line, rs);
            if (geometry is Mml.Circle) return Draw(geometry as Mml.Circle, rs);
            if (geometry is Mml.Arc) return Draw(geometry as Mml.Arc, rs);
            if (geometry is GARNOTRO.Base.Drawing.Entity.Text) return Draw(geometry as GARNOTRO.Base.Drawing.Entity.Text, rs);
            if (geometry is GARNOTRO.Base.Drawing.Entity.Block) return Draw(geometry as GARNOTRO.Base.Drawing.Entity.Block, rs);
            if (geometry is Cylinder) return Draw(geometry as Cylinder, rs);
                

            throw new System.Exception("unknown geometry");
        }
        /// <summary>
        /// Returns the custom name unless told to ignore it. Otherwise returns the predefined name
        /// for the line type, or null for types not listed.
        /// </summary>
        internal static string LineTypeConv(GARNOTRO.Base.Drawing.LineType ltype, bool ignoreCustom)
        {
            // try custom name first
            if (!ignoreCustom && ltype.Name != null) return ltype.Name;
            // use predefined types
            switch (ltype.LType)
            {
                case GARNOTRO.Base.Drawing.LineTypeName.LT_BYBLOCK: return "BYBLOCK";
                case GARNOTRO.Base.Drawing.LineTypeName.LT_BYLAYER: return "BYLAYER";
                case GARNOTRO.Base.Drawing.LineTypeName.LT_CONTINUOUS: return "CONTINUOUS";
                case GARNOTRO.Base.Drawing.LineTypeName.LT_DASHDOT: return "DASHDOT"; 
                case GARNOTRO.Base.Drawing.LineTypeName.LT_DASHED: return "DASHED";
                case GARNOTRO.Base.Drawing.LineTypeName.LT_DOT: return "DOT";
                case GARNOTRO.Base.Drawing.LineTypeName.LT_BORDER: return "BORDER"; 
                case GARNOTRO.Base.Drawing.LineTypeName.LT_CENTER: return "CENTER"; 
                case GARNOTRO.Base.Drawing.LineTypeName.LT_DIVIDE: return "DIVIDE";
                    default: return null;

            }
        }
        /// <summary>
        /// Draws each pair in list order and returns the ids in the same order. Each Draw call
        /// opens its own TransactionHelper inside the one opened here.
        /// </summary>
        public List<ObjectId> Draw(List<GeomRenderPair> grp)
        {
            List<ObjectId> ids = new List<ObjectId>(grp.Count);

            using (TransactionHelper th = new TransactionHelper())
            {
                for (int i = 0; i < grp.Count; i++)
                {
                    ids.Add(Draw(grp[i].Geometry, grp[i].RenderSettings));
                }
            }
            return ids;
        }

        /// <summary>
        /// Like Draw(List), but polylines go to Draw3D, which keeps each vertex's Z; every other
        /// geometry uses the normal overloads.
        /// </summary>
        public List<ObjectId> Draw3D(List<GeomRenderPair> grp)
        {
            List<ObjectId> ids = new List<ObjectId>(grp.Count);
            using (TransactionHelper th = new TransactionHelper())
            {
                for (int i = 0; i < grp.Count; i++)
                {
                    if (grp[i].Geometry is Mml.PolyLine)
                    ids.Add(Draw3D(grp[i].Geometry as Mml.PolyLine, grp[i].RenderSettings));
                    else ids.Add(Draw(grp[i].Geometry, grp[i].RenderSettings));
                }
            }
            return ids;
        }

        /// <summary>
        /// Builds a simple 3D polyline that keeps the full Z of each point, unlike Draw(PolyLine),
        /// which keeps one elevation. Returns null when there are no points.
        /// </summary>
        public ObjectId Draw3D(Mml.PolyLine poly, RenderSettings render)
        {
            if (poly.Count == 0) return null;
            Acg.Point3dCollection c = new Acg.Point3dCollection();
            foreach (Mml.Point3d p in poly)
            {
                c.Add(new Acg.Point3d(p.AsDoubleArray()));
            }
            Polyline3d mpoly = new Polyline3d(Poly3dType.SimplePoly, c, poly.IsClosed);
            // Two points or fewer are never hatched. Unlike the 2D overload, this one does not set
            // HatchAngle.
            bool disableHatch = poly.Count <= 2;
            return AddEntityToDb(mpoly, render, disableHatch);
        }

        /// <summary>
        /// Maps a fill mode to a predefined hatch pattern plus a base angle. Returns null for NONE
        /// and for modes not listed.
        /// </summary>
        internal static Hatch FillModeConv(
        RenderSettings.FillModeType fillMode, double hatchAngle, double hatchScale)
        {
            string pattern = null;
            double pAngle = 0;

            switch (fillMode)
            {
                case RenderSettings.FillModeType.NONE:
                    return null;                    
                case RenderSettings.FillModeType.SOLID:
                    {
                        pattern = "SOLID";                                                
                    } break;
                case RenderSettings.FillModeType.BDIAGONAL:
                    {
                        pattern = "LINE";
                        pAngle = 45 * (Math.PI / 180);
                    }
                    break;
                case RenderSettings.FillModeType.CROSS:
                    {
                        pattern = "NET";
                    } break;
                case RenderSettings.FillModeType.DIAGCROSS:
                    {
                        pattern = "NET";
                        pAngle = 45 * (Math.PI / 180);
                    } break;
                case RenderSettings.FillModeType.FDIAGONAL:
                    {                        
                        pattern = "LINE";
                        pAngle = 135 * (Math.PI / 180);
                    } break;
                case RenderSettings.FillModeType.HORIZONTAL:
                    {                        
                        pattern = "LINE";
                    } break;
                case RenderSettings.FillModeType.VERTICAL:
                    {                        
                        pattern = "LINE";
                        pAngle = 90 * (Math.PI / 180);
                    } break;
                case RenderSettings.FillModeType.LINE:
                    {
                        pattern = "LINE";                        
                    } break;
                case RenderSettings.FillModeType.DOUBLE:
                    {
                        pattern = "NET";
                    } break;
                default: return null;
            }

            // The base angle is added to the caller's angle. Example: BDIAGONAL with hatchAngle
            // 30° gives 45° + 30° = 75°, about 1.309 radians.
            pAngle += hatchAngle;
            Hatch h = new Hatch();
            h.SetHatchPattern(HatchPatternType.PreDefined, pattern);

            h.PatternAngle = pAngle;
            h.PatternScale = hatchScale;
            // Setting the pattern again after the angle and scale makes the pattern use those
            // values.
            h.SetHatchPattern(HatchPatternType.PreDefined, pattern);
            return h;
        }
    }
}

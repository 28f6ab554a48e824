/*
 * Implements the drawing utility operations on top of a VectorDraw ActiveX control, working
 * through the `vdpro` control and its active document. Interactive methods show a prompt, read a
 * point, angle, string, number or picked entity from the control, and convert the native figures
 * into `VidLibNet` geometry or entity types through the `Convert` overloads. Objects are passed
 * around as `VDrawObjectId` handles, which `GetFigureFromObjId` resolves back to live figures.
 * Selection methods add a named temporary selection, fill and filter it, and remove it again
 * before returning. Extended data is kept as figure properties whose names follow the "App|Name"
 * form. ZedGraph panes are embedded by writing a temporary EMF or PNG file, inserting it as a
 * block and then embedding all images so the temporary file can be deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VidLibNet;
using VDrawI5;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.UI;
using GARNOTRO.Base.Drawing.Entity;
using ZedGraph;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public partial class VDrawUtility : Utility
    {
        /// <summary>
        /// Every document read or change goes through this control's `ActiveDocument` or its
        /// `CommandAction` and `Utility` helpers.
        /// </summary>
        private AxVDrawLib5.AxVDraw vdpro;
        /// <summary>
        /// Only `Write` uses this. When it is null, text written through `Write` is dropped.
        /// </summary>
        private VectorCad vcad;

        public VDrawUtility(AxVDrawLib5.AxVDraw vdpro, VectorCad vcad)
        {
            this.vdpro = vdpro;
            this.vcad = vcad;
        }

        /// <summary>
        /// Adds a temporary selection named "MOVEALL" and selects everything into it. It then moves
        /// each figure by the displacement from `ptFrom` to `ptTo` and removes the selection again.
        /// </summary>
        public void MoveAll(VidLibNet.Point3d ptFrom, VidLibNet.Point3d ptTo)
        {
            VDrawI5.vdSelection selSet = vdpro.ActiveDocument.Selections.Add("MOVEALL");
            selSet.Select("ALL");
            foreach (VDrawI5.vdFigure fig in selSet)
            {
                // Invalidating before the move marks the old screen area for repaint. The second
                // call after the move covers the new position.
                fig.Invalidate();
                fig.Move(ptFrom.AsDoubleArray(), ptTo.AsDoubleArray());
                fig.Invalidate();
            }
            // Removing the selection keeps the name "MOVEALL" free for the next call.
            vdpro.ActiveDocument.Selections.RemoveItem(selSet);
        }

        public void Move(
            List<ObjectId> objIds,
            VidLibNet.Point3d ptFrom,
            VidLibNet.Point3d ptTo)
        {
            // Each id is moved on its own. Ids that do not resolve to a figure are skipped by the
            // single-id overload.
            foreach (ObjectId id in objIds)
                Move(id, ptFrom, ptTo);
        }

        public void Move(ObjectId objId, VidLibNet.Point3d ptFrom, VidLibNet.Point3d ptTo)
        {
            // Null comes back for ids that are not `VDrawObjectId` or whose handle is not a
            // figure. Such ids are ignored without error.
            VDrawI5.vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return;
            fig.Invalidate();
            fig.Move(ptFrom.AsDoubleArray(), ptTo.AsDoubleArray());
            fig.Invalidate();
        }

        /// <summary>
        /// Switches the UCS to "VIEW" while the point is read. The `finally` block restores "PREV"
        /// even on a cancelled pick or an exception. If `prompt` is null, a default prompt is used.
        /// </summary>
        public VidLibNet.Point3d GetPoint(string prompt)
        {
            vdpro.CommandAction.UCS("VIEW");
            try
            {
                if (prompt != null)
                    vdpro.Prompt(prompt);
                else
                    vdpro.Prompt("Enter point:");
                // A cancelled pick gives null, and null is returned without converting anything.
                Object pt = vdpro.Utility.GetPoint();
                if (pt == null)
                    return null;
                // `TransPoint` rewrites `pt` in place, so the coordinates returned are those after
                // this transform, not the raw picked ones.
                vdpro.ActiveDocument.ActiveLayOut.TransPoint(ref pt, 1, 0);
                double[] coords = (double[])pt;
                VidLibNet.Point3d p = new VidLibNet.Point3d(coords);
                return p;
            }
            finally { vdpro.CommandAction.UCS("PREV"); }
        }

        /// <summary>
        /// The out value starts at 0.0 so it is assigned even on cancel. Only a true return means
        /// the angle came from the user. A null `refPoint` is passed to the control as null.
        /// </summary>
        public bool GetAngle(
            out double angle,
            VidLibNet.Point3d refPoint,
            string prompt)
        {
            angle = 0.0;
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Enter angle:");
            Object obj = vdpro.Utility.GetAngle(refPoint != null ? refPoint.AsDoubleArray() : null);
            if (obj == null)
                return false;
            // The control's result is unboxed directly, so it must be a boxed double.
            angle = (double)obj;
            return true;
        }

        /// <summary>
        /// Convenience overload that discards the picked object's id.
        /// </summary>
        public VidLibNet.PolyLine GetPolyline(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyline(out settings, out id, prompt);
        }

        public VidLibNet.PolyLine GetPolyline(out RenderSettings settings, out ObjectId id, string prompt)
        {
            settings = null;
            id = null;
            Object obj;
            vdFigure fig;
            // `GetEntity` takes the point object by `ref`, so a three-element buffer is supplied.
            // Whatever the control leaves in `obj` is not used afterwards.
            double[] pt = new double[3];
            obj = pt;
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Select polyline:");
            fig = vdpro.Utility.GetEntity(ref obj);
            // A cancelled pick or a figure of any other type returns null, and `settings` and `id`
            // stay null.
            if ((fig != null) && (fig.Type == "VDPOLYLINE"))
            {
                // The id wraps the picked figure so `GetRenderSettings` can resolve it again
                // through its handle.
                id = new VDrawObjectId((vdPrimary)fig);
                settings = GetRenderSettings(id);
                return Convert((vdPolyline)fig);
            }
            return null;
        }

        public VidLibNet.PolyArc GetPolyArc(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyArc(out settings, out id, prompt);
        }

        /// <summary>
        /// Same pick flow as `GetPolyline`, but the result keeps the per-vertex bulges through
        /// `ConvertToPolyArc`.
        /// </summary>
        public VidLibNet.PolyArc GetPolyArc(out RenderSettings settings, out ObjectId id, string prompt)
        {
            settings = null;
            id = null;
            Object obj;
            vdFigure fig;
            double[] pt = new double[3];
            obj = pt;
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Select polyline:");
            fig = vdpro.Utility.GetEntity(ref obj);
            if ((fig != null) && (fig.Type == "VDPOLYLINE"))
            {
                id = new VDrawObjectId((vdPrimary)fig);
                settings = GetRenderSettings(id);
                return ConvertToPolyArc((vdPolyline)fig);
            }
            return null;
        }

        /// <summary>
        /// Picks one entity and accepts it only when its type name is "VDTEXT". Otherwise it
        /// returns null with `settings` null.
        /// </summary>
        public GARNOTRO.Base.Drawing.Entity.Text GetText(
            out RenderSettings settings,
            string prompt)
        {
            settings = null;
            Object obj;
            vdFigure fig;
            double[] pt = new double[3];
            obj = pt;
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Select text:");
            fig = vdpro.Utility.GetEntity(ref obj);
            if ((fig != null) && (fig.Type == "VDTEXT"))
            {
                settings = GetRenderSettings(new VDrawObjectId((vdPrimary)fig));
                return Convert((vdText)fig);
            }
            return null;
        }

        /// <summary>
        /// Unlike the other prompts, `prompt1` and `prompt2` have no defaults and are passed
        /// straight to the control. If the second corner is cancelled, `p1` is already set while
        /// the method returns false.
        /// </summary>
        public bool GetRectangle(
            out VidLibNet.Point3d p1,
            out VidLibNet.Point3d p2,
            string prompt1,
            string prompt2)
        {
            p1 = null;
            p2 = null;
            vdpro.Prompt(prompt1);
            Object obj = vdpro.Utility.GetPoint();
            if (obj == null)
                return false;
            double[] coords = (double[])obj;
            p1 = new VidLibNet.Point3d(coords);
            vdpro.Prompt(prompt2);
            // The first picked point is handed to `GetCorner` as its anchor. The second corner is
            // read relative to the first.
            obj = vdpro.Utility.GetCorner(obj);
            if (obj == null)
                return false;
            double[] coords2 = (double[])obj;
            p2 = new VidLibNet.Point3d(coords2);
            return true;
        }

        /// <summary>
        /// Builds settings from the figure's own properties: layer name, pen style and line weight
        /// (converted through `VDrawRenderer`), and pen colour. Returns null for ids that do not
        /// resolve.
        /// </summary>
        public RenderSettings GetRenderSettings(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return null;
            RenderSettings settings = new RenderSettings();
            settings.Layer = fig.LayerName;
            settings.LineType = VDrawRenderer.LineTypeConv(fig.PenStyle);
            settings.LineWeight = VDrawRenderer.LineWeightConv(fig.LineWeight);
            // The RGB components are copied even when the colour is by layer or by block. The two
            // flags below record which of these applies.
            RenderColor rc = new RenderColor(fig.PenColor.Red, fig.PenColor.Green, fig.PenColor.Blue);
            rc.ByLayer = fig.PenColor.ByLayer;
            rc.ByBlock = fig.PenColor.ByBlock;
            settings.ColorRgb = rc;
            return settings;
        }

        public string GetString(string prompt)
        {
            string str = null;
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Enter string:");
            // `str` stays null unless the control fills it through the `ref` argument.
            vdpro.Utility.GetString(ref str);
            return str;
        }

        /// <summary>
        /// `val` goes to the control by `ref`. The control's success flag is returned unchanged.
        /// </summary>
        public bool GetReal(ref double val, string prompt)
        {
            if (prompt != null)
                vdpro.Prompt(prompt);
            else
                vdpro.Prompt("Enter real:");
            return vdpro.Utility.GetReal(ref val);
        }

        public void Regen()
        {
            // Regenerates all entities through the command layer, whereas `Redraw` only asks the
            // control to repaint.
            vdpro.CommandAction.RegenAll();
        }

        public void Redraw()
        {
            vdpro.Redraw();
        }

        public void Write(string text)
        {
            if (vcad != null)
                vcad.TextWindowWrite(text);
        }

        /// <summary>
        /// The format and arguments are forwarded as they are. Formatting is left to `vcad`.
        /// </summary>
        public void Write(string format, params object[] arg)
        {
            if (vcad != null)
                vcad.TextWindowWrite(format, arg);
        }

        public VidLibNet.Geometry GetObjectFromId(ObjectId id)
        {
            return GetObjectFromId(id, PolyLineConvPreference.Dynamic);
        }

        /// <summary>
        /// Resolves the figure and dispatches by type through `Convert(vdFigure)`. Polylines,
        /// lines, points, texts and inserts convert; every other type and every unresolved id gives
        /// null.
        /// </summary>
        public VidLibNet.Geometry GetObjectFromId(ObjectId objId,
            PolyLineConvPreference pb)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return null;
            return Convert(fig);
        }

        /// <summary>
        /// Erase followed by `Invalidate` removes the figure and repaints its area. Unlike
        /// `EraseAllEntities` and `EraseFromLayers`, no garbage collection runs here.
        /// </summary>
        public bool EraseEntity(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return false;
            fig.Erase();
            fig.Invalidate();
            return true;
        }

        public void ZoomExtends()
        {
            // Zoom "E" with "USER" arguments fits the view to the drawing extents.
            vdpro.CommandAction.Zoom("E", "USER", "USER");
        }

        public void ZoomScaled(double factor)
        {
            // Zoom "S" scales the current view by `factor`.
            vdpro.CommandAction.Zoom("S", factor, 0);
        }

        public DrawingExtends GetDrawingExtends()
        {
            // The control returns the bound extents as six doubles. The first three are read as
            // the lower-left corner and the last three as the upper-right corner.
            Object obj = vdpro.ActiveDocument.GetBoundExtends();
            if (obj == null)
                return null;
            double[] pts = (double[])obj;
            // Any other array length returns null. For example, {0,0,0,100,50,0} gives lower-left
            // (0,0,0) and upper-right (100,50,0), with z forced to 0.0 on both.
            if (pts.Length != 6)
                return null;
            DrawingExtends extends = new DrawingExtends();
            extends.lowerLeft = new Point3d(pts[0], pts[1], 0.0);
            extends.upperRight = new Point3d(pts[3], pts[4], 0.0);
            return extends;
        }

        public void EraseAllEntities()
        {
            vdpro.ActiveDocument.Entities.EraseAll();
            // Collecting garbage after `EraseAll` purges the erased entities from the document
            // rather than leaving them flagged as erased.
            vdpro.ActiveDocument.GarbageCollector();
        }

        internal bool IsPolyline(vdFigure fig)
        {
            // Each of these type tests compares the control's type name string. A null figure
            // yields false, so callers can pass unresolved results directly.
            if ((fig != null) && (fig.Type == "VDPOLYLINE"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool IsLine(vdFigure fig)
        {
            if ((fig != null) && (fig.Type == "VDLINE"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool IsPoint(vdFigure fig)
        {
            if ((fig != null) && (fig.Type == "VDPOINT"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool IsText(vdFigure fig)
        {
            if ((fig != null) && (fig.Type == "VDTEXT"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal bool IsInsert(vdFigure fig)
        {
            if ((fig != null) && (fig.Type == "VDINSERT"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Dispatches on the type name to the matching typed overload. The names are distinct, so
        /// the order of checks does not change the result. Unknown types return null.
        /// </summary>
        internal Geometry Convert(vdFigure fig)
        {
            if (IsPolyline(fig))
            {
                return Convert((vdPolyline)fig);
            }
            else if (IsLine(fig))
            {
                return Convert((vdLine)fig);
            }
            else if (IsPoint(fig))
            {
                return Convert((vdPoint)fig);
            }
            else if (IsText(fig))
            {
                return Convert((vdText)fig);
            }
            else if (IsInsert(fig))
            {
                return Convert((vdInsert)fig);
            }
            else
                return null;
        }

        internal PolyLine Convert(vdPolyline vdPoly)
        {
            if (vdPoly == null)
                return null;

            // The vertex list arrives as a two-dimensional array. Its coordinate width is not
            // given directly.
            double[,] dblPts = (double[,])vdPoly.VertexList;
            int numPts = vdPoly.GetNumVerticies();
            // The width is derived from the total element count. For example, 4 vertices with 12
            // elements give 3 coordinates, so z is read; 8 elements give 2, so z becomes 0.0.
            int numCoords = dblPts.Length / numPts;
            PolyLine poly = new PolyLine();
            for (short i = 0; i < numPts; i++)
            {
                Point3d pt = new Point3d(dblPts[i, 0],
                    dblPts[i, 1],
                    numCoords > 2 ? dblPts[i, 2] : 0.0);
                poly.Append(pt);
            }
            return poly;
        }

        internal PolyArc ConvertToPolyArc(vdPolyline vdPoly)
        {
            // Builds the plain polyline first, then copies bulge `i` from the control's
            // `BulgeList` onto vertex `i`. The bulge list is therefore read with one entry per
            // converted vertex.
            PolyArc poly = new PolyArc(Convert(vdPoly));
            for (uint i = 0; i < poly.Count; i++)
                poly.SetBulgeAt(i, ((double[])vdPoly.BulgeList)[i]);
            return poly;
        }

        internal VidLibNet.Line Convert(vdLine vdL)
        {
            if (vdL == null)
                return null;
            // The cast from `double[]` to `Point3d` is the conversion operator of the `VidLibNet`
            // point type.
            Point3d startPt = (Point3d)(double[])vdL.StartPoint;
            Point3d endPt = (Point3d)(double[])vdL.EndPoint;
            VidLibNet.Line line = new VidLibNet.Line(startPt, endPt);
            return line;
        }

        internal Point3d Convert(vdPoint vdp)
        {
            if (vdp == null)
                return null;
            Point3d pt = (Point3d)(double[])vdp.InsertionPoint;
            return pt;
        }

        internal GARNOTRO.Base.Drawing.Entity.Block Convert(vdInsert vdIns)
        {
            if (vdIns == null)
                return null;
            // The insert becomes a `Block` carrying the insertion point, block name, X/Y scales
            // and rotation. Its attributes are copied afterwards.
            Point3d pt = new Point3d((double[])vdIns.InsertionPoint);
            GARNOTRO.Base.Drawing.Entity.Block block = new GARNOTRO.Base.Drawing.Entity.Block(
                pt, vdIns.BlockName,
                vdIns.Xscale, vdIns.Yscale, vdIns.Rotation);
            for (short i = 0; i < vdIns.GetNumOfAttributes(); i++)
            {
                // Each attribute tag is read by index, and its value is then looked up by that
                // tag.
                string key = vdIns.GetAttribTagItem(i);
                string val = vdIns.GetAttribValue(key);
                block.Attributes.Add(key, val);
            }
            return block;
        }

        internal GARNOTRO.Base.Drawing.Entity.Text Convert(vdText vdT)
        {
            if (vdT == null)
                return null;
            // The text keeps both its insertion point and its separate alignment point. The
            // justification values are mapped through `VDrawRenderer`.
            Point3d pt = new Point3d((double[])vdT.InsertionPoint);
            GARNOTRO.Base.Drawing.Entity.Text text = new GARNOTRO.Base.Drawing.Entity.Text(vdT.TextString,
                pt, vdT.Height);
            text.Rotation = vdT.Rotation;
            text.AlignmentPoint = (Point3d)(double[])vdT.AlignmentPoint;
            text.VerJustify = VDrawRenderer.VerJustifyConv(vdT.VerJustify);
            text.HorJustify = VDrawRenderer.HorJustifyConv(vdT.HorJustify);
            return text;
        }

        /// <summary>
        /// Maps the filter flags to control type names. For example, LINE|TEXT gives
        /// {"VDLINE","VDTEXT"}. Only these four flags are mapped. With none set, null is returned
        /// instead of an empty array.
        /// </summary>
        private string[] ConvSelFilterTypes(SelectionFilter.Type filter)
        {
            ArrayList types = new ArrayList();
            if ((filter & SelectionFilter.Type.LINE) != 0)
                types.Add("VDLINE");
            if ((filter & SelectionFilter.Type.POINT) != 0)
                types.Add("VDPOINT");
            if ((filter & SelectionFilter.Type.POLYLINE) != 0)
                types.Add("VDPOLYLINE");
            if ((filter & SelectionFilter.Type.TEXT) != 0)
                types.Add("VDTEXT");
            if (types.Count == 0)
                return null;
            else
                return (string[])types.ToArray(typeof(string));
        }

        /// <summary>
        /// Turns a mixed list of `Regex` objects and plain layer names into distinct layer names.
        /// Patterns expand to every matching layer in the document. Plain entries are kept even if
        /// no such layer exists, and they must be strings for the final array cast.
        /// </summary>
        private string[] ConvSelLayers(ArrayList selLayers)
        {
            // Snapshots the document's layer names so that each pattern is matched against the
            // same list.
            string[] allLayers = new string[vdpro.ActiveDocument.Layers.Count];
            int j = 0;
            foreach (vdLayer layer in vdpro.ActiveDocument.Layers)
            {
                allLayers[j] = layer.LayerName;
                j++;
            }
            ArrayList lst = new ArrayList();
            // Entries are compared by exact runtime type name. Only objects whose type is `Regex`
            // itself take the pattern branch.
            string regExName = typeof(Regex).FullName;
            for (int i = 0; i < selLayers.Count; i++)
            {
                if (selLayers[i].GetType().FullName == regExName)
                {
                    Regex re = selLayers[i] as Regex;
                    for (int k = 0; k < allLayers.Length; k++)
                    {
                        // Skipping names already collected removes duplicates across entries. For
                        // example, [Regex("^A"), "B", "AX"] with layers A1, AX, B gives {A1, AX,
                        // B}: the pattern adds A1 and AX, and the later "AX" is skipped.
                        if (re.IsMatch(allLayers[k]) && !lst.Contains(allLayers[k]))
                            lst.Add(allLayers[k]);
                    }
                }
                else
                {
                    if (!lst.Contains(selLayers[i]))
                        lst.Add(selLayers[i]);
                }
            }
            return (string[])lst.ToArray(typeof(string));
        }

        /// <summary>
        /// Collects ids of figures that pass the type and layer filters, and optionally the xdata
        /// filter. In silent mode it takes the whole drawing; otherwise the user picks a window.
        /// The temporary "FILTERSEL" selection is removed on every path that creates it.
        /// </summary>
        public List<ObjectId> GetFilterSelectionSet(
            SelectionFilter filter,
            bool silent,
            string prompt)
        {
            List<ObjectId> ids = new List<ObjectId>();
            vdFilterObject filterObj = vdpro.ActiveDocument.Selections.CreateFilter(null, null);
            // Setup type filter, if set.
            filterObj.Types = ConvSelFilterTypes(filter.Types);
            // Setup layer filter, if set.
            string[] layerFilter;
            // If layers were requested but none resolved, an empty list is returned before any
            // selection is created, so nothing needs cleaning up.
            if (filter.Layers.Count > 0)
            {
                layerFilter = ConvSelLayers(filter.Layers);
                if (layerFilter.Length == 0)
                    return ids;
                filterObj.Layers = layerFilter;
            }
            vdSelection selSet = vdpro.ActiveDocument.Selections.Add("FILTERSEL");
            // Setup selection window
            if (silent)
            {
                // Silent mode selects everything without prompting the user.
                selSet.Select("ALL");
            }
            else
            {
                if (prompt != null)
                    vdpro.Prompt(prompt);
                else
                    vdpro.Prompt("Window selection: select corner");
                // A cancelled pick casts to a null array, which the next check treats as an abort.
                double[] pt = (double[])vdpro.Utility.GetPoint();
                // The picked point starts a window selection. If the pick or the window fails, the
                // temporary selection is removed and an empty list is returned.
                if (pt == null || !selSet.StartSelectAtWindow(
                    pt, false))
                {
                    vdpro.ActiveDocument.Selections.RemoveItem(selSet);
                    return ids;
                }
            }

            // The type and layer filters are applied after the selection is filled.
            selSet.ApplyFilter(filterObj);

            foreach (vdPrimary fig in selSet)
            {
                // When xdata application names are given, a figure is kept only if at least one of
                // its properties carries one of those names as its "App|" prefix.
                if (filter.XdataAppNames.Count > 0)
                {
                    bool hasxdata = false;
                    foreach (string app in filter.XdataAppNames)
                    {
                        if (XdataMatch(app, fig))
                        {
                            hasxdata = true;
                            break;
                        }
                    }
                    if (!hasxdata)
                        continue;
                }
                VDrawObjectId id = new VDrawObjectId(fig);
                ids.Add(id);
            }
            vdpro.ActiveDocument.Selections.RemoveItem(selSet);
            return ids;
        }

        private bool XdataMatch(string appName, vdPrimary fig)
        {
            // Returns on the first property whose application prefix equals `appName`.
            foreach (vdXProperty vdXprop in fig.XProperties)
            {
                string app = GetAppName(vdXprop);
                if (appName == app)
                    return true;
            }
            return false;
        }

        public bool AddXdata(Xdata xdata, ObjectId objId)
        {
            VDrawI5.vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return false;
            // The property is stored under "App|Name". `GetAppName`, `GetXdataByAppName` and
            // `EraseXdataByAppName` split on this separator. The type is cast numerically, so the
            // two type enums must keep matching values.
            fig.XProperties.AddXProperty(xdata.AppName + "|" + xdata.Name,
                (VdConstXPropType)xdata.Type, xdata.Value);
            return true;
        }

        private string GetAppName(vdXProperty vdXprop)
        {
            // Empty parts are dropped by the split. "Survey|Depth" gives "Survey", while "Depth",
            // "|Depth" and "a|b|c" all give an empty application name.
            string[] names = vdXprop.Name.Split(
                new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string appName = (names.Length == 2) ? names[0] : "";
            return appName;
        }

        public bool GetXdata(
            string appName,
            string xdataName,
            ObjectId objId,
            out Xdata result)
        {
            // `result` starts as an empty `Xdata` so the out value is set when nothing matches.
            // The search returns the first entry for `appName` whose name equals `xdataName`.
            result = new Xdata();
            List<Xdata> xdataLst = GetXdataByAppName(appName, objId);
            foreach (Xdata xdata in xdataLst)
            {
                if (xdata.AppName == xdata.AppName && xdataName == xdata.Name)
                {
                    result = xdata;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every property of the figure whose parsed application name equals `appName`.
        /// Properties without a two-part name have an empty application name, so passing "" returns
        /// those. An unresolved id gives an empty list.
        /// </summary>
        public List<Xdata> GetXdataByAppName(string appName, ObjectId objId)
        {
            List<Xdata> xdataLst = new List<Xdata>();
            VDrawI5.vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return xdataLst;
            foreach (VDrawI5.vdXProperty vdXprop in fig.XProperties)
            {
                string[] names = vdXprop.Name.Split(
                    new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                string xdataAppName = (names.Length == 2) ? names[0] : "";
                string xdataName = (names.Length == 2) ? names[1] : names[0];
                if (xdataAppName != appName)
                    continue;
                Xdata xdata = new Xdata(appName, xdataName,
                    (Xdata.Types)vdXprop.Type, vdXprop.Value);
                xdataLst.Add(xdata);
            }
            return xdataLst;
        }

        public void EraseXdataByAppName(string appName, ObjectId objId)
        {
            VDrawI5.vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return;
            List<VDrawI5.vdXProperty> props = new List<VDrawI5.vdXProperty>();
            // The properties are copied into a list first, so removing items does not modify the
            // collection being enumerated.
            foreach (VDrawI5.vdXProperty p in fig.XProperties) props.Add(p);
            foreach (VDrawI5.vdXProperty vdXprop in props)
            {
                string[] names = vdXprop.Name.Split(
                    new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                string xdataAppName = (names.Length == 2) ? names[0] : "";
                string xdataName = (names.Length == 2) ? names[1] : names[0];
                if (xdataAppName != appName)
                    continue;
                fig.XProperties.RemoveItem(vdXprop);
            }
        }

        public RenderColor GetModelBkColor()
        {
            // Converts the model's background colour into the shared `RenderColor` type through
            // `VDrawConvert`.
            RenderColor rc = VDrawConvert.Conv(vdpro.ActiveDocument.Model.BkColorEx);
            return rc;
        }

        public void SetModelBkColor(RenderColor bkColor)
        {
            // Copies into the existing background colour object rather than replacing it.
            vdpro.ActiveDocument.Model.BkColorEx.CopyFrom(
                VDrawConvert.Conv(bkColor, vdpro));
        }

        public ObjectId InsertBlock(VidLibNet.Point3d insertPt, string name,
            double xScale, double yScale, double rotRad, string layer, Attributes attributes)
        {
            // Delegates to `VDrawRenderer`, which performs the insertion and returns the new
            // object's id.
            return VDrawRenderer.InsertBlock(vdpro, insertPt, name, xScale, yScale, rotRad,
                layer, attributes);
        }

        public void ScaleAll(VidLibNet.Point3d basePt, double scaleFactor)
        {
            // Scales every entity about `basePt` by `scaleFactor` through the scale command.
            vdpro.CommandAction.CmdScale("ALL", basePt.AsDoubleArray(), scaleFactor);
        }

        /// <summary>
        /// Erases every figure on the given layers, given as names or `Regex` patterns. An empty
        /// list, or one that resolves to no layer, does nothing. Garbage collection runs afterwards
        /// so the erased entities are purged.
        /// </summary>
        public void EraseFromLayers(ArrayList layers)
        {
            if (layers.Count == 0)
                return;
            vdFilterObject filterObj = vdpro.ActiveDocument.Selections.CreateFilter(null, null);
            string[] layersToErase = ConvSelLayers(layers);
            if (layersToErase.Length == 0)
                return;
            filterObj.Layers = layersToErase;
            // `FilterSelect` creates the named selection already restricted to the layer filter.
            // It is removed again after the erase loop.
            vdSelection selSet = vdpro.ActiveDocument.Selections.FilterSelect(
                    "ERASEFROMLAYER", filterObj);
            foreach (vdFigure fig in selSet)
            {
                fig.Erase();
                fig.Invalidate();
            }
            vdpro.ActiveDocument.Selections.RemoveItem(selSet);
            vdpro.ActiveDocument.GarbageCollector();
        }

        public void EraseFromLayer(string layer)
        {
            ArrayList layers = new ArrayList();
            layers.Add(layer);
            EraseFromLayers(layers);
        }

        public void EraseFromLayer(Regex layer)
        {
            ArrayList layers = new ArrayList();
            layers.Add(layer);
            EraseFromLayers(layers);
        }

        /// <summary>
        /// Records the pane into a temporary EMF file named "Graph" plus the current block count.
        /// It inserts that file as a block, embeds all images, deletes the file and sets the pen
        /// width of every figure in the new block to 0. The lookup afterwards uses the same name.
        /// </summary>
        public void InsertZedGraphAsVector(MasterPane pane, Point3d insertPt,
            string name, double xScale, double yScale)
        {
            string vectorName = "Graph" + vdpro.ActiveDocument.Blocks.Count;
            string file = Path.Combine(Path.GetTempPath(), vectorName + ".emf");
            // The MetafileHdc takes control of ctl's device context, whatever
            // that is.  That causes an "unable to combine clipping region"
            // exception with some controls (e.g., a panel) but not with
            // others (e.g., a picture box).
            // Create empty dummy control, and use its graphics object, which
            // will go away after we are done.
            Control ctl = new Control();
            Graphics gr = ctl.CreateGraphics();
            // The reference HDC is only needed while the metafile is being constructed, which is
            // why it is released right after.
            IntPtr hdc = gr.GetHdc();
            using (FileStream fs = new FileStream(file, FileMode.Create))
            {
                Metafile meta = new Metafile(fs, hdc,
                    new System.Drawing.Rectangle(0, 0,
                    (int)pane.Rect.Width, (int)pane.Rect.Height),
                    MetafileFrameUnit.Pixel, EmfType.EmfOnly, "graph");
                gr.ReleaseHdc(hdc);
                // Must be after releasing HDC
                gr.Dispose();

                // The pane draws into a graphics object on the metafile. Disposing that graphics
                // before the metafile ends the recording before it is saved.
                Graphics grMeta = Graphics.FromImage(meta);
                pane.Draw(grMeta);
                grMeta.Dispose();
                meta.Dispose();

                fs.Close();
            }
            ctl.Dispose();

            // Inserted with rotation 0.0, using the caller's X and Y scales.
            vdpro.ActiveDocument.Entities.InsertBlock(insertPt.AsDoubleArray(), file, xScale, yScale, 0.0);
            // The block will not work if at least one image isn't embedded.
            MakeAllImagesEmbedded();
            // The temporary file is deleted only after `MakeAllImagesEmbedded` has rewritten the
            // image data into the document.
            File.Delete(file);
            // Make sure the vectorized graph isn't rendered with a border.
            vdBlock block = vdpro.ActiveDocument.Blocks.FindName(vectorName);
            // A pen width of 0 on every figure of the block keeps the graph from being drawn with
            // a border.
            foreach (vdFigure fig in block)
                fig.PenWidth = 0;
        }

        public void InsertZedGraphAsBitmap(MasterPane pane, Point3d insertPt,
            string name, double xScale, double yScale)
        {
            // `GetTempFileName` creates an empty ".tmp" file. That file is deleted and only its
            // path is reused, with a ".png" extension.
            string file = Path.GetTempFileName();
            File.Delete(file);
            file = Path.ChangeExtension(file, "png");
            // The nested `using` blocks close the stream and bitmap before insertion, so the PNG
            // is complete and unlocked when the control reads it.
            using (FileStream fs = new FileStream(file, FileMode.Create))
            using (Bitmap img = ZedGraphControlEx.CreateBitmap(pane, 1600.0))
                img.Save(fs, ImageFormat.Png);
            vdpro.ActiveDocument.Entities.InsertBlock(insertPt.AsDoubleArray(), file,
                xScale, yScale, 0.0);
            // The block will not work if at least one image isn't embedded.
            MakeAllImagesEmbedded();
            File.Delete(file);
        }

        public DrawingExtends GetTextExtends(ObjectId textId)
        {
            // Only `VDrawObjectId` handles that resolve to a text figure are measured. Anything
            // else returns null.
            VDrawObjectId id = textId as VDrawObjectId;
            if (id == null)
                return null;
            VDrawI5.vdText textFig = vdpro.ActiveDocument.GetFromHandle(id.Handle) as VDrawI5.vdText;
            if (textFig == null)
                return null;
            // The text box has twelve values, four corners of three coordinates each. The first
            // and third corners are taken as lower-left and upper-right.
            double[] pts = (double[])textFig.GetTextBox();
            if (pts.Length != 12)
                return null;
            DrawingExtends extends = new DrawingExtends();
            extends.lowerLeft = new Point3d(pts[0], pts[1], 0.0);
            extends.upperRight = new Point3d(pts[6], pts[7], 0.0);
            return extends;
        }

        /// <summary>
        /// The width is the absolute X difference across the insert's six-value bounding box. For
        /// example, x values 2 and 10 give 8. `res` is left unchanged when false is returned.
        /// </summary>
        public bool GetBlockWidth(ObjectId objId, ref double res)
        {
            VDrawObjectId id = objId as VDrawObjectId;
            if (id == null)
                return false;
            VDrawI5.vdInsert insertFig = vdpro.ActiveDocument.GetFromHandle(id.Handle) as VDrawI5.vdInsert;
            if (insertFig == null)
                return false;
            double[] pts = (double[])insertFig.GetBoundingBox();
            if (pts.Length != 6)
                return false;
            res = Math.Abs(pts[0] - pts[3]);
            return true;
        }

        public bool ExplodeEntity(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return false;
            // The success flag of the control's explode command is returned as it is.
            return vdpro.CommandAction.CmdExplode(fig);
        }

        public void SetView3D(View3D view)
        {
            // The enum member's name is passed as the view command argument, so the names must
            // match what the control accepts.
            vdpro.CommandAction.View3D(view.ToString());
        }

        /// <summary>
        /// Returns null if a layer of that name already exists. Otherwise it adds the layer using
        /// only `ls.Name`; colour is applied separately through `ModifyLayer`.
        /// </summary>
        public ObjectId CreateLayer(LayerSettings ls)
        {
            if (vdpro.ActiveDocument.Layers.FindName(ls.Name) != null)
                return null;
            vdLayer l1 = vdpro.ActiveDocument.Layers.Add(ls.Name);
            VDrawObjectId id = new VDrawObjectId((vdPrimary)l1);
            return id;
        }

        /// <summary>
        /// Looks the layer up by name. An unknown name is ignored.
        /// </summary>
        public void ModifyLayer(LayerSettings ls)
        {
            vdLayer layer = vdpro.ActiveDocument.Layers.FindName(ls.Name);
            if (layer == null)
                return;
            ModifyLayer(layer, ls);
        }

        /// <summary>
        /// Resolves the layer by handle. Ids of any other kind are ignored.
        /// </summary>
        public void ModifyLayer(ObjectId objId, LayerSettings ls)
        {
            VDrawObjectId id = objId as VDrawObjectId;
            if (id == null)
                return;
            VDrawI5.vdLayer layer = vdpro.ActiveDocument.GetFromHandle(id.Handle) as VDrawI5.vdLayer;
            if (layer == null)
                return;
            ModifyLayer(layer, ls);
        }

        private void ModifyLayer(vdLayer vl, LayerSettings ls)
        {
            // Pure white (255,255,255) is stored as colour index 7 instead of as RGB. Every other
            // colour sets the RGB components directly.
            if ((ls.ColorRgb.Red == 255) && (ls.ColorRgb.Green == 255) &&
                (ls.ColorRgb.Blue == 255))
            {
                vl.PenColor.ColorIndex = 7;
            }
            else
            {
                vl.PenColor.Red = ls.ColorRgb.Red;
                vl.PenColor.Green = ls.ColorRgb.Green;
                vl.PenColor.Blue = ls.ColorRgb.Blue;
            }
        }

        /// <summary>
        /// Walks every image definition in the document, not only newly inserted ones. Each image
        /// not yet marked embedded is written back through `InternalSetBytes` with what
        /// `InternalGetBytes` returns, which is the step the block insertions rely on.
        /// </summary>
        internal void MakeAllImagesEmbedded()
        {
            for (int i = 0; i < vdpro.ActiveDocument.Images.Count; ++i)
            {
                vdImageDef vdImg = vdpro.ActiveDocument.Images[i];
                VectorDraw.Professional.vdPrimaries.vdImageDef img =
                    vdImg.WrapperObject as VectorDraw.Professional.vdPrimaries.vdImageDef;
                if (!img.IsEmbeded)
                {
                    img.InternalSetBytes(img.InternalGetBytes());
                }
            }
        }

        public void SetToolTip(ObjectId objId, string tooltip)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return;
            // A null tooltip is stored as an empty string.
            fig.ToolTip = tooltip != null ? tooltip : "";
        }

        public void SendToBack(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return;
            // `SendToBack` passes 1 to `ChangeOrder` and `BringToFront` passes 0. Unresolved ids
            // are ignored.
            vdpro.ActiveDocument.Entities.ChangeOrder(fig, 1);
        }

        public void BringToFront(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null)
                return;
            vdpro.ActiveDocument.Entities.ChangeOrder(fig, 0);
        }

        /// <summary>
        /// Central id resolution used throughout the class. It returns null for ids that are not
        /// `VDrawObjectId` and for handles whose object is not a figure, such as a layer.
        /// </summary>
        private vdFigure GetFigureFromObjId(ObjectId objId)
        {
            VDrawObjectId id = objId as VDrawObjectId;
            if (id == null)
                return null;
            return vdpro.ActiveDocument.GetFromHandle(id.Handle) as vdFigure;
        }

        public List<string> GetLayers()
        {
            // The list is pre-sized to the layer count and filled in the document's layer order.
            List<string> layersLst = new List<string>(vdpro.ActiveDocument.Layers.Count);
            foreach (vdLayer vdLayer in vdpro.ActiveDocument.Layers)
            {
                layersLst.Add(vdLayer.LayerName);
            }
            return layersLst;
        }
    }
}

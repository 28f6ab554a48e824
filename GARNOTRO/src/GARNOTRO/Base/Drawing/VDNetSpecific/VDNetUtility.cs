/*
 * Adapts a VectorDraw document to the drawing operations of the Utility base class: selecting and
 * moving entities, prompting the user for points, angles, strings and entities, reading and
 * writing extended data, managing layers and zoom, and inserting ZedGraph charts as pictures.
 * Callers identify entities by ObjectId values; GetFigureFromObjId turns each one back into a
 * document figure through its handle, and most methods quietly return null, false or nothing when
 * that lookup fails. Figures that are read are turned into VidLibNet geometry or GARNOTRO entity
 * objects by the Convert overloads, which dispatch on the figure's type name. Temporary selections
 * are added by name and removed again before the method returns.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Geometry;
using System.Text.RegularExpressions;

using VidLibNet;

namespace GARNOTRO.Base.Drawing.VDNetSpecific
{
    public class VDNetUtility : Utility
    {
        /// <summary>
        /// Document that every query, prompt and edit in this class runs against; it is set once in
        /// the constructor.
        /// </summary>
        private VectorDraw.Professional.vdObjects.vdDocument vddoc;
        /// <summary>
        /// Host used only for text window output; it may be null, in which case both Write
        /// overloads do nothing.
        /// </summary>
        private VDNetCad vcad;

        public VDNetUtility(VectorDraw.Professional.vdObjects.vdDocument vddoc, VDNetCad vcad)
        {
            this.vddoc = vddoc;
            this.vcad = vcad;
        }

        public void MoveAll(VidLibNet.Point3d ptFrom, VidLibNet.Point3d ptTo)
        {
            // A named temporary selection of every entity is built, each figure is moved by the
            // same displacement, and the selection is removed from the document's selections at
            // the end.
            vdSelection sel = vddoc.Selections.Add("MOVEALL");
            sel.Select(VectorDraw.Render.RenderSelect.SelectingMode.All);
            foreach (vdFigure fig in sel)
            {
                // Invalidate is called before and after the move so the figure's area is refreshed
                // at both its old and new location.
                fig.Invalidate();
                vddoc.CommandAction.CmdMove(fig, VDNetConvert.Conv(ptFrom), VDNetConvert.Conv(ptTo));
                fig.Invalidate();
            }
            vddoc.Selections.RemoveItem(sel);
        }

        /// <summary>
        /// Each id is moved on its own with the same from/to points; ids that no longer resolve to
        /// a figure are skipped by the single-id overload.
        /// </summary>
        public void Move(List<ObjectId> objIds, VidLibNet.Point3d ptFrom, VidLibNet.Point3d ptTo)
        {
            foreach (ObjectId objId in objIds)
            {
                Move(objId, ptFrom, ptTo);
            }
        }

        public void Move(ObjectId objId, VidLibNet.Point3d ptFrom, VidLibNet.Point3d ptTo)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return;

            fig.Invalidate();
            vddoc.CommandAction.CmdMove(fig, VDNetConvert.Conv(ptFrom), VDNetConvert.Conv(ptTo));
            fig.Invalidate();
        }

        /// <summary>
        /// A null prompt falls back to a default text; a null result from the user (for example a
        /// cancel) is passed on as a null point.
        /// </summary>
        public Point3d GetPoint(string prompt)
        {
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Enter point:");
            object res = vddoc.ActionUtility.getUserPoint();
            if (res == null) return null;
            VectorDraw.Geometry.gPoint pt = res as VectorDraw.Geometry.gPoint;
            Point3d point = new Point3d(pt.x, pt.y, pt.z);
            return point;
        }

        /// <summary>
        /// On cancel the method returns false and angle stays 0.0; otherwise the library's result
        /// is unboxed as a double.
        /// </summary>
        public bool GetAngle(out double angle, VidLibNet.Point3d refPoint, string prompt)
        {
            angle = 0.0;
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Enter angle:");
            object res = vddoc.ActionUtility.getUserAngle(VDNetConvert.Conv(refPoint));
            if (res == null) return false;
            angle = (double)res;
            return true;
        }

        public VidLibNet.PolyLine GetPolyline(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyline(out settings, out id, prompt);
        }

        /// <summary>
        /// The picked entity is accepted only if its type name, compared case-insensitively, is
        /// VDPOLYLINE; for any other pick, or none, the method returns null with settings and id
        /// left null.
        /// </summary>
        public VidLibNet.PolyLine GetPolyline(out RenderSettings settings, out ObjectId id, string prompt)
        {
            settings = null;
            id = null;
            VectorDraw.Geometry.gPoint pt = new VectorDraw.Geometry.gPoint();
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Select polyline:");
            vdFigure fig;
            vddoc.ActionUtility.getUserEntity(out fig, out pt);
            if (fig != null && fig._TypeName.ToUpper() == "VDPOLYLINE")
            {
                // The id is made first because GetRenderSettings looks the figure up again from
                // the id.
                id = new VDNetObjectId(fig);
                settings = GetRenderSettings(id);
                return Convert(fig as vdPolyline);
            }
            return null;
        }

        public VidLibNet.PolyArc GetPolyArc(out RenderSettings settings, string prompt)
        {
            ObjectId id;
            return GetPolyArc(out settings, out id, prompt);
        }

        public VidLibNet.PolyArc GetPolyArc(out RenderSettings settings, out ObjectId id, string prompt)
        {
            settings = null;
            id = null;

            return null;
        }

        /// <summary>
        /// Works like GetPolyline but accepts only entities whose type name is VDTEXT and returns
        /// no id.
        /// </summary>
        public GARNOTRO.Base.Drawing.Entity.Text GetText(out RenderSettings settings, string prompt)
        {
            settings = null;

            VectorDraw.Geometry.gPoint pt = new VectorDraw.Geometry.gPoint();
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Select text:");
            vdFigure fig;
            vddoc.ActionUtility.getUserEntity(out fig, out pt);

            if (fig != null && fig._TypeName.ToUpper() == "VDTEXT")
            {
                settings = GetRenderSettings(new VDNetObjectId(fig));
                return Convert(fig as vdText);
            }
            return null;
        }

        /// <summary>
        /// Prompts are passed as given, with no default text; the method returns false if either
        /// pick is cancelled, and p1 may then already be set.
        /// </summary>
        public bool GetRectangle(out VidLibNet.Point3d p1, out Point3d p2, string prompt1, string prompt2)
        {
            p1 = null;
            p2 = null;

            vddoc.Prompt(prompt1);
            object pres = vddoc.ActionUtility.getUserPoint();
            if (pres == null) return false;
            VectorDraw.Geometry.gPoint pt = pres as VectorDraw.Geometry.gPoint;
            p1 = new VidLibNet.Point3d(pt.x, pt.y, pt.z);

            vddoc.Prompt(prompt2);
            pres = vddoc.ActionUtility.getUserRect(pt);
            if (pres == null) return false;
            VectorDraw.Geometry.gPoint pt2 = pres as VectorDraw.Geometry.gPoint;
            // The second point is formed from the first point plus the components returned by
            // getUserRect, adding its y to x, its z to y and its x to z; a first point (1, 2, 3)
            // and a returned (0, 10, 20) give (11, 22, 3).
            p2 = new VidLibNet.Point3d(pt2.y + pt.x, pt2.z + pt.y, pt2.x + pt.z);
            return true;
        }

        /// <summary>
        /// Copies the figure's layer name, line type, line weight and pen color into a new
        /// RenderSettings, keeping the ByLayer and ByBlock flags on the color; null when the id
        /// does not resolve.
        /// </summary>
        public RenderSettings GetRenderSettings(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return null;
            RenderSettings pset = new RenderSettings();

            pset.Layer = fig.Layer.Name;
            pset.LineType = VDNetRenderer.LineTypeConv(fig.LineType);
            pset.LineWeight = VDNetRenderer.LineWeightConv(fig.LineWeight);
            RenderColor color = VDNetConvert.Conv(fig.PenColor);
            color.ByLayer = fig.PenColor.ByLayer;
            color.ByBlock = fig.PenColor.ByBlock;
            pset.ColorRgb = color;
            return pset;
        }

        public string GetString(string prompt)
        {
            string res = null;
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Enter string:");
            res = vddoc.ActionUtility.getUserString();
            return res;
        }

        /// <summary>
        /// val is filled through the library call; the method returns true only when that call
        /// reports Success.
        /// </summary>
        public bool GetReal(ref double val, string prompt)
        {
            if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Enter real:");
            return (vddoc.ActionUtility.getUserDouble(out val) == VectorDraw.Actions.StatusCode.Success);
        }

        public void Regen()
        {
            vddoc.CommandAction.RegenAll();
        }

        public void Redraw()
        {
            vddoc.Redraw(true);
        }

        public void Write(string text)
        {
            if (vcad != null) vcad.TextWindowWrite(text);
        }

        public void Write(string format, params object[] arg)
        {
            if (vcad != null) vcad.TextWindowWrite(format, arg);
        }

        public VidLibNet.Geometry GetObjectFromId(ObjectId id)
        {
            return GetObjectFromId(id, PolyLineConvPreference.Dynamic);
        }

        /// <summary>
        /// The figure is converted according to its own type; figure types with no Convert overload
        /// give null.
        /// </summary>
        public VidLibNet.Geometry GetObjectFromId(ObjectId objId, PolyLineConvPreference pb)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return null;

            return Convert(fig);
        }

        /// <summary>
        /// The figure is only flagged as deleted and invalidated; it stays in the document until a
        /// garbage collection pass such as the ones in EraseAllEntities and EraseFromLayers.
        /// </summary>
        public bool EraseEntity(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return false;

            fig.Deleted = true;
            fig.Invalidate();
            return true;
        }

        public void ZoomExtends()
        {
            vddoc.CommandAction.Zoom("E", "USER", "USER");
        }

        public void ZoomWindow(Point3d ptA, Point3d ptB)
        {
            vddoc.CommandAction.Zoom("W", VDNetConvert.Conv(ptA), VDNetConvert.Conv(ptB));
        }

        public void ZoomScaled(double factor)
        {
            vddoc.CommandAction.Zoom("S", factor, 0);
        }

        /// <summary>
        /// The extents come from the active layout's Limits, not from the bounding box of the
        /// entities drawn.
        /// </summary>
        public DrawingExtends GetDrawingExtends()
        {
            DrawingExtends ext = new DrawingExtends();

            ext.lowerLeft = VDNetConvert.Conv(vddoc.ActiveLayOut.Limits.Min);
            ext.upperRight = VDNetConvert.Conv(vddoc.ActiveLayOut.Limits.Max);
            return ext;
        }

        public void EraseAllEntities()
        {
            vddoc.ActiveLayOut.Entities.EraseAll();
            // Entities are erased first and then GarbageCollector runs, so the erased items are
            // cleared from the document in the same call.
            vddoc.GarbageCollector();
        }

        /// <summary>
        /// This and the following type tests compare the figure's type name in upper case, so
        /// letter case does not matter, and a null figure gives false.
        /// </summary>
        internal bool IsPolyline(vdFigure fig)
        {
            if (fig != null && fig._TypeName.ToUpper() == "VDPOLYLINE") return true;
            else return false;
        }

        internal bool IsLine(vdFigure fig)
        {
            if (fig != null && fig._TypeName.ToUpper() == "VDLINE") return true;
            else return false;
        }

        internal bool IsPoint(vdFigure fig)
        {
            if (fig != null && fig._TypeName.ToUpper() == "VDPOINT") return true;
            else return false;
        }

        internal bool IsText(vdFigure fig)
        {
            if (fig != null && fig._TypeName.ToUpper() == "VDTEXT") return true;
            else return false;
        }

        internal bool IsInsert(vdFigure fig)
        {
            if (fig != null && fig._TypeName.ToUpper() == "VDINSERT") return true;
            else return false;
        }

        /// <summary>
        /// Dispatch order is polyline, line, point, text, insert; any other figure type, or null,
        /// gives null.
        /// </summary>
        internal VidLibNet.Geometry Convert(vdFigure fig)
        {
            if (IsPolyline(fig)) return Convert(fig as vdPolyline);
            else if (IsLine(fig)) return Convert(fig as vdLine);
            else if (IsPoint(fig)) return Convert(fig as vdPoint);
            else if (IsText(fig)) return Convert(fig as vdText);
            else if (IsInsert(fig)) return Convert(fig as vdInsert);
            return null;
        }

        /// <summary>
        /// Only each vertex's VertexPoint is copied, in vertex order; an empty vertex list gives an
        /// empty PolyLine.
        /// </summary>
        internal VidLibNet.PolyLine Convert(vdPolyline vdPoly)
        {
            if (vdPoly == null) return null;
            Vertexes vdV = vdPoly.VertexList;
            VidLibNet.PolyLine vlp = new VidLibNet.PolyLine();
            for (short i = 0; i < vdV.Count; i++)
            {
                Point3d pt = VDNetConvert.Conv(vdV[i].VertexPoint);
                vlp.Append(pt);
            }
            return vlp;
        }

        internal VidLibNet.Line Convert(vdLine vdL)
        {
            if (vdL == null) return null;
            Point3d start = VDNetConvert.Conv(vdL.StartPoint);
            Point3d end = VDNetConvert.Conv(vdL.EndPoint);
            VidLibNet.Line vL = new VidLibNet.Line(start, end);
            return vL;
        }

        internal VidLibNet.Point3d Convert(vdPoint vdp)
        {
            if (vdp == null) return null;
            VidLibNet.Point3d pt = VDNetConvert.Conv(vdp.InsertionPoint);
            return pt;
        }

        /// <summary>
        /// The block keeps the insert's block name, X and Y scale and rotation, and each
        /// attribute's tag and text value are added in the order the insert holds them.
        /// </summary>
        internal GARNOTRO.Base.Drawing.Entity.Block Convert(vdInsert vdIns)
        {
            if (vdIns == null) return null;
            VidLibNet.Point3d insPt = VDNetConvert.Conv(vdIns.InsertionPoint);
            GARNOTRO.Base.Drawing.Entity.Block blk = new GARNOTRO.Base.Drawing.Entity.Block(insPt, vdIns.Block.Name, vdIns.Xscale, vdIns.Yscale, vdIns.Rotation);
            for (short i = 0; i < vdIns.Attributes.Count; i++)
            {
                string tag = vdIns.Attributes[i].TagString;
                string val = vdIns.Attributes[i].TextString;
                blk.Attributes.Add(tag, val);
            }
            return blk;
        }

        /// <summary>
        /// Besides text, insertion point and height, the rotation, alignment point and both
        /// justifications are carried over through the renderer's converters.
        /// </summary>
        internal GARNOTRO.Base.Drawing.Entity.Text Convert(vdText vdT)
        {
            if (vdT == null) return null;
            VidLibNet.Point3d pt = VDNetConvert.Conv(vdT.InsertionPoint);
            GARNOTRO.Base.Drawing.Entity.Text txt = new GARNOTRO.Base.Drawing.Entity.Text(vdT.TextString, pt, vdT.Height);
            txt.Rotation = vdT.Rotation;
            txt.AlignmentPoint = VDNetConvert.Conv(vdT.AlignmentPoint);
            txt.VerJustify = VDNetRenderer.VerJustifyConv(vdT.VerJustify);
            txt.HorJustify = VDNetRenderer.HorJustifyConv(vdT.HorJustify);

            return txt;
        }

        /// <summary>
        /// Each flag set in the filter adds its VectorDraw type name; with no flags the result is
        /// null, which the caller reads as no type restriction.
        /// </summary>
        private string[] ConvSelFilterTypes(SelectionFilter.Type filter)
        {
            ArrayList selList = new ArrayList();
            if ((filter & SelectionFilter.Type.LINE) != 0) selList.Add("VDLINE");
            if ((filter & SelectionFilter.Type.POINT) != 0) selList.Add("VDPOINT");
            if ((filter & SelectionFilter.Type.POLYLINE) != 0) selList.Add("VDPOLYLINE");
            if ((filter & SelectionFilter.Type.TEXT) != 0) selList.Add("VDTEXT");

            if (selList.Count == 0) return null;
            return selList.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Each Regex entry is matched against every layer name in the document, while every other
        /// entry is added as it stands without checking that such a layer exists; duplicates are
        /// dropped. With layers A1, A2 and B, the input [Regex "^A", "B", "A1"] gives [A1, A2, B].
        /// </summary>
        private string[] ConvSelLayers(ArrayList selLayers)
        {
            string[] vdLayers = new string[vddoc.Layers.Count];
            int i = 0;
            foreach (vdLayer vl in vddoc.Layers)
            {
                vdLayers[i] = vl.Name;
                i++;
            }

            ArrayList res = new ArrayList();
            string regexTypeFullName = typeof(Regex).FullName;

            for (int j = 0; j < selLayers.Count; j++)
            {
                // The test compares exact type names, so only objects whose runtime type is Regex
                // itself go down the pattern branch.
                if (selLayers[j].GetType().FullName == regexTypeFullName)
                {
                    Regex regex = selLayers[j] as Regex;
                    for (int k = 0; k < vdLayers.Length; k++)
                    {
                        if (regex.IsMatch(vdLayers[k]) && !res.Contains(vdLayers[k])) res.Add(vdLayers[k]);
                    }
                }
                else
                {
                    if (!res.Contains(selLayers[j])) res.Add(selLayers[j]);
                }
            }
            return res.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Builds a type and layer filter, selects either all entities (silent) or a window the
        /// user picks, applies the filter, then keeps each entity that has extended data under at
        /// least one of the requested application names when any are given; the result holds one id
        /// per kept entity.
        /// </summary>
        public List<ObjectId> GetFilterSelectionSet(SelectionFilter filter, bool silent, string prompt)
        {
            List<ObjectId> ids = new List<ObjectId>();
            //filter the selection set
            vdFilterObject fo = new vdFilterObject();
            string[] types = ConvSelFilterTypes(filter.Types);
            if (types != null) foreach (string s in types) fo.Types.AddItem(s);
            if (filter.Layers.Count > 0)
            {
                string[] layers = ConvSelLayers(filter.Layers);
                // Layers were requested but none resolved, which can only happen when all entries
                // are patterns that match no layer, so nothing can match and an empty list is
                // returned before any selection is made.
                if (layers.Length == 0) return ids;
                foreach (string l in layers) fo.Layers.AddItem(l);
            }
            
            //create a new selection
            vdSelection sel = vddoc.Selections.Add("FILTERSEL");

            gPoint jig = null;
            if (silent)
            {
                sel.Select(VectorDraw.Render.RenderSelect.SelectingMode.All);
            }
            else
            {
                if (prompt != null) vddoc.Prompt(prompt); else vddoc.Prompt("Window selection: select corner");
                jig = vddoc.ActionUtility.getUserPoint() as gPoint;
                // The corner is only asked for once a first point exists; a cancel at either step
                // removes the temporary selection and returns the empty list.
                gPoint corner = jig == null ? null : vddoc.ActionUtility.getUserRect(jig) as gPoint;
                if (corner == null)
                {
                    vddoc.Selections.RemoveItem(sel);
                    return ids;
                }
                // The opposite window corner is built from the returned corner and the first point
                // in the same way as in GetRectangle.
                sel.Select(VectorDraw.Render.RenderSelect.SelectingMode.Window, new gPoints(new[] { jig, new gPoint(corner.y + jig.x, corner.z + jig.y, corner.x + jig.z) }));
            } 
            sel.ApplyFilter(fo);

            foreach (vdPrimary f in sel)
            {
                // Application names are tested as alternatives: one matching name is enough, and
                // an empty name list lets every filtered entity through.
                if(filter.XdataAppNames.Count > 0)
                {
                    bool matched = false;
                    foreach(string s in filter.XdataAppNames)                        
                    {
                        if (XdataMatch(s, f))
                        {
                            matched = true;
                            break;
                        }
                    }
                    if (!matched) continue;
                }
                
                VDNetObjectId id = new VDNetObjectId(f);
                ids.Add(id);
            }
            vddoc.Selections.RemoveItem(sel);
            return ids;
        }

        /// <summary>
        /// True when any extended property on the entity has the given application name, as read by
        /// GetAppName.
        /// </summary>
        private bool XdataMatch(string appName, vdPrimary fig)
        {
            foreach (vdXProperty xp in fig.XProperties)
            {
                string currAppName = GetAppName(xp);
                if(appName == currAppName) return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the value as a single extended property named "AppName|Name", the format that
        /// GetAppName and GetXdataByAppName split apart again.
        /// </summary>
        public bool AddXdata(Xdata xdata, ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return false;
            vdXProperty prop = new vdXProperty();
            prop.PropValue = xdata.Value;
            prop.Name = xdata.AppName + "|" + xdata.Name;
            fig.XProperties.AddItem(prop);
            return true;
        }

        /// <summary>
        /// The name is split on '|' with empty parts dropped; exactly two parts give the first as
        /// the application name, any other count gives an empty string. "APP|KEY" gives "APP",
        /// "KEY" and "A|B|C" give "".
        /// </summary>
        private string GetAppName(vdXProperty vdXprop)
        {
            string[] tmp = vdXprop.Name.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string res = tmp.Length == 2 ? tmp[0] : "";
            return res;
        }

        /// <summary>
        /// Searches the entries returned by GetXdataByAppName for one whose Name equals xdataName;
        /// when none matches, result stays a new empty Xdata and false is returned.
        /// </summary>
        public bool GetXdata(string appName, string xdataName, ObjectId objId, out Xdata result)
        {
            result = new Xdata();
            List<Xdata> xdataList = GetXdataByAppName(appName, objId);

            foreach (Xdata x in xdataList)
            {
                if (x.AppName == x.AppName && xdataName == x.Name)
                {
                    result = x;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each property's name is split as in GetAppName; with two parts the second is the data
        /// name, otherwise the whole single part is. "|KEY" drops its empty part to become "KEY",
        /// so it is returned for an empty appName. Every value comes back typed as STRING.
        /// </summary>
        public List<Xdata> GetXdataByAppName(string appName, ObjectId objId)
        {
            List<Xdata> res = new List<Xdata>();

            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return res;
            foreach (vdXProperty vdXprop in fig.XProperties)
            {
                string xAppName;
                string xpropName;

                string[] tmp = vdXprop.Name.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                xAppName = tmp.Length == 2 ? tmp[0] : "";
                xpropName = tmp.Length == 2 ? tmp[1] : tmp[0];

                if (xAppName == appName)
                {
                    Xdata xd = new Xdata(appName, xpropName, Xdata.Types.STRING, vdXprop.PropValue);
                    res.Add(xd);
                }
            }
            return res;
        }

        public void EraseXdataByAppName(string appName, ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return;
            List<vdXProperty> props = new List<vdXProperty>();
            // The properties are copied into a separate list first so items can be removed from
            // fig.XProperties without changing the collection being enumerated.
            foreach (vdXProperty p in fig.XProperties) props.Add(p);
            foreach (vdXProperty vdXprop in props)
            {
                string xAppName;
                string xpropName;

                string[] tmp = vdXprop.Name.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                xAppName = tmp.Length == 2 ? tmp[0] : "";
                xpropName = tmp.Length == 2 ? tmp[1] : tmp[0];

                if (xAppName == appName)
                {
                    fig.XProperties.RemoveItem(vdXprop);
                }
            }
        }

        public RenderColor GetModelBkColor()
        {
            return VDNetConvert.Conv(vddoc.Model.BkColorEx);
        }

        public void SetModelBkColor(RenderColor bkColor)
        {
            vddoc.Model.BkColorEx = VDNetConvert.Conv(bkColor);            
        }

        public ObjectId InsertBlock(Point3d insertPt, string name, double xScale, double yScale, double rotRad, string layer, Attributes attributes)
        {
            return VDNetRenderer.InsertBlock(vddoc, insertPt, name, xScale, yScale, rotRad, layer, attributes);
        }

        /// <summary>
        /// basePt is handed to the scale command as a plain double array.
        /// </summary>
        public void ScaleAll(Point3d basePt, double scaleFactor)
        {
            vddoc.CommandAction.CmdScale("ALL", basePt.AsDoubleArray(), scaleFactor);
        }

        /// <summary>
        /// Layer names and patterns are resolved by ConvSelLayers; an empty input or no resolved
        /// layer returns without touching the document. Matching entities are flagged deleted,
        /// invalidated, and then removed by a garbage collection pass.
        /// </summary>
        public void EraseFromLayers(ArrayList layers)
        {
            if (layers.Count == 0) return;
            vdFilterObject fo = new vdFilterObject();

            string[] vdLayersList = ConvSelLayers(layers);
            if (vdLayersList.Length == 0) return;

            foreach (string layer in vdLayersList)
            {
                fo.Layers.AddItem(layer);
            }

            //create a new selection
            vdSelection sel = vddoc.Selections.Add("ERASEFROMLAYER");
            sel.Select(VectorDraw.Render.RenderSelect.SelectingMode.All);

            //filter it
            sel.FilterSelect(fo);

            foreach (vdFigure ent in sel)
            {
                ent.Deleted = true;
                ent.Invalidate();
            }
            vddoc.Selections.RemoveItem(sel);

            vddoc.GarbageCollector();
        }

        public void EraseFromLayer(string layer)
        {
            ArrayList arr = new ArrayList();
            arr.Add(layer);
            EraseFromLayers(arr);
        }

        public void EraseFromLayer(Regex layer)
        {
            ArrayList arr = new ArrayList();
            arr.Add(layer);
            EraseFromLayers(arr);
        }

        /// <summary>
        /// The chart is drawn into a temporary EMF file named after a new block name, "Graph" plus
        /// the current block count, which is then inserted, embedded and deleted. name is not used.
        /// </summary>
        public void InsertZedGraphAsVector(ZedGraph.MasterPane pane, Point3d insertPt, string name, double xScale, double yScale)
        {
            string bName = "Graph" + vddoc.Blocks.Count.ToString();
            string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), bName + ".emf");
            // A throwaway control supplies a screen device context that serves as the reference
            // device for the metafile; that context is released right after the metafile is
            // created.
            System.Windows.Forms.Control ctrl = new System.Windows.Forms.Control();
            System.Drawing.Graphics graphicsObj = ctrl.CreateGraphics();
            IntPtr hdc = graphicsObj.GetHdc();
            System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
            try
            {
                System.Drawing.Imaging.Metafile mf = new System.Drawing.Imaging.Metafile(fs, hdc, new System.Drawing.Rectangle(0, 0, (int)pane.Rect.Width, (int)pane.Rect.Height), System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly, "graph");
                graphicsObj.ReleaseHdc(hdc);
                graphicsObj.Dispose();
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(mf);
                pane.Draw(g);
                g.Dispose();
                mf.Dispose();
            }
            finally
            {
                // The stream and control are closed in finally so the file is not held open when
                // CmdInsert reads it.
                fs.Close();
                ctrl.Dispose();
            }
            vddoc.CommandAction.CmdInsert(fileName, VDNetConvert.Conv(insertPt), xScale, yScale, 0);
            // Embedding runs before the temporary file is deleted so the image data stays in the
            // document without the file.
            MakeAllImagesEmbedded();
            System.IO.File.Delete(fileName);
            // The block is looked up under bName, the file's base name, and every entity in it
            // gets a pen width of zero.
            VectorDraw.Professional.vdPrimaries.vdBlock vblk = vddoc.Blocks.FindName(bName);
            foreach (VectorDraw.Professional.vdPrimaries.vdFigure figure in vblk.Entities)
            {
                figure.PenWidth = 0;
            }            
        }

        public void InsertZedGraphAsBitmap(ZedGraph.MasterPane pane, Point3d insertPt, string name, double xScale, double yScale)
        {
            // GetTempFileName creates an empty file to reserve a unique name; that file is deleted
            // and only its name is reused with a png extension.
            string fileName = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(fileName);
            fileName = System.IO.Path.ChangeExtension(fileName, "png");

            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
            using (System.Drawing.Image bmp = GARNOTRO.Base.Drawing.UI.ZedGraphControlEx.CreateBitmap(pane, 1600))
            {
                bmp.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
            }
            vddoc.CommandAction.CmdInsert(fileName, VDNetConvert.Conv(insertPt), xScale, yScale, 0);
            MakeAllImagesEmbedded();
            System.IO.File.Delete(fileName);
        }

        /// <summary>
        /// Returns the text's TextBox corners as extents; null if the id is not a VDNetObjectId or
        /// its handle does not resolve to text.
        /// </summary>
        public DrawingExtends GetTextExtends(ObjectId textId)
        {
            VDNetObjectId id = textId as VDNetObjectId;
            if (id == (VDNetObjectId)null) return null;
            vdText txt = vddoc.FindFromHandle(id.Handle, typeof(vdText)) as vdText;
            if (txt == null) return null;

            DrawingExtends de = new DrawingExtends();
            de.lowerLeft = VDNetConvert.Conv(txt.TextBox.Min);
            de.upperRight = VDNetConvert.Conv(txt.TextBox.Max);
            return de;
        }

        /// <summary>
        /// res is changed only when the id resolves to a block insert; then it receives the width
        /// of the insert's bounding box.
        /// </summary>
        public bool GetBlockWidth(ObjectId objId, ref double res)
        {
            VDNetObjectId id = objId as VDNetObjectId;
            if (id == (VDNetObjectId)null) return false;
            vdInsert blkInst = vddoc.FindFromHandle(id.Handle, typeof(vdInsert)) as vdInsert;
            if (blkInst == null) return false;
            res = blkInst.BoundingBox.Width;
            return true;
        }

        public bool ExplodeEntity(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return false;

            return vddoc.CommandAction.CmdExplode(fig);
        }

        public void SetView3D(View3D view)
        {           
            vddoc.CommandAction.View3D(((View3D)view).ToString());
        }

        /// <summary>
        /// Each angle is converted from radians to degrees before the UCS command gets it, so a π/2
        /// input becomes 90; the same point is passed as both command arguments.
        /// </summary>
        public void RotateView3D(double xRad, double yRad, double zRad)
        {
            double x = (xRad * 180) / Math.PI;
            double y = (yRad * 180) / Math.PI;
            double z = (zRad * 180) / Math.PI;
            Point3d rotation = new Point3d(x, y, z);
            vddoc.CommandAction.UCS("VIEW", rotation, rotation);
        }

        /// <summary>
        /// Returns null when a layer of that name already exists; only ls.Name is used here, and
        /// colors are applied by ModifyLayer.
        /// </summary>
        public ObjectId CreateLayer(LayerSettings ls)
        {
            if (vddoc.Layers.FindName(ls.Name) != null) return null;
            vdLayer vlayer = vddoc.Layers.Add(ls.Name);
            return new VDNetObjectId(vlayer);
        }

        public void ModifyLayer(LayerSettings ls)
        {
            vdLayer vlayer = vddoc.Layers.FindName(ls.Name);
            if (vlayer == null) return;
            ModifyLayer(vlayer, ls);
        }

        public void ModifyLayer(ObjectId objId, LayerSettings ls)
        {
            VDNetObjectId id = objId as VDNetObjectId;
            if (id == (VDNetObjectId)null) return;
            vdLayer vlayer = vddoc.FindFromHandle(id.Handle, typeof(vdLayer)) as vdLayer;
            if (vlayer == null) return;
            ModifyLayer(vlayer, ls);
        }

        /// <summary>
        /// Only the pen color is changed: pure white (255, 255, 255) is stored as color index 7,
        /// and any other value is written as RGB with each channel cast to byte.
        /// </summary>
        private void ModifyLayer(vdLayer vl, LayerSettings ls)
        {

            if (ls.ColorRgb.Red == 255 && ls.ColorRgb.Green == 255 && ls.ColorRgb.Blue == 255) vl.PenColor.ColorIndex = 7;
            else
            {
                vl.PenColor.Red = (byte)ls.ColorRgb.Red;
                vl.PenColor.Green = (byte)ls.ColorRgb.Green;
                vl.PenColor.Blue = (byte)ls.ColorRgb.Blue;
            }
        }

        /// <summary>
        /// Each image definition not flagged IsEmbeded has its own bytes read and written back
        /// through InternalSetBytes; already embedded ones are skipped.
        /// </summary>
        internal void MakeAllImagesEmbedded()
        {
            for (int i = 0; i < vddoc.Images.Count; i++)
            {
                VectorDraw.Professional.vdPrimaries.vdImageDef vib = vddoc.Images[i];
                if (vib.IsEmbeded) continue;
                vib.InternalSetBytes(vib.InternalGetBytes());
            }
        }

        public void SetToolTip(ObjectId objId, string tooltip)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return;
            // A null tooltip is stored as an empty string.
            fig.ToolTip = (tooltip != null ? tooltip : "");
        }

        public void SendToBack(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return;
            // ChangeOrder with false moves the figure to the back of the active layout's draw
            // order, and with true (BringToFront) to the front.
            vddoc.ActiveLayOut.Entities.ChangeOrder(fig, false);
        }

        public void BringToFront(ObjectId objId)
        {
            vdFigure fig = GetFigureFromObjId(objId);
            if (fig == null) return;
            vddoc.ActiveLayOut.Entities.ChangeOrder(fig, true);
        }

        /// <summary>
        /// Central id lookup: any id that is not a VDNetObjectId, or whose handle does not match a
        /// figure in the document, gives null.
        /// </summary>
        private vdFigure GetFigureFromObjId(ObjectId objId)
        {
            VDNetObjectId id = objId as VDNetObjectId;
            if (id == (VDNetObjectId)null) return null;
            vdFigure fig = vddoc.FindFromHandle(id.Handle, typeof(vdFigure)) as vdFigure;
            return fig;
        }

        /// <summary>
        /// Layer names come back in the order of the document's layer collection.
        /// </summary>
        public List<string> GetLayers()
        {
            List<string> layers = new List<string>(vddoc.Layers.Count);
            foreach (vdLayer layer in vddoc.Layers)
            {
                layers.Add(layer.Name);
            }
            return layers;
        }
    }
}

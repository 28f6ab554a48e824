/*
 * Renders sounding data held in ADO.NET DataSets into WinForms list and tree controls and into a
 * CAD drawing, and offers small helpers for zooming, clearing, dialogs and single-value lookups.
 * The tree path goes from SetTree to DrawNodesToTree, which turns one column of a table into
 * sibling nodes, sorted with TreeNodeComparer when asked. The CAD path goes from
 * DrawDataSetPoint3doToVDraw, which turns each sounding row into symbol and label blocks, or hands
 * the row to DrawPoint3doToVDraw for a plain point when no inspection type applies. Both CAD paths
 * record every created drawing handle in two shared static maps, so a handle can be traced back to
 * its sounding number and a sounding number to all its handles.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;

using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.Entity;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;

using VidLibNet;

using Cyvovo.Beldalio.NPSoundings.Common;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// Stateless apart from the static fields below, so every caller in the process shares the same
    /// handle maps, formatting style and scale.
    /// </summary>
    public class Output
    {
        #region Globals

        /// <summary>
        /// Maps a drawing handle to the sounding number (snr) of the block or point that owns it; a
        /// later insert with the same handle overwrites the entry.
        /// </summary>
        public static StringDictionary handleSnrDict = new StringDictionary();
        /// <summary>
        /// Reverse of handleSnrDict: maps a sounding number to an ArrayList of all its handles,
        /// since one sounding can produce a symbol block, a second symbol block and a label block.
        /// </summary>
        public static Hashtable hashSnrHandle = new Hashtable();

        /// <summary>
        /// Chooses the label block used by DrawDataSetPoint3doToVDraw: All fills every attribute,
        /// Limited fills three, and PointOnly skips the inspection symbols so every row falls back
        /// to a plain point.
        /// </summary>
        public static PointStyle.Style SoundingsFormatting = PointStyle.Style.Limited;

        public static DataTable wsijaViewRows = new DataTable();

        // OutputScale is public to be used in PluginForm
        public static double OutputScale = 1.0;

        public static double mapWidth = 100.0;

        /// <summary>
        /// Progress callback for DrawDataSetPoint3doToVDraw; returning false stops the drawing loop
        /// at once.
        /// </summary>
        public delegate bool ItemDrawnDelegate(int current, int max);

        #endregion
        #region Output to TreeView

        /// <summary>
        /// Show Dataset in ListBox
        /// </summary>
        public static void ShowDataSetInListBox(DataSet ds, ListBox listbox, string srcTable)
        {
            // Lists the schema of srcTable first: one line per column giving name, nullability,
            // type and maximum length.
            DataTable t = ds.Tables[srcTable];
            foreach (DataColumn c in t.Columns)
            {
                listbox.Items.Add(c.ColumnName.ToString() + "  " + c.AllowDBNull.ToString() + "  " + c.DataType.ToString() + "  " + c.MaxLength.ToString());
            }

            // After the schema comes the DataSet name, then every table in the set with its rows,
            // each value followed by a tab.
            listbox.Items.Add(ds.DataSetName);

                foreach (DataTable dt in ds.Tables)
                {
                    listbox.Items.Add(dt.ToString() + ":");
                    foreach (DataRow r in dt.Rows)
                    {
                        string row = " ";
                        foreach (DataColumn c in dt.Columns)
                        {
                            row += r[c];
                            row += " \t ";
                        }
                        listbox.Items.Add(row);
                    }
                }
        }

        /// <summary>
        /// Set treeview nodes
        /// </summary>
        public static void SetTree(DataSet ds, TreeView treeview, TreeNode n, string srcTable, string field) 
        {

            treeview.BeginUpdate();
            // A null node means the whole tree is rebuilt; otherwise only the children of n are
            // replaced.
            if (n == null)
            {
                treeview.Nodes.Clear();
            }
            else
            {
                n.Nodes.Clear();
            }

            // Sorting applies only when filling the top level from the "so_project" table; child
            // levels keep table row order.
            bool sort = n == null && srcTable == "so_project" ? true : false;

            DrawNodesToTree(ds, treeview, n, srcTable, field, sort);
            treeview.EndUpdate();
        }

        /// <summary>
        /// Overload that never sorts.
        /// </summary>
        private static void DrawNodesToTree(DataSet ds, TreeView treeview, TreeNode n, string srcTable, string field)
        {
            DrawNodesToTree(ds, treeview, n, srcTable, field, false);
        }

        private static void DrawNodesToTree(DataSet ds, TreeView treeview, TreeNode n, string srcTable, string field, bool sort)
        {
            // Missing input leaves the tree as it is: SetTree has already cleared it, so the
            // result is an empty level.
            if (ds == null || srcTable == "" || srcTable == null || field == "" || field == null)
            {
                return;
            }

            DataTable d = ds.Tables[srcTable];
            if (d == null || d.Rows.Count < 1)
            {
                return;
            }

            List<TreeNode> nl = new List<TreeNode>();

            if (n == null)
            {
                foreach (DataRow r in d.Rows)
                {
                    // Stops at the first row whose field is null, so nodes already collected for
                    // this call are dropped and nothing is added.
                    if (r == null || r[field] == null)
                    {
                        return;
                    }
                    TreeNode node = new TreeNode(r[field].ToString());
                    nl.Add(node);
                }

                if (sort)
                {
                    nl.Sort(new TreeNodeComparer());
                }

                // Nodes are added in one AddRange, inside SetTree's BeginUpdate/EndUpdate pair, so
                // the control repaints once.
                treeview.Nodes.AddRange(nl.ToArray());
            }
            else
            {
                foreach (DataRow r in d.Rows)
                {
                    if (r == null || r[field] == null)
                    {
                        return;
                    }
                    TreeNode node = new TreeNode(r[field].ToString());
                    nl.Add(node);
                }
                
                if (sort)
                {
                    nl.Sort(new TreeNodeComparer());
                }

                n.Nodes.AddRange(nl.ToArray());
            }

        }

        #endregion Output to TreeView

        #region Output to CAD

        /// <summary>
        /// Draws one symbol set per sounding row. The x, y, z, projectField and snrField arguments
        /// are read only by the plain-point fallback; the symbol path reads the fixed columns
        /// "projekti", "snr", "xkoord", "ykoord" and "zkoord". The layer argument is also used only
        /// by the fallback, while symbols go to Config.Layers_Point. The callback receives the
        /// zero-based count of processed rows and the table's row count.
        /// </summary>
        public static void DrawDataSetPoint3doToVDraw(DataSet ds,
            DrawingInterface vd, RenderSettings r,
            string layer, string srcTable,
            string x, string y, string z,
            string projectField, string snrField, VDrawDataHandler dbs, ItemDrawnDelegate callBack)
        {
            if (ds == null || srcTable == null || projectField == null || snrField == null)
            {
                return;
            }

            if (!ds.Tables.Contains(srcTable))
            {
                return;
            }

            DataTable d = ds.Tables[srcTable];
            if (d == null || d.Rows.Count < 1)
            {
                return;
            }

            // Both handle maps are emptied before each full draw, so they describe only the
            // entities created by this call and later single-point draws.
            handleSnrDict.Clear();
            hashSnrHandle.Clear();

            int dcount = d.Rows.Count;
            int ncount = 0;

            foreach (DataRow row in d.Rows)
            {
                string project = row["projekti"].ToString();

                // Rows without a sounding number are skipped entirely: nothing is drawn, the
                // callback is not called, and ncount does not advance for them.
                if (!(row["snr"] is DBNull))
                {
                    string snr = row["snr"].ToString();

                    double xk = double.Parse(row["xkoord"].ToString());
                    double yk = double.Parse(row["ykoord"].ToString());
                    double zk = double.Parse(row["zkoord"].ToString());

                    // Coordinates are shown with no decimals, height with two; for example zk
                    // 12.345 gives "+12.35", -3.2 gives "-3.20", and 0 gives "0.00" without a
                    // sign.
                    string xText = xk.ToString("F0");
                    string yText = yk.ToString("F0");

                    string zText = zk.ToString("F2");
                    if (zk > 0)
                    {
                        zText = "+" + zText;
                    }

                    /*********** WSIJA ADDITION ***********/
                    bool symNotFound = true;
                    // These texts are declared outside the inspection-type loop, so when a row
                    // matches several types a later type starts from the depths left by an earlier
                    // one.
                    string lopText = "";
                    string syvText = "";
                    string penetr = "";
                    string penetrKa = "";

                    foreach (InspectionType inspType in GetData.soundingsWsijaView)
                    {
                        // A type applies only if the table has a column named after it, the style
                        // is not PointOnly, and the row has a non-empty value in that column.
                        if (row.Table.Columns.IndexOf(inspType.type) != -1 && SoundingsFormatting != PointStyle.Style.PointOnly && row[inspType.type].ToString() != "")
                        {
                            symNotFound = false;
                            string tmp = inspType.sym1;
                            string layerBeldalio = Config.Layers_Point;

                            string tunText;

                            // Symbol "1700" always gets a fixed label; otherwise the label comes
                            // from the column named by tun1.
                            if (tmp == "1700")
                            {
                                tunText = "Tulkinta";
                            }
                            else if (inspType.tun1 != null)
                            {
                                tunText = row[inspType.tun1].ToString();
                            }
                            // the column tun1 is not used for BLOB columns (measure_mark_*)
                            else if (tmp.StartsWith("measure_mark_"))
                            {
                                // Takes the two characters right after the prefix; for example
                                // "measure_mark_12x" gives "12". A suffix shorter than two
                                // characters makes Substring throw.
                                tunText = tmp.Substring("measure_mark_".Length, 2);
                            }
                            else
                            {
                                // if we can't read tun1 and it's not a BLOB column
                                // the table structure is wrong -> throw exception
                                throw new Exception("Error: the database doesn't contain symbol definition for inspection type " + inspType.type);
                            }

                            // second symbol is optional, built from the sym2 column
                            string symText = "";           

                            // Each entry pairs a role (st[0]) with the column to read (st[1]);
                            // roles other than sym2, syv and syvka are read but ignored.
                            foreach (string[] st in inspType.columns)
                            {
                                string val = row[st[1]].ToString();
                                                                
                                switch (st[0])
                                {
                                    case "sym2":
                                        // 6 is drawn with the symbol for 5
                                        if (val != "")
                                        {
                                            // The value must be an integer, or int.Parse throws. 1
                                            // to 7 select symbol "173" plus the value, 6 is
                                            // swapped to 5 first so it gives "1735", 9 gives
                                            // "1735KK", and any other number adds no second
                                            // symbol.
                                            int symNr = int.Parse(val);
                                            if (symNr == 6)
                                            {
                                                val = "5";
                                            }
                                            if (symNr > 0 && symNr < 8)
                                            {
                                                symText = "173" + val;
                                            }
                                            if (symNr == 9)
                                            {
                                                symText = "1735KK";
                                            }
                                        }
                                        break;
                                    case "syv":
                                         if (val != "")
                                         {
                                             // Values of -999 or below are ignored. Otherwise the
                                             // level is height minus depth: zk 10 and depth 3.5
                                             // give lopText "+6.50" and syvText "3.50".
                                             double synv = double.Parse(val);
                                             if (synv > -999)
                                             {
                                                 double tmpd = zk - synv;
                                                 lopText = tmpd.ToString("F2");
                                                 if (tmpd > 0)
                                                 {
                                                     lopText = "+" + lopText;
                                                 }
                                                 syvText = synv.ToString("F2");
                                             }
                                         }
                                        break;
                                    case "syvka":
                                        if (val != "")
                                        {
                                            double cone = double.Parse(val);
                                            if (cone > -999)
                                            {
                                                // Saves the syv result into penetr and penetrKa
                                                // before overwriting it, so this relies on the syv
                                                // column coming before syvka in inspType.columns.
                                                // Continuing the example, cone depth 5 gives lopText
                                                // "+5.00 Ka", syvText "5.00", penetr "+6.50" and
                                                // penetrKa "3.50".
                                                penetr = lopText;
                                                penetrKa = syvText;
                                                double conetmpd = zk - cone;
                                                lopText = conetmpd.ToString("F2") + " Ka";
                                                if (conetmpd > 0)
                                                {
                                                    lopText = "+" + lopText;
                                                }
                                                syvText = cone.ToString("F2");
                                            }
                                        }
                                        break;
                                }
                            }

                            Attributes vAtt = new Attributes();

                            // Resolves the main symbol file from the symbol path, the sym1 code
                            // and the ".vdcl" extension.
                            string src = LocateSymbolFileHelper.LocateSymbolFile(Globals.SymbolPath, tmp, ".vdcl");

                            // The insertion point takes ykoord as X and xkoord as Y. The point
                            // carries a BoreHoleObject holding the project and sounding number,
                            // and the block is scaled by OutputScale on both axes.
                            ObjectId oid = vd.Utility.InsertBlock(new Point3do(yk, xk, zk, (object)new BoreHoleObject(project, snr)), src, OutputScale, OutputScale, 0, layerBeldalio, null);

                            // Only the main symbol is registered with the data handler; the second
                            // symbol and label blocks go only into the two handle maps.
                            if (dbs != null && oid != null)
                            {
                                VDrawObjectId doid = (VDrawObjectId)oid;
                                handleSnrDict[doid.Handle] = snr;
                                insertHandleToHashTable(snr, doid.Handle);
                                dbs.Add(snr, doid);
                            }

                            if (symText != "")
                            {
                                ObjectId oid2 = vd.Utility.InsertBlock(new Point3d(yk, xk, zk), System.IO.Path.Combine(Globals.SymbolPath, symText + ".vdcl"), OutputScale, OutputScale, 0, layerBeldalio, null);

                                if (oid2 != null)
                                {
                                    VDrawObjectId doid2 = (VDrawObjectId)oid2;
                                    handleSnrDict[doid2.Handle] = snr;
                                    insertHandleToHashTable(snr, doid2.Handle);
                                }
                            }

                            if (SoundingsFormatting == PointStyle.Style.All)
                            {
                                vAtt.Add("tun0", project);
                                vAtt.Add("tun1", tunText);
                                vAtt.Add("xk", xText);
                                vAtt.Add("yk", yText);
                                vAtt.Add("mp", zText);
                                vAtt.Add("syv1", syvText);
                                vAtt.Add("syv2", penetrKa);
                                vAtt.Add("lop1", lopText);
                                vAtt.Add("lop2", penetr);

                                // Full label block: the attribute tags receive the project, the
                                // type label, both coordinates, the height, and the two
                                // depth/level pairs.
                                ObjectId oid3 = vd.Utility.InsertBlock(new Point3d(yk, xk, zk), System.IO.Path.Combine(Globals.SymbolPath, "prtun4.vdcl"), OutputScale, OutputScale, 0, layerBeldalio, vAtt);

                                if (oid3 != null)
                                {
                                    VDrawObjectId doid3 = (VDrawObjectId)oid3;
                                    handleSnrDict[doid3.Handle] = snr;
                                    insertHandleToHashTable(snr, doid3.Handle);
                                }

                            }
                            else if (SoundingsFormatting == PointStyle.Style.Limited)
                            {
                                // The limited label puts the type label into the "xk" tag. Its
                                // depth is the one saved before a cone value overwrote syvText,
                                // and syvText is used when no cone value was set.
                                vAtt.Add("xk", tunText);
                                vAtt.Add("mp", zText);
                                if (penetrKa != "")
                                {
                                    vAtt.Add("syv1", penetrKa);
                                }
                                else
                                {
                                    vAtt.Add("syv1", syvText);
                                }

                                ObjectId oid4 = vd.Utility.InsertBlock(new Point3d(yk, xk, zk), System.IO.Path.Combine(Globals.SymbolPath, "prtun4.vdcl"), OutputScale, OutputScale, 0, layerBeldalio, vAtt);

                                if (oid4 != null)
                                {
                                    VDrawObjectId doid4 = (VDrawObjectId)oid4;
                                    handleSnrDict[doid4.Handle] = snr;
                                    insertHandleToHashTable(snr, doid4.Handle);
                                }

                            }
                        }
                    }
                    /*********** WSIJA ADDITION ***********/
                    if (symNotFound)
                    {
                        // Plain-point fallback, taken when no inspection type applied to the row;
                        // it reads the caller-named columns and draws on the caller's layer.
                        DrawPoint3doToVDraw(vd, r, layer, row[x].ToString(), row[y].ToString(), row[z].ToString(), row[projectField].ToString(), row[snrField].ToString(), dbs);
                    }

                    if (callBack != null)
                    {
                        // Called after each row that has a sounding number; a false return ends
                        // drawing without drawing the remaining rows.
                        if (!callBack(ncount, dcount))
                            return;
                    }
                    
                    ncount += 1;
                }
            }
        }
        
        /// <summary>
        /// Adds handle to the list for snr, creating the list the first time the number is seen;
        /// duplicate handles are appended again, not merged.
        /// </summary>
        private static void insertHandleToHashTable(string snr, string handle)
        {
            ArrayList al = hashSnrHandle[snr] as ArrayList;

            if (al == null)
            {
                al = new ArrayList();
                hashSnrHandle[snr] = al;
            }

            al.Add(handle);
        }

        /// <summary>
        /// String overload: parses all three coordinates first, and on any parse failure shows
        /// error "O0000" with the raw texts and draws nothing.
        /// </summary>
        public static void DrawPoint3doToVDraw(DrawingInterface vd, RenderSettings r, string layer, string x, string y, string z, string project, string snr, VDrawDataHandler dbs)
        {
            double xd = 0;
            double yd = 0;
            double zd = 0;
            try
            {
                xd = NpConverter.StringToDouble(x);
                yd = NpConverter.StringToDouble(y);
                zd = NpConverter.StringToDouble(z);
            }
            catch
            {
                ErrorHandler.ShowStatic("O0000", "x: " + x + " ; y: " + y + " ; z: " + z);
                return;
            }

            DrawPoint3doToVDraw(vd, r, layer, xd, yd, zd, project, snr, dbs);
        }

        public static void DrawPoint3doToVDraw(DrawingInterface vd, RenderSettings r, string layer, double x, double y, double z, string project, string snr, VDrawDataHandler dbs)
        {
            // Sets the layer on the caller's RenderSettings object, so the change stays on r after
            // this call returns.
            r.Layer = layer;
            try
            {
                Point3do p = new Point3do(x, y, z, (object)new BoreHoleObject(project, snr));

                ObjectId oid = vd.Renderer.Draw(p, r);

                if (dbs != null && oid != null)
                {
                    // Handles are recorded only for VDraw object ids; any other id type is drawn
                    // but not tracked.
                    if (oid is VDrawObjectId)
                    {
                        VDrawObjectId doid = (VDrawObjectId)oid;
                        dbs.Add(snr, doid);
                        handleSnrDict[doid.Handle] = snr;
                        insertHandleToHashTable(snr, doid.Handle);
                    }
                }
            }
            catch
            {
                // Any failure while drawing is reported as error "G0001" and the point is skipped
                // without rethrowing.
                ErrorHandler.ShowStatic("G0001");
            }
        }

        public static void ClearVDrawLayer(DrawingInterface vd, string layer)
        {
            try
            {
                // Failures while erasing are shown as "G0000" and not rethrown, so callers
                // continue as if the layer were cleared.
                vd.Utility.EraseFromLayer(layer);
            }
            catch
            {
                ErrorHandler.ShowStatic("G0000");
            }
        }

        public static void ClearVDraw(DrawingInterface vd)
        {
            try
            {
                vd.Utility.EraseAllEntities();
            }
            catch
            {
                ErrorHandler.ShowStatic("G0000");
            }
        }

        public static void ZoomVDraw(DrawingInterface vd)
        {
            ZoomVDraw(vd, 0.9);
        }

        /// <summary>
        /// Zooms to the drawing extents and then scales the view by factor; the overloads without a
        /// factor pass 0.9.
        /// </summary>
        public static void ZoomVDraw(DrawingInterface vd, double factor)
        {
            vd.Utility.ZoomExtends();
            vd.Utility.ZoomScaled(factor);
        }

        public static void RefreshVDraw(DrawingInterface vd)
        {
            vd.Utility.Redraw();
        }

        public static void ZoomAndRefreshVDraw(DrawingInterface vd)
        {
            ZoomAndRefreshVDraw(vd, 0.9);
        }

        /// <summary>
        /// Zooms before redrawing, so the redraw shows the new view.
        /// </summary>
        public static void ZoomAndRefreshVDraw(DrawingInterface vd, double factor)
        {
            ZoomVDraw(vd, factor);
            RefreshVDraw(vd);
        }

        public static void ZoomAndRefreshVDraw(DrawingInterface vd, double x1, double y1, double z1, double x2, double y2, double z2, double factor)
        {
            // Zooms to the box given by the two corner points, then scales by factor before
            // redrawing.
            vd.Utility.ZoomWindow(new Point3d(x1, y1, z1), new Point3d(x2, y2, z2));
            vd.Utility.ZoomScaled(factor);

            RefreshVDraw(vd);
        }

        public static void DrawLineToCad(DrawingInterface vd, RenderSettings r, string layer, double x1, double y1, double z1, double x2, double y2, double z2)
        {
            DrawLineToCad(vd, r, layer, x1, y1, z1, x2, y2, z2, null);
        }

        public static void DrawLineToCad(DrawingInterface vd, RenderSettings r, string layer, double x1, double y1, double z1, double x2, double y2, double z2, LineType LineType)
        {
            // Like the point drawing, this sets the layer on the shared RenderSettings and reports
            // failures as "G0001".
            r.Layer = layer;
            try
            {
                Line l = new Line(x1, y1, z1, x2, y2, z2);
                vd.Renderer.Draw(l, r);
            }
            catch
            {
                ErrorHandler.ShowStatic("G0001");
            }
        }

        public static void DrawTextToCad(DrawingInterface vd, RenderSettings r, string text, double size, string layer, double x, double y, double z)
        {
            r.Layer = layer;
            try
            {
                Text t = new Text(text, new Point3d(x, y, z), size);
                vd.Renderer.Draw(t, r);
            }
            catch
            {
                ErrorHandler.ShowStatic("G0001");
            }
        }

        public static void DrawLineToCad(DrawingInterface vd, RenderSettings r, string layer, string x1, string y1, string z1, string x2, string y2, string z2)
        {
            double xd1 = 0;
            double yd1 = 0;
            double zd1 = 0;

            double xd2 = 0;
            double yd2 = 0;
            double zd2 = 0;

            try
            {
                // All six coordinates must parse before anything is drawn; one bad value shows
                // "O0000" with every raw text.
                xd1 = NpConverter.StringToDouble(x1);
                yd1 = NpConverter.StringToDouble(y1);
                zd1 = NpConverter.StringToDouble(z1);

                xd2 = NpConverter.StringToDouble(x2);
                yd2 = NpConverter.StringToDouble(y2);
                zd2 = NpConverter.StringToDouble(z2);

            }
            catch
            {
                ErrorHandler.ShowStatic("O0000", "x1: " + x1 + " ; y1: " + y1 + " ; z1: " + z1 + " ; x2: " + x2 + " ; y2: " + y2 + " ; z2: " + z2);
                return;
            }
             
            DrawLineToCad(vd, r, layer, xd1, yd1, zd1, xd2, yd2, zd2);
        }
        #endregion Output to CAD

        #region Dialogs

        public static void ShowDrawingOptionsDialog(VectorCadCommands vCadCmd, Form f)
        {
            vCadCmd.ShowDrawingOptions(f);
        }

        public static void ShowMapDotTypeDialog(AxVDrawLib5.AxVDraw vdpro, DrawingInterface vDraw, Form f)
        {
            // Shows the point style dialog modally over f and regenerates the drawing once it
            // closes.
            PointStyle ds = new PointStyle(vdpro);
            ds.TopMost = true;
            ds.ShowDialog(f);
            vDraw.Utility.Regen();
        }

        #endregion Dialogs

        public static string GetFromDataset(DataSet ds, string srcTable, string field)
        {
            return GetFromDataset(ds, srcTable, field, 0);
        }

        /// <summary>
        /// Returns "" when the DataSet, table or column is missing or the table has fewer than
        /// index + 1 rows; for example index 0 on an empty table gives "".
        /// </summary>
        public static string GetFromDataset(DataSet ds, string srcTable, string field, int index)
        {
            if (ds == null || srcTable == "" || srcTable == null || field == "" || field == null 
                || !ds.Tables.Contains(srcTable) || !ds.Tables[srcTable].Columns.Contains(field))
            {
                return "";
            }

            DataTable t = ds.Tables[srcTable];
            if (t == null || t.Rows.Count < index + 1)
            {
                return "";
            }

            // Equipment codes in the "KALUSTO" column are looked up in Load.equipments, and the
            // raw code is returned when there is no entry.
            if (field == "KALUSTO")
            {
                string equipmentCode = t.Rows[index][field].ToString();

                if (Load.equipments.ContainsKey(equipmentCode))
                    return Load.equipments[equipmentCode];
                else
                    return equipmentCode;
            }
            else
                return t.Rows[index][field].ToString();
        }

        public static void RemoveFromTree(TreeView treeview, TreeNode n)
        {
            treeview.BeginUpdate();
            // Removes the node between BeginUpdate and EndUpdate so the tree repaints once.
            n.Remove();
            treeview.EndUpdate();
        }

        public static void HilightNode(TreeNode n)
        {
            if (n != null)
            {
                // Uses the system highlight colours; UnHilightNode restores the normal window
                // colours. Both ignore a null node.
                n.BackColor = System.Drawing.SystemColors.Highlight;
                n.ForeColor = System.Drawing.SystemColors.HighlightText;
            }
        }

        public static void UnHilightNode(TreeNode n)
        {
            if (n != null)
            {
                n.BackColor = System.Drawing.SystemColors.Window;
                n.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        public static void ClearTree(TreeView treeview)
        {
            treeview.BeginUpdate();
            treeview.Nodes.Clear();
            treeview.EndUpdate();
        }


    }

    // sorts treeview nodes by their text
    public class TreeNodeComparer : IComparer<TreeNode>
    {
        /// <summary>
        /// Null nodes sort before any node, two nulls are equal, and other nodes compare their Text
        /// with String.Compare, which is culture-sensitive.
        /// </summary>
        public int Compare(TreeNode x, TreeNode y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null && y != null)
                return -1;
            if (x != null && y == null)
                return 1;

            return String.Compare(x.Text, y.Text);
        }
    }


}

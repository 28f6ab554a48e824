/*
 * Connects a main form and a data handler to the CAD view, the project tree, grid row ordering and
 * the sounding diagrams. The form and handler are static fields set by the constructor, so every
 * instance works against the pair given to the most recent construction. No method can run before
 * that. Drawing methods clear their target layer, draw, then redraw or zoom. Tree selection
 * methods resolve a project or location node through dh.getData, set mForm.shouldSelectTree and
 * then call SetSelectedNode. Diagram methods fetch a sounding's data set only when it is not yet
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VDrawI5;
using VidLibNet;
using System.Data;
using Cyvovo.Beldalio.NPSoundings.Common;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.User;
using Microsoft.CSharp.RuntimeBinder;
using GARNOTRO.Base.Drawing.UI;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class GuiOp
    {
        /// <summary>
        /// Static, so each new GuiOp replaces the handler for every existing instance;
        /// MeasureDistance passes it by ref, which lets that form replace it too.
        /// </summary>
        private static DataHandler dh;
        private static MainForm mForm;

        /// <summary>
        /// Must run before any other member, since every method reads the static dh and mForm.
        /// </summary>
        public GuiOp(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        /// <summary>
        /// Collects points from the user until GetPoint returns null or 990 points are taken. The
        /// growing outline is redrawn after each point, then closed. The closed outline is returned
        /// only when its Length exceeds 3, otherwise null. In both cases the drawing stays on the
        /// temporary layer until EraseTemporaryAreaSelectionFromCad runs.
        /// </summary>
        public PolyArc SelectAreaFromMap()
        {
            string cadLayerName = Config.Layers_AreaSelectionTemp;
            // Removes any outline left from an earlier selection, so only the one being picked is
            // shown.
            EraseTemporaryAreaSelectionFromCad();
            // The CAD control gets focus before point picking begins.
            mForm.axVDProProject.Focus();

            PolyArc poly = new PolyArc();
            for (int i = 0; i < 990; i++)
            {
                Point3d p = mForm.vDraw.Utility.GetPoint("Piirrä aluerajaus. Paina ESC lopettaaksesi.");

                // A null point ends the input; points already appended are kept.
                if (p == null)
                {
                    break;
                }

                poly.Append(p);

                // Drawing and redrawing inside the loop shows the outline after every click, not
                // only at the end.
                mForm.vDraw.Renderer.Draw(poly, new RenderSettings(cadLayerName));
                mForm.vDraw.Utility.Redraw();
            }

            // Closing and drawing also run when input stopped early or no point was given.
            poly.MakeClosed();
            mForm.vDraw.Renderer.Draw(poly, new RenderSettings(cadLayerName));
            mForm.vDraw.Utility.Redraw();

            if (poly.Length > 3)
            {
                return poly;
            }
            return null;
        }

        public void EraseTemporaryAreaSelectionFromCad()
        {
            mForm.vDraw.Utility.EraseFromLayer(Config.Layers_AreaSelectionTemp);
            mForm.vDraw.Utility.Redraw();
        }

        /// <summary>
        /// Does nothing in command line mode. Otherwise it clears the point layer, starts a fresh
        /// VDrawDataHandler and empties Output.handleSnrDict, so no old handle maps to an erased
        /// entity. Then it draws the rows of so_wlocation, with columns given in y, x, z order. It
        /// ends by drawing the area frame when a coordinate search is active, or by zooming
        /// otherwise.
        /// </summary>
        public void DrawProjectWindow(ProjectTreeTagObject ptto, Output.ItemDrawnDelegate callBack)
        {
            if (CommandLineOperationHandler.IsCommandLineModeEnabled())
            {
                return;
            }

            DataSet ds = ptto.DataSet;
            string layerName = Config.Layers_Point;
            string tableName = "so_wlocation";
            Output.ClearVDrawLayer(mForm.vDraw, layerName);
            // Replaced even when ds is null, so the point handler is always empty after the layer
            // is cleared.
            dh.vDrawPoints = new VDrawDataHandler();
            Output.handleSnrDict.Clear();

            if (ds != null)
            {
                dh.vDrawPoints.DrawnProject = mForm.lastProject;
                // Output.SoundingsFormatting is static and only ever set here, never reset, so
                // point-only formatting stays for later draws too.
                if (ptto.FetchSelection == GetTooManyPointsForm.FetchSelection.AllPoints)
                {
                    Output.SoundingsFormatting = PointStyle.Style.PointOnly;
                }
                Output.DrawDataSetPoint3doToVDraw(ds, mForm.vDraw, mForm.renderSettings, layerName, tableName, "ykoord", "xkoord", "zkoord", "projekti", "snr", dh.vDrawPoints, callBack);
                // The prompt count is updated only when the data set holds the so_wlocation table.
                if (ds.Tables.Contains(tableName))
                {
                    SetVDPromptCount(ds.Tables[tableName].Rows.Count);
                }
            }

            if (!MainForm.SearchState.CoordinateSearchesClear)
            {
                // Drawing the frame ends in its own zoom, so ZoomVDraw runs only when no
                // coordinate search is active.
                dh.guiOp.DrawAreaSelectPolyArc();
            }
            else
            {
                Output.ZoomVDraw(mForm.vDraw);
            }

        }

        /// <summary>
        /// Builds the CAD prompt from the count, with one suffix for exactly 1 and another for
        /// every other value, including 0. For example 5 with an active search gives "5 pistettä
        /// (aluerajaus aktiivinen)".
        /// </summary>
        public void SetVDPromptCount(int count)
        {
            string prompt = count.ToString();
            if (count == 1)
            {
                prompt += " piste";
            }
            else
            {
                prompt += " pistettä";
            }
            if (!MainForm.SearchState.CoordinateSearchesClear)
            {
                prompt += " (aluerajaus aktiivinen)";
            }
            mForm.axVDProProject.Prompt(prompt);
        }

        /// <summary>
        /// Needs the tree at level 1 (project selected) or level 2 (location selected); tn stays
        /// null at other levels. It adds a location node under the project, loads the row for snr
        /// into its tag, and merges that row into the project's cached DataSet. It then updates
        /// LocationCount and draws the point into dh.vDrawPoints, so SelectSnrInWindow can find it
        /// later.
        /// </summary>
        public void ShowAddedSnr(string snr, string x, string y, string z)
        {
            TreeNode tn = null;

            if (dh.TreeLevelIs(1))
            {
                tn = dh.mainTreeHandler.AddTreeNodeLocation(mForm.mainTree.SelectedNode, snr, null);
            }
            // At level 2 the parent of the selected location is used, so the new node goes under
            // the same project.
            if (dh.TreeLevelIs(2))
            {
                tn = dh.mainTreeHandler.AddTreeNodeLocation(mForm.mainTree.SelectedNode.Parent, snr, null);
            }

           
            LocationTreeTagObject ltto = tn.Tag as LocationTreeTagObject;

            ltto.DataRow = dh.dbAction.GetSnrDataRow(snr);
            ProjectTreeTagObject ptto = tn.Parent.Tag as ProjectTreeTagObject;
           
                // Merging keeps the project's cached DataSet in step with the tree without
                // reloading it.
                ptto.DataSet.Merge(new DataRow[] { ltto.DataRow });
            ptto.LocationCount = tn.Parent.Nodes.Count;
                // Coordinates are passed y, x, z, the same order DrawProjectWindow uses for its
                // columns.
                Output.DrawPoint3doToVDraw(mForm.vDraw, mForm.renderSettings, Config.Layers_Point, y, x, z, mForm.lastProject, snr, dh.vDrawPoints);
                Output.RefreshVDraw(mForm.vDraw);
        }

        /// <summary>
        /// Looks up the entity by handle and returns quietly if it is missing or not of the cast
        /// type. Points are read as vdPoint; every other type is read as vdInsert. In both branches
        /// the view is pointed at the insertion point, then zoomed to a window width wide and zero
        /// high around it. For example, width 100 at (500, 200) gives x 450..550 with y 200..200.
        /// </summary>
        public void CenterImageAt(string handle, double width)
        {
            VDrawI5.vdPrimary entity = mForm.axVDProProject.ActiveDocument.GetFromHandle(handle);
            if (entity == null)
            {
                return;
            }

            double minX;
            double minY;
            double maxX;
            double maxY;

            if (entity.Type == "VDPOINT")
            {
                VDrawI5.vdPoint p = entity as VDrawI5.vdPoint;
                if (p == null)
                {
                    return;
                }
                double[] vdPoints = (double[])p.InsertionPoint;

                mForm.axVDProProject.CommandAction.LookAt(vdPoints, vdPoints);

                // Halved so the window extends width/2 on each side of the point.
                width = width / 2;
                minX = vdPoints[0] - width;
                minY = vdPoints[1];
                maxX = vdPoints[0] + width;
                maxY = vdPoints[1];
            }
            else
            {
                VDrawI5.vdInsert p = entity as VDrawI5.vdInsert;
                if (p == null)
                {
                    return;
                }
                double[]  vdPoints = (double[])p.InsertionPoint;

                width = width / 2;
                minX = vdPoints[0] - width;
                minY = vdPoints[1];
                maxX = vdPoints[0] + width;
                maxY = vdPoints[1];

                mForm.axVDProProject.CommandAction.LookAt(vdPoints, vdPoints);
            }

            Output.ZoomAndRefreshVDraw(mForm.vDraw, minX, minY, 0, maxX, maxY, 0, 1);
        }


        /// <summary>
        /// Zooms to the X/Y bounding box of the polyline's vertices. With no vertices, both corners
        /// stay as newly constructed.
        /// </summary>
        public void CenterImageAt(PolyArc pa)
        {
            Point3d lowerLeft = new Point3d();
            Point3d upperRight = new Point3d();

            GetWorseBoundingBox(pa, ref lowerLeft, ref upperRight);

            mForm.vDraw.Utility.ZoomWindow(lowerLeft, upperRight);
            mForm.vDraw.Utility.Redraw();
        }

        /// <summary>
        /// The first vertex sets both corners; each later vertex can only widen the box. Only X and
        /// Y are written.
        /// </summary>
        private void GetWorseBoundingBox(PolyArc pa, ref Point3d lowerLeft, ref Point3d upperRight)
        {
            bool isChanged = false;
            bool isFirstEdge = true;
            for (int i = 0; i < pa.Count; i++)
            {
                Point3d current = pa.get_VertexAt(i);

                SetBboxPoints(current, ref lowerLeft, ref upperRight, ref isChanged, isFirstEdge);
                isFirstEdge = false;
            }
        }

        /// <summary>
        /// With the init flag set, it copies X and Y into both corners and returns true, leaving
        /// previousChanges unchanged. Otherwise it widens each bound the vertex lies outside of.
        /// previousChanges is latched to true once any vertex widens the box, and the result tells
        /// whether this vertex did. Example: box (0,0)-(10,10) and vertex (12,-3) give upperRight.X
        /// 12, lowerLeft.Y -3, and return true.
        /// </summary>
        private bool SetBboxPoints(Point3d current, ref Point3d lowerLeft, ref Point3d upperRight, ref bool previousChanges, bool initializePointsToCurrent)
        {
            bool isCurrentChanged = false;

            if (initializePointsToCurrent)
            {
                lowerLeft.X = current.X;
                lowerLeft.Y = current.Y;
                upperRight.X = current.X;
                upperRight.Y = current.Y;
                return true;
            }

            if (current.X < lowerLeft.X)
            {
                lowerLeft.X = current.X;
                isCurrentChanged = true;
            }
            if (current.Y < lowerLeft.Y)
            {
                lowerLeft.Y = current.Y;
                isCurrentChanged = true;
            }
            if (current.X > upperRight.X)
            {
                upperRight.X = current.X;
                isCurrentChanged = true;
            }
            if (current.Y > upperRight.Y)
            {
                upperRight.Y = current.Y;
                isCurrentChanged = true;
            }

            if (!previousChanges && isCurrentChanged)
            {
                previousChanges = true;
            }

            return isCurrentChanged;
        }

        /// <summary>
        /// Resolves the project node by name, then falls through the node overloads; each step
        /// stops silently on a missing node.
        /// </summary>
        public void SelectSnrInTree(string project, string snr)
        {
            TreeNode tnProject = dh.getData.GetProjectNodeIfExists(project);
            SelectSnrInTree(tnProject, snr);
        }

        public void SelectSnrInTree(TreeNode tnProject, string snr)
        {
            if (tnProject == null)
            {
                return;
            }
            // The project is expanded before its child is looked up and selected.
            if (!tnProject.IsExpanded)
            {
                tnProject.Expand();
            }

            TreeNode tnSnr = dh.getData.GetSubNodeIfExists(tnProject, snr);
            SelectSnrInTree(tnSnr);
        }

        public void SelectSnrInTree(TreeNode tnSnr)
        {
            if (tnSnr == null)
            {
                return;
            }
            // Each tree selection in this class sets shouldSelectTree to true right before
            // SetSelectedNode.
            mForm.shouldSelectTree = true;
            mForm.SetSelectedNode(tnSnr);
        }

        /// <summary>
        /// Relies on dh.vDrawPoints holding an entry for snr, as registered by DrawProjectWindow or
        /// ShowAddedSnr. It takes the first drawn entity for that snr and grips it when the handle
        /// resolves.
        /// </summary>
        public void SelectSnrInWindow(string snr)
        {
            vdFigure vdFig = (vdFigure)mForm.axVDProProject.ActiveDocument.GetFromHandle(dh.vDrawPoints.GetFirst(snr).Handle);
            
            if (vdFig != null)
            {
                mForm.AddGripPoint(vdFig);
            }
        }

        /// <summary>
        /// At level 2 it first moves the selection up to the project, so the last-child step always
        /// works on a project node.
        /// </summary>
        public void SelectAddedSnrFromTree()
        {
            if (dh.TreeLevelIs(2))
            {
                mForm.shouldSelectTree = true;
                mForm.SetSelectedNode(mForm.mainTree.SelectedNode.Parent);
            }
            mForm.shouldSelectTree = true;
            mForm.SetSelectedNode(mForm.mainTree.SelectedNode.LastNode);
        }

        /// <summary>
        /// Selects, expands and highlights the node of mForm.lastProject and returns it, or returns
        /// null when that project has no node.
        /// </summary>
        public TreeNode SelectLastProjectNodeIfExists()
        {
            TreeNode tn = null;

            if (tn == null)
            {
                tn = dh.getData.GetProjectNodeIfExists(mForm.lastProject);
            }

            if (tn != null)
            {
                mForm.shouldSelectTree = true;
                // Only the two project selection methods set userTreeSelectEvent together with
                // shouldSelectTree.
                mForm.userTreeSelectEvent = true;
                mForm.SetSelectedNode(tn);
                tn.Expand();
                Output.HilightNode(tn);
                return tn;
            }
            return null;
        }

        /// <summary>
        /// Same steps as SelectLastProjectNodeIfExists for a named project, reporting success as a
        /// bool.
        /// </summary>
        public bool SelectProject(string projectName)
        {
            TreeNode tn = null;

            tn = dh.getData.GetProjectNodeIfExists(projectName);

            if (tn == null)
            {
               return false;
            }
            mForm.shouldSelectTree = true;
            mForm.userTreeSelectEvent = true;
            mForm.SetSelectedNode(tn);
            tn.Expand();
            Output.HilightNode(tn);
            return true;
        }

        /// <summary>
        /// Opens a new database dialog on mForm.ol, prefilled with the last user and database.
        /// Cancel returns without touching the connection state; any other result goes on to
        /// DoAfterConnectDialog.
        /// </summary>
        public void ConnectDialog()
        {
            bool connected = mForm.ol.Connected;

            mForm.selectDataBase = new SelectDataBase(ref mForm.ol, Config.Values_LastUser, Config.Values_LastDataBase);
            mForm.selectDataBase.FormLoadEvent += new SelectDataBase.FormLoadEventHandler(WindowXPThemeHelper.FormLoad);
            if (dh.topMostDisabler.ShowDialog(mForm.selectDataBase) == DialogResult.Cancel)
            {
                return;
            }
            DoAfterConnectDialog();
        }

        /// <summary>
        /// Reads mForm.selectDataBase, so ConnectDialog must have created it. The user and database
        /// are saved to Config only when the connection is up, and the UI is enabled or disabled to
        /// match.
        /// </summary>
        public void DoAfterConnectDialog()
        {
            if (mForm.ol.Connected)
            {
                Config.Values_LastUser = mForm.selectDataBase.textBoxSelectDataBaseUser.Text;
                Config.Values_LastDataBase = mForm.selectDataBase.textBoxSelectDataBaseDb.Text;
                dh.enable.ConnectionOnline(true);
            }
            else
            {
                dh.enable.ConnectionOnline(false);
            }

        }

        public void ShowDrawingOptionsDialog()
        {
            Output.ShowDrawingOptionsDialog(mForm.vCadCmd, mForm);
        }

        public void ShowDotTypeDialog()
        {
            Output.ShowMapDotTypeDialog(mForm.axVDProProject, mForm.vDraw, mForm);
        }

        /// <summary>
        /// Does nothing without an area polygon. Otherwise it clears the frame layer so only one
        /// frame exists, then draws the polygon in a fixed color. The previous color is restored
        /// afterwards, and the view is zoomed.
        /// </summary>
        public void DrawAreaSelectPolyArc()
        {
            if (MainForm.SearchState.AreaSelection.Area != null)
            {
                RenderSettings rs = mForm.renderSettings;
                string layer = Config.Layers_AreaSelectionFrame;
                // mForm.renderSettings.Layer is left on the frame layer after this method returns.
                mForm.renderSettings.Layer = layer;

                Output.ClearVDrawLayer(mForm.vDraw, layer);

                RenderColor backupRgb = rs.ColorRgb;
                rs.ColorRgb = new RenderColor(4095, 0, 0);
                mForm.vDraw.Renderer.Draw(MainForm.SearchState.AreaSelection.Area, rs);
                mForm.vDraw.Utility.Redraw();
                rs.ColorRgb = backupRgb;
                Output.ZoomAndRefreshVDraw(mForm.vDraw);
            }
        }

        /// <summary>
        /// Forwards with white false; rs is never reassigned, so the ref has no effect on the
        /// caller.
        /// </summary>
        public void DrawAreaSelectRectangle(double x1, double y1, double x2, double y2, ref RenderSettings rs)
        {
            DrawAreaSelectRectangle(x1, y1, x2, y2, rs, false);
        }

        /// <summary>
        /// The frame layer is cleared first, so a call with no active coordinate search or a null
        /// rs only erases the old frame. Otherwise four lines close a rectangle, with each
        /// coordinate pair passed y first. For example x1=0, y1=0, x2=10, y2=20 gives points (0,0),
        /// (0,10), (20,10), (20,0) in argument order.
        /// </summary>
        public void DrawAreaSelectRectangle(double x1, double y1, double x2, double y2, RenderSettings rs, bool white)
        {
            string layer = Config.Layers_AreaSelectionFrame;
            mForm.renderSettings.Layer = layer;

            Output.ClearVDrawLayer(mForm.vDraw, layer);

            if (MainForm.SearchState.CoordinateSearchesClear || rs == null)
            {
                return;
            }

            PolyLine roird = new PolyLine();
            roird.AddLine(new Line(y1, x1, 0, y1, x2, 0));
            roird.AddLine(new Line(y1, x2, 0, y2, x2, 0));
            roird.AddLine(new Line(y2, x2, 0, y2, x1, 0));
            roird.AddLine(new Line(y2, x1, 0, y1, x1, 0));
            RenderColor rgb1 = rs.ColorRgb;
            // With white false the fixed color is used and the previous one restored after
            // drawing; with true, rs's own color is used unchanged.
            if (!white)
            {
                rs.ColorRgb = new RenderColor(4095, 0, 0);
            }
            mForm.vDraw.Renderer.Draw(roird, rs);
            mForm.vDraw.Utility.Redraw();
            if (!white)
            {
                rs.ColorRgb = rgb1;
            }
        }

        /// <summary>
        /// Maps "up" to -1 and "down" to +1, ignoring case; null or any other text does nothing.
        /// </summary>
        public void MoveSelectedRowBy(GridView gv, GridColumn col, string direction)
        {
            if (direction == null)
            {
                return;
            }
            if (direction.ToLower() == "up".ToLower())
            {
                MoveSelectedRowBy(gv, col, -1);
            }
            else if (direction.ToLower() == "down".ToLower())
            {
                MoveSelectedRowBy(gv, col, 1);
            }
        }

        /// <summary>
        /// Moves the selection one row by renumbering col for every row to its index, except the
        /// selected row and its neighbor, which swap values. It returns early when the step is 0,
        /// the first row is selected for an up move, or the last or second-to-last row is selected
        /// for a down move. It also returns when the first selected row is the new-item row.
        /// </summary>
        public void MoveSelectedRowBy(GridView gv, GridColumn col, int by)
        {
            // Any positive step becomes 1 and any negative step -1, so a row never moves more than
            // one place.
            if (by > 0)
            {
                by = 1;
            }
            if (by < 0)
            {
                by = -1;
            }

            if (by == 0)
            {
                return;
            }
            
            if (by < 0 && gv.IsRowSelected(0))
            {
                return;
            }

            if (by > 0 && (gv.IsRowSelected(gv.RowCount - 1) || gv.IsRowSelected(gv.RowCount - 2)))
            {
                return;
            }
            
            if (gv.IsRowSelected(gv.RowCount))
            {
                return;
            }
            
            if (gv.GetSelectedRows() == null || gv.IsNewItemRow(gv.GetSelectedRows()[0]))
            {
                return;
            }

            // Sorting and repainting are held until all values are written, so the grid re-sorts
            // once on the final numbers.
            gv.BeginSort();
            gv.BeginUpdate();
            
            if (by < 0)
            {
                for (int i = 0; i < gv.RowCount; i++)
                {
                    // The neighbor test runs before the selected test. Example with rows 0..3 and
                    // row 2 selected: row 1 gets 2, row 2 gets 1, and rows 0 and 3 keep their
                    // indices.
                    if (gv.IsRowSelected(i + 1))
                    {
                        gv.SetRowCellValue(i, col, i - by);
                    }
                    else if (gv.IsRowSelected(i))
                    {
                        gv.SetRowCellValue(i, col, i + by);
                    }
                    else
                    {
                        gv.SetRowCellValue(i, col, i);
                    }
                }
            }
            else
            {
                // Runs from the bottom up, mirroring the up case. Example with row 1 selected: row
                // 2 gets 1, row 1 gets 2.
                for (int i = (gv.RowCount - 1); i >= 0; i--)
                {
                    if (gv.IsRowSelected(i - 1))
                    {
                        gv.SetRowCellValue(i, col, i - by);
                    }
                    else if (gv.IsRowSelected(i))
                    {
                        gv.SetRowCellValue(i, col, i + by);
                    }
                    else
                    {
                        gv.SetRowCellValue(i, col, i);
                    }
                }
            }
            gv.EndUpdate();
            gv.EndSort();

            if (gv.SelectedRowsCount == 0)
            {
                return;
            }
            // Scrolls only when the visibility value's text is not "Visible".
            if (gv.IsRowVisible(gv.GetSelectedRows()[0]).ToString() != "Visible")
            {
                gv.MakeRowVisible(gv.GetSelectedRows()[0], true);
            }
        }

        /// <summary>
        /// Fills the geo image diagram: all children of the location at level 2, or only the
        /// selected sounding at level 3. Levels 0 and 1 return at once. Each sounding's data set is
        /// fetched only when missing. The finally block resets the cursor and progress bar on every
        /// exit, including the early returns.
        /// </summary>
        public void DrawGeoImages()
        {
            try
            {
                TreeNode tn = null;

                if (dh.TreeLevelIs(1) || dh.TreeLevelIs(0))
                {
                    return;
                }

                if (dh.TreeLevelIs(2))
                {
                    tn = dh.getData.GetSnrNode(mForm.lastProject, mForm.lastSnr);
                }
                else if (dh.TreeLevelIs(3))
                {
                    tn = mForm.mainTree.SelectedNode;
                }

                if (tn == null)
                {
                    return;
                }

                mForm.geoImageForm.Diagram.Clear();

                List<TreeNode> lst = new List<TreeNode>();

                if (dh.TreeLevelIs(2))
                {
                    foreach (TreeNode childNode in tn.Nodes)
                    {
                        lst.Add(childNode);
                    }
                    // Loads the "TU" child's data before the loop, so it is present before any
                    // node is added to the diagram.
                    if (tn.Nodes.ContainsKey("TU"))
                    {
                        SoundingTreeTagObject stto = tn.Nodes[tn.Nodes.IndexOfKey("TU")].Tag as SoundingTreeTagObject;
                        if (!stto.HasSoundingDataSet)
                        {
                            stto.SoundingDataSet = dh.dbAction.GetSoundingDataSet(stto, stto.Parent.Parent.ProjectName, stto.Parent.LocationName, stto.SoundingType);
                        }
                    }
                }
                else if (dh.TreeLevelIs(3))
                {
                    lst.Add(tn);
                }

                int ind = 0;
                int count = lst.Count;

                Cursor.Current = Cursors.WaitCursor;

                foreach (TreeNode node in lst)
                {
                    // Progress is the fraction done; with 3 nodes it goes 1/3, 2/3, then 1.
                    if (count > 0)
                        mForm.geoImageForm.Diagram.SetProgressBarPercent((double)++ind / count);
                    // Each child's Tag is used as a SoundingTreeTagObject.
                    SoundingTreeTagObject stto = node.Tag as SoundingTreeTagObject;
                    if (!stto.HasSoundingDataSet)
                    {
                        stto.SoundingDataSet = dh.dbAction.GetSoundingDataSet(stto, stto.Parent.Parent.ProjectName, stto.Parent.LocationName, stto.SoundingType);
                    }
                    mForm.geoImageForm.Diagram.AddThirdLevelNodeAsGeoImage(node);
                }
                mForm.geoImageForm.Diagram.Draw();
                mForm.geoImageForm.Diagram.RefreshCad();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                mForm.geoImageForm.Diagram.SetProgressBarPercent(0);
            }

        }

        /// <summary>
        /// Runs only when the selected node is a sounding. For type "pm" the location's ZKOORD is
        /// parsed into temp; for other types 0.0 is passed. diagramName is handed on by ref to
        /// UpdateGraph.
        /// </summary>
        public void ShowWaterGraph(ref string diagramName)
        {
            if (mForm.mainTree.SelectedNode.Tag is SoundingTreeTagObject)
            {
                SoundingTreeTagObject stto = (SoundingTreeTagObject)mForm.mainTree.SelectedNode.Tag;
                double temp = 0.0;
                if (stto == null)
                {
                    return;
                }
                
                DataSet waterGraphDs = stto.SoundingDataSet;
                if (stto.SoundingType == "pm")
                {
                    NpConverter.StringToDouble2(stto.Parent.DataRow["ZKOORD"].ToString(), ref temp);
                }
                mForm.waterGraphControl1.UpdateGraph(waterGraphDs, mForm.lastProject, mForm.lastSnr, ref diagramName, temp);
            }
        }

        /// <summary>
        /// Always works on the main viewer, even when it is hidden, unlike RefreshDiagram.
        /// </summary>
        public void ShowDiagram()
        {
            SoundingDiagramViewer d = mForm.soundingDiagramViewer1;
            d.Clear();

            if (dh.TreeLevelIs(3))
            {
                TreeNode tn = mForm.mainTree.SelectedNode;
                if (d.AddThirdLevelNodeAsGeoImage(tn))
                {
                    d.Draw();
                }
            }

            // Called even when nothing was drawn, so a cleared viewer shows empty.
            d.RefreshCad();
        }

        /// <summary>
        /// The geo image form is rebuilt only while its diagram is visible.
        /// </summary>
        public void RefreshDiagrams()
        {
            RefreshDiagram(mForm.soundingDiagramViewer1);

            if (mForm.geoImageForm.Diagram.Visible)
            {
                DrawGeoImages();
            }
        }

        /// <summary>
        /// Skips hidden viewers. Otherwise it clears and redraws from the selected node at level 3
        /// only.
        /// </summary>
        public void RefreshDiagram(SoundingDiagramViewer d)
        {
            if (!d.Visible)
            {
                return;
            }
            d.Clear();
            if (dh.TreeLevelIs(3))
            {
                TreeNode tn = mForm.mainTree.SelectedNode;
                if (d.AddThirdLevelNodeAsGeoImage(tn))
                {
                    d.Draw();
                }
            }
            d.RefreshCad();
        }

        /// <summary>
        /// Enabling builds a new measuring form, embeds it as a non-top-level child docked right in
        /// the project panel, and checks the toolbar button. Disabling unchecks the button, then
        /// removes, closes, disposes and clears the form when one exists.
        /// </summary>
        public void MeasureDistance(bool enable)
        {
            MainForm mainForm = dh.GetMainForm();
            if (enable)
            {
                mainForm.measureDistanceForm = new MeasureDistanceForm(mainForm.vDraw, mainForm.axVDProProject, ref dh);
                mainForm.measureDistanceForm.TopLevel = false;
                mainForm.panelProjectVDHolder.Controls.Add(mainForm.measureDistanceForm);
                mainForm.measureDistanceForm.Show();
                mainForm.measureDistanceForm.Dock = DockStyle.Right;
                mainForm.measureDistanceForm.BringToFront();
                // Checked is set only when it differs from the wanted state.
                if (!mainForm.toolStripButtonMeasureDistance.Checked)
                {
                    mainForm.toolStripButtonMeasureDistance.Checked = true;
                }
            }
            else 
            {
                if (mainForm.toolStripButtonMeasureDistance.Checked)
                {
                    mainForm.toolStripButtonMeasureDistance.Checked = false;
                }

                if (mainForm.measureDistanceForm != null)
                {
                    mainForm.panelProjectVDHolder.Controls.Remove(mainForm.measureDistanceForm);

                    mainForm.measureDistanceForm.Close();
                    mainForm.measureDistanceForm.Dispose();
                    mainForm.measureDistanceForm = null;
                }
            }
        }
    }
}

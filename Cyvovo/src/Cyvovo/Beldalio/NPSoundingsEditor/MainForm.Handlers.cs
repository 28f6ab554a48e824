/*
 * Handles the main window's events: opening and clicking menus, the project tree's and grids'
 * context menus, tab changes, picking points on the map, the search controls, the prompt to save
 * when closing, and a replacement for Validate. Most handlers only forward to a part of the shared
 * data handler dh, such as enable, add, delete, dbAction, load, backImage, search or guiOp. Shared
 * state decides what is allowed: editingActive turns off the tree's right-click menu and turns on
 * the grid row menu and coordinate picking, while ol.Connected guards the database and area-search
 * actions. contextMenuGridControl carries the grid from the opening of the row menu to the Delete
 * row click. Each map pick sets dh.search.SelectingPointsFromMap and resets it in a finally block.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Cyvovo.Beldalio.NPSoundings.Common;
using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// The main window's menu, tree, tab and search handlers: each hands its work to the data handler's parts.
    /// </summary>
    public partial class MainForm
    {
        // Back colour of a field that the user has changed while editing (Check.BoxHasChanges reads it).
        private static readonly Color changedFieldColor = Color.LightYellow;

        // The grid whose row context menu is open.
        private GridControl contextMenuGridControl;

        /// <summary>
        /// Validates the focused control and the controls that hold it, as ContainerControl.Validate does on
        /// Windows (Mono's does nothing): a Validating handler that refuses makes it false; otherwise their
        /// pending edits (bound text boxes, grid rows) are committed.
        /// </summary>
        public new bool Validate()
        {
            // Walks down the ActiveControl chain to the innermost focused control, for example
            // form → user control → text box.
            Control focused = this;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
            {
                focused = ((ContainerControl)focused).ActiveControl;
            }
            // Then walks back up through the parents, stopping before the form, so the form's own
            // Validating is never raised here.
            for (Control c = focused; c != null && c != this; c = c.Parent)
            {
                // A control with CausesValidation off is skipped, but its parents are still
                // validated.
                if (!c.CausesValidation)
                {
                    continue;
                }
                CancelEventArgs e = new CancelEventArgs();
                // OnValidating and OnValidated are protected, so they are called by reflection.
                // Invoke calls the control's override, and that raises its Validating handlers.
                typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
                if (e.Cancel)
                {
                    // Stops at the first refusal: that control gets no Validated, and its parents
                    // are not checked.
                    return false;
                }
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            }
            // Also true when nothing is focused, because the loop then starts at the form and ends
            // at once.
            return true;
        }

        #region Closing

        /// <summary>
        /// Asks what to do with unsaved edits before the window closes; Cancel keeps it open.
        /// </summary>
        private void mainFormClosing(CancelEventArgs e)
        {
            // Outside editing there is no prompt; only the connection is closed.
            if (editingActive)
            {
                // Yes commits, No discards and Cancel keeps the window open.
                DialogResult answer = dh.topMostDisabler.Show("Tallennetaanko muutokset tietokantaan?", "", MessageBoxButtons.YesNoCancel);
                if (answer == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                // A failed commit also keeps the window open, so the unsaved edits are not lost.
                if (answer == DialogResult.Yes && !dh.dbAction.CommitChangesAction())
                {
                    e.Cancel = true;
                    return;
                }
                if (answer == DialogResult.No)
                {
                    dh.dbAction.DiscardChangesAction();
                }
            }
            // Runs on every close that is not cancelled, including after Yes or No.
            if (ol != null && ol.Connected)
            {
                ol.Disconnect();
            }
        }

        #endregion

        #region Field colours

        /// <summary>
        /// A shared change handler. It colours only enabled controls, and only while editing, so
        /// values that code fills in outside editing are not marked.
        /// </summary>
        private void ChangeControlBackColor(object sender, EventArgs e)
        {
            Control c = sender as Control;
            if (c != null && editingActive && c.Enabled)
            {
                c.BackColor = changedFieldColor;
            }
        }

        /// <summary>
        /// Shows the chosen metadata's supplier and responsible person as the box's hover hint.
        /// </summary>
        private void ChangeMetaDataToolTipAndColor(object sender, EventArgs e)
        {
            ChangeControlBackColor(sender, e);
            string tip = null;
            // Matching compares ToString values, so an edit value of 5 matches a cell holding "5".
            object id = comboBoxSnrMetaData.EditValue;
            // If dh, the selector or its data set is null, there is no table and the hint is
            // cleared.
            DataTable dt = dh == null || dh.soundingTypeSelector == null || dh.soundingTypeSelector.DataSet == null
                ? null : dh.soundingTypeSelector.DataSet.Tables[Config.Tables_MetaDataTypesTable];
            if (id != null && dt != null && dt.Columns.Contains(Config.Tables_MetaDataTypesColumn))
            {
                foreach (DataRow row in dt.Rows)
                {
                    if (row[Config.Tables_MetaDataTypesColumn].ToString() == id.ToString())
                    {
                        // Once a row matches, tip becomes "" even if neither column exists; with
                        // no match it stays null.
                        tip = "";
                        if (dt.Columns.Contains("TOIMITTAJA"))
                        {
                            tip += "Toimittaja: " + row["TOIMITTAJA"];
                        }
                        if (dt.Columns.Contains("VASTUUHENKILO"))
                        {
                            // The line break is added only after a supplier line.
                            tip += (tip.Length > 0 ? "\n" : "") + "Vastuuhenkilö: " + row["VASTUUHENKILO"];
                        }
                        // The first matching row wins.
                        break;
                    }
                }
            }
            comboBoxSnrMetaData.ToolTip = tip;
        }

        #endregion

        #region Menus

        /// <summary>
        /// The Select handlers run each time a menu opens, so the items' enabled state is worked
        /// out again at that moment.
        /// </summary>
        private void menuItemFile_Select(object sender, EventArgs e)
        {
            dh.enable.EnableProperMenuFile();
        }

        private void menuItemEdit_Select(object sender, EventArgs e)
        {
            dh.enable.EnableProperMenuEdit();
        }

        private void menuItemView_Select(object sender, EventArgs e)
        {
            dh.enable.EnableProperMenuView();
        }

        private void menuItemAdd_Select(object sender, EventArgs e)
        {
            // A ToolStripItem has one owner, and ShowContextMenuStripProjectTree moves these items
            // into the tree's menu. They are put back before the menu is enabled and shown.
            addMenuPersistenceObject.CheckAndRestore();
            dh.enable.EnableProperMenuAdd();
        }

        private void menuItemDelete_Select(object sender, EventArgs e)
        {
            deleteMenuPersistenceObject.CheckAndRestore();
            dh.enable.EnableProperMenuDelete();
        }

        private void menuItemTools_Select(object sender, EventArgs e)
        {
            // The project-image items need a connection, no editing, and tree level 1. The
            // default-image items need only a shown file.
            bool project = ol.Connected && !editingActive && dh.TreeLevelIs(1);
            menuItemBackImageSaveAsProject.Enabled = project && Config.Cad_AllowChangesToProjectImages && dh.backImage.CurrentFile != "";
            menuItemBackImageDeleteProject.Enabled = project && Config.Cad_AllowChangesToProjectImages;
            menuItemBackImageSaveAsDefault.Enabled = dh.backImage.CurrentFile != "";
            menuItemBackImageClear.Enabled = dh.backImage.CurrentFile != "";
        }

        private void menuItemConnectionClose_Click(object sender, EventArgs e)
        {
            // Disconnects first, then switches the controls to their offline state.
            ol.Disconnect();
            dh.enable.ConnectionOnline(false);
        }

        private void menuItemDataBaseRefresh_Click(object sender, EventArgs e)
        {
            if (!ol.Connected)
            {
                return;
            }
            // The finally block restores the cursor even if a load throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Order matters: the main data set is loaded first, the tree is rebuilt from it,
                // and only then is the last project node selected again.
                dh.load.LoadMainDs();
                dh.load.LoadDataBaseStatistics();
                dh.mainTreeHandler.InitTree();
                dh.guiOp.SelectLastProjectNodeIfExists();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void menuItemRefreshTree_Click(object sender, EventArgs e)
        {
            dh.load.RefreshTree();
        }

        private void menuItemAddProject_Click(object sender, EventArgs e)
        {
            dh.add.AddProject();
        }

        private void menuItemAddSnr_Click(object sender, EventArgs e)
        {
            dh.add.AddSnr();
        }

        /// <summary>
        /// The menu item's name is the sounding type to add.
        /// </summary>
        private void menuItemAddSounding_Click(object sender, EventArgs e)
        {
            // Senders that are not ToolStripItems are ignored.
            ToolStripItem item = sender as ToolStripItem;
            if (item != null)
            {
                dh.add.AddSounding(item.Name);
            }
        }

        private void menuItemDeleteProject_Click(object sender, EventArgs e)
        {
            dh.delete.DeleteSelectedProject();
        }

        private void menuItemDeleteSnr_Click(object sender, EventArgs e)
        {
            dh.delete.DeleteSnr();
        }

        private void menuItemDeleteDrilling_Click(object sender, EventArgs e)
        {
            dh.delete.DeleteSelectedDrilling();
        }

        private void menuItemDeleteRow_Click(object sender, EventArgs e)
        {
            // Null until some grid's row menu has been opened.
            if (contextMenuGridControl != null)
            {
                dh.dbAction.DeleteRow(contextMenuGridControl);
            }
        }

        private void menuItemCommitChanges_Click(object sender, EventArgs e)
        {
            // Unlike closing, this ignores whether the commit succeeded.
            dh.dbAction.CommitChangesAction();
        }

        private void menuItemDiscardChanges_Click(object sender, EventArgs e)
        {
            dh.dbAction.DiscardChangesAction();
        }

        private void menuItemEditMode_Click(object sender, EventArgs e)
        {
            dh.enable.EditingActive(true);
        }

        private void menuItemEditProject_Click(object sender, EventArgs e)
        {
            mainTabControl.SelectedTabPage = tabProject;
            dh.enable.EditingActive(true);
        }

        private void menuItemEditSnr_Click(object sender, EventArgs e)
        {
            // A location is edited on the project tab as well.
            mainTabControl.SelectedTabPage = tabProject;
            dh.enable.EditingActive(true);
        }

        private void menuItemEditSelectedDrilling_Click(object sender, EventArgs e)
        {
            mainTabControl.SelectedTabPage = tabDrillings;
            dh.enable.EditingActive(true);
        }

        /// <summary>
        /// The menu item's tag is the base information page to edit.
        /// </summary>
        private void menuItemEditBaseInfo_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item != null)
            {
                // A Tag that is not an XtraTabPage passes null.
                dh.select.ActivateEditModeOnBaseInfoTabPage(item.Tag as XtraTabPage);
            }
        }

        private void menuItemDataTransferRead2_Click(object sender, EventArgs e)
        {
            // The wizard gets lastProject unless the tree is at level 0 or there is no last
            // project.
            TransferFileReaderWizard wizard = dh.TreeLevelIs(0) || lastProject == null
                ? new TransferFileReaderWizard(ol, dh)
                : new TransferFileReaderWizard(ol, dh, lastProject);
            dh.topMostDisabler.ShowDialog(wizard);
            // The tree is refreshed after the wizard closes, whatever its result.
            dh.load.RefreshTree();
        }

        private void menuItemDataTransferExport_Click(object sender, EventArgs e)
        {
            TranferFileWriterWizard wizard = new TranferFileWriterWizard(ol, dh, labelEditableDataBaseVersion.Text);
            dh.topMostDisabler.ShowDialog(wizard);
        }

        private void menuItemViewClearSearches_Click(object sender, EventArgs e)
        {
            ClearAllSearches();
        }

        private void menuItemViewClearAreaSearch_Click(object sender, EventArgs e)
        {
            SearchState.ClearCoordinateSearch();
        }

        private void menuItemViewProjectStatistics_Click(object sender, EventArgs e)
        {
            ProjectTreeTagObject project = dh.mainTreeHandler.CurrentProject;
            // Statistics need a loaded data set that has the so_wlocation table; otherwise nothing
            // happens.
            if (project == null || !project.HasDataSet || !project.DataSet.Tables.Contains("so_wlocation"))
            {
                return;
            }
            ProjectStatisticsForm form = new ProjectStatisticsForm(project.ProjectName, project.DataSet.Tables["so_wlocation"], dh.soundingTypeSelector, dh);
            form.Owner = this;
            // Shown modeless; as an owned form it stays above the main window and closes with it.
            form.Show();
        }

        private void menuItemToolsOptions_Click(object sender, EventArgs e)
        {
            OptionsForm form = new OptionsForm(ref dh);
            dh.topMostDisabler.ShowDialog(form);
        }

        /// <summary>
        /// Adds to the project table the projects that locations name but the table lacks.
        /// </summary>
        private void menuItemToolsCheckProjectTable_Click(object sender, EventArgs e)
        {
            // The data set is reloaded and the tree rebuilt only when the call returns true.
            if (dh.add.AddAllProjectsToProjectTable())
            {
                dh.load.LoadMainDs();
                dh.mainTreeHandler.InitTree();
            }
        }

        private void menuItemBackImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Piirustukset (*.vdf;*.vdml;*.dxf;*.dwg)|*.vdf;*.vdml;*.dxf;*.dwg|Kaikki tiedostot (*.*)|*.*";
            // Because of &&, Show is tried only after the dialog returns OK, and the message
            // appears only when it fails.
            if (dh.topMostDisabler.ShowDialog(dialog) == DialogResult.OK && !dh.backImage.Show(dialog.FileName))
            {
                eh.ShowMessage("Pohjakarttaa ei voitu avata: " + dialog.FileName);
            }
        }

        private void menuItemBackImageClear_Click(object sender, EventArgs e)
        {
            dh.backImage.Clear();
            // Redraws so that the cleared image disappears from the view.
            vDraw.Utility.Redraw();
        }

        private void menuItemBackImageSaveAsDefault_Click(object sender, EventArgs e)
        {
            dh.backImage.SaveCurrentAsDefault();
        }

        private void menuItemBackImageDeleteDefault_Click(object sender, EventArgs e)
        {
            dh.backImage.DeleteDefault();
        }

        private void menuItemBackImageSaveAsProject_Click(object sender, EventArgs e)
        {
            if (!dh.backImage.SaveCurrentAsProject(lastProject))
            {
                eh.ShowMessage("Projektin pohjakarttaa ei voitu tallentaa.");
            }
        }

        private void menuItemBackImageDeleteProject_Click(object sender, EventArgs e)
        {
            // The default image is shown only after the project image has been deleted.
            if (dh.backImage.DeleteProject(lastProject))
            {
                dh.backImage.ShowDefault();
            }
        }

        private void menuItemHelpHelp_Click(object sender, EventArgs e)
        {
            // The help folder is Docs under the user's NpSoE directory.
            string docs = System.IO.Path.Combine(Config.UserNpSoEdir, "Docs");
            if (System.IO.Directory.Exists(docs))
            {
                try
                {
                    // the platform's opener (Explorer; xdg-open under Mono)
                    System.Diagnostics.Process.Start(docs);
                }
                catch (Exception ex)
                {
                    eh.ShowMessage("Ohjeiden avaus ei onnistunut: " + docs + "\n" + ex.Message);
                }
            }
            else
            {
                eh.ShowMessage("Ohjeita ei ole ladattu: " + docs);
            }
        }

        private void menuItemHelpAbout_Click(object sender, EventArgs e)
        {
            dh.topMostDisabler.ShowDialog(new AboutForm());
        }

        #endregion

        #region Tree, tabs and grids

        /// <summary>
        /// A right click selects the node under the mouse and opens the tree's context menu.
        /// </summary>
        private void mainTree_MouseDown(object sender, MouseEventArgs e)
        {
            // Ignored while threadLocked or editingActive is set. Left clicks keep the tree's
            // normal selection.
            if (e.Button != MouseButtons.Right || threadLocked || editingActive)
            {
                return;
            }
            TreeNode node = mainTree.GetNodeAt(e.X, e.Y);
            // TreeSelectEvent runs before the selection moves to the right-clicked node. A click
            // on empty space keeps the current selection and still opens the menu.
            if (node != null && node != mainTree.SelectedNode)
            {
                TreeSelectEvent();
                mainTree.SelectedNode = node;
            }
            ShowContextMenuStripProjectTree(e);
        }

        /// <summary>
        /// Shows the Add and Delete menus' items in the tree's context menu; they go back to their
        /// menus when it closes.
        /// </summary>
        private void ShowContextMenuStripProjectTree(MouseEventArgs e)
        {
            // The items are restored to their menus first, so enabling and copying see the full
            // lists.
            addMenuPersistenceObject.CheckAndRestore();
            deleteMenuPersistenceObject.CheckAndRestore();
            dh.enable.EnableProperMenuAdd();
            dh.enable.EnableProperMenuDelete();

            contextMenuProjectTree.Items.Clear();
            // The items are copied into arrays because AddRange moves each one out of
            // DropDownItems, which would change the collection while it is being read.
            ToolStripItem[] addItems = new ToolStripItem[menuItemAdd.DropDownItems.Count];
            menuItemAdd.DropDownItems.CopyTo(addItems, 0);
            contextMenuProjectTree.Items.AddRange(addItems);
            contextMenuProjectTree.Items.Add(new ToolStripSeparator());
            ToolStripItem[] deleteItems = new ToolStripItem[menuItemDelete.DropDownItems.Count];
            menuItemDelete.DropDownItems.CopyTo(deleteItems, 0);
            contextMenuProjectTree.Items.AddRange(deleteItems);

            // With no mouse event, the menu opens at the tree's top-left corner.
            Point p = e != null ? e.Location : new Point(0, 0);
            contextMenuProjectTree.Show(mainTree, p);
        }

        private void mainTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // dh is null until initialisation, and page changes can fire before then.
            if (dh == null)
            {
                return;
            }
            // The base information tab gets its own handling. The drillings tab updates its graph
            // only when a sounding is selected.
            if (e.Page == tabBaseInfo)
            {
                dh.handling.HandleBaseInfoTabSelection();
            }
            else if (e.Page == tabDrillings && dh.currentSoundingHandler.SelectedSounding != null)
            {
                dh.currentSoundingHandler.UpdateLaborGraph();
            }
        }

        /// <summary>
        /// A click on the tabs while editing reminds that the other pages are locked.
        /// </summary>
        private void mainTabControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only clicks above DisplayRectangle.Top, on the tab headers, show the reminder. This
            // handler does not block the change itself.
            if (editingActive && e.Button == MouseButtons.Left && e.Y < mainTabControl.DisplayRectangle.Top)
            {
                eh.ShowMessage("Tallenna tai peru muutokset ennen sivun vaihtoa.");
            }
        }

        private void xtraTabControlBaseInfo_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (dh != null)
            {
                dh.handling.HandleBaseInfo();
            }
        }

        private void InitNewRow(object sender, InitNewRowEventArgs e)
        {
            dh.dbAction.InitRow(sender, e);
        }

        /// <summary>
        /// A right click on a grid row while editing opens the row menu (Delete row).
        /// </summary>
        private void ShowRowContextMenuStrip(object sender, MouseEventArgs e)
        {
            GridView gv = sender as GridView;
            if (gv == null || e.Button != MouseButtons.Right || !editingActive)
            {
                return;
            }
            // Remembered for menuItemDeleteRow_Click, which runs after the menu closes.
            contextMenuGridControl = gv.GridControl;
            // Delete row is disabled when no row is selected.
            menuItemDeleteRow.Enabled = gv.SelectedRowsCount > 0;
            contextMenuGridRow.Show(gv.GridControl, e.Location);
        }

        private void buttonDataBaseUpdate_Click(object sender, EventArgs e)
        {
            dh.load.LoadDataBaseStatistics();
        }

        /// <summary>
        /// Picks the location's coordinates from the map into the location fields (map x is the north, y the east coordinate).
        /// </summary>
        private void buttonSnrCoordinatesFromMap_Click(object sender, EventArgs e)
        {
            // Coordinates are picked only while editing, so the fields can take the values.
            if (!editingActive)
            {
                return;
            }
            if (Config.General_TutorSnrCoordinatesFromMap)
            {
                dh.topMostDisabler.Show("Osoita sijainnin uusi paikka kartalta.");
            }
            // The flag is on only while picking; finally resets it even if GetPoint throws.
            dh.search.SelectingPointsFromMap = true;
            try
            {
                Point3d p = vDraw.Utility.GetPoint("Osoita sijainnin paikka");
                if (p != null)
                {
                    // The axes swap: a map point X=100, Y=200 gives the X field 200 and the Y
                    // field 100, each with three decimals.
                    textBoxSnrX.Text = NpConverter.DoubleToUserString(p.Y, 3);
                    textBoxSnrY.Text = NpConverter.DoubleToUserString(p.X, 3);
                    textBoxSnrZ.Text = NpConverter.DoubleToUserString(p.Z, 3);
                }
            }
            finally
            {
                dh.search.SelectingPointsFromMap = false;
            }
        }

        #endregion

        #region Searches

        /// <summary>
        /// Clears every search limit and the area drawn for it; the tree is refreshed once.
        /// </summary>
        private void ClearAllSearches()
        {
            // Turns off the refresh on each search property while Clear resets the limits one by
            // one. finally turns it back on even if Clear throws, and the single RefreshTree below
            // follows.
            updateTreeOnSearchPropertyChanged = false;
            try
            {
                SearchState.Clear();
            }
            finally
            {
                updateTreeOnSearchPropertyChanged = true;
            }
            // Also removes the drawn area frame, so the map no longer shows an old limit.
            Output.ClearVDrawLayer(vDraw, Config.Layers_AreaSelectionFrame);
            // Puts the date button back to a regular font with no hint.
            simpleButtonDate.Font = new Font(simpleButtonDate.Font, FontStyle.Regular);
            simpleButtonDate.ToolTip = null;
            RefreshTree();
        }

        private void buttonClearSearches_Click(object sender, EventArgs e)
        {
            ClearAllSearches();
        }

        /// <summary>
        /// Enter in a search box runs the search.
        /// </summary>
        private void searchTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Handled keeps the Enter key from reaching the text box.
                e.Handled = true;
                // Validate runs first so that the typed text is committed to its search property
                // before the tree refreshes.
                this.Validate();
                RefreshTree();
            }
        }

        /// <summary>
        /// Runs the area search dialog; its pick buttons close it to pick a rectangle or a polygon on
        /// the map, after which it opens again. OK makes the picked area the search limit.
        /// </summary>
        private void buttonMainSearchSelectArea_Click(object sender, EventArgs e)
        {
            if (!ol.Connected)
            {
                return;
            }
            // The dialog opens again after each pick, and only a close without a pick ends the
            // loop.
            while (true)
            {
                // The action is reset on every pass so that an old pick does not repeat.
                areaSearch.action = AreaSearch.Action.None;
                DialogResult result = dh.topMostDisabler.ShowDialog(areaSearch);
                if (areaSearch.action == AreaSearch.Action.SelectCoordinates)
                {
                    Point3d p1, p2;
                    dh.search.SelectingPointsFromMap = true;
                    try
                    {
                        if (vDraw.Utility.GetRectangle(out p1, out p2, "Osoita alueen ensimmäinen kulma", "Osoita alueen toinen kulma"))
                        {
                            // A rectangle from two corners: p1=(0,0) and p2=(10,5) give (0,0),
                            // (10,0), (10,5), (0,5), closed, with Z set to 0.
                            PolyArc rect = new PolyArc();
                            rect.Append(new Point3d(p1.X, p1.Y, 0));
                            rect.Append(new Point3d(p2.X, p1.Y, 0));
                            rect.Append(new Point3d(p2.X, p2.Y, 0));
                            rect.Append(new Point3d(p1.X, p2.Y, 0));
                            rect.MakeClosed();
                            areaSearch.TemporarySelection.Area = rect;
                        }
                    }
                    finally
                    {
                        dh.search.SelectingPointsFromMap = false;
                    }
                    // Loops even when the pick was cancelled; the dialog reopens with the
                    // temporary area it had before.
                    continue;
                }
                if (areaSearch.action == AreaSearch.Action.SelectPolyline)
                {
                    dh.search.SelectingPointsFromMap = true;
                    try
                    {
                        PolyArc area = dh.guiOp.SelectAreaFromMap();
                        if (area != null)
                        {
                            areaSearch.TemporarySelection.Area = area;
                        }
                    }
                    finally
                    {
                        dh.search.SelectingPointsFromMap = false;
                    }
                    continue;
                }
                // Only OK with an area sets the search limit. The temporary area is then cleared
                // so the next dialog starts empty.
                if (result == DialogResult.OK && areaSearch.TemporarySelection.Area != null)
                {
                    SearchState.AreaSelection.Area = areaSearch.TemporarySelection.Area;
                    areaSearch.TemporarySelection.Area = null;
                    dh.guiOp.DrawAreaSelectPolyArc();
                }
                // The temporary drawing is erased after both OK and Cancel.
                dh.guiOp.EraseTemporaryAreaSelectionFromCad();
                break;
            }
        }

        #endregion
    }
}

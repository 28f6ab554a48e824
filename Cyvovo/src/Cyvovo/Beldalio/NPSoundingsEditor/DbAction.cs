/*
 * Writes the main form's edits to the database or throws them away. What it saves depends on the
 * selected tab and on the level of the selected tree node. CommitChangesAction and
 * DiscardChangesAction are the entry points. They call SaveBaseInfo, SaveProjectChanges,
 * SaveSnrChanges or SaveToDataBase, then turn editing off and reselect the tree node so its data
 * is shown again. Every query is a plain SQL string, with values quoted through EscapeSql, and is
 * run through the form's ol object. The grid handlers at the end give newly added rows their keys
 * and default values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using VDrawI5;

using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using Cyvovo.Beldalio.NPSoundings.Common;



namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class DbAction
    {
        /// <summary>
        /// Both fields are static and are set by the constructor. Creating another DbAction
        /// therefore replaces the form and handler that every existing instance uses.
        /// </summary>
        static DataHandler dh;
        static MainForm mForm;


        public DbAction(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;

            mForm = mf;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b. A null stays null, and when it is concatenated into a query it
        /// produces an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Saves only when the drillings tab is selected; on any other tab nothing is written and
        /// the result is true. KARKIVASTUS is multiplied by 1000 before the queries are built. If
        /// the update fails, it is divided back. If the update succeeds, the table keeps the scaled
        /// values, and at tree level 3 the sounding's data set is then reloaded from the database.
        /// </summary>
        public bool SaveToDataBase()
        {
            bool returnValue = true;

            XtraTabPage selectedTabPage = mForm.mainTabControl.SelectedTabPage;
            XtraTabPage secTab = mForm.tabProject;

            if (mForm.mainTabControl.SelectedTabPage == mForm.tabDrillings)
            {
                // Validates the focused control first, so a value still being typed into the grid
                // is part of the table before it is read.
                mForm.Validate();
                DataTable dt = ((DataView)(mForm.gridControlMeasure.DataSource)).Table;
                if (dt.Columns.Contains("KARKIVASTUS"))
                {
                    int i = dt.Columns["KARKIVASTUS"].Ordinal;
                    double knife;
                    foreach (DataRow row in dt.Rows)
                    {
                        // The current values of a deleted DataRow can't be read, so such rows are
                        // skipped here and in the restore loop.
                        if (row.RowState == DataRowState.Deleted) continue;
                        // Reset for each row, so a value left over from the previous row isn't
                        // written again if StringToDouble2 leaves the ref argument untouched.
                        knife = 0;
                        NpConverter.StringToDouble2(row[i].ToString(), ref knife);
                        knife = knife * 1000;
                        // Converted to the column's own type. In an integer column, 1.5 becomes
                        // 1500 exactly, but any fraction smaller than a thousandth is rounded
                        // away.
                        row[i] = Convert.ChangeType(knife, dt.Columns["KARKIVASTUS"].DataType);
                    }
                }

                List<string> queryList = new List<string>();

                // The queries are collected in this order: the sounding table keyed by TTKEYID,
                // then the two common tables, then the grid's measurement rows from dt.
                // UpdateDataSet later receives all of them as one list.
                DataBaseOperations.CheckDataAndAddQueries(dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.lastProject, mForm.lastSnr, dh.currentSoundingHandler.SelectedSoundingTable, "TTKEYID", ref queryList);
                DataBaseOperations.CheckDataAndAddQueries(dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.lastProject, mForm.lastSnr, "SO_ALLCOMMON", "KEYID", ref queryList);
                DataBaseOperations.CheckDataAndAddQueries(dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.lastProject, mForm.lastSnr, "SO_ALLCOMMON2", "ID", ref queryList);
                DataBaseOperations.CheckDataAndAddQueries2(dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.lastProject, mForm.lastSnr, dt, dh.currentSoundingHandler.SelectedMeasurementTable, "KEYID", ref queryList, true);
                if (dh.currentSoundingHandler.SelectedSounding.SoundingDataSet.Tables.Contains("SO_GRANULARITY"))
                {
                    // The granularity editor's changes are copied into the real data set first.
                    // Otherwise the SO_GRANULARITY queries would be built from the old data.
                    mForm.editGrainity1.CopyChangesToRealDs();
                    DataBaseOperations.CheckDataAndAddQueries(dh.currentSoundingHandler.SelectedSounding.SoundingDataSet, mForm.lastProject, mForm.lastSnr, "SO_GRANULARITY", "ID", ref queryList);
                }

                returnValue = mForm.ol.UpdateDataSet(queryList, new List<string>(), new List<string>());

                // Undoes the scaling on failure, so a stored 1500 is shown as 1.5 again while the
                // user keeps editing.
                if (!returnValue && dt.Columns.Contains("KARKIVASTUS"))
                {
                    // restore the values shown in the grid
                    int k = dt.Columns["KARKIVASTUS"].Ordinal;
                    foreach (DataRow row in dt.Rows)
                    {
                        if (row.RowState == DataRowState.Deleted)
                            continue;
                        double knifeBack = 0;
                        NpConverter.StringToDouble2(row[k].ToString(), ref knifeBack);
                        row[k] = Convert.ChangeType(knifeBack / 1000, dt.Columns["KARKIVASTUS"].DataType);
                    }
                }

                TreeNode tempNode = null;
                TreeNode soundingNode = null;

                // At level 3 the selected node is a sounding and its parent is the location. At
                // level 2 the selected node is the location itself.
                if (dh.TreeLevelIs(3))
                {
                    // Select parent location node and the sounding node
                    tempNode = mForm.mainTree.SelectedNode.Parent;
                    soundingNode = mForm.mainTree.SelectedNode;
                }

                if (dh.TreeLevelIs(2))
                {
                    tempNode = mForm.mainTree.SelectedNode;
                }

                if(tempNode != null)
                {
                    LocationTreeTagObject locTto = tempNode.Tag as LocationTreeTagObject;
                    // Replaces the location node's cached row with a fresh read from so_wlocation
                    // through GetSnrDataRow.
                    locTto.DataRow = dh.dbAction.GetSnrDataRow(mForm.lastSnr);
                }

                if (soundingNode != null)
                {
                    // reload the sounding data straight from the database
                    SoundingTreeTagObject sto = soundingNode.Tag as SoundingTreeTagObject;
                    // The reload goes through GetSoundingDataSet, which also resets the tag's
                    // KeyId from the reloaded TTKEYID.
                    sto.SoundingDataSet = dh.dbAction.GetSoundingDataSet(sto, sto.Parent.Parent.ProjectName, sto.Parent.LocationName, sto.SoundingType);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Writes the X, Y and Z text boxes to so_location for lastProject and lastSnr. If a
        /// metadata entry is chosen, it also updates or inserts the link row in
        /// SO_METADATA2LOCATION, and that query is queued before the coordinate update. On success
        /// it moves the drawing entities listed for this location, redraws, and then runs
        /// SO_CHECKDEPTH and reloads each sounding under the selected node.
        /// </summary>
        public bool SaveSnrChanges()
        {
            List<string> querylist = new List<string>();
            bool returnvalue = false;

            String tableToUpdate = "so_location";
            String metaDataTable = "SO_METADATA2LOCATION";

            String tableSnrQueryPt1 = "update " + tableToUpdate + " set ";
            String tableSnrQueryPt2Select = "select count(1) from " + metaDataTable;
            String tableSnrQueryPt2Update = "update " + metaDataTable + " set ";
            String tableSnrQueryPt2Insert = "insert into " + metaDataTable + " (METATUNNUS, PROJTUNNUS, SNR) values (";
            String tableSnrCondition = " where PROJEKTI = '" + EscapeSql(mForm.lastProject) + "' and SNR = '" + EscapeSql(mForm.lastSnr) + "'";
            String tableSnrConditionMetaData = " where PROJTUNNUS = '" + EscapeSql(mForm.lastProject) + "' and SNR = '" + EscapeSql(mForm.lastSnr) + "'";


            try
            {
                // The numbers are parsed inside the try. If a conversion throws, its message is
                // shown, returnvalue stays false and no query runs.
                double coordX = NpConverter.DoubleInStringToDouble(mForm.textBoxSnrX.Text);
                double coordY = NpConverter.DoubleInStringToDouble(mForm.textBoxSnrY.Text);
                double coordZ = NpConverter.DoubleInStringToDouble(mForm.textBoxSnrZ.Text);

                tableSnrQueryPt1 += "XKOORD = " + NpConverter.DoubleToOracleString(coordX) + ", ";
                tableSnrQueryPt1 += "YKOORD = " + NpConverter.DoubleToOracleString(coordY) + ", ";
                tableSnrQueryPt1 += "ZKOORD = " + NpConverter.DoubleToOracleString(coordZ);

                tableSnrQueryPt1 += tableSnrCondition;

                string metaDataValueId = null;

                if (mForm.comboBoxSnrMetaData.EditValue != null)
                {
                    metaDataValueId = mForm.comboBoxSnrMetaData.Text;
                    tableSnrQueryPt2Select += tableSnrConditionMetaData;
                    tableSnrQueryPt2Update += "METATUNNUS = '" + EscapeSql(metaDataValueId) + "' " + tableSnrConditionMetaData;
                    tableSnrQueryPt2Insert += "'" + EscapeSql(metaDataValueId) + "','" + EscapeSql(mForm.lastProject) + "','" + EscapeSql(mForm.lastSnr) + "')";

                    // A count of "0" means no link row exists yet, so an insert is queued. Any
                    // other answer queues the update.
                    if (mForm.ol.SelectSingleValue(tableSnrQueryPt2Select) != "0")
                    {
                        querylist.Add(tableSnrQueryPt2Update);
                    }
                    else
                    {
                        querylist.Add(tableSnrQueryPt2Insert);
                    }
                }

                querylist.Add(tableSnrQueryPt1);

                // If the metadata was set and now should be set to null.
                // NOT ALLOWED!
                if (mForm.lastMetaData != "" && mForm.comboBoxSnrMetaData.EditValue == null)
                {
                    dh.topMostDisabler.Show("Metadatan muuttaminen tyhjäksi ei ole sallittua.");
                    returnvalue = false;
                }
                else
                {
                    returnvalue = mForm.ol.ExecuteUpdateQuery(querylist);
                    if (returnvalue)
                    {
                        ArrayList arrList = Output.hashSnrHandle[mForm.lastSnr] as ArrayList;
                        if (arrList != null)
                        {
                            foreach (string sHandle in arrList)
                            {
                                // The handles stored for this location in Output.hashSnrHandle are
                                // looked up in the active drawing. Only points and block inserts
                                // are moved, and handles that are no longer found are skipped.
                                vdPrimary p = ((vdDocument)mForm.axVDProProject.ActiveDocument).GetFromHandle(sHandle);
                                if (p != null)
                                {
                                    if (p.Type == "VDPOINT")
                                    {
                                        vdPoint pp = p as vdPoint;
                                        if (pp != null)
                                            pp.Move((double[])pp.InsertionPoint, new double[] { coordY, coordX, coordZ });
                                    }
                                    else if (p.Type == "VDINSERT")
                                    {
                                        vdInsert pp = p as vdInsert;
                                        if (pp != null)
                                            pp.Move((double[])pp.InsertionPoint, new double[] { coordY, coordX, coordZ });
                                    }
                                }
                            }
                        }
                    }

                    if (returnvalue)
                    {
                        Output.RefreshVDraw(mForm.vDraw);
                    }
                }
            }
            catch (Exception ex)
            {
                // returnvalue is true only if the update has already been committed
                dh.topMostDisabler.Show(ex.Message);
            }


            // Check the depths and reload the data of the soundings under the location
            if (returnvalue)
            {
                // Runs only after a successful update. For each sounding node under the location,
                // the depth check runs outside a transaction, and then the sounding's data set is
                // replaced with a fresh read.
                foreach (TreeNode tn in mForm.mainTree.SelectedNode.Nodes)
                {
                    if (tn.Tag is SoundingTreeTagObject)
                    {
                        SoundingTreeTagObject stto = tn.Tag as SoundingTreeTagObject;
                        string measurmentType = dh.soundingTypeSelector.Measurements[stto.SoundingType];

                        mForm.ol.ExecuteNonQueryWithoutTransaction("CALL SO_CHECKDEPTH('" + EscapeSql(measurmentType) + "', '" + EscapeSql(mForm.lastProject) + "','" + EscapeSql(mForm.lastSnr) + "')");
                            
                        stto.SoundingDataSet = DataBaseOperations.GetSoundingDataSet(mForm.lastProject, mForm.lastSnr, stto.SoundingType, dh.soundingTypeSelector);
                    }
                }
            }
            // Cleared on every path, including a refused or failed save.
            mForm.lastMetaData = "";

            return returnvalue;
        }
        /// <summary>
        /// Makes sure a SO_PROJECT row exists for lastProject, then updates its name, description,
        /// coordinate system and height system from the form. A row created here gets the project
        /// id as its name until the update overwrites it. Only the result of the update is
        /// returned; the result of the insert is not checked.
        /// </summary>
        public bool SaveProjectChanges()
        {
            string tableToUpdate = "SO_PROJECT";
            string projektinTunnus = "PROJTUNNUS";
            string projNameColumn = "NIMI";

            string selection = " where " + projektinTunnus + " = '" + EscapeSql(mForm.lastProject) + "'";
            string query = "select " + projektinTunnus + " from " + tableToUpdate;
            query += " where " + projektinTunnus + " = '" + EscapeSql(mForm.lastProject) + "'";

            string queryadd = "insert into " + tableToUpdate + " (" + projektinTunnus + "," + projNameColumn + ") values ('";
            queryadd += EscapeSql(mForm.lastProject) + "','" + EscapeSql(mForm.lastProject) + "')";

            string tableProjectQuery = "update " + tableToUpdate + " set ";
            tableProjectQuery += "NIMI = '" + EscapeSql(mForm.textBoxProjectName.Text) + "', ";
            tableProjectQuery += "KUVAUS = '" + EscapeSql(mForm.textBoxProjectDescription.Text) + "', ";
            tableProjectQuery += "KOORDJARJ = '" + EscapeSql(mForm.comboBoxProjectCoordinateSystem.Text) + "', ";
            tableProjectQuery += "KORKEUSJARJ = '" + EscapeSql(mForm.textBoxProjectHeightSystem.Text) + "'";

            tableProjectQuery += selection;

            // Any answer other than the id itself, such as an empty result when the row is
            // missing, makes the insert run first.
            if (mForm.ol.SelectSingleValue(query) != mForm.lastProject)
            {
                mForm.ol.ExecuteUpdateQuery(queryadd);
            }
            return mForm.ol.ExecuteUpdateQuery(tableProjectQuery);
        }
        /// <summary>
        /// Saves the base-info table whose name is stored in the selected tab's Tag. If the main
        /// data set has no changes, it returns true without writing anything. Only the first two
        /// primary-key columns are used; with no key at all, key1 stays "".
        /// </summary>
        public bool SaveBaseInfo()
        {
            if(mForm.mainDs.HasChanges() == false)
                return true;

            mForm.Validate();

            List<string> queryList = new List<string>();        

            string tableToEdit = mForm.tabControlBaseInfo.SelectedTabPage.Tag.ToString();
            DataColumn[] keys = mForm.mainDs.Tables[tableToEdit].PrimaryKey;
            string key1 = "";
            string key2 = "";
            if (keys.Length > 0)
            {
                key1 = keys[0].ColumnName;
            }            
            if (keys.Length > 1)
            {
                key2 = keys[1].ColumnName;
            }
            // An empty key2 means the table has at most one key column, so the whole table is
            // handed over with key1.
            if (String.IsNullOrEmpty(key2))
            {
                DataBaseOperations.CheckDataAndAddQueries(mForm.mainDs, mForm.lastProject, mForm.lastSnr, tableToEdit, key1, ref queryList);
            }
            else
            {
                // Table has a compound primary key.

                // Get ALL lines that may be changed
                DataRow[] rows = mForm.mainDs.Tables[tableToEdit].Select("", "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);

                // For a compound key, only the rows that are added, deleted or modified are passed
                // on, together with both key names.
                DataBaseOperations.CheckDataAndAddQueries(rows, mForm.lastProject, mForm.lastSnr, key1, key2, ref queryList);
            }

            bool returnValue = mForm.ol.UpdateDataSet(queryList, new List<string>(), new List<string>());

            return returnValue;
        }
        /// <summary>
        /// Returns false only before any save is tried: when editing is off, when points are being
        /// picked from the map, when validation fails, or when the user says no. Once a save has
        /// been tried it returns true, even if the save failed. On the base-info tab a failed save
        /// shows no message and editing stays on. For tree nodes, a failure shows a message and
        /// editing also stays on.
        /// </summary>
        public bool CommitChangesAction()
        {
            if (!mForm.editingActive || dh.search.SelectingPointsFromMap)
            {
                return false;
            }

            if (!mForm.Validate())
            {
                return false;
            }
            if (Config.General_AskOnCommit)
            {
                DialogResult result = dh.topMostDisabler.Show("Haluatko varmasti tallentaa tekemäsi muutokset tietokantaan?", "", MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }
            // SAVE TO DB
            //

            // BaseInfo
            //
            if (mForm.mainTabControl.SelectedTabPage == mForm.tabBaseInfo)
            {
                bool suc = SaveBaseInfo();
                if (suc)
                {
                    dh.enable.EditingActive(false);
                    mForm.toolBarButtonEditingToggle.Checked = false;
                    mForm.toolBarButtonEditingToggle.Enabled = true;
                    mForm.dummyDrillingJustCreated = false;
                    mForm.dummyProjectJustCreated = false;
                    dh.load.LoadMainDs();
                    dh.handling.HandleBaseInfoTabSelection();
                }
            }
            else
            {
                bool suc = false;

                // The level checks run one after another, and each save can change the selection.
                // If no level matches, suc stays false and the failure message is shown.
                if (dh.TreeLevelIs(1))
                {
                    suc = SaveProjectChanges();
                    if (suc)
                    {
                        dh.load.GetOrUpdateProjectInfoDataSet();
                        dh.select.MainTreeProjectSelected();
                        ProjectTreeTagObject pTto = mForm.mainTree.SelectedNode.Tag as ProjectTreeTagObject;
                        // Takes the first matching row from the freshly loaded so_project table to
                        // refresh the node's tooltip. This expects the project row to exist after
                        // the save.
                        pTto.UpdateTreeNodeToolTip(mForm.mainDs.Tables["so_project"].Select("projtunnus = '" + EscapeSql(mForm.lastProject) + "'")[0]);
                    }
                }
                if (dh.TreeLevelIs(2))
                {
                    suc = SaveSnrChanges();
                    if (suc)
                    {
                        dh.select.MainTreeSnrSelected();

                    }
                }
                if (dh.TreeLevelIs(3))
                {
                    suc = SaveToDataBase();
                }

                // CHECK SAVE ERROR!
                //
                if (suc)
                {
                    TreeNode tn = mForm.mainTree.SelectedNode;
                    dh.enable.EditingActive(false);
                    mForm.toolBarButtonEditingToggle.Checked = false;
                    mForm.toolBarButtonEditingToggle.Enabled = true;
                    mForm.dummyDrillingJustCreated = false;
                    mForm.dummyProjectJustCreated = false;
                    mForm.shouldSelectTree = true;
                    mForm.SetSelectedNode(tn); //reload the selected node

                    if (dh.TreeLevelIs(1))
                    {
                        dh.handling.HandleProjectSelection();
                    }
                    if (dh.TreeLevelIs(2))
                    {
                        dh.handling.HandleSnrSelection();
                    }
                    if (dh.TreeLevelIs(3))
                    {
                        SoundingTreeTagObject sto = mForm.mainTree.SelectedNode.Tag as SoundingTreeTagObject;
                        // Dropped before HandleSoundingSelection runs, so the copy that
                        // SaveToDataBase reloaded is discarded here as well.
                        sto.SoundingDataSet = null;
                        dh.handling.HandleSoundingSelection();
                    }

                    if (mForm.geoImageForm.Visible)
                        dh.guiOp.DrawGeoImages();
                }
                else
                {
                    dh.topMostDisabler.Show("Kaikkia muutoksia ei voitu tallentaa tietokantaan.");
                }
            }
            return true;
        }
        /// <summary>
        /// Has the same guards as committing, but without validation. On the base-info tab it
        /// rejects all changes in the main data set and cancels the grid's pending row edit.
        /// Otherwise it reloads the selected project, location or sounding, deletes a project or
        /// drilling created only for this editing session, then turns editing off and reselects the
        /// node. Once the guards pass it returns true.
        /// </summary>
        public bool DiscardChangesAction()
        {
            if (!mForm.editingActive || dh.search.SelectingPointsFromMap)
                return false;

            if (Config.General_AskOnDiscard)
            {
                DialogResult result = dh.topMostDisabler.Show("Haluatko varmasti hylätä tekemäsi muutokset?", "", MessageBoxButtons.YesNo);
                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }

            if (mForm.mainTabControl.SelectedTabPage == mForm.tabBaseInfo)
            {
                // reject any changes made
                if (mForm.mainDs.HasChanges())
                    mForm.mainDs.RejectChanges();
                mForm.gridViewBaseInfo.CancelUpdateCurrentRow();

                dh.enable.EditingActive(false);
                mForm.toolBarButtonEditingToggle.Checked = false;
                mForm.toolBarButtonEditingToggle.Enabled = true;

                dh.handling.HandleBaseInfoTabSelection();
            }
            else
            {
                if (dh.TreeLevelIs(1))
                {
                    // The project is reselected before a newly created dummy project is deleted.
                    // After the deletion there may be no node left, which the null check on tn2
                    // below handles.
                    dh.mainTreeHandler.ProjectSelected();
                    if (mForm.dummyProjectJustCreated)
                    {
                        dh.delete.DeleteSelectedProject();
                        mForm.dummyProjectJustCreated = false;
                    }
                }
                if (dh.TreeLevelIs(2))
                {
                    dh.select.MainTreeSnrSelected();
                }

                if (dh.TreeLevelIs(3))
                {
                    SoundingTreeTagObject stto = mForm.mainTree.SelectedNode.Tag as SoundingTreeTagObject;
                    stto.SoundingDataSet = null;
                    dh.handling.HandleSoundingSelection();
                    if (mForm.dummyDrillingJustCreated)
                    {
                        dh.delete.DeleteSelectedDrilling();
                        mForm.dummyDrillingJustCreated = false;
                    }
                }


                TreeNode tn2 = mForm.mainTree.SelectedNode;
                dh.enable.EditingActive(false);
                mForm.toolBarButtonEditingToggle.Checked = false;
                mForm.toolBarButtonEditingToggle.Enabled = true;
                mForm.shouldSelectTree = true;
                mForm.SetSelectedNode(tn2); //reload the selected node

                // With nothing selected, the remembered project and location are cleared so that
                // later saves can't target them.
                if (tn2 == null)
                {
                    mForm.lastProject = null;
                    mForm.lastSnr = null;
                    dh.select.MainTreeUnselected();
                }


                if (dh.TreeLevelIs(1))
                {
                    dh.handling.HandleProjectSelection();
                }
                if (dh.TreeLevelIs(2))
                {
                    dh.handling.HandleSnrSelection();
                }
                if (dh.TreeLevelIs(3))
                {
                    dh.handling.HandleSoundingSelection();
                }
            }
            return true;
        }
        /// <summary>
        /// Fills a new measurement-grid row. PROJEKTI and SNR come from the form. KEYID is the
        /// grid's largest KEYID plus one, so a largest value of 7 gives 8. Laboratory data is
        /// filled only when a LABOR column exists. Default load and half turns come from Config.
        /// Measured-value columns start at 0, and KTAPA is copied from the row above.
        /// </summary>
        public void InitRow(object sender, InitNewRowEventArgs e)
        {
            GridView view = (GridView)sender;

            view.SetRowCellValue(e.RowHandle, view.Columns["PROJEKTI"], mForm.lastProject);
            view.SetRowCellValue(e.RowHandle, view.Columns["SNR"], mForm.lastSnr);
            view.SetRowCellValue(e.RowHandle, view.Columns["KEYID"], GetData.GetMaxNumber(view, "KEYID") + 1);

            GridColumn lab = dh.getData.GetColumnFromGridView("LABOR", view);
            GridColumn labNbr = dh.getData.GetColumnFromGridView("NAYTENR", view);

            if (lab != null)
            {
                string tableName = dh.currentSoundingHandler.SelectedMeasurementTable;
                // The laboratory number is written only when a NAYTENR column also exists, but it
                // is fetched whenever LABOR exists.
                long labNumber = dh.getData.GetLaboratoryNumber(mForm.lastProject, mForm.lastSnr, tableName);
                string labId = dh.getData.GetLaboratoryId(tableName);

                view.SetRowCellValue(e.RowHandle, view.Columns["LABOR"], labId);
                if (labNbr != null)
                {
                    view.SetRowCellValue(e.RowHandle, labNbr, labNumber);
                }
            }

            // Weight
            GridColumn weightColumn = dh.getData.GetColumnFromGridView("KUORMA", view);
            if (weightColumn != null)
            {
                view.SetRowCellValue(e.RowHandle, weightColumn, Config.Values_Weight);
            }

            // Half turns
            weightColumn = dh.getData.GetColumnFromGridView("PUOLIK", view);

            if (weightColumn != null && Config.Values_UseHalfTurns)
            {
                view.SetRowCellValue(e.RowHandle, weightColumn, Config.Values_HalfTurns);
            }

            // Depth Increment
            if (Config.Values_UseDepthIncrement && Config.Values_DepthIncrement > 0)
            {
                // The depth is filled only if rows already exist. For example, with existing
                // depths 1.0 and 1.2 and an increment of 0.2, the new row gets 1.4. The very first
                // row gets no depth.
                weightColumn = dh.getData.GetColumnFromGridView("SYVYYS", view);

                if (weightColumn != null)
                {

                    if (view.DataRowCount > 0)
                    {
                        view.SetRowCellValue(e.RowHandle, weightColumn, GetData.GetMaxNumber(view, "SYVYYS") + Config.Values_DepthIncrement);

                    }
                }
            }

            // Initialise the measured value fields
            if ((weightColumn = dh.getData.GetColumnFromGridView("SENSIT", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("JAANNOSL", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("KOKVASTUS", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("VAIPPAVASTUS", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("KARKIVASTUS", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("HUOKOSP", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("LYONTI", view)) != null)
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            // The two LEIKKLUJ columns are zeroed in every grid except the one bound to
            // NE_MEASURE.
            if ((weightColumn = dh.getData.GetColumnFromGridView("LEIKKLUJ", view)) != null && view.GridControl.DataMember.ToUpper() != "NE_MEASURE")
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            if ((weightColumn = dh.getData.GetColumnFromGridView("LEIKKLUJH", view)) != null && view.GridControl.DataMember.ToUpper() != "NE_MEASURE")
                view.SetRowCellValue(e.RowHandle, weightColumn, 0);

            // ktapa
            if ((weightColumn = dh.getData.GetColumnFromGridView("KTAPA", view)) != null)
            {
                string ktapa = "H"; // default
                if (view.RowCount > 1) // have to do -2 because the newly created row is also counted.
                    ktapa = view.GetRowCellValue(view.RowCount - 2, "KTAPA").ToString();
                    
                view.SetRowCellValue(e.RowHandle, weightColumn, ktapa);
            }
        }
        /// <summary>
        /// Fills a new text row. ID and SORDER each become the grid's largest value plus one, and
        /// KEYID is taken from the selected sounding. KEYTXT defaults to "TX", unless the user is
        /// entering the row from the KEYTXT column and has already typed a value there.
        /// </summary>
        public void InitNewRowSoundingTx(object sender, InitNewRowEventArgs e)
        {
            ColumnView view = sender as ColumnView;

            if (view.Columns.ColumnByFieldName("ID") != null)
            {
                view.SetRowCellValue(e.RowHandle, view.Columns["ID"], GetData.GetMaxNumber(view, "ID") + 1);
            }
            if (view.Columns.ColumnByFieldName("KEYID") != null)
            {
                view.SetRowCellValue(e.RowHandle, view.Columns["KEYID"], dh.currentSoundingHandler.SelectedSounding.KeyId);
            }
            if (view.Columns.ColumnByFieldName("KEYTXT") != null)
            {
                if (view.FocusedColumn != view.Columns["KEYTXT"] || view.FocusedValue == null)
                    view.SetRowCellValue(e.RowHandle, view.Columns["KEYTXT"], "TX");
            }
            if (view.Columns.ColumnByFieldName("SORDER") != null)
            {
                view.SetRowCellValue(e.RowHandle, view.Columns["SORDER"], GetData.GetMaxNumber(view, "SORDER") + 1);
            }
        }
        /// <summary>
        /// Base-info rows get CLASS "EM" when that column exists. PROJEKTI is set to "ALL" only in
        /// the grid bound to TU_PARAMETER.
        /// </summary>
        public void InitNewRowBaseInfo(object sender, InitNewRowEventArgs e)
        {
            GridView view = sender as GridView;

            GridColumn classCol = dh.getData.GetColumnFromGridView("CLASS", view);
            if (classCol != null)
            {
                view.SetRowCellValue(e.RowHandle, classCol, "EM");
            }
            classCol = dh.getData.GetColumnFromGridView("PROJEKTI", view);
            if (classCol != null && view.GridControl.DataMember.ToUpper() == "TU_PARAMETER")
            {
                view.SetRowCellValue(e.RowHandle, classCol, "ALL");
            }
        }
        /// <summary>
        /// Deletes the selected rows only if every one of them passes ShouldDeleteRow; a single
        /// refusal leaves all of them in place. Before deleting, focus moves to the previous
        /// visible row so that it stays on a row that survives. BeginUpdate and EndUpdate keep the
        /// grid from redrawing in between.
        /// </summary>
        public void DeleteRow(GridControl gc)
        {
            if (!mForm.editingActive)
                return;

            GridView view = (GridView)gc.DefaultView;
            if (view.GetSelectedRows() != null)
            {
                // Check all selected rows whether they may be deleted.
                bool shouldDelete = true;
                foreach (int handle in view.GetSelectedRows())
                {
                    if (!dh.check.ShouldDeleteRow(gc, handle))
                    {
                        shouldDelete = false;
                    }
                }

                if (shouldDelete)
                {
                    view.BeginUpdate();
                    view.FocusedRowHandle = view.GetVisibleRowHandle(view.GetPrevVisibleRow(view.GetVisibleIndex(view.FocusedRowHandle)));
                    view.DeleteSelectedRows();
                    view.SelectRow(view.FocusedRowHandle);
                    view.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Adds a metadata entry whose timestamp is the database server's sysdate, not the client's
        /// clock. The insert runs outside a transaction.
        /// </summary>
        public bool AddMetaData(string metaDataId, string supplier, string responsible)
        {
            string query;
            query = "insert into SO_METADATA (metatunnus, toimittaja, vastuuhenkilo, ajankohta) values ('" +
                EscapeSql(metaDataId) + "','" +
                EscapeSql(supplier) + "','" +
                EscapeSql(responsible) + "',sysdate)";
            return mForm.ol.ExecuteNonQueryWithoutTransaction(query);
        }
        /// <summary>
        /// Reads from so_wlocation, not from so_location, which SaveSnrChanges updates. The project
        /// always comes from the form's lastProject. It returns the first matching row, or null
        /// when the table is missing or empty.
        /// </summary>
        public DataRow GetSnrDataRow(string snr)
        {
            string tableToUpdate = "so_wlocation";
            DataSet ds = mForm.ol.Select("select * from " + tableToUpdate + " where projekti = '" + EscapeSql(mForm.lastProject) + "' and snr = '" + EscapeSql(snr) + "'", tableToUpdate);
            if (ds.Tables.Contains(tableToUpdate) && ds.Tables[tableToUpdate].Rows.Count > 0)
            {
                return ds.Tables[tableToUpdate].Rows[0];
            }
            return null;
        }
        /// <summary>
        /// Loads all tables of the sounding through DataBaseOperations. The tag's KeyId is reset to
        /// "" first and then set from the first row's TTKEYID in the sounding's main table. It
        /// stays "" when that table, its rows or the column are missing.
        /// </summary>
        public DataSet GetSoundingDataSet(SoundingTreeTagObject stto, string project, string snr, string soundingType)
        {
            DataSet ds = DataBaseOperations.GetSoundingDataSet(project, snr, soundingType, dh.soundingTypeSelector);
            string sTable = dh.soundingTypeSelector.Soundings[soundingType];
            
            // Get keyid
            stto.KeyId = "";
            if (ds.Tables.Contains(sTable) && ds.Tables[sTable].Rows.Count > 0 && ds.Tables[sTable].Columns.Contains("TTKEYID"))
            {
                stto.KeyId = ds.Tables[sTable].Rows[0]["TTKEYID"].ToString();
            }
            return ds;
        }
    }
}

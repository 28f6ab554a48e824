/*
 * Provides the editor's add operations for locations (snr), soundings, and projects. Each one
 * works on the main form's tree, its dialogs and its database helper. The constructor stores the
 * form and data handler in static fields, and every method reads them, so an instance must be
 * built before any call. AddSounding gathers default columns from SO_VALUES_DEF and passes them to
 * AddDrilling. AddDrilling inserts one row, then hangs a placeholder node under the location and
 * switches editing on. The project methods insert into so_project and refresh the project data
 * sets; AddProjectAndEditIt also adds a root tree node for editing.
 */
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using GARNOTRO.Base.Drawing;
    using NPSoundings.Common;
    using VidLibNet;

    public class Add
    {
        /// <summary>
        /// Static, so they are shared by all instances, and each new Add overwrites the values
        /// stored by the previous one.
        /// </summary>
        private static DataHandler dh;
        private static MainForm mForm;

        public Add(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null and concatenates as an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Shows the add-location dialog and returns true only when the user closes it with OK.
        /// </summary>
        public bool AddSnr()
        {
            // At tree level 3 the selection moves to the parent node, so the level checks below
            // see level 2.
            if (dh.TreeLevelIs(3))
            {
                mForm.shouldSelectTree = true;
                mForm.SetSelectedNode(mForm.mainTree.SelectedNode.Parent);               
            }

            if (mForm.mainTabControl.SelectedTabPage != mForm.tabProject)
            {
                mForm.mainTabControl.SelectedTabPage = mForm.tabProject;
            }

            // Processes pending window messages so the tab switch and new selection are applied
            // before the tree level is read again.
            Application.DoEvents();

            // The dialog opens only at levels 1 or 2; any other level returns false without
            // showing anything.
            if (dh.TreeLevelIs(1) || dh.TreeLevelIs(2))
            {
                mForm.addSnr.textBoxAddSnrProject.Text = mForm.lastProject;
                dh.topMostDisabler.ShowDialog(mForm.addSnr);               

                // Retry is the dialog's request to pick a point from the map: the point fills the
                // coordinate boxes and the dialog reopens, repeating until it closes with another
                // result.
                while (mForm.addSnr.DialogResult == DialogResult.Retry)
                {
                    dh.search.SelectingPointsFromMap = true;
                    Point3d p1 = mForm.vDraw.Utility.GetPoint("Osoita lis\u00e4yspiste");
                    dh.guiOp.SetVDPromptCount(dh.getData.GetProjectNodeIfExists(mForm.lastProject).Nodes.Count);
                    try
                    {
                        // The X box receives the point's Y and the Y box receives its X, each with
                        // 3 decimals; any exception is swallowed and the boxes keep their earlier
                        // text.
                        mForm.addSnr.textBoxAddSnrX.Text = NpConverter.DoubleToUserString(p1.Y, 3);
                        mForm.addSnr.textBoxAddSnrY.Text = NpConverter.DoubleToUserString(p1.X, 3);
                        mForm.addSnr.textBoxAddSnrZ.Text = NpConverter.DoubleToUserString(p1.Z, 3);
                    }
                    catch { }

                    // The map-picking flag is cleared before the dialog reopens.
                    dh.search.SelectingPointsFromMap = false;
                    dh.topMostDisabler.ShowDialog(mForm.addSnr);
                }

                return (mForm.addSnr.DialogResult == DialogResult.OK);
            }
            return false;            
        }

        /// <summary>
        /// Inserts one sounding row for the current project and snr, then adds a placeholder tree
        /// node for it; additionalFields and additionalValues must each start with a comma and list
        /// matching entries in the same order.
        /// </summary>
        public bool AddDrilling(string soundingType, string additionalFields, string additionalValues)
        {
            string soundingTable = dh.soundingTypeSelector.Soundings[soundingType];

            if (!dh.check.ShouldAddDrilling())
            {
                dh.topMostDisabler.Show("Valitse ensin sijaintinumero");
                return false;
            }

            // Any result other than the string "0" aborts, including a null result, so a location
            // gets at most one row per sounding type.
            string check = "select count(1) from " + soundingTable + " where projekti = '" +
                EscapeSql(mForm.lastProject) + "' and snr = '" + EscapeSql(mForm.lastSnr) + "'";

            string result = mForm.ol.SelectSingleValue(check);

            if (result != "0")
            {
                dh.topMostDisabler.Show("Valitulla sijaintinumerolla on jo ennestään " + dh.soundingTypeSelector.Labels[soundingType].ToLower());
                return false;
            }

            // Fixed columns come first, then the extra ones. For example, additionalFields ",A,B"
            // with additionalValues ",'x',5" produces "(projekti,snr,lahdetyo,tutkpvm,A,B) values
            // ('p','s','0',<now>,'x',5)".
            string mainFields = "insert into " + soundingTable + " (";
            mainFields += "projekti,snr,lahdetyo,tutkpvm";
            mainFields += additionalFields;
            mainFields += ") values (";
            mainFields += "'" + EscapeSql(mForm.lastProject) + "','" + EscapeSql(mForm.lastSnr) + "','0'," + NpConverter.ObjectToOracleString(DateTime.Now);
            mainFields += additionalValues;
            mainFields += ")";

            if (mForm.ol.ExecuteUpdateQuery(mainFields))
            {
                TreeNode tn = null;
                // The location node is the selection itself at level 2, or the selection's parent
                // at level 3.
                if (dh.TreeLevelIs(2))
                {
                    tn = mForm.mainTree.SelectedNode;
                }
                else if (dh.TreeLevelIs(3))
                {
                    tn = mForm.mainTree.SelectedNode.Parent;
                }

                if (dh.TreeLevelIs(2) || dh.TreeLevelIs(3))
                {
                    LocationTreeTagObject wLocationNodeTO = tn.Tag as LocationTreeTagObject;
                    // Re-reads the location row so its tag reflects the new sounding.
                    wLocationNodeTO.DataRow = dh.dbAction.GetSnrDataRow(mForm.lastSnr);

                    // The sounding tag object is built with this empty node and the location tag,
                    // and the node is then appended under the location.
                    TreeNode dummyNode = new TreeNode();
                    SoundingTreeTagObject subNodeTO = new SoundingTreeTagObject(soundingType, dh.soundingTypeSelector.Labels[soundingType], dummyNode, wLocationNodeTO);
                    tn.Nodes.Add(dummyNode);

                    // The placeholder is selected and flagged as just created, editing is turned
                    // on, and the editing toggle button is disabled.
                    mForm.shouldSelectTree = true;
                    mForm.SetSelectedNode(dummyNode);

                    DummyDrillingCreated();
                    dh.enable.EditingActive(true);
                    mForm.toolBarButtonEditingToggle.Enabled = false;
                }
                // True after a successful insert even when the level was neither 2 nor 3 and no
                // node was added.
                return true;
            }
            else
            {
                mForm.eh.Show("D0001");
                return false;
            }
        }

        public void AddSounding(string soundingType)
        {
            string aFields = "";
            string aValues = "";
            string soundingTable = dh.soundingTypeSelector.Soundings[soundingType];
            // Selects this table's default-value definitions from the form's dataset.
            DataRow[] drs = mForm.mainDs.Tables["SO_VALUES_DEF"].Select("SO_TABLE = '" + soundingTable + "'");
            // The result of AddDrilling is not used.
            GetFieldsAndValues(drs, ref aFields, ref aValues);
            AddDrilling(soundingType, aFields, aValues);
        }

        /// <summary>
        /// Appends a comma-prefixed column and value to the given strings for each row. SO_DATATYPE
        /// "1" takes the quoted SDEFDATA; any other type takes NDEFDATA unquoted. An empty array
        /// leaves both strings unchanged, and the method returns true in every case.
        /// </summary>
        public bool GetFieldsAndValues(DataRow[] drs, ref string fields, ref string values)
        {
            foreach (DataRow d in drs)
            {
                fields += "," + d["SO_COLUMN"].ToString();

                if (d["SO_DATATYPE"].ToString() == "1")
                {
                    values += ",'" + d["SDEFDATA"].ToString() + "'";
                }
                else
                {
                    values += "," + d["NDEFDATA"].ToString();
                }
            }
            return true;
        }

        /// <summary>
        /// The add-project dialog opens only at tree levels 0 or 1; otherwise a message is shown
        /// instead.
        /// </summary>
        public void AddProject()
        {                            
            if (dh.TreeLevelIs(1) || dh.TreeLevelIs(0))
            {
                dh.topMostDisabler.ShowDialog(mForm.addProject);
                return;
            }
            dh.topMostDisabler.Show("Projektin voi lis\u00e4t\u00e4 vain puun juuritasolle.\nValitse jokin juuritason solmu ja yrit\u00e4 uudelleen");
        }

        /// <summary>
        /// Returns true only when the select yields a data set whose so_project table has at least
        /// one row; a null data set or a missing table gives false.
        /// </summary>
        public bool CheckIfProjectExists(string project)
        {
            string th = "so_project";

            string sql = "select projtunnus from " + th +
                " where projtunnus = '" +
               EscapeSql(project) + "'";

            DataSet ds = mForm.ol.Select(sql, th);

            // if the select got results (tunnus), the project exists
            if (ds != null &&
                ds.Tables.Contains(th) &&
                ds.Tables[th].Rows.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A duplicate id gives a message and false. Otherwise the project is inserted with the id
        /// also used as its name, and on success the project info and the tree's project data set
        /// are reloaded.
        /// </summary>
        public bool AddProjectExecute(string project)
        {
            if (CheckIfProjectExists(project))
            {
                dh.topMostDisabler.Show("Projekti tunnuksella " + project + " on jo olemassa. Valise jokin muu tunnus.");
                return false;
            }

            string sql = "insert into so_project (projtunnus, nimi) values ('" + EscapeSql(project) + "','" + EscapeSql(project) + "')";
            
            if (mForm.ol.ExecuteUpdateQuery(sql))
            {
                dh.load.GetOrUpdateProjectInfoDataSet();
                dh.mainTreeHandler.UpdateProjectDataSet();
                return true;
            }
            else
            {
                dh.topMostDisabler.Show("Projektin lis\u00e4ys tietokantaan ep\u00e4onnistui");
                return false;
            }
        }

        /// <summary>
        /// If the selection is not at level 0 or 1, this returns false even though the project row
        /// has already been inserted.
        /// </summary>
        public bool AddProjectAndEditIt(string project)
        {
            if (AddProjectExecute(project))
            {
                if (dh.TreeLevelIs(1) || dh.TreeLevelIs(0))
                {
                    TreeNode tn = new TreeNode(project);
                    // The tag object is built around the new node.
                    new ProjectTreeTagObject(project, 0, tn);
                    mForm.mainTree.Nodes.Add(tn);

                    mForm.shouldSelectTree = true;
                    mForm.SetSelectedNode(tn);

                    DummyProjectCreated();
                    dh.enable.EditingActive(true);
                    dh.enable.EditingAvailable = false;
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The select lists each projekti in so_location that is missing from so_project, selected
        /// twice to fill both projtunnus and nimi. After a Yes, the same select becomes the source
        /// of the insert. Returns true only if the user agrees and the insert succeeds.
        /// </summary>
        public bool AddAllProjectsToProjectTable()
        {
            string th = "so_project";

            string sql = "select distinct projekti, projekti from so_location where not projekti in (select distinct projtunnus from so_project)";

            DataSet ds = mForm.ol.Select(sql, th);

            if (ds.Tables.Contains(th) && ds.Tables[th].Rows.Count != 0)
            {
                if (dh.topMostDisabler.Show("Projektitaulusta puuttuu " + ds.Tables[th].Rows.Count + 
                            " projektia." + "\nLis\u00e4t\u00e4\u00e4nk\u00f6 puuttuvat projektit?", "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string command = "insert into so_project (projtunnus, nimi) " + sql;
                    return mForm.ol.ExecuteUpdateQuery(command);
                }
                return false;
            }
            dh.topMostDisabler.Show("Projektitaulusta ei puutu projekteja.");
            return false;
        }

        /// <summary>
        /// Sets a form flag; nothing in this class clears it.
        /// </summary>
        private void DummyDrillingCreated()
        {
            mForm.dummyDrillingJustCreated = true;
        }

        private void DummyProjectCreated()
        {
            mForm.dummyProjectJustCreated = true;
        }
    }
}

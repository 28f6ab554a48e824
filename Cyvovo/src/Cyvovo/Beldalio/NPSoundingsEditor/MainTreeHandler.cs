using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundings.Common.Datatypes;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class MainTreeHandler
    {
        #region Variables

        private MainForm mForm = null;          // The main form of this application 
        private System.Windows.Forms.TreeView mainTree = null;          // The TreeView of the application
        private DataHandler dh = null;          // DataHandler, manages database connection and data handling

        // All projects of the database. Contains side information, not project contents. cols is projekti, total
        private System.Data.DataSet projectDs = null;       
        private ProjectTreeTagObject currentProject = null;     // The currently active project

        public enum State                                       // The current state of the tree
        {
            NotInited,
            Unselected,
            Project,
            Location,
            Sounding
        }
        public State CurrentState = State.NotInited;            // The current state of the tree

        #endregion

        #region Constructors and Destructors

        public MainTreeHandler(TreeView tv, MainForm mForm, DataHandler dh)
        {
            this.mForm = mForm;
            this.mainTree = tv;
            this.dh = dh;
            CurrentState = State.NotInited;
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Sets the main tree nodes. All nodes and project to node label 
        /// stuff is generated here. Other functions of this class or other classes 
        /// update the tree data.
        /// </summary>
        public void InitTree()
        {
            // Selects the required info from the database
            UpdateProjectDataSet();

            if (projectDs == null)
            {
                Output.ClearTree(mForm.mainTree);
            }
            else
            {
                UpdateTreeProjectList();
            }

            // Last step of tree initialization
            CurrentState = State.Unselected;
        }

        /// <summary>
        /// The big dataset that contains information about the database structure. This set is used  
        /// for all manual SQL select queries.
        /// 
        /// This is null if there has been no connection to the database yet. 
        /// </summary>
        public System.Data.DataSet ProjectDataSet
        {
            get
            {
                return projectDs;
            }
            set
            {
                projectDs = value;
            }
        }

        /// <summary>
        /// Gets the currently selected project
        /// </summary>
        public ProjectTreeTagObject CurrentProject
        {
            get
            {
                return currentProject;
            }
        }

        /// <summary>
        /// Updates the base dataset
        /// </summary>
        public void UpdateProjectDataSet()
        {
            projectDs = dh.load.GetProjectDataSet();
        }

        #endregion

        #region Tree events

        private void UpdateTreeProjectList()
        {
            this.mainTree.BeginUpdate();

            mainTree.Nodes.Clear();

            if (projectDs != null && projectDs.Tables.Contains("so_project"))
            {
                // For each project in the build tree
                foreach (System.Data.DataRow dr in projectDs.Tables["so_project"].Rows)
                {
                    string projName = dr["projekti"].ToString();
                    string locationCountString = dr["total"].ToString();
                    int locationCount = 0;
                    Int32.TryParse(locationCountString, out locationCount);
                    if (locationCount == 1)
                        GetRealLocationCountWhenZeroOrOne(dr, projName, ref locationCount);
                    TreeNode projectNode = new TreeNode(projName);

                    // Create a new tag for this project treenode
                    ProjectTreeTagObject newTto = new ProjectTreeTagObject(projName, locationCount, projectNode);
                    newTto.UpdateTreeNodeToolTip(dr);

                    // Add to the tree
                    this.mainTree.Nodes.Add(projectNode);

                } // End FOR
            }

            this.mainTree.EndUpdate();
        }

        /// <summary>
        /// The Main select query that lists projects shows 1 if the columns for all types are 0, 
        /// this method updates the actual value from 0 to whatever value the database has. Not all soundings 
        /// types show their true counterpart thus the value 1 = something, other values = something, 0 ambiguous,
        /// maybe result and this need checking.
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="projName"></param>
        /// <param name="locationCount"></param>
        private void GetRealLocationCountWhenZeroOrOne(System.Data.DataRow dr, string projName, ref int locationCount)
        {
            bool allZero = true;
            foreach (System.Data.DataColumn dc in dr.Table.Columns)
            {
                if (dc.ColumnName.Length == 2 && dr[dc] is System.DBNull == false)
                {
                    if (dr[dc] is System.Decimal == true && Convert.ToInt32(dr[dc].ToString()) == 0)
                        continue;

                    allZero = false;
                    break;
                }
            }
            if (allZero == true)
            {
                string count = mForm.ol.SelectSingleValue("select count(snr) from so_location where projekti = '" + projName.Replace("'", "''") + "'");
                if (count == "0")
                {
                    locationCount = 0;
                }
            }
        }

        /// <summary>
        /// This function is called when the user clicks on a project node directly in the tree.
        /// </summary>
        public void ProjectSelected()
        {
            TreeNode tn = this.mainTree.SelectedNode;

            if (dh.TreeLevelIs(3))
                tn = tn.Parent.Parent; // This comes to the project treenode
            if (dh.TreeLevelIs(2))
                tn = tn.Parent;

            if(dh.TreeLevelIs(0))
                return;
            CurrentState = State.Project;

            // Update the tag
            ProjectTreeTagObject newTag = tn.Tag as ProjectTreeTagObject;
            this.currentProject = newTag;

            if (mForm.userTreeSelectEvent)
            {
                mForm.lastProject = newTag.ProjectName;
                mForm.lastSnr = null;
            }

            // Update the formdetails of this project
            dh.load.InputProjectTabFields(this.currentProject.ProjectName); // update mod.
            Application.DoEvents();
            
            // Fetch the dataset of this project if not done already
            if (!newTag.HasDataSet)
            {
                System.Data.DataSet ds = GetDataSetForProject(newTag);

                if (ds != null)
                {
                    newTag.DataSet = ds;

                    // Set the tree nodes
                    SetLocationsForProject(ds);

                    tn.Expand();

                    // Visually highlight the hot tree node given by the user
                    Output.HilightNode(tn);
                }
            }
        }

        /// <summary>
        /// Get the dataset that belongs to a project. If the dataset is unknown 
        /// at this time (not loaded before) the selection is queried using the 
        /// given filter options.
        /// </summary>
        /// <param name="ptto">The project tree tag object we are handling</param>
        /// <returns>The dataset</returns>
        private System.Data.DataSet GetDataSetForProject(ProjectTreeTagObject ptto)
        {
            string projName = ptto.ProjectName;
            int locationCount = ptto.LocationCount;

            System.Data.DataSet ds = null;

            string selectQuery = dh.getData.GetSnrSelectQuery(projName);

            string orderByString = " order by snr";

            using (GetTooManyPointsForm gtm = new GetTooManyPointsForm())
            {
            gtm.DialogResult = DialogResult.None;

            if (((decimal)locationCount > Config.General_DrawLimitedLowCount && Output.SoundingsFormatting == PointStyle.Style.All) ||
                ((decimal)locationCount > Config.General_DrawLimitedMediumCount && Output.SoundingsFormatting == PointStyle.Style.Limited) ||
                ((decimal)locationCount > Config.General_DrawLimitedMediumCount && Output.SoundingsFormatting == PointStyle.Style.SymbolOnly))
            {
                if (!CommandLineOperationHandler.IsCommandLineModeEnabled())
                {    				     
					gtm.Count = locationCount;
					gtm.Query = selectQuery;
                    gtm.OrderByString = orderByString;
                    gtm.ol = mForm.ol;
					gtm.ShowDialog();
                }
                else
                {
                    gtm.DialogResult = DialogResult.Ignore;
                }
            }
            else
            {
                gtm.DialogResult = DialogResult.Ignore;
            }

            if (gtm.DialogResult == DialogResult.Cancel)
            {
                mForm.threadLocked = false;

                mForm.shouldSelectTree = true;

                mForm.SetSelectedNode(mForm.lastSelectedNode);

                mForm.threadLocked = true;

                return null;
            }

            if (gtm.DialogResult == DialogResult.Ignore)
            {
                ptto.FetchSelection = GetTooManyPointsForm.FetchSelection.All;

                // Draw Ignore Everything
                ds = mForm.ol.Select(selectQuery + orderByString, "so_wlocation");
            }

            if (gtm.DialogResult == DialogResult.Retry)
            {
                ptto.FetchSelection = GetTooManyPointsForm.FetchSelection.AllPoints;

                // Draw Points only
                ds = mForm.ol.Select(selectQuery + orderByString, "so_wlocation");

                if ((decimal)locationCount > Config.General_DrawLimitedLowCount)
                {
                    Output.SoundingsFormatting = PointStyle.Style.PointOnly;
                }
            }

            if (gtm.DialogResult == DialogResult.Yes)
            {
                // First N only
                ptto.FetchSelection = GetTooManyPointsForm.FetchSelection.FirstN;

                ds = mForm.ol.SelectFirstN(selectQuery, orderByString, "so_wlocation",
                    Convert.ToInt32(Config.General_DrawFirstCount));
            }
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            return ds;
            }
        }

        /// <summary>
        /// Set the tree nodes and child nodes to the tree and attach the location 
        /// datarows to them as tags
        /// </summary>
        /// <param name="ds">The dataset</param>
        private void SetLocationsForProject(System.Data.DataSet ds)
        {
            mainTree.BeginUpdate();
            TreeNode projectNode = mainTree.SelectedNode;
            string snrcode;

            // For each location
            foreach (System.Data.DataRow dr in ds.Tables["so_wlocation"].Rows)
            {
                if (!(dr["snr"] is System.DBNull))
                {
                    snrcode = dr["snr"].ToString();
                    AddTreeNodeLocation(projectNode, snrcode, dr);
                }
            }
            mainTree.EndUpdate();
        }

        public TreeNode AddTreeNodeLocation(TreeNode projectNode, string snrName, System.Data.DataRow dr)
        {
            TreeNode tn = new TreeNode(snrName);
            if (dr == null)
                dr = dh.dbAction.GetSnrDataRow(snrName);

            new LocationTreeTagObject(snrName, tn, dr, projectNode.Tag as ProjectTreeTagObject, dh.soundingTypeSelector.ShortLabels);

            projectNode.Nodes.Add(tn);
            return tn;
        }

        /// <summary>
        /// This function is called when the user selects a single location.
        /// </summary>
        public void LocationSelected()
        {
            this.mForm.mainTree.BeginUpdate();

            TreeNode newNode = mForm.mainTree.SelectedNode as TreeNode;
            newNode.Nodes.Clear();

            LocationTreeTagObject tag = newNode.Tag as LocationTreeTagObject;

            foreach (KeyValuePair<string, string> kvp in dh.soundingTypeSelector.Labels)
            {
                if (tag.DataRow.Table.Columns.Contains(kvp.Key) && (tag.DataRow[kvp.Key] is System.DBNull) == false 
                    && tag.DataRow[kvp.Key].ToString() != "")
                {
                    TreeNode tn = new TreeNode();
                    new SoundingTreeTagObject(kvp.Key, kvp.Value, tn, tag);
                    newNode.Nodes.Add(tn);
                }
            }

            newNode.Expand();

            // Visually highlight the hot tree node given by the user
            Output.HilightNode(newNode);

            mForm.mainTree.EndUpdate();
        }
        #endregion
    }
}

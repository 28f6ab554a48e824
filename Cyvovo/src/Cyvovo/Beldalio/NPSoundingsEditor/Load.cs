using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Data;
using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundings.Common.Datatypes;
using GARNOTRO.Base.Drawing;
using Microsoft.Win32;
using System.Drawing.Drawing2D;


using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdImage;
using VectorDraw.Professional.PrimaryObjects;
using DevExpress.XtraTab;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class Load
    {
        public static StringDictionary equipments = new StringDictionary();

        private static DataHandler dh;       // DataHandler, manages database connection and data handling
        private static MainForm mForm;


        /// <summary>
        /// Construct a new Load object.
        /// </summary>
        /// <param name="mf">The main form</param>
        /// <param name="dataHandler">The data handler</param>
        public Load(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;

        }

        /// 
        /// Load values from the registry. This takes only the basic connect parameters.
        /// 
        public void LoadConnectPresetsFromRegistry()
        {
            mForm.selectDataBase.textBoxSelectDataBaseDb.Text = Config.Values_LastDataBase;
        }

        ///
        /// Loads, selects and analyzes the main datasets, calls another functions to 
        /// load the actual nodes etc.
        /// Here the database schema is really being analyzed
        ///
        public void LoadMainDs()
        {
            if (!mForm.ol.Connected)
                return;

            // Firstly it fetches the column names, data types from the database 
            // and store them in the mainDs - DataSet.
            dh.soundingTypeSelector = new SoundingTypeSelector(mForm.ol);

            // Load the rest of the auxiliary tables
            // Initialises extensively some variables          
            mForm.mainDs = dh.soundingTypeSelector.DataSet;

            // Load so_metadata definition info
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("SO_METADATA", dh.soundingTypeSelector));

            // Load TU_SOILTYPES lookuptable for the lookUpEditSoil
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("TU_SOILTYPES", dh.soundingTypeSelector));

            // Load TU_LITOFASIES lookuptable for the lookUpEditProperty, Also SECONDARY_PROP comes from here
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("TU_LITOFASIES", dh.soundingTypeSelector));

            // Load TU_WATERCONDUCTIVITY lookuptable for the lookUpEditWaterFlow
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("TU_WATERCONDUCTIVITY", dh.soundingTypeSelector));

            // Load TU_PARAMETER lookuptable for the lookUpEditParameter
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("TU_PARAMETER", dh.soundingTypeSelector));

            // Load SO_COORDCONVCOEFFS lookuptable for the project tab. comboBoxProjectCoordinateSystem, 
            mForm.mainDs.Merge(DataBaseOperations.GetDataTableUsingSoColsDef("SO_COORDCONVCOEFFS", dh.soundingTypeSelector));

            // Load metadata codes
            mForm.mainDs.Merge(DataBaseOperations.ReadSoCodes(mForm.ol));

            // Fetch all projects to the projectList
            GetOrUpdateProjectInfoDataSet();

            // Binding list of search sounding types
            MainForm.SearchState.SearchSoundingTypes = new System.ComponentModel.BindingList<string>(dh.soundingTypeSelector.AllAvailableSearchSoundingTypes);

            // Setups the search parameters from database
            mForm.LoadSoundingTypes(dh.soundingTypeSelector);

            mForm.SetMenuItemPersistences();

            LoadMainDsDataToObjects();

            mForm.mainDs.AcceptChanges();
        }

        /// <summary>
        /// Get or update the projec info data set.
        /// </summary>
        public void GetOrUpdateProjectInfoDataSet()
        {
            string selectString, tableName;

            selectString = @"select projtunnus, nimi,kuvaus,srid,koordjarj,korkeusjarj,to_char(ldate,'DD.MM.YYYY HH24.MI.SS') || ' / ' || loper as ldateuser from so_project";
            tableName = "so_project";

            DataSet projectsList = mForm.ol.Select(selectString, tableName);            

            if (mForm.mainDs.Tables.Contains(tableName))
            {
                mForm.mainDs.Tables[tableName].Rows.Clear();
            }

            mForm.mainDs.Merge(projectsList);
        }

        /// <summary>
        /// Loads various data objects from the main dataset e.g. lookup tables
        /// </summary>
        public void LoadMainDsDataToObjects()
        {
            //'Load the types of meta data to 
            object[] soundingTypes = dh.getData.GetArrayFromDataSet(Config.Tables_MetaDataTypesTable, Config.Tables_MetaDataTypesColumn, mForm.mainDs).ToArray();

            /////////////////
            // Look Up Eds
            /////////////////

            // Create combobox types using 
            InitLuMetaData(mForm.comboBoxSnrMetaData);

            // Add snr view
            InitLuMetaData(mForm.addSnr.comboBoxAddSnrMetaData);

            DataRow[] drs = dh.soundingTypeSelector.DataSet.Tables["SO_COLS_DEF"].Select("so_type = 'SO_COORDCONVCOEFFS' and so_column = 'COORDSYSTEM'");

            if (drs.Length > 0 && !drs[0].IsNull("regex"))
            {
                mForm.comboBoxProjectCoordinateSystem.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                mForm.comboBoxProjectCoordinateSystem.Properties.Mask.EditMask
                    = CurrentSoundingHandler.FormatRegexWithColumnLength(mForm.mainDs, drs[0]);

                mForm.textBoxProjectHeightSystem.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                mForm.textBoxProjectHeightSystem.Properties.Mask.EditMask
                    = CurrentSoundingHandler.FormatRegexWithColumnLength(mForm.mainDs, drs[0]); 
            }

            object[] coordSystems = dh.getData.GetArrayFromDataSet(Config.Tables_CoordinateSystemConversionsTable, Config.Tables_CoordinateSystemConversionsColumn, mForm.mainDs).ToArray();

            mForm.comboBoxProjectCoordinateSystem.Properties.Items.Clear();
            mForm.comboBoxProjectCoordinateSystem.Properties.Items.Add("");
            mForm.comboBoxProjectCoordinateSystem.Properties.Items.AddRange(coordSystems);

            /////////////////
            // Misc 
            /////////////////

            mForm.soundingDiagramViewer1.Init(dh.soundingTypeSelector);

            mForm.addSnr.InitializeMetaData();
        }

        /// <summary>
        /// Adds base info dictionary items to an arraylist.
        /// </summary>
        public void AddBaseInfosToArrayList()
        {
            dh.baseInfos = null;
        }

        /// <summary>
        /// Initializes the given lookup edit with the metadata types table of the database
        /// </summary>
        /// <param name="lue">Lookup edit to use</param>
        public void InitLuMetaData(LookUpEdit lue)
        {
            lue.Properties.DataSource = dh.soundingTypeSelector.DataSet.Tables[Config.Tables_MetaDataTypesTable];
            lue.Properties.DisplayMember = Config.Tables_MetaDataTypesColumn;
            lue.Properties.ValueMember = Config.Tables_MetaDataTypesColumn;
        }

        /// <summary>
        /// Fill all the textboxes in one tab.
        /// </summary>
        /// <param name="ds">The dataset to read the values from</param>
        /// <param name="xtp">The XtraTabPage to use</param>
        public void FillSoundingBoxes(System.Data.DataSet ds, XtraTabPage xtp)
        {
            // Change all textBoxes in the tab and the corrosponding labels
            foreach (Control c in xtp.Controls)
            {
                if (c is TextBox)
                {
                    TextBox tBox = (TextBox)c;
                    // tBox.Tag says which of the textboxes in
                    // one tabpage is being changed.
                    tBox.Text = Output.GetFromDataset(ds, xtp.Tag.ToString().ToLower(), tBox.Tag.ToString());
                }
                if (c is ComboBox)
                {
                    ComboBox cBox = (ComboBox)c;
                    string val = Output.GetFromDataset(ds, xtp.Tag.ToString().ToLower(), cBox.Tag.ToString());

                    if (cBox.ValueMember != null && cBox.ValueMember != "")
                    {
                        try { cBox.SelectedValue = val; continue; }
                        catch { continue; }
                    }
                    cBox.Text = val;
                }
                if (c is DateTimePicker)
                {
                    DateTimePicker dtp = (DateTimePicker)c;
                    string val = Output.GetFromDataset(ds, xtp.Tag.ToString().ToLower(), dtp.Tag.ToString());
                    if (val != "")
                    {
                        try
                        {
                            dtp.Value = Convert.ToDateTime(val);
                            continue;

                        }
                        catch { dtp.Value = DateTime.Now; dtp.Checked = true; continue; }
                    }
                    dtp.Value = DateTime.Now;
                    dtp.Checked = true;
                }
            }
        }

        /// <summary>
        /// Gets the main project dataset from so_project with possible where filter
        /// </summary>
        /// <returns> All projects</returns>
        public DataSet GetProjectDataSet()
        {
            if (!mForm.ol.Connected)
            {
                return null;
            }
            string query = "";
            string whereQuery = "";

            // No need to filter because all conditions are cleared and all drilling types are selected
            if (SelectDrillingTypesForm.AreAllChecked(dh.soundingTypeSelector, MainForm.SearchState) && MainForm.SearchState.SearchesClear)
            {
                query = "select B.PROJTUNNUS as PROJEKTI, B.KUVAUS, B.KOORDJARJ, count(A.SNR) as TOTAL from SO_LOCATION A, SO_PROJECT B "
                            + "where A.PROJEKTI(+) = B.PROJTUNNUS group by B.PROJTUNNUS, B.KUVAUS, B.KOORDJARJ "
                            + "order by B.PROJTUNNUS";
            }
            else // No other choice but using whereQuery
            {                
                whereQuery = dh.getData.GetWhereQuery();
                
                query = "select PROJEKTI, '' as KUVAUS, '' AS KOORDJARJ, count(PROJEKTI) as TOTAL from SO_WLOCATION " + whereQuery
                         + " group by PROJEKTI order by PROJEKTI";
                      
                if(query == null)
                    return null;
            }
            
            return mForm.ol.Select(query, "so_project");
        }

        /// <summary>
        /// Refreshes tree and unselects statistics, refresh tree will update project list according to existing subtree settings
        /// </summary>
        public void RefreshTree()
        {
            Output.ClearVDrawLayer(mForm.vDraw, Config.Layers_Point);
            dh.mainTreeHandler.InitTree();
            dh.guiOp.SelectLastProjectNodeIfExists();
        }

        /// <summary>
        /// Checks if database uses '.' or ',' as a decimal separator and updates to make all database operations succeed
        /// </summary>
        /// <returns>
        /// Boolean true if database uses '.' as a decimal separator
        /// Boolean false if the separator could not be read or the session was switched to use '.'
        /// </returns>
        public bool CheckDataBaseDecimalSeparator()
        {
            string akku = null;

            // This query will fetch that database decimal separator mark
            string query1 = "select value from nls_session_parameters where parameter = 'NLS_NUMERIC_CHARACTERS'";

            string query2 = "ALTER SESSION SET NLS_NUMERIC_CHARACTERS = '. '";

            akku = mForm.ol.SelectSingleValue(query1);

            if (akku == null)
                return false;


            if(akku.IndexOf(".") != 0)
            {
                mForm.ol.ExecuteUpdateQuery(query2);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Update database controls of database tab
        /// Read Select info from so_project_statistics view and add to SO_PROJECT_STATISTICS datatable
        /// </summary>
        public void LoadDataBaseStatistics()
        {
            string statTableStr = "SO_PROJECT_STATISTICS";

            DevExpress.XtraGrid.GridControl myControl = dh.getData.GetGridControlOfTabPage(mForm.tabDataBase);

           DataSet statDs = new DataSet();
           DataSet mds = dh.getData.GetDataBaseStatistics(statTableStr, ref statDs);
           dh.mainTreeHandler.UpdateProjectDataSet();   // refresh project data to mdataset
          
            DataTable statTableOfStatDs = mds.Tables[statTableStr];
            CurrentSoundingHandler.SetDataToGridControl(myControl, myControl.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView, statTableOfStatDs, dh.soundingTypeSelector);

            // if empty grid or empty table hide control
            myControl.Visible = !(myControl.DataSource == null);

            mForm.labelStatistics.Visible = (myControl.DataSource == null);

            // Setup Database statistics columns
            foreach (DevExpress.XtraGrid.Columns.GridColumn gc in mForm.gridViewDataBase.Columns)
            {
                if (gc.FieldName.ToLower() == "total" || gc.FieldName.ToLower() == "projekti")
                {
                    gc.BestFit();
                    continue;
                }
                else
                {
                    gc.Width = 32;
                }
            }

            myControl.Invalidate();

            // For status bar
            mForm.labelEditableDataBaseName.Text = mForm.selectDataBase.textBoxSelectDataBaseDb.Text;
            mForm.labelEditableDataBaseUser.Text = mForm.selectDataBase.textBoxSelectDataBaseUser.Text;
            mForm.labelEditableDataBaseUpdated.Text = System.DateTime.Now.ToString();
        }

        /// <summary>
        /// Can be used to update and repopulate the project info tab of the editor/
        /// </summary>
        /// <param name="project">The project to populate</param>
        public void InputProjectTabFields(string project)
        {
            var projectRow = mForm.mainDs.Tables["so_project"].Select("PROJTUNNUS = '" + EscapeQuotes(project) + "'");

            if (projectRow.Length <= 0)
            {
                GetOrUpdateProjectInfoDataSet();
                projectRow = mForm.mainDs.Tables["so_project"].Select("PROJTUNNUS = '" + EscapeQuotes(project) + "'");
            }

            if (projectRow.Length <= 0)
            {
                mForm.eh.ShowMessage("Virhe: Projektin tietoja ei voitu hakea");
                return;
            }

            DataRow dr = projectRow[0];

            // Fill the corresponding editors with the values
            mForm.textBoxProjectId.Text = project;
            mForm.textBoxProjectName.Text = dr["nimi"].ToString(); 
            mForm.textBoxProjectDescription.Text = dr["kuvaus"].ToString();
            mForm.comboBoxProjectCoordinateSystem.Text = dr["koordjarj"].ToString();
            mForm.textBoxProjectHeightSystem.Text = dr["korkeusjarj"].ToString();
            mForm.textBoxProjectDate.Text = dr["ldateuser"].ToString();

        }

        /// <summary>
        /// Can be used to input the values to the SNR tab with metadata
        /// </summary>
        /// <param name="project">Project name</param>
        ///<param name="snr">Sounding indetifier</param>
        public void InputSnrTabFields(string project, string snr)
        {
            Dictionary<string,string> selects = new Dictionary<string,string>();

            string locName = "so_location";
            selects.Add(locName, "select xkoord,ykoord,zkoord,to_char(ldate,'DD.MM.YYYY HH24.MI.SS') || ' / ' || loper as ldateuser from "
                + locName + " where projekti = '" + EscapeQuotes(project) + "' and snr = '" + EscapeQuotes(snr) + "'");

            string metaName = "SO_METADATA2LOCATION";
            string column = "metatunnus";
            selects.Add(metaName, "select " + column + " from " + metaName + " where projtunnus = '" + EscapeQuotes(project) + "' and snr = '" + EscapeQuotes(snr) + "'");

            DataSet mds = mForm.ol.SelectMany(selects);

            try
            {
                mForm.textBoxSnrSnr.Text = snr;

                try
                {
                    mForm.textBoxSnrX.Text = NpConverter.CheckDoubleAndConvert(Output.GetFromDataset(mds, locName, "xkoord"), 0).ToString("F3");
                    mForm.textBoxSnrY.Text = NpConverter.CheckDoubleAndConvert(Output.GetFromDataset(mds, locName, "ykoord"), 0).ToString("F3");
                    mForm.textBoxSnrZ.Text = NpConverter.CheckDoubleAndConvert(Output.GetFromDataset(mds, locName, "zkoord"), 0).ToString("F3");
                }
                catch(Exception)
                {
                }

                mForm.textBoxSnrDate.Text = Output.GetFromDataset(mds, locName, "ldateuser");

                string metaData = Output.GetFromDataset(mds, metaName, column);
                mForm.comboBoxSnrMetaData.EditValue = metaData;
                mForm.lastMetaData = metaData;
            }
            finally
            {
                if (mds != null)
                    mds.Dispose();
            }
            mForm.Validate();

        }

        /// <summary>
        /// Doubles single quotes so the value can be used inside a quoted literal
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

/*
 * Shows one grid row per location row of a given DataTable, holding the coordinates, the deepest
 * end depth and its end type, and the sounding columns that have values. The user can then export
 * the grid. The four-argument constructor builds these rows into the LocationId table of a typed
 * DataSet, which the designer binds to the grid. The Save button writes the grid as text, HTML or
 * Excel to a file chosen in a dialog shown through the DataHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Cyvovo.Beldalio.NPSoundings.Common;
using System.Data;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class ProjectStatisticsForm : Form
    {
        private IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControlProjectStatistics;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewProjectStatistics;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        /// <summary>
        /// Holds the typed data behind the grid; its LocationId table is the grid's DataMember.
        /// </summary>
        private ProjectStatisticsDataSet projectStatisticsDataSet;
        private GridColumn colX;
        private GridColumn colY;
        private GridColumn colZ;
        private GridColumn colInspectionTypes;
        private GridColumn colPointIds;
        private GridColumn colEndDepth;
        private GridColumn colEndType;
        private DataHandler dh;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectStatisticsForm));
            this.gridControlProjectStatistics = new DevExpress.XtraGrid.GridControl();
            this.projectStatisticsDataSet = new NPSoundingsEditor.ProjectStatisticsDataSet();
            this.gridViewProjectStatistics = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colX = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colZ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInspectionTypes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPointIds = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEndDepth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEndType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectStatisticsDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProjectStatistics)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlProjectStatistics
            // 
            this.gridControlProjectStatistics.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlProjectStatistics.DataMember = "LocationId";
            this.gridControlProjectStatistics.DataSource = this.projectStatisticsDataSet;
            this.gridControlProjectStatistics.Location = new System.Drawing.Point(12, 12);
            this.gridControlProjectStatistics.MainView = this.gridViewProjectStatistics;
            this.gridControlProjectStatistics.Name = "gridControlProjectStatistics";
            this.gridControlProjectStatistics.Size = new System.Drawing.Size(855, 499);
            this.gridControlProjectStatistics.TabIndex = 0;
            this.gridControlProjectStatistics.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewProjectStatistics});
            // 
            // projectStatisticsDataSet
            // 
            this.projectStatisticsDataSet.DataSetName = "ProjectStatisticsDataSet";
            this.projectStatisticsDataSet.Locale = new System.Globalization.CultureInfo("");
            this.projectStatisticsDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridViewProjectStatistics
            // 
            this.gridViewProjectStatistics.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colX,
            this.colY,
            this.colZ,
            this.colInspectionTypes,
            this.colPointIds,
            this.colEndDepth,
            this.colEndType});
            this.gridViewProjectStatistics.GridControl = this.gridControlProjectStatistics;
            this.gridViewProjectStatistics.Name = "gridViewProjectStatistics";
            this.gridViewProjectStatistics.OptionsBehavior.Editable = false;
            this.gridViewProjectStatistics.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewProjectStatistics.OptionsCustomization.AllowFilter = false;
            this.gridViewProjectStatistics.OptionsCustomization.AllowGroup = false;
            this.gridViewProjectStatistics.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewProjectStatistics.OptionsSelection.MultiSelect = true;
            this.gridViewProjectStatistics.OptionsView.ShowGroupPanel = false;
            // 
            // colX
            // 
            this.colX.DisplayFormat.FormatString = "F3";
            this.colX.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colX.FieldName = "X";
            this.colX.Name = "colX";
            this.colX.Visible = true;
            this.colX.VisibleIndex = 0;
            // 
            // colY
            // 
            this.colY.DisplayFormat.FormatString = "F3";
            this.colY.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colY.FieldName = "Y";
            this.colY.Name = "colY";
            this.colY.Visible = true;
            this.colY.VisibleIndex = 1;
            // 
            // colZ
            // 
            this.colZ.DisplayFormat.FormatString = "F3";
            this.colZ.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colZ.FieldName = "Z";
            this.colZ.Name = "colZ";
            this.colZ.Visible = true;
            this.colZ.VisibleIndex = 2;
            // 
            // colInspectionTypes
            // 
            this.colInspectionTypes.Caption = "Tutkimustavat";
            this.colInspectionTypes.FieldName = "InspectionTypes";
            this.colInspectionTypes.Name = "colInspectionTypes";
            this.colInspectionTypes.Visible = true;
            this.colInspectionTypes.VisibleIndex = 3;
            // 
            // colPointIds
            // 
            this.colPointIds.Caption = "Pistetunnukset";
            this.colPointIds.FieldName = "PointIds";
            this.colPointIds.Name = "colPointIds";
            this.colPointIds.Visible = true;
            this.colPointIds.VisibleIndex = 4;
            // 
            // colEndDepth
            // 
            this.colEndDepth.Caption = "Päättymissyvyys";
            this.colEndDepth.DisplayFormat.FormatString = "F2";
            this.colEndDepth.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colEndDepth.FieldName = "EndDepth";
            this.colEndDepth.Name = "colEndDepth";
            this.colEndDepth.ToolTip = "Syvimmän tutkimuksen päättymissyvyys";
            this.colEndDepth.Visible = true;
            this.colEndDepth.VisibleIndex = 5;
            // 
            // colEndType
            // 
            this.colEndType.Caption = "Päättymistapa";
            this.colEndType.FieldName = "EndType";
            this.colEndType.Name = "colEndType";
            this.colEndType.ToolTip = "Syvimmän tutkimuksen päättymistapa";
            this.colEndType.Visible = true;
            this.colEndType.VisibleIndex = 6;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonClose.Location = new System.Drawing.Point(792, 517);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonClose.TabIndex = 1;
            this.simpleButtonClose.Text = "Sulje";
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonSave.Location = new System.Drawing.Point(12, 517);
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonSave.TabIndex = 2;
            this.simpleButtonSave.Text = "Tallenna";
            this.simpleButtonSave.Click += new System.EventHandler(this.simpleButtonSave_Click);
            // 
            // ProjectStatisticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 552);
            this.Controls.Add(this.simpleButtonSave);
            this.Controls.Add(this.simpleButtonClose);
            this.Controls.Add(this.gridControlProjectStatistics);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjectStatisticsForm";
            this.Text = "Projektin tiedot";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectStatisticsDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProjectStatistics)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Default file name offered by the save dialog.
        /// </summary>
        private string projectName = "";

        public ProjectStatisticsForm()
        {
            InitializeComponent();
        }

        public ProjectStatisticsForm(string projectName, DataTable soWlocationDt, SoundingTypeSelector sts, DataHandler dh)
            : this()
        {
            this.projectName = projectName;
            this.dh = dh;
            // The wait cursor and the grid's BeginInit/EndInit bracket the whole row-building
            // loop.
            Cursor.Current = Cursors.WaitCursor;
            gridControlProjectStatistics.BeginInit();
            projectStatisticsDataSet.Clear();
            foreach (DataRow row in soWlocationDt.Rows)
            {
                ProjectStatisticsDataSet.LocationIdRow locationIdRow = projectStatisticsDataSet.LocationId.NewLocationIdRow();
                // Coordinates are read from XKOORD, YKOORD and ZKOORD as strings and converted by
                // NpConverter.
                locationIdRow.X = NpConverter.StringToDecimal(row["XKOORD"].ToString());
                locationIdRow.Y = NpConverter.StringToDecimal(row["YKOORD"].ToString());
                locationIdRow.Z = NpConverter.StringToDecimal(row["ZKOORD"].ToString());
                // Defaults are depth 0 and end type MS, so a row with no positive depth column
                // keeps both.
                locationIdRow.EndDepth = 0;
                locationIdRow.EndType = "MS";
                locationIdRow.PointIds = "";
                locationIdRow.InspectionTypes = "";
                List<string> inspectionTypes = new List<string>();
                List<string> pointIds = new List<string>();
                foreach (DataColumn column in row.Table.Columns)
                {
                    // Each non-null column ending in _SY is a depth, and only a strictly greater
                    // depth replaces the current one, so ties keep the earlier column. The end
                    // type comes from the matching _PT column, for example ABC_SY maps to ABC_PT;
                    // if that column is null, the previous EndType stays. With 3.5 in A_SY and 7.2
                    // in B_SY, EndDepth becomes 7.2 with the end type from B_PT.
                    if (column.ColumnName.EndsWith("_SY") && !row.IsNull(column))
                    {
                        decimal syvyys = NpConverter.StringToDecimal(row[column].ToString());
                        if (syvyys > locationIdRow.EndDepth)
                        {
                            locationIdRow.EndDepth = syvyys;
                            string endTypeColumnName = column.ColumnName.Substring(0, column.ColumnName.Length - 3) + "_PT";
                            if (!row.IsNull(endTypeColumnName))
                            {
                                locationIdRow.EndType = sts.GetEndTypeString(row[endTypeColumnName].ToString());
                            }
                        }
                    }
                    // A column whose lower-case name is a key of sts.Soundings and that holds a
                    // value adds its upper-case name and its value at the same position. The two
                    // comma-joined lists therefore pair up in column order.
                    if (sts.Soundings.ContainsKey(column.ColumnName.ToLower()) && !row.IsNull(column.ColumnName))
                    {
                        inspectionTypes.Add(column.ColumnName.ToUpper());
                        pointIds.Add(row[column].ToString());
                    }
                }
                locationIdRow.InspectionTypes = String.Join(",", inspectionTypes.ToArray());
                locationIdRow.PointIds = String.Join(",", pointIds.ToArray());
                projectStatisticsDataSet.LocationId.AddLocationIdRow(locationIdRow);
            }
            gridControlProjectStatistics.EndInit();
            Cursor.Current = Cursors.Default;
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = projectName;
            sfd.Filter = "Vain teksti (*.txt)|*.txt|Web-sivu (*.htm)|*.htm|Excel-työkirja (*.xls)|*.xls";

            if (dh.topMostDisabler.ShowDialog(sfd) == DialogResult.OK)
            {
                try
                {
                    // FilterIndex is 1-based and follows the filter order: 1 is text, 2 is HTML
                    // and 3 is Excel.
                    if (sfd.FilterIndex == 1)
                    {
                        gridViewProjectStatistics.ExportToText(sfd.FileName);
                    }
                    if (sfd.FilterIndex == 2)
                    {
                        gridViewProjectStatistics.ExportToHtml(sfd.FileName);
                    }
                    if (sfd.FilterIndex == 3)
                    {
                        gridViewProjectStatistics.ExportToXls(sfd.FileName);
                    }
                }
                catch (Exception ex)
                {
                    // Export failures are shown with the exception message instead of being
                    // thrown, and the dialog is disposed after both success and failure.
                    MessageBox.Show("Tiedoston kirjoitus ei onnistunut.\n\nVirheilmoitus:" + ex.Message);
                }
            }
            sfd.Dispose();
        }        
    }
}

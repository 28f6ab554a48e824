using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class TransferFileReaderWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferFileReaderWizard));
            this.wizard1 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Wizard();
            this.wpDbCheck = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.checkEditAllowInsertingMeasuresForVp = new DevExpress.XtraEditors.CheckEdit();
            this.btnDbCheckSave = new DevExpress.XtraEditors.SimpleButton();
            this.gcDbCheck = new DevExpress.XtraGrid.GridControl();
            this.gvDbCheck = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndType2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.header4 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpDbConfirm = new Gui.Wizard.WizardPage();
            this.labelNrDrillingsToDb = new System.Windows.Forms.Label();
            this.header7 = new Gui.Wizard.Header();
            this.wpDbSoilCheck = new Gui.Wizard.WizardPage();
            this.gcSoilCheck = new DevExpress.XtraGrid.GridControl();
            this.gvSoilCheck = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn35 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn36 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.header9 = new Gui.Wizard.Header();
            this.wpDbProgress = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.btnStopCheck = new DevExpress.XtraEditors.SimpleButton();
            this.progressBarControlDbCheck = new DevExpress.XtraEditors.ProgressBarControl();
            this.header5 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpDbSelection = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.labelWarning = new System.Windows.Forms.Label();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.btnNewMetaData = new DevExpress.XtraEditors.SimpleButton();
            this.luMetadata = new DevExpress.XtraEditors.LookUpEdit();
            this.btnNewProject = new DevExpress.XtraEditors.SimpleButton();
            this.label4 = new System.Windows.Forms.Label();
            this.cbTargetProject = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.headerDbSelection = new Gui.Wizard.Header();
            this.wpTransferFileCheck = new Gui.Wizard.WizardPage();
            this.simpleButtonCheckSelected = new DevExpress.XtraEditors.SimpleButton();
            this.labelSelectedCount = new System.Windows.Forms.Label();
            this.btnClearSelection = new DevExpress.XtraEditors.SimpleButton();
            this.btnChooseAll = new DevExpress.XtraEditors.SimpleButton();
            this.gcDrillings = new DevExpress.XtraGrid.GridControl();
            this.gvDrillings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditShowDetails = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndType1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSelectedForTransfer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEditSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.header2 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpInputFileCheckResults = new Gui.Wizard.WizardPage();
            this.simpleButtonInputFileCheckOpenOriginal = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonInputFileCheckOpenChecked = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonInputFileCheckSave = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlDroppedLines = new DevExpress.XtraGrid.GridControl();
            this.gridViewDroppedLines = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLine = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.header10 = new Gui.Wizard.Header();
            this.wpInputFileCheckProgress = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.progressBarControlTekCheck = new DevExpress.XtraEditors.ProgressBarControl();
            this.header8 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpInputFileSelection = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.checkEditAllowDuplicateDepths = new DevExpress.XtraEditors.CheckEdit();
            this.labelCoordinateSystem = new System.Windows.Forms.Label();
            this.checkEditUsePtunnus2AsPrimary = new DevExpress.XtraEditors.CheckEdit();
            this.labelInfraVersion = new System.Windows.Forms.Label();
            this.teTransferFile = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelExample = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.deMissingDate = new DevExpress.XtraEditors.DateEdit();
            this.teMissingWorkNumber = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.spinEditMissingID = new DevExpress.XtraEditors.SpinEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.teMissingIDBegin = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.header1 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpFinish = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.infoContainer2 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.InfoContainer();
            this.labelDrillingCount = new System.Windows.Forms.Label();
            this.simpleButtonSaveLogFile = new DevExpress.XtraEditors.SimpleButton();
            this.wpDbTransferErrors = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.btnDbErrorsSave = new DevExpress.XtraEditors.SimpleButton();
            this.gcDbErrors = new DevExpress.XtraGrid.GridControl();
            this.gvDbErrors = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn22 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn23 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn24 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn25 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn26 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn27 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn28 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndType3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn30 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.header3 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.wpToDbProgress = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.WizardPage();
            this.lbDbProgress = new DevExpress.XtraEditors.ListBoxControl();
            this.btnStopTransfer = new DevExpress.XtraEditors.SimpleButton();
            this.progressBarDbInsert = new DevExpress.XtraEditors.ProgressBarControl();
            this.header6 = new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.wizard1.SuspendLayout();
            this.wpDbCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowInsertingMeasuresForVp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDbCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDbCheck)).BeginInit();
            this.wpDbConfirm.SuspendLayout();
            this.wpDbSoilCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSoilCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSoilCheck)).BeginInit();
            this.wpDbProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlDbCheck.Properties)).BeginInit();
            this.wpDbSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.luMetadata.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTargetProject.Properties)).BeginInit();
            this.wpTransferFileCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDrillings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDrillings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditShowDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).BeginInit();
            this.wpInputFileCheckResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDroppedLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDroppedLines)).BeginInit();
            this.wpInputFileCheckProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlTekCheck.Properties)).BeginInit();
            this.wpInputFileSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowDuplicateDepths.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePtunnus2AsPrimary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTransferFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deMissingDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deMissingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMissingWorkNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMissingID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMissingIDBegin.Properties)).BeginInit();
            this.wpFinish.SuspendLayout();
            this.infoContainer2.SuspendLayout();
            this.wpDbTransferErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDbErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDbErrors)).BeginInit();
            this.wpToDbProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbDbProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarDbInsert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // wizard1
            // 
            this.wizard1.Controls.Add(this.wpInputFileSelection);
            this.wizard1.Controls.Add(this.wpFinish);
            this.wizard1.Controls.Add(this.wpDbTransferErrors);
            this.wizard1.Controls.Add(this.wpToDbProgress);
            this.wizard1.Controls.Add(this.wpDbConfirm);
            this.wizard1.Controls.Add(this.wpDbCheck);
            this.wizard1.Controls.Add(this.wpDbSoilCheck);
            this.wizard1.Controls.Add(this.wpDbProgress);
            this.wizard1.Controls.Add(this.wpDbSelection);
            this.wizard1.Controls.Add(this.wpTransferFileCheck);
            this.wizard1.Controls.Add(this.wpInputFileCheckResults);
            this.wizard1.Controls.Add(this.wpInputFileCheckProgress);
            this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wizard1.Location = new System.Drawing.Point(0, 0);
            this.wizard1.Name = "wizard1";
            this.wizard1.Pages.AddRange(new Gui.Wizard.WizardPage[] {
            this.wpInputFileSelection,
            this.wpInputFileCheckProgress,
            this.wpInputFileCheckResults,
            this.wpTransferFileCheck,
            this.wpDbSelection,
            this.wpDbProgress,
            this.wpDbSoilCheck,
            this.wpDbCheck,
            this.wpDbConfirm,
            this.wpToDbProgress,
            this.wpDbTransferErrors,
            this.wpFinish});
            this.wizard1.Size = new System.Drawing.Size(736, 388);
            this.wizard1.TabIndex = 0;
            this.wizard1.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard1_CloseFromCancel);
            this.wizard1.Load += new System.EventHandler(this.wizard1_Load);
            // 
            // wpDbCheck
            // 
            this.wpDbCheck.Controls.Add(this.checkEditAllowInsertingMeasuresForVp);
            this.wpDbCheck.Controls.Add(this.btnDbCheckSave);
            this.wpDbCheck.Controls.Add(this.gcDbCheck);
            this.wpDbCheck.Controls.Add(this.header4);
            this.wpDbCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbCheck.IsFinishPage = false;
            this.wpDbCheck.Location = new System.Drawing.Point(0, 0);
            this.wpDbCheck.Name = "wpDbCheck";
            this.wpDbCheck.Size = new System.Drawing.Size(736, 340);
            this.wpDbCheck.TabIndex = 5;
            this.wpDbCheck.ShowFromBack += new System.EventHandler(this.wpDbCheck_ShowFromBack);
            this.wpDbCheck.ShowFromNext += new System.EventHandler(this.wpDbCheck_ShowFromNext);
            // 
            // checkEditAllowInsertingMeasuresForVp
            // 
            this.checkEditAllowInsertingMeasuresForVp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditAllowInsertingMeasuresForVp.Location = new System.Drawing.Point(570, 317);
            this.checkEditAllowInsertingMeasuresForVp.Name = "checkEditAllowInsertingMeasuresForVp";
            this.checkEditAllowInsertingMeasuresForVp.Properties.Caption = "Salli havaintojen lisäys";
            this.checkEditAllowInsertingMeasuresForVp.Size = new System.Drawing.Size(158, 18);
            this.checkEditAllowInsertingMeasuresForVp.TabIndex = 15;
            this.checkEditAllowInsertingMeasuresForVp.ToolTip = "Salli uusien havaintojen lisäys (VP, VO, VK, VPK, HV)";
            // 
            // btnDbCheckSave
            // 
            this.btnDbCheckSave.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnDbCheckSave.Location = new System.Drawing.Point(8, 312);
            this.btnDbCheckSave.Name = "btnDbCheckSave";
            this.btnDbCheckSave.Size = new System.Drawing.Size(75, 23);
            this.btnDbCheckSave.TabIndex = 6;
            this.btnDbCheckSave.Text = "Tallenna..";
            this.btnDbCheckSave.Click += new System.EventHandler(this.btnDbCheckSave_Click);
            // 
            // gcDbCheck
            // 
            this.gcDbCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDbCheck.Location = new System.Drawing.Point(8, 72);
            this.gcDbCheck.MainView = this.gvDbCheck;
            this.gcDbCheck.Name = "gcDbCheck";
            this.gcDbCheck.Size = new System.Drawing.Size(720, 232);
            this.gcDbCheck.TabIndex = 2;
            this.gcDbCheck.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDbCheck});
            // 
            // gvDbCheck
            // 
            this.gvDbCheck.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn18,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn20,
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumnEndType2,
            this.gridColumn16});
            this.gvDbCheck.GridControl = this.gcDbCheck;
            this.gvDbCheck.Name = "gvDbCheck";
            this.gvDbCheck.OptionsCustomization.AllowColumnMoving = false;
            this.gvDbCheck.OptionsCustomization.AllowFilter = false;
            this.gvDbCheck.OptionsCustomization.AllowGroup = false;
            this.gvDbCheck.OptionsMenu.EnableColumnMenu = false;
            this.gvDbCheck.OptionsMenu.EnableFooterMenu = false;
            this.gvDbCheck.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvDbCheck.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvDbCheck.OptionsView.ShowGroupPanel = false;
            this.gvDbCheck.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn9, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn18
            // 
            this.gridColumn18.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn18.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn18.Caption = "Syy";
            this.gridColumn18.FieldName = "CheckReason";
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.ReadOnly = true;
            this.gridColumn18.Visible = true;
            this.gridColumn18.VisibleIndex = 0;
            this.gridColumn18.Width = 53;
            // 
            // gridColumn9
            // 
            this.gridColumn9.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn9.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn9.Caption = "Tutkimuslaji";
            this.gridColumn9.FieldName = "InspectionType";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.ReadOnly = true;
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 1;
            this.gridColumn9.Width = 85;
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn10.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn10.Caption = "Pistetunnus";
            this.gridColumn10.FieldName = "PTUNNUS";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.ReadOnly = true;
            this.gridColumn10.Visible = true;
            this.gridColumn10.VisibleIndex = 3;
            this.gridColumn10.Width = 66;
            // 
            // gridColumn11
            // 
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn11.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn11.Caption = "Työnumero";
            this.gridColumn11.FieldName = "LAHDETYO";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.ReadOnly = true;
            this.gridColumn11.Visible = true;
            this.gridColumn11.VisibleIndex = 4;
            this.gridColumn11.Width = 66;
            // 
            // gridColumn20
            // 
            this.gridColumn20.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn20.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn20.Caption = "SNR";
            this.gridColumn20.FieldName = "SNR";
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.ReadOnly = true;
            this.gridColumn20.Visible = true;
            this.gridColumn20.VisibleIndex = 2;
            // 
            // gridColumn12
            // 
            this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn12.Caption = "X";
            this.gridColumn12.DisplayFormat.FormatString = "0.000";
            this.gridColumn12.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn12.FieldName = "XKOORD";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.ReadOnly = true;
            this.gridColumn12.Visible = true;
            this.gridColumn12.VisibleIndex = 5;
            this.gridColumn12.Width = 66;
            // 
            // gridColumn13
            // 
            this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn13.Caption = "Y";
            this.gridColumn13.DisplayFormat.FormatString = "0.000";
            this.gridColumn13.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn13.FieldName = "YKOORD";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.ReadOnly = true;
            this.gridColumn13.Visible = true;
            this.gridColumn13.VisibleIndex = 6;
            this.gridColumn13.Width = 66;
            // 
            // gridColumn14
            // 
            this.gridColumn14.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn14.Caption = "Z";
            this.gridColumn14.DisplayFormat.FormatString = "0.000";
            this.gridColumn14.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn14.FieldName = "ZKOORD";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.ReadOnly = true;
            this.gridColumn14.Visible = true;
            this.gridColumn14.VisibleIndex = 7;
            this.gridColumn14.Width = 66;
            // 
            // gridColumnEndType2
            // 
            this.gridColumnEndType2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEndType2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnEndType2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType2.Caption = "Päättymistapa";
            this.gridColumnEndType2.FieldName = "EndType";
            this.gridColumnEndType2.Name = "gridColumnEndType2";
            this.gridColumnEndType2.OptionsColumn.ReadOnly = true;
            this.gridColumnEndType2.Visible = true;
            this.gridColumnEndType2.VisibleIndex = 8;
            this.gridColumnEndType2.Width = 82;
            // 
            // gridColumn16
            // 
            this.gridColumn16.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn16.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn16.Caption = "Päivämäärä";
            this.gridColumn16.FieldName = "TUTKPVM";
            this.gridColumn16.Name = "gridColumn16";
            this.gridColumn16.OptionsColumn.ReadOnly = true;
            this.gridColumn16.Visible = true;
            this.gridColumn16.VisibleIndex = 9;
            this.gridColumn16.Width = 81;
            // 
            // header4
            // 
            this.header4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header4.BackColor = System.Drawing.SystemColors.Control;
            this.header4.CausesValidation = false;
            this.header4.Description = "Seuraavien tutkimusten siirto tietokantaan ei onnistu. Joko tutkimus on jo tietok" +
                "annassa samassa sijainnissa tai tutkimuslajia ei tueta tietokannassa.";
            this.header4.Image = ((System.Drawing.Image)(resources.GetObject("header4.Image")));
            this.header4.Location = new System.Drawing.Point(0, 0);
            this.header4.Name = "header4";
            this.header4.Size = new System.Drawing.Size(736, 64);
            this.header4.TabIndex = 1;
            this.header4.Title = "Tietokantaan vienti ei onnistu";
            // 
            // wpDbConfirm
            // 
            this.wpDbConfirm.Controls.Add(this.labelNrDrillingsToDb);
            this.wpDbConfirm.Controls.Add(this.header7);
            this.wpDbConfirm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbConfirm.IsFinishPage = false;
            this.wpDbConfirm.Location = new System.Drawing.Point(0, 0);
            this.wpDbConfirm.Name = "wpDbConfirm";
            this.wpDbConfirm.Size = new System.Drawing.Size(736, 340);
            this.wpDbConfirm.TabIndex = 9;
            this.wpDbConfirm.ShowFromNext += new System.EventHandler(this.wpDbConfirm_ShowFromNext);
            // 
            // labelNrDrillingsToDb
            // 
            this.labelNrDrillingsToDb.Location = new System.Drawing.Point(8, 88);
            this.labelNrDrillingsToDb.Name = "labelNrDrillingsToDb";
            this.labelNrDrillingsToDb.Size = new System.Drawing.Size(536, 88);
            this.labelNrDrillingsToDb.TabIndex = 3;
            this.labelNrDrillingsToDb.Text = "Placeholder";
            // 
            // header7
            // 
            this.header7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header7.BackColor = System.Drawing.SystemColors.Control;
            this.header7.CausesValidation = false;
            this.header7.Description = "Aloita vienti tietokantaan valitsemalla \"Seuraava\".";
            this.header7.Image = ((System.Drawing.Image)(resources.GetObject("header7.Image")));
            this.header7.Location = new System.Drawing.Point(0, 0);
            this.header7.Name = "header7";
            this.header7.Size = new System.Drawing.Size(736, 64);
            this.header7.TabIndex = 2;
            this.header7.Title = "Viennin aloitus";
            // 
            // wpDbSoilCheck
            // 
            this.wpDbSoilCheck.Controls.Add(this.gcSoilCheck);
            this.wpDbSoilCheck.Controls.Add(this.header9);
            this.wpDbSoilCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbSoilCheck.IsFinishPage = false;
            this.wpDbSoilCheck.Location = new System.Drawing.Point(0, 0);
            this.wpDbSoilCheck.Name = "wpDbSoilCheck";
            this.wpDbSoilCheck.Size = new System.Drawing.Size(736, 340);
            this.wpDbSoilCheck.TabIndex = 12;
            this.wpDbSoilCheck.CloseFromNext += new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.PageEventHandler(this.wpDbSoilCheck_CloseFromNext);
            this.wpDbSoilCheck.ShowFromBack += new System.EventHandler(this.wpDbSoilCheck_ShowFromBack);
            this.wpDbSoilCheck.ShowFromNext += new System.EventHandler(this.wpDbSoilCheck_ShowFromNext);
            // 
            // gcSoilCheck
            // 
            this.gcSoilCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcSoilCheck.Location = new System.Drawing.Point(16, 80);
            this.gcSoilCheck.MainView = this.gvSoilCheck;
            this.gcSoilCheck.Name = "gcSoilCheck";
            this.gcSoilCheck.Size = new System.Drawing.Size(368, 240);
            this.gcSoilCheck.TabIndex = 3;
            this.gcSoilCheck.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSoilCheck});
            // 
            // gvSoilCheck
            // 
            this.gvSoilCheck.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn35,
            this.gridColumn36});
            this.gvSoilCheck.GridControl = this.gcSoilCheck;
            this.gvSoilCheck.Name = "gvSoilCheck";
            this.gvSoilCheck.OptionsCustomization.AllowColumnMoving = false;
            this.gvSoilCheck.OptionsCustomization.AllowFilter = false;
            this.gvSoilCheck.OptionsCustomization.AllowGroup = false;
            this.gvSoilCheck.OptionsMenu.EnableColumnMenu = false;
            this.gvSoilCheck.OptionsMenu.EnableFooterMenu = false;
            this.gvSoilCheck.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSoilCheck.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvSoilCheck.OptionsView.ShowGroupPanel = false;
            this.gvSoilCheck.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn35, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn35
            // 
            this.gridColumn35.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn35.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn35.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn35.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn35.Caption = "Maalaji";
            this.gridColumn35.FieldName = "SoilType";
            this.gridColumn35.Name = "gridColumn35";
            this.gridColumn35.OptionsColumn.AllowEdit = false;
            this.gridColumn35.OptionsColumn.ReadOnly = true;
            this.gridColumn35.Visible = true;
            this.gridColumn35.VisibleIndex = 0;
            this.gridColumn35.Width = 87;
            // 
            // gridColumn36
            // 
            this.gridColumn36.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn36.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn36.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn36.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn36.Caption = "Korvaava maalaji";
            this.gridColumn36.FieldName = "Replacement";
            this.gridColumn36.Name = "gridColumn36";
            this.gridColumn36.Visible = true;
            this.gridColumn36.VisibleIndex = 1;
            this.gridColumn36.Width = 73;
            // 
            // header9
            // 
            this.header9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header9.BackColor = System.Drawing.SystemColors.Control;
            this.header9.CausesValidation = false;
            this.header9.Description = "Seuraaville maalajeille ei ole määritelty symboleja tietokannassa.";
            this.header9.Image = ((System.Drawing.Image)(resources.GetObject("header9.Image")));
            this.header9.Location = new System.Drawing.Point(0, 0);
            this.header9.Name = "header9";
            this.header9.Size = new System.Drawing.Size(736, 64);
            this.header9.TabIndex = 2;
            this.header9.Title = "Maalajit";
            // 
            // wpDbProgress
            // 
            this.wpDbProgress.Controls.Add(this.btnStopCheck);
            this.wpDbProgress.Controls.Add(this.progressBarControlDbCheck);
            this.wpDbProgress.Controls.Add(this.header5);
            this.wpDbProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbProgress.IsFinishPage = false;
            this.wpDbProgress.Location = new System.Drawing.Point(0, 0);
            this.wpDbProgress.Name = "wpDbProgress";
            this.wpDbProgress.Size = new System.Drawing.Size(736, 340);
            this.wpDbProgress.TabIndex = 6;
            this.wpDbProgress.ShowFromBack += new System.EventHandler(this.wpDbProgress_ShowFromBack);
            this.wpDbProgress.ShowFromNext += new System.EventHandler(this.wpDbProgress_ShowFromNext);
            // 
            // btnStopCheck
            // 
            this.btnStopCheck.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnStopCheck.Location = new System.Drawing.Point(640, 294);
            this.btnStopCheck.Name = "btnStopCheck";
            this.btnStopCheck.Size = new System.Drawing.Size(80, 23);
            this.btnStopCheck.TabIndex = 6;
            this.btnStopCheck.Text = "Keskeytä";
            this.btnStopCheck.Click += new System.EventHandler(this.btnStopCheck_Click);
            // 
            // progressBarControlDbCheck
            // 
            this.progressBarControlDbCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControlDbCheck.Location = new System.Drawing.Point(32, 294);
            this.progressBarControlDbCheck.Name = "progressBarControlDbCheck";
            this.progressBarControlDbCheck.Properties.ShowTitle = true;
            this.progressBarControlDbCheck.Size = new System.Drawing.Size(600, 24);
            this.progressBarControlDbCheck.TabIndex = 5;
            // 
            // header5
            // 
            this.header5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header5.BackColor = System.Drawing.SystemColors.Control;
            this.header5.CausesValidation = false;
            this.header5.Description = "Tarkistetaan tietokantaan siirron mahdolliset ongelmat.";
            this.header5.Image = ((System.Drawing.Image)(resources.GetObject("header5.Image")));
            this.header5.Location = new System.Drawing.Point(0, 0);
            this.header5.Name = "header5";
            this.header5.Size = new System.Drawing.Size(736, 64);
            this.header5.TabIndex = 1;
            this.header5.Title = "Tietokantaan viennin tarkistus";
            // 
            // wpDbSelection
            // 
            this.wpDbSelection.Controls.Add(this.labelWarning);
            this.wpDbSelection.Controls.Add(this.pictureBoxWarning);
            this.wpDbSelection.Controls.Add(this.btnNewMetaData);
            this.wpDbSelection.Controls.Add(this.luMetadata);
            this.wpDbSelection.Controls.Add(this.btnNewProject);
            this.wpDbSelection.Controls.Add(this.label4);
            this.wpDbSelection.Controls.Add(this.cbTargetProject);
            this.wpDbSelection.Controls.Add(this.label1);
            this.wpDbSelection.Controls.Add(this.headerDbSelection);
            this.wpDbSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbSelection.IsFinishPage = false;
            this.wpDbSelection.Location = new System.Drawing.Point(0, 0);
            this.wpDbSelection.Name = "wpDbSelection";
            this.wpDbSelection.Size = new System.Drawing.Size(736, 340);
            this.wpDbSelection.TabIndex = 4;
            this.wpDbSelection.CloseFromNext += new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.PageEventHandler(this.wpDbSelection_CloseFromNext);
            this.wpDbSelection.ShowFromNext += new System.EventHandler(this.wpDbSelection_ShowFromNext);
            // 
            // labelWarning
            // 
            this.labelWarning.ForeColor = System.Drawing.Color.Red;
            this.labelWarning.Location = new System.Drawing.Point(380, 87);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(322, 114);
            this.labelWarning.TabIndex = 9;
            this.labelWarning.Text = "labelWarning";
            this.labelWarning.Visible = false;
            // 
            // pictureBoxWarning
            // 
            this.pictureBoxWarning.Location = new System.Drawing.Point(342, 87);
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWarning.TabIndex = 8;
            this.pictureBoxWarning.TabStop = false;
            this.pictureBoxWarning.Visible = false;
            // 
            // btnNewMetaData
            // 
            this.btnNewMetaData.Location = new System.Drawing.Point(280, 120);
            this.btnNewMetaData.Name = "btnNewMetaData";
            this.btnNewMetaData.Size = new System.Drawing.Size(56, 23);
            this.btnNewMetaData.TabIndex = 7;
            this.btnNewMetaData.Text = "Uusi..";
            this.btnNewMetaData.Click += new System.EventHandler(this.btnNewMetaData_Click);
            // 
            // luMetadata
            // 
            this.luMetadata.Location = new System.Drawing.Point(136, 120);
            this.luMetadata.Name = "luMetadata";
            this.luMetadata.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.luMetadata.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("METATUNNUS", "Tunnus", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TOIMITTAJA", "Toimittaja"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("VASTUUHENKILO", "Vastuuhenkilö")});
            this.luMetadata.Properties.DropDownRows = 15;
            this.luMetadata.Properties.NullText = "Valitse..";
            this.luMetadata.Properties.PopupWidth = 300;
            this.luMetadata.Size = new System.Drawing.Size(128, 20);
            this.luMetadata.TabIndex = 6;
            // 
            // btnNewProject
            // 
            this.btnNewProject.Location = new System.Drawing.Point(280, 87);
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.Size = new System.Drawing.Size(56, 23);
            this.btnNewProject.TabIndex = 5;
            this.btnNewProject.Text = "Uusi..";
            this.btnNewProject.Click += new System.EventHandler(this.btnNewProject_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(24, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 23);
            this.label4.TabIndex = 3;
            this.label4.Text = "Metadata:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTargetProject
            // 
            this.cbTargetProject.EditValue = "Valitse..";
            this.cbTargetProject.Location = new System.Drawing.Point(136, 88);
            this.cbTargetProject.Name = "cbTargetProject";
            this.cbTargetProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTargetProject.Properties.DropDownRows = 15;
            this.cbTargetProject.Properties.ImmediatePopup = true;
            this.cbTargetProject.Properties.Sorted = true;
            this.cbTargetProject.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbTargetProject.Size = new System.Drawing.Size(128, 20);
            this.cbTargetProject.TabIndex = 2;
            this.cbTargetProject.SelectedIndexChanged += new System.EventHandler(this.cbTargetProject_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Kohdeprojekti:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // headerDbSelection
            // 
            this.headerDbSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerDbSelection.BackColor = System.Drawing.SystemColors.Control;
            this.headerDbSelection.CausesValidation = false;
            this.headerDbSelection.Description = "Valitse projekti, johon siirrettävät tutkimukset lisätään. Valitse käytettävät o" +
                "minaisuustiedot.";
            this.headerDbSelection.Image = ((System.Drawing.Image)(resources.GetObject("headerDbSelection.Image")));
            this.headerDbSelection.Location = new System.Drawing.Point(0, 0);
            this.headerDbSelection.Name = "headerDbSelection";
            this.headerDbSelection.Size = new System.Drawing.Size(736, 64);
            this.headerDbSelection.TabIndex = 0;
            this.headerDbSelection.Title = "Tietokantaan vienti Infra -pohjatutkimusformaatti xxxxxx";
            // 
            // wpTransferFileCheck
            // 
            this.wpTransferFileCheck.Controls.Add(this.simpleButtonCheckSelected);
            this.wpTransferFileCheck.Controls.Add(this.labelSelectedCount);
            this.wpTransferFileCheck.Controls.Add(this.btnClearSelection);
            this.wpTransferFileCheck.Controls.Add(this.btnChooseAll);
            this.wpTransferFileCheck.Controls.Add(this.gcDrillings);
            this.wpTransferFileCheck.Controls.Add(this.header2);
            this.wpTransferFileCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpTransferFileCheck.IsFinishPage = false;
            this.wpTransferFileCheck.Location = new System.Drawing.Point(0, 0);
            this.wpTransferFileCheck.Name = "wpTransferFileCheck";
            this.wpTransferFileCheck.Size = new System.Drawing.Size(736, 340);
            this.wpTransferFileCheck.TabIndex = 3;
            this.wpTransferFileCheck.ShowFromNext += new System.EventHandler(this.wpTransferFileCheck_ShowFromNext);
            // 
            // simpleButtonCheckSelected
            // 
            this.simpleButtonCheckSelected.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.simpleButtonCheckSelected.Location = new System.Drawing.Point(126, 306);
            this.simpleButtonCheckSelected.Name = "simpleButtonCheckSelected";
            this.simpleButtonCheckSelected.Size = new System.Drawing.Size(104, 23);
            this.simpleButtonCheckSelected.TabIndex = 5;
            this.simpleButtonCheckSelected.Text = "Valitse maalatut";
            this.simpleButtonCheckSelected.Click += new System.EventHandler(this.simpleButtonCheckSelected_Click);
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.labelSelectedCount.Location = new System.Drawing.Point(346, 306);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(374, 18);
            this.labelSelectedCount.TabIndex = 4;
            this.labelSelectedCount.Text = "Valittu 0 / 0";
            this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClearSelection
            // 
            this.btnClearSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearSelection.Location = new System.Drawing.Point(236, 306);
            this.btnClearSelection.Name = "btnClearSelection";
            this.btnClearSelection.Size = new System.Drawing.Size(104, 23);
            this.btnClearSelection.TabIndex = 3;
            this.btnClearSelection.Text = "Tyhjennä valinnat";
            this.btnClearSelection.Click += new System.EventHandler(this.btnClearSelection_Click);
            // 
            // btnChooseAll
            // 
            this.btnChooseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChooseAll.Location = new System.Drawing.Point(16, 306);
            this.btnChooseAll.Name = "btnChooseAll";
            this.btnChooseAll.Size = new System.Drawing.Size(104, 23);
            this.btnChooseAll.TabIndex = 2;
            this.btnChooseAll.Text = "Valitse kaikki";
            this.btnChooseAll.Click += new System.EventHandler(this.btnChooseAll_Click);
            // 
            // gcDrillings
            // 
            this.gcDrillings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDrillings.Location = new System.Drawing.Point(16, 72);
            this.gcDrillings.MainView = this.gvDrillings;
            this.gcDrillings.Name = "gcDrillings";
            this.gcDrillings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEditShowDetails,
            this.repositoryItemCheckEditSelected});
            this.gcDrillings.Size = new System.Drawing.Size(704, 226);
            this.gcDrillings.TabIndex = 1;
            this.gcDrillings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDrillings});
            // 
            // gvDrillings
            // 
            this.gvDrillings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn17,
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumnEndType1,
            this.gridColumn8,
            this.gridColumnSelectedForTransfer});
            this.gvDrillings.GridControl = this.gcDrillings;
            this.gvDrillings.Name = "gvDrillings";
            this.gvDrillings.OptionsCustomization.AllowColumnMoving = false;
            this.gvDrillings.OptionsCustomization.AllowFilter = false;
            this.gvDrillings.OptionsCustomization.AllowGroup = false;
            this.gvDrillings.OptionsMenu.EnableColumnMenu = false;
            this.gvDrillings.OptionsMenu.EnableFooterMenu = false;
            this.gvDrillings.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvDrillings.OptionsSelection.MultiSelect = true;
            this.gvDrillings.OptionsView.ShowGroupPanel = false;
            this.gvDrillings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn1, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvDrillings.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvDrillings_CellValueChanging);
            // 
            // gridColumn17
            // 
            this.gridColumn17.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn17.Caption = "Tiedot";
            this.gridColumn17.ColumnEdit = this.repositoryItemButtonEditShowDetails;
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.Visible = true;
            this.gridColumn17.VisibleIndex = 0;
            this.gridColumn17.Width = 45;
            // 
            // repositoryItemButtonEditShowDetails
            // 
            this.repositoryItemButtonEditShowDetails.AutoHeight = false;
            this.repositoryItemButtonEditShowDetails.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "...", 5, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "Näyttää tutkimuksen tiedot", null, null, false)});
            this.repositoryItemButtonEditShowDetails.Name = "repositoryItemButtonEditShowDetails";
            this.repositoryItemButtonEditShowDetails.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonEditShowDetails.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditShowDetails_ButtonClick);
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn1.Caption = "Tutkimuslaji";
            this.gridColumn1.FieldName = "InspectionType";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 80;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn2.Caption = "Pistetunnus";
            this.gridColumn2.FieldName = "PTUNNUS";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 3;
            this.gridColumn2.Width = 82;
            // 
            // gridColumn3
            // 
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn3.Caption = "Työnumero";
            this.gridColumn3.FieldName = "LAHDETYO";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 4;
            this.gridColumn3.Width = 77;
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn4.Caption = "X";
            this.gridColumn4.DisplayFormat.FormatString = "0.000";
            this.gridColumn4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn4.FieldName = "XKOORD";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 5;
            this.gridColumn4.Width = 63;
            // 
            // gridColumn5
            // 
            this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn5.Caption = "Y";
            this.gridColumn5.DisplayFormat.FormatString = "0.000";
            this.gridColumn5.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn5.FieldName = "YKOORD";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 6;
            this.gridColumn5.Width = 65;
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn6.Caption = "Z";
            this.gridColumn6.DisplayFormat.FormatString = "0.000";
            this.gridColumn6.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn6.FieldName = "ZKOORD";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 7;
            this.gridColumn6.Width = 64;
            // 
            // gridColumnEndType1
            // 
            this.gridColumnEndType1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEndType1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnEndType1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType1.Caption = "Päättymistapa";
            this.gridColumnEndType1.FieldName = "EndType";
            this.gridColumnEndType1.Name = "gridColumnEndType1";
            this.gridColumnEndType1.Visible = true;
            this.gridColumnEndType1.VisibleIndex = 8;
            this.gridColumnEndType1.Width = 87;
            // 
            // gridColumn8
            // 
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn8.Caption = "Päivämäärä";
            this.gridColumn8.FieldName = "TUTKPVM";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 9;
            this.gridColumn8.Width = 73;
            // 
            // gridColumnSelectedForTransfer
            // 
            this.gridColumnSelectedForTransfer.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnSelectedForTransfer.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnSelectedForTransfer.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnSelectedForTransfer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnSelectedForTransfer.Caption = "Siirretään";
            this.gridColumnSelectedForTransfer.FieldName = "Selected";
            this.gridColumnSelectedForTransfer.Name = "gridColumnSelectedForTransfer";
            this.gridColumnSelectedForTransfer.Visible = true;
            this.gridColumnSelectedForTransfer.VisibleIndex = 1;
            this.gridColumnSelectedForTransfer.Width = 54;
            // 
            // repositoryItemCheckEditSelected
            // 
            this.repositoryItemCheckEditSelected.AutoHeight = false;
            this.repositoryItemCheckEditSelected.Name = "repositoryItemCheckEditSelected";
            // 
            // header2
            // 
            this.header2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "Valitse siirrettävät tutkimukset. Tällä sivulla voit myös tarkistaa ja tarvittaes" +
                "sa muokata tietoja. Tiedot-painikkeella voit tarkistaa ja muokata mittaustietoja" +
                ".";
            this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
            this.header2.Location = new System.Drawing.Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new System.Drawing.Size(736, 64);
            this.header2.TabIndex = 0;
            this.header2.Title = "Siirrettävät tiedot";
            // 
            // wpInputFileCheckResults
            // 
            this.wpInputFileCheckResults.Controls.Add(this.simpleButtonInputFileCheckOpenOriginal);
            this.wpInputFileCheckResults.Controls.Add(this.simpleButtonInputFileCheckOpenChecked);
            this.wpInputFileCheckResults.Controls.Add(this.simpleButtonInputFileCheckSave);
            this.wpInputFileCheckResults.Controls.Add(this.gridControlDroppedLines);
            this.wpInputFileCheckResults.Controls.Add(this.header10);
            this.wpInputFileCheckResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpInputFileCheckResults.IsFinishPage = false;
            this.wpInputFileCheckResults.Location = new System.Drawing.Point(0, 0);
            this.wpInputFileCheckResults.Name = "wpInputFileCheckResults";
            this.wpInputFileCheckResults.Size = new System.Drawing.Size(736, 340);
            this.wpInputFileCheckResults.TabIndex = 13;
            this.wpInputFileCheckResults.ShowFromBack += new System.EventHandler(this.wpInputFileCheckResults_ShowFromBack);
            this.wpInputFileCheckResults.ShowFromNext += new System.EventHandler(this.wpInputFileCheckResults_ShowFromNext);
            // 
            // simpleButtonInputFileCheckOpenOriginal
            // 
            this.simpleButtonInputFileCheckOpenOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonInputFileCheckOpenOriginal.Location = new System.Drawing.Point(122, 300);
            this.simpleButtonInputFileCheckOpenOriginal.Name = "simpleButtonInputFileCheckOpenOriginal";
            this.simpleButtonInputFileCheckOpenOriginal.Size = new System.Drawing.Size(104, 23);
            this.simpleButtonInputFileCheckOpenOriginal.TabIndex = 8;
            this.simpleButtonInputFileCheckOpenOriginal.Text = "Avaa alkuperäinen";
            this.simpleButtonInputFileCheckOpenOriginal.Visible = false;
            // 
            // simpleButtonInputFileCheckOpenChecked
            // 
            this.simpleButtonInputFileCheckOpenChecked.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonInputFileCheckOpenChecked.Location = new System.Drawing.Point(232, 300);
            this.simpleButtonInputFileCheckOpenChecked.Name = "simpleButtonInputFileCheckOpenChecked";
            this.simpleButtonInputFileCheckOpenChecked.Size = new System.Drawing.Size(104, 23);
            this.simpleButtonInputFileCheckOpenChecked.TabIndex = 7;
            this.simpleButtonInputFileCheckOpenChecked.Text = "Avaa tarkistettu";
            this.simpleButtonInputFileCheckOpenChecked.Visible = false;
            // 
            // simpleButtonInputFileCheckSave
            // 
            this.simpleButtonInputFileCheckSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonInputFileCheckSave.Location = new System.Drawing.Point(12, 300);
            this.simpleButtonInputFileCheckSave.Name = "simpleButtonInputFileCheckSave";
            this.simpleButtonInputFileCheckSave.Size = new System.Drawing.Size(104, 23);
            this.simpleButtonInputFileCheckSave.TabIndex = 6;
            this.simpleButtonInputFileCheckSave.Text = "Tallenna...";
            this.simpleButtonInputFileCheckSave.Click += new System.EventHandler(this.simpleButtonInputFileCheckSave_Click);
            // 
            // gridControlDroppedLines
            // 
            this.gridControlDroppedLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlDroppedLines.Location = new System.Drawing.Point(12, 70);
            this.gridControlDroppedLines.MainView = this.gridViewDroppedLines;
            this.gridControlDroppedLines.Name = "gridControlDroppedLines";
            this.gridControlDroppedLines.Size = new System.Drawing.Size(712, 224);
            this.gridControlDroppedLines.TabIndex = 2;
            this.gridControlDroppedLines.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDroppedLines});
            // 
            // gridViewDroppedLines
            // 
            this.gridViewDroppedLines.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnOrder,
            this.gridColumnLine,
            this.gridColumnReason,
            this.gridColumnType});
            this.gridViewDroppedLines.GridControl = this.gridControlDroppedLines;
            this.gridViewDroppedLines.Name = "gridViewDroppedLines";
            this.gridViewDroppedLines.OptionsBehavior.Editable = false;
            this.gridViewDroppedLines.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnOrder
            // 
            this.gridColumnOrder.Caption = "JärjestysNr";
            this.gridColumnOrder.FieldName = "ORDER";
            this.gridColumnOrder.Name = "gridColumnOrder";
            this.gridColumnOrder.Visible = true;
            this.gridColumnOrder.VisibleIndex = 0;
            this.gridColumnOrder.Width = 65;
            // 
            // gridColumnLine
            // 
            this.gridColumnLine.Caption = "Rivi";
            this.gridColumnLine.FieldName = "LINE";
            this.gridColumnLine.Name = "gridColumnLine";
            this.gridColumnLine.Visible = true;
            this.gridColumnLine.VisibleIndex = 1;
            this.gridColumnLine.Width = 242;
            // 
            // gridColumnReason
            // 
            this.gridColumnReason.Caption = "Syy";
            this.gridColumnReason.FieldName = "REASON";
            this.gridColumnReason.Name = "gridColumnReason";
            this.gridColumnReason.Visible = true;
            this.gridColumnReason.VisibleIndex = 2;
            this.gridColumnReason.Width = 394;
            // 
            // gridColumnType
            // 
            this.gridColumnType.Caption = "Tyyppi";
            this.gridColumnType.FieldName = "TYPE";
            this.gridColumnType.Name = "gridColumnType";
            this.gridColumnType.Visible = true;
            this.gridColumnType.VisibleIndex = 3;
            this.gridColumnType.Width = 105;
            // 
            // header10
            // 
            this.header10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header10.BackColor = System.Drawing.SystemColors.Control;
            this.header10.CausesValidation = false;
            this.header10.Description = resources.GetString("header10.Description");
            this.header10.Image = ((System.Drawing.Image)(resources.GetObject("header10.Image")));
            this.header10.Location = new System.Drawing.Point(0, 0);
            this.header10.Name = "header10";
            this.header10.Size = new System.Drawing.Size(736, 64);
            this.header10.TabIndex = 1;
            this.header10.Title = "Siirtotiedoston tarkistus";
            // 
            // wpInputFileCheckProgress
            // 
            this.wpInputFileCheckProgress.Controls.Add(this.progressBarControlTekCheck);
            this.wpInputFileCheckProgress.Controls.Add(this.header8);
            this.wpInputFileCheckProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpInputFileCheckProgress.IsFinishPage = false;
            this.wpInputFileCheckProgress.Location = new System.Drawing.Point(0, 0);
            this.wpInputFileCheckProgress.Name = "wpInputFileCheckProgress";
            this.wpInputFileCheckProgress.Size = new System.Drawing.Size(736, 340);
            this.wpInputFileCheckProgress.TabIndex = 10;
            this.wpInputFileCheckProgress.ShowFromBack += new System.EventHandler(this.wpInputFileCheckProgress_ShowFromBack);
            this.wpInputFileCheckProgress.ShowFromNext += new System.EventHandler(this.wpInputFileCheckProgress_ShowFromNext);
            // 
            // progressBarControlTekCheck
            // 
            this.progressBarControlTekCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControlTekCheck.Location = new System.Drawing.Point(32, 294);
            this.progressBarControlTekCheck.Name = "progressBarControlTekCheck";
            this.progressBarControlTekCheck.Properties.ShowTitle = true;
            this.progressBarControlTekCheck.Properties.Step = 1;
            this.progressBarControlTekCheck.Size = new System.Drawing.Size(680, 24);
            this.progressBarControlTekCheck.TabIndex = 4;
            // 
            // header8
            // 
            this.header8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header8.BackColor = System.Drawing.SystemColors.Control;
            this.header8.CausesValidation = false;
            this.header8.Description = "Odota hetkinen..";
            this.header8.Image = ((System.Drawing.Image)(resources.GetObject("header8.Image")));
            this.header8.Location = new System.Drawing.Point(0, 0);
            this.header8.Name = "header8";
            this.header8.Size = new System.Drawing.Size(736, 64);
            this.header8.TabIndex = 1;
            this.header8.Title = "Luetaan siirtotiedosto";
            // 
            // wpInputFileSelection
            // 
            this.wpInputFileSelection.Controls.Add(this.groupControl2);
            this.wpInputFileSelection.Controls.Add(this.groupControl1);
            this.wpInputFileSelection.Controls.Add(this.header1);
            this.wpInputFileSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpInputFileSelection.IsFinishPage = false;
            this.wpInputFileSelection.Location = new System.Drawing.Point(0, 0);
            this.wpInputFileSelection.Name = "wpInputFileSelection";
            this.wpInputFileSelection.Size = new System.Drawing.Size(736, 340);
            this.wpInputFileSelection.TabIndex = 2;
            this.wpInputFileSelection.CloseFromNext += new Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.PageEventHandler(this.wpInputFileSelection_CloseFromNext);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.checkEditAllowDuplicateDepths);
            this.groupControl2.Controls.Add(this.labelCoordinateSystem);
            this.groupControl2.Controls.Add(this.checkEditUsePtunnus2AsPrimary);
            this.groupControl2.Controls.Add(this.labelInfraVersion);
            this.groupControl2.Controls.Add(this.teTransferFile);
            this.groupControl2.Controls.Add(this.btnBrowse);
            this.groupControl2.Location = new System.Drawing.Point(7, 70);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(429, 143);
            this.groupControl2.TabIndex = 5;
            this.groupControl2.Text = "Siirtotiedosto";
            // 
            // checkEditAllowDuplicateDepths
            // 
            this.checkEditAllowDuplicateDepths.Location = new System.Drawing.Point(9, 123);
            this.checkEditAllowDuplicateDepths.Name = "checkEditAllowDuplicateDepths";
            this.checkEditAllowDuplicateDepths.Properties.Caption = "Salli duplikaatit syvyydet";
            this.checkEditAllowDuplicateDepths.Size = new System.Drawing.Size(398, 18);
            this.checkEditAllowDuplicateDepths.TabIndex = 16;
            this.checkEditAllowDuplicateDepths.ToolTip = "Salli duplikaattien syvyyksien tuonti tietokantaan";
            // 
            // labelCoordinateSystem
            // 
            this.labelCoordinateSystem.Location = new System.Drawing.Point(8, 81);
            this.labelCoordinateSystem.Name = "labelCoordinateSystem";
            this.labelCoordinateSystem.Size = new System.Drawing.Size(414, 23);
            this.labelCoordinateSystem.TabIndex = 15;
            this.labelCoordinateSystem.Text = "Koordinaatisto- ja korkeusjärjestelmät:";
            this.labelCoordinateSystem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkEditUsePtunnus2AsPrimary
            // 
            this.checkEditUsePtunnus2AsPrimary.Location = new System.Drawing.Point(9, 104);
            this.checkEditUsePtunnus2AsPrimary.Name = "checkEditUsePtunnus2AsPrimary";
            this.checkEditUsePtunnus2AsPrimary.Properties.Caption = "Käytä XY-rivin Tunnus2 -kenttää ensisijaisena pistetunnuksena";
            this.checkEditUsePtunnus2AsPrimary.Size = new System.Drawing.Size(398, 18);
            this.checkEditUsePtunnus2AsPrimary.TabIndex = 14;
            this.checkEditUsePtunnus2AsPrimary.ToolTip = "Tuo siirtotiedoston XY-rivin Tunnus2 tietokannan Pistetunnus-kenttään ja siirtotie" +
                "doston TT-rivin Tunnus1 tietokannan lisätietoihin Pistetunnus2:ksi";
            // 
            // labelInfraVersion
            // 
            this.labelInfraVersion.Location = new System.Drawing.Point(8, 58);
            this.labelInfraVersion.Name = "labelInfraVersion";
            this.labelInfraVersion.Size = new System.Drawing.Size(414, 23);
            this.labelInfraVersion.TabIndex = 7;
            this.labelInfraVersion.Text = "Tyyppi: Infra -pohjatutkimusformaatti versio ";
            this.labelInfraVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teTransferFile
            // 
            this.teTransferFile.EditValue = "";
            this.teTransferFile.Location = new System.Drawing.Point(88, 32);
            this.teTransferFile.Name = "teTransferFile";
            this.teTransferFile.Properties.ReadOnly = true;
            this.teTransferFile.Size = new System.Drawing.Size(319, 20);
            this.teTransferFile.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(8, 32);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(64, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Selaa..";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelExample);
            this.groupControl1.Controls.Add(this.label6);
            this.groupControl1.Controls.Add(this.deMissingDate);
            this.groupControl1.Controls.Add(this.teMissingWorkNumber);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Controls.Add(this.spinEditMissingID);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.teMissingIDBegin);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Location = new System.Drawing.Point(7, 219);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(429, 118);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.Text = "Puuttuvien tietojen täydennys";
            // 
            // labelExample
            // 
            this.labelExample.Location = new System.Drawing.Point(302, 42);
            this.labelExample.Name = "labelExample";
            this.labelExample.Size = new System.Drawing.Size(120, 23);
            this.labelExample.TabIndex = 12;
            this.labelExample.Text = "A0 .. A1 .. A2";
            this.labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 92);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 23);
            this.label6.TabIndex = 11;
            this.label6.Text = "Päivämäärä:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deMissingDate
            // 
            this.deMissingDate.EditValue = null;
            this.deMissingDate.Location = new System.Drawing.Point(208, 94);
            this.deMissingDate.Name = "deMissingDate";
            this.deMissingDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deMissingDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deMissingDate.Size = new System.Drawing.Size(88, 20);
            this.deMissingDate.TabIndex = 10;
            // 
            // teMissingWorkNumber
            // 
            this.teMissingWorkNumber.EditValue = "0";
            this.teMissingWorkNumber.Location = new System.Drawing.Point(208, 70);
            this.teMissingWorkNumber.Name = "teMissingWorkNumber";
            this.teMissingWorkNumber.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.teMissingWorkNumber.Properties.MaxLength = 8;
            this.teMissingWorkNumber.Size = new System.Drawing.Size(88, 20);
            this.teMissingWorkNumber.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 23);
            this.label5.TabIndex = 8;
            this.label5.Text = "Työnumero:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // spinEditMissingID
            // 
            this.spinEditMissingID.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEditMissingID.Location = new System.Drawing.Point(208, 47);
            this.spinEditMissingID.Name = "spinEditMissingID";
            this.spinEditMissingID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditMissingID.Properties.IsFloatValue = false;
            this.spinEditMissingID.Properties.Mask.EditMask = "N00";
            this.spinEditMissingID.Properties.MaxLength = 8;
            this.spinEditMissingID.Properties.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.spinEditMissingID.Size = new System.Drawing.Size(88, 20);
            this.spinEditMissingID.TabIndex = 7;
            this.spinEditMissingID.EditValueChanged += new System.EventHandler(this.spinEditMissingID_EditValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 23);
            this.label3.TabIndex = 6;
            this.label3.Text = "Pistetunnuksen alkunumero:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teMissingIDBegin
            // 
            this.teMissingIDBegin.EditValue = "A";
            this.teMissingIDBegin.Location = new System.Drawing.Point(208, 23);
            this.teMissingIDBegin.Name = "teMissingIDBegin";
            this.teMissingIDBegin.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.teMissingIDBegin.Properties.MaxLength = 8;
            this.teMissingIDBegin.Size = new System.Drawing.Size(88, 20);
            this.teMissingIDBegin.TabIndex = 0;
            this.teMissingIDBegin.EditValueChanged += new System.EventHandler(this.teMissingIDBegin_EditValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 23);
            this.label2.TabIndex = 5;
            this.label2.Text = "Pistetunnuksen alkuosa:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // header1
            // 
            this.header1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "Tällä toiminnolla siirretään Soundings-tietokantaan Infra -pohjatutkimusformaatin" +
                " 1.0, 2.0-2.2 mukaisia siirtotiedostoja. Valitse siirtotiedosto ja anna arvot ma" +
                "hdollisesti puuttuville tietokentille.";
            this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(736, 64);
            this.header1.TabIndex = 0;
            this.header1.Title = "Siirtotiedosto";
            // 
            // wpFinish
            // 
            this.wpFinish.Controls.Add(this.infoContainer2);
            this.wpFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpFinish.IsFinishPage = true;
            this.wpFinish.Location = new System.Drawing.Point(0, 0);
            this.wpFinish.Name = "wpFinish";
            this.wpFinish.Size = new System.Drawing.Size(736, 340);
            this.wpFinish.TabIndex = 8;
            this.wpFinish.ShowFromNext += new System.EventHandler(this.wpFinish_ShowFromNext);
            // 
            // infoContainer2
            // 
            this.infoContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoContainer2.BackColor = System.Drawing.Color.White;
            this.infoContainer2.Controls.Add(this.labelDrillingCount);
            this.infoContainer2.Controls.Add(this.simpleButtonSaveLogFile);
            this.infoContainer2.Image = ((System.Drawing.Image)(resources.GetObject("infoContainer2.Image")));
            this.infoContainer2.Location = new System.Drawing.Point(0, 0);
            this.infoContainer2.Name = "infoContainer2";
            this.infoContainer2.PageTitle = "Tiedonsiirto valmis.";
            this.infoContainer2.Size = new System.Drawing.Size(736, 342);
            this.infoContainer2.TabIndex = 0;
            // 
            // labelDrillingCount
            // 
            this.labelDrillingCount.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.labelDrillingCount.Location = new System.Drawing.Point(176, 64);
            this.labelDrillingCount.Name = "labelDrillingCount";
            this.labelDrillingCount.Size = new System.Drawing.Size(472, 229);
            this.labelDrillingCount.TabIndex = 8;
            this.labelDrillingCount.Text = "n tutkimusta siirretty.";
            // 
            // simpleButtonSaveLogFile
            // 
            this.simpleButtonSaveLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonSaveLogFile.Location = new System.Drawing.Point(179, 304);
            this.simpleButtonSaveLogFile.Name = "simpleButtonSaveLogFile";
            this.simpleButtonSaveLogFile.Size = new System.Drawing.Size(94, 23);
            this.simpleButtonSaveLogFile.TabIndex = 10;
            this.simpleButtonSaveLogFile.Text = "Tallenna loki...";
            this.simpleButtonSaveLogFile.Click += new System.EventHandler(this.simpleButtonSaveLogFile_Click);
            // 
            // wpDbTransferErrors
            // 
            this.wpDbTransferErrors.Controls.Add(this.btnDbErrorsSave);
            this.wpDbTransferErrors.Controls.Add(this.gcDbErrors);
            this.wpDbTransferErrors.Controls.Add(this.header3);
            this.wpDbTransferErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDbTransferErrors.IsFinishPage = false;
            this.wpDbTransferErrors.Location = new System.Drawing.Point(0, 0);
            this.wpDbTransferErrors.Name = "wpDbTransferErrors";
            this.wpDbTransferErrors.Size = new System.Drawing.Size(736, 340);
            this.wpDbTransferErrors.TabIndex = 11;
            this.wpDbTransferErrors.ShowFromNext += new System.EventHandler(this.wpDbTransferErrors_ShowFromNext);
            // 
            // btnDbErrorsSave
            // 
            this.btnDbErrorsSave.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnDbErrorsSave.Location = new System.Drawing.Point(8, 264);
            this.btnDbErrorsSave.Name = "btnDbErrorsSave";
            this.btnDbErrorsSave.Size = new System.Drawing.Size(75, 23);
            this.btnDbErrorsSave.TabIndex = 5;
            this.btnDbErrorsSave.Text = "Tallenna..";
            this.btnDbErrorsSave.Click += new System.EventHandler(this.btnDbErrorsSave_Click);
            // 
            // gcDbErrors
            // 
            this.gcDbErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcDbErrors.Location = new System.Drawing.Point(8, 72);
            this.gcDbErrors.MainView = this.gvDbErrors;
            this.gcDbErrors.Name = "gcDbErrors";
            this.gcDbErrors.Size = new System.Drawing.Size(720, 184);
            this.gcDbErrors.TabIndex = 4;
            this.gcDbErrors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDbErrors});
            // 
            // gvDbErrors
            // 
            this.gvDbErrors.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn21,
            this.gridColumn22,
            this.gridColumn23,
            this.gridColumn24,
            this.gridColumn25,
            this.gridColumn26,
            this.gridColumn27,
            this.gridColumn28,
            this.gridColumnEndType3,
            this.gridColumn30});
            this.gvDbErrors.GridControl = this.gcDbErrors;
            this.gvDbErrors.Name = "gvDbErrors";
            this.gvDbErrors.OptionsCustomization.AllowColumnMoving = false;
            this.gvDbErrors.OptionsCustomization.AllowFilter = false;
            this.gvDbErrors.OptionsCustomization.AllowGroup = false;
            this.gvDbErrors.OptionsMenu.EnableColumnMenu = false;
            this.gvDbErrors.OptionsMenu.EnableFooterMenu = false;
            this.gvDbErrors.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvDbErrors.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvDbErrors.OptionsView.ShowGroupPanel = false;
            this.gvDbErrors.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn22, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumn21
            // 
            this.gridColumn21.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn21.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn21.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn21.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn21.Caption = "Syy";
            this.gridColumn21.FieldName = "DetailedError";
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.ReadOnly = true;
            this.gridColumn21.Visible = true;
            this.gridColumn21.VisibleIndex = 0;
            this.gridColumn21.Width = 53;
            // 
            // gridColumn22
            // 
            this.gridColumn22.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn22.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn22.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn22.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn22.Caption = "Tutkimuslaji";
            this.gridColumn22.FieldName = "InspectionType";
            this.gridColumn22.Name = "gridColumn22";
            this.gridColumn22.OptionsColumn.ReadOnly = true;
            this.gridColumn22.Visible = true;
            this.gridColumn22.VisibleIndex = 1;
            this.gridColumn22.Width = 85;
            // 
            // gridColumn23
            // 
            this.gridColumn23.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn23.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn23.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn23.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn23.Caption = "Pistetunnus";
            this.gridColumn23.FieldName = "PTUNNUS";
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.OptionsColumn.ReadOnly = true;
            this.gridColumn23.Visible = true;
            this.gridColumn23.VisibleIndex = 3;
            this.gridColumn23.Width = 66;
            // 
            // gridColumn24
            // 
            this.gridColumn24.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn24.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn24.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn24.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn24.Caption = "Työnumero";
            this.gridColumn24.FieldName = "LAHDETYO";
            this.gridColumn24.Name = "gridColumn24";
            this.gridColumn24.OptionsColumn.ReadOnly = true;
            this.gridColumn24.Visible = true;
            this.gridColumn24.VisibleIndex = 4;
            this.gridColumn24.Width = 66;
            // 
            // gridColumn25
            // 
            this.gridColumn25.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn25.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn25.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn25.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn25.Caption = "SNR";
            this.gridColumn25.FieldName = "SNR";
            this.gridColumn25.Name = "gridColumn25";
            this.gridColumn25.OptionsColumn.ReadOnly = true;
            this.gridColumn25.Visible = true;
            this.gridColumn25.VisibleIndex = 2;
            // 
            // gridColumn26
            // 
            this.gridColumn26.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn26.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn26.Caption = "X";
            this.gridColumn26.DisplayFormat.FormatString = "0.000";
            this.gridColumn26.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn26.FieldName = "XKOORD";
            this.gridColumn26.Name = "gridColumn26";
            this.gridColumn26.OptionsColumn.ReadOnly = true;
            this.gridColumn26.Visible = true;
            this.gridColumn26.VisibleIndex = 5;
            this.gridColumn26.Width = 66;
            // 
            // gridColumn27
            // 
            this.gridColumn27.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn27.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn27.Caption = "Y";
            this.gridColumn27.DisplayFormat.FormatString = "0.000";
            this.gridColumn27.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn27.FieldName = "YKOORD";
            this.gridColumn27.Name = "gridColumn27";
            this.gridColumn27.OptionsColumn.ReadOnly = true;
            this.gridColumn27.Visible = true;
            this.gridColumn27.VisibleIndex = 6;
            this.gridColumn27.Width = 66;
            // 
            // gridColumn28
            // 
            this.gridColumn28.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn28.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn28.Caption = "Z";
            this.gridColumn28.DisplayFormat.FormatString = "0.000";
            this.gridColumn28.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gridColumn28.FieldName = "ZKOORD";
            this.gridColumn28.Name = "gridColumn28";
            this.gridColumn28.OptionsColumn.ReadOnly = true;
            this.gridColumn28.Visible = true;
            this.gridColumn28.VisibleIndex = 7;
            this.gridColumn28.Width = 66;
            // 
            // gridColumnEndType3
            // 
            this.gridColumnEndType3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEndType3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnEndType3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEndType3.Caption = "Päättymistapa";
            this.gridColumnEndType3.FieldName = "EndType";
            this.gridColumnEndType3.Name = "gridColumnEndType3";
            this.gridColumnEndType3.OptionsColumn.ReadOnly = true;
            this.gridColumnEndType3.Visible = true;
            this.gridColumnEndType3.VisibleIndex = 8;
            this.gridColumnEndType3.Width = 82;
            // 
            // gridColumn30
            // 
            this.gridColumn30.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn30.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn30.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn30.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumn30.Caption = "Päivämäärä";
            this.gridColumn30.FieldName = "TUTKPVM";
            this.gridColumn30.Name = "gridColumn30";
            this.gridColumn30.OptionsColumn.ReadOnly = true;
            this.gridColumn30.Visible = true;
            this.gridColumn30.VisibleIndex = 9;
            this.gridColumn30.Width = 81;
            // 
            // header3
            // 
            this.header3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "Seuraavien tutkimusten vieminen tietokantaan epäonnistui.";
            this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
            this.header3.Location = new System.Drawing.Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new System.Drawing.Size(736, 64);
            this.header3.TabIndex = 3;
            this.header3.Title = "Tietokantaan vienti";
            // 
            // wpToDbProgress
            // 
            this.wpToDbProgress.Controls.Add(this.lbDbProgress);
            this.wpToDbProgress.Controls.Add(this.btnStopTransfer);
            this.wpToDbProgress.Controls.Add(this.progressBarDbInsert);
            this.wpToDbProgress.Controls.Add(this.header6);
            this.wpToDbProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpToDbProgress.IsFinishPage = false;
            this.wpToDbProgress.Location = new System.Drawing.Point(0, 0);
            this.wpToDbProgress.Name = "wpToDbProgress";
            this.wpToDbProgress.Size = new System.Drawing.Size(736, 340);
            this.wpToDbProgress.TabIndex = 7;
            this.wpToDbProgress.ShowFromBack += new System.EventHandler(this.wpToDbProgress_ShowFromBack);
            this.wpToDbProgress.ShowFromNext += new System.EventHandler(this.wpToDbProgress_ShowFromNext);
            // 
            // lbDbProgress
            // 
            this.lbDbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDbProgress.Location = new System.Drawing.Point(24, 72);
            this.lbDbProgress.Name = "lbDbProgress";
            this.lbDbProgress.Size = new System.Drawing.Size(600, 240);
            this.lbDbProgress.TabIndex = 5;
            // 
            // btnStopTransfer
            // 
            this.btnStopTransfer.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnStopTransfer.Location = new System.Drawing.Point(640, 342);
            this.btnStopTransfer.Name = "btnStopTransfer";
            this.btnStopTransfer.Size = new System.Drawing.Size(80, 23);
            this.btnStopTransfer.TabIndex = 4;
            this.btnStopTransfer.Text = "Keskeytä";
            this.btnStopTransfer.Click += new System.EventHandler(this.btnStopTransfer_Click);
            // 
            // progressBarDbInsert
            // 
            this.progressBarDbInsert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarDbInsert.Location = new System.Drawing.Point(24, 342);
            this.progressBarDbInsert.Name = "progressBarDbInsert";
            this.progressBarDbInsert.Properties.ShowTitle = true;
            this.progressBarDbInsert.Properties.Step = 1;
            this.progressBarDbInsert.Size = new System.Drawing.Size(600, 24);
            this.progressBarDbInsert.TabIndex = 3;
            // 
            // header6
            // 
            this.header6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.header6.BackColor = System.Drawing.SystemColors.Control;
            this.header6.CausesValidation = false;
            this.header6.Description = "Odota hetkinen..";
            this.header6.Image = ((System.Drawing.Image)(resources.GetObject("header6.Image")));
            this.header6.Location = new System.Drawing.Point(0, 0);
            this.header6.Name = "header6";
            this.header6.Size = new System.Drawing.Size(736, 64);
            this.header6.TabIndex = 2;
            this.header6.Title = "Tietokantaan vienti";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // TransferFileReaderWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 388);
            this.ControlBox = false;
            this.Controls.Add(this.wizard1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TransferFileReaderWizard";
            this.ShowInTaskbar = false;
            this.Text = "Ohjattu tiedonsiirto";
            this.Load += new System.EventHandler(this.TransferFileReaderWizard_Load);
            this.Shown += new System.EventHandler(this.TransferFileReaderWizard_Shown);
            this.wizard1.ResumeLayout(false);
            this.wpDbCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowInsertingMeasuresForVp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDbCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDbCheck)).EndInit();
            this.wpDbConfirm.ResumeLayout(false);
            this.wpDbSoilCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSoilCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSoilCheck)).EndInit();
            this.wpDbProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlDbCheck.Properties)).EndInit();
            this.wpDbSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.luMetadata.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTargetProject.Properties)).EndInit();
            this.wpTransferFileCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDrillings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDrillings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditShowDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).EndInit();
            this.wpInputFileCheckResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDroppedLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDroppedLines)).EndInit();
            this.wpInputFileCheckProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControlTekCheck.Properties)).EndInit();
            this.wpInputFileSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowDuplicateDepths.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUsePtunnus2AsPrimary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTransferFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deMissingDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deMissingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMissingWorkNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditMissingID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMissingIDBegin.Properties)).EndInit();
            this.wpFinish.ResumeLayout(false);
            this.infoContainer2.ResumeLayout(false);
            this.wpDbTransferErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDbErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDbErrors)).EndInit();
            this.wpToDbProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbDbProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarDbInsert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Wizard wizard1;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header1;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.TextEdit teTransferFile;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private DevExpress.XtraEditors.SpinEdit spinEditMissingID;
        private DevExpress.XtraEditors.TextEdit teMissingIDBegin;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.GridControl gcDrillings;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDrillings;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit cbTargetProject;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.SimpleButton btnNewProject;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header4;
        private DevExpress.XtraGrid.GridControl gcDbCheck;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header5;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header6;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.InfoContainer infoContainer2;
        private System.Windows.Forms.Label labelDrillingCount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditShowDetails;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSelected;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header7;
        private System.Windows.Forms.Label labelNrDrillingsToDb;
        private DevExpress.XtraEditors.ProgressBarControl progressBarDbInsert;
        private Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard.Header header8;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControlTekCheck;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControlDbCheck;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Gui.Wizard.Header headerDbSelection;
        private Gui.Wizard.WizardPage wpTransferFileCheck;
        private Gui.Wizard.WizardPage wpInputFileCheckProgress;
        private Gui.Wizard.WizardPage wpInputFileSelection;
        private Gui.Wizard.WizardPage wpFinish;
        private Gui.Wizard.WizardPage wpToDbProgress;
        private Gui.Wizard.WizardPage wpDbConfirm;
        private Gui.Wizard.WizardPage wpDbCheck;
        private Gui.Wizard.WizardPage wpDbProgress;
        private Gui.Wizard.WizardPage wpDbSelection;
        private DevExpress.XtraEditors.SimpleButton btnChooseAll;
        private DevExpress.XtraEditors.SimpleButton btnClearSelection;
        private System.Windows.Forms.Label labelExample;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
        private DevExpress.XtraEditors.SimpleButton btnStopTransfer;
        private Gui.Wizard.WizardPage wpDbTransferErrors;
        private Gui.Wizard.Header header3;
        private DevExpress.XtraGrid.GridControl gcDbErrors;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDbErrors;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn22;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn23;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn24;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn25;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn26;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn27;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn28;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn30;
        private DevExpress.XtraEditors.SimpleButton btnDbErrorsSave;
        private DevExpress.XtraEditors.SimpleButton btnDbCheckSave;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDbCheck;
        private DevExpress.XtraEditors.ListBoxControl lbDbProgress;
        private DevExpress.XtraEditors.LookUpEdit luMetadata;
        private DevExpress.XtraEditors.SimpleButton btnStopCheck;
        private DevExpress.XtraEditors.DateEdit deMissingDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndType1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndType3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndType2;
        private Gui.Wizard.WizardPage wpDbSoilCheck;
        private Gui.Wizard.Header header9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn35;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn36;
        private DevExpress.XtraGrid.GridControl gcSoilCheck;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSoilCheck;
        private DevExpress.XtraEditors.TextEdit teMissingWorkNumber;
        private System.Windows.Forms.Label labelSelectedCount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSelectedForTransfer;
        private DevExpress.XtraEditors.SimpleButton btnNewMetaData;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCheckSelected;
        private Gui.Wizard.WizardPage wpInputFileCheckResults;
        private Gui.Wizard.Header header10;
        private DevExpress.XtraEditors.SimpleButton simpleButtonInputFileCheckOpenOriginal;
        private DevExpress.XtraEditors.SimpleButton simpleButtonInputFileCheckOpenChecked;
        private DevExpress.XtraEditors.SimpleButton simpleButtonInputFileCheckSave;
        private DevExpress.XtraGrid.GridControl gridControlDroppedLines;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDroppedLines;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOrder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLine;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReason;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnType;
        private System.Windows.Forms.Label labelInfraVersion;
        private DevExpress.XtraEditors.CheckEdit checkEditUsePtunnus2AsPrimary;
        private System.Windows.Forms.Label labelCoordinateSystem;
        private Cyvovo.Beldalio.NPSoundings.Common.OracleLink oracleLink;
        private DataHandler dh;
        private Cyvovo.Beldalio.NPSoundings.Common.InternalDatabase soundingDs;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSaveLogFile;
        private System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.InvariantInfo;
        private System.IO.FileInfo fi;
        private Cyvovo.Beldalio.NPSoundings.Common.SoundingTypeSelector sts;
        private Cyvovo.Beldalio.NPSoundings.Common.TransferFileDataLink tfdl;
        private string tekFile = "";
        private bool showErrors;
        private System.Collections.Hashtable soilNotFound;
        private Dictionary<string, SoilItem> soilNames;
        private Dictionary<string, SoilItem> soilNamesDisplay;

        private int checkNrErrorDrillings;
        private int checkNrOkDrillings;
        private string fatalError;
        private TransferFileDataLink.TransferStats transferStats;

        private bool stopTransfer;
        private bool stopCheck;

        private System.Data.DataTable dtSoilCheck;
        private System.Data.DataTable dtDroppedRows;
        private string coordinateSystem = "";
        private string heightSystem = "";
        private Cyvovo.Beldalio.NPSoundings.Common.TransferFileReader.ShowErrorMode showErrorMode;
        private DevExpress.XtraEditors.CheckEdit checkEditAllowInsertingMeasuresForVp;

        public bool hideEmptyByDefault = false;
        private DevExpress.XtraEditors.CheckEdit checkEditAllowDuplicateDepths;
        private System.Windows.Forms.PictureBox pictureBoxWarning;
        private System.Windows.Forms.Label labelWarning;

        private string selectProject;
        private string selectMeta;
        private bool bAutomate;
        private System.Data.DataSet projects;

        private void SetCurrentInfraVersion(string fileName)
        {
            TransferFileDataLink.InfraVersion currentInfraVersion;
            using (System.IO.StreamReader str = new System.IO.StreamReader(fileName, System.Text.Encoding.Default))
                currentInfraVersion = TransferFileChecker.GetFileVersion(str.ReadToEnd(), out coordinateSystem, out heightSystem, false);
            labelInfraVersion.Text = "Tyyppi: Infra -pohjatutkimusformaatti versio ";
            labelInfraVersion.Text += TransferFileDataLink.VersionToString(currentInfraVersion);
            if (currentInfraVersion == TransferFileDataLink.InfraVersion.Infra10)
                checkEditUsePtunnus2AsPrimary.Checked = true; // set by default
            else
                checkEditUsePtunnus2AsPrimary.Checked = false; // not defined, set by default
            labelCoordinateSystem.Text = "Koordinaatisto- ja korkeusjärjestelmät: " + coordinateSystem + " " + heightSystem;
        }

        // Handle synchronous wizardpage closes and progress bars
        delegate void FuncToCall();
        void WaitForCompletion(FuncToCall func)
        {
            IAsyncResult r = func.BeginInvoke(null, null);

            while (!r.IsCompleted) // wait for asynchronous event to complete
            {
                lock(this) Application.DoEvents(); // without this GUI will not update (even label refresh etc)
                System.Threading.Thread.Sleep(50); // a little bit of relaxation
            }
            func.EndInvoke(r);
        }

        public TransferFileReaderWizard(Cyvovo.Beldalio.NPSoundings.Common.OracleLink oracleLink, DataHandler dataHandler, params string[] args)
        {
            InitializeComponent();
            this.oracleLink = oracleLink;
            dh = dataHandler;
            sts = dh.soundingTypeSelector;

            dh.load.InitLuMetaData(luMetadata);

            if (args.Length >= 1)
                selectProject = args[0].ToUpper();
            if (args.Length >= 2)
                Setfilename(args[1], true);

            if (args.Length >= 3)
                selectMeta = args[2];

            if (selectMeta != null)
            {
                System.Data.DataTable dataTable = luMetadata.Properties.DataSource as System.Data.DataTable;
                foreach (System.Data.DataRow row in dataTable.Rows)
                {
                    var itmarr = row.ItemArray;
                    for (int col = 0; col < 4; col++)
                        if (itmarr.Length - 1 >= col && itmarr[col] is string && (string)itmarr[col] == selectMeta)
                        {
                            luMetadata.EditValue = (string)itmarr[0];
                            break;
                        }
                    if (luMetadata.EditValue != null)
                        break;
                }
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Avaa siirtotiedosto";
            ofd.Filter = "Kaikki tuetut tiedostot (*.npinf;*.tek)|*.npinf;*.tek|NP Infra -tiedosto (*.npinf)|*.npinf|Tek-tiedosto (*.tek)|*.tek|Kaikki tiedostot (*.*)|*.*";
            ofd.FilterIndex = 0;
            if (dh.topMostDisabler.ShowDialog(ofd) != DialogResult.OK)
                return;
            Setfilename(ofd.FileName, false);
        }

        private void Setfilename(string file, bool bAutoAdvance)
        {
            teTransferFile.Text = System.IO.Path.GetFileName(file);
            SetCurrentInfraVersion(file);
            errorProvider1.SetError(teTransferFile, "");
            teTransferFile.ToolTip = file;
            tekFile = file;
            bAutomate = bAutoAdvance;
        }

        private void wizard1_Load(object sender, EventArgs e)
        {
            deMissingDate.DateTime = new DateTime(1,1,1);
            UpdateExampleText();
        }

        public string TargetProject { get { return cbTargetProject.Text; } }

        private void repositoryItemButtonEditShowDetails_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            int rowhandle = gvDrillings.FocusedRowHandle;
            if (rowhandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                return;

            System.Data.DataRow currow = gvDrillings.GetDataRow(rowhandle);
            if (currow == null)
                return;
            
            int rowIndex = System.Convert.ToInt32(currow["RowId"].ToString());
            IdbLocationRowPacket rowPacket = soundingDs.LocationRowPackets[rowIndex];
            string serialnr = rowPacket.SoundingRow["SNR"].ToString();

            string inspType = currow["InspectionType"].ToString();
            string ptunnus = currow["PTUNNUS"].ToString();

            try
            {
                DrillingInformation di = new DrillingInformation(rowPacket, serialnr, inspType, ptunnus, sts, this);
                dh.topMostDisabler.ShowDialog(di);
            }
            catch (NoMeteringException)
            {
                System.Windows.Forms.MessageBox.Show("Tutkimuksella ei ole mittauksia.");
            }
        }

        private void btnNewProject_Click(object sender, EventArgs e)
        {
            AddProjectForm addproj = new AddProjectForm(ref dh, true);
            dh.topMostDisabler.ShowDialog(addproj);

            if (string.IsNullOrEmpty(addproj.addedProject))
                return;
            
            AddProject(addproj.addedProject);
        }

        private bool AddProject(string addedProject)
        {
            if (addedProject.Length > 12)
            {
                FlexibleMessageBoxNS.FlexibleMessageBox.Show("Projektin pituus ylittää 12 merkkiä, syötä uusi projektin nimi ('" + addedProject + "')", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Automatically select newly created project
            cbTargetProject.Properties.Items.Clear();
            projects = CommonDb.GetProjects2(ref oracleLink);
            foreach (System.Data.DataRow row in projects.Tables["so_project"].Rows)
                cbTargetProject.Properties.Items.Add(row["projtunnus"].ToString());

            cbTargetProject.Properties.Items.Add(addedProject);
            cbTargetProject.SelectedItem = addedProject;

            // update target project koordinaatti ja korkeusjärjestelmä jos ne ei vastaa
            string msg = "";

            if (!string.IsNullOrEmpty(coordinateSystem) && coordinateSystem != "?")
            {
                msg += "Asetetaanko projektin koordinaatistoksi " + coordinateSystem;
                if (!string.IsNullOrEmpty(heightSystem))
                    msg += " ja korkeusjärjestelmäksi " + heightSystem;
                msg += "?";
            }

            if (msg.Length > 1)
            {
                if (System.Windows.Forms.MessageBox.Show(msg, "Asetetaanko uuden projektin koordinaatistojärjestelmä?", System.Windows.Forms.MessageBoxButtons.YesNo)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    string command = "update SO_PROJECT set KOORDJARJ = '" + coordinateSystem.Replace("'", "''") + "'";
                    if (!string.IsNullOrEmpty(heightSystem))
                        command += ", KORKEUSJARJ = '" + heightSystem.Replace("'", "''") + "'";
                    command += " where PROJTUNNUS = '" + addedProject.Replace("'", "''") + "'";
                    sts.OracleLink.ExecuteNonQueryWithoutTransaction(command);
                    dh.load.GetOrUpdateProjectInfoDataSet();
                }
            }
            return true;
        }

        private void wpInputFileSelection_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
        {
            if (HasErrorsWpInputFileSelection())
            {
                showErrors = true;
                e.Page = wpInputFileSelection;
                return;
            }

            try
            {
                fi = new FileInfo(tekFile);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Siirtotiedoston avaus ei onnistu.\n\n" + ex.Message.ToString());
                e.Page = wpInputFileSelection;
            }
        }
        
        private bool HasErrorsWpInputFileSelection()
        {
            errorProvider1.SetError(teTransferFile, "");
            errorProvider1.SetError(teMissingIDBegin, "");
            errorProvider1.SetError(spinEditMissingID, "");
            errorProvider1.SetError(teMissingWorkNumber, "");

            bool hasErrors = false;
            if (teTransferFile.Text == "")
            {
                errorProvider1.SetError(teTransferFile, "Valitse luettava siirtotiedosto.");
                hasErrors = true;
            }
            // check identifier max length
            if (teMissingIDBegin.Text.Length + spinEditMissingID.Text.Length > 8)
            {
                errorProvider1.SetError(teMissingIDBegin, "Pistetunnus voi olla enintään 8 merkkiä pitkä.");
                errorProvider1.SetError(spinEditMissingID, "Pistetunnus voi olla enintään 8 merkkiä pitkä.");
                hasErrors = true;
            }
            if (teMissingIDBegin.Text.IndexOf(" ") != -1)
            {
                errorProvider1.SetError(teMissingIDBegin, "Pistetunnuksessa ei voi olla välilyöntejä.");
                hasErrors = true;
            }
            if (teMissingWorkNumber.Text.IndexOf(" ") != -1)
            {
                errorProvider1.SetError(teMissingWorkNumber, "Työnumerossa ei voi olla välilyöntejä.");
                hasErrors = true;
            }
            if (teMissingWorkNumber.Text.Length > 8)
            {
                errorProvider1.SetError(teMissingWorkNumber, "Työnumero voi olla enintään 8 merkkiä pitkä.");
                hasErrors = true;
            }
            if (teMissingWorkNumber.Text.Length == 0)
            {
                errorProvider1.SetError(teMissingWorkNumber, "Työnumero ei voi olla tyhjä.");
                hasErrors = true;
            }

            return hasErrors;
        }
        
        private void wpInputFileCheckProgress_ShowFromBack(object sender, EventArgs e)
        {
            // Ugly hack, but this wizard is not exactly best nor most clear
            wizard1.Back();
        }

        private void wpInputFileCheckProgress_ShowFromNext(object sender, EventArgs e)
        {
            // disabled, because ShowFromBack() must not trigger changes to next page
            wizard1.NextEnabled = false;
            wizard1.CancelEnabled = false;
            wizard1.BackEnabled = false;
            
            gcDrillings.DataSource = null;

            try
            {
                WaitForCompletion(Worker_ReadTransferFileToDs);
            }
            catch (TransferFileReaderException ex)
            {
                this.fatalError = ex.Message;
                this.fatalError += "\n\nTiedonsiirtoa ei voida jatkaa.";
                wizard1.NextTo(wpFinish); // move immediately there, skip all other forms
                return;
            }
            catch
            {
                this.fatalError = "Virhe siirtotiedoston luvussa. Tiedonsiirtoa ei voida jatkaa.";
                wizard1.NextTo(wpFinish);
                return;
            }
            
            gcDrillings.DataSource = soundingDs.LocationRowPacketsAsDataTable;
            gvDrillings.BestFitColumns();
            wizard1.CancelEnabled = true;

            if (dtDroppedRows.Rows.Count > 0)
                wizard1.NextTo(wpInputFileCheckResults);
            else
                wizard1.NextTo(wpTransferFileCheck);
        }

        private bool ShowErrorMessageIfErrorsOccured()
        {
            var errorDrillings = new System.Collections.Generic.List<string>();
            foreach (System.Data.DataRow dr in soundingDs.LocationRowPacketsAsDataTable.Rows)
            {
                if (dr.RowError != null && dr.RowError != "")
                    errorDrillings.Add(dr["PTUNNUS"].ToString());
            }
            if (errorDrillings.Count > 0)
            {
                string caption = "Löytyi " + errorDrillings.Count + " virheitä sisältävää tutkimusta";
                string msg = "Siirtotiedoston sisäänluvussa tapahtui virheitä " + errorDrillings.Count + " tutkimuksen kohdalla\n";
                msg += "Tutkimukset ja mahdollisesti virheelliset rivit on merkitty punaisin merkein. Tarkista seuraavat pistetunnukset omaavat tutkimukset:\n";
                bool first = true;
                foreach(string ptunnus in errorDrillings)
                {
                    if (!first)
                        msg += ", ";
                    else
                        first = false;
                    msg += ptunnus;
                }
                System.Windows.Forms.MessageBox.Show(msg, caption);
                return true;
            }

            return false;
        }

        private void Worker_ReadTransferFileToDs()
        {
            dtDroppedRows = new TransferFileDroppedLineHandler().GetLinesInDataTable();

            DateTime missingDate = DateTime.MinValue;
            string missingWorkNumber = "", missingIDBegin = "", targetProject = "";
            int missingID = 0;
            bool usePtunnus2AsPrimary = false, allowDuplicateDepths = false;
            this.Invoke(new FuncToCall(delegate
            {
                missingDate = deMissingDate.DateTime;
                missingWorkNumber = teMissingWorkNumber.Text;
                missingIDBegin = teMissingIDBegin.Text;
                missingID = (int)spinEditMissingID.Value;
                usePtunnus2AsPrimary = checkEditUsePtunnus2AsPrimary.Checked;
                allowDuplicateDepths = checkEditAllowDuplicateDepths.Checked;
                targetProject = TargetProject;
            }));

            if (fi.Extension.ToLower() == ".npx")
            {
                // give dummy strings here so we dont break the output codes (TransferFileReader)
                new Cyvovo.Beldalio.NPSoundings.Common.TransferFileReader("", missingDate, missingWorkNumber, Config.Transfer_ShowDuplicateErrorMode, dh.soundingTypeSelector, targetProject);
                            
                // No check no nothing, this should be "correct and consistent" XML.
                soundingDs = new Cyvovo.Beldalio.NPSoundings.Common.InternalDatabase();
                soundingDs.ReadXml(fi.FullName);
            }
            else
            {
                // check file, show errors
                // keep these two separate instances otherwice missing data may not be properly stored when doing workcontent comparison
                TransferFileChecker tfc = new TransferFileChecker(dh.soundingTypeSelector, fi, missingIDBegin, missingID, missingDate, usePtunnus2AsPrimary);
                Safe_SetProgressBarPosition(progressBarControlTekCheck, 0);
                Safe_SetProgressBarMaximum(progressBarControlTekCheck, 10);
                tfc.CheckProgressStepEvent += new TransferFileChecker.CheckProgressStepEventHandler(Worker_tfc_CheckProgressStepEvent);
                string linesToRead = tfc.CheckEverything();
                TransferFileDroppedLineHandler dropped = tfc.GetDropped();
                System.Data.DataTable dt = dropped.GetLinesInDataTable();
                dtDroppedRows = dt;

                // For actual reading that is done in TransferFileReader, make a new instance, just in case
                System.IO.StringReader sr = new System.IO.StringReader(linesToRead);

                System.IO.StreamWriter writer = System.IO.File.CreateText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "NPSoundingsEditor_" + DateTime.Now.Ticks.ToString() + ".npinf"));
                writer.Write(linesToRead);
                writer.Close();
                writer.Dispose();

                TransferFileReader tfr = new Cyvovo.Beldalio.NPSoundings.Common.TransferFileReader(linesToRead, missingDate, missingWorkNumber, Config.Transfer_ShowDuplicateErrorMode, dh.soundingTypeSelector, targetProject);
                tfr.UsePtunnus2AsPrimary = usePtunnus2AsPrimary;
                tfr.AllowDuplicateDepths = allowDuplicateDepths;
                soundingDs = tfr.ReadEverything();
                soundingDs.ProgramName = VersionInfo.AppName.Replace(" ", "_");
                soundingDs.ReIndexSupportedInSelectedInfraVersion(sts.InfraTransferMap.CurrentInfraVersion);
                this.showErrorMode = tfr.showErrorMode;
            }

            //Possibly long to execute.
            SoilCheck();
            this.Invoke(new FuncToCall(SetSelectedCountText));
        }

        private void Worker_tfc_CheckProgressStepEvent()
        {
            // ugly, but just use progress 1-10
            Safe_ProgressBarPerformStep(progressBarControlTekCheck);
        }

        private void wpDbSelection_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
        {
            if (HasErrorsWizardPageDBSelection())
            {
                e.Page = wpDbSelection;
                showErrors = true;
            }
        }
        
        private bool HasErrorsWizardPageDBSelection()
        {
            bool hasErrors = false;
            errorProvider1.SetError(luMetadata, "");
            errorProvider1.SetError(cbTargetProject, "");

            if (luMetadata.EditValue == null)
            {
                errorProvider1.SetError(luMetadata, "Valitse metadata.");
                hasErrors = true;
            }
            if (cbTargetProject.SelectedIndex == -1)
            {
                errorProvider1.SetError(cbTargetProject, "Valitse projekti.");
                hasErrors = true;
            }

            return hasErrors;
        }

        private void wpDbSelection_ShowFromNext(object sender, EventArgs e)
        {
            bool foundProject = false;
            headerDbSelection.Title = "Tietokantaan vienti tiedostosta " + System.IO.Path.GetFileName(tekFile);
            // Get projects only once
            if (cbTargetProject.Properties.Items.Count != 0)
                return;

            projects = CommonDb.GetProjects2(ref oracleLink);
            foreach (System.Data.DataRow row in projects.Tables["so_project"].Rows)
            {
                string projtunnus = row["projtunnus"].ToString();
                int indx = cbTargetProject.Properties.Items.Add(projtunnus);

                // auto add query
                if (selectProject != null && selectProject == projtunnus)
                {
                    cbTargetProject.SelectedIndex = indx;
                    cbTargetProject.Text = selectProject;
                    foundProject = true;
                }
            }
            if (bAutomate)
            {
                // turn off, if result or dialog goes nok
                if (!foundProject && selectProject != null)
                {
                    if (!dh.add.AddProjectExecute(selectProject) || !AddProject(selectProject))
                    {
                        // Further has to come from UI
                        selectProject = null;
                    }
                }

                if (selectProject != null && luMetadata.EditValue != null)
                    wizard1.Next();
                else
                    bAutomate = false;
            }
         }

        private void wpDbProgress_ShowFromNext(object sender, EventArgs e)
        {
            wizard1.NextEnabled = false;
            wizard1.CancelEnabled = false;
            wizard1.BackEnabled = false;

            soundingDs.TargetProject = TargetProject;

            // For InternalDatabase.GetIdbLocationRowPacketsToBeTransferred(), InternalDatabase.IdbLocationRowPacket.CheckedInspectionAlreadyExists
            foreach (IdbLocationRowPacket rp in soundingDs.LocationRowPackets)
            {
                rp.RowError = "";
                rp.CheckedInspectionAlreadyExists = null;
                rp.CheckedSnr = "-1";
            }

            try
            {
                WaitForCompletion(Worker_DbCheck);
            }
            catch
            {
                this.fatalError = "Virhe tietokannan tarkastuksessa. Tiedonsiirtoa ei voida jatkaa.";
                wizard1.NextTo(wpFinish); // move immediately there, skip all other forms
                return;
            }

            wizard1.CancelEnabled = true;
            if (stopCheck)
                wizard1.NextTo(wpFinish);
            else
                wizard1.Next();
        }

        private void Worker_DbCheck()
        {
            tfdl = new TransferFileDataLink(sts, dh.GetMainForm().eh, Config.DataBases_Tolerance.ToString(nfi));
            Safe_SetProgressBarPosition(progressBarControlDbCheck, 0);
            tfdl.SnrCheckProgressEvent += new TransferFileDataLink.SnrCheckProgressEventHandler(Worker_tfdl_SnrCheckProgressEvent);
            tfdl.CheckInternalDatabaseByComparingToActual(soundingDs);
        }

        private delegate void IntParameterDelegate(object o, int i);
        private delegate void NoParameterDelegate(object o);
        private delegate void StringParameterDelegate(object o, string s);

        private void Safe_SetProgressBarPosition(object o, int position)
        {
            DevExpress.XtraEditors.ProgressBarControl pb = o as DevExpress.XtraEditors.ProgressBarControl;
            if (pb == null)
                return;
            if (pb.InvokeRequired)
            {
                pb.BeginInvoke(new IntParameterDelegate(Safe_SetProgressBarPosition), new object[] { pb, position });
            }
            else
            {
                pb.Position = position;
            }
        }

        private void Safe_SetProgressBarMaximum(object o, int maximum)
        {
            DevExpress.XtraEditors.ProgressBarControl pb = o as DevExpress.XtraEditors.ProgressBarControl;
            if (pb == null)
                return;
            if (pb.InvokeRequired)
            {
                pb.BeginInvoke(new IntParameterDelegate(Safe_SetProgressBarMaximum), new object[] { pb, maximum });
            }
            else
            {
                if (pb.Properties.Maximum != maximum) // flickering remain
                    pb.Properties.Maximum = maximum;
            }
        }

        private void Safe_ProgressBarPerformStep(object o)
        {
            DevExpress.XtraEditors.ProgressBarControl pb = o as DevExpress.XtraEditors.ProgressBarControl;
            if (pb == null)
                return;
            if (pb.InvokeRequired)
            {
                pb.BeginInvoke(new NoParameterDelegate(Safe_ProgressBarPerformStep), new object[] { pb });
            }
            else
            {
                pb.PerformStep();
            }
        }

        private void Safe_ListBoxAddItem(object o, string text)
        {
            DevExpress.XtraEditors.ListBoxControl lb = o as DevExpress.XtraEditors.ListBoxControl;
            if (lb == null)
                return;
            if (lb.InvokeRequired)
            {
                lb.BeginInvoke(new StringParameterDelegate(Safe_ListBoxAddItem), new object[] { lb, text });
            }
            else
            {
                // Actual add
                int lbi = lb.Items.Add(text);
                lb.MakeItemVisible(lbi);
            }
        }

        private void SoilCheck()
        {
            //...only for SO-formatted drillings since ISO is still specifically marked
            System.Collections.Generic.List<IdbLocationRowPacket> rowPackets = soundingDs.GetIdbLocationRowPacketsToBeTransferred();
            System.Data.DataRow[] drGeo = dh.soundingTypeSelector.DataSet.Tables["SO_SOILTYPES"].Select("class = 'GEO' or class = 'EM'", "class ASC");
            System.Data.DataRow[] drIso = dh.soundingTypeSelector.DataSet.Tables["SO_SOILTYPES"].Select("class = 'ISO'");
            
            BuildSoilTypeDictionaries(drGeo,
                out soilNames, out soilNamesDisplay);

            Dictionary<string, SoilItem> isoSoilNames = null;
            Dictionary<string, SoilItem> dummy = null;
            BuildSoilTypeDictionaries(drIso,
                out isoSoilNames, out dummy);

            soilNotFound = new System.Collections.Hashtable();
            foreach (IdbLocationRowPacket rp in rowPackets)
            {
                if (rp.AllCommonRow.IsML_NIMINull() || rp.AllCommonRow.ML_NIMI == "GEO")
                {
                    CheckGeoSoilTypes(rp.MeasurementRows);

                    IdbLocationRowPacket combiPacket;
                    for(combiPacket = rp.NextCombiDrilling; combiPacket != null; combiPacket = combiPacket.NextCombiDrilling)
                        CheckGeoSoilTypes(combiPacket.MeasurementRows);
                }
                else
                {
                    CheckIsoSoilTypes(rp, isoSoilNames);
                }
            }
        }

        private void BuildSoilTypeDictionaries(System.Data.DataRow[] soilTypes,
            out Dictionary<string, SoilItem> SoilNames,
            out Dictionary<string, SoilItem> SoilNamesDisplay)
        {
            SoilNames = new Dictionary<string, SoilItem>(StringComparer.CurrentCultureIgnoreCase);
            SoilNamesDisplay = new Dictionary<string, SoilItem>(StringComparer.CurrentCultureIgnoreCase);
            foreach (System.Data.DataRow dr in soilTypes)
            {
                string soilName = dr[Config.Tables_GeoSoilTypesColumn] as string;
                string soilClass = dr["CLASS"] as string;
                if (soilName != null && soilClass != null)
                {
                    SoilItem soilItem = new SoilItem(soilClass, soilName);

                    // To equal with data table SOILTYPE
                    SoilNames[soilName] = soilItem;

                    // For the combo selector
                    SoilNamesDisplay[soilItem.ToString()] = soilItem;
                }
            }
        }

        /// <summary>
        /// Add to not found hashtable if the soil name of a measurement is not known.
        /// </summary>
        private void CheckGeoSoilTypes(System.Collections.Generic.List<System.Data.DataRow> measurements)
        {
            if (measurements.Count <= 0)
                return;
            if (!measurements[0].Table.Columns.Contains("MAALAJI"))
                return;
            if (measurements[0].Table.TableName == "NO_MEASURE")
                return;
            if (measurements[0].Table.TableName == "NE_MEASURE")
                return;

            foreach (System.Data.DataRow dr in measurements)
            {
                string soilName = dr["MAALAJI"] as string;
                if (string.IsNullOrEmpty(soilName))
                    continue;
                
                if (soilNames.ContainsKey(soilName))
                {
                    string soilTypeFromDb = soilNames[soilName].SoilName;
                    if (soilTypeFromDb != soilName)
                        dr["MAALAJI"] = soilTypeFromDb;
                }
                else
                {
                    System.Collections.ArrayList alDrs;
                    if (soilNotFound[soilName] == null)
                    {
                        alDrs = new System.Collections.ArrayList();
                        soilNotFound[soilName] = alDrs;
                    }
                    else
                        alDrs = soilNotFound[soilName] as System.Collections.ArrayList;
                    alDrs.Add(dr);
                }
            }
        }

        /// <summary>
        /// Add error text if invalid ISO layer found
        /// </summary>
        private void CheckIsoSoilTypes(IdbLocationRowPacket rp,
            System.Collections.Generic.Dictionary<string, SoilItem> isoSoilNames)
        {
            if (rp.MeasurementRows.Count <= 0)
                return;
            if (!rp.MeasurementRows[0].Table.Columns.Contains("ISOML"))
                return;

            foreach (System.Data.DataRow dr in rp.MeasurementRows)
            {
                string soilName = dr["ISOML"] as string;
                if (string.IsNullOrEmpty(soilName))
                    continue;

                if (!isoSoilNames.ContainsKey(soilName))
                {
                    dr.RowError = "Virheellinen ISO-maalaji: " + soilName;
                    if (string.IsNullOrEmpty(rp.RowError))
                        rp.RowError = dr.RowError;
                    else
                        rp.RowError = rp.RowError + "\n" + dr.RowError;
                }

            }
        }

        private bool Worker_tfdl_SnrCheckProgressEvent(int cur, int total)
        {
            Safe_SetProgressBarMaximum(progressBarControlDbCheck, total);
            Safe_SetProgressBarPosition(progressBarControlDbCheck, cur);
            return this.stopCheck;
        }

        private void wpDbProgress_ShowFromBack(object sender, EventArgs e)
        {
            // Ugly hack again...
            wizard1.Back();
        }

        private void wpDbCheck_ShowFromNext(object sender, EventArgs e)
        {
            // Normal errorneus drillings + unsupported drillings
            InternalDatabase.InfraTransferDataTable dt = soundingDs.ExistingLocationRowPacketsAsDataTable;
            System.Data.DataView dv = new System.Data.DataView(soundingDs.UnsupportedLocationRowPacketsAsDataTable);
            dv.RowFilter = "Selected = true";
            dt.Merge(dv.ToTable());
            
            if (dt == null || dt.Rows.Count == 0)
            {
                gcDbCheck.DataSource = null;
                wizard1.Next();
                return;
            }
            bAutomate = false;
            gcDbCheck.DataSource = dt;

            if (!dt.Columns.Contains("CheckReason"))
                dt.Columns.Add("CheckReason");

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                string reason;
                // SNR exists, set accordingly.
                if (System.Convert.ToInt32(dr["SNR"]) > 0)
                    reason = "Sijainnissa on ennestään sama tutkimuslaji";
                else
                    reason = "Ei tuettu";
                dr.SetColumnError("CheckReason", reason);
                dr["CheckReason"] = reason;
            }
        }

        private void wpDbCheck_ShowFromBack(object sender, EventArgs e)
        {
            // Ugly hack here again
            if (gcDbCheck.DataSource == null)
                wizard1.Back();
        }

        private void wpDbConfirm_ShowFromNext(object sender, EventArgs e)
        {
            checkNrErrorDrillings = soundingDs.GetIdbLocationRowPacketsThatExistsInDatabase(checkEditAllowInsertingMeasuresForVp.Checked).Count;
            checkNrOkDrillings = soundingDs.GetIdbLocationRowPacketsToBeTransferred(checkEditAllowInsertingMeasuresForVp.Checked).Count;
            string str; 
            if (checkNrOkDrillings > 0)
            {
                str = String.Format("Valmiina siirtämään {0} tutkimusta tietokantaan.\n\n", checkNrOkDrillings);
                if (checkNrErrorDrillings > 0)
                    str += "Siirrettäväksi oli valittu " + checkNrErrorDrillings + " tutkimusta, joita ei voida siirtää.";
                wizard1.NextEnabled = true;
                if (bAutomate)
                    wizard1.Next();
            }
            else
            {
                str = "Yhtään siirrettäväksi valituista tutkimuksista ei voida siirtää tietokantaan.";
                wizard1.NextEnabled = false;
                if (bAutomate)
                    bAutomate = false;
            }
            labelNrDrillingsToDb.Text = str;

        }

        private void wpToDbProgress_ShowFromBack(object sender, EventArgs e)
        {
            gcDbCheck.DataSource = null;
            wizard1.Back();
        }

        private void wpToDbProgress_ShowFromNext(object sender, EventArgs e)
        {
            transferStats = new TransferFileDataLink.TransferStats(soundingDs);
            if (checkNrOkDrillings == 0)
            {
                // Nothing to transfer
                wizard1.Next();
                return;
            }

            // New transfer
            lbDbProgress.Items.Clear();
            wizard1.NextEnabled = false;
            wizard1.CancelEnabled = false;
            wizard1.BackEnabled = false;

            try
            {
                WaitForCompletion(Worker_AddDrillingsToDb);
            }
            catch
            {
                this.fatalError = "Virhe tutkimusten viennissä tietokantaan. Tiedonsiirtoa ei voida jatkaa.";
                wizard1.NextTo(wpFinish);
                return;
            }

            wizard1.CancelEnabled = true;
            wizard1.Next();

        }

        private void Worker_AddDrillingsToDb()
        {
            if (checkNrOkDrillings == 0)
                return;
            tfdl.DrillingInsertEvent += new TransferFileDataLink.DrillingInsertedEventHandler(Worker_tfdl_DrillingInsertEvent);
            transferStats = tfdl.InsertDrillingsToDataBase(luMetadata.Text, soundingDs, checkEditAllowInsertingMeasuresForVp.Checked);
        }

        private bool Worker_tfdl_DrillingInsertEvent(int cur, int total)
        {
            // Names in display rather than in enum
            IdbLocationRowPacket rowPacket = soundingDs.GetIdbLocationRowPacketsToBeTransferred(checkEditAllowInsertingMeasuresForVp.Checked)[cur];
            string inspType = sts.Labels[rowPacket.InspectionType];
            
            if (rowPacket.NextCombiDrilling != null)
                inspType = "Yhdistelmäkairaus";

            Safe_ListBoxAddItem(lbDbProgress, string.Format("Siirretään {0} \"{1}\" ({2}/{3}) ...",
                inspType, rowPacket.SoundingRow["PTUNNUS"], cur+1, total));

            Safe_SetProgressBarMaximum(progressBarDbInsert, total);
            Safe_SetProgressBarPosition(progressBarDbInsert, cur);
            return this.stopTransfer;
        }

        private void wpDbTransferErrors_ShowFromNext(object sender, EventArgs e)
        {
            if (transferStats.NrErrors == 0)
                wizard1.Next();

            gcDbErrors.DataSource = transferStats.ErrorTable;
            wizard1.BackEnabled = false;
            wizard1.CancelEnabled = false;
        }

        private void wpFinish_ShowFromNext(object sender, EventArgs e)
        {
            // There was a fatal error
            if (fatalError != null)
            {
                labelDrillingCount.Text = this.fatalError;
            }
            else
            {
                labelDrillingCount.Text = "";

                if (stopTransfer || stopCheck)
                    labelDrillingCount.Text = "Tiedonsiirto keskeytettiin.\n\n";

                if (stopCheck == false)
                {
                    labelDrillingCount.Text += transferStats.NrOk;
                    labelDrillingCount.Text += transferStats.NrOk != 1 ? " tutkimusta lisätty" : " tutkimus lisätty";
                    if (checkEditAllowInsertingMeasuresForVp.Checked)
                        labelDrillingCount.Text += " tai päivitetty";
                    labelDrillingCount.Text += ".\n\n";
                }

                if (transferStats != null && transferStats.NrErrors > 0)
                    labelDrillingCount.Text += " Tiedonsiirrossa oli virheitä.\n\n";
            }

            wizard1.BackEnabled = false;
            wizard1.CancelEnabled = false;
            this.Size = new System.Drawing.Size(640, 400);
        }

        private void btnChooseAll_Click(object sender, EventArgs e)
        {
            foreach (System.Data.DataRow dr in ((System.Data.DataTable)gcDrillings.DataSource).Rows)
            {
                if (dr.GetColumnError("Selected") == "" || dr.GetColumnError("Selected") == null)
                    dr["Selected"] = true;
                else
                    dr["Selected"] = false; // Just to show row has some errors. Can't actually transfer these.
            }
            SetSelectedCountText();
        }

        private void btnClearSelection_Click(object sender, EventArgs e)
        {
            foreach (System.Data.DataRow dr in ((System.Data.DataTable)gcDrillings.DataSource).Rows)
                dr["Selected"] = false;
            SetSelectedCountText();
        }

        private void UpdateExampleText()
        {
            var num = (int)spinEditMissingID.Value;
            string begin = teMissingIDBegin.Text;
            labelExample.Text = string.Format("{0}{1} .. {0}{2}", begin, num, num+1);

            if (showErrors)
            {
                HasErrorsWpInputFileSelection();
            }
        }

        private void teMissingIDBegin_EditValueChanged(object sender, EventArgs e)
        {
            UpdateExampleText();
        }

        private void spinEditMissingID_EditValueChanged(object sender, EventArgs e)
        {
            UpdateExampleText();
        }

        private void wizard1_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void btnStopTransfer_Click(object sender, EventArgs e)
        {
            btnStopTransfer.Text = "Odota..";
            btnStopTransfer.Enabled = false;
            stopTransfer = true;
        }

        private void btnDbCheckSave_Click(object sender, EventArgs e)
        {
            ExportGridContents(gcDbCheck, soundingDs.GetIdbLocationRowPacketsThatExistsInDatabase());
        }

        private void btnDbErrorsSave_Click(object sender, EventArgs e)
        {
            ExportGridContents(gcDbErrors, transferStats.FailedLocationRowPackets);
        }

        private void ExportGridContents(DevExpress.XtraGrid.GridControl gc, System.Collections.Generic.List<IdbLocationRowPacket> soundingsToWrite)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.InitialDirectory = System.IO.Path.GetDirectoryName(tekFile);
            sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(tekFile);

            if (gc == gcDbCheck)
                sfd.FileName += "_tarkastus";
            if (gc == gcDbErrors)
                sfd.FileName += "_siirtovirheet";
            
            switch (sts.InfraTransferMap.CurrentInfraVersion)
            {
                case TransferFileDataLink.InfraVersion.Infra10:
                    sfd.FilterIndex = 1;
                    break;
                case TransferFileDataLink.InfraVersion.Infra20:
                    sfd.FilterIndex = 2;
                    break;
                default:
                    sfd.FilterIndex = (int)sts.InfraTransferMap.CurrentInfraVersion - 21 + 3;
                    break;
            }

            string str = "";
            string[] vers = new string[4]{"1.0", "2.0", "2.1", "2.2"};
            foreach(string ver in vers)
                str += "Infra -pohjatutkimustiedosto " + ver + " (*.npinf)|*.npinf|";
            TransferFileDataLink.VersionToString(sts.InfraTransferMap.CurrentInfraVersion);
            
            sfd.Filter = str + "Vain teksti (*.txt)|*.txt|Web-sivu (*.htm)|*.htm|Excel-työkirja (*.xls)|*.xls";

            if (dh.topMostDisabler.ShowDialog(sfd) != System.Windows.Forms.DialogResult.OK)
                return;

            try
            {
                if (sfd.FilterIndex >= 1 && sfd.FilterIndex <= 4)
                {
                    // This should be quite rare (insert errors).
                    // But still a little ugly to change info here.
                    var prevVer = sts.InfraTransferMap.CurrentInfraVersion;
                    sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.FromInt(sfd.FilterIndex - 1);
                    try
                    {
                        TransferFileWriter.WriteInfraFile(soundingDs, soundingsToWrite, sfd.FileName, sts, null);
                    }
                    finally
                    {
                        sts.InfraTransferMap.CurrentInfraVersion = prevVer;
                    }
                }
                if (sfd.FilterIndex == 5)
                    gc.ExportToText(sfd.FileName);
                if (sfd.FilterIndex == 6)
                    gc.ExportToHtml(sfd.FileName);
                if (sfd.FilterIndex == 7)
                    gc.ExportToXls(sfd.FileName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Tiedoston kirjoitus ei onnistunut.\n\nVirheilmoitus:" + ex.Message);
            }
        }

        private void btnStopCheck_Click(object sender, EventArgs e)
        {
            btnStopCheck.Text = "Odota..";
            btnStopCheck.Enabled = false;
            stopCheck = true;
        }
        
        private void wpDbSoilCheck_ShowFromNext(object sender, EventArgs e)
        {
            if (soilNotFound.Count == 0)
                wizard1.Next();

            dtSoilCheck = new System.Data.DataTable();
            dtSoilCheck.Columns.Add("SoilType", typeof(String));
            dtSoilCheck.Columns.Add("Replacement", typeof(String));
            foreach (string soilName in soilNotFound.Keys)
            {
                System.Data.DataRow dr = dtSoilCheck.NewRow();
                dr["SoilType"] = soilName;
                dtSoilCheck.Rows.Add(dr);
            }

            // Repository combobox for selecting soiltypes
            DevExpress.XtraEditors.Repository.RepositoryItemComboBox riCBST = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            riCBST.DropDownRows = 15;
            riCBST.Items.Add("<Ei muutosta>");
            riCBST.Items.Add("<Määrittelemätön>");
            riCBST.Items.Add("<Tyhjä>");
            // local copy since sorting is more a visual thing
            System.Collections.Generic.List<SoilItem> cboOrderedNames = new System.Collections.Generic.List<SoilItem>(soilNames.Values);
            cboOrderedNames.Sort(); // see IComparable<SoilItem> implementation for sort order
            foreach (SoilItem itm in cboOrderedNames)
                riCBST.Items.Add(itm.ToString());
            riCBST.Sorted = false;
            riCBST.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            riCBST.NullText = "<Ei muutosta>";

            // Set the repository item to the column and set data source
            gvSoilCheck.Columns["Replacement"].ColumnEdit = riCBST;
            gcSoilCheck.DataSource = dtSoilCheck;
        }

        private void wpDbSoilCheck_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
        {
            if (dtSoilCheck == null)
                return; // No soilnames to replace

            foreach (System.Data.DataRow dr in dtSoilCheck.Rows)
            {
                string soarThat = dr["SoilType"] as string; // See "soilNotFound[soilName] = alDrs" variable
                
                System.Collections.ArrayList alDrs = soilNotFound[soarThat] as System.Collections.ArrayList; // List of rows to modify
                if (alDrs == null)
                    continue;

                foreach (System.Data.DataRow drCurs in alDrs)
                {
                    string replaceWith = dr["Replacement"] as string;
                    if (replaceWith == null || replaceWith == "<Ei muutosta>")
                        continue;

                    if (replaceWith == "<Määrittelemätön>")
                    {
                        replaceWith = "Ma";
                        if (drCurs.IsNull("KOMMENTTI"))
                        {
                            drCurs["KOMMENTTI"] = soarThat;
                        }
                        else
                        {
                            string replacementComment = drCurs["KOMMENTTI"] as string;
                            string stejto = " " + soarThat;
                            int maxlen = drCurs.Table.Columns["KOMMENTTI"].MaxLength;
                            replacementComment = replacementComment.Substring(0, Math.Min(replacementComment.Length, maxlen - stejto.Length));
                            drCurs["KOMMENTTI"] = replacementComment + stejto;
                        }
                    }

                    if (replaceWith == "<Tyhjä>")
                        replaceWith = "";

                    if (replaceWith != "")
                    {
                        // soilnames are extended in display mat so 
                        var itm = soilNamesDisplay[replaceWith];
                        replaceWith = itm.SoilName;
                    }

                    drCurs["MAALAJI"] = replaceWith; // it it was empty, set handled above
                }
            }
        }

        private void wpDbSoilCheck_ShowFromBack(object sender, EventArgs e)
        {
            // Nothing to modify
            if (soilNotFound.Count == 0)
                wizard1.Back();
        }

        private void TransferFileReaderWizard_Load(object sender, EventArgs e)
        {
            GARNOTRO.Base.Drawing.UI.WindowXPThemeHelper.FormLoad(this);
        }

        private void gvDrillings_CellValueChanging(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (sender is DevExpress.XtraGrid.Views.Grid.GridView == false)
                return;
            
            DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            System.Data.DataRow currow = gv.GetDataRow(e.RowHandle);
            int rowIndex = System.Convert.ToInt32(currow["RowId"].ToString());

            // disallowed row (checked==false)
            if (currow.GetColumnError(e.Column.ColumnHandle) != null && currow.GetColumnError(e.Column.ColumnHandle) != "")
            {
                gv.BeginDataUpdate();
                currow["Selected"] = false;
                gv.EndDataUpdate();
                SetSelectedCountText();
                return;
            }

            if (e.Column.FieldName == "Selected" && e.Value is bool)
            {
                bool selected = (bool)e.Value;
                gv.BeginDataUpdate();
                currow["Selected"] = selected;
                gv.EndDataUpdate();
                SetSelectedCountText();
            }
        }

        private int GetSelectedCount()
        {
            int cnt = 0;
            foreach(System.Data.DataRow cur in soundingDs.LocationRowPacketsAsDataTable.Rows)
            {
                if (cur["Selected"] is bool && (bool)cur["Selected"])
                    cnt++;
            }
            return cnt;
        }

        private void btnNewMetaData_Click(object sender, EventArgs e)
        {
            AddMetaData addMetaData = new AddMetaData();
            DialogResult dr = dh.topMostDisabler.ShowDialog(addMetaData);

            if (dr == DialogResult.OK)
            {
                string metaDataId = addMetaData.textBoxMetaDataId.Text;
                if (!dh.check.MetaDataIdAlreadyExists(metaDataId))
                {
                    if (dh.dbAction.AddMetaData(metaDataId, addMetaData.textBoxSupplier.Text, addMetaData.textBoxResponsible.Text))
                    {
                        dh.load.LoadMainDs();
                        dh.handling.HandleBaseInfo();
                        dh.load.InitLuMetaData(luMetadata); // is somehow shared?
                        luMetadata.EditValue = metaDataId; // select added value
                    }
                    else
                        dh.topMostDisabler.Show("Virhe: Metatunnusta " + metaDataId + " ei voitu lisätä.");
                }
                else
                {
                    luMetadata.EditValue = metaDataId; // select added value
                    dh.topMostDisabler.Show("Metatunnus " + metaDataId + " on jo olemassa.");
                    luMetadata.ShowPopup();
                }
            }
        }

        private void simpleButtonCheckSelected_Click(object sender, EventArgs e)
        {
            // Toggle selection of hand picked rows between "on" and "off"
            bool? onOff = null;
            for (int i = 0; i < gvDrillings.SelectedRowsCount; i++)
            {
                if(gvDrillings.GetSelectedRows()[i] >= 0)
                {
                    System.Data.DataRow dr = gvDrillings.GetDataRow(gvDrillings.GetSelectedRows()[i]);
                    if (dr != null)
                    {
                        if (dr.GetColumnError("Selected") == "" || dr.GetColumnError("Selected") == null)
                        {
                            if (onOff == null)
                                onOff = (bool)dr["Selected"] != true;
                            dr["Selected"] = onOff;
                        }
                        else
                        {
                            dr["Selected"] = false; // Just to show row has some errors. Can't actually transfer these.
                        }
                    }
                }
            }
            // and then update selected count label
            SetSelectedCountText();
        }

        private void SetSelectedCountText()
        {
            int num = GetSelectedCount();
            labelSelectedCount.Text = "Valittu " + num + " / " + soundingDs.LocationRowPackets.Count;
        }

        private void simpleButtonInputFileCheckSave_Click(object sender, EventArgs e)
        {
            // Texfile writer
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "Tekstitiedosto (*.txt)|*.txt";

            if (dh.topMostDisabler.ShowDialog(sfd) != DialogResult.OK)
                return;

            if (sfd.FileName != "")
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(sfd.FileName);
                foreach (System.Data.DataRow dr in (gridControlDroppedLines.DataSource as System.Data.DataTable).Rows)
                {
                    string joined = "";
                    foreach (object o in dr.ItemArray)
                    {
                        joined += o.ToString();
                        joined += '\t';
                    }
                    sw.WriteLine(joined.TrimEnd());
                }
                sw.Close();
            }
        }

        private void wpInputFileCheckResults_ShowFromNext(object sender, EventArgs e)
        {
            gridControlDroppedLines.DataSource = dtDroppedRows;

            if (bAutomate)
            {
                bAutomate = !ShowErrorMessageIfErrorsOccured();
                if (bAutomate)
                    wizard1.Next();
            }
        }

        private void wpInputFileCheckResults_ShowFromBack(object sender, EventArgs e)
        {
            gridControlDroppedLines.DataSource = dtDroppedRows;
        }

        private void wpTransferFileCheck_ShowFromNext(object sender, EventArgs e)
        {
            if (!bAutomate)
                ShowErrorMessageIfErrorsOccured();
            else
            {
                if (!ShowErrorMessageIfErrorsOccured())
                    wizard1.Next();
            }
        }
        
        private void simpleButtonSaveLogFile_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.InitialDirectory = System.IO.Path.GetDirectoryName(tekFile);
            sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(tekFile);
            sfd.Filter = "Pilkkuerotettu tekstitiedosto (*.csv)|*.csv|Tabulaattorierotettu tekstitiedosto (*.txt)|*.txt";
            if (dh.topMostDisabler.ShowDialog(sfd) != DialogResult.OK)
                return;
            
            string str = TransferFileDataLink.BuildTransferLogFileString(sts, this.soundingDs, this.transferStats, this.showErrorMode);
            string separatedFileContent = "";
            if (sfd.FilterIndex == 1)
                separatedFileContent = ConvertToCommaSeparatedFormat(str);
            if (sfd.FilterIndex == 2)
                separatedFileContent = str;
            
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(sfd.FileName, false, System.Text.Encoding.Default))
            {
                separatedFileContent = separatedFileContent.Replace("\r", "");
                separatedFileContent = separatedFileContent.Replace("\n", Environment.NewLine);
                sw.Write(separatedFileContent);
                sw.Close();
            }
        }

        private string ConvertToCommaSeparatedFormat(string tabSeparated)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string[] lines = tabSeparated.Split(new char[] { '\n' });
            foreach(string line in lines)
            {
                sb.AppendLine("\"" + line.Replace("\t", "\";\"") + "\"");
            }
            return sb.ToString();
        }

        private void cbTargetProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            string warning = "";
            if (projects == null)
                return;
            foreach (System.Data.DataRow row in projects.Tables["so_project"].Rows)
            {
                if (row["projtunnus"].ToString() != cbTargetProject.Text)
                    continue;

                string projkoord = "";
                if(!row.IsNull("koordjarj"))
                    projkoord = row["koordjarj"].ToString();
                if (this.coordinateSystem != projkoord)
                    warning = "eri koordinaatti järjestelmä (Projekti: '" + projkoord + "', tiedosto: '" + this.coordinateSystem + "')";

                projkoord = "";
                if (!row.IsNull("korkeusjarj"))
                    projkoord = row["korkeusjarj"].ToString();
                if (this.heightSystem != projkoord)
                {
                    if (warning != "")
                        warning += " ja ";
                    warning += "eri korkeusjärjestelmä (Projekti: '" + projkoord + "', tiedosto: '" + this.heightSystem + "')";
                }

                pictureBoxWarning.Visible = labelWarning.Visible = warning != "";
                pictureBoxWarning.Image = System.Drawing.Bitmap.FromHicon(System.Drawing.SystemIcons.Warning.Handle);
                if (labelWarning.Visible)
                    labelWarning.Text = "HUOM! Projektissa on " + warning + " kuin siirtotiedostossa.";
            }

        }

        private void TransferFileReaderWizard_Shown(object sender, EventArgs e)
        {
            if (bAutomate)
            {
                wizard1.Next();
            }
        }

        // Soil item used to have better display for the soil type selector
        private class SoilItem : IComparable<SoilItem>
        {
            private int soilClassSortOrder;

            public SoilItem(string soilClass, string soilName)
            {
                this.SoilClass = soilClass;
                this.SoilName = soilName;
            }

            public override string ToString()
            {
                if (soilClass == "EM")
                    return "Epäv. " + soilName;
                return soilName;
            }

            private string soilClass;
            public string SoilClass
            {
                get { return soilClass; }
                set
                {
                    soilClass = value;
                    // The "common" soil types should be first, EM last.
                    if (soilClass == "EM")
                        soilClassSortOrder = 5;

                    // all others to same soilClass
                    else
                        soilClassSortOrder = 0;
                }
            }

            private string soilName;
            public string SoilName
            {
                get { return soilName; }
                set { soilName = value; }
            }

            // Compare has to refer to order of display instead than alphabetical
            // due to EM-class sorting first in SOIL_TYPE table and Invariant.
            public int CompareTo(SoilItem other)
            {
                if (other == null)
                    return System.Collections.Comparer.Default.Compare(this, other);

                if (this.soilClassSortOrder != other.soilClassSortOrder)
                    return this.soilClassSortOrder.CompareTo(other.soilClassSortOrder);
                
                if (this.soilClass != other.soilClass)
                    return this.soilClass.CompareTo(other.soilClass);
                
                return this.soilName.CompareTo(other.soilName);
            }
        }
    }
}

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish
{
    partial class SoundingsPublisherAdmin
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
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundingsPublisherAdmin));
            this.colPROJ_STATUS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEditProjStatus = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colCOORDSYS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageProjects = new DevExpress.XtraTab.XtraTabPage();
            this.btnRemoveFromPublish = new System.Windows.Forms.Button();
            this.checkBoxFilterPublish = new System.Windows.Forms.CheckBox();
            this.gridControlProjectLocations = new DevExpress.XtraGrid.GridControl();
            this.vSOPUBPROJECTANALYZEBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.publish = new Cyvovo.Beldalio.NPSoundingsEditor.Publish.Publish();
            this.gridViewProjectLocations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPROJEKTI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDESCRIPTION1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNIMI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSNR_COUNT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMIN_X = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMAX_X = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMIN_Y = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMAX_Y = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTDDEV_X = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTDDEV_Y = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.xtraTabPagePublishedProjects = new DevExpress.XtraTab.XtraTabPage();
            this.labelPublishStats = new System.Windows.Forms.Label();
            this.gridControlPublishedProjects = new DevExpress.XtraGrid.GridControl();
            this.vSOPUBPUBLISHEDPROJBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewPublishedProjects = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPROJEKTI1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNIMI1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKUVAUS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKOORDJARJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTARY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPAINO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHEIJARI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSIIPI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPUTKI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKALLIONAYTE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKOEKUOPPA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPURISTINHEIJARI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCPTU = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPORAKONE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHNYT_NAYTE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colHTON_NAYTE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colORSIVESI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPOHJAVESI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageErrorLog = new DevExpress.XtraTab.XtraTabPage();
            this.btnClearLog = new System.Windows.Forms.Button();
            this.gridControlErrorLog = new DevExpress.XtraGrid.GridControl();
            this.vSOPUBERRORSBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewErrorLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFROM_PROJ = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colERRCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLDATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.v_SO_PUB_PUBLISHED_PROJTableAdapter = new Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_PUBLISHED_PROJTableAdapter();
            this.v_SO_PUB_PROJECT_ANALYZETableAdapter = new Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_PROJECT_ANALYZETableAdapter();
            this.v_SO_PUB_ERRORSTableAdapter = new Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_ERRORSTableAdapter();
            this.btnClose = new System.Windows.Forms.Button();
            this.labelDBID = new System.Windows.Forms.Label();
            this.linkLabelUpdate = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditProjStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPageProjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBPROJECTANALYZEBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.publish)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProjectLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.xtraTabPagePublishedProjects.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPublishedProjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBPUBLISHEDPROJBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPublishedProjects)).BeginInit();
            this.xtraTabPageErrorLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlErrorLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBERRORSBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrorLog)).BeginInit();
            this.SuspendLayout();
            // 
            // colPROJ_STATUS
            // 
            this.colPROJ_STATUS.AppearanceHeader.Options.UseTextOptions = true;
            this.colPROJ_STATUS.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPROJ_STATUS.Caption = "Tila";
            this.colPROJ_STATUS.ColumnEdit = this.repositoryItemLookUpEditProjStatus;
            this.colPROJ_STATUS.FieldName = "STATUS";
            this.colPROJ_STATUS.Name = "colPROJ_STATUS";
            this.colPROJ_STATUS.Visible = true;
            this.colPROJ_STATUS.VisibleIndex = 0;
            this.colPROJ_STATUS.Width = 88;
            // 
            // repositoryItemLookUpEditProjStatus
            // 
            this.repositoryItemLookUpEditProjStatus.AutoHeight = false;
            this.repositoryItemLookUpEditProjStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditProjStatus.Name = "repositoryItemLookUpEditProjStatus";
            // 
            // colCOORDSYS
            // 
            this.colCOORDSYS.AppearanceHeader.Options.UseTextOptions = true;
            this.colCOORDSYS.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCOORDSYS.Caption = "Koordinaatisto";
            this.colCOORDSYS.FieldName = "COORD_SYS";
            this.colCOORDSYS.Name = "colCOORDSYS";
            this.colCOORDSYS.Visible = true;
            this.colCOORDSYS.VisibleIndex = 4;
            this.colCOORDSYS.Width = 82;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl1.Appearance.ForeColor = System.Drawing.Color.Red;
            this.xtraTabControl1.Appearance.Options.UseForeColor = true;
            this.xtraTabControl1.Location = new System.Drawing.Point(12, 12);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPageProjects;
            this.xtraTabControl1.Size = new System.Drawing.Size(974, 481);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageProjects,
            this.xtraTabPagePublishedProjects,
            this.xtraTabPageErrorLog});
            this.xtraTabControl1.Text = "xtraTabControl1";
            // 
            // xtraTabPageProjects
            // 
            this.xtraTabPageProjects.Controls.Add(this.btnRemoveFromPublish);
            this.xtraTabPageProjects.Controls.Add(this.checkBoxFilterPublish);
            this.xtraTabPageProjects.Controls.Add(this.gridControlProjectLocations);
            this.xtraTabPageProjects.Name = "xtraTabPageProjects";
            this.xtraTabPageProjects.Size = new System.Drawing.Size(966, 453);
            this.xtraTabPageProjects.Text = "Projektit";
            // 
            // btnRemoveFromPublish
            // 
            this.btnRemoveFromPublish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveFromPublish.Location = new System.Drawing.Point(852, 411);
            this.btnRemoveFromPublish.Name = "btnRemoveFromPublish";
            this.btnRemoveFromPublish.Size = new System.Drawing.Size(111, 23);
            this.btnRemoveFromPublish.TabIndex = 14;
            this.btnRemoveFromPublish.Text = "Poista julkaisusta";
            this.toolTip1.SetToolTip(this.btnRemoveFromPublish, "Poistaa valitut projektit julkaisutietokannasta.");
            this.btnRemoveFromPublish.UseVisualStyleBackColor = true;
            this.btnRemoveFromPublish.Click += new System.EventHandler(this.btnUnpublish_Click);
            // 
            // checkBoxFilterPublish
            // 
            this.checkBoxFilterPublish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxFilterPublish.AutoSize = true;
            this.checkBoxFilterPublish.Location = new System.Drawing.Point(3, 411);
            this.checkBoxFilterPublish.Name = "checkBoxFilterPublish";
            this.checkBoxFilterPublish.Size = new System.Drawing.Size(255, 17);
            this.checkBoxFilterPublish.TabIndex = 1;
            this.checkBoxFilterPublish.Text = "Näytä ainoastaan projektit, joita ei voida julkaista";
            this.checkBoxFilterPublish.UseVisualStyleBackColor = true;
            this.checkBoxFilterPublish.CheckedChanged += new System.EventHandler(this.checkBoxFilterPublish_CheckedChanged);
            // 
            // gridControlProjectLocations
            // 
            this.gridControlProjectLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlProjectLocations.DataSource = this.vSOPUBPROJECTANALYZEBindingSource;
            this.gridControlProjectLocations.EmbeddedNavigator.Name = "";
            this.gridControlProjectLocations.Location = new System.Drawing.Point(3, 3);
            this.gridControlProjectLocations.MainView = this.gridViewProjectLocations;
            this.gridControlProjectLocations.Name = "gridControlProjectLocations";
            this.gridControlProjectLocations.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemLookUpEditProjStatus});
            this.gridControlProjectLocations.Size = new System.Drawing.Size(960, 402);
            this.gridControlProjectLocations.TabIndex = 0;
            this.gridControlProjectLocations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewProjectLocations});
            // 
            // vSOPUBPROJECTANALYZEBindingSource
            // 
            this.vSOPUBPROJECTANALYZEBindingSource.DataMember = "V_SO_PUB_PROJECT_ANALYZE";
            this.vSOPUBPROJECTANALYZEBindingSource.DataSource = this.publish;
            // 
            // publish
            // 
            this.publish.DataSetName = "Publish";
            this.publish.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // gridViewProjectLocations
            // 
            this.gridViewProjectLocations.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPROJEKTI,
            this.colDESCRIPTION1,
            this.colNIMI,
            this.colSNR_COUNT,
            this.colMIN_X,
            this.colMAX_X,
            this.colMIN_Y,
            this.colMAX_Y,
            this.colSTDDEV_X,
            this.colSTDDEV_Y,
            this.colCOORDSYS,
            this.colPROJ_STATUS});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Column = this.colPROJ_STATUS;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            styleFormatCondition1.Tag = "";
            styleFormatCondition1.Value1 = 0;
            this.gridViewProjectLocations.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gridViewProjectLocations.GridControl = this.gridControlProjectLocations;
            this.gridViewProjectLocations.Name = "gridViewProjectLocations";
            this.gridViewProjectLocations.OptionsBehavior.Editable = false;
            this.gridViewProjectLocations.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewProjectLocations.OptionsCustomization.AllowFilter = false;
            this.gridViewProjectLocations.OptionsCustomization.AllowGroup = false;
            this.gridViewProjectLocations.OptionsSelection.MultiSelect = true;
            this.gridViewProjectLocations.OptionsView.ShowGroupPanel = false;
            this.gridViewProjectLocations.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPROJ_STATUS, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPROJEKTI, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colPROJEKTI
            // 
            this.colPROJEKTI.AppearanceHeader.Options.UseTextOptions = true;
            this.colPROJEKTI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPROJEKTI.Caption = "Projekti";
            this.colPROJEKTI.FieldName = "FROM_PROJ";
            this.colPROJEKTI.Name = "colPROJEKTI";
            this.colPROJEKTI.Visible = true;
            this.colPROJEKTI.VisibleIndex = 1;
            this.colPROJEKTI.Width = 70;
            // 
            // colDESCRIPTION1
            // 
            this.colDESCRIPTION1.AppearanceHeader.Options.UseTextOptions = true;
            this.colDESCRIPTION1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDESCRIPTION1.Caption = "Kuvaus";
            this.colDESCRIPTION1.FieldName = "DESCRIPTION";
            this.colDESCRIPTION1.Name = "colDESCRIPTION1";
            this.colDESCRIPTION1.Visible = true;
            this.colDESCRIPTION1.VisibleIndex = 3;
            this.colDESCRIPTION1.Width = 107;
            // 
            // colNIMI
            // 
            this.colNIMI.AppearanceHeader.Options.UseTextOptions = true;
            this.colNIMI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNIMI.Caption = "Nimi";
            this.colNIMI.FieldName = "PROJ_NAME";
            this.colNIMI.Name = "colNIMI";
            this.colNIMI.Visible = true;
            this.colNIMI.VisibleIndex = 2;
            this.colNIMI.Width = 101;
            // 
            // colSNR_COUNT
            // 
            this.colSNR_COUNT.AppearanceHeader.Options.UseTextOptions = true;
            this.colSNR_COUNT.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSNR_COUNT.Caption = "Sijainteja";
            this.colSNR_COUNT.FieldName = "SNR_COUNT";
            this.colSNR_COUNT.Name = "colSNR_COUNT";
            this.colSNR_COUNT.Visible = true;
            this.colSNR_COUNT.VisibleIndex = 11;
            this.colSNR_COUNT.Width = 56;
            // 
            // colMIN_X
            // 
            this.colMIN_X.AppearanceHeader.Options.UseTextOptions = true;
            this.colMIN_X.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMIN_X.Caption = "Minimi X";
            this.colMIN_X.DisplayFormat.FormatString = "0.000";
            this.colMIN_X.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMIN_X.FieldName = "MIN_X";
            this.colMIN_X.Name = "colMIN_X";
            this.colMIN_X.Visible = true;
            this.colMIN_X.VisibleIndex = 5;
            this.colMIN_X.Width = 80;
            // 
            // colMAX_X
            // 
            this.colMAX_X.AppearanceHeader.Options.UseTextOptions = true;
            this.colMAX_X.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMAX_X.Caption = "Maksimi X";
            this.colMAX_X.DisplayFormat.FormatString = "0.000";
            this.colMAX_X.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMAX_X.FieldName = "MAX_X";
            this.colMAX_X.Name = "colMAX_X";
            this.colMAX_X.Visible = true;
            this.colMAX_X.VisibleIndex = 6;
            this.colMAX_X.Width = 80;
            // 
            // colMIN_Y
            // 
            this.colMIN_Y.AppearanceHeader.Options.UseTextOptions = true;
            this.colMIN_Y.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMIN_Y.Caption = "Minimi Y";
            this.colMIN_Y.DisplayFormat.FormatString = "0.000";
            this.colMIN_Y.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMIN_Y.FieldName = "MIN_Y";
            this.colMIN_Y.Name = "colMIN_Y";
            this.colMIN_Y.Visible = true;
            this.colMIN_Y.VisibleIndex = 7;
            this.colMIN_Y.Width = 80;
            // 
            // colMAX_Y
            // 
            this.colMAX_Y.AppearanceHeader.Options.UseTextOptions = true;
            this.colMAX_Y.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMAX_Y.Caption = "Maksimi Y";
            this.colMAX_Y.DisplayFormat.FormatString = "0.000";
            this.colMAX_Y.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colMAX_Y.FieldName = "MAX_Y";
            this.colMAX_Y.Name = "colMAX_Y";
            this.colMAX_Y.Visible = true;
            this.colMAX_Y.VisibleIndex = 8;
            this.colMAX_Y.Width = 80;
            // 
            // colSTDDEV_X
            // 
            this.colSTDDEV_X.AppearanceHeader.Options.UseTextOptions = true;
            this.colSTDDEV_X.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSTDDEV_X.Caption = "Hajonta X";
            this.colSTDDEV_X.DisplayFormat.FormatString = "0.00";
            this.colSTDDEV_X.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colSTDDEV_X.FieldName = "STDDEV_X";
            this.colSTDDEV_X.Name = "colSTDDEV_X";
            this.colSTDDEV_X.Visible = true;
            this.colSTDDEV_X.VisibleIndex = 9;
            this.colSTDDEV_X.Width = 69;
            // 
            // colSTDDEV_Y
            // 
            this.colSTDDEV_Y.AppearanceHeader.Options.UseTextOptions = true;
            this.colSTDDEV_Y.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSTDDEV_Y.Caption = "Hajonta Y";
            this.colSTDDEV_Y.DisplayFormat.FormatString = "0.00";
            this.colSTDDEV_Y.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colSTDDEV_Y.FieldName = "STDDEV_Y";
            this.colSTDDEV_Y.Name = "colSTDDEV_Y";
            this.colSTDDEV_Y.Visible = true;
            this.colSTDDEV_Y.VisibleIndex = 10;
            this.colSTDDEV_Y.Width = 56;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.ValueChecked = 1;
            this.repositoryItemCheckEdit1.ValueUnchecked = 0;
            // 
            // xtraTabPagePublishedProjects
            // 
            this.xtraTabPagePublishedProjects.Controls.Add(this.labelPublishStats);
            this.xtraTabPagePublishedProjects.Controls.Add(this.gridControlPublishedProjects);
            this.xtraTabPagePublishedProjects.Name = "xtraTabPagePublishedProjects";
            this.xtraTabPagePublishedProjects.Size = new System.Drawing.Size(966, 453);
            this.xtraTabPagePublishedProjects.Text = "Julkaisutietokanta";
            // 
            // labelPublishStats
            // 
            this.labelPublishStats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelPublishStats.AutoSize = true;
            this.labelPublishStats.Location = new System.Drawing.Point(4, 412);
            this.labelPublishStats.Name = "labelPublishStats";
            this.labelPublishStats.Size = new System.Drawing.Size(271, 13);
            this.labelPublishStats.TabIndex = 1;
            this.labelPublishStats.Text = "Projekteja julkaistu {0} kpl, tutkimuksia yhteensä {1} kpl.";
            // 
            // gridControlPublishedProjects
            // 
            this.gridControlPublishedProjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlPublishedProjects.DataSource = this.vSOPUBPUBLISHEDPROJBindingSource;
            this.gridControlPublishedProjects.EmbeddedNavigator.Name = "";
            this.gridControlPublishedProjects.Location = new System.Drawing.Point(3, 3);
            this.gridControlPublishedProjects.MainView = this.gridViewPublishedProjects;
            this.gridControlPublishedProjects.Name = "gridControlPublishedProjects";
            this.gridControlPublishedProjects.Size = new System.Drawing.Size(960, 402);
            this.gridControlPublishedProjects.TabIndex = 0;
            this.gridControlPublishedProjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPublishedProjects});
            // 
            // vSOPUBPUBLISHEDPROJBindingSource
            // 
            this.vSOPUBPUBLISHEDPROJBindingSource.DataMember = "V_SO_PUB_PUBLISHED_PROJ";
            this.vSOPUBPUBLISHEDPROJBindingSource.DataSource = this.publish;
            // 
            // gridViewPublishedProjects
            // 
            this.gridViewPublishedProjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPROJEKTI1,
            this.colNIMI1,
            this.colKUVAUS,
            this.colKOORDJARJ,
            this.colTARY,
            this.colPAINO,
            this.colHEIJARI,
            this.colSIIPI,
            this.colPUTKI,
            this.colKALLIONAYTE,
            this.colKOEKUOPPA,
            this.colPURISTINHEIJARI,
            this.colCPTU,
            this.colPORAKONE,
            this.colHNYT_NAYTE,
            this.colHTON_NAYTE,
            this.colORSIVESI,
            this.colPOHJAVESI,
            this.colTOTAL});
            this.gridViewPublishedProjects.GridControl = this.gridControlPublishedProjects;
            this.gridViewPublishedProjects.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TOTAL", this.colTOTAL, "")});
            this.gridViewPublishedProjects.Name = "gridViewPublishedProjects";
            this.gridViewPublishedProjects.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewPublishedProjects.OptionsCustomization.AllowFilter = false;
            this.gridViewPublishedProjects.OptionsCustomization.AllowGroup = false;
            this.gridViewPublishedProjects.OptionsSelection.MultiSelect = true;
            this.gridViewPublishedProjects.OptionsView.ShowGroupPanel = false;
            this.gridViewPublishedProjects.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colPROJEKTI1, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colPROJEKTI1
            // 
            this.colPROJEKTI1.AppearanceHeader.Options.UseTextOptions = true;
            this.colPROJEKTI1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPROJEKTI1.Caption = "Projekti";
            this.colPROJEKTI1.FieldName = "PROJEKTI";
            this.colPROJEKTI1.Name = "colPROJEKTI1";
            this.colPROJEKTI1.OptionsColumn.AllowEdit = false;
            this.colPROJEKTI1.Visible = true;
            this.colPROJEKTI1.VisibleIndex = 0;
            this.colPROJEKTI1.Width = 116;
            // 
            // colNIMI1
            // 
            this.colNIMI1.AppearanceHeader.Options.UseTextOptions = true;
            this.colNIMI1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colNIMI1.Caption = "Nimi";
            this.colNIMI1.FieldName = "NIMI";
            this.colNIMI1.Name = "colNIMI1";
            this.colNIMI1.OptionsColumn.AllowEdit = false;
            this.colNIMI1.Visible = true;
            this.colNIMI1.VisibleIndex = 1;
            this.colNIMI1.Width = 180;
            // 
            // colKUVAUS
            // 
            this.colKUVAUS.AppearanceHeader.Options.UseTextOptions = true;
            this.colKUVAUS.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKUVAUS.Caption = "Kuvaus";
            this.colKUVAUS.FieldName = "KUVAUS";
            this.colKUVAUS.Name = "colKUVAUS";
            this.colKUVAUS.OptionsColumn.AllowEdit = false;
            this.colKUVAUS.Visible = true;
            this.colKUVAUS.VisibleIndex = 2;
            this.colKUVAUS.Width = 332;
            // 
            // colKOORDJARJ
            // 
            this.colKOORDJARJ.AppearanceHeader.Options.UseTextOptions = true;
            this.colKOORDJARJ.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKOORDJARJ.Caption = "Koordinaatisto";
            this.colKOORDJARJ.FieldName = "KOORDJARJ";
            this.colKOORDJARJ.Name = "colKOORDJARJ";
            this.colKOORDJARJ.OptionsColumn.AllowEdit = false;
            this.colKOORDJARJ.Visible = true;
            this.colKOORDJARJ.VisibleIndex = 3;
            this.colKOORDJARJ.Width = 143;
            // 
            // colTARY
            // 
            this.colTARY.AppearanceHeader.Options.UseTextOptions = true;
            this.colTARY.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTARY.Caption = "TARY";
            this.colTARY.FieldName = "TARY";
            this.colTARY.Name = "colTARY";
            this.colTARY.OptionsColumn.AllowEdit = false;
            // 
            // colPAINO
            // 
            this.colPAINO.AppearanceHeader.Options.UseTextOptions = true;
            this.colPAINO.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPAINO.Caption = "PAINO";
            this.colPAINO.FieldName = "PAINO";
            this.colPAINO.Name = "colPAINO";
            this.colPAINO.OptionsColumn.AllowEdit = false;
            // 
            // colHEIJARI
            // 
            this.colHEIJARI.AppearanceHeader.Options.UseTextOptions = true;
            this.colHEIJARI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colHEIJARI.Caption = "HEIJARI";
            this.colHEIJARI.FieldName = "HEIJARI";
            this.colHEIJARI.Name = "colHEIJARI";
            this.colHEIJARI.OptionsColumn.AllowEdit = false;
            // 
            // colSIIPI
            // 
            this.colSIIPI.AppearanceHeader.Options.UseTextOptions = true;
            this.colSIIPI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSIIPI.Caption = "SIIPI";
            this.colSIIPI.FieldName = "SIIPI";
            this.colSIIPI.Name = "colSIIPI";
            this.colSIIPI.OptionsColumn.AllowEdit = false;
            // 
            // colPUTKI
            // 
            this.colPUTKI.AppearanceHeader.Options.UseTextOptions = true;
            this.colPUTKI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPUTKI.Caption = "PUTKI";
            this.colPUTKI.FieldName = "PUTKI";
            this.colPUTKI.Name = "colPUTKI";
            this.colPUTKI.OptionsColumn.AllowEdit = false;
            // 
            // colKALLIONAYTE
            // 
            this.colKALLIONAYTE.AppearanceHeader.Options.UseTextOptions = true;
            this.colKALLIONAYTE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKALLIONAYTE.Caption = "KALLIONAYTE";
            this.colKALLIONAYTE.FieldName = "KALLIONAYTE";
            this.colKALLIONAYTE.Name = "colKALLIONAYTE";
            this.colKALLIONAYTE.OptionsColumn.AllowEdit = false;
            // 
            // colKOEKUOPPA
            // 
            this.colKOEKUOPPA.AppearanceHeader.Options.UseTextOptions = true;
            this.colKOEKUOPPA.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colKOEKUOPPA.Caption = "KOEKUOPPA";
            this.colKOEKUOPPA.FieldName = "KOEKUOPPA";
            this.colKOEKUOPPA.Name = "colKOEKUOPPA";
            this.colKOEKUOPPA.OptionsColumn.AllowEdit = false;
            // 
            // colPURISTINHEIJARI
            // 
            this.colPURISTINHEIJARI.AppearanceHeader.Options.UseTextOptions = true;
            this.colPURISTINHEIJARI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPURISTINHEIJARI.Caption = "PURISTINHEIJARI";
            this.colPURISTINHEIJARI.FieldName = "PURISTINHEIJARI";
            this.colPURISTINHEIJARI.Name = "colPURISTINHEIJARI";
            this.colPURISTINHEIJARI.OptionsColumn.AllowEdit = false;
            // 
            // colCPTU
            // 
            this.colCPTU.AppearanceHeader.Options.UseTextOptions = true;
            this.colCPTU.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCPTU.Caption = "CPTU";
            this.colCPTU.FieldName = "CPTU";
            this.colCPTU.Name = "colCPTU";
            this.colCPTU.OptionsColumn.AllowEdit = false;
            // 
            // colPORAKONE
            // 
            this.colPORAKONE.AppearanceHeader.Options.UseTextOptions = true;
            this.colPORAKONE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPORAKONE.Caption = "PORAKONE";
            this.colPORAKONE.FieldName = "PORAKONE";
            this.colPORAKONE.Name = "colPORAKONE";
            this.colPORAKONE.OptionsColumn.AllowEdit = false;
            // 
            // colHNYT_NAYTE
            // 
            this.colHNYT_NAYTE.AppearanceHeader.Options.UseTextOptions = true;
            this.colHNYT_NAYTE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colHNYT_NAYTE.Caption = "HNYT_NAYTE";
            this.colHNYT_NAYTE.FieldName = "HNYT_NAYTE";
            this.colHNYT_NAYTE.Name = "colHNYT_NAYTE";
            this.colHNYT_NAYTE.OptionsColumn.AllowEdit = false;
            // 
            // colHTON_NAYTE
            // 
            this.colHTON_NAYTE.AppearanceHeader.Options.UseTextOptions = true;
            this.colHTON_NAYTE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colHTON_NAYTE.Caption = "HTON_NAYTE";
            this.colHTON_NAYTE.FieldName = "HTON_NAYTE";
            this.colHTON_NAYTE.Name = "colHTON_NAYTE";
            this.colHTON_NAYTE.OptionsColumn.AllowEdit = false;
            // 
            // colORSIVESI
            // 
            this.colORSIVESI.AppearanceHeader.Options.UseTextOptions = true;
            this.colORSIVESI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colORSIVESI.Caption = "ORSIVESI";
            this.colORSIVESI.FieldName = "ORSIVESI";
            this.colORSIVESI.Name = "colORSIVESI";
            this.colORSIVESI.OptionsColumn.AllowEdit = false;
            // 
            // colPOHJAVESI
            // 
            this.colPOHJAVESI.AppearanceHeader.Options.UseTextOptions = true;
            this.colPOHJAVESI.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPOHJAVESI.Caption = "POHJAVESI";
            this.colPOHJAVESI.FieldName = "POHJAVESI";
            this.colPOHJAVESI.Name = "colPOHJAVESI";
            this.colPOHJAVESI.OptionsColumn.AllowEdit = false;
            // 
            // colTOTAL
            // 
            this.colTOTAL.AppearanceHeader.Options.UseTextOptions = true;
            this.colTOTAL.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTOTAL.Caption = "Tutkimuksia";
            this.colTOTAL.FieldName = "TOTAL";
            this.colTOTAL.Name = "colTOTAL";
            this.colTOTAL.OptionsColumn.AllowEdit = false;
            this.colTOTAL.Visible = true;
            this.colTOTAL.VisibleIndex = 4;
            this.colTOTAL.Width = 71;
            // 
            // xtraTabPageErrorLog
            // 
            this.xtraTabPageErrorLog.Controls.Add(this.btnClearLog);
            this.xtraTabPageErrorLog.Controls.Add(this.gridControlErrorLog);
            this.xtraTabPageErrorLog.Name = "xtraTabPageErrorLog";
            this.xtraTabPageErrorLog.Size = new System.Drawing.Size(966, 453);
            this.xtraTabPageErrorLog.Text = "Virheloki";
            // 
            // btnClearLog
            // 
            this.btnClearLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearLog.Location = new System.Drawing.Point(860, 411);
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(103, 23);
            this.btnClearLog.TabIndex = 1;
            this.btnClearLog.Text = "Tyhjennä";
            this.btnClearLog.UseVisualStyleBackColor = true;
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // gridControlErrorLog
            // 
            this.gridControlErrorLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlErrorLog.DataSource = this.vSOPUBERRORSBindingSource;
            this.gridControlErrorLog.EmbeddedNavigator.Name = "";
            this.gridControlErrorLog.Location = new System.Drawing.Point(3, 3);
            this.gridControlErrorLog.MainView = this.gridViewErrorLog;
            this.gridControlErrorLog.Name = "gridControlErrorLog";
            this.gridControlErrorLog.Size = new System.Drawing.Size(960, 402);
            this.gridControlErrorLog.TabIndex = 0;
            this.gridControlErrorLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewErrorLog});
            // 
            // vSOPUBERRORSBindingSource
            // 
            this.vSOPUBERRORSBindingSource.DataMember = "V_SO_PUB_ERRORS";
            this.vSOPUBERRORSBindingSource.DataSource = this.publish;
            // 
            // gridViewErrorLog
            // 
            this.gridViewErrorLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFROM_PROJ,
            this.colERRCODE,
            this.colDESCRIPTION,
            this.colLDATE});
            this.gridViewErrorLog.GridControl = this.gridControlErrorLog;
            this.gridViewErrorLog.Name = "gridViewErrorLog";
            this.gridViewErrorLog.OptionsBehavior.Editable = false;
            this.gridViewErrorLog.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewErrorLog.OptionsCustomization.AllowFilter = false;
            this.gridViewErrorLog.OptionsCustomization.AllowGroup = false;
            this.gridViewErrorLog.OptionsSelection.MultiSelect = true;
            this.gridViewErrorLog.OptionsView.ShowGroupPanel = false;
            this.gridViewErrorLog.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLDATE, DevExpress.Data.ColumnSortOrder.Descending)});
            // 
            // colFROM_PROJ
            // 
            this.colFROM_PROJ.AppearanceHeader.Options.UseTextOptions = true;
            this.colFROM_PROJ.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFROM_PROJ.Caption = "Projekti";
            this.colFROM_PROJ.FieldName = "FROM_PROJ";
            this.colFROM_PROJ.Name = "colFROM_PROJ";
            this.colFROM_PROJ.Visible = true;
            this.colFROM_PROJ.VisibleIndex = 1;
            this.colFROM_PROJ.Width = 122;
            // 
            // colERRCODE
            // 
            this.colERRCODE.AppearanceHeader.Options.UseTextOptions = true;
            this.colERRCODE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colERRCODE.Caption = "Virhekoodi";
            this.colERRCODE.FieldName = "ERRCODE";
            this.colERRCODE.Name = "colERRCODE";
            this.colERRCODE.Visible = true;
            this.colERRCODE.VisibleIndex = 3;
            this.colERRCODE.Width = 69;
            // 
            // colDESCRIPTION
            // 
            this.colDESCRIPTION.AppearanceHeader.Options.UseTextOptions = true;
            this.colDESCRIPTION.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDESCRIPTION.Caption = "Virheen kuvaus";
            this.colDESCRIPTION.FieldName = "DESCRIPTION";
            this.colDESCRIPTION.Name = "colDESCRIPTION";
            this.colDESCRIPTION.Visible = true;
            this.colDESCRIPTION.VisibleIndex = 2;
            this.colDESCRIPTION.Width = 433;
            // 
            // colLDATE
            // 
            this.colLDATE.AppearanceHeader.Options.UseTextOptions = true;
            this.colLDATE.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLDATE.Caption = "Ajankohta";
            this.colLDATE.DisplayFormat.FormatString = "d.M.yyyy klo HH:mm:ss";
            this.colLDATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colLDATE.FieldName = "LDATE";
            this.colLDATE.Name = "colLDATE";
            this.colLDATE.Visible = true;
            this.colLDATE.VisibleIndex = 0;
            this.colLDATE.Width = 137;
            // 
            // v_SO_PUB_PUBLISHED_PROJTableAdapter
            // 
            this.v_SO_PUB_PUBLISHED_PROJTableAdapter.ClearBeforeFill = true;
            // 
            // v_SO_PUB_PROJECT_ANALYZETableAdapter
            // 
            this.v_SO_PUB_PROJECT_ANALYZETableAdapter.ClearBeforeFill = true;
            // 
            // v_SO_PUB_ERRORSTableAdapter
            // 
            this.v_SO_PUB_ERRORSTableAdapter.ClearBeforeFill = true;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(911, 499);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Sulje";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labelDBID
            // 
            this.labelDBID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDBID.AutoSize = true;
            this.labelDBID.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelDBID.Location = new System.Drawing.Point(9, 504);
            this.labelDBID.Name = "labelDBID";
            this.labelDBID.Size = new System.Drawing.Size(113, 13);
            this.labelDBID.TabIndex = 3;
            this.labelDBID.Text = "Tietokannan tunniste: ";
            // 
            // linkLabelUpdate
            // 
            this.linkLabelUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelUpdate.AutoSize = true;
            this.linkLabelUpdate.Location = new System.Drawing.Point(918, 9);
            this.linkLabelUpdate.Name = "linkLabelUpdate";
            this.linkLabelUpdate.Size = new System.Drawing.Size(68, 13);
            this.linkLabelUpdate.TabIndex = 3;
            this.linkLabelUpdate.TabStop = true;
            this.linkLabelUpdate.Text = "Päivitä tiedot";
            this.linkLabelUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUpdate_LinkClicked);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // SoundingsPublisherAdmin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(998, 534);
            this.Controls.Add(this.linkLabelUpdate);
            this.Controls.Add(this.labelDBID);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.xtraTabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SoundingsPublisherAdmin";
            this.Text = "Julkaisun hallinta - Beldalio Soundings Web";
            this.Load += new System.EventHandler(this.SoundingsPublisherAdmin_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SoundingsPublisherAdmin_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditProjStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPageProjects.ResumeLayout(false);
            this.xtraTabPageProjects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlProjectLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBPROJECTANALYZEBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.publish)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewProjectLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.xtraTabPagePublishedProjects.ResumeLayout(false);
            this.xtraTabPagePublishedProjects.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPublishedProjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBPUBLISHEDPROJBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPublishedProjects)).EndInit();
            this.xtraTabPageErrorLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlErrorLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vSOPUBERRORSBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewErrorLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageProjects;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageErrorLog;
        private DevExpress.XtraGrid.GridControl gridControlProjectLocations;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewProjectLocations;
        private Publish publish;
        private DevExpress.XtraGrid.Columns.GridColumn colPROJEKTI;
        private DevExpress.XtraGrid.Columns.GridColumn colNIMI;
        private DevExpress.XtraGrid.Columns.GridColumn colSNR_COUNT;
        private DevExpress.XtraGrid.Columns.GridColumn colMIN_X;
        private DevExpress.XtraGrid.Columns.GridColumn colMAX_X;
        private DevExpress.XtraGrid.Columns.GridColumn colMIN_Y;
        private DevExpress.XtraGrid.Columns.GridColumn colMAX_Y;
        private DevExpress.XtraGrid.Columns.GridColumn colSTDDEV_X;
        private DevExpress.XtraGrid.Columns.GridColumn colSTDDEV_Y;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePublishedProjects;
        private DevExpress.XtraGrid.GridControl gridControlPublishedProjects;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPublishedProjects;
        private System.Windows.Forms.BindingSource vSOPUBPUBLISHEDPROJBindingSource;
        private Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_PUBLISHED_PROJTableAdapter v_SO_PUB_PUBLISHED_PROJTableAdapter;
        private DevExpress.XtraGrid.Columns.GridColumn colPROJEKTI1;
        private DevExpress.XtraGrid.Columns.GridColumn colNIMI1;
        private DevExpress.XtraGrid.Columns.GridColumn colKUVAUS;
        private DevExpress.XtraGrid.Columns.GridColumn colKOORDJARJ;
        private DevExpress.XtraGrid.Columns.GridColumn colTARY;
        private DevExpress.XtraGrid.Columns.GridColumn colPAINO;
        private DevExpress.XtraGrid.Columns.GridColumn colHEIJARI;
        private DevExpress.XtraGrid.Columns.GridColumn colSIIPI;
        private DevExpress.XtraGrid.Columns.GridColumn colPUTKI;
        private DevExpress.XtraGrid.Columns.GridColumn colKALLIONAYTE;
        private DevExpress.XtraGrid.Columns.GridColumn colKOEKUOPPA;
        private DevExpress.XtraGrid.Columns.GridColumn colPURISTINHEIJARI;
        private DevExpress.XtraGrid.Columns.GridColumn colCPTU;
        private DevExpress.XtraGrid.Columns.GridColumn colPORAKONE;
        private DevExpress.XtraGrid.Columns.GridColumn colHNYT_NAYTE;
        private DevExpress.XtraGrid.Columns.GridColumn colHTON_NAYTE;
        private DevExpress.XtraGrid.Columns.GridColumn colORSIVESI;
        private DevExpress.XtraGrid.Columns.GridColumn colPOHJAVESI;
        private DevExpress.XtraGrid.Columns.GridColumn colTOTAL;
        private System.Windows.Forms.BindingSource vSOPUBPROJECTANALYZEBindingSource;
        private Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_PROJECT_ANALYZETableAdapter v_SO_PUB_PROJECT_ANALYZETableAdapter;
        private DevExpress.XtraGrid.GridControl gridControlErrorLog;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewErrorLog;
        private System.Windows.Forms.BindingSource vSOPUBERRORSBindingSource;
        private Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters.V_SO_PUB_ERRORSTableAdapter v_SO_PUB_ERRORSTableAdapter;
        private DevExpress.XtraGrid.Columns.GridColumn colFROM_PROJ;
        private DevExpress.XtraGrid.Columns.GridColumn colERRCODE;
        private DevExpress.XtraGrid.Columns.GridColumn colLDATE;
        private DevExpress.XtraGrid.Columns.GridColumn colDESCRIPTION;
        private System.Windows.Forms.Button btnClearLog;
        private System.Windows.Forms.CheckBox checkBoxFilterPublish;
        private DevExpress.XtraGrid.Columns.GridColumn colCOORDSYS;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label labelDBID;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private System.Windows.Forms.LinkLabel linkLabelUpdate;
        private DevExpress.XtraGrid.Columns.GridColumn colPROJ_STATUS;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditProjStatus;
        private System.Windows.Forms.Button btnRemoveFromPublish;
        private DevExpress.XtraGrid.Columns.GridColumn colDESCRIPTION1;
        private System.Windows.Forms.Label labelPublishStats;
        private System.Windows.Forms.ToolTip toolTip1;

    }
}

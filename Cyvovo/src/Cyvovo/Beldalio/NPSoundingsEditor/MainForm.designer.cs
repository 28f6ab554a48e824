namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainTree = new System.Windows.Forms.TreeView();
            this.textBoxProjectDate = new DevExpress.XtraEditors.TextEdit();
            this.textBoxProjectHeightSystem = new DevExpress.XtraEditors.TextEdit();
            this.textBoxProjectDescription = new DevExpress.XtraEditors.TextEdit();
            this.textBoxProjectName = new DevExpress.XtraEditors.TextEdit();
            this.textBoxProjectId = new DevExpress.XtraEditors.TextEdit();
            this.labelProjectDate = new System.Windows.Forms.Label();
            this.labelProjectHeightSystem = new System.Windows.Forms.Label();
            this.labelProjectCoodinateSystem = new System.Windows.Forms.Label();
            this.labelProjectDescription = new System.Windows.Forms.Label();
            this.labelProjectName = new System.Windows.Forms.Label();
            this.labelProjectId = new System.Windows.Forms.Label();
            this.mainTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabProject = new DevExpress.XtraTab.XtraTabPage();
            this.groupBoxSnr = new System.Windows.Forms.GroupBox();
            this.labelSnrSnr = new System.Windows.Forms.Label();
            this.buttonSnrCoordinatesFromMap = new DevExpress.XtraEditors.SimpleButton();
            this.textBoxSnrX = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxSnrMetaData = new DevExpress.XtraEditors.LookUpEdit();
            this.textBoxSnrY = new DevExpress.XtraEditors.TextEdit();
            this.labelSnrMetaData = new System.Windows.Forms.Label();
            this.textBoxSnrZ = new DevExpress.XtraEditors.TextEdit();
            this.textBoxSnrSnr = new DevExpress.XtraEditors.TextEdit();
            this.textBoxSnrDate = new DevExpress.XtraEditors.TextEdit();
            this.labelSnrZ = new System.Windows.Forms.Label();
            this.labelSnrX = new System.Windows.Forms.Label();
            this.labelSnrDate = new System.Windows.Forms.Label();
            this.labelSnrY = new System.Windows.Forms.Label();
            this.groupBoxProject = new System.Windows.Forms.GroupBox();
            this.comboBoxProjectCoordinateSystem = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panelProjectVDHolder = new System.Windows.Forms.Panel();
            this.axVDProProject = new AxVDrawLib5.AxVDraw();
            this.toolBarProjectVDraw = new System.Windows.Forms.ToolStrip();
            this.imageListMain1 = new System.Windows.Forms.ImageList(this.components);
            this.toolBarButtonZoomAll = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomExtends = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomWindow = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonZoomPan = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMeasureDistance = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSetDotType = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOsnap = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonDrawGeoImageAtCad = new System.Windows.Forms.ToolStripButton();
            this.tabDataBase = new DevExpress.XtraTab.XtraTabPage();
            this.labelStatistics = new System.Windows.Forms.Label();
            this.labelEditableDataBaseVersion = new System.Windows.Forms.Label();
            this.labelDataBaseVersion = new System.Windows.Forms.Label();
            this.buttonDataBaseUpdate = new DevExpress.XtraEditors.SimpleButton();
            this.labelEditableDataBaseUpdated = new System.Windows.Forms.Label();
            this.labelEditableDataBaseUser = new System.Windows.Forms.Label();
            this.labelEditableDataBaseName = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelDataBaseUser = new System.Windows.Forms.Label();
            this.labelDataBaseCurrent = new System.Windows.Forms.Label();
            this.labelDataBaseStatus = new System.Windows.Forms.Label();
            this.gridControlDataBase = new DevExpress.XtraGrid.GridControl();
            this.gridViewDataBase = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabDrillings = new DevExpress.XtraTab.XtraTabPage();
            this.splitContainerSoundingHorizontal = new System.Windows.Forms.SplitContainer();
            this.splitContainerSoundingVertical = new System.Windows.Forms.SplitContainer();
            this.gridControlSoundingCommon2 = new DevExpress.XtraGrid.GridControl();
            this.cardViewSoundingCommon2 = new DevExpress.XtraGrid.Views.Card.CardView();
            this.labelDrillingsBreadcrumb = new System.Windows.Forms.Label();
            this.labelDrillingLastUpdated = new System.Windows.Forms.Label();
            this.gridControlSoundingRow = new DevExpress.XtraGrid.GridControl();
            this.cardViewSoundingRow = new DevExpress.XtraGrid.Views.Card.CardView();
            this.gridControlSoundingCommon = new DevExpress.XtraGrid.GridControl();
            this.cardViewSoundingCommon = new DevExpress.XtraGrid.Views.Card.CardView();
            this.soundingSubTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.soundingSubTabDiagram = new DevExpress.XtraTab.XtraTabPage();
            this.soundingDiagramViewer1 = new Cyvovo.Beldalio.NPSoundingsEditor.SoundingDiagramViewer();
            this.soundingsSubTabTx = new DevExpress.XtraTab.XtraTabPage();
            this.soundingTxControl1 = new Cyvovo.Beldalio.NPSoundingsEditor.SoundingTxControl();
            this.soundingSubTabGrainity = new DevExpress.XtraTab.XtraTabPage();
            this.editGrainity1 = new Cyvovo.Beldalio.NPSoundingsEditor.EditGrainity();
            this.soundingSubTabWaterGraph = new DevExpress.XtraTab.XtraTabPage();
            this.waterGraphControl1 = new Cyvovo.Beldalio.NPSoundingsEditor.WaterGraphControl();
            this.gridControlMeasure = new DevExpress.XtraGrid.GridControl();
            this.gridViewMeasure = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabBaseInfo = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlBaseInfo = new DevExpress.XtraGrid.GridControl();
            this.gridViewBaseInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView10 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView20 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabControlBaseInfo = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageBaseInfoMetaData = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoPersons = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoSoilTypes = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoInterpretationSoilTypes = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoInterpretationLitofasies = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoInterpretationWaterConductivity = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoInterpretationParameter = new DevExpress.XtraTab.XtraTabPage();
            this.tabPageBaseInfoCoordinateSystems = new DevExpress.XtraTab.XtraTabPage();
            this.toolBarButtonDrawGeoImage = new System.Windows.Forms.ToolStripButton();
            this.textBoxMainSearchReferenceWork = new System.Windows.Forms.TextBox();
            this.SearchStateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelMainSearchReferenceWork = new System.Windows.Forms.Label();
            this.labelMainSearchLocationId = new System.Windows.Forms.Label();
            this.textBoxMainSearchLocationId = new System.Windows.Forms.TextBox();
            this.labelMainSearchSnr = new System.Windows.Forms.Label();
            this.textBoxMainSearchSnr = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MenuStrip();
            this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemConnectionClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDataBaseRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRefreshTree = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSelectLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemEditMode = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditing = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCommitChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDiscardChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemEditProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditSnr = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditSelectedDrilling = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemEditBaseInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemViewClearSearches = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemViewClearAreaSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemViewProjectStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMeasureDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddSnr = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAddDrilling = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteProjectSnrs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteSnr = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeleteDrilling = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDelete6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDeleteMenuRow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataTransferRead2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataTransferExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorDataTransfer = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemSearchFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSearchFileLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDataTransferWebPublish = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDataTransferWebPublishAdmin = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTools7 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemBackImage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBackImageClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBackImageSaveAsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBackImageDeleteDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTools8 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemBackImageSaveAsProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBackImageDeleteProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTools9 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemToolsCheckProjectTable = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemHelpSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.toolBarMain1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonEditModeToggle = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarButtonEditingToggle = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonDiscardChanges = new System.Windows.Forms.ToolStripButton();
            this.toolBarButtonSaveToDataBase = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuGridRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxMainSearches = new System.Windows.Forms.GroupBox();
            this.textBoxSearchMeta = new System.Windows.Forms.TextBox();
            this.labelSearchMeta = new System.Windows.Forms.Label();
            this.simpleButtonDate = new DevExpress.XtraEditors.SimpleButton();
            this.labelMainSearchProject = new System.Windows.Forms.Label();
            this.textBoxMainSearchProject = new System.Windows.Forms.TextBox();
            this.buttonClearSearches = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMainSearchSelectArea = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSelectDrillingTypes = new DevExpress.XtraEditors.SimpleButton();
            this.contextMenuProjectTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView12 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView13 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView14 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView15 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView16 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.timerFixDiagramViewer = new System.Windows.Forms.Timer(this.components);
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.sidebarsplit = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectHeightSystem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.tabProject.SuspendLayout();
            this.groupBoxSnr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSnrMetaData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrY.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrSnr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrDate.Properties)).BeginInit();
            this.groupBoxProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxProjectCoordinateSystem.Properties)).BeginInit();
            this.panelProjectVDHolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axVDProProject)).BeginInit();
            this.toolBarProjectVDraw.SuspendLayout();
            this.tabDataBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDataBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataBase)).BeginInit();
            this.tabDrillings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSoundingHorizontal)).BeginInit();
            this.splitContainerSoundingHorizontal.Panel1.SuspendLayout();
            this.splitContainerSoundingHorizontal.Panel2.SuspendLayout();
            this.splitContainerSoundingHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSoundingVertical)).BeginInit();
            this.splitContainerSoundingVertical.Panel1.SuspendLayout();
            this.splitContainerSoundingVertical.Panel2.SuspendLayout();
            this.splitContainerSoundingVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingCommon2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingCommon2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingRow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingCommon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.soundingSubTabControl)).BeginInit();
            this.soundingSubTabControl.SuspendLayout();
            this.soundingSubTabDiagram.SuspendLayout();
            this.soundingsSubTabTx.SuspendLayout();
            this.soundingSubTabGrainity.SuspendLayout();
            this.soundingSubTabWaterGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMeasure)).BeginInit();
            this.tabBaseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBaseInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBaseInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlBaseInfo)).BeginInit();
            this.tabControlBaseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchStateBindingSource)).BeginInit();
            this.mainMenu1.SuspendLayout();
            this.toolBarMain1.SuspendLayout();
            this.contextMenuGridRow.SuspendLayout();
            this.groupBoxMainSearches.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sidebarsplit)).BeginInit();
            this.sidebarsplit.Panel1.SuspendLayout();
            this.sidebarsplit.Panel2.SuspendLayout();
            this.sidebarsplit.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTree
            // 
            this.mainTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainTree.Location = new System.Drawing.Point(3, 16);
            this.mainTree.Margin = new System.Windows.Forms.Padding(2);
            this.mainTree.Name = "mainTree";
            this.mainTree.ShowNodeToolTips = true;
            this.mainTree.Size = new System.Drawing.Size(268, 519);
            this.mainTree.TabIndex = 0;
            this.mainTree.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.mainTree_BeforeSelect);
            this.mainTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.mainTree_BeforeSelect);
            this.mainTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mainTree_AfterSelect);
            this.mainTree.Click += new System.EventHandler(this.mainTree_Click);
            this.mainTree.DoubleClick += new System.EventHandler(this.mainTree_DoubleClick);
            this.mainTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainTree_KeyDown);
            this.mainTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mainTree_KeyPress);
            this.mainTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.mainTree_KeyDown);
            this.mainTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainTree_MouseDown);
            // 
            // textBoxProjectDate
            // 
            this.textBoxProjectDate.Enabled = false;
            this.textBoxProjectDate.Location = new System.Drawing.Point(138, 133);
            this.textBoxProjectDate.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProjectDate.Name = "textBoxProjectDate";
            this.textBoxProjectDate.Properties.ReadOnly = true;
            this.textBoxProjectDate.Size = new System.Drawing.Size(161, 20);
            this.textBoxProjectDate.TabIndex = 16;
            this.textBoxProjectDate.TabStop = false;
            // 
            // textBoxProjectHeightSystem
            // 
            this.textBoxProjectHeightSystem.Location = new System.Drawing.Point(138, 110);
            this.textBoxProjectHeightSystem.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProjectHeightSystem.Name = "textBoxProjectHeightSystem";
            this.textBoxProjectHeightSystem.Properties.MaxLength = 50;
            this.textBoxProjectHeightSystem.Size = new System.Drawing.Size(161, 20);
            this.textBoxProjectHeightSystem.TabIndex = 3;
            this.textBoxProjectHeightSystem.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // textBoxProjectDescription
            // 
            this.textBoxProjectDescription.Location = new System.Drawing.Point(138, 66);
            this.textBoxProjectDescription.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProjectDescription.Name = "textBoxProjectDescription";
            this.textBoxProjectDescription.Properties.MaxLength = 100;
            this.textBoxProjectDescription.Size = new System.Drawing.Size(161, 20);
            this.textBoxProjectDescription.TabIndex = 1;
            this.textBoxProjectDescription.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // textBoxProjectName
            // 
            this.textBoxProjectName.Location = new System.Drawing.Point(138, 44);
            this.textBoxProjectName.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProjectName.Name = "textBoxProjectName";
            this.textBoxProjectName.Properties.MaxLength = 50;
            this.textBoxProjectName.Size = new System.Drawing.Size(161, 20);
            this.textBoxProjectName.TabIndex = 0;
            this.textBoxProjectName.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // textBoxProjectId
            // 
            this.textBoxProjectId.Enabled = false;
            this.textBoxProjectId.Location = new System.Drawing.Point(138, 22);
            this.textBoxProjectId.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxProjectId.Name = "textBoxProjectId";
            this.textBoxProjectId.Properties.ReadOnly = true;
            this.textBoxProjectId.Size = new System.Drawing.Size(161, 20);
            this.textBoxProjectId.TabIndex = 3;
            this.textBoxProjectId.TabStop = false;
            // 
            // labelProjectDate
            // 
            this.labelProjectDate.Location = new System.Drawing.Point(15, 133);
            this.labelProjectDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectDate.Name = "labelProjectDate";
            this.labelProjectDate.Size = new System.Drawing.Size(115, 15);
            this.labelProjectDate.TabIndex = 13;
            this.labelProjectDate.Text = "Päivitetty";
            // 
            // labelProjectHeightSystem
            // 
            this.labelProjectHeightSystem.Location = new System.Drawing.Point(15, 110);
            this.labelProjectHeightSystem.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectHeightSystem.Name = "labelProjectHeightSystem";
            this.labelProjectHeightSystem.Size = new System.Drawing.Size(115, 15);
            this.labelProjectHeightSystem.TabIndex = 8;
            this.labelProjectHeightSystem.Text = "Korkeusjärjestelmä";
            // 
            // labelProjectCoodinateSystem
            // 
            this.labelProjectCoodinateSystem.Location = new System.Drawing.Point(15, 89);
            this.labelProjectCoodinateSystem.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectCoodinateSystem.Name = "labelProjectCoodinateSystem";
            this.labelProjectCoodinateSystem.Size = new System.Drawing.Size(115, 14);
            this.labelProjectCoodinateSystem.TabIndex = 7;
            this.labelProjectCoodinateSystem.Text = "Koordinaattijärjestelmä";
            // 
            // labelProjectDescription
            // 
            this.labelProjectDescription.Location = new System.Drawing.Point(15, 66);
            this.labelProjectDescription.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectDescription.Name = "labelProjectDescription";
            this.labelProjectDescription.Size = new System.Drawing.Size(115, 15);
            this.labelProjectDescription.TabIndex = 2;
            this.labelProjectDescription.Text = "Projektin kuvaus";
            // 
            // labelProjectName
            // 
            this.labelProjectName.Location = new System.Drawing.Point(15, 44);
            this.labelProjectName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectName.Name = "labelProjectName";
            this.labelProjectName.Size = new System.Drawing.Size(115, 15);
            this.labelProjectName.TabIndex = 1;
            this.labelProjectName.Text = "Projektin nimi";
            // 
            // labelProjectId
            // 
            this.labelProjectId.Location = new System.Drawing.Point(15, 22);
            this.labelProjectId.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelProjectId.Name = "labelProjectId";
            this.labelProjectId.Size = new System.Drawing.Size(115, 14);
            this.labelProjectId.TabIndex = 0;
            this.labelProjectId.Text = "Projektitunnus";
            // 
            // mainTabControl
            // 
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(8, 4);
            this.mainTabControl.Margin = new System.Windows.Forms.Padding(2);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedTabPage = this.tabProject;
            this.mainTabControl.Size = new System.Drawing.Size(1086, 666);
            this.mainTabControl.TabIndex = 4;
            this.mainTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabDataBase,
            this.tabProject,
            this.tabDrillings,
            this.tabBaseInfo});
            this.mainTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.mainTabControl_SelectedPageChanged);
            this.mainTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainTabControl_MouseDown);
            // 
            // tabProject
            // 
            this.tabProject.Controls.Add(this.groupBoxSnr);
            this.tabProject.Controls.Add(this.groupBoxProject);
            this.tabProject.Controls.Add(this.panelProjectVDHolder);
            this.tabProject.Margin = new System.Windows.Forms.Padding(2);
            this.tabProject.Name = "tabProject";
            this.tabProject.Size = new System.Drawing.Size(1078, 638);
            this.tabProject.Text = "Projekti";
            // 
            // groupBoxSnr
            // 
            this.groupBoxSnr.BackColor = System.Drawing.SystemColors.Window;
            this.groupBoxSnr.Controls.Add(this.labelSnrSnr);
            this.groupBoxSnr.Controls.Add(this.buttonSnrCoordinatesFromMap);
            this.groupBoxSnr.Controls.Add(this.textBoxSnrX);
            this.groupBoxSnr.Controls.Add(this.comboBoxSnrMetaData);
            this.groupBoxSnr.Controls.Add(this.textBoxSnrY);
            this.groupBoxSnr.Controls.Add(this.labelSnrMetaData);
            this.groupBoxSnr.Controls.Add(this.textBoxSnrZ);
            this.groupBoxSnr.Controls.Add(this.textBoxSnrSnr);
            this.groupBoxSnr.Controls.Add(this.textBoxSnrDate);
            this.groupBoxSnr.Controls.Add(this.labelSnrZ);
            this.groupBoxSnr.Controls.Add(this.labelSnrX);
            this.groupBoxSnr.Controls.Add(this.labelSnrDate);
            this.groupBoxSnr.Controls.Add(this.labelSnrY);
            this.groupBoxSnr.Location = new System.Drawing.Point(322, 7);
            this.groupBoxSnr.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxSnr.Name = "groupBoxSnr";
            this.groupBoxSnr.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxSnr.Size = new System.Drawing.Size(307, 162);
            this.groupBoxSnr.TabIndex = 44;
            this.groupBoxSnr.TabStop = false;
            this.groupBoxSnr.Text = "Sijainti";
            // 
            // labelSnrSnr
            // 
            this.labelSnrSnr.Location = new System.Drawing.Point(15, 22);
            this.labelSnrSnr.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrSnr.Name = "labelSnrSnr";
            this.labelSnrSnr.Size = new System.Drawing.Size(85, 14);
            this.labelSnrSnr.TabIndex = 24;
            this.labelSnrSnr.Text = "Sijaintinumero";
            // 
            // buttonSnrCoordinatesFromMap
            // 
            this.buttonSnrCoordinatesFromMap.Image = ((System.Drawing.Image)(resources.GetObject("buttonSnrCoordinatesFromMap.Image")));
            this.buttonSnrCoordinatesFromMap.Location = new System.Drawing.Point(277, 44);
            this.buttonSnrCoordinatesFromMap.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSnrCoordinatesFromMap.Name = "buttonSnrCoordinatesFromMap";
            this.buttonSnrCoordinatesFromMap.Size = new System.Drawing.Size(22, 22);
            this.buttonSnrCoordinatesFromMap.TabIndex = 0;
            this.buttonSnrCoordinatesFromMap.ToolTip = "Osoita kartalta";
            this.buttonSnrCoordinatesFromMap.Click += new System.EventHandler(this.buttonSnrCoordinatesFromMap_Click);
            // 
            // textBoxSnrX
            // 
            this.textBoxSnrX.Location = new System.Drawing.Point(107, 44);
            this.textBoxSnrX.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSnrX.Name = "textBoxSnrX";
            this.textBoxSnrX.Size = new System.Drawing.Size(162, 20);
            this.textBoxSnrX.TabIndex = 1;
            this.textBoxSnrX.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // comboBoxSnrMetaData
            // 
            this.comboBoxSnrMetaData.Location = new System.Drawing.Point(107, 110);
            this.comboBoxSnrMetaData.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxSnrMetaData.Name = "comboBoxSnrMetaData";
            this.comboBoxSnrMetaData.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxSnrMetaData.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("METATUNNUS", "Tunnus", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TOIMITTAJA", "Toimittaja"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("VASTUUHENKILO", "Vastuuhenkilö")});
            this.comboBoxSnrMetaData.Properties.DropDownRows = 15;
            this.comboBoxSnrMetaData.Properties.NullText = "";
            this.comboBoxSnrMetaData.Size = new System.Drawing.Size(162, 20);
            this.comboBoxSnrMetaData.TabIndex = 4;
            this.comboBoxSnrMetaData.Tag = "METADATA";
            this.comboBoxSnrMetaData.EditValueChanged += new System.EventHandler(this.ChangeMetaDataToolTipAndColor);
            this.comboBoxSnrMetaData.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // textBoxSnrY
            // 
            this.textBoxSnrY.Location = new System.Drawing.Point(107, 66);
            this.textBoxSnrY.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSnrY.Name = "textBoxSnrY";
            this.textBoxSnrY.Size = new System.Drawing.Size(162, 20);
            this.textBoxSnrY.TabIndex = 2;
            this.textBoxSnrY.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // labelSnrMetaData
            // 
            this.labelSnrMetaData.Location = new System.Drawing.Point(15, 110);
            this.labelSnrMetaData.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrMetaData.Name = "labelSnrMetaData";
            this.labelSnrMetaData.Size = new System.Drawing.Size(85, 15);
            this.labelSnrMetaData.TabIndex = 41;
            this.labelSnrMetaData.Text = "Metadata";
            // 
            // textBoxSnrZ
            // 
            this.textBoxSnrZ.Location = new System.Drawing.Point(107, 89);
            this.textBoxSnrZ.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSnrZ.Name = "textBoxSnrZ";
            this.textBoxSnrZ.Size = new System.Drawing.Size(162, 20);
            this.textBoxSnrZ.TabIndex = 3;
            this.textBoxSnrZ.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // textBoxSnrSnr
            // 
            this.textBoxSnrSnr.Enabled = false;
            this.textBoxSnrSnr.Location = new System.Drawing.Point(107, 22);
            this.textBoxSnrSnr.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSnrSnr.Name = "textBoxSnrSnr";
            this.textBoxSnrSnr.Properties.ReadOnly = true;
            this.textBoxSnrSnr.Size = new System.Drawing.Size(162, 20);
            this.textBoxSnrSnr.TabIndex = 32;
            this.textBoxSnrSnr.TabStop = false;
            // 
            // textBoxSnrDate
            // 
            this.textBoxSnrDate.Enabled = false;
            this.textBoxSnrDate.Location = new System.Drawing.Point(107, 133);
            this.textBoxSnrDate.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSnrDate.Name = "textBoxSnrDate";
            this.textBoxSnrDate.Properties.ReadOnly = true;
            this.textBoxSnrDate.Size = new System.Drawing.Size(162, 20);
            this.textBoxSnrDate.TabIndex = 37;
            this.textBoxSnrDate.TabStop = false;
            // 
            // labelSnrZ
            // 
            this.labelSnrZ.Location = new System.Drawing.Point(15, 89);
            this.labelSnrZ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrZ.Name = "labelSnrZ";
            this.labelSnrZ.Size = new System.Drawing.Size(85, 14);
            this.labelSnrZ.TabIndex = 29;
            this.labelSnrZ.Text = "Z-koordinaatti";
            // 
            // labelSnrX
            // 
            this.labelSnrX.Location = new System.Drawing.Point(15, 44);
            this.labelSnrX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrX.Name = "labelSnrX";
            this.labelSnrX.Size = new System.Drawing.Size(85, 15);
            this.labelSnrX.TabIndex = 26;
            this.labelSnrX.Text = "X-koordinaatti";
            // 
            // labelSnrDate
            // 
            this.labelSnrDate.Location = new System.Drawing.Point(15, 133);
            this.labelSnrDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrDate.Name = "labelSnrDate";
            this.labelSnrDate.Size = new System.Drawing.Size(85, 15);
            this.labelSnrDate.TabIndex = 30;
            this.labelSnrDate.Text = "Päivitetty";
            // 
            // labelSnrY
            // 
            this.labelSnrY.Location = new System.Drawing.Point(15, 66);
            this.labelSnrY.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSnrY.Name = "labelSnrY";
            this.labelSnrY.Size = new System.Drawing.Size(85, 15);
            this.labelSnrY.TabIndex = 27;
            this.labelSnrY.Text = "Y-koordinaatti";
            // 
            // groupBoxProject
            // 
            this.groupBoxProject.BackColor = System.Drawing.SystemColors.Window;
            this.groupBoxProject.Controls.Add(this.labelProjectId);
            this.groupBoxProject.Controls.Add(this.comboBoxProjectCoordinateSystem);
            this.groupBoxProject.Controls.Add(this.textBoxProjectHeightSystem);
            this.groupBoxProject.Controls.Add(this.textBoxProjectDate);
            this.groupBoxProject.Controls.Add(this.labelProjectName);
            this.groupBoxProject.Controls.Add(this.labelProjectDescription);
            this.groupBoxProject.Controls.Add(this.labelProjectCoodinateSystem);
            this.groupBoxProject.Controls.Add(this.labelProjectHeightSystem);
            this.groupBoxProject.Controls.Add(this.labelProjectDate);
            this.groupBoxProject.Controls.Add(this.textBoxProjectId);
            this.groupBoxProject.Controls.Add(this.textBoxProjectName);
            this.groupBoxProject.Controls.Add(this.textBoxProjectDescription);
            this.groupBoxProject.Location = new System.Drawing.Point(8, 7);
            this.groupBoxProject.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxProject.Size = new System.Drawing.Size(307, 162);
            this.groupBoxProject.TabIndex = 43;
            this.groupBoxProject.TabStop = false;
            this.groupBoxProject.Text = "Projekti";
            // 
            // comboBoxProjectCoordinateSystem
            // 
            this.comboBoxProjectCoordinateSystem.Location = new System.Drawing.Point(138, 89);
            this.comboBoxProjectCoordinateSystem.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxProjectCoordinateSystem.Name = "comboBoxProjectCoordinateSystem";
            this.comboBoxProjectCoordinateSystem.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxProjectCoordinateSystem.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.comboBoxProjectCoordinateSystem.Size = new System.Drawing.Size(161, 20);
            this.comboBoxProjectCoordinateSystem.TabIndex = 2;
            this.comboBoxProjectCoordinateSystem.Tag = "SO_COORDCONVCOEFFS";
            this.comboBoxProjectCoordinateSystem.SelectedValueChanged += new System.EventHandler(this.ChangeControlBackColor);
            this.comboBoxProjectCoordinateSystem.TextChanged += new System.EventHandler(this.ChangeControlBackColor);
            // 
            // panelProjectVDHolder
            // 
            this.panelProjectVDHolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProjectVDHolder.Controls.Add(this.axVDProProject);
            this.panelProjectVDHolder.Controls.Add(this.toolBarProjectVDraw);
            this.panelProjectVDHolder.Location = new System.Drawing.Point(2, 178);
            this.panelProjectVDHolder.Margin = new System.Windows.Forms.Padding(2);
            this.panelProjectVDHolder.Name = "panelProjectVDHolder";
            this.panelProjectVDHolder.Size = new System.Drawing.Size(1080, 467);
            this.panelProjectVDHolder.TabIndex = 23;
            // 
            // axVDProProject
            // 
            this.axVDProProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axVDProProject.Enabled = true;
            this.axVDProProject.Location = new System.Drawing.Point(0, 25);
            this.axVDProProject.Margin = new System.Windows.Forms.Padding(2);
            this.axVDProProject.Name = "axVDProProject";
            this.axVDProProject.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDProProject.OcxState")));
            this.axVDProProject.Size = new System.Drawing.Size(1080, 442);
            this.axVDProProject.TabIndex = 6;
            this.axVDProProject.KeyDownEvent += new AxVDrawLib5._DVdrawEvents_KeyDownEventHandler(this.axVDProProject_KeyDownEvent);
            this.axVDProProject.MouseDownEvent += new AxVDrawLib5._DVdrawEvents_MouseDownEventHandler(this.axVDProProject_MouseDownEvent);
            // 
            // toolBarProjectVDraw
            // 
            this.toolBarProjectVDraw.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBarProjectVDraw.ImageList = this.imageListMain1;
            this.toolBarProjectVDraw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonZoomAll,
            this.toolBarButtonZoomExtends,
            this.toolBarButtonZoomWindow,
            this.toolBarButtonZoomIn,
            this.toolBarButtonZoomOut,
            this.toolBarButtonZoomPan,
            this.toolStripButtonMeasureDistance,
            this.toolBarButtonOptions,
            this.toolBarButtonSetDotType,
            this.toolStripButtonOsnap,
            this.toolBarButtonDrawGeoImageAtCad});
            this.toolBarProjectVDraw.Location = new System.Drawing.Point(0, 0);
            this.toolBarProjectVDraw.Name = "toolBarProjectVDraw";
            this.toolBarProjectVDraw.Size = new System.Drawing.Size(1080, 25);
            this.toolBarProjectVDraw.TabIndex = 0;
            // 
            // imageListMain1
            // 
            this.imageListMain1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListMain1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListMain1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBarButtonZoomAll
            // 
            this.toolBarButtonZoomAll.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomAll.Image")));
            this.toolBarButtonZoomAll.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomAll.Name = "toolBarButtonZoomAll";
            this.toolBarButtonZoomAll.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomAll.Tag = "toolBarButtonZoomAll";
            this.toolBarButtonZoomAll.ToolTipText = "Kohdista kaikkiin";
            this.toolBarButtonZoomAll.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolBarButtonZoomExtends
            // 
            this.toolBarButtonZoomExtends.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomExtends.Image")));
            this.toolBarButtonZoomExtends.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomExtends.Name = "toolBarButtonZoomExtends";
            this.toolBarButtonZoomExtends.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomExtends.Tag = "toolBarButtonZoomExtends";
            this.toolBarButtonZoomExtends.ToolTipText = "Kohdista ulkoreunoihin";
            this.toolBarButtonZoomExtends.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolBarButtonZoomWindow
            // 
            this.toolBarButtonZoomWindow.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomWindow.Image")));
            this.toolBarButtonZoomWindow.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomWindow.Name = "toolBarButtonZoomWindow";
            this.toolBarButtonZoomWindow.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomWindow.Tag = "toolBarButtonZoomWindow";
            this.toolBarButtonZoomWindow.ToolTipText = "Kohdista alueeseen";
            this.toolBarButtonZoomWindow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleToolBarZoomModeClick);
            // 
            // toolBarButtonZoomIn
            // 
            this.toolBarButtonZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomIn.Image")));
            this.toolBarButtonZoomIn.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomIn.Name = "toolBarButtonZoomIn";
            this.toolBarButtonZoomIn.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomIn.Tag = "toolBarButtonZoomIn";
            this.toolBarButtonZoomIn.ToolTipText = "Kohdista lähemmäksi";
            this.toolBarButtonZoomIn.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolBarButtonZoomOut
            // 
            this.toolBarButtonZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomOut.Image")));
            this.toolBarButtonZoomOut.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomOut.Name = "toolBarButtonZoomOut";
            this.toolBarButtonZoomOut.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomOut.Tag = "toolBarButtonZoomOut";
            this.toolBarButtonZoomOut.ToolTipText = "Kohdista kauemmaksi";
            this.toolBarButtonZoomOut.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolBarButtonZoomPan
            // 
            this.toolBarButtonZoomPan.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonZoomPan.Image")));
            this.toolBarButtonZoomPan.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonZoomPan.Name = "toolBarButtonZoomPan";
            this.toolBarButtonZoomPan.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonZoomPan.Tag = "toolBarButtonZoomPan";
            this.toolBarButtonZoomPan.ToolTipText = "Liikuta";
            this.toolBarButtonZoomPan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleToolBarZoomModeClick);
            // 
            // toolStripButtonMeasureDistance
            // 
            this.toolStripButtonMeasureDistance.CheckOnClick = true;
            this.toolStripButtonMeasureDistance.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMeasureDistance.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.dist;
            this.toolStripButtonMeasureDistance.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonMeasureDistance.Name = "toolStripButtonMeasureDistance";
            this.toolStripButtonMeasureDistance.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonMeasureDistance.Tag = "toolStripButtonMeasureDistance";
            this.toolStripButtonMeasureDistance.Text = "Mittaa etäisyys";
            this.toolStripButtonMeasureDistance.Click += new System.EventHandler(this.toolStripButtonMeasureDistance_Click);
            // 
            // toolBarButtonOptions
            // 
            this.toolBarButtonOptions.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonOptions.Image")));
            this.toolBarButtonOptions.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonOptions.Name = "toolBarButtonOptions";
            this.toolBarButtonOptions.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonOptions.Tag = "toolBarButtonOptions";
            this.toolBarButtonOptions.ToolTipText = "Karttaikkunan asetukset";
            this.toolBarButtonOptions.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolBarButtonSetDotType
            // 
            this.toolBarButtonSetDotType.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonSetDotType.Image")));
            this.toolBarButtonSetDotType.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonSetDotType.Name = "toolBarButtonSetDotType";
            this.toolBarButtonSetDotType.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonSetDotType.Tag = "toolBarButtonSetDotType";
            this.toolBarButtonSetDotType.ToolTipText = "Esitystapa kartalla";
            this.toolBarButtonSetDotType.Click += new System.EventHandler(this.toolBarProjectVDraw_ButtonClick);
            // 
            // toolStripButtonOsnap
            // 
            this.toolStripButtonOsnap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOsnap.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOsnap.Image")));
            this.toolStripButtonOsnap.ImageTransparentColor = System.Drawing.Color.Silver;
            this.toolStripButtonOsnap.Name = "toolStripButtonOsnap";
            this.toolStripButtonOsnap.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOsnap.Text = "Osnap-asetukset";
            this.toolStripButtonOsnap.Click += new System.EventHandler(this.toolStripButtonOsnap_Click);
            // 
            // toolBarButtonDrawGeoImageAtCad
            // 
            this.toolBarButtonDrawGeoImageAtCad.CheckOnClick = true;
            this.toolBarButtonDrawGeoImageAtCad.Image = global::Cyvovo.Beldalio.NPSoundingsEditor.Properties.Resources.geoImage;
            this.toolBarButtonDrawGeoImageAtCad.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonDrawGeoImageAtCad.Name = "toolBarButtonDrawGeoImageAtCad";
            this.toolBarButtonDrawGeoImageAtCad.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonDrawGeoImageAtCad.Tag = "toolBarButtonDrawGeoImage";
            this.toolBarButtonDrawGeoImageAtCad.ToolTipText = "Diagrammi-ikkuna";
            this.toolBarButtonDrawGeoImageAtCad.CheckedChanged += new System.EventHandler(this.toolBarButtonDrawGeoImageAtCad_CheckedChanged);
            // 
            // tabDataBase
            // 
            this.tabDataBase.Controls.Add(this.labelStatistics);
            this.tabDataBase.Controls.Add(this.labelEditableDataBaseVersion);
            this.tabDataBase.Controls.Add(this.labelDataBaseVersion);
            this.tabDataBase.Controls.Add(this.buttonDataBaseUpdate);
            this.tabDataBase.Controls.Add(this.labelEditableDataBaseUpdated);
            this.tabDataBase.Controls.Add(this.labelEditableDataBaseUser);
            this.tabDataBase.Controls.Add(this.labelEditableDataBaseName);
            this.tabDataBase.Controls.Add(this.label2);
            this.tabDataBase.Controls.Add(this.labelDataBaseUser);
            this.tabDataBase.Controls.Add(this.labelDataBaseCurrent);
            this.tabDataBase.Controls.Add(this.labelDataBaseStatus);
            this.tabDataBase.Controls.Add(this.gridControlDataBase);
            this.tabDataBase.Margin = new System.Windows.Forms.Padding(2);
            this.tabDataBase.Name = "tabDataBase";
            this.tabDataBase.Size = new System.Drawing.Size(1078, 638);
            this.tabDataBase.Text = "Tietokanta";
            // 
            // labelStatistics
            // 
            this.labelStatistics.AutoSize = true;
            this.labelStatistics.Location = new System.Drawing.Point(8, 114);
            this.labelStatistics.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStatistics.Name = "labelStatistics";
            this.labelStatistics.Size = new System.Drawing.Size(514, 13);
            this.labelStatistics.TabIndex = 45;
            this.labelStatistics.Text = "Tietokanta pitää päivittää, jotta tutkimuslajien lukumäärät voidaan näyttää. Ota" +
    " yhteys ohjelmistotoimittajaan.";
            // 
            // labelEditableDataBaseVersion
            // 
            this.labelEditableDataBaseVersion.Location = new System.Drawing.Point(128, 55);
            this.labelEditableDataBaseVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEditableDataBaseVersion.Name = "labelEditableDataBaseVersion";
            this.labelEditableDataBaseVersion.Size = new System.Drawing.Size(547, 15);
            this.labelEditableDataBaseVersion.TabIndex = 44;
            // 
            // labelDataBaseVersion
            // 
            this.labelDataBaseVersion.Location = new System.Drawing.Point(8, 55);
            this.labelDataBaseVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataBaseVersion.Name = "labelDataBaseVersion";
            this.labelDataBaseVersion.Size = new System.Drawing.Size(130, 15);
            this.labelDataBaseVersion.TabIndex = 43;
            this.labelDataBaseVersion.Text = "Tietokantaversio:";
            // 
            // buttonDataBaseUpdate
            // 
            this.buttonDataBaseUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDataBaseUpdate.Location = new System.Drawing.Point(1264, 86);
            this.buttonDataBaseUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDataBaseUpdate.Name = "buttonDataBaseUpdate";
            this.buttonDataBaseUpdate.Size = new System.Drawing.Size(85, 22);
            this.buttonDataBaseUpdate.TabIndex = 42;
            this.buttonDataBaseUpdate.Text = "Päivitä";
            this.buttonDataBaseUpdate.Click += new System.EventHandler(this.buttonDataBaseUpdate_Click);
            // 
            // labelEditableDataBaseUpdated
            // 
            this.labelEditableDataBaseUpdated.Location = new System.Drawing.Point(128, 89);
            this.labelEditableDataBaseUpdated.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEditableDataBaseUpdated.Name = "labelEditableDataBaseUpdated";
            this.labelEditableDataBaseUpdated.Size = new System.Drawing.Size(430, 14);
            this.labelEditableDataBaseUpdated.TabIndex = 7;
            // 
            // labelEditableDataBaseUser
            // 
            this.labelEditableDataBaseUser.Location = new System.Drawing.Point(128, 72);
            this.labelEditableDataBaseUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEditableDataBaseUser.Name = "labelEditableDataBaseUser";
            this.labelEditableDataBaseUser.Size = new System.Drawing.Size(430, 14);
            this.labelEditableDataBaseUser.TabIndex = 6;
            // 
            // labelEditableDataBaseName
            // 
            this.labelEditableDataBaseName.Location = new System.Drawing.Point(128, 38);
            this.labelEditableDataBaseName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEditableDataBaseName.Name = "labelEditableDataBaseName";
            this.labelEditableDataBaseName.Size = new System.Drawing.Size(430, 15);
            this.labelEditableDataBaseName.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 89);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "Tiedot haettu:";
            // 
            // labelDataBaseUser
            // 
            this.labelDataBaseUser.Location = new System.Drawing.Point(8, 72);
            this.labelDataBaseUser.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataBaseUser.Name = "labelDataBaseUser";
            this.labelDataBaseUser.Size = new System.Drawing.Size(130, 14);
            this.labelDataBaseUser.TabIndex = 3;
            this.labelDataBaseUser.Text = "Käyttäjätunnus:";
            // 
            // labelDataBaseCurrent
            // 
            this.labelDataBaseCurrent.Location = new System.Drawing.Point(8, 38);
            this.labelDataBaseCurrent.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataBaseCurrent.Name = "labelDataBaseCurrent";
            this.labelDataBaseCurrent.Size = new System.Drawing.Size(130, 15);
            this.labelDataBaseCurrent.TabIndex = 2;
            this.labelDataBaseCurrent.Text = "Tietokanta:";
            // 
            // labelDataBaseStatus
            // 
            this.labelDataBaseStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.35F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDataBaseStatus.Location = new System.Drawing.Point(238, 7);
            this.labelDataBaseStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDataBaseStatus.Name = "labelDataBaseStatus";
            this.labelDataBaseStatus.Size = new System.Drawing.Size(184, 22);
            this.labelDataBaseStatus.TabIndex = 1;
            this.labelDataBaseStatus.Text = "Tietokannan tila";
            // 
            // gridControlDataBase
            // 
            this.gridControlDataBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlDataBase.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlDataBase.Location = new System.Drawing.Point(0, 114);
            this.gridControlDataBase.MainView = this.gridViewDataBase;
            this.gridControlDataBase.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlDataBase.Name = "gridControlDataBase";
            this.gridControlDataBase.Size = new System.Drawing.Size(1090, 528);
            this.gridControlDataBase.TabIndex = 0;
            this.gridControlDataBase.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDataBase});
            // 
            // gridViewDataBase
            // 
            this.gridViewDataBase.GridControl = this.gridControlDataBase;
            this.gridViewDataBase.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "TOTAL", null, "")});
            this.gridViewDataBase.Name = "gridViewDataBase";
            this.gridViewDataBase.OptionsBehavior.Editable = false;
            this.gridViewDataBase.OptionsCustomization.AllowFilter = false;
            this.gridViewDataBase.OptionsView.ColumnAutoWidth = false;
            this.gridViewDataBase.OptionsView.ShowGroupPanel = false;
            this.gridViewDataBase.OptionsView.ShowIndicator = false;
            // 
            // tabDrillings
            // 
            this.tabDrillings.Controls.Add(this.splitContainerSoundingHorizontal);
            this.tabDrillings.Margin = new System.Windows.Forms.Padding(2);
            this.tabDrillings.Name = "tabDrillings";
            this.tabDrillings.Size = new System.Drawing.Size(1078, 638);
            this.tabDrillings.Text = "Tutkimus";
            // 
            // splitContainerSoundingHorizontal
            // 
            this.splitContainerSoundingHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSoundingHorizontal.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSoundingHorizontal.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainerSoundingHorizontal.Name = "splitContainerSoundingHorizontal";
            this.splitContainerSoundingHorizontal.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerSoundingHorizontal.Panel1
            // 
            this.splitContainerSoundingHorizontal.Panel1.AutoScroll = true;
            this.splitContainerSoundingHorizontal.Panel1.Controls.Add(this.splitContainerSoundingVertical);
            // 
            // splitContainerSoundingHorizontal.Panel2
            // 
            this.splitContainerSoundingHorizontal.Panel2.Controls.Add(this.gridControlMeasure);
            this.splitContainerSoundingHorizontal.Size = new System.Drawing.Size(1078, 638);
            this.splitContainerSoundingHorizontal.SplitterDistance = 342;
            this.splitContainerSoundingHorizontal.SplitterWidth = 3;
            this.splitContainerSoundingHorizontal.TabIndex = 23;
            // 
            // splitContainerSoundingVertical
            // 
            this.splitContainerSoundingVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerSoundingVertical.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerSoundingVertical.Location = new System.Drawing.Point(0, 0);
            this.splitContainerSoundingVertical.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainerSoundingVertical.Name = "splitContainerSoundingVertical";
            // 
            // splitContainerSoundingVertical.Panel1
            // 
            this.splitContainerSoundingVertical.Panel1.AutoScroll = true;
            this.splitContainerSoundingVertical.Panel1.Controls.Add(this.gridControlSoundingCommon2);
            this.splitContainerSoundingVertical.Panel1.Controls.Add(this.labelDrillingsBreadcrumb);
            this.splitContainerSoundingVertical.Panel1.Controls.Add(this.labelDrillingLastUpdated);
            this.splitContainerSoundingVertical.Panel1.Controls.Add(this.gridControlSoundingRow);
            this.splitContainerSoundingVertical.Panel1.Controls.Add(this.gridControlSoundingCommon);
            this.splitContainerSoundingVertical.Panel1.Margin = new System.Windows.Forms.Padding(1);
            this.splitContainerSoundingVertical.Panel1.Padding = new System.Windows.Forms.Padding(1);
            // 
            // splitContainerSoundingVertical.Panel2
            // 
            this.splitContainerSoundingVertical.Panel2.Controls.Add(this.soundingSubTabControl);
            this.splitContainerSoundingVertical.Size = new System.Drawing.Size(1078, 342);
            this.splitContainerSoundingVertical.SplitterDistance = 298;
            this.splitContainerSoundingVertical.SplitterWidth = 3;
            this.splitContainerSoundingVertical.TabIndex = 24;
            // 
            // gridControlSoundingCommon2
            // 
            this.gridControlSoundingCommon2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlSoundingCommon2.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingCommon2.Location = new System.Drawing.Point(3, 174);
            this.gridControlSoundingCommon2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.gridControlSoundingCommon2.MainView = this.cardViewSoundingCommon2;
            this.gridControlSoundingCommon2.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingCommon2.Name = "gridControlSoundingCommon2";
            this.gridControlSoundingCommon2.Size = new System.Drawing.Size(303, 102);
            this.gridControlSoundingCommon2.TabIndex = 36;
            this.gridControlSoundingCommon2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardViewSoundingCommon2});
            // 
            // cardViewSoundingCommon2
            // 
            this.cardViewSoundingCommon2.Appearance.Card.Options.UseTextOptions = true;
            this.cardViewSoundingCommon2.Appearance.Card.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cardViewSoundingCommon2.Appearance.FieldValue.Options.UseTextOptions = true;
            this.cardViewSoundingCommon2.Appearance.FieldValue.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cardViewSoundingCommon2.Appearance.SeparatorLine.BackColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon2.Appearance.SeparatorLine.BackColor2 = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon2.Appearance.SeparatorLine.BorderColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon2.Appearance.SeparatorLine.Options.UseBackColor = true;
            this.cardViewSoundingCommon2.Appearance.SeparatorLine.Options.UseBorderColor = true;
            this.cardViewSoundingCommon2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cardViewSoundingCommon2.CardCaptionFormat = "Lisätiedot";
            this.cardViewSoundingCommon2.CardInterval = 4;
            this.cardViewSoundingCommon2.DetailHeight = 50;
            this.cardViewSoundingCommon2.FocusedCardTopFieldIndex = 0;
            this.cardViewSoundingCommon2.GridControl = this.gridControlSoundingCommon2;
            this.cardViewSoundingCommon2.MaximumCardColumns = 1;
            this.cardViewSoundingCommon2.MaximumCardRows = 1;
            this.cardViewSoundingCommon2.Name = "cardViewSoundingCommon2";
            this.cardViewSoundingCommon2.OptionsBehavior.AutoHorzWidth = true;
            this.cardViewSoundingCommon2.OptionsBehavior.Editable = false;
            this.cardViewSoundingCommon2.OptionsPrint.AutoHorzWidth = true;
            this.cardViewSoundingCommon2.OptionsView.ShowHorzScrollBar = false;
            this.cardViewSoundingCommon2.OptionsView.ShowQuickCustomizeButton = false;
            this.cardViewSoundingCommon2.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this.cardViewSoundingCommon2.CardExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            this.cardViewSoundingCommon2.CardCollapsed += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            // 
            // labelDrillingsBreadcrumb
            // 
            this.labelDrillingsBreadcrumb.AutoSize = true;
            this.labelDrillingsBreadcrumb.Location = new System.Drawing.Point(9, 3);
            this.labelDrillingsBreadcrumb.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDrillingsBreadcrumb.Name = "labelDrillingsBreadcrumb";
            this.labelDrillingsBreadcrumb.Size = new System.Drawing.Size(144, 13);
            this.labelDrillingsBreadcrumb.TabIndex = 34;
            this.labelDrillingsBreadcrumb.Text = "Projekti > SNR > Tutkimuslaji";
            // 
            // labelDrillingLastUpdated
            // 
            this.labelDrillingLastUpdated.AutoSize = true;
            this.labelDrillingLastUpdated.BackColor = System.Drawing.Color.Transparent;
            this.labelDrillingLastUpdated.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelDrillingLastUpdated.Location = new System.Drawing.Point(9, 91);
            this.labelDrillingLastUpdated.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelDrillingLastUpdated.Name = "labelDrillingLastUpdated";
            this.labelDrillingLastUpdated.Size = new System.Drawing.Size(144, 13);
            this.labelDrillingLastUpdated.TabIndex = 35;
            this.labelDrillingLastUpdated.Text = "Tietoja päivitetty: dd.mm.yyyy";
            // 
            // gridControlSoundingRow
            // 
            this.gridControlSoundingRow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlSoundingRow.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingRow.Location = new System.Drawing.Point(3, 20);
            this.gridControlSoundingRow.MainView = this.cardViewSoundingRow;
            this.gridControlSoundingRow.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingRow.Name = "gridControlSoundingRow";
            this.gridControlSoundingRow.Size = new System.Drawing.Size(303, 86);
            this.gridControlSoundingRow.TabIndex = 32;
            this.gridControlSoundingRow.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardViewSoundingRow});
            // 
            // cardViewSoundingRow
            // 
            this.cardViewSoundingRow.Appearance.Card.BorderColor = System.Drawing.Color.Silver;
            this.cardViewSoundingRow.Appearance.Card.Options.UseBorderColor = true;
            this.cardViewSoundingRow.Appearance.FieldValue.Options.UseTextOptions = true;
            this.cardViewSoundingRow.Appearance.FieldValue.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cardViewSoundingRow.Appearance.SeparatorLine.BackColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingRow.Appearance.SeparatorLine.BackColor2 = System.Drawing.Color.Transparent;
            this.cardViewSoundingRow.Appearance.SeparatorLine.BorderColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingRow.Appearance.SeparatorLine.Options.UseBackColor = true;
            this.cardViewSoundingRow.Appearance.SeparatorLine.Options.UseBorderColor = true;
            this.cardViewSoundingRow.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cardViewSoundingRow.CardCaptionFormat = "Perustiedot";
            this.cardViewSoundingRow.CardInterval = 4;
            this.cardViewSoundingRow.DetailHeight = 50;
            this.cardViewSoundingRow.FocusedCardTopFieldIndex = 0;
            this.cardViewSoundingRow.GridControl = this.gridControlSoundingRow;
            this.cardViewSoundingRow.MaximumCardColumns = 1;
            this.cardViewSoundingRow.MaximumCardRows = 1;
            this.cardViewSoundingRow.Name = "cardViewSoundingRow";
            this.cardViewSoundingRow.OptionsBehavior.AutoHorzWidth = true;
            this.cardViewSoundingRow.OptionsBehavior.Sizeable = false;
            this.cardViewSoundingRow.OptionsPrint.AutoHorzWidth = true;
            this.cardViewSoundingRow.OptionsView.ShowHorzScrollBar = false;
            this.cardViewSoundingRow.OptionsView.ShowQuickCustomizeButton = false;
            this.cardViewSoundingRow.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this.cardViewSoundingRow.CardExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            this.cardViewSoundingRow.CardCollapsed += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            // 
            // gridControlSoundingCommon
            // 
            this.gridControlSoundingCommon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlSoundingCommon.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingCommon.Location = new System.Drawing.Point(3, 110);
            this.gridControlSoundingCommon.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.gridControlSoundingCommon.MainView = this.cardViewSoundingCommon;
            this.gridControlSoundingCommon.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlSoundingCommon.Name = "gridControlSoundingCommon";
            this.gridControlSoundingCommon.Size = new System.Drawing.Size(303, 81);
            this.gridControlSoundingCommon.TabIndex = 33;
            this.gridControlSoundingCommon.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardViewSoundingCommon});
            // 
            // cardViewSoundingCommon
            // 
            this.cardViewSoundingCommon.Appearance.Card.Options.UseTextOptions = true;
            this.cardViewSoundingCommon.Appearance.Card.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cardViewSoundingCommon.Appearance.FieldValue.Options.UseTextOptions = true;
            this.cardViewSoundingCommon.Appearance.FieldValue.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.cardViewSoundingCommon.Appearance.SeparatorLine.BackColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon.Appearance.SeparatorLine.BackColor2 = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon.Appearance.SeparatorLine.BorderColor = System.Drawing.Color.Transparent;
            this.cardViewSoundingCommon.Appearance.SeparatorLine.Options.UseBackColor = true;
            this.cardViewSoundingCommon.Appearance.SeparatorLine.Options.UseBorderColor = true;
            this.cardViewSoundingCommon.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cardViewSoundingCommon.CardCaptionFormat = "Yleistiedot";
            this.cardViewSoundingCommon.CardInterval = 4;
            this.cardViewSoundingCommon.DetailHeight = 50;
            this.cardViewSoundingCommon.FocusedCardTopFieldIndex = 0;
            this.cardViewSoundingCommon.GridControl = this.gridControlSoundingCommon;
            this.cardViewSoundingCommon.MaximumCardColumns = 1;
            this.cardViewSoundingCommon.MaximumCardRows = 1;
            this.cardViewSoundingCommon.Name = "cardViewSoundingCommon";
            this.cardViewSoundingCommon.OptionsBehavior.AutoHorzWidth = true;
            this.cardViewSoundingCommon.OptionsPrint.AutoHorzWidth = true;
            this.cardViewSoundingCommon.OptionsView.ShowHorzScrollBar = false;
            this.cardViewSoundingCommon.OptionsView.ShowQuickCustomizeButton = false;
            this.cardViewSoundingCommon.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this.cardViewSoundingCommon.CardExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            this.cardViewSoundingCommon.CardCollapsed += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.cardView_CardCollapsedExpanded);
            // 
            // soundingSubTabControl
            // 
            this.soundingSubTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.soundingSubTabControl.Location = new System.Drawing.Point(0, 0);
            this.soundingSubTabControl.Margin = new System.Windows.Forms.Padding(2);
            this.soundingSubTabControl.Name = "soundingSubTabControl";
            this.soundingSubTabControl.SelectedTabPage = this.soundingSubTabDiagram;
            this.soundingSubTabControl.Size = new System.Drawing.Size(777, 342);
            this.soundingSubTabControl.TabIndex = 25;
            this.soundingSubTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.soundingsSubTabTx,
            this.soundingSubTabDiagram,
            this.soundingSubTabGrainity,
            this.soundingSubTabWaterGraph});
            // 
            // soundingSubTabDiagram
            // 
            this.soundingSubTabDiagram.Controls.Add(this.soundingDiagramViewer1);
            this.soundingSubTabDiagram.Margin = new System.Windows.Forms.Padding(2);
            this.soundingSubTabDiagram.Name = "soundingSubTabDiagram";
            this.soundingSubTabDiagram.Size = new System.Drawing.Size(769, 314);
            this.soundingSubTabDiagram.Text = "Diagrammi";
            // 
            // soundingDiagramViewer1
            // 
            this.soundingDiagramViewer1.AutoSize = true;
            this.soundingDiagramViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.soundingDiagramViewer1.DrawSheet = false;
            this.soundingDiagramViewer1.Location = new System.Drawing.Point(0, 0);
            this.soundingDiagramViewer1.Margin = new System.Windows.Forms.Padding(4);
            this.soundingDiagramViewer1.Name = "soundingDiagramViewer1";
            this.soundingDiagramViewer1.Size = new System.Drawing.Size(769, 314);
            this.soundingDiagramViewer1.TabIndex = 26;
            this.soundingDiagramViewer1.Load += new System.EventHandler(this.soundingDiagramViewer1_Load);
            // 
            // soundingsSubTabTx
            // 
            this.soundingsSubTabTx.Controls.Add(this.soundingTxControl1);
            this.soundingsSubTabTx.Margin = new System.Windows.Forms.Padding(2);
            this.soundingsSubTabTx.Name = "soundingsSubTabTx";
            this.soundingsSubTabTx.Size = new System.Drawing.Size(771, 314);
            this.soundingsSubTabTx.Text = "Lisätiedot";
            // 
            // soundingTxControl1
            // 
            this.soundingTxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.soundingTxControl1.EditModeActive = false;
            this.soundingTxControl1.Location = new System.Drawing.Point(0, 0);
            this.soundingTxControl1.Margin = new System.Windows.Forms.Padding(4);
            this.soundingTxControl1.Name = "soundingTxControl1";
            this.soundingTxControl1.Size = new System.Drawing.Size(771, 314);
            this.soundingTxControl1.TabIndex = 0;
            // 
            // soundingSubTabGrainity
            // 
            this.soundingSubTabGrainity.Controls.Add(this.editGrainity1);
            this.soundingSubTabGrainity.Margin = new System.Windows.Forms.Padding(2);
            this.soundingSubTabGrainity.Name = "soundingSubTabGrainity";
            this.soundingSubTabGrainity.Size = new System.Drawing.Size(771, 314);
            this.soundingSubTabGrainity.Text = "Rakeisuus";
            // 
            // editGrainity1
            // 
            this.editGrainity1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editGrainity1.EditModeActive = false;
            this.editGrainity1.Location = new System.Drawing.Point(0, 0);
            this.editGrainity1.Margin = new System.Windows.Forms.Padding(2);
            this.editGrainity1.Name = "editGrainity1";
            this.editGrainity1.Size = new System.Drawing.Size(771, 314);
            this.editGrainity1.TabIndex = 0;
            // 
            // soundingSubTabWaterGraph
            // 
            this.soundingSubTabWaterGraph.Controls.Add(this.waterGraphControl1);
            this.soundingSubTabWaterGraph.Margin = new System.Windows.Forms.Padding(2);
            this.soundingSubTabWaterGraph.Name = "soundingSubTabWaterGraph";
            this.soundingSubTabWaterGraph.Size = new System.Drawing.Size(771, 314);
            this.soundingSubTabWaterGraph.Text = "Vesikäyrä";
            // 
            // waterGraphControl1
            // 
            this.waterGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.waterGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.waterGraphControl1.Margin = new System.Windows.Forms.Padding(4);
            this.waterGraphControl1.Name = "waterGraphControl1";
            this.waterGraphControl1.Size = new System.Drawing.Size(771, 314);
            this.waterGraphControl1.TabIndex = 0;
            // 
            // gridControlMeasure
            // 
            this.gridControlMeasure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlMeasure.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlMeasure.Location = new System.Drawing.Point(0, 0);
            this.gridControlMeasure.MainView = this.gridViewMeasure;
            this.gridControlMeasure.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlMeasure.Name = "gridControlMeasure";
            this.gridControlMeasure.Size = new System.Drawing.Size(1078, 293);
            this.gridControlMeasure.TabIndex = 1;
            this.gridControlMeasure.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewMeasure});
            // 
            // gridViewMeasure
            // 
            this.gridViewMeasure.GridControl = this.gridControlMeasure;
            this.gridViewMeasure.Name = "gridViewMeasure";
            this.gridViewMeasure.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewMeasure.OptionsCustomization.AllowFilter = false;
            this.gridViewMeasure.OptionsCustomization.AllowGroup = false;
            this.gridViewMeasure.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewMeasure.OptionsSelection.MultiSelect = true;
            this.gridViewMeasure.OptionsView.ColumnAutoWidth = false;
            this.gridViewMeasure.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewMeasure.OptionsView.ShowGroupPanel = false;
            this.gridViewMeasure.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.HandleGrainityIcons_RowCellStyle);
            this.gridViewMeasure.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.InitNewRow);
            this.gridViewMeasure.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.CheckForNewRowAndInit);
            this.gridViewMeasure.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShowRowContextMenuStrip);
            // 
            // tabBaseInfo
            // 
            this.tabBaseInfo.Controls.Add(this.gridControlBaseInfo);
            this.tabBaseInfo.Controls.Add(this.tabControlBaseInfo);
            this.tabBaseInfo.Margin = new System.Windows.Forms.Padding(2);
            this.tabBaseInfo.Name = "tabBaseInfo";
            this.tabBaseInfo.Size = new System.Drawing.Size(1078, 638);
            this.tabBaseInfo.Text = "Perustieto";
            // 
            // gridControlBaseInfo
            // 
            this.gridControlBaseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlBaseInfo.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlBaseInfo.Location = new System.Drawing.Point(0, 25);
            this.gridControlBaseInfo.MainView = this.gridViewBaseInfo;
            this.gridControlBaseInfo.Margin = new System.Windows.Forms.Padding(2);
            this.gridControlBaseInfo.Name = "gridControlBaseInfo";
            this.gridControlBaseInfo.Size = new System.Drawing.Size(1082, 605);
            this.gridControlBaseInfo.TabIndex = 4;
            this.gridControlBaseInfo.Tag = "METADATA";
            this.gridControlBaseInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewBaseInfo,
            this.gridView10,
            this.gridView20});
            // 
            // gridViewBaseInfo
            // 
            this.gridViewBaseInfo.GridControl = this.gridControlBaseInfo;
            this.gridViewBaseInfo.Name = "gridViewBaseInfo";
            this.gridViewBaseInfo.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewBaseInfo.OptionsCustomization.AllowFilter = false;
            this.gridViewBaseInfo.OptionsCustomization.AllowGroup = false;
            this.gridViewBaseInfo.OptionsSelection.MultiSelect = true;
            this.gridViewBaseInfo.OptionsView.ColumnAutoWidth = false;
            this.gridViewBaseInfo.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewBaseInfo.OptionsView.ShowGroupPanel = false;
            this.gridViewBaseInfo.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.InitNewRowBaseInfo);
            this.gridViewBaseInfo.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.CheckForNewRowAndInit);
            this.gridViewBaseInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ShowRowContextMenuStrip);
            // 
            // gridView10
            // 
            this.gridView10.GridControl = this.gridControlBaseInfo;
            this.gridView10.Name = "gridView10";
            // 
            // gridView20
            // 
            this.gridView20.GridControl = this.gridControlBaseInfo;
            this.gridView20.Name = "gridView20";
            // 
            // tabControlBaseInfo
            // 
            this.tabControlBaseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBaseInfo.Location = new System.Drawing.Point(0, 0);
            this.tabControlBaseInfo.Margin = new System.Windows.Forms.Padding(2);
            this.tabControlBaseInfo.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.tabControlBaseInfo.Name = "tabControlBaseInfo";
            this.tabControlBaseInfo.SelectedTabPage = this.tabPageBaseInfoMetaData;
            this.tabControlBaseInfo.Size = new System.Drawing.Size(1078, 638);
            this.tabControlBaseInfo.TabIndex = 1;
            this.tabControlBaseInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageBaseInfoMetaData,
            this.tabPageBaseInfoPersons,
            this.tabPageBaseInfoSoilTypes,
            this.tabPageBaseInfoInterpretationSoilTypes,
            this.tabPageBaseInfoInterpretationLitofasies,
            this.tabPageBaseInfoInterpretationWaterConductivity,
            this.tabPageBaseInfoInterpretationParameter,
            this.tabPageBaseInfoCoordinateSystems});
            this.tabControlBaseInfo.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControlBaseInfo_SelectedPageChanged);
            // 
            // tabPageBaseInfoMetaData
            // 
            this.tabPageBaseInfoMetaData.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoMetaData.Name = "tabPageBaseInfoMetaData";
            this.tabPageBaseInfoMetaData.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoMetaData.Tag = "SO_METADATA";
            this.tabPageBaseInfoMetaData.Text = "Metadata";
            // 
            // tabPageBaseInfoPersons
            // 
            this.tabPageBaseInfoPersons.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoPersons.Name = "tabPageBaseInfoPersons";
            this.tabPageBaseInfoPersons.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoPersons.Tag = "SO_PERSONNEL";
            this.tabPageBaseInfoPersons.Text = "Henkilöt";
            // 
            // tabPageBaseInfoSoilTypes
            // 
            this.tabPageBaseInfoSoilTypes.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoSoilTypes.Name = "tabPageBaseInfoSoilTypes";
            this.tabPageBaseInfoSoilTypes.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoSoilTypes.Tag = "SO_SOILTYPES";
            this.tabPageBaseInfoSoilTypes.Text = "Maalajit";
            // 
            // tabPageBaseInfoInterpretationSoilTypes
            // 
            this.tabPageBaseInfoInterpretationSoilTypes.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoInterpretationSoilTypes.Name = "tabPageBaseInfoInterpretationSoilTypes";
            this.tabPageBaseInfoInterpretationSoilTypes.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoInterpretationSoilTypes.Tag = "TU_SOILTYPES";
            this.tabPageBaseInfoInterpretationSoilTypes.Text = "Tulkintamaalajit";
            // 
            // tabPageBaseInfoInterpretationLitofasies
            // 
            this.tabPageBaseInfoInterpretationLitofasies.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoInterpretationLitofasies.Name = "tabPageBaseInfoInterpretationLitofasies";
            this.tabPageBaseInfoInterpretationLitofasies.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoInterpretationLitofasies.Tag = "TU_LITOFASIES";
            this.tabPageBaseInfoInterpretationLitofasies.Text = "Litofaasit";
            // 
            // tabPageBaseInfoInterpretationWaterConductivity
            // 
            this.tabPageBaseInfoInterpretationWaterConductivity.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoInterpretationWaterConductivity.Name = "tabPageBaseInfoInterpretationWaterConductivity";
            this.tabPageBaseInfoInterpretationWaterConductivity.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoInterpretationWaterConductivity.Tag = "TU_WATERCONDUCTIVITY";
            this.tabPageBaseInfoInterpretationWaterConductivity.Text = "Vedenjohtavuus";
            // 
            // tabPageBaseInfoInterpretationParameter
            // 
            this.tabPageBaseInfoInterpretationParameter.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoInterpretationParameter.Name = "tabPageBaseInfoInterpretationParameter";
            this.tabPageBaseInfoInterpretationParameter.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoInterpretationParameter.Tag = "TU_PARAMETER";
            this.tabPageBaseInfoInterpretationParameter.Text = "Parametri";
            // 
            // tabPageBaseInfoCoordinateSystems
            // 
            this.tabPageBaseInfoCoordinateSystems.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBaseInfoCoordinateSystems.Name = "tabPageBaseInfoCoordinateSystems";
            this.tabPageBaseInfoCoordinateSystems.Size = new System.Drawing.Size(1070, 610);
            this.tabPageBaseInfoCoordinateSystems.Tag = "SO_COORDCONVCOEFFS";
            this.tabPageBaseInfoCoordinateSystems.Text = "Koordinaatistot";
            // 
            // toolBarButtonDrawGeoImage
            // 
            this.toolBarButtonDrawGeoImage.CheckOnClick = true;
            this.toolBarButtonDrawGeoImage.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonDrawGeoImage.Image")));
            this.toolBarButtonDrawGeoImage.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonDrawGeoImage.Name = "toolBarButtonDrawGeoImage";
            this.toolBarButtonDrawGeoImage.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonDrawGeoImage.Tag = "toolBarButtonDrawGeoImage";
            this.toolBarButtonDrawGeoImage.ToolTipText = "Diagrammi-ikkuna";
            this.toolBarButtonDrawGeoImage.CheckedChanged += new System.EventHandler(this.toolBarButtonDrawGeoImage_CheckedChanged);
            // 
            // textBoxMainSearchReferenceWork
            // 
            this.textBoxMainSearchReferenceWork.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SearchStateBindingSource, "ReferenceWork", true));
            this.textBoxMainSearchReferenceWork.Location = new System.Drawing.Point(77, 61);
            this.textBoxMainSearchReferenceWork.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxMainSearchReferenceWork.Name = "textBoxMainSearchReferenceWork";
            this.textBoxMainSearchReferenceWork.Size = new System.Drawing.Size(65, 20);
            this.textBoxMainSearchReferenceWork.TabIndex = 2;
            this.textBoxMainSearchReferenceWork.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBoxKeyPress);
            // 
            // SearchStateBindingSource
            // 
            this.SearchStateBindingSource.DataSource = typeof(Cyvovo.Beldalio.NPSoundings.Common.SearchState);
            // 
            // labelMainSearchReferenceWork
            // 
            this.labelMainSearchReferenceWork.Location = new System.Drawing.Point(8, 62);
            this.labelMainSearchReferenceWork.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMainSearchReferenceWork.Name = "labelMainSearchReferenceWork";
            this.labelMainSearchReferenceWork.Size = new System.Drawing.Size(69, 15);
            this.labelMainSearchReferenceWork.TabIndex = 6;
            this.labelMainSearchReferenceWork.Text = "Työnumero:";
            this.labelMainSearchReferenceWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMainSearchLocationId
            // 
            this.labelMainSearchLocationId.Location = new System.Drawing.Point(8, 42);
            this.labelMainSearchLocationId.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMainSearchLocationId.Name = "labelMainSearchLocationId";
            this.labelMainSearchLocationId.Size = new System.Drawing.Size(69, 11);
            this.labelMainSearchLocationId.TabIndex = 8;
            this.labelMainSearchLocationId.Text = "Pistetunnus:";
            this.labelMainSearchLocationId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxMainSearchLocationId
            // 
            this.textBoxMainSearchLocationId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxMainSearchLocationId.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SearchStateBindingSource, "LocationId", true));
            this.textBoxMainSearchLocationId.Location = new System.Drawing.Point(77, 38);
            this.textBoxMainSearchLocationId.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxMainSearchLocationId.Name = "textBoxMainSearchLocationId";
            this.textBoxMainSearchLocationId.Size = new System.Drawing.Size(65, 20);
            this.textBoxMainSearchLocationId.TabIndex = 1;
            this.textBoxMainSearchLocationId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBoxKeyPress);
            // 
            // labelMainSearchSnr
            // 
            this.labelMainSearchSnr.Location = new System.Drawing.Point(8, 86);
            this.labelMainSearchSnr.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMainSearchSnr.Name = "labelMainSearchSnr";
            this.labelMainSearchSnr.Size = new System.Drawing.Size(69, 11);
            this.labelMainSearchSnr.TabIndex = 10;
            this.labelMainSearchSnr.Text = "Sijaintinro:";
            this.labelMainSearchSnr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxMainSearchSnr
            // 
            this.textBoxMainSearchSnr.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SearchStateBindingSource, "Snr", true));
            this.textBoxMainSearchSnr.Location = new System.Drawing.Point(77, 83);
            this.textBoxMainSearchSnr.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxMainSearchSnr.Name = "textBoxMainSearchSnr";
            this.textBoxMainSearchSnr.Size = new System.Drawing.Size(65, 20);
            this.textBoxMainSearchSnr.TabIndex = 3;
            this.textBoxMainSearchSnr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBoxKeyPress);
            // 
            // mainMenu1
            // 
            this.mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemEdit,
            this.menuItemView,
            this.menuItemAdd,
            this.menuItemDelete,
            this.menuItemDataTransfer,
            this.menuItemTools,
            this.menuItemHelp});
            this.mainMenu1.Location = new System.Drawing.Point(0, 0);
            this.mainMenu1.Name = "mainMenu1";
            this.mainMenu1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
            this.mainMenu1.Size = new System.Drawing.Size(1382, 24);
            this.mainMenu1.TabIndex = 2;
            // 
            // menuItemFile
            // 
            this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemConnect,
            this.menuItemConnectionClose,
            this.toolStripSeparatorFile1,
            this.menuItemDataBaseRefresh,
            this.menuItemRefreshTree,
            this.toolStripSeparatorFile2,
            this.menuItemSelectLanguage,
            this.toolStripSeparatorFile3,
            this.menuItemExit});
            this.menuItemFile.MergeIndex = 0;
            this.menuItemFile.Name = "menuItemFile";
            this.menuItemFile.Size = new System.Drawing.Size(65, 20);
            this.menuItemFile.Text = "&Tiedosto";
            this.menuItemFile.DropDownOpening += new System.EventHandler(this.menuItemFile_Select);
            // 
            // menuItemConnect
            // 
            this.menuItemConnect.MergeIndex = 0;
            this.menuItemConnect.Name = "menuItemConnect";
            this.menuItemConnect.Size = new System.Drawing.Size(194, 22);
            this.menuItemConnect.Text = "&Yhdistä tietokantaan...";
            this.menuItemConnect.Click += new System.EventHandler(this.menuItemConnect_Click);
            // 
            // menuItemConnectionClose
            // 
            this.menuItemConnectionClose.MergeIndex = 1;
            this.menuItemConnectionClose.Name = "menuItemConnectionClose";
            this.menuItemConnectionClose.Size = new System.Drawing.Size(194, 22);
            this.menuItemConnectionClose.Text = "&Sulje tietokantayhteys";
            this.menuItemConnectionClose.Click += new System.EventHandler(this.menuItemConnectionClose_Click);
            // 
            // toolStripSeparatorFile1
            // 
            this.toolStripSeparatorFile1.Name = "toolStripSeparatorFile1";
            this.toolStripSeparatorFile1.Size = new System.Drawing.Size(191, 6);
            // 
            // menuItemDataBaseRefresh
            // 
            this.menuItemDataBaseRefresh.MergeIndex = 3;
            this.menuItemDataBaseRefresh.Name = "menuItemDataBaseRefresh";
            this.menuItemDataBaseRefresh.Size = new System.Drawing.Size(194, 22);
            this.menuItemDataBaseRefresh.Text = "&Päivitä tietokannan tila";
            this.menuItemDataBaseRefresh.Click += new System.EventHandler(this.menuItemDataBaseRefresh_Click);
            // 
            // menuItemRefreshTree
            // 
            this.menuItemRefreshTree.MergeIndex = 4;
            this.menuItemRefreshTree.Name = "menuItemRefreshTree";
            this.menuItemRefreshTree.Size = new System.Drawing.Size(194, 22);
            this.menuItemRefreshTree.Text = "&Päivitä projektipuu";
            this.menuItemRefreshTree.Click += new System.EventHandler(this.menuItemRefreshTree_Click);
            // 
            // toolStripSeparatorFile2
            // 
            this.toolStripSeparatorFile2.Name = "toolStripSeparatorFile2";
            this.toolStripSeparatorFile2.Size = new System.Drawing.Size(191, 6);
            this.toolStripSeparatorFile2.Visible = false;
            // 
            // menuItemSelectLanguage
            // 
            this.menuItemSelectLanguage.MergeIndex = 6;
            this.menuItemSelectLanguage.Name = "menuItemSelectLanguage";
            this.menuItemSelectLanguage.Size = new System.Drawing.Size(194, 22);
            this.menuItemSelectLanguage.Text = "Valitse &kieli";
            this.menuItemSelectLanguage.Visible = false;
            this.menuItemSelectLanguage.Click += new System.EventHandler(this.menuItemSelectLanguage_Click);
            // 
            // toolStripSeparatorFile3
            // 
            this.toolStripSeparatorFile3.Name = "toolStripSeparatorFile3";
            this.toolStripSeparatorFile3.Size = new System.Drawing.Size(191, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.MergeIndex = 8;
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(194, 22);
            this.menuItemExit.Text = "Sulj&e";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuItemEdit
            // 
            this.menuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEditCopy,
            this.toolStripSeparatorEdit4,
            this.toolStripMenuItemEditMode,
            this.menuItemEditing,
            this.menuItemCommitChanges,
            this.menuItemDiscardChanges,
            this.toolStripSeparatorEdit5,
            this.menuItemEditProject,
            this.menuItemEditSnr,
            this.menuItemEditSelectedDrilling,
            this.menuItemEditBaseInfo});
            this.menuItemEdit.MergeIndex = 1;
            this.menuItemEdit.Name = "menuItemEdit";
            this.menuItemEdit.Size = new System.Drawing.Size(68, 20);
            this.menuItemEdit.Text = "&Muokkaa";
            this.menuItemEdit.DropDownOpening += new System.EventHandler(this.menuItemEdit_Select);
            // 
            // menuItemEditCopy
            // 
            this.menuItemEditCopy.MergeIndex = 0;
            this.menuItemEditCopy.Name = "menuItemEditCopy";
            this.menuItemEditCopy.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditCopy.Text = "Kopioi";
            this.menuItemEditCopy.Visible = false;
            // 
            // toolStripSeparatorEdit4
            // 
            this.toolStripSeparatorEdit4.Name = "toolStripSeparatorEdit4";
            this.toolStripSeparatorEdit4.Size = new System.Drawing.Size(195, 6);
            this.toolStripSeparatorEdit4.Visible = false;
            // 
            // toolStripMenuItemEditMode
            // 
            this.toolStripMenuItemEditMode.MergeIndex = 2;
            this.toolStripMenuItemEditMode.Name = "toolStripMenuItemEditMode";
            this.toolStripMenuItemEditMode.Size = new System.Drawing.Size(198, 22);
            this.toolStripMenuItemEditMode.Text = "&Muokkaustila";
            this.toolStripMenuItemEditMode.Click += new System.EventHandler(this.toolStripMenuItemEditMode_Click);
            // 
            // menuItemEditing
            // 
            this.menuItemEditing.MergeIndex = 2;
            this.menuItemEditing.Name = "menuItemEditing";
            this.menuItemEditing.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.menuItemEditing.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditing.Text = "M&uokkaa";
            this.menuItemEditing.Click += new System.EventHandler(this.menuItemEditMode_Click);
            // 
            // menuItemCommitChanges
            // 
            this.menuItemCommitChanges.MergeIndex = 3;
            this.menuItemCommitChanges.Name = "menuItemCommitChanges";
            this.menuItemCommitChanges.ShortcutKeyDisplayString = "F5";
            this.menuItemCommitChanges.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.menuItemCommitChanges.Size = new System.Drawing.Size(198, 22);
            this.menuItemCommitChanges.Text = "Tallenna muutokset";
            this.menuItemCommitChanges.Click += new System.EventHandler(this.menuItemCommitChanges_Click);
            // 
            // menuItemDiscardChanges
            // 
            this.menuItemDiscardChanges.MergeIndex = 4;
            this.menuItemDiscardChanges.Name = "menuItemDiscardChanges";
            this.menuItemDiscardChanges.Size = new System.Drawing.Size(198, 22);
            this.menuItemDiscardChanges.Text = "&Hylkää muutokset";
            this.menuItemDiscardChanges.Click += new System.EventHandler(this.menuItemDiscardChanges_Click);
            // 
            // toolStripSeparatorEdit5
            // 
            this.toolStripSeparatorEdit5.Name = "toolStripSeparatorEdit5";
            this.toolStripSeparatorEdit5.Size = new System.Drawing.Size(195, 6);
            // 
            // menuItemEditProject
            // 
            this.menuItemEditProject.MergeIndex = 6;
            this.menuItemEditProject.Name = "menuItemEditProject";
            this.menuItemEditProject.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditProject.Text = "Muokkaa &projektia";
            this.menuItemEditProject.Click += new System.EventHandler(this.menuItemEditProject_Click);
            // 
            // menuItemEditSnr
            // 
            this.menuItemEditSnr.MergeIndex = 7;
            this.menuItemEditSnr.Name = "menuItemEditSnr";
            this.menuItemEditSnr.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditSnr.Text = "Muokkaa &sijaintia";
            this.menuItemEditSnr.Click += new System.EventHandler(this.menuItemEditSnr_Click);
            // 
            // menuItemEditSelectedDrilling
            // 
            this.menuItemEditSelectedDrilling.MergeIndex = 8;
            this.menuItemEditSelectedDrilling.Name = "menuItemEditSelectedDrilling";
            this.menuItemEditSelectedDrilling.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditSelectedDrilling.Text = "Muokkaa &tutkimusta";
            this.menuItemEditSelectedDrilling.Click += new System.EventHandler(this.menuItemEditSelectedDrilling_Click);
            // 
            // menuItemEditBaseInfo
            // 
            this.menuItemEditBaseInfo.MergeIndex = 9;
            this.menuItemEditBaseInfo.Name = "menuItemEditBaseInfo";
            this.menuItemEditBaseInfo.Size = new System.Drawing.Size(198, 22);
            this.menuItemEditBaseInfo.Text = "Muokkaa p&erustietoa";
            // 
            // menuItemView
            // 
            this.menuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemViewClearSearches,
            this.menuItemViewClearAreaSearch,
            this.menuItemViewProjectStatistics,
            this.menuItemMeasureDistance});
            this.menuItemView.MergeIndex = 2;
            this.menuItemView.Name = "menuItemView";
            this.menuItemView.Size = new System.Drawing.Size(50, 20);
            this.menuItemView.Text = "&Näytä";
            this.menuItemView.DropDownOpening += new System.EventHandler(this.menuItemView_Select);
            // 
            // menuItemViewClearSearches
            // 
            this.menuItemViewClearSearches.MergeIndex = 0;
            this.menuItemViewClearSearches.Name = "menuItemViewClearSearches";
            this.menuItemViewClearSearches.Size = new System.Drawing.Size(197, 22);
            this.menuItemViewClearSearches.Text = "&Poista kaikki rajaukset";
            this.menuItemViewClearSearches.Click += new System.EventHandler(this.menuItemViewClearSearches_Click);
            // 
            // menuItemViewClearAreaSearch
            // 
            this.menuItemViewClearAreaSearch.MergeIndex = 1;
            this.menuItemViewClearAreaSearch.Name = "menuItemViewClearAreaSearch";
            this.menuItemViewClearAreaSearch.Size = new System.Drawing.Size(197, 22);
            this.menuItemViewClearAreaSearch.Text = "Poista &aluerajaus";
            this.menuItemViewClearAreaSearch.Click += new System.EventHandler(this.menuItemViewClearAreaSearch_Click);
            // 
            // menuItemViewProjectStatistics
            // 
            this.menuItemViewProjectStatistics.MergeIndex = 0;
            this.menuItemViewProjectStatistics.Name = "menuItemViewProjectStatistics";
            this.menuItemViewProjectStatistics.Size = new System.Drawing.Size(197, 22);
            this.menuItemViewProjectStatistics.Text = "Projektin &statistiikka";
            this.menuItemViewProjectStatistics.Click += new System.EventHandler(this.menuItemViewProjectStatistics_Click);
            // 
            // menuItemMeasureDistance
            // 
            this.menuItemMeasureDistance.Name = "menuItemMeasureDistance";
            this.menuItemMeasureDistance.ShortcutKeyDisplayString = "";
            this.menuItemMeasureDistance.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control)));
            this.menuItemMeasureDistance.Size = new System.Drawing.Size(197, 22);
            this.menuItemMeasureDistance.Text = "Mittaa &etäisyys";
            this.menuItemMeasureDistance.Click += new System.EventHandler(this.menuItemMeasureDistance_Click);
            // 
            // menuItemAdd
            // 
            this.menuItemAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemAddProject,
            this.menuItemAddSnr,
            this.menuItemAddDrilling});
            this.menuItemAdd.MergeIndex = 3;
            this.menuItemAdd.Name = "menuItemAdd";
            this.menuItemAdd.Size = new System.Drawing.Size(45, 20);
            this.menuItemAdd.Text = "&Lisää";
            this.menuItemAdd.DropDownOpening += new System.EventHandler(this.menuItemAdd_Select);
            // 
            // menuItemAddProject
            // 
            this.menuItemAddProject.MergeIndex = 0;
            this.menuItemAddProject.Name = "menuItemAddProject";
            this.menuItemAddProject.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddProject.Text = "&Lisää projekti...";
            this.menuItemAddProject.Click += new System.EventHandler(this.menuItemAddProject_Click);
            // 
            // menuItemAddSnr
            // 
            this.menuItemAddSnr.MergeIndex = 1;
            this.menuItemAddSnr.Name = "menuItemAddSnr";
            this.menuItemAddSnr.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddSnr.Text = "&Lisää sijainti...";
            this.menuItemAddSnr.Click += new System.EventHandler(this.menuItemAddSnr_Click);
            // 
            // menuItemAddDrilling
            // 
            this.menuItemAddDrilling.MergeIndex = 2;
            this.menuItemAddDrilling.Name = "menuItemAddDrilling";
            this.menuItemAddDrilling.Size = new System.Drawing.Size(152, 22);
            this.menuItemAddDrilling.Text = "&Lisää tutkimus";
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeleteProject,
            this.menuItemDeleteProjectSnrs,
            this.menuItemDeleteSnr,
            this.menuItemDeleteDrilling,
            this.toolStripSeparatorDelete6,
            this.menuItemDeleteMenuRow});
            this.menuItemDelete.MergeIndex = 4;
            this.menuItemDelete.Name = "menuItemDelete";
            this.menuItemDelete.Size = new System.Drawing.Size(51, 20);
            this.menuItemDelete.Text = "&Poista";
            this.menuItemDelete.DropDownOpening += new System.EventHandler(this.menuItemDelete_Select);
            // 
            // menuItemDeleteProject
            // 
            this.menuItemDeleteProject.MergeIndex = 0;
            this.menuItemDeleteProject.Name = "menuItemDeleteProject";
            this.menuItemDeleteProject.Size = new System.Drawing.Size(240, 22);
            this.menuItemDeleteProject.Text = "Poista &projekti";
            this.menuItemDeleteProject.Click += new System.EventHandler(this.menuItemDeleteProject_Click);
            // 
            // menuItemDeleteProjectSnrs
            // 
            this.menuItemDeleteProjectSnrs.Name = "menuItemDeleteProjectSnrs";
            this.menuItemDeleteProjectSnrs.Size = new System.Drawing.Size(240, 22);
            this.menuItemDeleteProjectSnrs.Text = "Poista sijainteja tutkimuksineen";
            this.menuItemDeleteProjectSnrs.Click += new System.EventHandler(this.menuItemDeleteRemoveSnrsFromProject_Click);
            // 
            // menuItemDeleteSnr
            // 
            this.menuItemDeleteSnr.MergeIndex = 1;
            this.menuItemDeleteSnr.Name = "menuItemDeleteSnr";
            this.menuItemDeleteSnr.Size = new System.Drawing.Size(240, 22);
            this.menuItemDeleteSnr.Text = "Poista &sijainti";
            this.menuItemDeleteSnr.Click += new System.EventHandler(this.menuItemDeleteSnr_Click);
            // 
            // menuItemDeleteDrilling
            // 
            this.menuItemDeleteDrilling.MergeIndex = 2;
            this.menuItemDeleteDrilling.Name = "menuItemDeleteDrilling";
            this.menuItemDeleteDrilling.Size = new System.Drawing.Size(240, 22);
            this.menuItemDeleteDrilling.Text = "Poista &tutkimus";
            this.menuItemDeleteDrilling.Click += new System.EventHandler(this.menuItemDeleteDrilling_Click);
            // 
            // toolStripSeparatorDelete6
            // 
            this.toolStripSeparatorDelete6.Name = "toolStripSeparatorDelete6";
            this.toolStripSeparatorDelete6.Size = new System.Drawing.Size(237, 6);
            // 
            // menuItemDeleteMenuRow
            // 
            this.menuItemDeleteMenuRow.MergeIndex = 4;
            this.menuItemDeleteMenuRow.Name = "menuItemDeleteMenuRow";
            this.menuItemDeleteMenuRow.Size = new System.Drawing.Size(240, 22);
            this.menuItemDeleteMenuRow.Text = "&Rivi";
            // 
            // menuItemDataTransfer
            // 
            this.menuItemDataTransfer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDataTransferRead2,
            this.menuItemDataTransferExport,
            this.toolStripSeparatorDataTransfer,
            this.menuItemSearchFileSave,
            this.menuItemSearchFileLoad,
            this.toolStripSeparator3,
            this.menuItemDataTransferWebPublish,
            this.menuItemDataTransferWebPublishAdmin});
            this.menuItemDataTransfer.MergeIndex = 5;
            this.menuItemDataTransfer.Name = "menuItemDataTransfer";
            this.menuItemDataTransfer.Size = new System.Drawing.Size(82, 20);
            this.menuItemDataTransfer.Text = "Tiedon&siirto";
            this.menuItemDataTransfer.DropDownOpening += new System.EventHandler(this.menuItemDataTransfer_Select);
            // 
            // menuItemDataTransferRead2
            // 
            this.menuItemDataTransferRead2.MergeIndex = 0;
            this.menuItemDataTransferRead2.Name = "menuItemDataTransferRead2";
            this.menuItemDataTransferRead2.Size = new System.Drawing.Size(300, 22);
            this.menuItemDataTransferRead2.Text = "Infra -pohjatutkimustiedoston sisään&luku...";
            this.menuItemDataTransferRead2.Click += new System.EventHandler(this.menuItemDataTransferRead2_Click);
            // 
            // menuItemDataTransferExport
            // 
            this.menuItemDataTransferExport.MergeIndex = 1;
            this.menuItemDataTransferExport.Name = "menuItemDataTransferExport";
            this.menuItemDataTransferExport.Size = new System.Drawing.Size(300, 22);
            this.menuItemDataTransferExport.Text = "Infra -pohjatutkimustiedoston &kirjoitus...";
            this.menuItemDataTransferExport.Click += new System.EventHandler(this.menuItemDataTransferExport_Click);
            // 
            // toolStripSeparatorDataTransfer
            // 
            this.toolStripSeparatorDataTransfer.Name = "toolStripSeparatorDataTransfer";
            this.toolStripSeparatorDataTransfer.Size = new System.Drawing.Size(297, 6);
            // 
            // menuItemSearchFileSave
            // 
            this.menuItemSearchFileSave.Name = "menuItemSearchFileSave";
            this.menuItemSearchFileSave.Size = new System.Drawing.Size(300, 22);
            this.menuItemSearchFileSave.Text = "Hakurajaustiedoston kirjoitus...";
            this.menuItemSearchFileSave.Click += new System.EventHandler(this.menuItemSearchFileSave_Click);
            // 
            // menuItemSearchFileLoad
            // 
            this.menuItemSearchFileLoad.Name = "menuItemSearchFileLoad";
            this.menuItemSearchFileLoad.Size = new System.Drawing.Size(300, 22);
            this.menuItemSearchFileLoad.Text = "Hakurajaustiedoston sisäänluku...";
            this.menuItemSearchFileLoad.Click += new System.EventHandler(this.menuItemSearchFileLoad_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(297, 6);
            // 
            // menuItemDataTransferWebPublish
            // 
            this.menuItemDataTransferWebPublish.Name = "menuItemDataTransferWebPublish";
            this.menuItemDataTransferWebPublish.Size = new System.Drawing.Size(300, 22);
            this.menuItemDataTransferWebPublish.Text = "Soundings Web -&julkaisu...";
            this.menuItemDataTransferWebPublish.Click += new System.EventHandler(this.publishToolStripMenuItem_Click);
            // 
            // menuItemDataTransferWebPublishAdmin
            // 
            this.menuItemDataTransferWebPublishAdmin.Name = "menuItemDataTransferWebPublishAdmin";
            this.menuItemDataTransferWebPublishAdmin.Size = new System.Drawing.Size(300, 22);
            this.menuItemDataTransferWebPublishAdmin.Text = "Soundings Web -julkaisun &hallinta...";
            this.menuItemDataTransferWebPublishAdmin.Click += new System.EventHandler(this.publishAdminToolStripMenuItem_Click);
            // 
            // menuItemTools
            // 
            this.menuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemToolsOptions,
            this.toolStripSeparatorTools7,
            this.menuItemBackImage,
            this.menuItemBackImageClear,
            this.menuItemBackImageSaveAsDefault,
            this.menuItemBackImageDeleteDefault,
            this.toolStripSeparatorTools8,
            this.menuItemBackImageSaveAsProject,
            this.menuItemBackImageDeleteProject,
            this.toolStripSeparatorTools9,
            this.menuItemToolsCheckProjectTable});
            this.menuItemTools.MergeIndex = 6;
            this.menuItemTools.Name = "menuItemTools";
            this.menuItemTools.Size = new System.Drawing.Size(65, 20);
            this.menuItemTools.Text = "Työ&kalut";
            this.menuItemTools.DropDownOpening += new System.EventHandler(this.menuItemTools_Select);
            // 
            // menuItemToolsOptions
            // 
            this.menuItemToolsOptions.MergeIndex = 0;
            this.menuItemToolsOptions.Name = "menuItemToolsOptions";
            this.menuItemToolsOptions.Size = new System.Drawing.Size(251, 22);
            this.menuItemToolsOptions.Text = "&Asetukset...";
            this.menuItemToolsOptions.Click += new System.EventHandler(this.menuItemToolsOptions_Click);
            // 
            // toolStripSeparatorTools7
            // 
            this.toolStripSeparatorTools7.Name = "toolStripSeparatorTools7";
            this.toolStripSeparatorTools7.Size = new System.Drawing.Size(248, 6);
            // 
            // menuItemBackImage
            // 
            this.menuItemBackImage.MergeIndex = 2;
            this.menuItemBackImage.Name = "menuItemBackImage";
            this.menuItemBackImage.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImage.Text = "&Lisää pohjakartta...";
            this.menuItemBackImage.Click += new System.EventHandler(this.menuItemBackImage_Click);
            // 
            // menuItemBackImageClear
            // 
            this.menuItemBackImageClear.MergeIndex = 3;
            this.menuItemBackImageClear.Name = "menuItemBackImageClear";
            this.menuItemBackImageClear.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImageClear.Text = "Ty&hjennä pohjakartta";
            this.menuItemBackImageClear.Click += new System.EventHandler(this.menuItemBackImageClear_Click);
            // 
            // menuItemBackImageSaveAsDefault
            // 
            this.menuItemBackImageSaveAsDefault.MergeIndex = 4;
            this.menuItemBackImageSaveAsDefault.Name = "menuItemBackImageSaveAsDefault";
            this.menuItemBackImageSaveAsDefault.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImageSaveAsDefault.Text = "&Talleta oletuspohjakartaksi";
            this.menuItemBackImageSaveAsDefault.Click += new System.EventHandler(this.menuItemBackImageSaveAsDefault_Click);
            // 
            // menuItemBackImageDeleteDefault
            // 
            this.menuItemBackImageDeleteDefault.MergeIndex = 5;
            this.menuItemBackImageDeleteDefault.Name = "menuItemBackImageDeleteDefault";
            this.menuItemBackImageDeleteDefault.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImageDeleteDefault.Text = "&Poista oletuspohjakartta";
            this.menuItemBackImageDeleteDefault.Click += new System.EventHandler(this.menuItemBackImageDeleteDefault_Click);
            // 
            // toolStripSeparatorTools8
            // 
            this.toolStripSeparatorTools8.Name = "toolStripSeparatorTools8";
            this.toolStripSeparatorTools8.Size = new System.Drawing.Size(248, 6);
            // 
            // menuItemBackImageSaveAsProject
            // 
            this.menuItemBackImageSaveAsProject.MergeIndex = 7;
            this.menuItemBackImageSaveAsProject.Name = "menuItemBackImageSaveAsProject";
            this.menuItemBackImageSaveAsProject.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImageSaveAsProject.Text = "&Talleta projektin pohjakartaksi";
            this.menuItemBackImageSaveAsProject.Click += new System.EventHandler(this.menuItemBackImageSaveAsProject_Click);
            // 
            // menuItemBackImageDeleteProject
            // 
            this.menuItemBackImageDeleteProject.MergeIndex = 8;
            this.menuItemBackImageDeleteProject.Name = "menuItemBackImageDeleteProject";
            this.menuItemBackImageDeleteProject.Size = new System.Drawing.Size(251, 22);
            this.menuItemBackImageDeleteProject.Text = "&Poista projektin pohjakartta";
            this.menuItemBackImageDeleteProject.Click += new System.EventHandler(this.menuItemBackImageDeleteProject_Click);
            // 
            // toolStripSeparatorTools9
            // 
            this.toolStripSeparatorTools9.Name = "toolStripSeparatorTools9";
            this.toolStripSeparatorTools9.Size = new System.Drawing.Size(248, 6);
            // 
            // menuItemToolsCheckProjectTable
            // 
            this.menuItemToolsCheckProjectTable.MergeIndex = 10;
            this.menuItemToolsCheckProjectTable.Name = "menuItemToolsCheckProjectTable";
            this.menuItemToolsCheckProjectTable.Size = new System.Drawing.Size(251, 22);
            this.menuItemToolsCheckProjectTable.Text = "Tarkista tietokannan projektitaulu";
            this.menuItemToolsCheckProjectTable.Click += new System.EventHandler(this.menuItemToolsCheckProjectTable_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemHelpHelp,
            this.toolStripMenuItemHelpSeparator,
            this.menuItemHelpAbout});
            this.menuItemHelp.MergeIndex = 7;
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Size = new System.Drawing.Size(44, 20);
            this.menuItemHelp.Text = "&Ohje";
            // 
            // menuItemHelpHelp
            // 
            this.menuItemHelpHelp.MergeIndex = 0;
            this.menuItemHelpHelp.Name = "menuItemHelpHelp";
            this.menuItemHelpHelp.Size = new System.Drawing.Size(177, 22);
            this.menuItemHelpHelp.Text = "&Ohjeet verkossa...";
            this.menuItemHelpHelp.Click += new System.EventHandler(this.menuItemHelpHelp_Click);
            // 
            // toolStripMenuItemHelpSeparator
            // 
            this.toolStripMenuItemHelpSeparator.Name = "toolStripMenuItemHelpSeparator";
            this.toolStripMenuItemHelpSeparator.Size = new System.Drawing.Size(174, 6);
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.MergeIndex = 1;
            this.menuItemHelpAbout.Name = "menuItemHelpAbout";
            this.menuItemHelpAbout.Size = new System.Drawing.Size(177, 22);
            this.menuItemHelpAbout.Text = "&Tietoa ohjelmasta...";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
            // 
            // defaultLookAndFeel1
            // 
            this.defaultLookAndFeel1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.defaultLookAndFeel1.LookAndFeel.UseWindowsXPTheme = true;
            // 
            // toolBarMain1
            // 
            this.toolBarMain1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBarMain1.ImageList = this.imageListMain1;
            this.toolBarMain1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonEditModeToggle,
            this.toolStripSeparator1,
            this.toolBarButtonEditingToggle,
            this.toolBarButtonDiscardChanges,
            this.toolBarButtonSaveToDataBase,
            this.toolStripSeparator2,
            this.toolBarButtonDrawGeoImage});
            this.toolBarMain1.Location = new System.Drawing.Point(0, 24);
            this.toolBarMain1.Name = "toolBarMain1";
            this.toolBarMain1.Padding = new System.Windows.Forms.Padding(8, 0, 1, 0);
            this.toolBarMain1.Size = new System.Drawing.Size(1382, 25);
            this.toolBarMain1.TabIndex = 20;
            // 
            // toolStripButtonEditModeToggle
            // 
            this.toolStripButtonEditModeToggle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEditModeToggle.Image")));
            this.toolStripButtonEditModeToggle.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButtonEditModeToggle.Name = "toolStripButtonEditModeToggle";
            this.toolStripButtonEditModeToggle.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonEditModeToggle.Tag = "toolBarButtonModifyToggle";
            this.toolStripButtonEditModeToggle.ToolTipText = "Muokkaustila";
            this.toolStripButtonEditModeToggle.Click += new System.EventHandler(this.toolStripButtonEditModeToggle_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarButtonEditingToggle
            // 
            this.toolBarButtonEditingToggle.CheckOnClick = true;
            this.toolBarButtonEditingToggle.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonEditingToggle.Image")));
            this.toolBarButtonEditingToggle.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonEditingToggle.Name = "toolBarButtonEditingToggle";
            this.toolBarButtonEditingToggle.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonEditingToggle.Tag = "toolBarButtonModifyToggle";
            this.toolBarButtonEditingToggle.ToolTipText = "Muokkaa (F4)";
            this.toolBarButtonEditingToggle.Click += new System.EventHandler(this.toolBarButtonEditingToggle_Click);
            // 
            // toolBarButtonDiscardChanges
            // 
            this.toolBarButtonDiscardChanges.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonDiscardChanges.Image")));
            this.toolBarButtonDiscardChanges.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonDiscardChanges.Name = "toolBarButtonDiscardChanges";
            this.toolBarButtonDiscardChanges.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonDiscardChanges.Tag = "toolBarButtonDiscardChanges";
            this.toolBarButtonDiscardChanges.ToolTipText = "Hylkää muutokset";
            this.toolBarButtonDiscardChanges.Click += new System.EventHandler(this.toolBarButtonDiscardChanges_Click);
            // 
            // toolBarButtonSaveToDataBase
            // 
            this.toolBarButtonSaveToDataBase.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonSaveToDataBase.Image")));
            this.toolBarButtonSaveToDataBase.ImageTransparentColor = System.Drawing.Color.White;
            this.toolBarButtonSaveToDataBase.Name = "toolBarButtonSaveToDataBase";
            this.toolBarButtonSaveToDataBase.Size = new System.Drawing.Size(23, 22);
            this.toolBarButtonSaveToDataBase.Tag = "toolBarButtonSaveToDataBase";
            this.toolBarButtonSaveToDataBase.ToolTipText = "Tallenna muutokset (F5)";
            this.toolBarButtonSaveToDataBase.Click += new System.EventHandler(this.toolBarButtonSaveToDataBase_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // contextMenuGridRow
            // 
            this.contextMenuGridRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeleteRow});
            this.contextMenuGridRow.Name = "contextMenuGridRow";
            this.contextMenuGridRow.Size = new System.Drawing.Size(130, 26);
            // 
            // menuItemDeleteRow
            // 
            this.menuItemDeleteRow.MergeIndex = 0;
            this.menuItemDeleteRow.Name = "menuItemDeleteRow";
            this.menuItemDeleteRow.Size = new System.Drawing.Size(129, 22);
            this.menuItemDeleteRow.Text = "Poista rivit";
            this.menuItemDeleteRow.Click += new System.EventHandler(this.menuItemDeleteRow_Click);
            // 
            // groupBoxMainSearches
            // 
            this.groupBoxMainSearches.AutoSize = true;
            this.groupBoxMainSearches.Controls.Add(this.textBoxSearchMeta);
            this.groupBoxMainSearches.Controls.Add(this.labelSearchMeta);
            this.groupBoxMainSearches.Controls.Add(this.simpleButtonDate);
            this.groupBoxMainSearches.Controls.Add(this.labelMainSearchProject);
            this.groupBoxMainSearches.Controls.Add(this.textBoxMainSearchProject);
            this.groupBoxMainSearches.Controls.Add(this.buttonClearSearches);
            this.groupBoxMainSearches.Controls.Add(this.buttonMainSearchSelectArea);
            this.groupBoxMainSearches.Controls.Add(this.labelMainSearchReferenceWork);
            this.groupBoxMainSearches.Controls.Add(this.textBoxMainSearchReferenceWork);
            this.groupBoxMainSearches.Controls.Add(this.labelMainSearchLocationId);
            this.groupBoxMainSearches.Controls.Add(this.textBoxMainSearchLocationId);
            this.groupBoxMainSearches.Controls.Add(this.buttonSelectDrillingTypes);
            this.groupBoxMainSearches.Controls.Add(this.labelMainSearchSnr);
            this.groupBoxMainSearches.Controls.Add(this.textBoxMainSearchSnr);
            this.groupBoxMainSearches.Location = new System.Drawing.Point(8, 5);
            this.groupBoxMainSearches.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxMainSearches.Name = "groupBoxMainSearches";
            this.groupBoxMainSearches.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxMainSearches.Size = new System.Drawing.Size(266, 124);
            this.groupBoxMainSearches.TabIndex = 21;
            this.groupBoxMainSearches.TabStop = false;
            this.groupBoxMainSearches.Text = "Projektipuun hakurajaus";
            // 
            // textBoxSearchMeta
            // 
            this.textBoxSearchMeta.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SearchStateBindingSource, "Meta", true));
            this.textBoxSearchMeta.Location = new System.Drawing.Point(191, 16);
            this.textBoxSearchMeta.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxSearchMeta.Name = "textBoxSearchMeta";
            this.textBoxSearchMeta.Size = new System.Drawing.Size(65, 20);
            this.textBoxSearchMeta.TabIndex = 4;
            this.textBoxSearchMeta.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBoxKeyPress);
            // 
            // labelSearchMeta
            // 
            this.labelSearchMeta.AutoSize = true;
            this.labelSearchMeta.Location = new System.Drawing.Point(153, 18);
            this.labelSearchMeta.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelSearchMeta.Name = "labelSearchMeta";
            this.labelSearchMeta.Size = new System.Drawing.Size(34, 13);
            this.labelSearchMeta.TabIndex = 45;
            this.labelSearchMeta.Text = "Meta:";
            // 
            // simpleButtonDate
            // 
            this.simpleButtonDate.Location = new System.Drawing.Point(154, 59);
            this.simpleButtonDate.Margin = new System.Windows.Forms.Padding(2);
            this.simpleButtonDate.Name = "simpleButtonDate";
            this.simpleButtonDate.Size = new System.Drawing.Size(102, 22);
            this.simpleButtonDate.TabIndex = 7;
            this.simpleButtonDate.Text = "Aikaväli...";
            this.simpleButtonDate.Click += new System.EventHandler(this.simpleButtonDate_Click);
            // 
            // labelMainSearchProject
            // 
            this.labelMainSearchProject.Location = new System.Drawing.Point(8, 19);
            this.labelMainSearchProject.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelMainSearchProject.Name = "labelMainSearchProject";
            this.labelMainSearchProject.Size = new System.Drawing.Size(69, 11);
            this.labelMainSearchProject.TabIndex = 43;
            this.labelMainSearchProject.Text = "Projekti:";
            this.labelMainSearchProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxMainSearchProject
            // 
            this.textBoxMainSearchProject.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxMainSearchProject.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SearchStateBindingSource, "Project", true));
            this.textBoxMainSearchProject.Location = new System.Drawing.Point(77, 17);
            this.textBoxMainSearchProject.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxMainSearchProject.Name = "textBoxMainSearchProject";
            this.textBoxMainSearchProject.Size = new System.Drawing.Size(65, 20);
            this.textBoxMainSearchProject.TabIndex = 0;
            this.textBoxMainSearchProject.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.searchTextBoxKeyPress);
            // 
            // buttonClearSearches
            // 
            this.buttonClearSearches.Location = new System.Drawing.Point(154, 82);
            this.buttonClearSearches.Margin = new System.Windows.Forms.Padding(2);
            this.buttonClearSearches.Name = "buttonClearSearches";
            this.buttonClearSearches.Size = new System.Drawing.Size(102, 22);
            this.buttonClearSearches.TabIndex = 8;
            this.buttonClearSearches.Text = "Poista rajaukset";
            this.buttonClearSearches.Click += new System.EventHandler(this.buttonClearSearches_Click);
            // 
            // buttonMainSearchSelectArea
            // 
            this.buttonMainSearchSelectArea.Location = new System.Drawing.Point(205, 36);
            this.buttonMainSearchSelectArea.Margin = new System.Windows.Forms.Padding(2);
            this.buttonMainSearchSelectArea.Name = "buttonMainSearchSelectArea";
            this.buttonMainSearchSelectArea.Size = new System.Drawing.Size(51, 22);
            this.buttonMainSearchSelectArea.TabIndex = 6;
            this.buttonMainSearchSelectArea.Text = "Alue...";
            this.buttonMainSearchSelectArea.Click += new System.EventHandler(this.buttonMainSearchSelectArea_Click);
            // 
            // buttonSelectDrillingTypes
            // 
            this.buttonSelectDrillingTypes.Location = new System.Drawing.Point(154, 36);
            this.buttonSelectDrillingTypes.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSelectDrillingTypes.Name = "buttonSelectDrillingTypes";
            this.buttonSelectDrillingTypes.Size = new System.Drawing.Size(50, 22);
            this.buttonSelectDrillingTypes.TabIndex = 5;
            this.buttonSelectDrillingTypes.Text = "Lajit...";
            this.buttonSelectDrillingTypes.Click += new System.EventHandler(this.buttonSelectDrillingTypes_Click);
            // 
            // contextMenuProjectTree
            // 
            this.contextMenuProjectTree.Name = "contextMenuProjectTree";
            this.contextMenuProjectTree.Size = new System.Drawing.Size(61, 4);
            // 
            // gridView2
            // 
            this.gridView2.Name = "gridView2";
            // 
            // gridView3
            // 
            this.gridView3.Name = "gridView3";
            // 
            // gridView4
            // 
            this.gridView4.Name = "gridView4";
            // 
            // gridView5
            // 
            this.gridView5.Name = "gridView5";
            // 
            // gridView6
            // 
            this.gridView6.Name = "gridView6";
            // 
            // gridView12
            // 
            this.gridView12.Name = "gridView12";
            // 
            // gridView13
            // 
            this.gridView13.Name = "gridView13";
            // 
            // gridView14
            // 
            this.gridView14.Name = "gridView14";
            // 
            // gridView15
            // 
            this.gridView15.Name = "gridView15";
            // 
            // gridView16
            // 
            this.gridView16.Name = "gridView16";
            // 
            // timerFixDiagramViewer
            // 
            this.timerFixDiagramViewer.Interval = 20;
            this.timerFixDiagramViewer.Tick += new System.EventHandler(this.timerFixDiagramViewer_Tick);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 49);
            this.splitContainerMain.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.sidebarsplit);
            this.splitContainerMain.Panel1MinSize = 0;
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.mainTabControl);
            this.splitContainerMain.Panel2.Padding = new System.Windows.Forms.Padding(8, 4, 7, 7);
            this.splitContainerMain.Size = new System.Drawing.Size(1382, 677);
            this.splitContainerMain.SplitterDistance = 280;
            this.splitContainerMain.SplitterWidth = 1;
            this.splitContainerMain.TabIndex = 22;
            // 
            // sidebarsplit
            // 
            this.sidebarsplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sidebarsplit.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sidebarsplit.Location = new System.Drawing.Point(0, 0);
            this.sidebarsplit.Name = "sidebarsplit";
            this.sidebarsplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sidebarsplit.Panel1
            // 
            this.sidebarsplit.Panel1.Controls.Add(this.groupBoxMainSearches);
            // 
            // sidebarsplit.Panel2
            // 
            this.sidebarsplit.Panel2.Controls.Add(this.groupBox1);
            this.sidebarsplit.Panel2.Padding = new System.Windows.Forms.Padding(3);
            this.sidebarsplit.Size = new System.Drawing.Size(280, 677);
            this.sidebarsplit.SplitterDistance = 129;
            this.sidebarsplit.TabIndex = 22;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.mainTree);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(274, 538);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Projektipuu: Projekti, sijainti, tutkimus";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1382, 726);
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.toolBarMain1);
            this.Controls.Add(this.mainMenu1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(618, 386);
            this.Name = "MainForm";
            this.Text = "Beldalio Soundings Editor *.*.*";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.mainForm_Closing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectHeightSystem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxProjectId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.tabProject.ResumeLayout(false);
            this.groupBoxSnr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxSnrMetaData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrY.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrSnr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxSnrDate.Properties)).EndInit();
            this.groupBoxProject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxProjectCoordinateSystem.Properties)).EndInit();
            this.panelProjectVDHolder.ResumeLayout(false);
            this.panelProjectVDHolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axVDProProject)).EndInit();
            this.toolBarProjectVDraw.ResumeLayout(false);
            this.toolBarProjectVDraw.PerformLayout();
            this.tabDataBase.ResumeLayout(false);
            this.tabDataBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlDataBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataBase)).EndInit();
            this.tabDrillings.ResumeLayout(false);
            this.splitContainerSoundingHorizontal.Panel1.ResumeLayout(false);
            this.splitContainerSoundingHorizontal.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSoundingHorizontal)).EndInit();
            this.splitContainerSoundingHorizontal.ResumeLayout(false);
            this.splitContainerSoundingVertical.Panel1.ResumeLayout(false);
            this.splitContainerSoundingVertical.Panel1.PerformLayout();
            this.splitContainerSoundingVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerSoundingVertical)).EndInit();
            this.splitContainerSoundingVertical.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingCommon2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingCommon2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingRow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewSoundingCommon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.soundingSubTabControl)).EndInit();
            this.soundingSubTabControl.ResumeLayout(false);
            this.soundingSubTabDiagram.ResumeLayout(false);
            this.soundingSubTabDiagram.PerformLayout();
            this.soundingsSubTabTx.ResumeLayout(false);
            this.soundingSubTabGrainity.ResumeLayout(false);
            this.soundingSubTabWaterGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMeasure)).EndInit();
            this.tabBaseInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBaseInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBaseInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlBaseInfo)).EndInit();
            this.tabControlBaseInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SearchStateBindingSource)).EndInit();
            this.mainMenu1.ResumeLayout(false);
            this.mainMenu1.PerformLayout();
            this.toolBarMain1.ResumeLayout(false);
            this.toolBarMain1.PerformLayout();
            this.contextMenuGridRow.ResumeLayout(false);
            this.groupBoxMainSearches.ResumeLayout(false);
            this.groupBoxMainSearches.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView16)).EndInit();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.sidebarsplit.Panel1.ResumeLayout(false);
            this.sidebarsplit.Panel1.PerformLayout();
            this.sidebarsplit.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sidebarsplit)).EndInit();
            this.sidebarsplit.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion





































		#region EditingMode
		#region Create MenuItems
		#endregion
		#region Create ToolbarButtons
		#endregion
		#region Create Search controls
        
        #endregion
        #endregion
    }
}

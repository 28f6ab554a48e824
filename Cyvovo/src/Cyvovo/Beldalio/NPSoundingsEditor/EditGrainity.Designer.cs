namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    partial class EditGrainity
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuEditGrainityRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemEditGrainityDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.gridControlEditGrainity = new DevExpress.XtraGrid.GridControl();
            this.gridViewEditGrainity = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnEditGrainityMeshSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditSeulakoko = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnEditGrainityPassing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEditLapaisy = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gridColumnEditGrainityProject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEditGrainityLaboratoryId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEditGrainityRowId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.zedGraphControlEditGrainity = new GARNOTRO.Base.Drawing.UI.ZedGraphControlEx();
            this.contextMenuEditGrainityRow.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlEditGrainity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEditGrainity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditSeulakoko)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditLapaisy)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuEditGrainityRow
            // 
            this.contextMenuEditGrainityRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemEditGrainityDeleteRow});
            this.contextMenuEditGrainityRow.Name = "contextMenuEditGrainityRow";
            this.contextMenuEditGrainityRow.Size = new System.Drawing.Size(130, 26);
            // 
            // menuItemEditGrainityDeleteRow
            // 
            this.menuItemEditGrainityDeleteRow.MergeIndex = 0;
            this.menuItemEditGrainityDeleteRow.Name = "menuItemEditGrainityDeleteRow";
            this.menuItemEditGrainityDeleteRow.Size = new System.Drawing.Size(129, 22);
            this.menuItemEditGrainityDeleteRow.Text = "Poista rivit";
            this.menuItemEditGrainityDeleteRow.Click += new System.EventHandler(this.menuItemEditGrainityDeleteRow_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.gridControlEditGrainity);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.zedGraphControlEditGrainity);
            this.splitContainer2.Size = new System.Drawing.Size(530, 407);
            this.splitContainer2.SplitterDistance = 160;
            this.splitContainer2.TabIndex = 8;
            // 
            // gridControlEditGrainity
            // 
            this.gridControlEditGrainity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.First.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.Last.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.gridControlEditGrainity.EmbeddedNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.None;
            this.gridControlEditGrainity.Location = new System.Drawing.Point(0, 0);
            this.gridControlEditGrainity.MainView = this.gridViewEditGrainity;
            this.gridControlEditGrainity.Name = "gridControlEditGrainity";
            this.gridControlEditGrainity.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEditSeulakoko,
            this.repositoryItemSpinEditLapaisy});
            this.gridControlEditGrainity.Size = new System.Drawing.Size(160, 407);
            this.gridControlEditGrainity.TabIndex = 2;
            this.gridControlEditGrainity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewEditGrainity});
            // 
            // gridViewEditGrainity
            // 
            this.gridViewEditGrainity.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnEditGrainityMeshSize,
            this.gridColumnEditGrainityPassing,
            this.gridColumnEditGrainityProject,
            this.gridColumnEditGrainityLaboratoryId,
            this.gridColumnEditGrainityRowId});
            this.gridViewEditGrainity.GridControl = this.gridControlEditGrainity;
            this.gridViewEditGrainity.Name = "gridViewEditGrainity";
            this.gridViewEditGrainity.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewEditGrainity.OptionsCustomization.AllowFilter = false;
            this.gridViewEditGrainity.OptionsCustomization.AllowGroup = false;
            this.gridViewEditGrainity.OptionsSelection.MultiSelect = true;
            this.gridViewEditGrainity.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewEditGrainity.OptionsView.ShowGroupPanel = false;
            this.gridViewEditGrainity.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnEditGrainityMeshSize, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewEditGrainity.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gridViewEditGrainity_InitNewRow);
            this.gridViewEditGrainity.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewEditGrainity_MouseUp);
            // 
            // gridColumnEditGrainityMeshSize
            // 
            this.gridColumnEditGrainityMeshSize.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEditGrainityMeshSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEditGrainityMeshSize.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnEditGrainityMeshSize.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEditGrainityMeshSize.Caption = "Seulakoko";
            this.gridColumnEditGrainityMeshSize.ColumnEdit = this.repositoryItemSpinEditSeulakoko;
            this.gridColumnEditGrainityMeshSize.FieldName = "SEULAKOKO";
            this.gridColumnEditGrainityMeshSize.Name = "gridColumnEditGrainityMeshSize";
            this.gridColumnEditGrainityMeshSize.Visible = true;
            this.gridColumnEditGrainityMeshSize.VisibleIndex = 0;
            // 
            // repositoryItemSpinEditSeulakoko
            // 
            this.repositoryItemSpinEditSeulakoko.AutoHeight = false;
            this.repositoryItemSpinEditSeulakoko.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditSeulakoko.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditSeulakoko.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.repositoryItemSpinEditSeulakoko.MaxValue = new decimal(new int[] {
            99999999,
            0,
            0,
            327680});
            this.repositoryItemSpinEditSeulakoko.MinValue = new decimal(new int[] {
            6,
            0,
            0,
            262144});
            this.repositoryItemSpinEditSeulakoko.Name = "repositoryItemSpinEditSeulakoko";
            // 
            // gridColumnEditGrainityPassing
            // 
            this.gridColumnEditGrainityPassing.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnEditGrainityPassing.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEditGrainityPassing.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnEditGrainityPassing.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnEditGrainityPassing.Caption = "Läpäisy";
            this.gridColumnEditGrainityPassing.ColumnEdit = this.repositoryItemSpinEditLapaisy;
            this.gridColumnEditGrainityPassing.FieldName = "LAPAISY";
            this.gridColumnEditGrainityPassing.Name = "gridColumnEditGrainityPassing";
            this.gridColumnEditGrainityPassing.Visible = true;
            this.gridColumnEditGrainityPassing.VisibleIndex = 1;
            // 
            // repositoryItemSpinEditLapaisy
            // 
            this.repositoryItemSpinEditLapaisy.AutoHeight = false;
            this.repositoryItemSpinEditLapaisy.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEditLapaisy.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEditLapaisy.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.repositoryItemSpinEditLapaisy.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.repositoryItemSpinEditLapaisy.Name = "repositoryItemSpinEditLapaisy";
            this.repositoryItemSpinEditLapaisy.ValidateOnEnterKey = true;
            // 
            // gridColumnEditGrainityProject
            // 
            this.gridColumnEditGrainityProject.Caption = "Projekti";
            this.gridColumnEditGrainityProject.FieldName = "PROJEKTI";
            this.gridColumnEditGrainityProject.Name = "gridColumnEditGrainityProject";
            // 
            // gridColumnEditGrainityLaboratoryId
            // 
            this.gridColumnEditGrainityLaboratoryId.Caption = "Laboratorio";
            this.gridColumnEditGrainityLaboratoryId.FieldName = "LABOR";
            this.gridColumnEditGrainityLaboratoryId.Name = "gridColumnEditGrainityLaboratoryId";
            // 
            // gridColumnEditGrainityRowId
            // 
            this.gridColumnEditGrainityRowId.Caption = "RowId";
            this.gridColumnEditGrainityRowId.FieldName = "ROWID";
            this.gridColumnEditGrainityRowId.Name = "gridColumnEditGrainityRowId";
            // 
            // zedGraphControlEditGrainity
            // 
            this.zedGraphControlEditGrainity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControlEditGrainity.Location = new System.Drawing.Point(0, 0);
            this.zedGraphControlEditGrainity.Name = "zedGraphControlEditGrainity";
            this.zedGraphControlEditGrainity.Graph.ScrollGrace = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMaxX = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMaxY = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMaxY2 = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMinX = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMinY = 0;
            this.zedGraphControlEditGrainity.Graph.ScrollMinY2 = 0;
            this.zedGraphControlEditGrainity.Size = new System.Drawing.Size(366, 407);
            this.zedGraphControlEditGrainity.TabIndex = 3;
            // 
            // EditGrainity
            // 
            this.Controls.Add(this.splitContainer2);
            this.Name = "EditGrainity";
            this.Size = new System.Drawing.Size(530, 407);
            this.contextMenuEditGrainityRow.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlEditGrainity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewEditGrainity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditSeulakoko)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditLapaisy)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuEditGrainityRow;
        private System.Windows.Forms.ToolStripMenuItem menuItemEditGrainityDeleteRow;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevExpress.XtraGrid.GridControl gridControlEditGrainity;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewEditGrainity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEditGrainityMeshSize;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditSeulakoko;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEditGrainityPassing;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEditLapaisy;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEditGrainityProject;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEditGrainityLaboratoryId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEditGrainityRowId;
        private GARNOTRO.Base.Drawing.UI.ZedGraphControlEx zedGraphControlEditGrainity;
    }
}

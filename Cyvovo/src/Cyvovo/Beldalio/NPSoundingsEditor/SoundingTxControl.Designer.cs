using System.Collections.Generic;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    partial class SoundingTxControl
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

        private void InitializeComponent()
        {
            this.gridControlSoundingTx = new DevExpress.XtraGrid.GridControl();
            this.gridViewSoundingTx = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingTx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSoundingTx)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlSoundingTx
            // 
            this.gridControlSoundingTx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.First.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.Last.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.gridControlSoundingTx.EmbeddedNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.None;
            this.gridControlSoundingTx.Location = new System.Drawing.Point(0, 0);
            this.gridControlSoundingTx.MainView = this.gridViewSoundingTx;
            this.gridControlSoundingTx.Name = "gridControlSoundingTx";
            this.gridControlSoundingTx.Size = new System.Drawing.Size(406, 383);
            this.gridControlSoundingTx.TabIndex = 22;
            this.gridControlSoundingTx.UseEmbeddedNavigator = true;
            this.gridControlSoundingTx.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSoundingTx});
            // 
            // gridViewSoundingTx
            // 
            this.gridViewSoundingTx.GridControl = this.gridControlSoundingTx;
            this.gridViewSoundingTx.Name = "gridViewSoundingTx";
            this.gridViewSoundingTx.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewSoundingTx.OptionsCustomization.AllowFilter = false;
            this.gridViewSoundingTx.OptionsCustomization.AllowGroup = false;
            this.gridViewSoundingTx.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewSoundingTx.OptionsCustomization.AllowSort = false; // properly because of insert after null values in the sort column
            this.gridViewSoundingTx.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSoundingTx.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSoundingTx.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewSoundingTx.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewSoundingTx.OptionsSelection.MultiSelect = true;
            this.gridViewSoundingTx.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewSoundingTx.OptionsView.ShowGroupPanel = false;
            this.gridViewSoundingTx.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gridViewSoundingTx.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gridViewSoundingTx_InitNewRow);
            // 
            // SoundingTxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlSoundingTx);
            this.Name = "SoundingTxControl";
            this.Size = new System.Drawing.Size(406, 383);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSoundingTx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSoundingTx)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public DevExpress.XtraGrid.GridControl gridControlSoundingTx;
        public DevExpress.XtraGrid.Views.Grid.GridView gridViewSoundingTx;
        public DataHandler dh;

        private bool editModeActive;
        public bool EditModeActive
        {
            get { return this.editModeActive; }
            set
            {
                this.editModeActive = value;
                this.gridViewSoundingTx.OptionsBehavior.Editable= editModeActive;
                this.gridControlSoundingTx.UseEmbeddedNavigator = editModeActive;
            }
        }
    }
}

/*
 * A modal dialog that lets the user pick which DeleteSnrPacket entries to remove from the main
 * form's current project. Load turns each packet into one unchecked list item whose Value is the
 * packet itself. After the user confirms, OK runs each checked packet's DeleteCommand through the
 * main form's query link, counting the calls that succeed, and reports that count before closing
 * with DialogResult.OK. The two-argument constructor has to be used before the form is shown,
 * because Load, OK and the hint handler all read the list, main form and tooltip controller that
 * it stores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class DeleteProjectSnrsForm : Form
    {

        /// <summary>
        /// Supplies lastProject for the confirmation text and the ol link that runs each delete
        /// command.
        /// </summary>
        private MainForm mForm;
        /// <summary>
        /// The packets offered for deletion; the list shows them in this order.
        /// </summary>
        private List<DeleteSnrPacket> snrObjects;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControlSnrs;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectAll;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectNone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelSelectedCount;
        private System.Windows.Forms.Label labelLineSeparator;

        /// <summary>
        /// Chains to the parameterless constructor first, so the list control exists before a
        /// tooltip controller is attached for the selection hints.
        /// </summary>
        public DeleteProjectSnrsForm(List<DeleteSnrPacket> SnrObjects, MainForm mForm) : this()
        {
            this.mForm = mForm;
            this.snrObjects = SnrObjects;
            this.checkedListBoxControlSnrs.ToolTipController = new DevExpress.Utils.ToolTipController();
        }

        public DeleteProjectSnrsForm()
        {
            InitializeComponent();
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            int noOfDeleted = 0;
            // Counts checked items, not selected ones. Zero stops with a message before any
            // confirmation is asked.
            int noOfSelectedForDel = checkedListBoxControlSnrs.CheckedItems.Count;
            String confirmStr = "Olet poistamassa projektista " + mForm.lastProject + " " + noOfSelectedForDel + " sijantia.\n" +
                "Oletko varma?";
            if (noOfSelectedForDel < 1)
            {
                MessageBox.Show("Yhtään sijaintia ei ole valittu poistettavaksi.", "Sijainteja ei ole valittu");
                return;
            }
            if (MessageBox.Show(confirmStr, "Poistetaanko sijainnit", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            
            // The range is 0 to the checked count with a step of 1, so each attempt moves the bar
            // one unit; with 4 checked, each step adds 25%.
            progressBarControl1.Properties.Step = 1;
            progressBarControl1.Properties.PercentView = true;
            progressBarControl1.Properties.Maximum = noOfSelectedForDel;
            progressBarControl1.Properties.Minimum = 0;

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem checkedListBoxItem in checkedListBoxControlSnrs.CheckedItems)
            {
                if (checkedListBoxItem.Value is DeleteSnrPacket)
                {
                    // The bar advances before the query and whatever its result, so it counts
                    // attempts, while noOfDeleted counts only calls that return true.
                    progressBarControl1.PerformStep();
                    progressBarControl1.Update();
                    DeleteSnrPacket dsp = (DeleteSnrPacket)checkedListBoxItem.Value;
                    if (mForm.ol.ExecuteUpdateQuery(dsp.DeleteCommand))
                        noOfDeleted++;
                }
            }
            {
                String confirmStr2 = noOfDeleted.ToString() + " ";
                // Chooses the singular wording for exactly one deletion and the plural for 0 or 2
                // and more.
                if (noOfDeleted == 1)
                {
                    confirmStr2 += " sijainti poistettu";
                }
                else
                {
                    confirmStr2 += " sijaintia poistettu";
                }
                MessageBox.Show(confirmStr2);
                // OK is returned once deletion has run, even if every query failed.
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void DeleteProjectSnrsForm_Load(object sender, EventArgs e)
        {
            foreach (DeleteSnrPacket d in snrObjects)
            {
                DevExpress.XtraEditors.Controls.CheckedListBoxItem listBoxItem 
                    = new DevExpress.XtraEditors.Controls.CheckedListBoxItem();
                listBoxItem.Value = d;
                // Items start unchecked so nothing is deleted unless the user opts in.
                listBoxItem.CheckState = CheckState.Unchecked;
                this.checkedListBoxControlSnrs.Items.Add(listBoxItem);
            }
            // Shows "0/N" straight after loading, where N is the number of packets.
            SetLabelSelectedCount();
        }

        private void simpleButtonSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBoxControlSnrs.Items.Count; i++)
            {
                DevExpress.XtraEditors.Controls.CheckedListBoxItem listBoxItem
                    = this.checkedListBoxControlSnrs.Items[i];
                if (listBoxItem.CheckState != CheckState.Checked)
                    listBoxItem.CheckState = CheckState.Checked;

            }
        }

        private void simpleButtonSelectNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.checkedListBoxControlSnrs.Items.Count; i++)
            {
                DevExpress.XtraEditors.Controls.CheckedListBoxItem listBoxItem
                    = this.checkedListBoxControlSnrs.Items[i];
                if (listBoxItem.CheckState == CheckState.Checked)
                    listBoxItem.CheckState = CheckState.Unchecked;

            }
        }

        /// <summary>
        /// Keeps the count label in step with every change to an item's check state.
        /// </summary>
        private void checkedListBoxControlSnrs_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            SetLabelSelectedCount();
        }

        private void SetLabelSelectedCount()
        {
            // For example, 3 of 10 items checked gives "Valittu 3/10".
            this.labelSelectedCount.Text = "Valittu " + checkedListBoxControlSnrs.CheckedItems.Count.ToString() + 
                "/" + checkedListBoxControlSnrs.Items.Count.ToString();
        }

        private void checkedListBoxControlSnrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting an item shows a hint with that packet's Snr and Message beside the dialog.
            if (this.checkedListBoxControlSnrs.SelectedItem is DevExpress.XtraEditors.Controls.CheckedListBoxItem)
            {
                DevExpress.XtraEditors.Controls.CheckedListBoxItem clbi
                    = (DevExpress.XtraEditors.Controls.CheckedListBoxItem)this.checkedListBoxControlSnrs.SelectedItem;
                DeleteSnrPacket dsp = (DeleteSnrPacket)clbi.Value;

                // X is the form's right edge and Y is the form's top plus the list's offset inside
                // it; a form at (100, 50), 230 wide, with the list at y 57 gives (330, 107).
                System.Drawing.Point p =
                    new System.Drawing.Point(Location.X + Size.Width, Location.Y + this.checkedListBoxControlSnrs.Location.Y);
                
                
                checkedListBoxControlSnrs.ToolTipController.ShowHint("Sijainnilla " + dsp.Snr + " on seuraavat tutkimukset:\n" + dsp.Message, p);
            }

        }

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
        /// Enter triggers the OK handler through AcceptButton, and Esc closes through CancelButton,
        /// whose DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteProjectSnrsForm));
            this.checkedListBoxControlSnrs = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSelectNone = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSelectedCount = new System.Windows.Forms.Label();
            this.labelLineSeparator = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlSnrs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkedListBoxControlSnrs
            // 
            this.checkedListBoxControlSnrs.HotTrackItems = true;
            this.checkedListBoxControlSnrs.Location = new System.Drawing.Point(11, 57);
            this.checkedListBoxControlSnrs.Name = "checkedListBoxControlSnrs";
            this.checkedListBoxControlSnrs.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.checkedListBoxControlSnrs.Size = new System.Drawing.Size(198, 235);
            this.checkedListBoxControlSnrs.TabIndex = 0;
            this.checkedListBoxControlSnrs.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            this.checkedListBoxControlSnrs.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxControlSnrs_SelectedIndexChanged);
            this.checkedListBoxControlSnrs.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.checkedListBoxControlSnrs_ItemCheck);
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Location = new System.Drawing.Point(14, 347);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new System.Drawing.Size(198, 13);
            this.progressBarControl1.TabIndex = 1;
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Location = new System.Drawing.Point(12, 366);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(93, 21);
            this.simpleButtonOK.TabIndex = 2;
            this.simpleButtonOK.Text = "Poista";
            this.simpleButtonOK.ToolTip = "Poista valitut sijainnit";
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(117, 366);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(93, 21);
            this.simpleButtonCancel.TabIndex = 3;
            this.simpleButtonCancel.Text = "Peruuta";
            this.simpleButtonCancel.ToolTip = "Peruuta";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonSelectAll
            // 
            this.simpleButtonSelectAll.Location = new System.Drawing.Point(11, 298);
            this.simpleButtonSelectAll.Name = "simpleButtonSelectAll";
            this.simpleButtonSelectAll.Size = new System.Drawing.Size(93, 21);
            this.simpleButtonSelectAll.TabIndex = 4;
            this.simpleButtonSelectAll.Text = "Valitse kaikki";
            this.simpleButtonSelectAll.ToolTip = "Valitse kaikki listasta";
            this.simpleButtonSelectAll.Click += new System.EventHandler(this.simpleButtonSelectAll_Click);
            // 
            // simpleButtonSelectNone
            // 
            this.simpleButtonSelectNone.Location = new System.Drawing.Point(116, 298);
            this.simpleButtonSelectNone.Name = "simpleButtonSelectNone";
            this.simpleButtonSelectNone.Size = new System.Drawing.Size(93, 21);
            this.simpleButtonSelectNone.TabIndex = 5;
            this.simpleButtonSelectNone.Text = "Poista valinnat";
            this.simpleButtonSelectNone.ToolTip = "Tyhjennä listan valinnat";
            this.simpleButtonSelectNone.Click += new System.EventHandler(this.simpleButtonSelectNone_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(201, 45);
            this.label1.TabIndex = 6;
            this.label1.Text = "Valitse poistettavat sijainnit. Valituilta sijainneilta poistetaan myös tutkimukset.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.Location = new System.Drawing.Point(12, 322);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(198, 13);
            this.labelSelectedCount.TabIndex = 7;
            this.labelSelectedCount.Text = "Valittu 0/0";
            this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLineSeparator
            // 
            this.labelLineSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLineSeparator.Location = new System.Drawing.Point(-4, 338);
            this.labelLineSeparator.Name = "labelLineSeparator";
            this.labelLineSeparator.Size = new System.Drawing.Size(228, 2);
            this.labelLineSeparator.TabIndex = 8;
            // 
            // DeleteProjectSnrsForm
            // 
            this.AcceptButton = this.simpleButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(222, 397);
            this.Controls.Add(this.labelLineSeparator);
            this.Controls.Add(this.labelSelectedCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.simpleButtonSelectNone);
            this.Controls.Add(this.simpleButtonSelectAll);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.simpleButtonOK);
            this.Controls.Add(this.progressBarControl1);
            this.Controls.Add(this.checkedListBoxControlSnrs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "DeleteProjectSnrsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Poista sijainteja tutkimuksineen";
            this.Load += new System.EventHandler(this.DeleteProjectSnrsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlSnrs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

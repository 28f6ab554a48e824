/*
 * Edits a DateInterval. The constructor copies the given interval, loads its dates and null flags
 * into the editors and maps the search field to the radio group. Each check box enables or
 * disables its date editor. OK writes the editors back into Interval, sets DialogResult.OK and
 * closes. The cancel button only sets DialogResult.Cancel.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class DateIntervalForm : Form
    {
        /// <summary>
        /// Set only by the parameterized constructor; the caller reads it after the dialog returns
        /// OK.
        /// </summary>
        public DateInterval Interval;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private DevExpress.XtraEditors.DateEdit dateEdit2;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.CheckEdit checkEditLimitStart;
        private DevExpress.XtraEditors.CheckEdit checkEditLimitEnd;
        private SimpleButton simpleButton1;
        private DevExpress.XtraEditors.RadioGroup radioGroupSearchField;

        public DateIntervalForm()
        {
            
            InitializeComponent();
        }
        public DateIntervalForm(DateInterval Interval) : this ()
        {
            // Copies the argument field by field, so edits go to a new object and the passed
            // interval is never written to.
            this.Interval = new DateInterval(Interval.dt1, Interval.dt2, Interval.dt1Null, Interval.dt2Null, Interval.searchField);

            if (!Interval.dt1Null)
            {
                this.dateEdit1.DateTime = (DateTime)Interval.dt1;
            }
            if (!Interval.dt2Null)
            {
              this.dateEdit2.DateTime = (DateTime)Interval.dt2;
            }
            else
            {
                // With no end limit, the end editor still shows the current date, so ticking the
                // end box starts from today.
                this.dateEdit2.DateTime = DateTime.Now;
            }

            checkEditLimitStart.Checked = !Interval.dt1Null;   
            dateEdit1.Enabled = !Interval.dt1Null;
            checkEditLimitEnd.Checked = !Interval.dt2Null;
            dateEdit2.Enabled = !Interval.dt2Null;

            // ToUpper makes the match case-insensitive: "tutkpvm" selects index 0, while "LDATE"
            // or any other value selects index 1.
            radioGroupSearchField.SelectedIndex = (Interval.searchField.ToUpper() == "TUTKPVM") ? 0 : 1; 
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // Both dates are stored even when their box is unchecked; the Null flags below record
            // which ones are real limits.
            this.Interval.dt1 = this.dateEdit1.DateTime;
            this.Interval.dt2 = this.dateEdit2.DateTime;
            this.Interval.dt1Null = !this.checkEditLimitStart.Checked;
            this.Interval.dt2Null = !this.checkEditLimitEnd.Checked;
            // Reverses the constructor's mapping: index 0 gives "TUTKPVM", anything else gives
            // "LDATE".
            this.Interval.searchField = (this.radioGroupSearchField.SelectedIndex == 0) ? "TUTKPVM" : "LDATE";
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void checkEditLimitStart_CheckedChanged(object sender, EventArgs e)
        {
            this.dateEdit1.Enabled = this.checkEditLimitStart.Checked;
        }

        private void checkEditLimitEnd_CheckedChanged(object sender, EventArgs e)
        {
           this.dateEdit2.Enabled = this.checkEditLimitEnd.Checked;
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes the dialog, so no Close call is needed
            // here.
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateIntervalForm));
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.dateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditLimitStart = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditLimitEnd = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.radioGroupSearchField = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLimitStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLimitEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupSearchField.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dateEdit1
            // 
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(12, 12);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit1.Size = new System.Drawing.Size(89, 20);
            this.dateEdit1.TabIndex = 0;
            // 
            // dateEdit2
            // 
            this.dateEdit2.EditValue = null;
            this.dateEdit2.Location = new System.Drawing.Point(12, 42);
            this.dateEdit2.Name = "dateEdit2";
            this.dateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit2.Size = new System.Drawing.Size(89, 20);
            this.dateEdit2.TabIndex = 1;
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new System.Drawing.Point(12, 123);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(89, 26);
            this.simpleButtonOk.TabIndex = 2;
            this.simpleButtonOk.Text = "OK";
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // checkEditLimitStart
            // 
            this.checkEditLimitStart.Location = new System.Drawing.Point(115, 11);
            this.checkEditLimitStart.Name = "checkEditLimitStart";
            this.checkEditLimitStart.Properties.Caption = "Rajaa alkupäivämäärä";
            this.checkEditLimitStart.Size = new System.Drawing.Size(142, 19);
            this.checkEditLimitStart.TabIndex = 3;
            this.checkEditLimitStart.CheckedChanged += new System.EventHandler(this.checkEditLimitStart_CheckedChanged);
            // 
            // checkEditLimitEnd
            // 
            this.checkEditLimitEnd.Location = new System.Drawing.Point(115, 42);
            this.checkEditLimitEnd.Name = "checkEditLimitEnd";
            this.checkEditLimitEnd.Properties.Caption = "Rajaa päättymispäivämäärä";
            this.checkEditLimitEnd.Size = new System.Drawing.Size(168, 19);
            this.checkEditLimitEnd.TabIndex = 4;
            this.checkEditLimitEnd.CheckedChanged += new System.EventHandler(this.checkEditLimitEnd_CheckedChanged);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(117, 123);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(89, 26);
            this.simpleButton1.TabIndex = 5;
            this.simpleButton1.Text = "Peruuta";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // radioGroupSearchField
            // 
            this.radioGroupSearchField.Location = new System.Drawing.Point(12, 67);
            this.radioGroupSearchField.Name = "radioGroupSearchField";
            this.radioGroupSearchField.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupSearchField.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupSearchField.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupSearchField.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tutkimuspäivämäärä"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tutkimus päivitetty")});
            this.radioGroupSearchField.Size = new System.Drawing.Size(194, 50);
            this.radioGroupSearchField.TabIndex = 6;
            // 
            // DateIntervalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 161);
            this.Controls.Add(this.radioGroupSearchField);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.checkEditLimitEnd);
            this.Controls.Add(this.checkEditLimitStart);
            this.Controls.Add(this.simpleButtonOk);
            this.Controls.Add(this.dateEdit2);
            this.Controls.Add(this.dateEdit1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DateIntervalForm";
            this.Text = "Valitse päivämäärä";
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLimitStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLimitEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupSearchField.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

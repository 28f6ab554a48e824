/*
 * A modal prompt with Save As, Don't Save and Cancel buttons, whose title and message come from
 * the constructor. Save As asks the owner through SaveAsClicked whether to go on. Don't Save
 * notifies the owner through MarkCalculationAsSaved, and the dialog then closes with No. Cancel
 * closes with Cancel, and the caller reads the outcome from the dialog result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARNOTRO.Base.Drawing.UI
{
    public class FormSaveExit : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;

        #region events
        public event SaveAsClickedHandler SaveAsClicked;
        public event MarkCalculationAsSavedHandler MarkCalculationAsSaved;
        #endregion

        #region delegates
        /// <summary>
        /// A handler sets cancelled to true to keep the dialog open. All handlers share the same
        /// variable, so the last one to write it decides.
        /// </summary>
        public delegate void SaveAsClickedHandler(ref bool cancelled);
        public delegate void MarkCalculationAsSavedHandler();
        #endregion


         #region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnClose.Location = new System.Drawing.Point(337, 100);
            this.btnClose.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 34);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Don\'t Save";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(208, 100);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(120, 34);
            this.btnSaveAs.TabIndex = 1;
            this.btnSaveAs.Text = "Save As ..";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 13);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(468, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "The values have changed. Would you like to save the calculation?";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(461, 101);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSaveExit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(606, 152);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSaveExit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormSaveExit";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        #region ctors
        public FormSaveExit(string title, string message)
            : base()
        {
            this.InitializeComponent();

            this.Text = title;
            this.label1.Text = message;
        }
        #endregion

        #region off frmcalculation
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            // With no subscriber, the dialog closes with Yes at once.
            if (this.SaveAsClicked != null)
            {
                bool isChancellled = false;
                this.SaveAsClicked(ref isChancellled);

                if (isChancellled) { return; }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Nothing here sets the result. The button's DialogResult of No closes a modal dialog
            // after this handler returns.
            if (this.MarkCalculationAsSaved != null)
            {
                this.MarkCalculationAsSaved();
            }
        }
        #endregion
    }
}

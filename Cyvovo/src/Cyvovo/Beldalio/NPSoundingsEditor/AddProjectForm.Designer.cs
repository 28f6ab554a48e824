namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    partial class AddProjectForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddProjectForm));
            this.labelAddProjectProjectId = new System.Windows.Forms.Label();
            this.textBoxAddProjectProjectId = new DevExpress.XtraEditors.TextEdit();
            this.buttonAddProjectAdd = new System.Windows.Forms.Button();
            this.buttonAddProjectCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAddProjectProjectId
            // 
            this.labelAddProjectProjectId.Location = new System.Drawing.Point(2, 10);
            this.labelAddProjectProjectId.Name = "labelAddProjectProjectId";
            this.labelAddProjectProjectId.Size = new System.Drawing.Size(93, 17);
            this.labelAddProjectProjectId.TabIndex = 7;
            this.labelAddProjectProjectId.Text = "Projektitunnus:";
            this.labelAddProjectProjectId.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxAddProjectProjectId
            // 
            this.textBoxAddProjectProjectId.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxAddProjectProjectId.Location = new System.Drawing.Point(101, 10);
            this.textBoxAddProjectProjectId.Properties.MaxLength = 12;
            this.textBoxAddProjectProjectId.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.textBoxAddProjectProjectId.Properties.Mask.EditMask = "[0-9A-Z_-]{1,12}";
            this.textBoxAddProjectProjectId.Name = "textBoxAddProjectProjectId";
            this.textBoxAddProjectProjectId.Size = new System.Drawing.Size(126, 20);
            this.textBoxAddProjectProjectId.TabIndex = 0;
            // 
            // buttonAddProjectAdd
            // 
            this.buttonAddProjectAdd.Location = new System.Drawing.Point(71, 44);
            this.buttonAddProjectAdd.Name = "buttonAddProjectAdd";
            this.buttonAddProjectAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAddProjectAdd.TabIndex = 1;
            this.buttonAddProjectAdd.Text = "Lisää";
            this.buttonAddProjectAdd.UseVisualStyleBackColor = true;
            this.buttonAddProjectAdd.Click += new System.EventHandler(this.buttonAddProjectAdd_Click);
            // 
            // buttonAddProjectCancel
            // 
            this.buttonAddProjectCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAddProjectCancel.Location = new System.Drawing.Point(152, 44);
            this.buttonAddProjectCancel.Name = "buttonAddProjectCancel";
            this.buttonAddProjectCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonAddProjectCancel.TabIndex = 2;
            this.buttonAddProjectCancel.Text = "Peruuta";
            this.buttonAddProjectCancel.UseVisualStyleBackColor = true;
            this.buttonAddProjectCancel.Click += new System.EventHandler(this.buttonAddProjectCancel_Click);
            // 
            // AddProjectForm
            // 
            this.AcceptButton = this.buttonAddProjectAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAddProjectCancel;
            this.ClientSize = new System.Drawing.Size(235, 75);
            this.Controls.Add(this.buttonAddProjectCancel);
            this.Controls.Add(this.buttonAddProjectAdd);
            this.Controls.Add(this.labelAddProjectProjectId);
            this.Controls.Add(this.textBoxAddProjectProjectId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddProjectForm";
            this.ShowInTaskbar = false;
            this.Text = "Lisää projekti";
            this.Load += new System.EventHandler(this.AddProjectForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddProjectForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelAddProjectProjectId;
        private DevExpress.XtraEditors.TextEdit textBoxAddProjectProjectId;
        private System.Windows.Forms.Button buttonAddProjectAdd;
        private System.Windows.Forms.Button buttonAddProjectCancel;
    }
}

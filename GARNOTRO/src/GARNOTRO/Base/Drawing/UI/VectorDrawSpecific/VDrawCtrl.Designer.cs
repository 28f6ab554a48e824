namespace GARNOTRO.Base.Drawing.UI.VectorDrawSpecific
{
    partial class VDrawCtrl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VDrawCtrl));
            this.axVDPro1 = new AxVDrawLib5.AxVDraw();
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro1)).BeginInit();
            this.SuspendLayout();
            // 
            // axVDPro1
            // 
            this.axVDPro1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axVDPro1.Enabled = true;
            this.axVDPro1.Location = new System.Drawing.Point(0, 0);
            this.axVDPro1.Name = "axVDPro1";
            this.axVDPro1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDPro1.OcxState")));
            this.axVDPro1.Size = new System.Drawing.Size(382, 291);
            this.axVDPro1.TabIndex = 0;
            // 
            // VDrawCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axVDPro1);
            this.Name = "VDrawCtrl";
            this.Size = new System.Drawing.Size(382, 291);
            ((System.ComponentModel.ISupportInitialize)(this.axVDPro1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxVDrawLib5.AxVDraw axVDPro1;

    }
}

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    partial class SoundingDiagramViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundingDiagramViewer));
            this.axVDGeoImage = new AxVDrawLib5.AxVDraw();
            ((System.ComponentModel.ISupportInitialize)(this.axVDGeoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // axVDGeoImage
            // 
            this.axVDGeoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axVDGeoImage.Enabled = true;
            this.axVDGeoImage.Location = new System.Drawing.Point(3, 3);
            this.axVDGeoImage.Name = "axVDGeoImage";
            this.axVDGeoImage.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDGeoImage.OcxState")));
            this.axVDGeoImage.Size = new System.Drawing.Size(348, 442);
            this.axVDGeoImage.TabIndex = 2;
            // 
            // SoundingDiagramViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axVDGeoImage);
            this.Name = "SoundingDiagramViewer";
            this.Size = new System.Drawing.Size(354, 448);
            ((System.ComponentModel.ISupportInitialize)(this.axVDGeoImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public AxVDrawLib5.AxVDraw axVDGeoImage;
    }
}

using System;
using VectorDraw.Geometry;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;
using System.Collections.Generic;
using System.Data;
using VidLibNet;
using AxVDrawLib5;
using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class AddSnr : Form
    {
        private System.Windows.Forms.Label labelAddSnrZ;
        private System.Windows.Forms.Label labelAddSnrY;
        private System.Windows.Forms.Label labelAddSnrX;
        public DevExpress.XtraEditors.TextEdit textBoxAddSnrZ;
        public DevExpress.XtraEditors.TextEdit textBoxAddSnrY;
        public DevExpress.XtraEditors.TextEdit textBoxAddSnrX;
        public DevExpress.XtraEditors.TextEdit textBoxAddSnrProject;
        private System.Windows.Forms.Label labelAddSnrProject;
        public DevExpress.XtraEditors.LookUpEdit comboBoxAddSnrMetaData;
        private DevExpress.XtraEditors.SimpleButton buttonAddSnrCancel;
        private DevExpress.XtraEditors.SimpleButton buttonAddSnrGetCoordinates;
        private DevExpress.XtraEditors.SimpleButton buttonAddSnrAdd;
        private System.Windows.Forms.Label labelAddSnrMetaData;

        private GARNOTRO.Base.Drawing.VectorDrawInterface vDraw;
        public Cyvovo.Beldalio.NPSoundings.Common.OracleLink ol;
        private DataHandler dh;
        private System.Data.DataSet mainDs;
        private InputValidatorDevExpress validator;

        private System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.InvariantInfo;


    #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    
    
    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSnr));
            this.labelAddSnrZ = new System.Windows.Forms.Label();
            this.labelAddSnrY = new System.Windows.Forms.Label();
            this.labelAddSnrX = new System.Windows.Forms.Label();
            this.textBoxAddSnrZ = new DevExpress.XtraEditors.TextEdit();
            this.textBoxAddSnrY = new DevExpress.XtraEditors.TextEdit();
            this.textBoxAddSnrX = new DevExpress.XtraEditors.TextEdit();
            this.textBoxAddSnrProject = new DevExpress.XtraEditors.TextEdit();
            this.labelAddSnrProject = new System.Windows.Forms.Label();
            this.labelAddSnrMetaData = new System.Windows.Forms.Label();
            this.comboBoxAddSnrMetaData = new DevExpress.XtraEditors.LookUpEdit();
            this.buttonAddSnrCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddSnrGetCoordinates = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddSnrAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrZ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrY.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrX.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAddSnrMetaData.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAddSnrZ
            // 
            this.labelAddSnrZ.Location = new System.Drawing.Point(16, 96);
            this.labelAddSnrZ.Name = "labelAddSnrZ";
            this.labelAddSnrZ.Size = new System.Drawing.Size(112, 24);
            this.labelAddSnrZ.TabIndex = 39;
            this.labelAddSnrZ.Text = "Z-koordinaatti:";
            this.labelAddSnrZ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAddSnrY
            // 
            this.labelAddSnrY.Location = new System.Drawing.Point(16, 72);
            this.labelAddSnrY.Name = "labelAddSnrY";
            this.labelAddSnrY.Size = new System.Drawing.Size(112, 24);
            this.labelAddSnrY.TabIndex = 38;
            this.labelAddSnrY.Text = "Y-koordinaatti:";
            this.labelAddSnrY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAddSnrX
            // 
            this.labelAddSnrX.Location = new System.Drawing.Point(16, 48);
            this.labelAddSnrX.Name = "labelAddSnrX";
            this.labelAddSnrX.Size = new System.Drawing.Size(112, 24);
            this.labelAddSnrX.TabIndex = 37;
            this.labelAddSnrX.Text = "X-koordinaatti:";
            this.labelAddSnrX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxAddSnrZ
            // 
            this.textBoxAddSnrZ.EditValue = "0";
            this.textBoxAddSnrZ.Location = new System.Drawing.Point(128, 96);
            this.textBoxAddSnrZ.Name = "textBoxAddSnrZ";
            this.textBoxAddSnrZ.Size = new System.Drawing.Size(144, 20);
            this.textBoxAddSnrZ.TabIndex = 2;
            // 
            // textBoxAddSnrY
            // 
            this.textBoxAddSnrY.EditValue = "0";
            this.textBoxAddSnrY.Location = new System.Drawing.Point(128, 72);
            this.textBoxAddSnrY.Name = "textBoxAddSnrY";
            this.textBoxAddSnrY.Size = new System.Drawing.Size(144, 20);
            this.textBoxAddSnrY.TabIndex = 1;
            // 
            // textBoxAddSnrX
            // 
            this.textBoxAddSnrX.EditValue = "0";
            this.textBoxAddSnrX.Location = new System.Drawing.Point(128, 48);
            this.textBoxAddSnrX.Name = "textBoxAddSnrX";
            this.textBoxAddSnrX.Size = new System.Drawing.Size(144, 20);
            this.textBoxAddSnrX.TabIndex = 0;
            // 
            // textBoxAddSnrProject
            // 
            this.textBoxAddSnrProject.Enabled = false;
            this.textBoxAddSnrProject.Location = new System.Drawing.Point(128, 16);
            this.textBoxAddSnrProject.Name = "textBoxAddSnrProject";
            this.textBoxAddSnrProject.Size = new System.Drawing.Size(144, 20);
            this.textBoxAddSnrProject.TabIndex = 1;
            // 
            // labelAddSnrProject
            // 
            this.labelAddSnrProject.Location = new System.Drawing.Point(16, 16);
            this.labelAddSnrProject.Name = "labelAddSnrProject";
            this.labelAddSnrProject.Size = new System.Drawing.Size(112, 24);
            this.labelAddSnrProject.TabIndex = 43;
            this.labelAddSnrProject.Text = "Projekti:";
            this.labelAddSnrProject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAddSnrMetaData
            // 
            this.labelAddSnrMetaData.Location = new System.Drawing.Point(16, 120);
            this.labelAddSnrMetaData.Name = "labelAddSnrMetaData";
            this.labelAddSnrMetaData.Size = new System.Drawing.Size(112, 24);
            this.labelAddSnrMetaData.TabIndex = 48;
            this.labelAddSnrMetaData.Text = "Metadata:";
            this.labelAddSnrMetaData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxAddSnrMetaData
            // 
            this.comboBoxAddSnrMetaData.Location = new System.Drawing.Point(128, 120);
            this.comboBoxAddSnrMetaData.Name = "comboBoxAddSnrMetaData";
            this.comboBoxAddSnrMetaData.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxAddSnrMetaData.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("METATUNNUS", "Tunnus", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TOIMITTAJA", "Toimittaja"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("VASTUUHENKILO", "Vastuuhenkilö")});
            this.comboBoxAddSnrMetaData.Properties.DropDownRows = 15;
            this.comboBoxAddSnrMetaData.Properties.NullText = "";
            this.comboBoxAddSnrMetaData.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comboBoxAddSnrMetaData.Size = new System.Drawing.Size(144, 20);
            this.comboBoxAddSnrMetaData.TabIndex = 3;
            // 
            // buttonAddSnrCancel
            // 
            this.buttonAddSnrCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAddSnrCancel.Location = new System.Drawing.Point(203, 188);
            this.buttonAddSnrCancel.Name = "buttonAddSnrCancel";
            this.buttonAddSnrCancel.Size = new System.Drawing.Size(72, 24);
            this.buttonAddSnrCancel.TabIndex = 6;
            this.buttonAddSnrCancel.Text = "Peruuta";
            this.buttonAddSnrCancel.Click += new System.EventHandler(this.buttonAddSnrCancel_Click);
            // 
            // buttonAddSnrGetCoordinates
            // 
            this.buttonAddSnrGetCoordinates.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonAddSnrGetCoordinates.Location = new System.Drawing.Point(19, 158);
            this.buttonAddSnrGetCoordinates.Name = "buttonAddSnrGetCoordinates";
            this.buttonAddSnrGetCoordinates.Size = new System.Drawing.Size(88, 24);
            this.buttonAddSnrGetCoordinates.TabIndex = 4;
            this.buttonAddSnrGetCoordinates.Text = "Osoita &kartalta";
            this.buttonAddSnrGetCoordinates.Click += new System.EventHandler(this.buttonAddSnrGetCoordinates_Click);
            // 
            // buttonAddSnrAdd
            // 
            this.buttonAddSnrAdd.Location = new System.Drawing.Point(19, 188);
            this.buttonAddSnrAdd.Name = "buttonAddSnrAdd";
            this.buttonAddSnrAdd.Size = new System.Drawing.Size(88, 24);
            this.buttonAddSnrAdd.TabIndex = 5;
            this.buttonAddSnrAdd.Text = "Lisää";
            this.buttonAddSnrAdd.Click += new System.EventHandler(this.buttonAddSnrAdd_Click);
            // 
            // AddSnr
            // 
            this.AcceptButton = this.buttonAddSnrAdd;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonAddSnrCancel;
            this.ClientSize = new System.Drawing.Size(292, 223);
            this.Controls.Add(this.buttonAddSnrAdd);
            this.Controls.Add(this.buttonAddSnrGetCoordinates);
            this.Controls.Add(this.buttonAddSnrCancel);
            this.Controls.Add(this.comboBoxAddSnrMetaData);
            this.Controls.Add(this.textBoxAddSnrProject);
            this.Controls.Add(this.textBoxAddSnrZ);
            this.Controls.Add(this.textBoxAddSnrY);
            this.Controls.Add(this.textBoxAddSnrX);
            this.Controls.Add(this.labelAddSnrMetaData);
            this.Controls.Add(this.labelAddSnrProject);
            this.Controls.Add(this.labelAddSnrZ);
            this.Controls.Add(this.labelAddSnrY);
            this.Controls.Add(this.labelAddSnrX);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSnr";
            this.ShowInTaskbar = false;
            this.Text = "Lisää sijainti";
            this.Load += new System.EventHandler(this.AddSnr_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrZ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrY.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrX.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAddSnrProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxAddSnrMetaData.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
		// end of Windows Form Designer generated code

        public AddSnr()
        {
            InitializeComponent();
        }

        public AddSnr(ref GARNOTRO.Base.Drawing.VectorDrawInterface vDraw, ref DataHandler dh, ref System.Data.DataSet mainDs) : this()
        {
            ol = null;
            this.vDraw = vDraw;
            this.dh = dh;
            this.mainDs = mainDs;
        }

        public void InitializeMetaData()
        {
            if (dh.soundingTypeSelector.DataSet.Tables["SO_METADATA"].Rows.Count > 0)
            {
                this.comboBoxAddSnrMetaData.ItemIndex = 0;
                return;
            }

            dh.topMostDisabler.Show("Tietokannassa ei ole yhtäkään metadatatunnusta.\nLisää vähintään yksi tunnus perustiedot välilehdeltä voidaksesi lisätä pisteitä");
        }

        private void buttonAddSnrAdd_Click(object sender, System.EventArgs e)
        {
            if (!ol.Connected)
            {
                ErrorHandler.ShowStatic("B0000");
                return;
            }

            if (dh.soundingTypeSelector.DataSet.Tables["SO_METADATA"].Rows.Count == 0)
            {
                dh.topMostDisabler.Show("Tietokannassa ei ole yhtäkään metadatatunnusta.\nLisää vähintään yksi tunnus perustiedot välilehdeltä voidaksesi lisätä pisteitä");
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();
                return;
            }

            if (this.comboBoxAddSnrMetaData.Text == "")
            {
                dh.topMostDisabler.Show("Metadatatunnus ei voi olla tyhjä");
                return;
            }

            try
            {
                double x = NpConverter.DoubleInStringToDouble(this.textBoxAddSnrX.Text);
                double y = NpConverter.DoubleInStringToDouble(this.textBoxAddSnrY.Text);
                double z = NpConverter.DoubleInStringToDouble(this.textBoxAddSnrZ.Text);

                string project = this.textBoxAddSnrProject.Text.Replace("'", "''");
                string metaData = this.comboBoxAddSnrMetaData.Text.Replace("'", "''");

                string insertCall = "so_inssnr('" + project + "','";
                insertCall = insertCall + metaData + "',";
                insertCall = insertCall + NpConverter.DoubleToOracleString(x) + ",";
                insertCall = insertCall + NpConverter.DoubleToOracleString(y) + ",";
                insertCall = insertCall + NpConverter.DoubleToOracleString(z) + ",";
                insertCall = insertCall + Config.DataBases_Tolerance.ToString(nfi) + ")";

                string giveCall = "so_givesnr('" + project + "',";
                giveCall = giveCall + NpConverter.DoubleToOracleString(x) + ",";
                giveCall = giveCall + NpConverter.DoubleToOracleString(y) + ",";
                giveCall = giveCall + NpConverter.DoubleToOracleString(z) + ",";
                giveCall = giveCall + Config.DataBases_Tolerance.ToString(nfi) + ")";

                string snr = ol.ExecuteFunction(insertCall, giveCall);

                TreeNode node;
                if (snr != "")
                {
                    node = dh.getData.GetSnrNode(this.textBoxAddSnrProject.Text, snr);
                    if (node == null)
                    {
                        dh.guiOp.ShowAddedSnr(snr, this.textBoxAddSnrX.Text, this.textBoxAddSnrY.Text, this.textBoxAddSnrZ.Text);
                        if (Config.General_AnnounceAfterAdd)
                        {
                            dh.topMostDisabler.Show("Sijainti lisätty.");
                        }
                        dh.guiOp.SelectAddedSnrFromTree();
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        dh.topMostDisabler.Show("Sijainti on jo olemassa tässä paikassa.");
                        dh.guiOp.SelectSnrInTree(node);
                    }
                }
                else
                {
                    dh.topMostDisabler.Show("Sijaintia ei voitu lisätä.");
                }
            }
            catch
            {
                dh.topMostDisabler.Show("Sijaintia ei voitu lisätä.");
            }
        }

        private void buttonAddSnrCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void buttonAddSnrGetCoordinates_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void AddSnr_Load(object sender, System.EventArgs e)
        {
            GARNOTRO.Base.Drawing.UI.WindowXPThemeHelper.FormLoad(this);
            InitializeValidation();
            this.ActiveControl = this.textBoxAddSnrX;
        }

        private void InitializeValidation()
        {
            validator = new InputValidatorDevExpress(this);
            validator.AddTextEdit(this.textBoxAddSnrX, GARNOTRO.Base.Drawing.UI.InputValidator.ValidationType.Decimal, "Virheellinen desimaaliluku.");
            validator.AddTextEdit(this.textBoxAddSnrY, GARNOTRO.Base.Drawing.UI.InputValidator.ValidationType.Decimal, "Virheellinen desimaaliluku.");
            validator.AddTextEdit(this.textBoxAddSnrZ, GARNOTRO.Base.Drawing.UI.InputValidator.ValidationType.Decimal, "Virheellinen desimaaliluku.");
        }
	}
}

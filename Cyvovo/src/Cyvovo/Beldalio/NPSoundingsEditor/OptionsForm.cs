/*
 * A settings dialog that loads the static Config values into its controls when it is built with a
 * DataHandler, and writes them all back when it closes. Saving happens in the Closing handler
 * rather than on OK, so the form saves however it is closed. The DataHandler opens the dot-type
 * and drawing-option sub-dialogs and shows the folder browser. The initialized flag stops the
 * half-turns ValueChanged handler from changing its checkbox while the constructor is still
 * loading values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Cyvovo.Beldalio.NPTranslator;
using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class OptionsForm : Form
    {
        private CheckBox checkBoxAllowChangesToProjectImages;
        private CheckBox checkBoxLoadBackImages;
        private CheckBox checkBoxUseProjectImages;
        private TextBox textBoxProjectImageDirectory;
        private CheckBox checkBoxCenterToSelectedSnr;
        private GroupBox groupBoxBackImage;
        private GroupBox groupBoxDrawingWindow;
        private GroupBox groupBox1;
        private CheckBox checkBoxAskOnCommit;
        private CheckBox checkBoxAskOnDiscard;
        private NumericUpDown numericUpDownDepthIncrement;
        private Label labelDepthIncrement;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox checkBoxTutorSnrCoordinatesFromMap;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonDrawingWindowProperties;
        private DevExpress.XtraEditors.SimpleButton buttonBrowse;
        private DevExpress.XtraEditors.SimpleButton buttonDotProperties;
        private Label labelFolderForProjectImages;
        private Label labelDataTransferMinDistance;
        private NumericUpDown numericUpDownDataTransferMinDistance;
        private GroupBox groupBoxDataTransfer;
        private Label labelWeightDrillingHalfTurns;
        private NumericUpDown numericUpDownWeightDrillingHalfTurns;
        private CheckBox checkBoxWeightDrillingHalfTurns;
        private CheckBox checkBoxDepthIncrement;
        private CheckBox checkBoxAnnounceAfterAdd;
        /// <summary>
        /// Stays null unless components are added to it, so Dispose checks it before disposing.
        /// </summary>
        private Container components = null;
        private CheckBox checkBoxAnnounceEditMode;

        private ComboBox comboBoxDataTransferShowErrorMode;
        private Label label1;
        private GroupBox groupBox4;
        /// <summary>
        /// This checkbox is not assigned directly; GetSetAllParams moves its value to and from
        /// Config.
        /// </summary>
        public CheckBox checkBoxDiaRemarkText;
        
        private DataHandler dh;
        /// <summary>
        /// False while the constructor copies Config values into the controls, and true once that
        /// is done.
        /// </summary>
        private bool initialized;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.checkBoxLoadBackImages = new System.Windows.Forms.CheckBox();
            this.checkBoxUseProjectImages = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowChangesToProjectImages = new System.Windows.Forms.CheckBox();
            this.textBoxProjectImageDirectory = new System.Windows.Forms.TextBox();
            this.checkBoxCenterToSelectedSnr = new System.Windows.Forms.CheckBox();
            this.labelFolderForProjectImages = new System.Windows.Forms.Label();
            this.groupBoxBackImage = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.groupBoxDrawingWindow = new System.Windows.Forms.GroupBox();
            this.buttonDrawingWindowProperties = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDotProperties = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxAskOnDiscard = new System.Windows.Forms.CheckBox();
            this.checkBoxAskOnCommit = new System.Windows.Forms.CheckBox();
            this.numericUpDownDepthIncrement = new System.Windows.Forms.NumericUpDown();
            this.labelDepthIncrement = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxDepthIncrement = new System.Windows.Forms.CheckBox();
            this.checkBoxWeightDrillingHalfTurns = new System.Windows.Forms.CheckBox();
            this.labelWeightDrillingHalfTurns = new System.Windows.Forms.Label();
            this.numericUpDownWeightDrillingHalfTurns = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxAnnounceEditMode = new System.Windows.Forms.CheckBox();
            this.checkBoxAnnounceAfterAdd = new System.Windows.Forms.CheckBox();
            this.checkBoxTutorSnrCoordinatesFromMap = new System.Windows.Forms.CheckBox();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.labelDataTransferMinDistance = new System.Windows.Forms.Label();
            this.numericUpDownDataTransferMinDistance = new System.Windows.Forms.NumericUpDown();
            this.groupBoxDataTransfer = new System.Windows.Forms.GroupBox();
            this.comboBoxDataTransferShowErrorMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxDiaRemarkText = new System.Windows.Forms.CheckBox();
            this.groupBoxBackImage.SuspendLayout();
            this.groupBoxDrawingWindow.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDepthIncrement)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightDrillingHalfTurns)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataTransferMinDistance)).BeginInit();
            this.groupBoxDataTransfer.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxLoadBackImages
            // 
            this.checkBoxLoadBackImages.Location = new System.Drawing.Point(24, 32);
            this.checkBoxLoadBackImages.Name = "checkBoxLoadBackImages";
            this.checkBoxLoadBackImages.Size = new System.Drawing.Size(248, 24);
            this.checkBoxLoadBackImages.TabIndex = 0;
            this.checkBoxLoadBackImages.Text = "Lataa pohjakartta";
            // 
            // checkBoxUseProjectImages
            // 
            this.checkBoxUseProjectImages.Location = new System.Drawing.Point(32, 52);
            this.checkBoxUseProjectImages.Name = "checkBoxUseProjectImages";
            this.checkBoxUseProjectImages.Size = new System.Drawing.Size(232, 24);
            this.checkBoxUseProjectImages.TabIndex = 1;
            this.checkBoxUseProjectImages.Text = "Käytä projektikohtaisia pohjakarttoja";
            // 
            // checkBoxAllowChangesToProjectImages
            // 
            this.checkBoxAllowChangesToProjectImages.Location = new System.Drawing.Point(40, 72);
            this.checkBoxAllowChangesToProjectImages.Name = "checkBoxAllowChangesToProjectImages";
            this.checkBoxAllowChangesToProjectImages.Size = new System.Drawing.Size(216, 24);
            this.checkBoxAllowChangesToProjectImages.TabIndex = 2;
            this.checkBoxAllowChangesToProjectImages.Text = "Salli muutokset pohjakarttoihin";
            // 
            // textBoxProjectImageDirectory
            // 
            this.textBoxProjectImageDirectory.Location = new System.Drawing.Point(40, 120);
            this.textBoxProjectImageDirectory.Name = "textBoxProjectImageDirectory";
            this.textBoxProjectImageDirectory.Size = new System.Drawing.Size(176, 20);
            this.textBoxProjectImageDirectory.TabIndex = 3;
            // 
            // checkBoxCenterToSelectedSnr
            // 
            this.checkBoxCenterToSelectedSnr.Location = new System.Drawing.Point(16, 48);
            this.checkBoxCenterToSelectedSnr.Name = "checkBoxCenterToSelectedSnr";
            this.checkBoxCenterToSelectedSnr.Size = new System.Drawing.Size(256, 24);
            this.checkBoxCenterToSelectedSnr.TabIndex = 2;
            this.checkBoxCenterToSelectedSnr.Text = "Keskitä valittuun sijaintinumeroon";
            // 
            // labelFolderForProjectImages
            // 
            this.labelFolderForProjectImages.Location = new System.Drawing.Point(40, 104);
            this.labelFolderForProjectImages.Name = "labelFolderForProjectImages";
            this.labelFolderForProjectImages.Size = new System.Drawing.Size(232, 16);
            this.labelFolderForProjectImages.TabIndex = 6;
            this.labelFolderForProjectImages.Text = "Projektikohtaisten pohjakarttojen hakemisto:";
            // 
            // groupBoxBackImage
            // 
            this.groupBoxBackImage.Controls.Add(this.buttonBrowse);
            this.groupBoxBackImage.Location = new System.Drawing.Point(8, 16);
            this.groupBoxBackImage.Name = "groupBoxBackImage";
            this.groupBoxBackImage.Size = new System.Drawing.Size(280, 136);
            this.groupBoxBackImage.TabIndex = 10;
            this.groupBoxBackImage.TabStop = false;
            this.groupBoxBackImage.Text = "Pohjakartta";
            this.buttonBrowse.Location = new System.Drawing.Point(216, 104);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(56, 24);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "Selaa...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // groupBoxDrawingWindow
            // 
            this.groupBoxDrawingWindow.Controls.Add(this.checkBoxCenterToSelectedSnr);
            this.groupBoxDrawingWindow.Controls.Add(this.buttonDrawingWindowProperties);
            this.groupBoxDrawingWindow.Controls.Add(this.buttonDotProperties);
            this.groupBoxDrawingWindow.Location = new System.Drawing.Point(8, 160);
            this.groupBoxDrawingWindow.Name = "groupBoxDrawingWindow";
            this.groupBoxDrawingWindow.Size = new System.Drawing.Size(280, 79);
            this.groupBoxDrawingWindow.TabIndex = 11;
            this.groupBoxDrawingWindow.TabStop = false;
            this.groupBoxDrawingWindow.Text = "Karttaikkuna";
            // 
            // buttonDrawingWindowProperties
            // 
            this.buttonDrawingWindowProperties.Location = new System.Drawing.Point(152, 16);
            this.buttonDrawingWindowProperties.Name = "buttonDrawingWindowProperties";
            this.buttonDrawingWindowProperties.Size = new System.Drawing.Size(120, 24);
            this.buttonDrawingWindowProperties.TabIndex = 1;
            this.buttonDrawingWindowProperties.Text = "Karttaikkuna";
            this.buttonDrawingWindowProperties.Click += new System.EventHandler(this.buttonDrawingWindowProperties_Click);
            // 
            // buttonDotProperties
            // 
            this.buttonDotProperties.Location = new System.Drawing.Point(16, 16);
            this.buttonDotProperties.Name = "buttonDotProperties";
            this.buttonDotProperties.Size = new System.Drawing.Size(120, 24);
            this.buttonDotProperties.TabIndex = 0;
            this.buttonDotProperties.Text = "Merkinnät..";
            this.buttonDotProperties.Click += new System.EventHandler(this.buttonDotProperties_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxAskOnDiscard);
            this.groupBox1.Controls.Add(this.checkBoxAskOnCommit);
            this.groupBox1.Location = new System.Drawing.Point(8, 245);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 72);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Muokkaus";
            // 
            // checkBoxAskOnDiscard
            // 
            this.checkBoxAskOnDiscard.Location = new System.Drawing.Point(16, 36);
            this.checkBoxAskOnDiscard.Name = "checkBoxAskOnDiscard";
            this.checkBoxAskOnDiscard.Size = new System.Drawing.Size(248, 24);
            this.checkBoxAskOnDiscard.TabIndex = 1;
            this.checkBoxAskOnDiscard.Text = "Kysy hylättäessä muutoksia";
            // 
            // checkBoxAskOnCommit
            // 
            this.checkBoxAskOnCommit.Location = new System.Drawing.Point(16, 16);
            this.checkBoxAskOnCommit.Name = "checkBoxAskOnCommit";
            this.checkBoxAskOnCommit.Size = new System.Drawing.Size(248, 24);
            this.checkBoxAskOnCommit.TabIndex = 0;
            this.checkBoxAskOnCommit.Text = "Kysy tallennettaessa tietokantaan";
            // 
            // numericUpDownDepthIncrement
            // 
            this.numericUpDownDepthIncrement.DecimalPlaces = 2;
            this.numericUpDownDepthIncrement.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownDepthIncrement.Location = new System.Drawing.Point(502, 32);
            this.numericUpDownDepthIncrement.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDepthIncrement.Name = "numericUpDownDepthIncrement";
            this.numericUpDownDepthIncrement.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownDepthIncrement.TabIndex = 4;
            // 
            // labelDepthIncrement
            // 
            this.labelDepthIncrement.Location = new System.Drawing.Point(16, 18);
            this.labelDepthIncrement.Name = "labelDepthIncrement";
            this.labelDepthIncrement.Size = new System.Drawing.Size(165, 16);
            this.labelDepthIncrement.TabIndex = 8;
            this.labelDepthIncrement.Text = "Syvyyden oletusinkrementti";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxDepthIncrement);
            this.groupBox2.Controls.Add(this.checkBoxWeightDrillingHalfTurns);
            this.groupBox2.Controls.Add(this.labelWeightDrillingHalfTurns);
            this.groupBox2.Controls.Add(this.labelDepthIncrement);
            this.groupBox2.Controls.Add(this.numericUpDownWeightDrillingHalfTurns);
            this.groupBox2.Location = new System.Drawing.Point(294, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 70);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tiedonsyöttö";
            // 
            // checkBoxDepthIncrement
            // 
            this.checkBoxDepthIncrement.Location = new System.Drawing.Point(187, 17);
            this.checkBoxDepthIncrement.Name = "checkBoxDepthIncrement";
            this.checkBoxDepthIncrement.Size = new System.Drawing.Size(13, 19);
            this.checkBoxDepthIncrement.TabIndex = 25;
            this.checkBoxDepthIncrement.UseVisualStyleBackColor = true;
            // 
            // checkBoxWeightDrillingHalfTurns
            // 
            this.checkBoxWeightDrillingHalfTurns.Location = new System.Drawing.Point(187, 44);
            this.checkBoxWeightDrillingHalfTurns.Name = "checkBoxWeightDrillingHalfTurns";
            this.checkBoxWeightDrillingHalfTurns.Size = new System.Drawing.Size(13, 19);
            this.checkBoxWeightDrillingHalfTurns.TabIndex = 24;
            this.checkBoxWeightDrillingHalfTurns.UseVisualStyleBackColor = true;
            // 
            // labelWeightDrillingHalfTurns
            // 
            this.labelWeightDrillingHalfTurns.Location = new System.Drawing.Point(16, 36);
            this.labelWeightDrillingHalfTurns.Name = "labelWeightDrillingHalfTurns";
            this.labelWeightDrillingHalfTurns.Size = new System.Drawing.Size(165, 26);
            this.labelWeightDrillingHalfTurns.TabIndex = 23;
            this.labelWeightDrillingHalfTurns.Text = "Painokairauksen oletuspuolikierrokset";
            // 
            // numericUpDownWeightDrillingHalfTurns
            // 
            this.numericUpDownWeightDrillingHalfTurns.Location = new System.Drawing.Point(208, 42);
            this.numericUpDownWeightDrillingHalfTurns.Name = "numericUpDownWeightDrillingHalfTurns";
            this.numericUpDownWeightDrillingHalfTurns.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownWeightDrillingHalfTurns.TabIndex = 0;
            this.numericUpDownWeightDrillingHalfTurns.ValueChanged += new System.EventHandler(this.numericUpDownWeightDrillingHalfTurns_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxAnnounceEditMode);
            this.groupBox3.Controls.Add(this.checkBoxAnnounceAfterAdd);
            this.groupBox3.Controls.Add(this.checkBoxTutorSnrCoordinatesFromMap);
            this.groupBox3.Location = new System.Drawing.Point(294, 92);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(280, 87);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Opastus";
            // 
            // checkBoxAnnounceEditMode
            // 
            this.checkBoxAnnounceEditMode.Location = new System.Drawing.Point(12, 61);
            this.checkBoxAnnounceEditMode.Name = "checkBoxAnnounceEditMode";
            this.checkBoxAnnounceEditMode.Size = new System.Drawing.Size(248, 24);
            this.checkBoxAnnounceEditMode.TabIndex = 2;
            this.checkBoxAnnounceEditMode.Text = "Ilmoita muokkaustilaan siirryttäessä";
            // 
            // checkBoxAnnounceAfterAdd
            // 
            this.checkBoxAnnounceAfterAdd.Location = new System.Drawing.Point(12, 40);
            this.checkBoxAnnounceAfterAdd.Name = "checkBoxAnnounceAfterAdd";
            this.checkBoxAnnounceAfterAdd.Size = new System.Drawing.Size(248, 24);
            this.checkBoxAnnounceAfterAdd.TabIndex = 1;
            this.checkBoxAnnounceAfterAdd.Text = "Ilmoita sijainnin lisäämisen onnistumisesta";
            // 
            // checkBoxTutorSnrCoordinatesFromMap
            // 
            this.checkBoxTutorSnrCoordinatesFromMap.Location = new System.Drawing.Point(12, 20);
            this.checkBoxTutorSnrCoordinatesFromMap.Name = "checkBoxTutorSnrCoordinatesFromMap";
            this.checkBoxTutorSnrCoordinatesFromMap.Size = new System.Drawing.Size(248, 24);
            this.checkBoxTutorSnrCoordinatesFromMap.TabIndex = 0;
            this.checkBoxTutorSnrCoordinatesFromMap.Text = "Osoitettaessa sijainnin koordinaatteja";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(502, 331);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(72, 24);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelDataTransferMinDistance
            // 
            this.labelDataTransferMinDistance.Location = new System.Drawing.Point(16, 21);
            this.labelDataTransferMinDistance.Name = "labelDataTransferMinDistance";
            this.labelDataTransferMinDistance.Size = new System.Drawing.Size(176, 16);
            this.labelDataTransferMinDistance.TabIndex = 20;
            this.labelDataTransferMinDistance.Text = "Sijaintien minimietäisyys";
            // 
            // numericUpDownDataTransferMinDistance
            // 
            this.numericUpDownDataTransferMinDistance.DecimalPlaces = 3;
            this.numericUpDownDataTransferMinDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownDataTransferMinDistance.Location = new System.Drawing.Point(210, 19);
            this.numericUpDownDataTransferMinDistance.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownDataTransferMinDistance.Name = "numericUpDownDataTransferMinDistance";
            this.numericUpDownDataTransferMinDistance.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownDataTransferMinDistance.TabIndex = 0;
            // 
            // groupBoxDataTransfer
            // 
            this.groupBoxDataTransfer.Controls.Add(this.labelDataTransferMinDistance);
            this.groupBoxDataTransfer.Controls.Add(this.comboBoxDataTransferShowErrorMode);
            this.groupBoxDataTransfer.Controls.Add(this.label1);
            this.groupBoxDataTransfer.Controls.Add(this.numericUpDownDataTransferMinDistance);
            this.groupBoxDataTransfer.Location = new System.Drawing.Point(294, 185);
            this.groupBoxDataTransfer.Name = "groupBoxDataTransfer";
            this.groupBoxDataTransfer.Size = new System.Drawing.Size(280, 77);
            this.groupBoxDataTransfer.TabIndex = 21;
            this.groupBoxDataTransfer.TabStop = false;
            this.groupBoxDataTransfer.Text = "Tiedonsiirto";
            // 
            // comboBoxDataTransferShowErrorMode
            // 
            this.comboBoxDataTransferShowErrorMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataTransferShowErrorMode.FormattingEnabled = true;
            this.comboBoxDataTransferShowErrorMode.Items.AddRange(new object[] {
            "Piilota (ei suositella)",
            "Duplikaatit syvyydet",
            "Maalajilliset duplikaatit"});
            this.comboBoxDataTransferShowErrorMode.Location = new System.Drawing.Point(140, 46);
            this.comboBoxDataTransferShowErrorMode.Name = "comboBoxDataTransferShowErrorMode";
            this.comboBoxDataTransferShowErrorMode.Size = new System.Drawing.Size(134, 21);
            this.comboBoxDataTransferShowErrorMode.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 16);
            this.label1.TabIndex = 22;
            this.label1.Text = "Tiedonsiirron virheet";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxDiaRemarkText);
            this.groupBox4.Location = new System.Drawing.Point(295, 269);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(279, 48);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Diagrammit";
            // 
            // checkBoxDiaRemarkText
            // 
            this.checkBoxDiaRemarkText.AutoSize = true;
            this.checkBoxDiaRemarkText.Location = new System.Drawing.Point(11, 18);
            this.checkBoxDiaRemarkText.Name = "checkBoxDiaRemarkText";
            this.checkBoxDiaRemarkText.Size = new System.Drawing.Size(137, 17);
            this.checkBoxDiaRemarkText.TabIndex = 0;
            this.checkBoxDiaRemarkText.Text = "Näytä huomautus teksit";
            this.checkBoxDiaRemarkText.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(582, 367);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBoxDataTransfer);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.numericUpDownDepthIncrement);
            this.Controls.Add(this.labelFolderForProjectImages);
            this.Controls.Add(this.textBoxProjectImageDirectory);
            this.Controls.Add(this.checkBoxAllowChangesToProjectImages);
            this.Controls.Add(this.checkBoxUseProjectImages);
            this.Controls.Add(this.checkBoxLoadBackImages);
            this.Controls.Add(this.groupBoxBackImage);
            this.Controls.Add(this.groupBoxDrawingWindow);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.Text = "Asetukset";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionsForm_Closing);
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.groupBoxBackImage.ResumeLayout(false);
            this.groupBoxDrawingWindow.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDepthIncrement)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeightDrillingHalfTurns)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataTransferMinDistance)).EndInit();
            this.groupBoxDataTransfer.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public OptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before any values are set.
        /// The handler is stored only in dh, for the button handlers to use later.
        /// </summary>
        public OptionsForm(ref DataHandler dataHandler) : this()
        {
            initialized = false;
            dh = dataHandler;

            // Each Config property read here is written back in Save, in the same order. A new
            // setting needs a line in both places.
            checkBoxLoadBackImages.Checked = Config.Cad_LoadBackImages;
            checkBoxUseProjectImages.Checked = Config.Cad_UseProjectImages;
            checkBoxAllowChangesToProjectImages.Checked = Config.Cad_AllowChangesToProjectImages;
            textBoxProjectImageDirectory.Text = Config.Cad_ProjectImageDirectory;
            checkBoxCenterToSelectedSnr.Checked = Config.Cad_CenterToSelectedSnr;

            checkBoxAskOnCommit.Checked = Config.General_AskOnCommit;
            checkBoxAskOnDiscard.Checked = Config.General_AskOnDiscard;
            checkBoxTutorSnrCoordinatesFromMap.Checked = Config.General_TutorSnrCoordinatesFromMap;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum.
            // This control and the depth-increment control both allow 0 to 10, so the stored
            // Config values must lie in that range.
            numericUpDownDataTransferMinDistance.Value = Config.DataBases_Tolerance;

            checkBoxDepthIncrement.Checked = Config.Values_UseDepthIncrement;
            numericUpDownDepthIncrement.Value = Config.Values_DepthIncrement;
            checkBoxWeightDrillingHalfTurns.Checked = Config.Values_UseHalfTurns;
            numericUpDownWeightDrillingHalfTurns.Value = Config.Values_HalfTurns;

            checkBoxAnnounceAfterAdd.Checked = Config.General_AnnounceAfterAdd;
            checkBoxAnnounceEditMode.Checked = Config.General_AnnounceEditMode;

            // GetSetAllParams is called with true here and with false in Save, so one parameter
            // list covers loading and saving.
            GetSetAllParams(true);

            // The list has three items, so the stored mode must be between 0 and 2. Any other
            // index makes the setter throw.
            comboBoxDataTransferShowErrorMode.SelectedIndex = Convert.ToInt32(Config.Transfer_ShowDuplicateErrorMode);

            // Set last so that assigning the half-turns value above does not tick the half-turns
            // checkbox through the ValueChanged handler.
            initialized = true;
        }

        private void GetSetAllParams(Boolean bGet)
        {
            Config.GetSetParam(bGet, "Diagrams_RemarkText", checkBoxDiaRemarkText, true);
        }

        private void Save()
        {
            Config.Cad_LoadBackImages = checkBoxLoadBackImages.Checked;
            Config.Cad_UseProjectImages = checkBoxUseProjectImages.Checked;
            Config.Cad_AllowChangesToProjectImages = checkBoxAllowChangesToProjectImages.Checked;
            Config.Cad_ProjectImageDirectory = textBoxProjectImageDirectory.Text;
            Config.Cad_CenterToSelectedSnr = checkBoxCenterToSelectedSnr.Checked;

            Config.General_AskOnCommit = checkBoxAskOnCommit.Checked;
            Config.General_AskOnDiscard = checkBoxAskOnDiscard.Checked;
            Config.General_TutorSnrCoordinatesFromMap = checkBoxTutorSnrCoordinatesFromMap.Checked;
            Config.DataBases_Tolerance = numericUpDownDataTransferMinDistance.Value;

            Config.Values_UseDepthIncrement = checkBoxDepthIncrement.Checked;
            Config.Values_DepthIncrement = numericUpDownDepthIncrement.Value;
            Config.Values_UseHalfTurns = checkBoxWeightDrillingHalfTurns.Checked;
            Config.Values_HalfTurns = numericUpDownWeightDrillingHalfTurns.Value;

            Config.General_AnnounceAfterAdd = checkBoxAnnounceAfterAdd.Checked;
            Config.General_AnnounceEditMode = checkBoxAnnounceEditMode.Checked;

            Config.Transfer_ShowDuplicateErrorMode = comboBoxDataTransferShowErrorMode.SelectedIndex;

            // Runs after the explicit assignments, so the diagram setting is written back together
            // with the rest.
            GetSetAllParams(false);
        }


        private void buttonOk_Click(object sender, EventArgs e) { Close(); }
        /// <summary>
        /// Closing fires on every close, including the title-bar close button, so edits are saved
        /// even without pressing OK.
        /// </summary>
        private void OptionsForm_Closing(object sender, CancelEventArgs e) { Save(); }
       
        private void buttonDotProperties_Click(object sender, EventArgs e) { dh.guiOp.ShowDotTypeDialog(); }
        private void buttonSaveCurrentBackImageAsDefault_Click(object sender, EventArgs e) { dh.backImage.SaveCurrentAsDefault(); }
        private void buttonDeleteDefaultBackImage_Click(object sender, EventArgs e) { dh.backImage.DeleteDefault(); }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            // Any result other than Cancel is accepted.
            if (dh.topMostDisabler.ShowDialog(dlg) != DialogResult.Cancel)
            {
                // An empty path leaves the existing directory text unchanged.
                if (dlg.SelectedPath != "")
                {
                    textBoxProjectImageDirectory.Text = dlg.SelectedPath;
                }
            }
        }

        private void buttonDrawingWindowProperties_Click(object sender, EventArgs e) { dh.guiOp.ShowDrawingOptionsDialog(); }

        private void OptionsForm_Load(object sender, EventArgs e)
        {
            WindowXPThemeHelper.FormLoad(this);
        }

        private void numericUpDownWeightDrillingHalfTurns_ValueChanged(object sender, EventArgs e)
        {
            // After construction, any change to the half-turns value ticks its checkbox. For
            // example, changing the value from 0 to 3 checks it, and Save then stores
            // Values_UseHalfTurns as true.
            if (initialized)
            {
                //something changed half turns: set checkbox to true
                checkBoxWeightDrillingHalfTurns.Checked = true;
            }
        }
    }
}

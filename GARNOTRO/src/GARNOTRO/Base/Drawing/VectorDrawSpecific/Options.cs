/*
 * Runs an options dialog for an ActiveX drawing control (AxVDraw) and keeps its settings as XML.
 * All edits go into one OptionsParams object, p. The public properties write a value into p and
 * refresh the matching control, and the event handlers route user input through those properties.
 * LoadConfig must run after VDPro and OptionsFile are set. It builds p from defaults (a file named
 * in the registry, then a file beside the executable, then an embedded resource), lays the user's
 * file over that, and pushes the result into the control. Apply pushes p to the control and
 * serializes it to OptionsFile, and Cancel puts back the snapshot taken on load or on the last
 * Apply.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using GARNOTRO.Base.Drawing.UI;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    /// <summary>
    /// Options <see cref="System.Windows.Forms.Form"/> where can choose colors
    /// </summary>
    internal class Options : Form
    {
        /// <summary>
        /// Checks the six snap and grid text boxes as doubles; it is built after
        /// InitializeComponent because it registers those boxes.
        /// </summary>
        InputValidator validator;

        /// <summary>
        /// Full path of the user's XML options file, whose directory is OptionsDir. Null turns off
        /// both the user load in LoadConfig and SaveConfig.
        /// </summary>
        string optionsFile = null;
        /// <summary>
        /// Path under HKEY_LOCAL_MACHINE whose value, named by defaultsRegistryKey, gives a
        /// defaults XML file; LoadDefaults reads the registry only when both are non-null.
        /// </summary>
        string defaultsRegistryPath = null;
        string defaultsRegistryKey = null;
        /// <summary>
        /// Working set of options that every property reads and writes; LoadConfig, LoadDefaults
        /// and Cancel replace it as a whole.
        /// </summary>
        OptionsParams p;
        /// <summary>
        /// Snapshot of p taken when the form loads and on each Apply; Cancel assigns it back to p.
        /// </summary>
        OptionsParams prevP;
        /// <summary>
        /// Drawing control that receives applied options and hosts the color dialog and point
        /// picking; it must be set through VDPro before LoadConfig, Apply or any Change button is
        /// used.
        /// </summary>
        AxVDrawLib5.AxVDraw vdpro = null;

        public Options()
        {

            // Order matters: the controls and optionsDs must exist before the data set is filled
            // and before the validator registers the text boxes.
            InitializeComponent();
            InitializeDataSet();
            // bind the combo to its list now: bound when the window is first shown, it would put its first choice over the loaded options
            BindingContext = new BindingContext();
            InitializeValidator();
        }

        private void InitializeValidator()
        { 
            validator = new InputValidator(this);

            validator.AddTextBox(tbSnapSpaceX, InputValidator.ValidationType.DOUBLE, "Invalid double value");
            validator.AddTextBox(tbSnapSpaceY, InputValidator.ValidationType.DOUBLE, "Invalid double value");

            validator.AddTextBox(tbSnapBaseX, InputValidator.ValidationType.DOUBLE, "Invalid double value");
            validator.AddTextBox(tbSnapBaseY, InputValidator.ValidationType.DOUBLE, "Invalid double value");

            validator.AddTextBox(tbGridSpaceX, InputValidator.ValidationType.DOUBLE, "Invalid double value");
            validator.AddTextBox(tbGridSpaceY, InputValidator.ValidationType.DOUBLE, "Invalid double value");
            

        }

        /// <summary>
        /// Adds the given suffix to the drawing namespace prefix, so
        /// ".VectorDrawSpecific.OptionsDs.xml" becomes
        /// "GARNOTRO.Base.Drawing.VectorDrawSpecific.OptionsDs.xml". GetManifestResourceStream
        /// returns null when no such resource exists, and LoadConfig treats that as a failed
        /// source.
        /// </summary>
        private static Stream GetXmlFromManifestResourceStream(string resource)
        {            

            Assembly asm = Assembly.GetExecutingAssembly();

            string finalResource = "GARNOTRO.Base.Drawing" + resource;
            Stream stream = asm.GetManifestResourceStream(finalResource);
            return stream;
        }

        private void InitializeDataSet()
        {
            using (Stream StreamReadStream = GetXmlFromManifestResourceStream(".VectorDrawSpecific.OptionsDs.xml"))
            {
                // Fills the lookup tables from the embedded XML, including the ShowWCSAxis table
                // behind the combo's DisplayName/Value binding.
                optionsDs.ReadXml(StreamReadStream);
            }
        }

        
#region Generated code C#        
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
        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.displayTab = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbStatusBarCoordPrecision = new System.Windows.Forms.TextBox();
            this.trackBarStatusBarCoordPrec = new System.Windows.Forms.TrackBar();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.showWcsAxisCombo = new System.Windows.Forms.ComboBox();
            this.optionsDs = new GARNOTRO.Base.Drawing.VectorDrawSpecific.OptionsDs();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnModifyLimits = new System.Windows.Forms.Button();
            this.tbGridSpaceY = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbGridSpaceX = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbSnapBaseY = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbSnapBaseX = new System.Windows.Forms.TextBox();
            this.tbSnapSpaceY = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbSnapSpaceX = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnChangeModelBkClr = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnChangeRubberBandClr = new System.Windows.Forms.Button();
            this.btnChangeOSnapClr = new System.Windows.Forms.Button();
            this.pictureBoxRubberBand = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBoxGrip = new System.Windows.Forms.PictureBox();
            this.btnChangeCursorClr = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBoxCursor = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnChangeGripClr = new System.Windows.Forms.Button();
            this.pictureBoxOSnap = new System.Windows.Forms.PictureBox();
            this.pictureBoxModelBk = new System.Windows.Forms.PictureBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnDefaults = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.displayTab.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStatusBarCoordPrec)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsDs)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRubberBand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGrip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCursor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOSnap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelBk)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.displayTab);
            this.tabControl1.Location = new System.Drawing.Point(10, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(666, 330);
            this.tabControl1.TabIndex = 0;
            // 
            // displayTab
            // 
            this.displayTab.Controls.Add(this.groupBox4);
            this.displayTab.Controls.Add(this.groupBox5);
            this.displayTab.Controls.Add(this.groupBox3);
            this.displayTab.Controls.Add(this.groupBox2);
            this.displayTab.Controls.Add(this.groupBox1);
            this.displayTab.Location = new System.Drawing.Point(4, 25);
            this.displayTab.Name = "displayTab";
            this.displayTab.Size = new System.Drawing.Size(658, 301);
            this.displayTab.TabIndex = 0;
            this.displayTab.Text = "Display";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbStatusBarCoordPrecision);
            this.groupBox4.Controls.Add(this.trackBarStatusBarCoordPrec);
            this.groupBox4.Location = new System.Drawing.Point(336, 231);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(317, 55);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Coordinate precision";
            // 
            // tbStatusBarCoordPrecision
            // 
            this.tbStatusBarCoordPrecision.Location = new System.Drawing.Point(19, 18);
            this.tbStatusBarCoordPrecision.Name = "tbStatusBarCoordPrecision";
            this.tbStatusBarCoordPrecision.ReadOnly = true;
            this.tbStatusBarCoordPrecision.Size = new System.Drawing.Size(39, 22);
            this.tbStatusBarCoordPrecision.TabIndex = 21;
            this.tbStatusBarCoordPrecision.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // trackBarStatusBarCoordPrec
            // 
            this.trackBarStatusBarCoordPrec.AutoSize = false;
            this.trackBarStatusBarCoordPrec.LargeChange = 1;
            this.trackBarStatusBarCoordPrec.Location = new System.Drawing.Point(86, 18);
            this.trackBarStatusBarCoordPrec.Maximum = 6;
            this.trackBarStatusBarCoordPrec.Name = "trackBarStatusBarCoordPrec";
            this.trackBarStatusBarCoordPrec.Size = new System.Drawing.Size(212, 28);
            this.trackBarStatusBarCoordPrec.TabIndex = 19;
            this.trackBarStatusBarCoordPrec.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarStatusBarCoordPrec.Value = 4;
            this.trackBarStatusBarCoordPrec.Scroll += new System.EventHandler(this.trackBarStatusBarCoordPrec_Scroll);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.showWcsAxisCombo);
            this.groupBox5.Location = new System.Drawing.Point(19, 231);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(298, 55);
            this.groupBox5.TabIndex = 23;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Show WCS axis";
            // 
            // showWcsAxisCombo
            // 
            this.showWcsAxisCombo.DataSource = this.optionsDs.ShowWCSAxis;
            this.showWcsAxisCombo.DisplayMember = "DisplayName";
            this.showWcsAxisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.showWcsAxisCombo.Location = new System.Drawing.Point(32, 18);
            this.showWcsAxisCombo.Name = "showWcsAxisCombo";
            this.showWcsAxisCombo.Size = new System.Drawing.Size(183, 24);
            this.showWcsAxisCombo.TabIndex = 14;
            this.showWcsAxisCombo.ValueMember = "Value";
            this.showWcsAxisCombo.SelectedIndexChanged += new System.EventHandler(this.showWcsAxisCombo_SelectedIndexChanged);
            // 
            // optionsDs
            // 
            this.optionsDs.DataSetName = "OptionsDs";
            this.optionsDs.Locale = new System.Globalization.CultureInfo("en-US");
            this.optionsDs.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnModifyLimits);
            this.groupBox3.Controls.Add(this.tbGridSpaceY);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.tbGridSpaceX);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Location = new System.Drawing.Point(336, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(317, 111);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Grid";
            // 
            // btnModifyLimits
            // 
            this.btnModifyLimits.Location = new System.Drawing.Point(10, 65);
            this.btnModifyLimits.Name = "btnModifyLimits";
            this.btnModifyLimits.Size = new System.Drawing.Size(144, 26);
            this.btnModifyLimits.TabIndex = 1;
            this.btnModifyLimits.Text = "Modify grid limits..";
            this.btnModifyLimits.Click += new System.EventHandler(this.btnModifyLimits_Click);
            // 
            // tbGridSpaceY
            // 
            this.tbGridSpaceY.Location = new System.Drawing.Point(230, 18);
            this.tbGridSpaceY.Name = "tbGridSpaceY";
            this.tbGridSpaceY.Size = new System.Drawing.Size(68, 22);
            this.tbGridSpaceY.TabIndex = 28;
            this.tbGridSpaceY.Validated += new System.EventHandler(this.tbGridSpaceY_Validated);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(192, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 27);
            this.label11.TabIndex = 27;
            this.label11.Text = "Y";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGridSpaceX
            // 
            this.tbGridSpaceX.Location = new System.Drawing.Point(86, 18);
            this.tbGridSpaceX.Name = "tbGridSpaceX";
            this.tbGridSpaceX.Size = new System.Drawing.Size(68, 22);
            this.tbGridSpaceX.TabIndex = 25;
            this.tbGridSpaceX.Validated += new System.EventHandler(this.tbGridSpaceX_Validated);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(10, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(76, 27);
            this.label12.TabIndex = 26;
            this.label12.Text = "Spacing  X";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbSnapBaseY);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.tbSnapBaseX);
            this.groupBox2.Controls.Add(this.tbSnapSpaceY);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.tbSnapSpaceX);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(336, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(317, 93);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Snap";
            // 
            // tbSnapBaseY
            // 
            this.tbSnapBaseY.Location = new System.Drawing.Point(230, 55);
            this.tbSnapBaseY.Name = "tbSnapBaseY";
            this.tbSnapBaseY.Size = new System.Drawing.Size(68, 22);
            this.tbSnapBaseY.TabIndex = 24;
            this.tbSnapBaseY.Validated += new System.EventHandler(this.tbSnapBaseY_Validated);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(192, 55);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 27);
            this.label10.TabIndex = 23;
            this.label10.Text = "Y";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSnapBaseX
            // 
            this.tbSnapBaseX.Location = new System.Drawing.Point(86, 55);
            this.tbSnapBaseX.Name = "tbSnapBaseX";
            this.tbSnapBaseX.Size = new System.Drawing.Size(68, 22);
            this.tbSnapBaseX.TabIndex = 22;
            this.tbSnapBaseX.Validated += new System.EventHandler(this.tbSnapBaseX_Validated);
            // 
            // tbSnapSpaceY
            // 
            this.tbSnapSpaceY.Location = new System.Drawing.Point(230, 18);
            this.tbSnapSpaceY.Name = "tbSnapSpaceY";
            this.tbSnapSpaceY.Size = new System.Drawing.Size(68, 22);
            this.tbSnapSpaceY.TabIndex = 21;
            this.tbSnapSpaceY.Validated += new System.EventHandler(this.tbSnapSpaceY_Validated);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(192, 18);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 27);
            this.label9.TabIndex = 20;
            this.label9.Text = "Y";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(10, 55);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 27);
            this.label8.TabIndex = 17;
            this.label8.Text = "Base pt  X";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSnapSpaceX
            // 
            this.tbSnapSpaceX.Location = new System.Drawing.Point(86, 18);
            this.tbSnapSpaceX.Name = "tbSnapSpaceX";
            this.tbSnapSpaceX.Size = new System.Drawing.Size(68, 22);
            this.tbSnapSpaceX.TabIndex = 15;
            this.tbSnapSpaceX.Validated += new System.EventHandler(this.tbSnapSpaceX_Validated);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 27);
            this.label7.TabIndex = 16;
            this.label7.Text = "Spacing  X";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnChangeModelBkClr);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.btnChangeRubberBandClr);
            this.groupBox1.Controls.Add(this.btnChangeOSnapClr);
            this.groupBox1.Controls.Add(this.pictureBoxRubberBand);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.pictureBoxGrip);
            this.groupBox1.Controls.Add(this.btnChangeCursorClr);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.pictureBoxCursor);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnChangeGripClr);
            this.groupBox1.Controls.Add(this.pictureBoxOSnap);
            this.groupBox1.Controls.Add(this.pictureBoxModelBk);
            this.groupBox1.Location = new System.Drawing.Point(19, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(298, 213);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Colors";
            // 
            // btnChangeModelBkClr
            // 
            this.btnChangeModelBkClr.Location = new System.Drawing.Point(125, 166);
            this.btnChangeModelBkClr.Name = "btnChangeModelBkClr";
            this.btnChangeModelBkClr.Size = new System.Drawing.Size(90, 27);
            this.btnChangeModelBkClr.TabIndex = 13;
            this.btnChangeModelBkClr.Text = "Change...";
            this.btnChangeModelBkClr.Click += new System.EventHandler(this.btnChangeModelBkClr_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(29, 166);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 27);
            this.label5.TabIndex = 12;
            this.label5.Text = "Model bk";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChangeRubberBandClr
            // 
            this.btnChangeRubberBandClr.Location = new System.Drawing.Point(125, 129);
            this.btnChangeRubberBandClr.Name = "btnChangeRubberBandClr";
            this.btnChangeRubberBandClr.Size = new System.Drawing.Size(90, 27);
            this.btnChangeRubberBandClr.TabIndex = 7;
            this.btnChangeRubberBandClr.Text = "Change...";
            this.btnChangeRubberBandClr.Click += new System.EventHandler(this.btnChangeRubberBandClr_Click);
            // 
            // btnChangeOSnapClr
            // 
            this.btnChangeOSnapClr.Location = new System.Drawing.Point(125, 92);
            this.btnChangeOSnapClr.Name = "btnChangeOSnapClr";
            this.btnChangeOSnapClr.Size = new System.Drawing.Size(90, 27);
            this.btnChangeOSnapClr.TabIndex = 6;
            this.btnChangeOSnapClr.Text = "Change...";
            this.btnChangeOSnapClr.Click += new System.EventHandler(this.btnChangeOSnapClr_Click);
            // 
            // pictureBoxRubberBand
            // 
            this.pictureBoxRubberBand.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxRubberBand.Location = new System.Drawing.Point(240, 129);
            this.pictureBoxRubberBand.Name = "pictureBoxRubberBand";
            this.pictureBoxRubberBand.Size = new System.Drawing.Size(29, 28);
            this.pictureBoxRubberBand.TabIndex = 11;
            this.pictureBoxRubberBand.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(29, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cursor";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(29, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 27);
            this.label2.TabIndex = 1;
            this.label2.Text = "Grip";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxGrip
            // 
            this.pictureBoxGrip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxGrip.Location = new System.Drawing.Point(240, 55);
            this.pictureBoxGrip.Name = "pictureBoxGrip";
            this.pictureBoxGrip.Size = new System.Drawing.Size(29, 28);
            this.pictureBoxGrip.TabIndex = 9;
            this.pictureBoxGrip.TabStop = false;
            // 
            // btnChangeCursorClr
            // 
            this.btnChangeCursorClr.Location = new System.Drawing.Point(125, 18);
            this.btnChangeCursorClr.Name = "btnChangeCursorClr";
            this.btnChangeCursorClr.Size = new System.Drawing.Size(90, 27);
            this.btnChangeCursorClr.TabIndex = 4;
            this.btnChangeCursorClr.Text = "Change...";
            this.btnChangeCursorClr.Click += new System.EventHandler(this.btnChangeCursorClr_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(29, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 27);
            this.label3.TabIndex = 2;
            this.label3.Text = "OSnap";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxCursor
            // 
            this.pictureBoxCursor.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxCursor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxCursor.Location = new System.Drawing.Point(240, 18);
            this.pictureBoxCursor.Name = "pictureBoxCursor";
            this.pictureBoxCursor.Size = new System.Drawing.Size(29, 28);
            this.pictureBoxCursor.TabIndex = 8;
            this.pictureBoxCursor.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(29, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 27);
            this.label4.TabIndex = 3;
            this.label4.Text = "Rubber band";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChangeGripClr
            // 
            this.btnChangeGripClr.Location = new System.Drawing.Point(125, 55);
            this.btnChangeGripClr.Name = "btnChangeGripClr";
            this.btnChangeGripClr.Size = new System.Drawing.Size(90, 27);
            this.btnChangeGripClr.TabIndex = 5;
            this.btnChangeGripClr.Text = "Change...";
            this.btnChangeGripClr.Click += new System.EventHandler(this.btnChangeGripClr_Click);
            // 
            // pictureBoxOSnap
            // 
            this.pictureBoxOSnap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxOSnap.Location = new System.Drawing.Point(240, 92);
            this.pictureBoxOSnap.Name = "pictureBoxOSnap";
            this.pictureBoxOSnap.Size = new System.Drawing.Size(29, 28);
            this.pictureBoxOSnap.TabIndex = 10;
            this.pictureBoxOSnap.TabStop = false;
            // 
            // pictureBoxModelBk
            // 
            this.pictureBoxModelBk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxModelBk.Location = new System.Drawing.Point(240, 166);
            this.pictureBoxModelBk.Name = "pictureBoxModelBk";
            this.pictureBoxModelBk.Size = new System.Drawing.Size(29, 28);
            this.pictureBoxModelBk.TabIndex = 13;
            this.pictureBoxModelBk.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(340, 348);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(465, 348);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(590, 348);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(90, 26);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDefaults.Location = new System.Drawing.Point(10, 348);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(90, 26);
            this.btnDefaults.TabIndex = 4;
            this.btnDefaults.Text = "Defaults";
            this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
            // 
            // Options
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(695, 394);
            this.ControlBox = false;
            this.Controls.Add(this.btnDefaults);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.tabControl1.ResumeLayout(false);
            this.displayTab.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarStatusBarCoordPrec)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optionsDs)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRubberBand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGrip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCursor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOSnap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxModelBk)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.PictureBox pictureBoxCursor;
        private System.Windows.Forms.PictureBox pictureBoxGrip;
        private System.Windows.Forms.PictureBox pictureBoxOSnap;
        private System.Windows.Forms.PictureBox pictureBoxRubberBand;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictureBoxModelBk;
        private System.Windows.Forms.Button btnChangeCursorClr;
        private System.Windows.Forms.Button btnChangeGripClr;
        private System.Windows.Forms.Button btnChangeOSnapClr;
        private System.Windows.Forms.Button btnChangeRubberBandClr;
        private System.Windows.Forms.Button btnChangeModelBkClr;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox showWcsAxisCombo;
        private GARNOTRO.Base.Drawing.VectorDrawSpecific.OptionsDs optionsDs;
        private System.Windows.Forms.TabPage displayTab;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbSnapSpaceX;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbSnapSpaceY;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbSnapBaseY;
        private System.Windows.Forms.TextBox tbSnapBaseX;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnModifyLimits;
        private System.Windows.Forms.TextBox tbGridSpaceY;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbGridSpaceX;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnDefaults;
        private System.Windows.Forms.TrackBar trackBarStatusBarCoordPrec;
        private System.Windows.Forms.TextBox tbStatusBarCoordPrecision;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.ComponentModel.Container components = null;
        #endregion
        
        /// <summary>
        /// Converts the stored color to the control's color type, shows the control's color dialog
        /// seeded with it, and converts the dialog's result back to a RenderColor.
        /// </summary>
        private RenderColor ShowColorDlg(RenderColor prevColor)
        {
            VDrawI5.vdColor vdColor = VDrawConvert.Conv(prevColor, vdpro);
            vdColor = vdpro.Utility.GetColorDlgEx(0,0,vdColor, "");
            return VDrawConvert.Conv(vdColor);
        }

        /// <summary>
        /// Pushes every value in p through its property setter so the swatches, text boxes, combo
        /// and track bar show p; each setter also writes the same value back into p. Grid limits
        /// have no control and are only reassigned.
        /// </summary>
        private void UpdateDialog()
        {
            ClrCursor = p.clrCursor;
            ClrGrip = p.clrGrip;
            ClrModelBk = p.clrModelBk;
            ClrOSnap = p.clrOSnap;
            ClrRubberBand = p.clrRubberBand;
            ShowWCSAxis = p.showWcsAxis;
            SnapSpaceX = p.snapSpaceX;
            SnapSpaceY = p.snapSpaceY;
            GridSpaceX = p.gridSpaceX;
            GridSpaceY = p.gridSpaceY;
            SnapBaseX = p.snapBaseX;
            SnapBaseY = p.snapBaseY;
            GridLimitsXYXY = p.gridLimitsXYXY;
            StatusBarCoordPrecision = p.statusBarCoordPrecision;
        }

        /// <summary>
        /// Deserializes OptionsParams from the XML stream. It returns false only for a null stream;
        /// serializer errors propagate as exceptions instead.
        /// </summary>
        private bool LoadConfig(Stream stream, ref OptionsParams options)
        {
            if (stream == null) return false;
            options = new OptionsParams();
            System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(OptionsParams));
            TextReader r = new StreamReader(stream);
            options = (OptionsParams)s.Deserialize(r);
            return true;
        }

        /// <summary>
        /// Tries three default sources in order and stops at the first that loads: a file named by
        /// the registry value, DrawingOptionsDefault.xml beside the executable, then the embedded
        /// OptionsDefault.xml. When none of them exists it returns false and leaves options
        /// untouched.
        /// </summary>
        private bool LoadDefaults(ref OptionsParams options)
        {
            // first, try to load from registry
            string xmlConfigFile = "";

            if (defaultsRegistryPath != null && defaultsRegistryKey != null)
            {
                // Any registry failure is swallowed so the file-based fallbacks still run.
                try
                {
                    using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, ""))
                    {
                        string regPath = defaultsRegistryPath;
                        using (Microsoft.Win32.RegistryKey rk = baseKey.OpenSubKey(regPath))
                        {
                            if (rk != null)
                            {
                                object obj = rk.GetValue(defaultsRegistryKey);
                                if (obj != null)
                                {
                                    xmlConfigFile = obj.ToString();
                                }
                            }
                        }
                    }
                }
                catch { }
            }


            // A registry value that names a missing file falls through to the next source instead
            // of failing.
            if (xmlConfigFile != "" && File.Exists(xmlConfigFile))
                using (FileStream fs = new FileStream(xmlConfigFile, FileMode.Open, FileAccess.Read))
                {
                    if (LoadConfig(fs, ref options) == true) return true;
                }

            // second, try to load it from XML configuration file that is in the same directory of the app
            string configFile = Path.Combine(Application.StartupPath, "DrawingOptionsDefault.xml");
            if (File.Exists(configFile))
            {
                using (FileStream fs = new FileStream(configFile, FileMode.Open, FileAccess.Read))
                {
                    if (LoadConfig(fs, ref options) == true) return true;
                }
            }

            // third, try to load it from embedded default
            {
                using (Stream s = GetXmlFromManifestResourceStream(".VectorDrawSpecific.OptionsDefault.xml"))
                {
                    if (LoadConfig(s, ref options) == true) return true;
                }
            }

            // fourth, give up
            return false;
        }

        /// <summary>
        /// Defaults are applied to the control straight away, so it is configured even when no user
        /// file exists. If OptionsFile and its directory exist and the file parses, the user's
        /// values then replace p and are applied on top. With OptionsFile null, OptionsDir is null
        /// and Directory.Exists returns false, so only the defaults apply.
        /// </summary>
        public void LoadConfig()
        {
            // first, try to load defaults
            LoadDefaults(ref p);
            p.ToVDraw(vdpro);
            // Directory where the settings file can be saved
            if (!Directory.Exists(OptionsDir)) return;
            // second, try to load from user configuration dir 
            if (!File.Exists(OptionsFile)) return;
            OptionsParams options = new OptionsParams();
            using (FileStream fs = new FileStream(OptionsFile, FileMode.Open, FileAccess.Read))
            {
                if (LoadConfig(fs, ref options) == true)
                {
                    options.ToVDraw(vdpro);
                    p = options; 
                }
            }
        }

        /// <summary>
        /// Writes p as XML to OptionsFile and creates its directory if needed; FileMode.Create
        /// overwrites any earlier file. It does nothing when no path is set.
        /// </summary>
        private void SaveConfig()
        {
            // Directory where the settings file can be saved
            if (OptionsDir == null) return;
            if (OptionsFile == null) return;
            if (!Directory.Exists(OptionsDir))Directory.CreateDirectory(OptionsDir);
            using (FileStream fs = new FileStream(OptionsFile, FileMode.Create))
            {
                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(OptionsParams));
                s.Serialize(fs, p);
            }
        }

        /// <summary>
        /// Directory part of OptionsFile; Path.GetDirectoryName gives null when OptionsFile is
        /// null.
        /// </summary>
        private string OptionsDir
        {
            get { return Path.GetDirectoryName(optionsFile); }
        }

        //
        // Public properties
        //
        public AxVDrawLib5.AxVDraw VDPro
        {
            // required to show the color selection dialog.
            set { vdpro = value; }
        }

        /// <summary>
        /// Returns the same instance the dialog edits, not a copy made here.
        /// </summary>
        public OptionsParams P
        { 
            get { return p; } 
        }

        /// <summary>
        /// Get and set the xml config file where the parameters are saved.
        /// </summary>
        public string OptionsFile
        {
            get { return optionsFile; }
            set { optionsFile = value; }
        }

        /// <summary>
        /// Read or set current cursor color
        /// </summary>
        public RenderColor ClrCursor
        {
            get { return p.clrCursor; }
            // The color setters keep p and the preview swatch in step; grip, rubber band, object
            // snap and model background follow the same pattern.
            set
            { 
                p.clrCursor = value;
                pictureBoxCursor.BackColor = System.Drawing.Color.FromArgb(value.RGB); 
            }
        }

        /// <summary>
        /// Read or set current grip color
        /// </summary>
        public RenderColor ClrGrip
        {
            get { return p.clrGrip; }
            set
            {
                p.clrGrip = value;
                pictureBoxGrip.BackColor = System.Drawing.Color.FromArgb(value.RGB);
                
            }
        }

        /// <summary>
        /// Read or set current rubber band color
        /// </summary>
        public RenderColor ClrRubberBand
        {
            get { return p.clrRubberBand; }
            set
            {
                p.clrRubberBand = value;
                pictureBoxRubberBand.BackColor = System.Drawing.Color.FromArgb(value.RGB);
                
            }
        }

        /// <summary>
        /// Read or set current object snap color
        /// </summary>
        public RenderColor ClrOSnap
        {
            get { return p.clrOSnap; }
            set
            {
                p.clrOSnap = value;
                pictureBoxOSnap.BackColor = System.Drawing.Color.FromArgb(value.RGB);
            }
        }

        /// <summary>
        /// Read or set current model background color
        /// </summary>
        public RenderColor ClrModelBk
        {
            get { return p.clrModelBk; }
            set
            {
                p.clrModelBk = value;
                pictureBoxModelBk.BackColor = System.Drawing.Color.FromArgb(value.RGB);
            }
        }

        /// <summary>
        /// Read or set ShowWCSAxis
        /// </summary>
        public int ShowWCSAxis
        {
            get { return p.ShowWcsAxis; }
            // Setting SelectedValue can raise SelectedIndexChanged, which calls this setter again
            // with the same value; that second pass selects the same item, so no further event
            // follows.
            set
            {
                p.showWcsAxis = value;
                showWcsAxisCombo.SelectedValue = value;
            }
        }

        /// <summary>
        /// Read or set snap space X
        /// </summary>
        public double SnapSpaceX
        {
            get { return p.SnapSpaceX; }
            // The text is formatted with the current culture, the same culture double.Parse uses
            // in the Validated handlers, so the value round-trips.
            set
            {
                p.snapSpaceX = value;
                tbSnapSpaceX.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set snap space Y
        /// </summary>
        public double SnapSpaceY
        {
            get { return p.SnapSpaceY; }
            set
            {
                p.snapSpaceY = value;
                tbSnapSpaceY.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set grid space X
        /// </summary>
        public double GridSpaceX
        {
            get { return p.GridSpaceX; }
            set
            {
                p.gridSpaceX = value;
                tbGridSpaceX.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set grid space Y
        /// </summary>
        public double GridSpaceY
        {
            get { return p.GridSpaceY; }
            set
            {
                p.gridSpaceY = value;
                tbGridSpaceY.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set snap base x
        /// </summary>
        public double SnapBaseX
        {
            get { return p.SnapBaseX; }
            set
            {
                p.snapBaseX = value;
                tbSnapBaseX.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set snap base y
        /// </summary>
        public double SnapBaseY
        {
            get { return p.SnapBaseY; }
            set
            {
                p.snapBaseY = value;
                tbSnapBaseY.Text = value.ToString();
            }
        }

        /// <summary>
        /// Read or set grid limits XYXY
        /// </summary>
        public double[] GridLimitsXYXY
        {
            get { return p.GridLimitsXYXY; }
            // No control shows the limits. They change only through btnModifyLimits, loaded
            // options or Defaults, and reach the control on the next Apply.
            set{ p.gridLimitsXYXY = value;}
        }

        public int StatusBarCoordPrecision
        {
            get { return p.statusBarCoordPrecision; }
            // The value must lie in the track bar's range of 0 to 6. TrackBar.Value throws
            // ArgumentOutOfRangeException otherwise, for example for a loaded precision of 7.
            set
            {
                p.statusBarCoordPrecision = value;
                trackBarStatusBarCoordPrec.Value = value;
                tbStatusBarCoordPrecision.Text = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets a windows registry path for reading default key.
        /// </summary>
        public string DefaultsRegistryPath
        {
            get { return defaultsRegistryPath; }
            set { defaultsRegistryPath = value; }
        }

        /// <summary>
        /// Gets or sets a windows registry key name for reading default keys.
        /// </summary>
        public string DefaultsRegistryKey
        {
            get { return defaultsRegistryKey; }
            set { defaultsRegistryKey = value; }
        }

        /// <summary>
        /// Applies first so the control and the saved file receive the edits, then closes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            btnApply_Click(sender, e);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Restores the snapshot from load or the last Apply. Values already pushed to the
            // control by an earlier Apply stay in the control.
            p = prevP;
            Close();
        }
        /// <summary>
        /// Each Change button sends the current color through the control's dialog and stores the
        /// result through the property, which also repaints the swatch.
        /// </summary>
        private void btnChangeCursorClr_Click(object sender, EventArgs e)
        {
            ClrCursor = ShowColorDlg(ClrCursor);
        }

        private void btnChangeGripClr_Click(object sender, EventArgs e)
        {
            ClrGrip = ShowColorDlg(ClrGrip);
        }

        private void btnChangeOSnapClr_Click(object sender, EventArgs e)
        {
            ClrOSnap = ShowColorDlg(ClrOSnap);
        }

        private void btnChangeRubberBandClr_Click(object sender, EventArgs e)
        {
            ClrRubberBand = ShowColorDlg(ClrRubberBand);
        }

        private void btnChangeModelBkClr_Click(object sender, EventArgs e)
        {
            ClrModelBk = ShowColorDlg(ClrModelBk);
        }

        private void showWcsAxisCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is the bound row's Value column, cast to int.
            ShowWCSAxis = (int)showWcsAxisCombo.SelectedValue;
        }

        private void Options_Load(object sender, EventArgs e)
        {
            // The snapshot is taken before UpdateDialog so that Cancel returns to the state the
            // dialog opened with.
            prevP = p;
            WindowXPThemeHelper.FormLoad(this);
            UpdateDialog();
        }

        /// <summary>
        /// Validated runs only when validation of the box is not cancelled. The parsed value goes
        /// through the property, which rewrites the text in its formatted form; in a culture with a
        /// dot decimal separator, "2.50" becomes "2.5".
        /// </summary>
        private void tbSnapBaseX_Validated(object sender, EventArgs e)
        {
            SnapBaseX = double.Parse(tbSnapBaseX.Text);
        }

        private void tbSnapBaseY_Validated(object sender, EventArgs e)
        {
            SnapBaseY = double.Parse(tbSnapBaseY.Text);
        }

        private void tbSnapSpaceX_Validated(object sender, EventArgs e)
        {
            SnapSpaceX = double.Parse(tbSnapSpaceX.Text);
        }

        private void tbSnapSpaceY_Validated(object sender, EventArgs e)
        {
            SnapSpaceY = double.Parse(tbSnapSpaceY.Text);
        }

        private void tbGridSpaceX_Validated(object sender, EventArgs e)
        {
            GridSpaceX = double.Parse(tbGridSpaceX.Text);
        }

        private void tbGridSpaceY_Validated(object sender, EventArgs e)
        {
            GridSpaceY = double.Parse(tbGridSpaceY.Text);
        }

        private void btnModifyLimits_Click(object sender, EventArgs e)
        {
            // Lets the user pick the grid limit rectangle in the drawing: a first point, then a
            // corner picked relative to it. A null from either pick returns early and leaves the
            // limits unchanged, and the using block still disposes the helper. For example,
            // corners (1, 2) and (5, 8) give limits {1, 2, 5, 8}.
            using (WindowHideHelper helper = new WindowHideHelper(this))
            {
                vdpro.Prompt("Choose first corner:");
                object p1 = vdpro.Utility.GetPoint();
                if (p1 == null) return;
                double[] pp1 = (double[])p1;
                object p2 = vdpro.Utility.GetCorner(pp1);
                if (p2 == null) return;
                double[] pp2 = (double[])p2;
                double[] limits = { pp1[0], pp1[1], pp2[0], pp2[1] };
                GridLimitsXYXY = limits;
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // The snapshot comes first so a later Cancel keeps these applied values; then p goes
            // to the control and is saved.
            prevP = p;
            p.ToVDraw(vdpro);
            SaveConfig();
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            // Replaces p with the first default source that loads and redisplays it. Nothing
            // reaches the control or the file until Apply or OK.
            LoadDefaults(ref p);
            UpdateDialog();
        }

        private void trackBarStatusBarCoordPrec_Scroll(object sender, EventArgs e)
        {
            // LargeChange is 1, so each keyboard or click step moves the precision by one digit
            // within 0 to 6.
            StatusBarCoordPrecision = trackBarStatusBarCoordPrec.Value;
            tbStatusBarCoordPrecision.Text = trackBarStatusBarCoordPrec.Value.ToString();
            
        }

    }
}

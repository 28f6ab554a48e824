/*
 * Dialog for setting the map-area limit on sounding searches: it picks an inner or outer search
 * type, clears the area, centres the CAD view on it, or closes so the caller can start a map pick.
 * The closing buttons record the next step in the public action field, which the caller reads once
 * the dialog is gone. OK returns DialogResult.OK and the two pick buttons return Retry. Radio
 * states are read from and written back to the shared MainForm.SearchState.AreaSelection. The
 * centre button's enabled state follows PropertyChanged events from both the temporary and the
 * committed selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VidLibNet;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class AreaSearch : System.Windows.Forms.Form
	{
		const string searchEnabledText = "Aluerajaus käytössä";
		const string searchDisabledText = "Aluerajaus poissa käytöstä";

		private System.Windows.Forms.RadioButton radioButtonInside;
		private System.Windows.Forms.RadioButton radioButtonOutside;
		private DevExpress.XtraEditors.SimpleButton buttonOK;
		private DevExpress.XtraEditors.SimpleButton buttonCoordinatesFromMap;
		private DevExpress.XtraEditors.SimpleButton buttonCenterToArea;
		private DevExpress.XtraEditors.SimpleButton buttonEmptyAreaSearches;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelAreaSelectState;
		private System.Windows.Forms.Label labelInfoText;
		private DevExpress.XtraEditors.SimpleButton buttonPolylineFromMap;

		/// <summary>
		/// Used only through guiOp, to erase the temporary area drawing and to centre the view.
		/// </summary>
		private DataHandler dh;
		/// <summary>
		/// Area picked on the map but not yet committed to MainForm.SearchState; only the
		/// DataHandler constructor creates it.
		/// </summary>
		private Cyvovo.Beldalio.NPSoundings.Common.AreaSelection temporarySelection;

		public enum Action
		{
			None,
			SelectCoordinates,
			SelectPolyline
		}

		/// <summary>
		/// Left for the caller to read after the dialog closes: None after OK, otherwise which kind
		/// of map pick to start.
		/// </summary>
		public Action action = Action.None;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaSearch));
			this.radioButtonInside = new System.Windows.Forms.RadioButton();
			this.radioButtonOutside = new System.Windows.Forms.RadioButton();
			this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
			this.buttonCoordinatesFromMap = new DevExpress.XtraEditors.SimpleButton();
			this.buttonCenterToArea = new DevExpress.XtraEditors.SimpleButton();
			this.buttonEmptyAreaSearches = new DevExpress.XtraEditors.SimpleButton();
			this.labelAreaSelectState = new System.Windows.Forms.Label();
			this.labelInfoText = new System.Windows.Forms.Label();
			this.buttonPolylineFromMap = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// radioButtonInside
			// 
			this.radioButtonInside.Location = new System.Drawing.Point(240, 8);
			this.radioButtonInside.Name = "radioButtonInside";
			this.radioButtonInside.Size = new System.Drawing.Size(72, 16);
			this.radioButtonInside.TabIndex = 5;
			this.radioButtonInside.Text = "Sisäalue";
			// 
			// radioButtonOutside
			// 
			this.radioButtonOutside.Location = new System.Drawing.Point(240, 24);
			this.radioButtonOutside.Name = "radioButtonOutside";
			this.radioButtonOutside.Size = new System.Drawing.Size(72, 16);
			this.radioButtonOutside.TabIndex = 6;
			this.radioButtonOutside.Text = "Ulkoalue";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(240, 108);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(68, 24);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCoordinatesFromMap
			// 
			this.buttonCoordinatesFromMap.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonCoordinatesFromMap.Location = new System.Drawing.Point(165, 78);
			this.buttonCoordinatesFromMap.Name = "buttonCoordinatesFromMap";
			this.buttonCoordinatesFromMap.Size = new System.Drawing.Size(143, 24);
			this.buttonCoordinatesFromMap.TabIndex = 13;
			this.buttonCoordinatesFromMap.Text = "Osoita pisteet kartalta";
			this.buttonCoordinatesFromMap.Click += new System.EventHandler(this.buttonCoordinatesFromMap_Click);
			// 
			// buttonCenterToArea
			// 
			this.buttonCenterToArea.Location = new System.Drawing.Point(12, 78);
			this.buttonCenterToArea.Name = "buttonCenterToArea";
			this.buttonCenterToArea.Size = new System.Drawing.Size(147, 24);
			this.buttonCenterToArea.TabIndex = 14;
			this.buttonCenterToArea.Text = "Kohdista rajaukseen";
			this.buttonCenterToArea.Click += new System.EventHandler(this.buttonCenterToArea_Click);
			// 
			// buttonEmptyAreaSearches
			// 
			this.buttonEmptyAreaSearches.Location = new System.Drawing.Point(240, 48);
			this.buttonEmptyAreaSearches.Name = "buttonEmptyAreaSearches";
			this.buttonEmptyAreaSearches.Size = new System.Drawing.Size(68, 24);
			this.buttonEmptyAreaSearches.TabIndex = 15;
			this.buttonEmptyAreaSearches.Text = "Tyhjennä";
			this.buttonEmptyAreaSearches.Click += new System.EventHandler(this.buttonEmptyAreaSearches_Click);
			// 
			// labelAreaSelectState
			// 
			this.labelAreaSelectState.AutoSize = true;
			this.labelAreaSelectState.Location = new System.Drawing.Point(12, 8);
			this.labelAreaSelectState.Name = "labelAreaSelectState";
			this.labelAreaSelectState.Size = new System.Drawing.Size(177, 13);
			this.labelAreaSelectState.TabIndex = 16;
			this.labelAreaSelectState.Text = "Aluerajaus aktiivinen / pois käytöstä";
			// 
			// labelInfoText
			// 
			this.labelInfoText.AutoSize = true;
			this.labelInfoText.Location = new System.Drawing.Point(12, 29);
			this.labelInfoText.MaximumSize = new System.Drawing.Size(220, 0);
			this.labelInfoText.Name = "labelInfoText";
			this.labelInfoText.Size = new System.Drawing.Size(213, 39);
			this.labelInfoText.TabIndex = 17;
			this.labelInfoText.Text = "Ohje: osoita pisteet kartalta ja paina oikeaa hiiren nappia sulkeaksesi alueen, t" +
				"ai valitse murtoviiva pohjakartalta.";
			// 
			// buttonPolylineFromMap
			// 
			this.buttonPolylineFromMap.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonPolylineFromMap.Location = new System.Drawing.Point(12, 108);
			this.buttonPolylineFromMap.Name = "buttonPolylineFromMap";
			this.buttonPolylineFromMap.Size = new System.Drawing.Size(222, 24);
			this.buttonPolylineFromMap.TabIndex = 18;
			this.buttonPolylineFromMap.Text = "Valitse murtoviiva pohjakartalta";
			this.buttonPolylineFromMap.Click += new System.EventHandler(this.buttonPolylineFromMap_Click);
			// 
			// AreaSearch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 144);
			this.Controls.Add(this.buttonPolylineFromMap);
			this.Controls.Add(this.labelInfoText);
			this.Controls.Add(this.labelAreaSelectState);
			this.Controls.Add(this.buttonEmptyAreaSearches);
			this.Controls.Add(this.buttonCenterToArea);
			this.Controls.Add(this.buttonCoordinatesFromMap);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.radioButtonOutside);
			this.Controls.Add(this.radioButtonInside);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AreaSearch";
			this.ShowInTaskbar = false;
			this.Text = "Aluerajauksen määritys";
			this.Load += new System.EventHandler(this.AreaSearch_Load);
			this.Shown += new System.EventHandler(this.AreaSearch_Shown);
			this.VisibleChanged += new System.EventHandler(this.AreaSearch_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public Cyvovo.Beldalio.NPSoundings.Common.AreaSelection TemporarySelection { get { return temporarySelection; } }

		public VidLibNet.PolyArc CurrentArea
		{
			get
			{
				// An uncommitted temporary area takes priority over the committed one; null when
				// neither holds an area.
				if(temporarySelection.Area != null) { return temporarySelection.Area; }
				if(MainForm.SearchState.AreaSelection.Area != null) { return MainForm.SearchState.AreaSelection.Area; }
				
				return null;
			}
		}

		public AreaSearch()
		{
			InitializeComponent();
		}

		public AreaSearch(ref DataHandler dh)
		{
			InitializeComponent();
			
			this.dh = dh;
			temporarySelection = new Cyvovo.Beldalio.NPSoundings.Common.AreaSelection();
			
			// One handler serves both sources, so the centre button reacts to a new temporary area
			// and to a changed committed selection alike.
			temporarySelection.PropertyChanged += 
				new System.ComponentModel.PropertyChangedEventHandler(AreaSelectionsChanged);

			MainForm.SearchState.PropertyChanged +=
				new System.ComponentModel.PropertyChangedEventHandler(AreaSelectionsChanged);

			// Called again on Shown, so the radios also reflect changes made between construction
			// and display.
			LoadValues();
		}

		public void SetStateLabel()
		{
			if(MainForm.SearchState.CoordinateSearchesClear)
			{
				labelAreaSelectState.Text = searchDisabledText;
				return;
			}
				labelAreaSelectState.Text = searchEnabledText;
		}

		public void LoadValues()
		{
			// If the stored type is neither inner nor outer, both radios stay as they were.
			if(MainForm.SearchState.AreaSelection.SearchType == Cyvovo.Beldalio.NPSoundings.Common.AreaSelection.AreaSearchType.inner)
			{
				radioButtonInside.Checked = true;
			}

			if(MainForm.SearchState.AreaSelection.SearchType == Cyvovo.Beldalio.NPSoundings.Common.AreaSelection.AreaSearchType.outer)
			{
				radioButtonOutside.Checked = true;
			}
		}

		private void SaveValues()
		{
			// With neither radio checked, the stored search type is left unchanged.
			if(radioButtonInside.Checked)
			{
				MainForm.SearchState.AreaSelection.SearchType = Cyvovo.Beldalio.NPSoundings.Common.AreaSelection.AreaSearchType.inner;
			}
			if(radioButtonOutside.Checked)
			{
				MainForm.SearchState.AreaSelection.SearchType = Cyvovo.Beldalio.NPSoundings.Common.AreaSelection.AreaSearchType.outer;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The temporary drawing goes before saving, so the CAD view does not keep a preview
			// after OK.
			dh.guiOp.EraseTemporaryAreaSelectionFromCad();

			SaveValues();
			Close();
			// The click handler finishes after Close, so action is set before the caller regains
			// control.
			action = Action.None;
		}

		private void buttonCoordinatesFromMap_Click(object sender, System.EventArgs e)
		{
			Close();
			action = Action.SelectCoordinates;
		}

		private void buttonEmptyAreaSearches_Click(object sender, System.EventArgs e)
		{
			// Clears both the committed and the temporary area, which makes CurrentArea null.
			MainForm.SearchState.ClearCoordinateSearch();
			TemporarySelection.Area = null;
			// Set directly rather than through SetStateLabel, which would read the freshly cleared
			// state.
			labelAreaSelectState.Text = searchDisabledText;
		}

		private void AreaSearch_Load(object sender, System.EventArgs e)
		{
			GARNOTRO.Base.Drawing.UI.WindowXPThemeHelper.FormLoad(this);
		}

		private void buttonCenterToArea_Click(object sender, System.EventArgs e)
		{
			PolyArc centerTo = CurrentArea;
			if(centerTo != null)
			{
				dh.guiOp.CenterImageAt(centerTo);
			}
		}

		private void AreaSearch_VisibleChanged(object sender, System.EventArgs e)
		{
			// State can change while the dialog is hidden, so the label and button are refreshed
			// each time it becomes visible.
			if(Visible)
			{
				SetStateLabel();
				SetCenterToAreaButtonState();
			}
		}

		private void AreaSelectionsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// "Area" is raised by the temporary selection and "AreaSelection" by the search state;
			// other property names are ignored.
			if(e.PropertyName == "Area" || e.PropertyName == "AreaSelection")
			{
				SetCenterToAreaButtonState();
			}
		}

		private void SetCenterToAreaButtonState()
		{
			buttonCenterToArea.Enabled = CurrentArea != null;
		}

		private void buttonPolylineFromMap_Click(object sender, System.EventArgs e)
		{
			Close();
			action = Action.SelectPolyline;
		}

		private void AreaSearch_Shown(object sender, System.EventArgs e)
		{
			LoadValues();
		}
	}
}

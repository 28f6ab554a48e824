/*
 * Exports soundings selected through the main form's search state and tree to an Infra transfer
 * file, as a five-page wizard: limits, check list, file choice, progress and finish. On load, Init
 * builds the internal database once through TransferFileWriter.StartTransfer and then copies the
 * project's coordinate and height systems into it. The pages share idb, sts and the Infra version
 * stored in sts.InfraTransferMap. The write runs on a worker delegate while the UI thread keeps
 * pumping messages, and the stop flag and error text carry the outcome to the finish page. When a
 * target file is passed in, the page handlers call Next themselves, so the wizard runs from start
 * to end without input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using GARNOTRO.Base.Drawing.UI;
using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundingsEditor.Gui.Wizard;
using MWA.Progress;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class TranferFileWriterWizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built lazily by Prepare, where null means not yet built; returning to the first page
		/// resets it to null so it is rebuilt from the current search state.
		/// </summary>
		private Cyvovo.Beldalio.NPSoundings.Common.InternalDatabase idb;
		/// <summary>
		/// Taken from the data handler; its InfraTransferMap.CurrentInfraVersion is the output
		/// version used by the page checks and by the writer.
		/// </summary>
		private Cyvovo.Beldalio.NPSoundings.Common.SoundingTypeSelector sts;
		private DataHandler dh;
		private Cyvovo.Beldalio.NPSoundings.Common.TransferFileWriter tfw;
		
		/// <summary>
		/// Passed unchanged to StartTransfer when Prepare runs during Load, so it must be assigned
		/// before the form is shown.
		/// </summary>
		public IProgressCallback callback;
		String transferFile;		
		String error;
		/// <summary>
		/// Set by the stop button; its negation is returned to the writer from each progress
		/// report.
		/// </summary>
		Boolean stopTransfer;
		/// <summary>
		/// Starts true and is cleared only when writing the file throws.
		/// </summary>
		Boolean success = true;
		String project = ""; 
		/// <summary>
		/// True when the constructor got a target file; the page handlers then advance the wizard
		/// on their own.
		/// </summary>
		Boolean bAutomate;
		private Gui.Wizard.Wizard wizard1;
		private Gui.Wizard.Header header1;
		private DevExpress.XtraGrid.GridControl gcDrillings;
		private DevExpress.XtraGrid.Views.Grid.GridView gvDrillings;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnPtunnus;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnX;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnY;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnZ;
		private Gui.Wizard.Header header2;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.TextEdit teTransferFile;
		private DevExpress.XtraEditors.SimpleButton btnBrowse;
		private Gui.Wizard.Header header3;
		private Gui.Wizard.WizardPage wizardPage4;
		private Gui.Wizard.WizardPage wpFinish;
		private Gui.Wizard.WizardPage wpTransferProgress;
		private Gui.Wizard.WizardPage wpCheckDrillings;
		private Gui.Wizard.InfoContainer infoContainer1;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private Gui.Wizard.WizardPage wpTransferFileSelection;
		private DevExpress.XtraEditors.ProgressBarControl progressBarTransferWrite;
		private DevExpress.XtraEditors.SimpleButton btnStopTransfer;
		private System.Windows.Forms.Label label1;
		private Gui.Wizard.WizardPage wpCurrentLimits;
		private System.Windows.Forms.Label labelSelectedDrillingTypes;
		private System.Windows.Forms.Label labelAreaLimits;
		private Gui.Wizard.Header headerLimits;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndType;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnInspectionDate;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSelected;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnProject;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnInspectionType;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditInfraVersion;
		private System.Windows.Forms.Label labelInfraVersion;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = new Container();

		/// <summary>
		/// Only builds the controls; dh, sts and tfw are assigned only by the other constructor.
		/// </summary>
		public TranferFileWriterWizard()
		{
			InitializeComponent();
		}

		public TranferFileWriterWizard(Cyvovo.Beldalio.NPSoundings.Common.OracleLink oraceLink, DataHandler dataHandler, String databaseVersion, String toFile=null)
		{
			// transferFile is set before the controls exist; SetFile copies it into the text box
			// later, during Load.
			bAutomate = (toFile != null);
			if (bAutomate)
				transferFile = toFile;

			InitializeComponent();			
			
			dh = dataHandler;
			sts = dh.soundingTypeSelector;
			tfw = new TransferFileWriter();
			// sts is assigned above, so the selection-change handler, which writes into sts, has
			// it when Text changes here. The versions are compared as strings, so "18.00.20" adds
			// and selects 2.3 (index 4), while "18.00.13" leaves the four designer items with 2.2
			// as the default.
			if (String.Compare(databaseVersion, "18.00.14") >= 0)
			{
				comboBoxEditInfraVersion.Properties.Items.Add("2.3");
				comboBoxEditInfraVersion.Text = "2.3";
			}
		}
		
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.Title = "Tallenna siirtotiedosto";
			String versionString = "";
			// The filter caption shows the version currently chosen on the first page.
			versionString = TransferFileDataLink.VersionToString(sts.InfraTransferMap.CurrentInfraVersion);
			dlg.Filter = "Infra -pohjatutkimustiedosto " + versionString + " (*.npinf)|*.npinf";
			dlg.FilterIndex = 0;
			
			// Cancelling the dialog keeps any earlier file choice.
			if (dh.topMostDisabler.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK)
				return;

			SetFile(dlg.FileName);
		}
		
		/// <summary>
		/// The text box shows only the file name and the tooltip shows the full path, while
		/// transferFile keeps the full path for the writer; any validation error left on the box is
		/// cleared.
		/// </summary>
		void SetFile(String filename)
		{
			teTransferFile.Text = System.IO.Path.GetFileName(filename);
			errorProvider1.SetError(teTransferFile, "");
			teTransferFile.ToolTip = filename;
			transferFile = filename;
		}

		private delegate void FuncToCall();

		/// <summary>
		/// BeginInvoke runs the delegate on a pool thread while this loop pumps UI messages every
		/// 50 ms. This lets the progress updates posted by the worker and clicks on the stop button
		/// be handled. EndInvoke rethrows any exception from the worker, which the caller's catch
		/// depends on.
		/// </summary>
		private void WaitForCompletion(FuncToCall func)
		{
			IAsyncResult result = func.BeginInvoke(null, null);
			while (result.IsCompleted == false)
			{	
				lock (this)
				{
					System.Windows.Forms.Application.DoEvents();
				}
				Thread.Sleep(50);
			}
			func.EndInvoke(result);
		}

		/// <summary>
		/// Navigation is locked while writing. On an exception, the message is kept and the wizard
		/// jumps to the finish page; otherwise Cancel is re-enabled and Next moves on to wpFinish,
		/// the page after this one.
		/// </summary>
		private void wpTransferProgress_ShowFromNext(object sender, System.EventArgs e)
		{
			wizard1.CancelEnabled = false;
			wizard1.BackEnabled = false;
			wizard1.NextEnabled = false;

			try {
					WaitForCompletion(new FuncToCall(WriteTransferFile));
			} catch (Exception ex) {
				success = false;
				error = ex.Message;
				wizard1.NextTo(wpFinish);
				return;
			}

			wizard1.CancelEnabled = true;
			wizard1.Next();
		}
		
		/// <summary>
		/// Runs on the worker thread, so the only UI work here is through the progress delegate,
		/// which marshals itself.
		/// </summary>
		private void WriteTransferFile()
		{
			Cyvovo.Beldalio.NPSoundings.Common.TransferFileWriter.WriteInfraFile(
				idb,
				idb.GetIdbLocationRowPacketsToBeTransferred(),
				transferFile,
				sts,
				new Cyvovo.Beldalio.NPSoundings.Common.TransferFileWriter.OutputWriterWriteOutProgressEventDelegate(outputWriter_WriteOutProgressEvent)
			);
		}

		private void wpFinish_ShowFromNext(object sender, System.EventArgs e)
		{
			wizard1.CancelEnabled = false;
			wizard1.BackEnabled = false;

			// The stop flag takes priority over success, so an interrupted run never reports a
			// count; the count is read again from idb.
			if (stopTransfer)
				label1.Text = "Tiedonsiirto keskeytetty.";
			else if (success)
				label1.Text = "Siirretty " + idb.GetIdbLocationRowPacketsToBeTransferred().Count + " tutkimusta tiedostoon.";
			else
				label1.Text = "Tiedonsiirrossa oli virheitä.\n\n" +
					"Virheilmoitus:\n" +
					error;

			Size = new System.Drawing.Size(640, 400);
		}

		/// <summary>
		/// Returns true only when no file has been chosen; the read-only box is filled only through
		/// SetFile.
		/// </summary>
		private Boolean HasErrorsTransferFileSelection()
		{
			errorProvider1.SetError(teTransferFile, "");
			bool hasErrors = false;

			if (teTransferFile.Text == "")
			{
				errorProvider1.SetError(teTransferFile, "Valitse kirjoitettava siirtotiedosto.");
				hasErrors = true;
			}
			return hasErrors;
		}

		private void wpTransferFileSelection_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			// Setting e.Page to the current page keeps the wizard on it.
			if (HasErrorsTransferFileSelection())
				e.Page = wpTransferFileSelection;
		}

		private void TranferFileWriterWizard_Load(object sender, System.EventArgs e)
		{
			Init();
			// In automatic mode the stored path is shown and Next starts the chain of ShowFromNext
			// handlers that carry the wizard to the progress page.
			if (bAutomate)
			{
				SetFile(transferFile);
				wizard1.Next();
			}
		}

		/// <summary>
		/// Builds idb only when it is null and returns false when StartTransfer yields none. The
		/// station list comes from the tree and the sounding types from MainForm.SearchState.
		/// </summary>
		public Boolean Prepare()
		{
			if (idb == null)
			{
				project = dh.GetMainForm().lastProject;
				List<String> snrList = GetSnrList(dh);
				// Index 0 maps to inf10 and 1 to inf20; from 2 on, enum values are counted up from
				// inf21, e.g. index 3 ("2.2") gives inf21+1 and index 4 ("2.3") gives inf21+2.
				// This relies on the enum order matching the combo items.
				if (comboBoxEditInfraVersion.SelectedIndex == 0) sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf10;
				else if (comboBoxEditInfraVersion.SelectedIndex == 1) sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf20;
				else sts.InfraTransferMap.CurrentInfraVersion = (TransferFileDataLink.InfraVersion)(comboBoxEditInfraVersion.SelectedIndex - 2 + (int)TransferFileDataLink.InfraVersion.inf21);
				idb = tfw.StartTransfer(project,
					snrList,
					new List<String>(MainForm.SearchState.SearchSoundingTypes),
					sts, 
					callback);

				if (idb == null)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The labels are set first so they reflect the search state even if Prepare fails; on
		/// failure the form is disposed and project data is not applied.
		/// </summary>
		void Init()
		{
			WindowXPThemeHelper.FormLoad(this);

			SetAreaSelectionLabel();
			SetDrillingTypeLabel();
			
			if (!Prepare())
			{	
				Dispose();
				return;
			}

			PrepareIdbForTransfer(idb, sts, project);
		}

		/// <summary>
		/// Only raises the flag; the writer sees it at its next progress report.
		/// </summary>
		private void btnStop_Click(object sender, System.EventArgs e)
		{
			btnStopTransfer.Text = "Odota..";
			btnStopTransfer.Enabled = false;
			stopTransfer = true;
		}

		/// <summary>
		/// When called from the worker, it posts itself to the UI thread and returns the stop flag
		/// at once without waiting. On the UI thread, e.g. cur 5 and total 20 set Maximum to 20
		/// once and Position to 5.
		/// </summary>
		private bool outputWriter_WriteOutProgressEvent(int cur, int total)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Func<int, int, bool>(outputWriter_WriteOutProgressEvent), cur, total);
				return !stopTransfer;
			}
			lock (this)
			{
				if (progressBarTransferWrite.Properties.Maximum != total)
					progressBarTransferWrite.Properties.Maximum = total;

				progressBarTransferWrite.Position = cur;
			}
			
			return !stopTransfer;
		}

		/// <summary>
		/// Adds one line per active restriction, joined with "\n"; when the coordinate search is
		/// clear the text starts with an empty line.
		/// </summary>
		private void SetAreaSelectionLabel()
		{
			string label;
			if (MainForm.SearchState.CoordinateSearchesClear)
				label = "";
			else
				label = "Aluerajaus on aktiivinen";
			MainForm mf = dh.GetMainForm();
			if (!String.IsNullOrEmpty(MainForm.SearchState.ReferenceWork))
				label = label + "\n" + "Työnumerorajaus on aktiivinen";
			if (!String.IsNullOrEmpty(MainForm.SearchState.LocationId))
				label = label + "\n" + "Pistetunnusrajaus on aktiivinen";
			if (!String.IsNullOrEmpty(MainForm.SearchState.Snr))
				label = label + "\n" + "Sijaintinumerorajaus on aktiivinen";
			if (!String.IsNullOrEmpty(MainForm.SearchState.Project))
				label = label + "\n" + "Projektirajaus on aktiivinen";
			if (!String.IsNullOrEmpty(MainForm.SearchState.Meta))
				label = label + "\n" + "Metatietorajaus on aktiivinen";
			if ((!MainForm.SearchState.Interval.dt1Null) ||
				(!MainForm.SearchState.Interval.dt2Null))
				label = label + "\n" + "Päivämäärärajaus on aktiivinen";
			
			labelAreaLimits.Text = label;
		}

		private void SetDrillingTypeLabel()
		{
			String typeLabels = "Valitut tutkimuslajit:\n";
			// "kaikki" replaces the list when every type is checked. Otherwise each key is shown
			// through sts.Labels, the "soundingless" key gets its own text, and other keys are
			// shown as they are.
			if (SelectDrillingTypesForm.AreAllChecked(dh.soundingTypeSelector, MainForm.SearchState))
				typeLabels = typeLabels + "kaikki";
			else
				foreach (string str in MainForm.SearchState.SearchSoundingTypes)
					if (sts.Labels.ContainsKey(str))
						typeLabels = typeLabels + sts.Labels[str] + Environment.NewLine;
					else if (str == "soundingless")
						typeLabels = typeLabels + "Kairauksettomat" + Environment.NewLine;
					else
						typeLabels = typeLabels + str + Environment.NewLine;
			labelSelectedDrillingTypes.Text = typeLabels;
		}

		/// <summary>
		/// Going back to the first page rebuilds idb. Prepare resets the version from the combo, so
		/// the earlier value is saved and put back.
		/// </summary>
		private void wpCurrentLimits_ShowFromBack(object sender, System.EventArgs e)
		{
			TransferFileDataLink.InfraVersion prev = sts.InfraTransferMap.CurrentInfraVersion;
			idb = null;
			Init();
			sts.InfraTransferMap.CurrentInfraVersion = prev;
		}

		private void comboBoxEditInfraVersion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The same index-to-version mapping as in Prepare.
			if (comboBoxEditInfraVersion.SelectedIndex == 0) sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf10;
			else if (comboBoxEditInfraVersion.SelectedIndex == 1) sts.InfraTransferMap.CurrentInfraVersion = TransferFileDataLink.InfraVersion.inf20;
			else sts.InfraTransferMap.CurrentInfraVersion = (TransferFileDataLink.InfraVersion)(comboBoxEditInfraVersion.SelectedIndex - 2 + (int)TransferFileDataLink.InfraVersion.inf21);
		}
		
		private void wpCheckDrillings_ShowFromNext(object sender, System.EventArgs e)
		{
			List<IdbLocationRowPacket> rejectedPackets = new List<IdbLocationRowPacket>();
			// The packets are first re-marked for the chosen version. Unsupported ones are
			// deselected and given a row error, then merged into the same table so they appear in
			// the grid next to the transferable ones.
			idb.ReIndexSupportedInSelectedInfraVersion(sts.InfraTransferMap.CurrentInfraVersion);
			
			foreach (IdbLocationRowPacket rp in idb.LocationRowPackets)
			{
				if (!rp.SupportedInSelectedInfraVersion)
				{
					rp.CheckedInspectionAlreadyExists = true;
					rp.SelectedForTransfer = false;
					rp.RowError = "Tutkimustapaa ei tueta valitussa Infra -pohjatutkimusformaatin versiossa";
					rejectedPackets.Add(rp);
				}
			}
			Cyvovo.Beldalio.NPSoundings.Common.InternalDatabase.InfraTransferDataTable dt = idb.LocationRowPacketsToDataTable(idb.GetIdbLocationRowPacketsToBeTransferred(), false);
			dt.Merge(idb.LocationRowPacketsToDataTable(rejectedPackets, false));
			// Every row gets the current project name for the grid's Project column, which is also
			// the first sort key.
			dt.Columns.Add("Project");

			for (int i = 0; i < dt.Rows.Count; i++)
				dt.Rows[i]["Project"] = project;

			gcDrillings.DataSource = dt;
			if (bAutomate)
				wizard1.Next();
		}

		private void wpCurrentLimits_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			// Only versions 1.0 and 2.0 raise a warning; navigation is never blocked here.
			if (sts.InfraTransferMap.CurrentInfraVersion == TransferFileDataLink.InfraVersion.inf10)
			{
				String messageText = "";
				messageText += "Siirrettäessä tutkimustietoja tietokannasta Infra -pohjatutkimusformaatin versioon ";
				messageText += "1.0 saattaa osa tietosisällöstä jäädä siirtymättä, koska tietokannan tietosisältö on ";
				messageText += "laajempi kuin siirtotiedoston. Tulostiedosto on syytä tarkastaa huolellisesti.";
				MessageBox.Show(messageText, "Infra -pohjatutkimusformaatti v1.0");
			}
			if (sts.InfraTransferMap.CurrentInfraVersion == TransferFileDataLink.InfraVersion.inf20)
			{
				String messageText = "";
				messageText += "Siirrettäessä tutkimustietoja tietokannasta Infra -pohjatutkimusformaatin versioon ";
				messageText += "2.0 saattaa osa tietosisällöstä jäädä siirtymättä, koska tietokannan tietosisältö on ";
				messageText += "laajempi kuin siirtotiedoston. Tulostiedosto on syytä tarkastaa huolellisesti.";
				MessageBox.Show(messageText, "Infra -pohjatutkimusformaatti v2.0");
			}
		}

		private void wpTransferFileSelection_ShowFromNext(object sender, System.EventArgs e)
		{
			if (bAutomate)
				wizard1.Next();
		}

		/// <summary>
		/// With ignoreNoSelection and no selected node, it returns an empty list. Otherwise a node
		/// at tree level 2 climbs one step and one at level 3 climbs two, reaching the node whose
		/// children are studies; each child's tag supplies one LocationName.
		/// </summary>
		public static List<String> GetSnrList(DataHandler dh, bool ignoreNoSelection = false) {
			var snrs = new List<string>();

			var tNode = dh.GetMainForm().mainTree.SelectedNode;
			if (tNode == null && ignoreNoSelection)
				return snrs;

			if (dh.TreeLevelIs(2))
				tNode = tNode.Parent;
			if (dh.TreeLevelIs(3))
				tNode = tNode.Parent.Parent;
			foreach (TreeNode studyNode in tNode.Nodes) {
				LocationTreeTagObject studyObj = studyNode.Tag as LocationTreeTagObject;
				snrs.Add(studyObj.LocationName);
			}

			return snrs;
		}

		public static void PrepareIdbForTransfer(InternalDatabase idb, SoundingTypeSelector sts, String project)
		{
			// Single quotes are doubled for the DataTable.Select expression, e.g. A'B becomes
			// 'A''B', and a null project matches ''. Only the first matching row is used.
			DataRow[] projectRows = sts.DataSet.Tables["SO_PROJECT"].Select("projtunnus = '" + (project ?? "").Replace("'", "''") + "'");
			DataRow drProject = projectRows.Length > 0 ? projectRows[0] : null;

			if (drProject != null) {
				String coordinateSystem = drProject["KOORDJARJ"].ToString();
				// Empty coordinate or height system values leave idb's current names in place.
				if (coordinateSystem != "")
					idb.CoordinateSystemName = coordinateSystem;

				String heightSystem = drProject["KORKEUSJARJ"].ToString();
				if (heightSystem != "")
					idb.HeightSystemName = heightSystem;
			}
			// Spaces in the application name become underscores, e.g. "A B" gives "A_B".
			idb.ProgramName = VersionInfo.AppName.Replace(" ", "_");
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranferFileWriterWizard));
			this.wizard1 = new Gui.Wizard.Wizard();
			this.wpCurrentLimits = new Gui.Wizard.WizardPage();
			this.labelInfraVersion = new System.Windows.Forms.Label();
			this.comboBoxEditInfraVersion = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelSelectedDrillingTypes = new System.Windows.Forms.Label();
			this.labelAreaLimits = new System.Windows.Forms.Label();
			this.headerLimits = new Gui.Wizard.Header();
			this.wpFinish = new Gui.Wizard.WizardPage();
			this.infoContainer1 = new Gui.Wizard.InfoContainer();
			this.label1 = new System.Windows.Forms.Label();
			this.wizardPage4 = new Gui.Wizard.WizardPage();
			this.wpTransferProgress = new Gui.Wizard.WizardPage();
			this.btnStopTransfer = new DevExpress.XtraEditors.SimpleButton();
			this.progressBarTransferWrite = new DevExpress.XtraEditors.ProgressBarControl();
			this.header3 = new Gui.Wizard.Header();
			this.wpTransferFileSelection = new Gui.Wizard.WizardPage();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.teTransferFile = new DevExpress.XtraEditors.TextEdit();
			this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.header2 = new Gui.Wizard.Header();
			this.wpCheckDrillings = new Gui.Wizard.WizardPage();
			this.gcDrillings = new DevExpress.XtraGrid.GridControl();
			this.gvDrillings = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnProject = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnInspectionType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnPtunnus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnX = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnY = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnZ = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnEndType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnInspectionDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSelected = new DevExpress.XtraGrid.Columns.GridColumn();
			this.header1 = new Gui.Wizard.Header();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.wizard1.SuspendLayout();
			this.wpCurrentLimits.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditInfraVersion.Properties)).BeginInit();
			this.wpFinish.SuspendLayout();
			this.infoContainer1.SuspendLayout();
			this.wpTransferProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBarTransferWrite.Properties)).BeginInit();
			this.wpTransferFileSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teTransferFile.Properties)).BeginInit();
			this.wpCheckDrillings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcDrillings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvDrillings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// wizard1
			// 
			this.wizard1.Controls.Add(this.wpCurrentLimits);
			this.wizard1.Controls.Add(this.wpFinish);
			this.wizard1.Controls.Add(this.wizardPage4);
			this.wizard1.Controls.Add(this.wpTransferProgress);
			this.wizard1.Controls.Add(this.wpTransferFileSelection);
			this.wizard1.Controls.Add(this.wpCheckDrillings);
			this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizard1.Location = new System.Drawing.Point(0, 0);
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new Gui.Wizard.WizardPage[] {
																		this.wpCurrentLimits,
																		this.wpCheckDrillings,
																		this.wpTransferFileSelection,
																		this.wpTransferProgress,
																		this.wpFinish});
			this.wizard1.Size = new System.Drawing.Size(696, 374);
			this.wizard1.TabIndex = 0;
			// 
			// wpCurrentLimits
			// 
			this.wpCurrentLimits.Controls.Add(this.labelInfraVersion);
			this.wpCurrentLimits.Controls.Add(this.comboBoxEditInfraVersion);
			this.wpCurrentLimits.Controls.Add(this.labelSelectedDrillingTypes);
			this.wpCurrentLimits.Controls.Add(this.labelAreaLimits);
			this.wpCurrentLimits.Controls.Add(this.headerLimits);
			this.wpCurrentLimits.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpCurrentLimits.IsFinishPage = false;
			this.wpCurrentLimits.Location = new System.Drawing.Point(0, 0);
			this.wpCurrentLimits.Name = "wpCurrentLimits";
			this.wpCurrentLimits.Size = new System.Drawing.Size(696, 326);
			this.wpCurrentLimits.TabIndex = 6;
			this.wpCurrentLimits.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wpCurrentLimits_CloseFromNext);
			this.wpCurrentLimits.ShowFromBack += new System.EventHandler(this.wpCurrentLimits_ShowFromBack);
			// 
			// labelInfraVersion
			// 
			this.labelInfraVersion.AutoSize = true;
			this.labelInfraVersion.Location = new System.Drawing.Point(12, 181);
			this.labelInfraVersion.Name = "labelInfraVersion";
			this.labelInfraVersion.Size = new System.Drawing.Size(183, 13);
			this.labelInfraVersion.TabIndex = 5;
			this.labelInfraVersion.Text = "Infra -pohjatutkimusformaatin versio";
			// 
			// comboBoxEditInfraVersion
			// 
			this.comboBoxEditInfraVersion.EditValue = "2.2";
			this.comboBoxEditInfraVersion.Location = new System.Drawing.Point(209, 178);
			this.comboBoxEditInfraVersion.Name = "comboBoxEditInfraVersion";
			this.comboBoxEditInfraVersion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																																																new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.comboBoxEditInfraVersion.Properties.Items.AddRange(new object[] {
																																									 "1.0",
																																									 "2.0",
																																									 "2.1",
																																									 "2.2"});
			this.comboBoxEditInfraVersion.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEditInfraVersion.Size = new System.Drawing.Size(100, 20);
			this.comboBoxEditInfraVersion.TabIndex = 4;
			this.comboBoxEditInfraVersion.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditInfraVersion_SelectedIndexChanged);
			// 
			// labelSelectedDrillingTypes
			// 
			this.labelSelectedDrillingTypes.AutoSize = true;
			this.labelSelectedDrillingTypes.Location = new System.Drawing.Point(332, 80);
			this.labelSelectedDrillingTypes.Name = "labelSelectedDrillingTypes";
			this.labelSelectedDrillingTypes.Size = new System.Drawing.Size(97, 13);
			this.labelSelectedDrillingTypes.TabIndex = 3;
			this.labelSelectedDrillingTypes.Text = "Valitut tutkimuslajit";
			// 
			// labelAreaLimits
			// 
			this.labelAreaLimits.AutoSize = true;
			this.labelAreaLimits.Location = new System.Drawing.Point(12, 80);
			this.labelAreaLimits.Name = "labelAreaLimits";
			this.labelAreaLimits.Size = new System.Drawing.Size(204, 13);
			this.labelAreaLimits.TabIndex = 2;
			this.labelAreaLimits.Text = "Aluerajaus on aktiivinen / ei ole aktiivinen";
			// 
			// headerLimits
			// 
			this.headerLimits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLimits.BackColor = System.Drawing.SystemColors.Control;
			this.headerLimits.CausesValidation = false;
			this.headerLimits.Description = resources.GetString("headerLimits.Description");
			this.headerLimits.Image = ((System.Drawing.Image)(resources.GetObject("headerLimits.Image")));
			this.headerLimits.Location = new System.Drawing.Point(0, 3);
			this.headerLimits.Name = "headerLimits";
			this.headerLimits.Size = new System.Drawing.Size(696, 64);
			this.headerLimits.TabIndex = 1;
			this.headerLimits.Title = "Hakurajaukset ja versiotiedot";
			// 
			// wpFinish
			// 
			this.wpFinish.Controls.Add(this.infoContainer1);
			this.wpFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpFinish.IsFinishPage = true;
			this.wpFinish.Location = new System.Drawing.Point(0, 0);
			this.wpFinish.Name = "wpFinish";
			this.wpFinish.Size = new System.Drawing.Size(696, 326);
			this.wpFinish.TabIndex = 5;
			this.wpFinish.ShowFromNext += new System.EventHandler(this.wpFinish_ShowFromNext);
			// 
			// infoContainer1
			// 
			this.infoContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoContainer1.BackColor = System.Drawing.Color.White;
			this.infoContainer1.Controls.Add(this.label1);
			this.infoContainer1.Image = ((System.Drawing.Image)(resources.GetObject("infoContainer1.Image")));
			this.infoContainer1.Location = new System.Drawing.Point(0, 0);
			this.infoContainer1.Name = "infoContainer1";
			this.infoContainer1.PageTitle = "Tiedonsiirto valmis";
			this.infoContainer1.Size = new System.Drawing.Size(696, 328);
			this.infoContainer1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(176, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(448, 248);
			this.label1.TabIndex = 8;
			// 
			// wizardPage4
			// 
			this.wizardPage4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizardPage4.IsFinishPage = false;
			this.wizardPage4.Location = new System.Drawing.Point(0, 0);
			this.wizardPage4.Name = "wizardPage4";
			this.wizardPage4.Size = new System.Drawing.Size(696, 374);
			this.wizardPage4.TabIndex = 4;
			// 
			// wpTransferProgress
			// 
			this.wpTransferProgress.Controls.Add(this.btnStopTransfer);
			this.wpTransferProgress.Controls.Add(this.progressBarTransferWrite);
			this.wpTransferProgress.Controls.Add(this.header3);
			this.wpTransferProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpTransferProgress.IsFinishPage = false;
			this.wpTransferProgress.Location = new System.Drawing.Point(0, 0);
			this.wpTransferProgress.Name = "wpTransferProgress";
			this.wpTransferProgress.Size = new System.Drawing.Size(696, 326);
			this.wpTransferProgress.TabIndex = 3;
			this.wpTransferProgress.ShowFromNext += new System.EventHandler(this.wpTransferProgress_ShowFromNext);
			// 
			// btnStopTransfer
			// 
			this.btnStopTransfer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnStopTransfer.Location = new System.Drawing.Point(600, 280);
			this.btnStopTransfer.Name = "btnStopTransfer";
			this.btnStopTransfer.Size = new System.Drawing.Size(75, 23);
			this.btnStopTransfer.TabIndex = 4;
			this.btnStopTransfer.Text = "Keskeytä";
			this.btnStopTransfer.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// progressBarTransferWrite
			// 
			this.progressBarTransferWrite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBarTransferWrite.Location = new System.Drawing.Point(24, 280);
			this.progressBarTransferWrite.Name = "progressBarTransferWrite";
			this.progressBarTransferWrite.Properties.ShowTitle = true;
			this.progressBarTransferWrite.Size = new System.Drawing.Size(560, 24);
			this.progressBarTransferWrite.TabIndex = 3;
			// 
			// header3
			// 
			this.header3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.header3.BackColor = System.Drawing.SystemColors.Control;
			this.header3.CausesValidation = false;
			this.header3.Description = "Odota hetkinen..";
			this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
			this.header3.Location = new System.Drawing.Point(0, 0);
			this.header3.Name = "header3";
			this.header3.Size = new System.Drawing.Size(696, 64);
			this.header3.TabIndex = 2;
			this.header3.Title = "Siirretään tutkimuksia";
			// 
			// wpTransferFileSelection
			// 
			this.wpTransferFileSelection.Controls.Add(this.groupControl2);
			this.wpTransferFileSelection.Controls.Add(this.header2);
			this.wpTransferFileSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpTransferFileSelection.IsFinishPage = false;
			this.wpTransferFileSelection.Location = new System.Drawing.Point(0, 0);
			this.wpTransferFileSelection.Name = "wpTransferFileSelection";
			this.wpTransferFileSelection.Size = new System.Drawing.Size(696, 326);
			this.wpTransferFileSelection.TabIndex = 2;
			this.wpTransferFileSelection.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wpTransferFileSelection_CloseFromNext);
			this.wpTransferFileSelection.ShowFromNext += new System.EventHandler(this.wpTransferFileSelection_ShowFromNext);
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.teTransferFile);
			this.groupControl2.Controls.Add(this.btnBrowse);
			this.groupControl2.Location = new System.Drawing.Point(8, 72);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(336, 72);
			this.groupControl2.TabIndex = 6;
			this.groupControl2.Text = "Siirtotiedosto";
			// 
			// teTransferFile
			// 
			this.teTransferFile.EditValue = "";
			this.teTransferFile.Location = new System.Drawing.Point(88, 32);
			this.teTransferFile.Name = "teTransferFile";
			this.teTransferFile.Properties.ReadOnly = true;
			this.teTransferFile.Size = new System.Drawing.Size(208, 20);
			this.teTransferFile.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(8, 32);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(64, 23);
			this.btnBrowse.TabIndex = 3;
			this.btnBrowse.Text = "Selaa..";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// header2
			// 
			this.header2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.header2.BackColor = System.Drawing.SystemColors.Control;
			this.header2.CausesValidation = false;
			this.header2.Description = "Valitse kirjoitettava siirtotiedosto ja aloita siirto painamalla \"Seuraava\".";
			this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
			this.header2.Location = new System.Drawing.Point(0, 0);
			this.header2.Name = "header2";
			this.header2.Size = new System.Drawing.Size(696, 64);
			this.header2.TabIndex = 1;
			this.header2.Title = "Siirtotiedosto";
			// 
			// wpCheckDrillings
			// 
			this.wpCheckDrillings.Controls.Add(this.gcDrillings);
			this.wpCheckDrillings.Controls.Add(this.header1);
			this.wpCheckDrillings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpCheckDrillings.IsFinishPage = false;
			this.wpCheckDrillings.Location = new System.Drawing.Point(0, 0);
			this.wpCheckDrillings.Name = "wpCheckDrillings";
			this.wpCheckDrillings.Size = new System.Drawing.Size(696, 326);
			this.wpCheckDrillings.TabIndex = 1;
			this.wpCheckDrillings.ShowFromNext += new System.EventHandler(this.wpCheckDrillings_ShowFromNext);
			// 
			// gcDrillings
			// 
			this.gcDrillings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gcDrillings.Location = new System.Drawing.Point(8, 72);
			this.gcDrillings.MainView = this.gvDrillings;
			this.gcDrillings.Name = "gcDrillings";
			this.gcDrillings.Size = new System.Drawing.Size(672, 240);
			this.gcDrillings.TabIndex = 2;
			this.gcDrillings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																																																 this.gvDrillings});
			// 
			// gvDrillings
			// 
			this.gvDrillings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																																												 this.gridColumnProject,
																																												 this.gridColumnInspectionType,
																																												 this.gridColumnPtunnus,
																																												 this.gridColumnX,
																																												 this.gridColumnY,
																																												 this.gridColumnZ,
																																												 this.gridColumnEndType,
																																												 this.gridColumnInspectionDate,
																																												 this.gridColumnSelected});
			this.gvDrillings.GridControl = this.gcDrillings;
			this.gvDrillings.Name = "gvDrillings";
			this.gvDrillings.OptionsCustomization.AllowColumnMoving = false;
			this.gvDrillings.OptionsCustomization.AllowFilter = false;
			this.gvDrillings.OptionsCustomization.AllowGroup = false;
			this.gvDrillings.OptionsMenu.EnableColumnMenu = false;
			this.gvDrillings.OptionsMenu.EnableFooterMenu = false;
			this.gvDrillings.OptionsMenu.EnableGroupPanelMenu = false;
			this.gvDrillings.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gvDrillings.OptionsSelection.MultiSelect = true;
			this.gvDrillings.OptionsView.ShowGroupPanel = false;
			this.gvDrillings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
																																																new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnProject, DevExpress.Data.ColumnSortOrder.Ascending),
																																																new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnInspectionType, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// gridColumnProject
			// 
			this.gridColumnProject.Caption = "Projekti";
			this.gridColumnProject.FieldName = "Project";
			this.gridColumnProject.Name = "gridColumnProject";
			this.gridColumnProject.OptionsColumn.ReadOnly = true;
			this.gridColumnProject.Visible = true;
			this.gridColumnProject.VisibleIndex = 0;
			// 
			// gridColumnInspectionType
			// 
			this.gridColumnInspectionType.Caption = "Tutkimustapa";
			this.gridColumnInspectionType.FieldName = "InspectionType";
			this.gridColumnInspectionType.Name = "gridColumnInspectionType";
			this.gridColumnInspectionType.OptionsColumn.ReadOnly = true;
			this.gridColumnInspectionType.Visible = true;
			this.gridColumnInspectionType.VisibleIndex = 1;
			// 
			// gridColumnPtunnus
			// 
			this.gridColumnPtunnus.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnPtunnus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumnPtunnus.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnPtunnus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumnPtunnus.Caption = "Pistetunnus";
			this.gridColumnPtunnus.FieldName = "PTUNNUS";
			this.gridColumnPtunnus.Name = "gridColumnPtunnus";
			this.gridColumnPtunnus.OptionsColumn.ReadOnly = true;
			this.gridColumnPtunnus.Visible = true;
			this.gridColumnPtunnus.VisibleIndex = 2;
			this.gridColumnPtunnus.Width = 82;
			// 
			// gridColumnX
			// 
			this.gridColumnX.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnX.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumnX.Caption = "X";
			this.gridColumnX.DisplayFormat.FormatString = "F3";
			this.gridColumnX.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnX.FieldName = "XKOORD";
			this.gridColumnX.Name = "gridColumnX";
			this.gridColumnX.OptionsColumn.ReadOnly = true;
			this.gridColumnX.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnX.Visible = true;
			this.gridColumnX.VisibleIndex = 3;
			this.gridColumnX.Width = 63;
			// 
			// gridColumnY
			// 
			this.gridColumnY.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnY.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumnY.Caption = "Y";
			this.gridColumnY.DisplayFormat.FormatString = "F3";
			this.gridColumnY.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnY.FieldName = "YKOORD";
			this.gridColumnY.Name = "gridColumnY";
			this.gridColumnY.OptionsColumn.ReadOnly = true;
			this.gridColumnY.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnY.Visible = true;
			this.gridColumnY.VisibleIndex = 4;
			this.gridColumnY.Width = 65;
			// 
			// gridColumnZ
			// 
			this.gridColumnZ.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnZ.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumnZ.Caption = "Z";
			this.gridColumnZ.DisplayFormat.FormatString = "F3";
			this.gridColumnZ.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumnZ.FieldName = "ZKOORD";
			this.gridColumnZ.Name = "gridColumnZ";
			this.gridColumnZ.OptionsColumn.ReadOnly = true;
			this.gridColumnZ.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnZ.Visible = true;
			this.gridColumnZ.VisibleIndex = 5;
			this.gridColumnZ.Width = 64;
			// 
			// gridColumnEndType
			// 
			this.gridColumnEndType.Caption = "Päättymistapa";
			this.gridColumnEndType.FieldName = "EndType";
			this.gridColumnEndType.Name = "gridColumnEndType";
			this.gridColumnEndType.OptionsColumn.ReadOnly = true;
			this.gridColumnEndType.Visible = true;
			this.gridColumnEndType.VisibleIndex = 6;
			// 
			// gridColumnInspectionDate
			// 
			this.gridColumnInspectionDate.Caption = "Tutkimuspvm";
			this.gridColumnInspectionDate.FieldName = "TUTKPVM";
			this.gridColumnInspectionDate.Name = "gridColumnInspectionDate";
			this.gridColumnInspectionDate.OptionsColumn.ReadOnly = true;
			this.gridColumnInspectionDate.Visible = true;
			this.gridColumnInspectionDate.VisibleIndex = 7;
			// 
			// gridColumnSelected
			// 
			this.gridColumnSelected.Caption = "Siirretään";
			this.gridColumnSelected.FieldName = "Selected";
			this.gridColumnSelected.Name = "gridColumnSelected";
			this.gridColumnSelected.Visible = true;
			this.gridColumnSelected.VisibleIndex = 8;
			// 
			// header1
			// 
			this.header1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			this.header1.Description = "Seuraavat tutkimukset on valittu siirrettäväksi:";
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(696, 64);
			this.header1.TabIndex = 0;
			this.header1.Title = "Siirrettävät tutkimukset";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// TranferFileWriterWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(696, 374);
			this.ControlBox = false;
			this.Controls.Add(this.wizard1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TranferFileWriterWizard";
			this.ShowInTaskbar = false;
			this.Text = "Ohjattu tiedonsiirto";
			this.Load += new System.EventHandler(this.TranferFileWriterWizard_Load);
			this.wizard1.ResumeLayout(false);
			this.wpCurrentLimits.ResumeLayout(false);
			this.wpCurrentLimits.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditInfraVersion.Properties)).EndInit();
			this.wpFinish.ResumeLayout(false);
			this.infoContainer1.ResumeLayout(false);
			this.wpTransferProgress.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.progressBarTransferWrite.Properties)).EndInit();
			this.wpTransferFileSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.teTransferFile.Properties)).EndInit();
			this.wpCheckDrillings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcDrillings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvDrillings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

}

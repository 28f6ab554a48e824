/*
 * Sets up and wires the main sounding editor window: one-time initialization of shared helpers,
 * DPI-dependent layout, input validation, toolbar and menu handlers, search-state handling and
 * saving or loading search files. Init builds the data handler first, because most other helpers
 * and nearly every handler later go through it. Init must run before AfterInit,
 * SetMenuItemPersistences and AddFormsToDisable, since those use objects Init creates. The shared
 * initialized flag makes Init run once and keeps the EditMode setter from showing its message box
 * during startup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.UI;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;
using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundingsEditor.Properties;
using DataRow = System.Data.DataRow;
using vdDocument = VectorDraw.Professional.vdObjects.vdDocument;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
  public partial class MainForm : System.Windows.Forms.Form
  {
    #region Public methods
    public void Init()
    {
      // A repeated call returns at once, so helper objects and event subscriptions are never
      // created twice.
      if (initialized)
      {
        return;
      }

      Cursor.Current = Cursors.WaitCursor;

      // init data handler
      dh = new DataHandler(this);
      // The data handler must exist before anything below, since the search flag, AddSnr,
      // AddProjectForm, AreaSearch and the tab enabling all use it.
      dh.topMostDisabler = topMostDisabler;

      // init search state
      SearchState = new SearchState();
      SearchStateBindingSource.DataSource = SearchState;

      // window title
      string[] parts = VersionInfo.AppVersion.Split('.');
      var version = new string[parts.Length - 1];
      for (int i = 0; i < parts.Length - 1; i++)
        version[i] = parts[i];
      this.Text = VersionInfo.AppName + " " + String.Join(".", version);

      // init variables
      lastMetaData = "";
      threadLocked = false;
      userTreeSelectEvent = false;
      shouldSelectTree = false;
      editingActive = false;
      dummyDrillingJustCreated = false;
      dh.search.SelectingPointsFromMap = false;

      // init VectorDraw
      vDraw = new VectorDrawInterface(axVDProProject, (VectorCad)null);
      vCadCmd = new VectorCadCommands(axVDProProject);
      renderSettings = new RenderSettings();
      VersionInfo.VectorDrawVersion = axVDProProject.Version;

      // This must follow the creation of vCadCmd and dh, since InitializeVDrawDocument uses both.
      InitializeVDrawDocument();

      // init imageform
      geoImageForm = new GeoImageForm(this);
      soundingDiagramViewer1.FirstInit(dh.soundingTypeSelector);
      soundingDiagramViewer1.axVDGeoImage.StatusBar = false;
      soundingDiagramViewer1.axVDGeoImage.EnableProgressBar = false;

      // initialize subcontrols
      addSnr = new AddSnr(ref vDraw, ref dh, ref mainDs);
      editGrainity1.dh = dh;
      addProject = new AddProjectForm(ref dh, false);
      areaSearch = new AreaSearch(ref dh);
      measureDistanceForm = null;
      soundingTxControl1.dh = dh;

      // init translator function
      translator = new Cyvovo.Beldalio.NPTranslator.NpTranslator("translations.xml", "Cyvovo.Beldalio.NpSoundingsEditor");
      selectLanguageForm = new SelectLanguageForm(this, translator);

      // init input validation
      InitializeValidation();

      // load labels
      LoadBaseInfoTypes();

      // disable tabs
      dh.enable.EditingActive(false);
      tabDrillings.PageEnabled = false;
      tabProject.PageEnabled = false;
      dh.enable.EnableProjectTabPageFields(false);
      tabBaseInfo.PageEnabled = false;
      tabDataBase.PageEnabled = false;
      dh.enable.EditingAvailable = false;
      // Edit mode starts off unless the "edit" command-line switch is given. No message box
      // appears yet because initialized is still false.
      EditMode = false;

      if (CommandLine.IsCommandLineSwitchEnabled("edit"))
      {
        EditMode = true;
      }

      // init windowsthemehelper
      WindowXPThemeHelper.FormLoad(this);

      Cursor.Current = Cursors.Default;

      SearchState.PropertyChanged += new PropertyChangedEventHandler(
        SearchState_PropertyChanged);


      // The flag is set before the layout code, so EditMode changes after this point may show the
      // message box.
      initialized = true;

      // Get the DPI setting  
      Graphics g = this.CreateGraphics();
      double PixelsPerInch = g.DpiX;
      // DPI values below 96 are raised to 96, so scale is never below 1.
      if (PixelsPerInch < 96) PixelsPerInch = 96;
      double scale = (PixelsPerInch / 96);

      // When the form reports exactly 96, the real scaling is measured from the desktop instead.
      // At 125% that gives 120 and a scale of 1.25.
      if (PixelsPerInch == 96)
      {
        PixelsPerInch = GetSystemDpi();
        scale =  (PixelsPerInch / 96);
      }

      // Adjust the sidebars for proper locations at 120 dpi
      if (PixelsPerInch == 120)
      {
        // At 120 DPI the splitters scale from base pixel values: 280 × 1.25 = 350 and 129 × 1.25 =
        // 161.25, which truncates to 161.
        splitContainerMain.SplitterDistance = (int)(280 * scale);
        sidebarsplit.SplitterDistance = (int)(129 * scale);

        int w = splitContainerSoundingVertical.SplitterDistance;
        gridControlSoundingRow.Width = w;
        gridControlSoundingCommon.Width = w;
        gridControlSoundingCommon2.Width = w;

        // Sounding diagram viewer
        soundingDiagramViewer1.Dock = soundingDiagramViewer1.Dock = DockStyle.None;
        soundingDiagramViewer1.Width = 1180;
        soundingDiagramViewer1.Height = 465;


        // make sure all on-screen controls are positioned properly

        soundingDiagramViewer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        soundingDiagramViewer1.AutoSize = false; 
      }

      // Only 96, 120 and 144 DPI get the grid size fixes below. Any other value leaves the
      // designer layout unchanged. After a 120 measurement, both the block above and the 120 block
      // below apply.
      if (PixelsPerInch == 96)
      {
        gridControlDataBase.Location = new Point(0, 140);
        gridControlDataBase.Width = (int)(mainTabControl.Width - 8);
        gridControlDataBase.Height = (int)(mainTabControl.Height - 167);
        gridControlMeasure.Location = new Point(0, 0);
        gridControlMeasure.Width = (int)(mainTabControl.Width - 8);
        gridControlBaseInfo.Location = new Point(0, 25);
        gridControlBaseInfo.Width = (int)(mainTabControl.Width - 8);
        gridControlBaseInfo.Height = (int)(mainTabControl.Height - 51);
        tabPageBaseInfoMetaData.Width = (int)(mainTabControl.Width - 8);
        tabControlBaseInfo.Width = (int)(mainTabControl.Width - 8);
      }

      if (PixelsPerInch == 120)
      {
        gridControlDataBase.Location = new Point(0, 140);
        gridControlDataBase.Width = (int)(mainTabControl.Width - 2);
        gridControlDataBase.Height = (int)(mainTabControl.Height - 180);
        gridControlMeasure.Location = new Point(0, 0);
        gridControlMeasure.Width = mainTabControl.Width - (int)(10 * scale);
        gridControlBaseInfo.Location = new Point(0, 25);
        gridControlBaseInfo.Width = (int)(mainTabControl.Width - 2);
        gridControlBaseInfo.Height = mainTabControl.Height - (int)(55 * scale);
        tabPageBaseInfoMetaData.Width = (int)(mainTabControl.Width - 2);
        tabControlBaseInfo.Width = (int)(mainTabControl.Width - 2);
      }

      if (PixelsPerInch == 144)
      {
        gridControlDataBase.Location = new Point(0, (int)(114 * scale));
        gridControlDataBase.Width = (int)(mainTabControl.Width + 95);
        gridControlDataBase.Height = (int)(mainTabControl.Height - 170);
        gridControlMeasure.Location = new Point(0, 0);
        gridControlMeasure.Width = (int)(mainTabControl.Width - 10 * scale);
        gridControlBaseInfo.Location = new Point(0, (int)(25 * scale));
        gridControlBaseInfo.Width = (int)(mainTabControl.Width + 95);
        gridControlBaseInfo.Height = (int)(mainTabControl.Height - 38);
        tabPageBaseInfoMetaData.Width = (int)(mainTabControl.Width - 10 * scale);
        tabControlBaseInfo.Width = (int)(mainTabControl.Width - 10 * scale);
      }

    }

    /// <summary>
    /// Computes DPI as 96 × physical desktop width ÷ logical screen width, both read as horizontal
    /// resolutions. For example, 1920 physical and 1536 logical gives 96 × 1920 / 1536 = 120.
    /// </summary>
    public static int GetSystemDpi()
    {
      using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
      {
        IntPtr desktop = g.GetHdc();
        int LogicalScreenHeight = GetDeviceCaps(desktop, DeviceCaps.HORZRES);
        int PhysicalScreenHeight = GetDeviceCaps(desktop, DeviceCaps.DESKTOPHORZRES);

        // The device context is released before the value is returned, and the using block
        // disposes the Graphics object.
        g.ReleaseHdc(desktop);
        return (int)(96f * PhysicalScreenHeight / LogicalScreenHeight);
      }
    }

    public void InitializeVDrawDocument()
    {
      // The drawing-defaults registry location and the options file path are set on vCadCmd before
      // the default background and the document settings below are applied.
      vCadCmd.SetCadDrawingDefaultsRegistryKey(Config.Registry_DefaultPath, Config.Registry_DrawingOptionsDefaultsKey);
      vCadCmd.CadDrawingOptionsFilePath = SoundingsDirectory.CadDrawingOptionsFile;

      dh.backImage.ShowDefault();

      axVDProProject.ActiveDocument.PtMode = 3;
      axVDProProject.ActiveDocument.PtSize = 0.0;

      //Allows the user to undo all the changes
      //that was made to the object{this property must be set to true if you whant to allow undo commands}
      axVDProProject.UndoMode = false;
      //Sets the constraining mode for cad in the entire drawing
      axVDProProject.ActiveDocument.OsnapMode = 15;
      //Tells the object to free all the memory it is using
      axVDProProject.ActiveDocument.GarbageCollector();
    }

    /// <summary>
    /// Hands the ol object to the subcontrols and builds the database operations helper. ol is not
    /// assigned in Init, so it must be set before this runs.
    /// </summary>
    public void AfterInit()
    {
      addSnr.ol = ol;
      editGrainity1.ol = ol;
      //Create a new instance of the Class DataBaseOperations
      dbOps = new DataBaseOperations(ol, vDraw, new NpSOptionsDs(), new Globals());
    }

    public void SetMenuItemPersistences()
    {
      // Each persistence object wraps one project-tree menu item, and both are checked and
      // restored every time the tree context menu closes.
      addMenuPersistenceObject = new MenuPersistenceObject(menuItemAdd);
      deleteMenuPersistenceObject = new MenuPersistenceObject(menuItemDelete);
      contextMenuProjectTree.Closed += new ToolStripDropDownClosedEventHandler(contextMenuProjectTree_Closed);
    }

    /// <summary>
    /// geoImageForm is created in Init, so this must run after Init or the list would hold null.
    /// </summary>
    public void AddFormsToDisable()
    {
      var formList = new List<Form> { geoImageForm };
      dh.topMostDisabler.AddFormsToDisable(formList);
    }
    #endregion Public methods

    private void contextMenuProjectTree_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
      addMenuPersistenceObject.CheckAndRestore();
      deleteMenuPersistenceObject.CheckAndRestore();
    }

    #region Input validation

    /// <summary>
    /// The three coordinate text boxes all use the same positive decimal rule and error message.
    /// </summary>
    private void InitializeValidation()
    {
      validator = new InputValidatorDevExpress(this);
      validator.AddTextEdit(textBoxSnrX, InputValidator.ValidationType.PositiveDecimalNumber, "Virheellinen desimaaliluku.");
      validator.AddTextEdit(textBoxSnrY, InputValidator.ValidationType.PositiveDecimalNumber, "Virheellinen desimaaliluku.");
      validator.AddTextEdit(textBoxSnrZ, InputValidator.ValidationType.PositiveDecimalNumber, "Virheellinen desimaaliluku.");
    }

    /// <summary>
    /// Lets the user clear a nullable numeric grid cell. A blank or whitespace-only entry is
    /// accepted and stored as DBNull instead of failing numeric parsing. For example, "  " typed
    /// into a nullable double column becomes DBNull with Valid set to true.
    /// </summary>
    private void ValidatingEmptyField(object sender, BaseContainerValidateEditorEventArgs e, GridView gv)
    {
      int iRow = gv.FocusedRowHandle;
      // Int32.MinValue is the handle of no valid row, so there is nothing to validate.
      if (Int32.MinValue == iRow)
      {
        return;
      }

      DataRow dr = gv.GetDataRow(iRow);
      GridColumn gcFocused = gv.FocusedColumn;
      if (gcFocused == null || dr == null)
      {
        return;
      }

      DataColumn dc = dr.Table.Columns[gcFocused.FieldName];
      // Columns that reject nulls keep the normal validation, so a blank entry there still fails.
      if (!dc.AllowDBNull)
      {
        return;
      }

      if (dc.DataType != typeof(double)
          && dc.DataType != typeof(decimal)
          && dc.DataType != typeof(int)
          && dc.DataType != typeof(Int32)
          && dc.DataType != typeof(long)
          && dc.DataType != typeof(short)
          && dc.DataType != typeof(float))
      {
        return;
      }

      string current = e.Value as string;
      // Only a string that is empty after trimming is converted. Any other value goes through
      // normal parsing.
      if (current == null || current.Trim() != "")
      {
        return;
      }

      e.Valid = true;
      e.Value = DBNull.Value;
    }
    #endregion

    #region Event handling methods

    private void menuItemDataTransfer_Select(object sender, EventArgs e)
    {
      dh.enable.EnableProperMenuDataTransfer();
    }

    private void menuItemSelectLanguage_Click(object sender, EventArgs e)
    {
      dh.topMostDisabler.ShowDialog(selectLanguageForm);
    }

    private void toolBarProjectVDraw_ButtonClick(object sender, EventArgs e)
    {
      dh.handling.HandleVDrawToolBarButtonClick(sender, e, vCadCmd,
        axVDProProject, vDraw, this);
    }

    private void menuItemDeleteRemoveSnrsFromProject_Click(object sender, EventArgs e)
    {
      dh.delete.DeleteProjectSnrs();
    }

    private void mainForm_Closing(object sender, CancelEventArgs e)
    {
      mainFormClosing(e);
    }

    private void HandleToolBarZoomModeClick(object sender, MouseEventArgs e)
    {
      dh.handling.HandleToolBarZoomModeClick(sender, e, axVDProProject, vCadCmd);
    }

    public bool EditMode
    {
      get
      {
        // Edit mode counts as on only when both the toolbar button and the menu item are checked.
        return toolStripButtonEditModeToggle.Checked && toolStripMenuItemEditMode.Checked;
      }
      set
      {
        // Both controls are kept in step, and the data handler then re-checks availability and
        // enables or disables the edit items.
        toolStripButtonEditModeToggle.Checked = value;
        toolStripMenuItemEditMode.Checked = value;
        dh.enable.CheckEditModeAvailable();
        dh.enable.EnableEditModeItems();
        // Display a message box when editing mode is enabled or disabled.
        if (Config.General_AnnounceEditMode && initialized)
        {
          if (value)
          {
            MessageBox.Show("Muokkaustila on päällä - Lisäykset, poisto ja muokkaus on sallittu.");
          }
          else
          {
            MessageBox.Show("Muokkaustila on pois päältä - Lisäykset, poisto ja muokkaus on estetty.");
          }
        }
      }
    }

    private void toolStripButtonEditModeToggle_Click(object sender, EventArgs e)
    {
      // This toggles the combined state. If the two controls ever disagree, the getter reads false
      // and the toggle turns both on.
      EditMode = !EditMode;
    }

    private void toolStripMenuItemEditMode_Click(object sender, EventArgs e)
    {
      EditMode = !EditMode;
    }

    private void toolBarButtonEditingToggle_Click(object sender, EventArgs e)
    {
      dh.select.EditingButtonClicked((ToolStripButton)sender);
    }

    private void toolBarButtonSaveToDataBase_Click(object sender, EventArgs e)
    {
      // Saving from the toolbar reuses the menu's commit handler and passes null sender and args.
      menuItemCommitChanges_Click(null, null);
    }

    private void toolBarButtonDiscardChanges_Click(object sender, EventArgs e)
    {
      dh.dbAction.DiscardChangesAction();
    }

    private void CheckForNewRowAndInit(object sender, FocusedRowChangedEventArgs e)
    {
      if (sender is GridView)
      {
        CheckForNewRowAndInit((GridView)sender);
      }
    }

    /// <summary>
    /// While editing is active, landing on the new-item row adds a real row at once, so the cells
    /// being edited belong to an actual data row.
    /// </summary>
    private void CheckForNewRowAndInit(GridView gv)
    {
      if (editingActive && gv.IsNewItemRow(gv.FocusedRowHandle))
      {
        gv.AddNewRow();
      }

      // The labor graph is refreshed on every focus change, but only while the drillings tab is
      // shown.
      if (mainTabControl.SelectedTabPage == tabDrillings)
      {
        dh.currentSoundingHandler.UpdateLaborGraph();
      }
    }

    private void HandleGrainityIcons_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
      // Only the NAYTENR cell in views that have that column is styled. The LABOR value is read
      // from gridViewMeasure at the same row handle.
      if (e.Column.FieldName == "NAYTENR" && sender is GridView && (sender as GridView).Columns.ColumnByFieldName("NAYTENR") != null)
      {
        var laborObject = gridViewMeasure.GetRowCellValue(e.RowHandle, "LABOR");
        if (laborObject == null)
        {
          return;
        }
        string labor = laborObject.ToString();
        if (!String.IsNullOrEmpty(labor))
        {
          // Single quotes are doubled for the DataTable filter syntax, so a labor value A'1
          // becomes the filter labor = 'A''1'.
          DataRow[] dataRowArray = dh.currentSoundingHandler.SelectedSounding.SoundingDataSet.Tables["SO_GRANULARITY"].Select("labor = '" + labor.Replace("'", "''") + "'");
          object value = gridViewMeasure.GetRowCellValue(e.RowHandle, "NAYTENR");
          if (dataRowArray.Length > 0)
          {
            // The sample number is shown bold when granularity rows exist for its labor value, and
            // regular otherwise.
            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
          }
          else
          {
            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Regular);
          }
        }
      }
    }

    private void InitNewRowBaseInfo(object sender, InitNewRowEventArgs e)
    {
      dh.dbAction.InitNewRowBaseInfo(sender, e);
    }

    private void ShowWaterGraph_Click(object sender, EventArgs e)
    {
      string strOut = "";
      dh.guiOp.ShowWaterGraph(ref strOut);
    }

    private void toolStripButtonOsnap_Click(object sender, EventArgs e)
    {
      // The managed vdDocument is reached through the ActiveX document's wrapper object. Without a
      // wrapper, the snap dialog is not shown.
      VDrawI5.vdObject obj = axVDProProject.ActiveDocument.GetWrapperObject(axVDProProject.ActiveDocument);
      if (obj == null)
      {
        return;
      }

      vdDocument doc = obj.WrapperObject as vdDocument;
      VectorDraw.Professional.Dialogs.OSnapDialog.Show(doc, doc.ActionControl);
    }

    private void toolBarButtonDrawGeoImage_CheckedChanged(object sender, EventArgs e)
    {
      if (!(sender is ToolStripButton)) { return; }

      // The main data set is loaded on first use, because drawing the geo images needs it.
      if (mainDs == null) { dh.load.LoadMainDs(); }
      if ((sender as ToolStripButton).Checked)
      {
        if (!geoImageForm.Visible)
        {
          // The image form is owned by the main form and shown only if not already visible. Images
          // are redrawn each time the button is checked.
          geoImageForm.Owner = this;
          geoImageForm.Show();
        }
        dh.guiOp.DrawGeoImages();
      }
      else
      {
        geoImageForm.Visible = false;
      }
      // The two geo image buttons mirror each other. Each handler writes the other button only
      // when the states differ, so the pair settles after one round instead of looping.
      if (toolBarButtonDrawGeoImageAtCad.Checked != (sender as ToolStripButton).Checked)
      {
        toolBarButtonDrawGeoImageAtCad.Checked = (sender as ToolStripButton).Checked;
      }
    }

    private void toolBarButtonDrawGeoImageAtCad_CheckedChanged(object sender, EventArgs e)
    {
      if (!(sender is ToolStripButton)) { return; }
      if (toolBarButtonDrawGeoImage.Checked != (sender as ToolStripButton).Checked)
      {
        toolBarButtonDrawGeoImage.Checked = (sender as ToolStripButton).Checked;
      }
    }

    internal void LoadSoundingTypes(SoundingTypeSelector soundingTypeSelector)
    {
      List<ToolStripMenuItem> labels = new List<ToolStripMenuItem>();
      List<string> addedShortLabels = new List<string>();
      // One menu item is built per distinct short label. When several keys share a short label,
      // only the first key met in Labels gets an item. The item's Name holds the key and its Text
      // holds the full label.
      foreach (KeyValuePair<string, string> pair in soundingTypeSelector.Labels)
      {
        if (!addedShortLabels.Contains(soundingTypeSelector.ShortLabels[pair.Key]))
        {
          addedShortLabels.Add(soundingTypeSelector.ShortLabels[pair.Key]);
          ToolStripMenuItem label = new ToolStripMenuItem();
          label.Name = pair.Key;
          label.Text = pair.Value;
          label.Click += new EventHandler(this.menuItemAddSounding_Click);
          labels.Add(label);
        }
      }

      // The existing drop-down items are replaced, so calling this again rebuilds the list instead
      // of appending to it.
      menuItemAddDrilling.DropDownItems.Clear();
      menuItemAddDrilling.DropDownItems.AddRange(labels.ToArray());
    }

    internal void LoadBaseInfoTypes()
    {
      List<ToolStripMenuItem> outputBoxes = new List<ToolStripMenuItem>();
      foreach (XtraTabPage page in this.tabControlBaseInfo.TabPages)
      {
        // One edit menu item is made per base info tab page, with the page kept in Tag for the
        // click handler.
        ToolStripMenuItem outputBox = new ToolStripMenuItem(page.Text, null, this.menuItemEditBaseInfo_Click);
        outputBox.Tag = page;
        outputBoxes.Add(outputBox);
      }
      menuItemEditBaseInfo.DropDownItems.Clear();
      menuItemEditBaseInfo.DropDownItems.AddRange(outputBoxes.ToArray());
    }

    #endregion

    #region Cardview methods
    private void cardView_CardCollapsedExpanded(Object sender, RowEventArgs e)
    {
      dh.enable.UpdateCardViewHeights();
    }

    private void MainForm_Resize(object sender, System.EventArgs e)
    {
      // A resize only starts the timer, so the splitter fix-up runs later from the tick instead of
      // during the resize.
      timerFixDiagramViewer.Enabled = true;
    }

    private void timerFixDiagramViewer_Tick(object sender, EventArgs e)
    {
      // The timer turns itself off first, so each start gives a single fix-up.
      timerFixDiagramViewer.Enabled = false;
      // Moving the splitter by one pixel and back leaves the distance unchanged but forces the
      // split panels and the diagram viewer to lay out again.
      splitContainerSoundingVertical.SplitterDistance += 1;
      splitContainerSoundingVertical.SplitterDistance -= 1;
    }

    #endregion

    #region Publish methods
    private void publishToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Both publish dialogs get the connection string from ol and use this form as the owner.
      Publish.SoundingsPublisher.Show(ol.GetConnectString(), this);
    }

    private void publishAdminToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Publish.SoundingsPublisherAdmin.Show(ol.GetConnectString(), this);
    }

    private void toolStripButtonMeasureDistance_Click(object sender, EventArgs e)
    {
      // The toolbar passes the button's current checked state, while the menu passes the opposite
      // of it, so the menu item works as a toggle of the button.
      dh.guiOp.MeasureDistance(toolStripButtonMeasureDistance.Checked);
    }

    private void menuItemMeasureDistance_Click(object sender, EventArgs e)
    {
      dh.guiOp.MeasureDistance(!toolStripButtonMeasureDistance.Checked);
    }

    #endregion

    #region Searching
    private void SearchState_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The tree is reloaded on search changes only while updateTreeOnSearchPropertyChanged is
      // set. Search button bolding is updated every time.
      if (updateTreeOnSearchPropertyChanged)
      {
        dh.load.RefreshTree();
      }
      // The drawn area-selection frame is removed when the area selection changes and no
      // coordinate search is left.
      if (e.PropertyName == "AreaSelection" && SearchState.CoordinateSearchesClear)
      {
        Output.ClearVDrawLayer(vDraw, Config.Layers_AreaSelectionFrame);
      }
      dh.enable.BoldProperSearchButtons();
    }

    /// <summary>
    /// Does the same tree refresh and button bolding as the property-change handler, without
    /// clearing the area frame.
    /// </summary>
    public void RefreshTree()
    {
      if (updateTreeOnSearchPropertyChanged)
      {
        dh.load.RefreshTree();
      }
      dh.enable.BoldProperSearchButtons();
    }

    private void simpleButtonDate_Click(object sender, EventArgs e)
    {
      DateIntervalForm intervalForm = new DateIntervalForm(SearchState.Interval);
      dh.topMostDisabler.ShowDialog(intervalForm);
      // The interval changes only when the dialog returns OK, but the button style below is
      // refreshed either way.
      if (intervalForm.DialogResult == DialogResult.OK)
      {
        SearchState.Interval = intervalForm.Interval;
      }

      // Any set end date makes the button bold. The tooltip shows "before" with only an end date,
      // "after" with only a start date, and a range with both dates.
      if (SearchState.Interval.dt1Null == false || SearchState.Interval.dt2Null == false)
      {
        simpleButtonDate.Font = new Font(simpleButtonDate.Font, FontStyle.Bold);
        if (SearchState.Interval.dt1Null) { simpleButtonDate.ToolTip = "Ennen " + SearchState.Interval.dt2.ToShortDateString(); }
        else if (SearchState.Interval.dt2Null) { simpleButtonDate.ToolTip = SearchState.Interval.dt1.ToShortDateString() + " jälkeen"; }
        else { simpleButtonDate.ToolTip = "Aikaväliltä " + SearchState.Interval.dt1.ToShortDateString() + " - " + SearchState.Interval.dt2.ToShortDateString(); }
      }
      else
      {
        simpleButtonDate.Font = new Font(simpleButtonDate.Font, FontStyle.Regular);
        simpleButtonDate.ToolTip = null;
      }

    }

    #endregion

    #region Search state files
    private void menuItemSearchFileSave_Click(object sender, EventArgs e)
    {
      // Validate commits pending edits so the saved search state is current.
      this.Validate();
      string oldProject = SearchState.Project;
      // Away from the tree's top level, the last project is written into the file in place of the
      // current project value. The original value is restored after the dialog, whether the save
      // succeeds, fails or is cancelled.
      if (!dh.TreeLevelIs(0))
      {
        SearchState.Project = lastProject;
      }
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = fileFilter;
      if (saveFileDialog.ShowDialog() == DialogResult.OK)
      {
        try
        {
          SearchState.SaveToFile(saveFileDialog.FileName);
        }
        catch (Exception ex)
        {
          eh.ShowMessage("Hakurajauksen tallennus epäonnistui: " + ex.Message);
        }
      }
      SearchState.Project = oldProject;
    }

    private void menuItemSearchFileLoad_Click(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Filter = fileFilter;
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // Existing searches are cleared before loading, so a load that fails leaves every search
        // cleared rather than restoring the old ones.
        ClearAllSearches();
        try
        {
          SearchState.LoadFromFile(openFileDialog.FileName, true);
        }
        catch (Exception ex)
        {
          eh.ShowMessage("Hakurajauksen lataus epäonnistui: " + ex.Message);
        }
      }
    }
    #endregion

    private void soundingDiagramViewer1_Load(object sender, EventArgs e)
    {

    }

  }
}

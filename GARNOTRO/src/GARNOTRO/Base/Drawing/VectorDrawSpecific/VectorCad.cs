/*
 * Main editing window for a CAD drawing: it hosts an ActiveX drawing control, menus, dockable
 * toolbars, a layer combo, a status strip, a property grid and a command-history list. Most menu
 * and toolbar handlers put one library command between MenuCommandStarted or ToolBarCommandStarted
 * and MenuCommandEnded. Those calls record the last command for the "Repeat:" context-menu entry
 * and update the command-line label. Mouse and key handlers maintain a grip selection set held by
 * the commands object, and ClearGripHelper resets grips after editing commands. Opening or
 * creating a drawing runs one setup path that resets the view and applies templates, options and
 * the user layer. Closing goes through AskSaveDrawingChanges and the VdOnClosing veto, and
 * supressOnClosing stops the Exit menu from prompting twice.
 */
namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GARNOTRO.Base.Drawing.UI.Toolbar;
    using GARNOTRO.Base.Drawing.Properties;

/// <summary>
/// Summary description for VectorCad.
/// </summary>
public partial class VectorCad : System.Windows.Forms.Form
{
    /// <summary>
    /// Raised after the form closes. VectorCad_Closed and VectorCad_FormClosed share
    /// vdOnClosedRaised, so FormClosed skips the raise when Closed has already done it.
    /// </summary>
    public delegate void VdOnClosedHandler();

    /// <summary>
    /// A subscriber sets cancelClosing to true to veto closing; mnuExit_Click and
    /// VectorCad_FormClosing both check it after the save prompt.
    /// </summary>
    public delegate void VdOnClosingHandler(ref bool cancelClosing);
    public event VdOnClosedHandler VdOnClosed;
    public event VdOnClosingHandler VdOnClosing;

    //
    //CUSTOMIZATION - START
    //
    private bool evaluationMode = false;
    /// <summary>
    /// When non-null, axVDPro_AfterOpenDocument creates this layer if the drawing lacks it and
    /// makes it active, for both opened and new drawings.
    /// </summary>
    private string userDrawingLayer;
    //CUSTOMIZATION - END

    public EventHandler AfterNewCadDocument;
    /// <summary>
    /// AfterOpenCadDocument is raised from axVDPro_AfterOpenDocument_Notify. AfterNewCadDocument is
    /// raised by mnuNew_Click only after the shared open-setup has run and NewDrawing has
    /// succeeded.
    /// </summary>
    public EventHandler AfterOpenCadDocument;

    /// <summary>
    /// Holds the current command name and prompt; MenuCommandStarted, ToolBarCommandStarted,
    /// MenuCommandEnded and axVDPro_JobPrompt write them before calling UpdateCommandLabel.
    /// </summary>
    private CommandLine cmdLine;
    private VectorDrawInterface vdLib;
    /// <summary>
    /// Static instance returned by CadForm; ClearGripHelper reads it, so grip cleanup acts on
    /// whichever form is stored here.
    /// </summary>
    private static VectorCad cadForm;
    internal ToolBarManager toolBarManager;
    /// <summary>
    /// Last selection handed to UpdatePropertiesWindow, stored even while the grid is hidden, so
    /// mnuProperties_Click can show it when the pane opens.
    /// </summary>
    private VDrawI5.vdSelection curSelection;
    private VectorCadCommands commands;
    /// <summary>
    /// Set by axVDPro_Disposed; ClearGripHelper.Dispose checks it so grips are not reset on a
    /// control that has already been disposed.
    /// </summary>
    private bool vdProDisposed;
    /// <summary>
    /// Created on the first PDF export and kept, so preview settings set at creation carry over to
    /// later exports.
    /// </summary>
    private VectorDraw.Professional.vdObjects.vdPrint pdfPrint;

    /// <summary>
    /// Returns the static axVDProStatic rather than the instance field axVDPro; nearly every
    /// handler reaches the drawing control through this.
    /// </summary>
    public static AxVDrawLib5.AxVDraw VDPro {
        get {
                return axVDProStatic;
	}
    }

    public static VectorCad CadForm
    {
	get {
			return cadForm;
	}
    }

    public MainMenu MainMenu
    {
	get {
		return mainMenu;
	}
    }

    public string WindowTitle { //cmdTitle
            get {
                return this.Text;
            }
            set {
                this.Text = value;
            }
	}

    public short CrossSize
    {
        get
        {
            return VDPro.CrossSize;
        }
        set
        {
            VDPro.CrossSize = value;
        }
    }

    private ArrayList templateFiles = new ArrayList();
    /// <summary>
    /// Ordered candidate template paths: OpenTemplateDrawing tries them in list order and stops at
    /// the first that exists and opens.
    /// </summary>
    public ArrayList TemplateFiles
    {
        get
        {
            return templateFiles;
        }
    }

    /// <summary>
    /// Selection set owned by the commands object; this form adds entities to it, highlights them,
    /// erases them and empties it.
    /// </summary>
    private VDrawI5.vdSelection GripSelSet
    {
        get
        {
            return commands.GripSelSet;
        }
    }

    private string SelectionName
    {
        get
        {
            return commands.SelectionName;
        }
    }

    public string CadDrawingOptionsFilePath
    {
        get
        {
            return commands.CadDrawingOptionsFilePath;
        }
        set
        {
            commands.CadDrawingOptionsFilePath = value;
        }
    }

    /// <summary>
    /// The setter calls UpdateEvalMode, which disables items only when the value is true; setting
    /// false again leaves the menus and toolbar as they are.
    /// </summary>
    public bool EvaluationMode
    {
        get
        {
            return evaluationMode;
        }
        set
        {
            evaluationMode = value;
            UpdateEvalMode();
        }
    }

    public string UserDrawingLayer
    {
        get
        {
            return userDrawingLayer;
        }
        set
        {
            userDrawingLayer = value;
        }
    }

    public VectorCadCommands Commands
    {
        get
        {
            return commands;
        }
    }

    private MruFiles mruDrawing;

    /// <summary>
    /// Builds the status-bar coordinate text and also writes it back into e.newString. Each axis is
    /// rounded to StatusBarCoordPrecision digits; with precision 2, (1.2345, 7, 0.005) gives "1.23,
    /// 7, 0" (Math.Round rounds 0.005 to even).
    /// </summary>
    private void axVDPro_ChangeCoord(object sender, AxVDrawLib5._DVdrawEvents_ChangeCoordEvent e)
    {
		OptionsParams options = commands.DrawingOptions.P;
		int precision = options.StatusBarCoordPrecision;

		System.Globalization.CultureInfo cu = System.Globalization.CultureInfo.CurrentCulture;
		// The culture's NumberFormat is cloned so its decimal separator can be forced to "."
		// without changing the shared culture object.
		System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)cu.NumberFormat.Clone();
        nfi.NumberDecimalSeparator = ".";
		e.newString = string.Format(nfi,"{0}, {1}, {2}", Math.Round(e.x, precision), Math.Round(e.y, precision), Math.Round(e.z, precision));

		// Measures the text with a screen device context. The label only grows, to 1.2 times the
		// measured width: a 200 px string in a 140 px label makes it 240 px wide, and it never
		// shrinks back.
		Graphics g = Graphics.FromHwnd(IntPtr.Zero);
		Size s = g.MeasureString(e.newString, toolStripLabelCoordDisplay.Font).ToSize();
		g.Dispose();
		if (s.Width > toolStripLabelCoordDisplay.Size.Width) {
			toolStripLabelCoordDisplay.Size = new Size((int)(s.Width*1.2),toolStripLabelCoordDisplay.Size.Height);
		}
		toolStripLabelCoordDisplay.Text = e.newString;
    }

    /// <summary>
    /// Returns true once the drawing is opened through commands. Returns false after telling the
    /// user when the file no longer exists; the boolean goes back to the MruFiles caller.
    /// </summary>
    private bool mruDrawing_MenuClickEvent(string filename) {
        if (System.IO.File.Exists(filename))
            commands.OpenDrawing(filename);
        else {
            MessageBox.Show(String.Format("File {0} not found.", filename));
            return false;
        }

        return true;
    }

	/// <summary>
	/// Together with prevValue, remembers the last property-change notice so that an identical
	/// notice arriving straight after it is ignored.
	/// </summary>
	private string prevPropertyName;
	private object prevValue;

    private void axVDrawProperties_PropertyValueChanged(string propertyName, ref object OldValue) {
		// Repeat only when both the property name and the old value match the previous notice;
		// object.Equals treats two nulls as equal. A different property, or the same one with
		// another old value, is logged and regenerated.
		bool repeat = prevPropertyName != null && prevPropertyName == propertyName &&  object.Equals(OldValue, prevValue);
		if (repeat)
			return;
		prevPropertyName = propertyName;
		prevValue = OldValue;

        TextWindowWrite("Property \"{0}\" value changed.", propertyName);

        // Regenerates the whole drawing so the edited property is visible in the view.
        VDPro.CommandAction.RegenAll();
    }

    private void InitPropertyFilter() {
    }

    /// <summary>
    /// Rebuilds the combo from the document's layers, sorted by the default string comparer. It
    /// then appends a separator line and "Edit layers..", and finally shows the active layer name.
    /// </summary>
    private void UpdateLayerList() {
        layerCombo.SuspendLayout();
        layerCombo.Items.Clear();
        List<string> layers = new List<string>();
        foreach (VDrawI5.vdLayer layer in VDPro.ActiveDocument.Layers)
        {
            layers.Add(layer.LayerName);
        }
        layers.Sort();
        layerCombo.Items.AddRange(layers.ToArray());
        // layerCombo_SelectionChangeCommitted relies on these two trailing entries: the last item
        // opens the layer dialog, and the separator is not a layer name, so choosing it just
        // rebuilds the list.
        layerCombo.Items.Add("—————————————");
        layerCombo.Items.Add("Edit layers..");
        layerCombo.Text = VDPro.ActiveDocument.ActiveLayer;
        layerCombo.ResumeLayout();
    }

    /// <summary>
    /// Rebuilds both context menus from clones of main-menu items, because a MenuItem can sit in
    /// only one menu. The clones keep their Click handlers, so the context entries run the same
    /// code.
    /// </summary>
    private void InitContextMenus() {
        actContextMenu.MenuItems.Clear();
        actContextMenu.MenuItems.Add(mnuCopy.CloneMenu());
        actContextMenu.MenuItems.Add(mnuMove.CloneMenu());
        actContextMenu.MenuItems.Add(mnuErase.CloneMenu());
		actContextMenu.MenuItems.Add(mnuScale.CloneMenu());
        actContextMenu.MenuItems.Add(mnuSeparator.CloneMenu());
        actContextMenu.MenuItems.Add(mnuProperties.CloneMenu());

        inactContextMenu.MenuItems.Clear();
        inactContextMenu.MenuItems.Add(mnuUndo.CloneMenu());
        inactContextMenu.MenuItems.Add(mnuRedo.CloneMenu());
        inactContextMenu.MenuItems.Add(mnuSeparator.CloneMenu());
        inactContextMenu.MenuItems.Add(mnuZoomExtends.CloneMenu());
    }

    internal void TextWindowWrite(string format, params object[] arg)
    {
        TextWindowWrite(string.Format(format, arg));
    }

    internal void TextWindowWrite(string text)
    {
        // Whitespace-only text is dropped, so empty prompts do not add blank history rows.
        if (text.Trim().Length == 0) return;

        textWindowList.Items.Add(text);
        // Scrolls so the newest line is the first one visible.
        textWindowList.TopIndex = textWindowList.Items.Count - 1;
    }

    /// <summary>
    /// Opens the first template that exists and that Open reports as opened; if the list is empty
    /// or nothing opens, the active document is left unchanged.
    /// </summary>
    private void OpenTemplateDrawing() {
        foreach (string templatedrawing in templateFiles)
        {
            if (System.IO.File.Exists(templatedrawing) && 
                VDPro.ActiveDocument.Open(templatedrawing, 0, 0))
                    break;
        }
    }

    /// <summary>
    /// Empties the grip set first. It then walks the entities that come after lastEnt (the entity
    /// that was last before the command) and clears grips and highlight on each. A null lastEnt
    /// stops after the grip set is cleared.
    /// </summary>
    internal void RemoveGrips(VDrawI5.vdFigure lastEnt)
    {
        ClearGripSet();
        if (lastEnt == null) return;
        // Positions the entity cursor on lastEnt so that the following Next calls yield only
        // entities added after it.
        VDPro.ActiveDocument.Entities.SetPosition(lastEnt);
        VDrawI5.vdFigure ARef = VDPro.ActiveDocument.Entities.Next;
        while (ARef != null)
        {
            ARef.ShowGrips = false;
            ARef.HighLight = VDrawI5.VdConstHighLight.VdHightLightShowNormal;
            ARef.Invalidate();
            ARef = VDPro.ActiveDocument.Entities.Next;
        }
        VDPro.Redraw();
    }

	/// <summary>
	/// Either the MenuItem or a LastToolBarCmd of the most recent command; LastMenuItem turns it
	/// into the "Repeat:" context entry.
	/// </summary>
	object lastCommand;

    /// <summary>
    /// Handlers invoked from toolbars pass a null sender and return here. In that case lastCommand
    /// and the label keep the toolbar command set by ToolBarCommandStarted.
    /// </summary>
    private void MenuCommandStarted(object sender)
    {
        MenuItem menuCommand = sender as MenuItem;
        if (menuCommand == null) return;
        lastCommand = menuCommand;
        cmdLine.curCommand.name = menuCommand.Text;
        cmdLine.UpdateCommandLabel();
    }
    private void MenuCommandEnded()
    {
        cmdLine.curCommand.name = "";
        cmdLine.curCommand.prompt = "";
        cmdLine.UpdateCommandLabel();
    }

    /// <summary>
    /// Stores the sender, arguments and handler so that lastToolBarCmdMenu_click can replay the
    /// click by calling the same handler again.
    /// </summary>
    public void ToolBarCommandStarted(object sender, ToolBarButtonClickEventArgs e, ToolBarButtonClickEventHandler h) {
        if (e.Button == null) return;
        lastCommand = new LastToolBarCmd(sender, e, h);
        cmdLine.curCommand.name = e.Button.Text;
        cmdLine.UpdateCommandLabel();
    }

    #region Menu routines
    #region File menu
    /// <summary>
    /// In evaluation mode the handler returns before the command label is touched.
    /// </summary>
    private void mnuSaveAs_Click(object sender, System.EventArgs e)
    {
        //CUSTOMIZATION - START
        if (evaluationMode) return;
        //CUSTOMIZATION - END

        MenuCommandStarted(sender);

        commands.SaveDrawingAs();

        MenuCommandEnded();
    }

    private void mnuOpen_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.OpenDrawing(null);

        MenuCommandEnded();
    }

    /// <summary>
    /// supressOnClosing is raised so that the FormClosing handler triggered by Close does not ask
    /// again; the finally block clears it on every exit path. In evaluation mode the form closes
    /// with no save prompt and no VdOnClosing call.
    /// </summary>
    private void mnuExit_Click(object sender, System.EventArgs e)
    {
        try {
			supressOnClosing = true;

            //CUSTOMIZATION - START
            if (evaluationMode) {
                Close();
                return;
            }
			//CUSTOMIZATION - END

			if (!commands.AskSaveDrawingChanges())
				return;

			// A subscriber that sets the flag to true keeps the form open; the running command is
			// then not cancelled.
			if (VdOnClosing != null)
			{
				bool returnValue = false;
				VdOnClosing(ref returnValue);
				if (returnValue) return;
			}

			MenuCommandStarted(sender);

			// Note: Cancels the running command explicitly (when command is running & X - close was clicked -
		    // command is canceled explicitly but  the CancelEvent doesn't sent to command properly.)
		    //
			VDPro.CommandAction.Cancel();
			// Close triggers VectorCad_FormClosing, which returns early while supressOnClosing is
			// true.
			Close();
        }
        finally {
			supressOnClosing = false;
        }
    }
    #endregion
    #region Print menu
    private void mnuPrinterSetup_Click(object sender, System.EventArgs e)
    {
        //CUSTOMIZATION - START
        if (evaluationMode) return;
        //CUSTOMIZATION - END
        MenuCommandStarted(sender);
        VDPro.ActiveDocument.Printer.PrinterSetup();
        MenuCommandEnded();
    }

    private void mnuPrint_Click(object sender, System.EventArgs e)
    {
        //CUSTOMIZATION - START
        if (evaluationMode) return;
        //CUSTOMIZATION - END
        MenuCommandStarted(sender);

        commands.PrintPreview();

        MenuCommandEnded();
    }
    #endregion
    #region Edit menu
    #region Undo / Redo
    /// <summary>
    /// Undo("") is the plain undo; the Undo toolbar also passes "BEGIN" and "END" to the same call.
    /// </summary>
    private void mnuUndo_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.Undo("");

        MenuCommandEnded();
    }

    private void mnuRedo_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.Redo();

        MenuCommandEnded();
    }
    #endregion
    #endregion
    #region View menu
    #region zoom

    private void mnuRedraw_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.Redraw();

        MenuCommandEnded();
    }

    private void mnuRegen_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.RegenAll();

        MenuCommandEnded();
    }
    private void mnuZoomExtends_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomExtends();

        MenuCommandEnded();
    }

    private void mnuZoomWindow_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomWindow();

        MenuCommandEnded();
    }

    private void mnuZoomPrevious_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomPrevious();

        MenuCommandEnded();
    }

    private void mnuZoomAll_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomAll();

        MenuCommandEnded();
    }

    private void mnuZoomIn_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomIn();

        MenuCommandEnded();
    }

    private void mnuZoomOut_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        commands.ZoomOut();

        MenuCommandEnded();
    }
    #endregion
    #endregion
    #region Draw menu
    private void mnuPoint_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdPoint("USER");

        MenuCommandEnded();
    }

    private void mnuArc3p_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdArc("3P", "USER", "USER", "USER");

        MenuCommandEnded();
    }

    private void mnuArcCSE_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdArc("USER", "USER", "USER", "USER");

        MenuCommandEnded();
    }

    private void mnuCircleCR_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdCircle("USER", "USER");

        MenuCommandEnded();
    }

    private void mnuCircle2p_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdCircle("2P", "USER");

        MenuCommandEnded();
    }

    private void mnuCircle3p_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdCircle("3P", "USER");

        MenuCommandEnded();
    }

    private void mnuEllipse_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdEllipse("USER", "USER", "USER");

        MenuCommandEnded();
    }

    private void mnuLine_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdLine("USER");

        MenuCommandEnded();
    }

    private void mnuRectangle_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdRect("USER", "USER");

        MenuCommandEnded();

    }

    private void mnuPolyline_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdPolyLine("USER");

        MenuCommandEnded();
    }

    private void mnuDimensionRotated_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Rotated, "USER", "USER", 0);

        MenuCommandEnded();

    }

    private void mnuDimensionAligned_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Aligned, "USER", "USER", 0);

        MenuCommandEnded();

    }

    private void mnuDimensionDiameter_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Diameter, "USER", "USER", 0);

        MenuCommandEnded();
    }

    private void mnuDimensionAngular_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Angular, "USER", "USER", 0);

        MenuCommandEnded();

    }

    private void mnuText_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.CmdText("", "USER", "USER");

        MenuCommandEnded();
    }

    private void mnuPan_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.Pan();

        MenuCommandEnded();
    }

    private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        VDPro.Redraw();
    }

    #endregion
    #region View/3DView Menu

    private void mnuViewTop_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VTOP");

        MenuCommandEnded();
    }

    private void mnuViewBottom_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VBOTTOM");

        MenuCommandEnded();
    }

    private void mnuViewFront_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VFRONT");

        MenuCommandEnded();
    }

    private void mnuViewLeft_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VLEFT");

        MenuCommandEnded();
    }

    private void mnuViewRight_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VRIGHT");

        MenuCommandEnded();
    }

    private void mnuViewBack_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VBACK");

        MenuCommandEnded();
    }

    private void mnuViewSW_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VISW");

        MenuCommandEnded();
    }

    private void mnuViewSE_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VISE");

        MenuCommandEnded();
    }

    private void mnuViewNE_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VINE");

        MenuCommandEnded();

    }

    private void mnuViewNW_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VINW");

        MenuCommandEnded();

    }

    private void mnuRotate3D_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.View3D("VROT");

        MenuCommandEnded();
    }
    #endregion

    /// <summary>
    /// Ctrl+1 opens or closes the property pane, and Ctrl+Z and Ctrl+Y undo and redo (e.shift == 2
    /// is the Ctrl mask). Escape cancels the command and clears grips, and Delete erases the grip
    /// set. All other keys are ignored.
    /// </summary>
    private void axVDPro_KeyDownEvent(object sender, AxVDrawLib5._DVdrawEvents_KeyDownEvent e)
    {
        System.Windows.Forms.Keys myKey = (System.Windows.Forms.Keys)e.keyCode;

        // Calls mnuProperties_Click with a null sender, which toggles the pane instead of only
        // opening it.
        if (e.shift == 2 && myKey == System.Windows.Forms.Keys.D1) {
			//Note - for some reason in VectorDraw 11 F4 is not recognized, using Ctrl-1 instead
			mnuProperties_Click(null, null);
			return;
		}
        switch (myKey)
        {
            case System.Windows.Forms.Keys.Escape:
                VDPro.CommandAction.Cancel();
                TextWindowWrite("*Cancel*");
                ClearGripSet();
				return;
            case System.Windows.Forms.Keys.Z:
                if (e.shift == 2)
                    VDPro.CommandAction.Undo("");
                return;
            case System.Windows.Forms.Keys.Y:
                if (e.shift == 2)
                    VDPro.CommandAction.Redo();
                return;
            // Deletes whatever is in the grip set; with an empty set it only logs "Erase 0 found."
            // and redraws.
            case System.Windows.Forms.Keys.Delete:
                EraseGripSet();
                return;
        }
    }

	/// <summary>
	/// Re-entrancy guard. While GetLine waits for the target point of a grip drag, further
	/// mouse-down events return at once instead of starting a selection.
	/// </summary>
	private bool isOnMoveGrip;

	/// <summary>
	/// Ignored while a command loop is open, when there is no document, or in space mode 0. A left
	/// click moves a grip under the cursor, else adds the entity under the cursor, else starts a
	/// window selection. A right click with no modifiers shows the context menu that matches the
	/// selection.
	/// </summary>
	private void axVDPro_MouseDownEvent(object sender, AxVDrawLib5._DVdrawEvents_MouseDownEvent e)
	{
		if (this.isOnMoveGrip)
			return;
		VDrawI5.vdDocument doc = VDPro.ActiveDocument;
		if (VDPro.CommandAction.OpenLoops > 0 || doc == null) return;
		if (doc.ActiveLayOut.SpaceMode == 0) return;
		if (e.button == 1)
		{
			int i;
			short indexOfEntityGrip = 0;
			VDrawI5.vdFigure entGrip;
			// Looks for a grip at the cursor and returns its owning figure and the grip's row
			// index.
			bool getGrip = doc.GetGripFromPOINT(VDPro.CursorPos, out entGrip, out indexOfEntityGrip);
			if (getGrip)
			{
				//Handle grips

				int IndxGrip;
				short[] OffSets;
				double[] PointA, PointB;
                // Grips is read as a two-dimensional array with one row per grip; only columns 0
                // and 1 (x and y) become the drag start point.
                double[,] gripArray = (double[,])entGrip.Grips;
                PointA = new double[2] { gripArray[indexOfEntityGrip, 0], gripArray[indexOfEntityGrip, 1] };
				this.isOnMoveGrip = true;
				try {
                    // The flag is cleared in finally so that an exception inside GetLine cannot
                    // leave mouse handling disabled.
                    PointB = (double[])VDPro.Utility.GetLine(PointA);
				}
				finally {
					this.isOnMoveGrip = false;
				}
				// A null second point ends the drag without changes.
				if (PointB == null) return;
				IndxGrip = indexOfEntityGrip;
				OffSets = new short[] { (short)IndxGrip };
				entGrip.Invalidate();
				// Moves only the picked grip by the xy difference with z 0: A = (10, 5) and B =
				// (12, 9) move it by (2, 4).
				entGrip.MoveGripPointsAt(OffSets, PointB[0] - PointA[0], PointB[1] - PointA[1], 0);
				entGrip.Update();
				entGrip.Invalidate();
				// Passing null makes the grid show the entity under the cursor, or the document.
				this.UpdatePropertiesWindow(null);
				return;
			}
			VDrawI5.vdFigure Entity = doc.GetEntityFromPOINT(VDPro.CursorPos);
			if (Entity == null)
			{
				//Start selection at window
				i = this.GripSelSet.Count;
				if (!this.GripSelSet.StartSelectAtWindow(VDPro.CursorPos, false))
					return;

				// Every member, including entities selected earlier, gets dot highlighting and
				// grips again.
				foreach (VDrawI5.vdFigure Ref in this.GripSelSet)
				{
					Ref.Invalidate();
					Ref.HighLight = VDrawI5.VdConstHighLight.VdHightLightDot;
					Ref.ShowGrips = true;
					Ref.DrawGrips();
				}
				this.TextWindowWrite("{0} entities selected.", this.GripSelSet.Count);
				// With 3 entities before and 3 after, the handler returns without touching the
				// property grid.
				if (this.GripSelSet.Count <= i)
					return;
			}
			else
			{
				// A click on an entity adds it to the set; it does not toggle an entity that is
				// already selected.
				this.GripSelSet.AddItem(Entity);
				Entity.Invalidate();
				Entity.HighLight = VDrawI5.VdConstHighLight.VdHightLightDot;
				Entity.ShowGrips = true;
				Entity.DrawGrips();
			}
			this.UpdatePropertiesWindow(this.GripSelSet);
		}

		// Checked separately from the left-button branch; any modifier held with the right button
		// shows no menu.
		if (e.button == 2 && e.shift == 0)
		{

			if (VDPro.CommandAction.OpenLoops > 0) return;
			if (GripSelSet == null || GripSelSet.Count == 0)
			{
				inactContextMenu.Show(this, this.axVDPro.PointToClient(Cursor.Position));
				return;
			}
			actContextMenu.Show(this, this.axVDPro.PointToClient(Cursor.Position));
    
		}
	}

	/// <summary>
	/// Stores selSet first, even when the grid is hidden or a command is running. When shown, the
	/// grid displays a non-empty selection, else the entity under the cursor, else the document.
	/// </summary>
	private void UpdatePropertiesWindow(VDrawI5.vdSelection selSet) {
		curSelection = selSet;
        if (!axVDrawProperties.Visible) return;

        VDrawI5.vdDocument doc = VDPro.ActiveDocument;
        // No update while a command loop is open; the stored curSelection is still refreshed.
        if (VDPro.CommandAction.OpenLoops > 0 || doc == null) return;

        //Update property window with selected entities
        if (selSet != null && selSet.Count > 0)
        {
            axVDrawProperties.SelectedObject = selSet;
            return;
        }
		VDrawI5.vdFigure Entity = doc.GetEntityFromPOINT(VDPro.CursorPos);
		if (Entity != null) {
			axVDrawProperties.SelectedObject = Entity;
			return;
		}
		axVDrawProperties.SelectedObject = doc;
	}

	/// <summary>
	/// Resets grips and highlight on the members before RemoveAll, because those calls act on the
	/// set's current contents. It then resets the property grid and redraws.
	/// </summary>
	private void ClearGripSet()
	{ //Clear GripSet
		this.GripSelSet.Invalidate();
		this.GripSelSet.ShowGrips(false);
		this.GripSelSet.HighLight = VDrawI5.VdConstHighLight.VdHightLightShowNormal;
		this.GripSelSet.Update();
		this.GripSelSet.Invalidate();
		this.GripSelSet.RemoveAll();
		this.UpdatePropertiesWindow(null);
        VDPro.Redraw();
	}

    /// <summary>
    /// Erases each member. The log message uses the count taken before RemoveAll; afterwards the
    /// set is empty and the grid falls back to cursor or document.
    /// </summary>
    private void EraseGripSet()
    {
        GripSelSet.Invalidate();
        GripSelSet.ShowGrips(false);
        GripSelSet.HighLight = VDrawI5.VdConstHighLight.VdHightLightShowNormal;
        foreach (VDrawI5.vdFigure Ref in GripSelSet)
        {
            Ref.Invalidate();
            Ref.Erase();
        }

        TextWindowWrite("Erase {0} found.", GripSelSet.Count);

        GripSelSet.RemoveAll();
        UpdatePropertiesWindow(null);
        VDPro.Redraw();
    }

    /// <summary>
    /// Set by VectorCad_Closed after raising VdOnClosed and cleared by VectorCad_FormClosed, which
    /// checks it before raising.
    /// </summary>
    private bool vdOnClosedRaised;

    private void VectorCad_Closed(object sender, System.EventArgs e)
    {
        if(VdOnClosed != null)
				VdOnClosed();
        vdOnClosedRaised = true;
    }

    /// <summary>
    /// From a context menu the pane is only opened and an open pane is left alone; from the main
    /// menu or Ctrl+1 it toggles. Opening narrows the drawing control by 310 px and places a 290 px
    /// grid 10 px to its right.
    /// </summary>
    private void mnuProperties_Click(object sender, System.EventArgs e)
    {
		int sideSpace = 300;
		int spacing = 10;
		MenuItem item = (sender as MenuItem);
		bool fromContextMenu = item != null && item.Parent != null && item.Parent is ContextMenu;
		if (fromContextMenu) {
			if (mnuProperties.Checked)
				return;
			mnuProperties.Checked = true;
		}
		else
			mnuProperties.Checked = !mnuProperties.Checked;

        if (mnuProperties.Checked)//Becomes showing 
        {
            // With the control at Left 4 and Width 992, it becomes 682 wide and the grid's Left is
            // 4 + 682 + 10 = 696; closing adds the 310 px back.
            VDPro.Width -= sideSpace + spacing;
			this.axVDrawProperties.Visible = true;
			this.axVDrawProperties.Width = sideSpace - spacing;
			this.axVDrawProperties.Left = VDPro.Right + spacing;
			this.UpdatePropertiesWindow(curSelection);
        }
        else
        {
            VDPro.Width += sideSpace + spacing;
            this.axVDrawProperties.Visible = false;
        }
    }

    #region Main Toolbar
    /// <summary>
    /// The layer list is rebuilt after every main-toolbar command, because new, open and similar
    /// actions can change the document's layers.
    /// </summary>
    public void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        ToolBarCommandStarted(sender, e, toolBarMain_ButtonClick);
        commands.ToolBarMain_ButtonClick(sender, e);
        UpdateLayerList();
    }

    #endregion

    #region Zoom ToolbarAndMenu

    public void toolBarZoom_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        ToolBarCommandStarted(sender, e, toolBarZoom_ButtonClick);

        commands.ToolBarZoom_ButtonClick(sender, e);
    }
    #endregion

    #region Undo Toolbar
    private void toolBarUndo_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        ToolBarCommandStarted(sender, e, toolBarUndo_ButtonClick);

        // Undo and redo go through the menu handlers with a null sender, so the recorded last
        // command stays this toolbar click.
        if (e.Button == toolBarUndoBtn) mnuUndo_Click(null, null);
        if (e.Button == toolBarUndoRedoBtn) mnuRedo_Click(null, null);
        if (e.Button == toolBarUndoBeginBtn) VDPro.CommandAction.Undo("BEGIN");
        if (e.Button == toolBarUndoEndBtn) VDPro.CommandAction.Undo("END");
    }
    #endregion

    #region Draw Toolbar

    /// <summary>
    /// Buttons are matched by their string Tag; a button whose Tag is not a string is ignored after
    /// ToolBarCommandStarted has run.
    /// </summary>
    public void toolBarDraw_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        ToolBarCommandStarted(sender, e, toolBarDraw_ButtonClick);

        string tag = e.Button.Tag as string;
        if (tag == null)return;

        if (tag == "toolBarDrawLine") mnuLine_Click(null, null);
        if (tag == "toolBarDrawArc") mnuArc3p_Click(null, null);
        if (tag == "toolBarDrawCircle") mnuCircle2p_Click(null, null);
        if (tag == "toolBarDrawEllipse") mnuEllipse_Click(null, null);
        if (tag == "toolBarDrawPolyline") mnuPolyline_Click(null, null);
        if (tag == "toolBarDrawRectangle") mnuRectangle_Click(null, null);
        if (tag == "toolBarDrawDtext") mnuText_Click(null, null);
        if (tag == "toolBarDrawAttributeDefinition") MessageBox.Show("Attribute definition not implemented.");
        if (tag == "toolBarDrawMakeBlock") VDPro.CommandAction.CmdMakeBlock("USER", "USER", "USER");
        if (tag == "toolBarDrawInsertBlock") mnuInsertBlock_Click(null, null);
        if (tag == "toolBarDrawImage") mnuInsertImage_Click(null, null);
    }
    #endregion

    #region Drawing Commands

    private bool jobPromptActive;

	/// <summary>
	/// jobPromptActive blocks re-entry while the prompt is being copied to the history and command
	/// label, and a prompt of exactly one space is skipped. Non-null text is logged; then
	/// e.promptText is cleared.
	/// </summary>
	private void axVDPro_JobPrompt(object sender, AxVDrawLib5._DVdrawEvents_JobPromptEvent e) {
		if (jobPromptActive || e.promptText == " ") return;

		jobPromptActive = true;
		var prompt = e.promptText;
		 
		cmdLine.curCommand.prompt = prompt;
        if (prompt != null) {
            TextWindowWrite(prompt);
        }
        cmdLine.UpdateCommandLabel();

		e.promptText = null;
        jobPromptActive = false;
    }

    #endregion

    private void mnuAboutUs_Click(object sender, System.EventArgs e)
    {
        VDPro.ShowAboutBox();
    }

    #region Toolbars
    /// <summary>
    /// A toolbar's Text is the key used both in the HiddenToolbars setting and in the Toolbars
    /// menu. The texts must therefore be set before the settings are read, and renaming a toolbar
    /// changes which stored entry applies to it.
    /// </summary>
    public void InitDefaultToolBars()
    {
        toolBarMain.Text = "Main";
        toolBarZoom.Text = "Zoom";
        toolBarUndo.Text = "Undo";
        toolBarDraw.Text = "Draw";
        toolBarModify.Text = "Modify";
        toolBarOsnap.Text = "Osnap";
        toolBarView.Text = "View";
        toolBarDimension.Text = "Dimension";

		// Upgrade copies settings saved by an earlier application version into the current ones;
		// clearing NeedUpgrade keeps this to a single run.
		if (ToolbarSettings.Default.NeedUpgrade) {
			ToolbarSettings.Default.Upgrade();
			ToolbarSettings.Default.NeedUpgrade = false;
		}

		var toolBars = ToolbarSettings.Default.HiddenToolbars;
		// With no stored list, Main, Dimension, Undo, Draw and View start hidden, leaving Zoom,
		// Modify, Osnap and the Layer strip visible. The list is saved at once.
		if (toolBars == null) {
			toolBars = new System.Collections.Specialized.StringCollection();
			ToolbarSettings.Default.HiddenToolbars = toolBars;
			// Default toolbars visibility
			toolBars.Add(toolBarMain.Text);
			toolBars.Add(toolBarDimension.Text);
			toolBars.Add(toolBarUndo.Text);
			toolBars.Add(toolBarDraw.Text);
			toolBars.Add(toolBarView.Text);
			ToolbarSettings.Default.Save();
		}

		// A toolbar is shown when its name is absent from the hidden list.
		AddToolBar(toolBarZoom, DockStyle.Top, toolBars.IndexOf(toolBarZoom.Text)==-1);
        AddToolBar(toolBarModify, DockStyle.Top, toolBars.IndexOf(toolBarModify.Text) == -1);
        AddToolBar(toolBarOsnap, DockStyle.Top, toolBars.IndexOf(toolBarOsnap.Text) == -1);
		AddToolBar(toolBarUndo, DockStyle.Top, toolBars.IndexOf(toolBarUndo.Text) == -1);
		AddToolBar(toolBarView, DockStyle.Top, toolBars.IndexOf(toolBarView.Text) == -1);
		AddToolBar(toolBarDimension, DockStyle.Top, toolBars.IndexOf(toolBarDimension.Text) == -1);
		AddToolBar(toolBarMain, DockStyle.Top, toolBars.IndexOf(toolBarMain.Text) == -1);
        AddToolBar(toolBarDraw, DockStyle.Top, toolBars.IndexOf(toolBarDraw.Text) == -1);

        //Layer strip
		ToolBarDockHolder th = toolBarManager.AddControl(layerCombo, DockStyle.Top);
		th.AllowedBorders = AllowedBorders.Top;
		th.ToolbarTitle = "Layer";
		// The layer strip's hidden-list key is the literal "Layer", the same string used as its
		// ToolbarTitle.
		th.Visible = toolBars.IndexOf("Layer") == -1;

		// From now on, height changes of the top dock area shift the drawing control and property
		// grid through ToolBarTopLayout.
		toolBarManager.Top.Layout += new LayoutEventHandler(ToolBarTopLayout);
	}

	/// <summary>
	/// Creates the manager on the first call. It adds the bar to the form's controls only if
	/// missing, docks and shows or hides it, and adds a Toolbars menu item named after bar.Text.
	/// </summary>
	public void AddToolBar(ToolBar bar, DockStyle site, bool visible)
    {
		if (toolBarManager == null)
			toolBarManager = new ToolBarManager(this, this);

		if (!this.Controls.Contains(bar))
            this.Controls.Add(bar);
		
		ToolBarDockHolder th = toolBarManager.AddControl(bar, site);
        th.AllowedBorders = AllowedBorders.Top;
		toolBarManager.ShowControl(bar, visible);
		// mnuToolBars_Popup clears and rebuilds these items from the manager each time the menu
		// opens.
		MenuItem item = new MenuItem(bar.Text);
		item.Click += new EventHandler(mnuToolBars_Click);
		mnuToolBars.MenuItems.Add(item);
    }
    #endregion

    #region Toolbars Submenu
    /// <summary>
    /// Finds the toolbar by the clicked item's text and flips its visibility. Before flipping, it
    /// records the new state in the hidden list (adds the name when hiding, removes it when
    /// showing) and saves.
    /// </summary>
    internal void mnuToolBars_Click(object sender, EventArgs e) {
		MenuItem I = sender as MenuItem;
		if (I == null) return;

		ToolBarDockHolder th = toolBarManager.GetHolder(I.Text);
		if (th == null) return;

		var hiddenToolBars = ToolbarSettings.Default.HiddenToolbars;
		if (hiddenToolBars != null)
		{
			// The target visibility is computed before ShowControl runs, so the saved list matches
			// the state the toolbar is about to take.
			bool visible = !th.Control.Visible;
			var pos = hiddenToolBars.IndexOf(I.Text);
			if (!visible && pos == -1)
				hiddenToolBars.Add(I.Text);
			if (visible && pos != -1)
				hiddenToolBars.RemoveAt(pos);
			
		}
		ToolbarSettings.Default.Save();

		// When HiddenToolbars is null, the list is skipped but the toolbar still toggles and Save
		// is still called.
		toolBarManager.ShowControl(th.Control, !th.Control.Visible);
		I.Checked = th.Control.Visible;	
	}

	/// <summary>
	/// Rebuilds one checked item per managed control from its holder's title and visibility, so the
	/// menu follows changes made elsewhere.
	/// </summary>
	internal void mnuToolBars_Popup(object sender, EventArgs e) {
		mnuToolBars.MenuItems.Clear();
		foreach (Control tb in toolBarManager.GetControls()) {
			ToolBarDockHolder holder = toolBarManager.GetHolder(tb);
			MenuItem menuItem = new MenuItem(holder.ToolbarTitle);
			menuItem.Click += new EventHandler(mnuToolBars_Click);
			menuItem.Checked = holder.Visible;
			mnuToolBars.MenuItems.Add(menuItem);
		}
	}
	#endregion
	private void mnuLayer_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        VDPro.CommandAction.LayerControl();

        //This is very important, because the layerControl Form Manipulates the library layers      		
        UpdateLayerList();
        VDPro.Redraw();
        MenuCommandEnded();
    }

    #region Modify Toolbar
    private void toolBarModify_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        this.ToolBarCommandStarted(sender, e, toolBarModify_ButtonClick);

        if (e.Button == toolBarModifyErase) mnuErase_Click(null, null);
        if (e.Button == toolBarModifyMove) mnuMove_Click(null, null);
        if (e.Button == toolBarModifyCopy) mnuCopy_Click(null, null);
        if (e.Button == toolBarModifyRotate) mnuRotate_Click(null, null);
        if (e.Button == toolBarModifyScale) mnuScale_Click(null, null);
        if (e.Button == toolBarModifyExplode) mnuExplode_Click(null, null);
        if (e.Button == toolBarModifyStretch) mnuStretch_Click(null, null);
        if (e.Button == toolBarModifyTrim) mnuTrim_Click(null, null);
        if (e.Button == toolBarModifyExtend) mnuExtend_Click(null, null);
        if (e.Button == toolBarModifyFillet) mnuFillet_Click(null, null);
        if (e.Button == toolBarModifyOffset) mnuOffset_Click(null, null);
        if (e.Button == toolBarModifyBreak) mnuBreak_Click(null, null);
        if (e.Button == toolBarModifyFilletPolyline) MessageBox.Show("Fillet polyline not implemented.");
    }
    #endregion


    #region Context menu
    /// <summary>
    /// Moves the grip selection, or one entity picked by the user when nothing is selected, to the
    /// front of the draw order. ClearGripHelper removes grips when the using block ends.
    /// </summary>
    private void mnuBringToFront_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper())
        {
            MenuCommandStarted(sender);

            // The members are copied first, because the grip set is read before the user may be
            // prompted.
            ArrayList figures = new ArrayList();
            foreach (VDrawI5.vdFigure F in GripSelSet)
            {
                figures.Add(F);
            }
            // With an empty set the user picks one entity; a cancelled pick ends the command
            // without reordering.
            if (this.GripSelSet.Count == 0)
            {
                object pointData = VDPro.CursorPos;
                VDPro.Prompt("Select entity");
                VDrawI5.vdFigure e1 = VDPro.Utility.GetEntity(ref pointData);
                if (e1 == null)
                {
                    MenuCommandEnded();
                    return;
                }
                figures.Add(e1);
            }
            foreach (VDrawI5.vdFigure F in figures)
            {
                VDPro.ActiveDocument.Entities.ChangeOrder(F, 0); //Moves to front
                F.Invalidate();
            }
            MenuCommandEnded();
        }
    }

    private void mnuSendToBack_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper())
        {
            MenuCommandStarted(sender);
            ArrayList figures = new ArrayList();
            foreach (VDrawI5.vdFigure F in GripSelSet)
            {
                figures.Add(F);
            }
            if (this.GripSelSet.Count == 0)
            {
                object pointData = VDPro.CursorPos;
                VDPro.Prompt("Select entity");
                VDrawI5.vdFigure e1 = VDPro.Utility.GetEntity(ref pointData);
                if (e1 == null)
                {
                    MenuCommandEnded();
                    return;
                }
                figures.Add(e1);
            }
            foreach (VDrawI5.vdFigure F in figures)
            {
                VDPro.ActiveDocument.Entities.ChangeOrder(F, 1); //Move to back
                F.Invalidate();
            }
            MenuCommandEnded();
        }
    }
    #endregion

    #region OSNAP toolbar

    /// <summary>
    /// Rebuilds the object-snap mask from the toggle buttons on every click. Clear first releases
    /// all seven, giving mask 0. UpdateOsnapToolbar decodes the same bit values, so the two must
    /// stay in step.
    /// </summary>
    private void toolBarOsnap_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
        if (e.Button == toolBarOsnapClear) {
            toolBarOsnapEnd.Pushed = false;
            toolBarOsnapMiddle.Pushed = false;
            toolBarOsnapCenter.Pushed = false;
            toolBarOsnapIns.Pushed = false;
            toolBarOsnapPerpendicular.Pushed = false;
            toolBarOsnapNearest.Pushed = false;
            toolBarOsnapIntersection.Pushed = false;
        }
        // End and Center pushed give 1 + 4 = 5; all seven give 127.
        int OsnapMode = 0;
        if (toolBarOsnapEnd.Pushed)
            OsnapMode += 1;
        if (toolBarOsnapMiddle.Pushed)
            OsnapMode += 2;
        if (toolBarOsnapCenter.Pushed)
            OsnapMode += 4;
        if (toolBarOsnapIns.Pushed)
            OsnapMode += 8;
        if (toolBarOsnapPerpendicular.Pushed)
            OsnapMode += 16;
        if (toolBarOsnapNearest.Pushed)
            OsnapMode += 32;
        if (toolBarOsnapIntersection.Pushed)
            OsnapMode += 64;
        // The mask goes to the document and the status-bar OSNAP indicator is refreshed.
        VDPro.ActiveDocument.OsnapMode = OsnapMode;

        UpdateStatusBar();
    }


    #endregion

    #region INSERT construct menu & functions

    /// <summary>
    /// Neither this handler nor the write and image handlers after it change lastCommand except
    /// through MenuCommandStarted; this one calls neither Started nor Ended.
    /// </summary>
    private void mnuInsertBlock_Click(object sender, System.EventArgs e)
    {
        // Calls the PickBlockForm dialog and lets the user select a block.
        // After pressing the OK button in the PickBlockForm dialog you can insert the block by moving the mouse and clicking at the right point.
        VDPro.CommandAction.CmdInsertBlockDialog();

        // Runs after the insert dialog returns, so images arriving with the block are embedded.
        vdLib.VDrawUtility.MakeAllImagesEmbedded();
    }

    /// <summary>
    /// The block name is the clicked item's text, as filled in by mnuWriteBlockExisting_Popup.
    /// </summary>
    private void mnuWriteBlockFromExisting_Click(object sender, EventArgs e) {
		MenuItem mi;
		using (new ClearGripHelper()) {
		    mi = sender as MenuItem;
            VDPro.CommandAction.CmdWriteBlock(mi.Text,"USER","USER");

            vdLib.VDrawUtility.MakeAllImagesEmbedded();
        }
	}

    /// <summary>
    /// Rebuilt on every open; with no blocks, a single disabled placeholder is shown.
    /// </summary>
    private void mnuWriteBlockExisting_Popup(object sender, EventArgs e) {
        mnuWriteBlockExisting.MenuItems.Clear();

        if (VDPro.ActiveDocument.Blocks.Count==0) {
            MenuItem item1 = new MenuItem("No blocks defined.");
            item1.Enabled = false;
            mnuWriteBlockExisting.MenuItems.Add(item1);
            return;
        }
        foreach (VDrawI5.vdBlock b in VDPro.ActiveDocument.Blocks) {
            MenuItem item = new MenuItem(b.Name, new EventHandler(mnuWriteBlockFromExisting_Click));
            mnuWriteBlockExisting.MenuItems.Add(item);
        }
    }


    private void mnuInsertImage_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);
        VDPro.CommandAction.CmdImage("", "USER");
        vdLib.VDrawUtility.MakeAllImagesEmbedded();
        MenuCommandEnded();
    }

    #endregion INSERT construct menu & functions

    #region Tools menu & functions

    private void mnuOptions_Click(object sender, System.EventArgs e)
    {
        commands.DrawingOptions.ShowDialog(this);
    }

    #endregion

    /// <summary>
    /// Choosing the last item opens the layer dialog. A name no longer found in the document, such
    /// as the separator, only rebuilds the list, which resets the text to the active layer. Any
    /// other name becomes the active layer.
    /// </summary>
    private void layerCombo_SelectionChangeCommitted(object sender, EventArgs e)
    {
        if (layerCombo.SelectedIndex == layerCombo.Items.Count - 1)
        {
            mnuLayer_Click(null, null);
            UpdateLayerList();
            return;
        }
        if (VDPro.ActiveDocument.Layers.FindName(layerCombo.Text) == null)
        {
            UpdateLayerList();
            return;
        }

        VDPro.ActiveDocument.ActiveLayer = layerCombo.Text;
    }

    /// <summary>
    /// Unwraps the control's document into the managed vdDocument; it is null when there is no
    /// wrapper or the wrapper has another type.
    /// </summary>
    private VectorDraw.Professional.vdObjects.vdDocument GetActiveDocument()
    {
        VDrawI5.vdObject vdProObj = VDPro.ActiveDocument.GetWrapperObject(VDPro.ActiveDocument);
        if (vdProObj == null) return null;
        VectorDraw.Professional.vdObjects.vdDocument doc = vdProObj.WrapperObject as VectorDraw.Professional.vdObjects.vdDocument;

        return doc;
    }

    private void mnuFormatTextStyle_Click(object sender, System.EventArgs e)
    {
        VectorDraw.Professional.Dialogs.frmTextStyle.Show(GetActiveDocument());
    }

    /// <summary>
    /// Shared setup after a drawing is opened or created. It resets a non-identity view matrix,
    /// tries template files, loads options, refreshes layers and user layer, status bar and
    /// property grid, and clears the modified flag.
    /// </summary>
    private void axVDPro_AfterOpenDocument(object sender, System.EventArgs e)
    {
        bool zoomExtents = false;
        {
            // A reset view is remembered so that zoom extents runs last, after layers and options
            // are in place.
            if (GetActiveDocument().ActiveLayOut.World2ViewMatrix != VectorDraw.Geometry.Matrix.Identity) {
				GetActiveDocument().ActiveLayOut.World2ViewMatrix = VectorDraw.Geometry.Matrix.Identity;
                zoomExtents = true;
            }
        }
        // Template files are opened into the active document after the view reset and before
        // options are loaded.
        OpenTemplateDrawing();


        
        commands.DrawingOptions.LoadConfig();
        UpdateLayerList();

        if (userDrawingLayer != null) {
            if (VDPro.ActiveDocument.Layers.FindName(userDrawingLayer) == null) {
                VDPro.ActiveDocument.Layers.Add(userDrawingLayer);
            }
            VDPro.ActiveDocument.ActiveLayer = userDrawingLayer;
        }

        UpdateStatusBar();
		// Points the grid at the control's document, then UpdatePropertiesWindow(null) may replace
		// it with the entity under the cursor when the grid is visible.
		axVDrawProperties.SelectedObject = axVDPro.ActiveDocument;
		UpdatePropertiesWindow(null);
        GetActiveDocument().OsnapModePreserve = true;
        // Cleared after template, layer and option changes, so the drawing starts out unmodified.
        VDPro.ActiveDocument.SetModifiedFlag(false);

        if (zoomExtents)
            commands.ZoomExtends();

    }


    /// <summary>
    /// Separate from the setup handler: it only forwards the event to AfterOpenCadDocument
    /// subscribers.
    /// </summary>
    private void axVDPro_AfterOpenDocument_Notify(object sender, System.EventArgs e) {
        if(AfterOpenCadDocument!=null)
            AfterOpenCadDocument(sender, e);
    }

    private void mnuSave_Click(object sender, System.EventArgs e)
    {
        //CUSTOMIZATION - START
        if (evaluationMode) return;
        //CUSTOMIZATION - END
        commands.SaveDrawing();
    }

    private void mnuFormatPointStyle_Click(object sender, System.EventArgs e)
    {
        VDrawI5.vdObject vdProObj = VDPro.ActiveDocument.GetWrapperObject(VDPro.ActiveDocument);
        VectorDraw.Professional.vdObjects.vdDocument doc = vdProObj.WrapperObject as VectorDraw.Professional.vdObjects.vdDocument;

        VectorDraw.Professional.Dialogs.frmPointStyleDialog.Show(doc);
    }

    private void mnuExplode_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdExplode(UserOrCurrentSelSet());
            MenuCommandEnded();
        }
    }

    private void mnuExtend_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdExtend(UserOrCurrentSelSet(), "USER");
            MenuCommandEnded();
        }
    }

    /// <summary>
    /// Returns the current grip set when it has members, otherwise the string "USER", the same
    /// literal the other command calls in this form pass.
    /// </summary>
    private object UserOrCurrentSelSet() {
        if (GripSelSet.Count > 0) return GripSelSet;
        else return "USER";
    }

    private void mnuTrim_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdTrim(UserOrCurrentSelSet(), "USER");
            MenuCommandEnded();
        }
    }

    private void mnuFillet_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdFillet("USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuOffset_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdOffset("USER", "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuBreak_Click(object sender, System.EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdBreak("USER", "USER", "USER");
            MenuCommandEnded();
        }
	}

	/// <summary>
	/// Disposable scope for editing commands. The constructor records the document's last entity.
	/// Dispose clears the grip set and the grips and highlight of every entity added after that
	/// one, unless the drawing control was disposed meanwhile.
	/// </summary>
	private class ClearGripHelper : IDisposable
	{
		VDrawI5.vdFigure lastEnt;
		VectorCad form;

		/// <summary>
		/// Uses the static CadForm and VDPro, not the form that created the helper.
		/// </summary>
		public ClearGripHelper()
		{
			form = VectorCad.CadForm;
			lastEnt = VectorCad.VDPro.ActiveDocument.Entities.Last;
		}

		public void Dispose()
		{
			if (!form.vdProDisposed)
				form.RemoveGrips(lastEnt);
		}
	}

    /// <summary>
    /// Snapshot of one toolbar click (sender, args and handler), enough for
    /// lastToolBarCmdMenu_click to replay it.
    /// </summary>
    private class LastToolBarCmd {
        public ToolBarButtonClickEventHandler handler;
        public object s;
        public ToolBarButtonClickEventArgs args;

        public LastToolBarCmd(object sender, ToolBarButtonClickEventArgs args, ToolBarButtonClickEventHandler handler) {
            s = sender;
            this.args = args;
            this.handler = handler;
        }
	  }

    /// <summary>
    /// Maximizes the window, clears the modified flag and starts a new drawing, which runs the
    /// shared open-setup before the theme helper runs.
    /// </summary>
    private void VectorCad_Load(object sender, System.EventArgs e)
    {
		WindowState = FormWindowState.Maximized;
        
		VDPro.ActiveDocument.SetModifiedFlag(false);
		mnuNew_Click(null,null);
        GARNOTRO.Base.Drawing.UI.WindowXPThemeHelper.FormLoad(this);
    }

    private void toolBarView_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        ToolBarCommandStarted(sender, e, toolBarView_ButtonClick);

        if (e.Button == toolBarViewRedraw) mnuRedraw_Click(null, null);
        if (e.Button == toolBarViewTop) mnuViewTop_Click(null, null);
        if (e.Button == toolBarViewBottom) mnuViewBottom_Click(null, null);
        if (e.Button == toolBarViewLeft) mnuViewLeft_Click(null, null);
        if (e.Button == toolBarViewRight) mnuViewRight_Click(null, null);
        if (e.Button == toolBarViewFront) mnuViewFront_Click(null, null);
        if (e.Button == toolBarViewBack) mnuViewBack_Click(null, null);
        if (e.Button == toolBarViewSW) mnuViewSW_Click(null, null);
        if (e.Button == toolBarViewSE) mnuViewSE_Click(null, null);
        if (e.Button == toolBarViewNW) mnuViewNW_Click(null, null);
        if (e.Button == toolBarViewNE) mnuViewNE_Click(null, null);
        if (e.Button == toolBarViewRotate3d) mnuRotate3D_Click(null, null);
    }

    private void VectorCad_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
    }



    /// <summary>
    /// Evaluation mode clears the modified flag first. If NewDrawing returns false, nothing else
    /// happens. Otherwise the open-setup runs, then AfterNewCadDocument subscribers are called.
    /// </summary>
    private void mnuNew_Click(object sender, System.EventArgs e)
    {
        if (evaluationMode) VDPro.ActiveDocument.SetModifiedFlag(false);
        if (!commands.NewDrawing()) return;
		axVDPro_AfterOpenDocument(sender, e);
        if(AfterNewCadDocument!=null)
            AfterNewCadDocument(sender, e);
    }

    /// <summary>
    /// Clears the modified flag in every mode before starting a new drawing.
    /// </summary>
    public void ForceNewDrawing()
    {
        VDPro.ActiveDocument.SetModifiedFlag(false);
        mnuNew_Click(null, null);
    }

	/// <summary>
	/// Replays the last toolbar click through its stored handler; does nothing when the last
	/// command came from a menu.
	/// </summary>
	private void lastToolBarCmdMenu_click(object sender, EventArgs e) {
		LastToolBarCmd lc = lastCommand as LastToolBarCmd;
		if (lc == null) return;
        lc.handler(lc.s, lc.args);
	}

	/// <summary>
	/// Builds a new item on every read. A menu command becomes a clone with "Repeat: " prepended
	/// unless its text already starts with it, a toolbar command becomes a new item wired to
	/// replay, and nothing run yet gives null.
	/// </summary>
	private MenuItem LastMenuItem {
		get {
			if (lastCommand is MenuItem) {
				MenuItem m =  (lastCommand as MenuItem).CloneMenu();
                // IndexOf returning 0 means the text already starts with the prefix, so repeating
                // a repeat does not stack "Repeat: Repeat: ".
                if (m.Text.IndexOf("Repeat:") != 0)
                    m.Text = "Repeat: " + m.Text;
                return m;
			
			}
			if (lastCommand is LastToolBarCmd) {
				LastToolBarCmd tbc = lastCommand as LastToolBarCmd;
				MenuItem m = new MenuItem("Repeat: " +  tbc.args.Button.Text);
				m.Click+=new EventHandler(lastToolBarCmdMenu_click);
				return m;
			}
			return null;
		}
	}

    /// <summary>
    /// When a last command exists, the menu is rebuilt and the repeat entry and a separator are
    /// added at the top. Inserting both at index 0 leaves the repeat entry first and the separator
    /// second.
    /// </summary>
    private void inactContextMenu_Popup(object sender, EventArgs e) {
        if (LastMenuItem == null) return;
        InitContextMenus();
		MenuItem seperator = new MenuItem("-");
		inactContextMenu.MenuItems.Add(0, seperator);
        inactContextMenu.MenuItems.Add(0, LastMenuItem);
    }

    private void actContextMenu_Popup(object sender, EventArgs e) {
        if (LastMenuItem == null) return;
        InitContextMenus();
		MenuItem seperator = new MenuItem("-");
		actContextMenu.MenuItems.Add(0, seperator);
        actContextMenu.MenuItems.Add(0, LastMenuItem);
    }

    /// <summary>
    /// Asks for a file, an insertion point, a scale and a rotation. A cancelled dialog or point
    /// ends the command. A null scale becomes 1.0 and is used for both x and y, with z scale 1.0,
    /// and a failed angle prompt gives rotation 0.
    /// </summary>
    private void mnuInsertXref_Click(object sender, System.EventArgs e)
    {
        MenuCommandStarted(sender);

        OpenFileDialog dlg = new OpenFileDialog();

        dlg.Title = "External reference";
        dlg.Filter = "All drawing files (dwg, dxf, dgn, vdf, vdi, vdp) |*.dwg;*.dxf;*.dgn;*.vdf;*.vdi;*.vdp|" +
            "All image files (bmp, jpg, gif, tif, png, tga) |*.bmp;*.jpg;*.gif;*.tif;*.png;*.tga";

        if (dlg.ShowDialog(this) != DialogResult.OK) {
            MenuCommandEnded();
            return;
        }

        VidLibNet.Point3d resultPoint = this.vdLib.Utility.GetPoint("Select insertion point:");
        if (resultPoint == null) {
            MenuCommandEnded();
            return;
        }

        VDPro.Prompt("Scale factor: <1>");

        // The distance is measured from the chosen insertion point.
        object s = VDPro.Utility.GetDist(resultPoint.AsDoubleArray());
        if (s == null) s = 1.0;
        object s1 = s;

        double rot;
        if (!this.vdLib.Utility.GetAngle(out rot, resultPoint, "Rotation angle: <0>"))
            rot = 0.0;

        VDPro.CommandAction.CmdXref("a", dlg.FileName, resultPoint.X, resultPoint.Y, resultPoint.Z, (double)s, (double)s1, 1.0, rot, 0);

        MenuCommandEnded();

    }

    /// <summary>
    /// Handles only drops that carry the file-list format. Otherwise it returns without setting
    /// e.cancel. Otherwise the drop is cancelled and a single file is opened through commands;
    /// several files are rejected with a message.
    /// </summary>
    private void axVDPro_VDDragDropEx(object sender, AxVDrawLib5._DVdrawEvents_VDDragDropExEvent e) {
		int recFmt = 15; //--UDT_Files' + '--UDT_Url' + 'UD_UnicodeText'
		int indx = e.dataObject.FindItemType(recFmt);
		// An index of ushort.MaxValue is treated as "format not present".
		if (indx == ushort.MaxValue) return;

        e.cancel = 1; //Cancels the drag/drop  

        string[] filenames = (string[])e.dataObject.GetItem(indx, ref recFmt);
		if (filenames == null || filenames.Length == 0) return;
        if (filenames.Length > 1)
        {
            MessageBox.Show(this, "Opening multiple files via drag & drop is not supported.", "Multiple files not supported", MessageBoxButtons.OK);
            return;
        }
        var s = filenames[0];
        commands.OpenDrawing(s);
    }

    /// <summary>
    /// Gives the history list's height to or takes it from the drawing control, so the two share
    /// the same space.
    /// </summary>
    private void mnuViewHistory_Click(object sender, System.EventArgs e)
    {
        mnuViewHistory.Checked = !mnuViewHistory.Checked;
        if (mnuViewHistory.Checked) 
        {
			VDPro.Height -= textWindowList.Height;
			textWindowList.Visible = true;
        }
        else 
        {
			VDPro.Height += textWindowList.Height;
            textWindowList.Visible = false;
        }
    }

	/// <summary>
	/// lastToolBarTopHeight starts at 0. When the top dock area grows from 0 to 52, delta is -52:
	/// the control and grid move down by 52 and lose 52 px of height. Shrinking reverses this.
	/// </summary>
	int lastToolBarTopHeight;
	private void ToolBarTopLayout(object sender, LayoutEventArgs e) {
		if (toolBarManager.Top.Height == lastToolBarTopHeight)
			return;
		int delta = lastToolBarTopHeight - toolBarManager.Top.Height;
		axVDPro.Top -= delta;
		axVDPro.Height += delta;
		axVDrawProperties.Top -= delta;
		axVDrawProperties.Height += delta;
		lastToolBarTopHeight = toolBarManager.Top.Height;
	}

	private void toolBarDimension_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
		ToolBarCommandStarted(sender, e, toolBarDimension_ButtonClick);

		if (e.Button == toolBarDimensionAligned)
			mnuDimensionAligned_Click(null, null);
		if (e.Button == toolBarDimensionVertical)
			mnuDimensionVertical_Click(null, null);
		if (e.Button == toolBarDimensionHorizontal)
			mnuDimensionHorizontal_Click(null, null);
		if (e.Button == toolBarDimensionAngular)
			mnuDimensionAngular_Click(null, null);
		if (e.Button == toolBarDimensionQuickDim)
			MessageBox.Show("QuickDim not implemented.");
		if (e.Button == toolBarDimensionDiameter)
			mnuDimensionDiameter_Click(null, null);
		if (e.Button == toolBarDimensionRadial)
			mnuDimensionRadial_Click(null, null);
	}

	private void mnuDimensionHorizontal_Click(object sender, EventArgs e) {
		MenuCommandStarted(sender);

		VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Rotated, "USER", "USER", 0);

		MenuCommandEnded();
	}

	private void mnuDimensionVertical_Click(object sender, EventArgs e) {
		MenuCommandStarted(sender);

		// Same rotated dimension as Horizontal, but at PI/2 (90 degrees).
		VDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Rotated, "USER", "USER", Math.PI/2);

		MenuCommandEnded();
	}

	private void mnuDimensionRadial_Click(object sender, EventArgs e) {
		MenuCommandStarted(sender);

		this.axVDPro.CommandAction.CmdDim(VDrawI5.VdConstDimType.dim_Radial, "USER", "USER", 0);

		MenuCommandEnded();
	}

	private void mnuEditCopy_Click(object sender, EventArgs e) {
		//CUSTOMIZATION - START
		if (evaluationMode) return;
		//CUSTOMIZATION - END
		using(new ClearGripHelper())
		{
			MenuCommandStarted(sender);
			commands.EditCopy("USER");
			MenuCommandEnded();
		}
	}

	private void mnuEditPaste_Click(object sender, EventArgs e) {
		using (new ClearGripHelper()) {
			MenuCommandStarted(sender);
			VDPro.CommandAction.CmdClipPaste("USER");
			MenuCommandEnded();
		}
	}

    private void labelCurCommand_TextChanged(object sender, EventArgs e) {
    }

    /// <summary>
    /// Keeps the command text box right after the label with its right edge fixed. An empty label
    /// gives the box the label's Left position. Otherwise the box starts 3 px past the label's
    /// right edge.
    /// </summary>
    private void labelCurCommand_Layout(object sender, LayoutEventArgs e) {
        if (labelCurCommand.Text.Length == 0) {
            int diff = textBoxCmdLine.Left - labelCurCommand.Left;
            if (diff == 0) return; 
            textBoxCmdLine.Left = labelCurCommand.Left;
            textBoxCmdLine.Width += diff;
            return;

        }
        // With box Left 4 and label Right 80, diff2 is -76: Left becomes 83 and Width drops by 79,
        // so 83 + (W - 79) = 4 + W.
        int diff2 = textBoxCmdLine.Left - labelCurCommand.Right;
        textBoxCmdLine.Left = labelCurCommand.Right + 3;
        textBoxCmdLine.Width += diff2 - 3;
    }

	private void axVDPro_Disposed(object sender, EventArgs e) {
		vdProDisposed = true;
	}

	EventHandler idleHandler;

	/// <summary>
	/// When disposing with components present, idleHandler is also removed from the static
	/// Application.Idle event, which would otherwise keep referencing this form.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
			Application.Idle -= idleHandler;
		}
		base.Dispose(disposing);
	}

	private void layerCombo_DropDown(object sender, EventArgs e) {
		UpdateLayerList();
	}

    /// <summary>
    /// Skipped while the list is open, so items do not change under the user's pick; otherwise a
    /// mismatch between combo text and active layer triggers a rebuild.
    /// </summary>
    private void Application_Idle(object sender, EventArgs e) {
        if (layerCombo.DroppedDown || layerCombo.Text == VDPro.ActiveDocument.ActiveLayer)
            return;
        UpdateLayerList();
    }

    /// <summary>
    /// Disables save, print, copy, cut, PDF export, recent files and write-block, and removes every
    /// main-toolbar button; nothing here undoes this.
    /// </summary>
    private void UpdateEvalMode()
    {
	if (evaluationMode)
	{
	    mnuSave.Enabled = false;
	    mnuSaveAs.Enabled = false;
	    mnuPrint.Enabled = false;
	    mnuPrinterSetup.Enabled = false;
	    mnuEditCopy.Enabled = false;
	    mnuEditCut.Enabled = false;
	    toolBarMain.Buttons.Clear();
	    mnuExportPDF.Enabled = false;
	    mnuRecentFiles.Enabled = false;
	    mnuWriteBlock.Enabled = false;
	}
    }


    /// <summary>
    /// Raises VdOnClosed unless VectorCad_Closed has already done so, then clears the flag.
    /// </summary>
    private void VectorCad_FormClosed(object sender, FormClosedEventArgs e) {
		if (VdOnClosed != null && !vdOnClosedRaised)
			VdOnClosed();
		vdOnClosedRaised = false;
    }

	/// <summary>
	/// True only inside mnuExit_Click, which has already run the save prompt and the VdOnClosing
	/// check.
	/// </summary>
	private bool supressOnClosing;

	/// <summary>
	/// Outside evaluation mode a refused save prompt cancels the close. Then any VdOnClosing
	/// subscriber can veto as well.
	/// </summary>
	private void VectorCad_FormClosing(object sender, FormClosingEventArgs e) {
		if (supressOnClosing)
			return;

        //CUSTOMIZATION - START
        if (!EvaluationMode && !commands.AskSaveDrawingChanges()) {
            // Returning here also skips VdOnClosing, so subscribers are not asked when the user
            // cancels the save prompt.
            e.Cancel = true;
            return;
        }
        //CUSTOMIZATION - END

        if(VdOnClosing!=null)
        {
			bool returnValue = false;
			VdOnClosing(ref returnValue);
			if (returnValue) e.Cancel = true;
        }

	}

	/// <summary>
	/// Rebuilt by mruDrawing each time the submenu opens.
	/// </summary>
	private void mnuRecentFiles_Popup(object sender, EventArgs e) {
		MenuItem item = sender as MenuItem;
		item.MenuItems.Clear();
		mruDrawing.AddRecentFilesToMenu(ref item);
    }

    private void toolStripStatus_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
    }

    private void toolStripButtonSnap_Click(object sender, EventArgs e) {
        VDPro.ActiveDocument.SnapMode = !VDPro.ActiveDocument.SnapMode;
        UpdateStatusBar();
    }

    /// <summary>
    /// Sets the check state and ON or OFF text of the snap, grid and ortho buttons from the
    /// document, and checks OSNAP unless the managed document's mode is 0 or 8192.
    /// </summary>
    private void UpdateStatusBar() {
        //Snap
        if (VDPro.ActiveDocument.SnapMode) {
            toolStripButtonSnap.Checked = true;
            toolStripButtonSnap.Text = "SNAP ON";
        }
        else {
            toolStripButtonSnap.Checked = false;
            toolStripButtonSnap.Text = "SNAP OFF";
        }

        //Grid
        if (VDPro.ActiveDocument.GridMode) {
            toolStripButtonGrid.Checked = true;
            toolStripButtonGrid.Text = "GRID ON";
        }
        else {
            toolStripButtonGrid.Checked = false;
            toolStripButtonGrid.Text = "GRID OFF";
        }
        //Ortho
        if (VDPro.ActiveDocument.OrthoMode) {
            toolStripButtonOrtho.Checked = true;
            toolStripButtonOrtho.Text = "ORTHO ON";
        }
        else {
            toolStripButtonOrtho.Checked = false;
            toolStripButtonOrtho.Text = "ORTHO OFF";
        }

        var doc = GetActiveDocument();
        if ((int)doc.osnapMode == 8192 || doc.osnapMode == 0) {
            toolStripButtonOsnapSettings.Checked = false;
        }
        else {
            toolStripButtonOsnapSettings.Checked = true;
        }  
    }

    //Grid
    private void toolStripButtonGrid_Click(object sender, EventArgs e) {
        VDPro.ActiveDocument.GridMode = !VDPro.ActiveDocument.GridMode;
        UpdateStatusBar();
    }
    //Ortho
    private void toolStripButtonOrtho_Click(object sender, EventArgs e) {
        VDPro.ActiveDocument.OrthoMode = !VDPro.ActiveDocument.OrthoMode;
        UpdateStatusBar();
    }

    //OSnap settings
    private void toolStripButtonOsnapSettings_Click(object sender, EventArgs e) {
        var doc = GetActiveDocument();
        VectorDraw.Professional.Dialogs.OSnapDialog.Show(doc, doc.ActionControl);
        UpdateStatusBar();
        UpdateOsnapToolbar();
    }

    /// <summary>
    /// Reverses the mask from toolBarOsnap_ButtonClick, so the toggles match a mode chosen in the
    /// snap dialog.
    /// </summary>
    private void UpdateOsnapToolbar() {
        var osnap = VDPro.ActiveDocument.OsnapMode;
        toolBarOsnapEnd.Pushed = (osnap & 1) != 0;
        toolBarOsnapMiddle.Pushed = (osnap & 2) != 0;
        toolBarOsnapCenter.Pushed = (osnap & 4) != 0;
        toolBarOsnapIns.Pushed = (osnap & 8) != 0;
        toolBarOsnapPerpendicular.Pushed = (osnap & 16) != 0;
        toolBarOsnapNearest.Pushed = (osnap & 32) != 0;
        toolBarOsnapIntersection.Pushed = (osnap & 64) != 0;
    }

    private void menuInsertAttributesDefine_Click(object sender, EventArgs e) {
        MenuCommandStarted(sender);
        VDPro.CommandAction.AddAttribute();
        MenuCommandEnded();
    }

	private void menuInsertAttributesModify_Click(object sender, EventArgs e) {
		using (new ClearGripHelper()) {
			MenuCommandStarted(sender);
			VDPro.CommandAction.EditAttrib(UserOrCurrentSelSet());
			MenuCommandEnded();
		}
	}

	/// <summary>
	/// Does nothing in evaluation mode. Otherwise it reuses or creates pdfPrint, sets its printer
	/// name to the drawing's name with ".pdf", targets the active layout and opens the preview
	/// dialog.
	/// </summary>
	private void mnuExportPDF_Click(object sender, EventArgs e)
	{
        if (EvaluationMode)
            return;

        if (pdfPrint == null)
        {
            pdfPrint = new VectorDraw.Professional.vdObjects.vdPrint(VDPro.ActiveDocument.Printer.WrapperObject as VectorDraw.Professional.vdObjects.vdPrint);

            // Default Prevew Settings
            pdfPrint.InitializePreviewFormProperties(true, true, false, false);
        }
        MenuCommandStarted(sender);


        // An unnamed drawing is exported as "Document1.pdf"; a named one keeps its base name, so
        // "plan.dwg" gives "plan.pdf".
        if (VDPro.ActiveDocument.FileName == "")
        {
            pdfPrint.PrinterName = "Document1.pdf";
        }
        else
            pdfPrint.PrinterName = VectorDraw.Professional.Utilities.vdGlobals.GetFileNameWithoutExtension(VDPro.ActiveDocument.FileName) + ".pdf";
        pdfPrint.SetLayout((VDPro.ActiveDocument.WrapperObject as VectorDraw.Professional.vdObjects.vdDocument).ActiveLayOut);

        pdfPrint.DialogPreview();

        MenuCommandEnded();

	}

    #endregion Menu routines

	#region Windows Form Designer generated code
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	private System.Windows.Forms.MenuItem mnuProperties;
	internal System.Windows.Forms.MenuItem mnuFile;
    	internal System.Windows.Forms.MenuItem mnuOpen;
    	internal System.Windows.Forms.MenuItem mnuSaveAs;
    	internal System.Windows.Forms.MenuItem mnuPrinterSetup;
    	internal System.Windows.Forms.MenuItem mnuPrint;
    	internal System.Windows.Forms.MenuItem mnuExit;
    	internal System.Windows.Forms.MenuItem mnuUndo;
    	internal System.Windows.Forms.MenuItem mnuRedo;
    	internal System.Windows.Forms.MenuItem mnuView;
    	internal System.Windows.Forms.MenuItem mnuRedraw;
    	internal System.Windows.Forms.MenuItem mnuRegen;
        private System.Windows.Forms.MenuItem mnuBreak;
        private System.Windows.Forms.MenuItem mnuOffset;
        private System.Windows.Forms.MenuItem mnuFillet;
        private System.Windows.Forms.MenuItem mnuExtend;
        private System.Windows.Forms.MenuItem mnuTrim;
        private System.Windows.Forms.MenuItem mnuExplode;
        private System.Windows.Forms.MenuItem mnuSeparator8;
    	internal System.Windows.Forms.MenuItem mnuSeparator;
        private System.Windows.Forms.ToolBar toolBarView;
        private System.Windows.Forms.ImageList toolBarViewImages;
        private System.Windows.Forms.ToolBarButton toolBarViewRedraw;
        private System.Windows.Forms.ToolBarButton toolBarViewTop;
        private System.Windows.Forms.ToolBarButton toolBarViewBottom;
        private System.Windows.Forms.ToolBarButton toolBarViewLeft;
        private System.Windows.Forms.ToolBarButton toolBarViewRight;
        private System.Windows.Forms.ToolBarButton toolBarViewFront;
        private System.Windows.Forms.ToolBarButton toolBarViewBack;
        private System.Windows.Forms.ToolBarButton toolBarViewSW;
    	internal System.Windows.Forms.MenuItem mnuZoom;
    	internal System.Windows.Forms.MenuItem mnuZoomExtends;
    	internal System.Windows.Forms.MenuItem mnuZoomWindow;
    	internal System.Windows.Forms.MenuItem mnuZoomPrevious;
    	internal System.Windows.Forms.MenuItem mnuZoomAll;
    	internal System.Windows.Forms.MenuItem mnuZoomIn;
    	internal System.Windows.Forms.MenuItem mnuZoomOut;
    	internal System.Windows.Forms.MenuItem mnuDraw;
    	internal System.Windows.Forms.MenuItem mnuPoint;
    	internal System.Windows.Forms.MenuItem mnuArc;
    	internal System.Windows.Forms.MenuItem mnuArc3p;
    	internal System.Windows.Forms.MenuItem mnuArcCSE;
    	internal System.Windows.Forms.MenuItem mnuCircle;
    	internal System.Windows.Forms.MenuItem mnuCircleCR;
    	internal System.Windows.Forms.MenuItem mnuCircle2p;
    	internal System.Windows.Forms.MenuItem mnuCircle3p;
    	internal System.Windows.Forms.MenuItem mnuEllipse;
    	internal System.Windows.Forms.MenuItem mnuLine;
    	internal System.Windows.Forms.MenuItem mnuRectangle;
    	internal System.Windows.Forms.MenuItem mnuPolyline;
    	internal System.Windows.Forms.MenuItem mnuDimension;
    	internal System.Windows.Forms.MenuItem mnuDimensionRotated;
    	internal System.Windows.Forms.MenuItem mnuDimensionAligned;
    	internal System.Windows.Forms.MenuItem mnuDimensionDiameter;
    	internal System.Windows.Forms.MenuItem mnuDimensionAngular;
    	internal System.Windows.Forms.MenuItem mnuText;
    	internal System.Windows.Forms.MenuItem mnuModify;
    	internal System.Windows.Forms.MenuItem mnuCopy;
    	internal System.Windows.Forms.MenuItem mnuMove;
    	internal System.Windows.Forms.MenuItem mnuScale;
    	internal System.Windows.Forms.MenuItem mnuRotate;
    	internal System.Windows.Forms.MenuItem mnuStretch;
    	internal System.Windows.Forms.MenuItem mnuMirror;
    	internal System.Windows.Forms.MenuItem mnuErase;
    	internal System.Windows.Forms.MenuItem mnuHelp;
    	internal System.Windows.Forms.MenuItem mnuAboutUs;
    	internal System.Windows.Forms.MenuItem mnuViewTop;
    	internal System.Windows.Forms.MenuItem mnuViewBottom;
    	internal System.Windows.Forms.MenuItem mnuViewFront;
    	internal System.Windows.Forms.MenuItem mnuViewBack;
    	internal System.Windows.Forms.MenuItem mnuViewSW;
    	internal System.Windows.Forms.MenuItem mnuViewSE;
    	internal System.Windows.Forms.MenuItem mnuViewNE;
    	internal System.Windows.Forms.MenuItem mnuViewNW;
    	internal System.Windows.Forms.MenuItem mnuRotate3D;
    	internal System.Windows.Forms.MenuItem mnuViewLeft;
    	internal System.Windows.Forms.MenuItem mnuViewRight;
    	internal System.Windows.Forms.MenuItem mnuSeparator1;
    	internal System.Windows.Forms.MenuItem mnuSeparator2;
    	internal System.Windows.Forms.MenuItem mnuSeparator3;
    	internal System.Windows.Forms.MenuItem mnuSeparator4;
    	internal System.Windows.Forms.MenuItem mnuSeparator5;
    	internal System.Windows.Forms.MenuItem mnuSeparator6;
    	internal System.Windows.Forms.MenuItem mnu3dView;
        
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem mnuNew;

        private System.Windows.Forms.ToolBar toolBarMain;
        private System.Windows.Forms.ToolBarButton toolBarMainNew;
        private System.Windows.Forms.ToolBarButton toolBarMainOpen;
        private System.Windows.Forms.ToolBarButton toolBarMainSave;
        private System.Windows.Forms.ToolBarButton toolBarMainSeparator;
        private System.Windows.Forms.ToolBarButton toolBarMainCut;
        private System.Windows.Forms.ToolBarButton toolBarMainCopy;
        private System.Windows.Forms.ToolBarButton toolBarMainPaste;
        private System.Windows.Forms.ToolBarButton toolBarMainSeparator2;
        private System.Windows.Forms.ToolBarButton toolBarMainPrint;
        private System.Windows.Forms.ToolBarButton toolBarMainSeparator3;
        private System.Windows.Forms.ToolBarButton toolBarMainHelp;
        private System.Windows.Forms.ToolBar toolBarZoom;
        private System.Windows.Forms.ToolBarButton toolBarZoomWindow;
        private System.Windows.Forms.ToolBarButton toolBarZoomExtends;
        private System.Windows.Forms.ToolBarButton toolBarZoomPrevious;
        private System.Windows.Forms.ToolBarButton toolBarZoomIn;
        private System.Windows.Forms.ToolBarButton toolBarZoomOut;
        private System.Windows.Forms.ToolBarButton toolBarZoomPan;
        private System.Windows.Forms.ToolBarButton toolBarZoomAll;
        private System.Windows.Forms.ImageList toolBarMainImages;
        private System.Windows.Forms.ImageList toolBarZoomImages;
        private System.Windows.Forms.ImageList toolBarUndoImages;
        private System.Windows.Forms.ToolBar toolBarUndo;
        private System.Windows.Forms.ToolBarButton toolBarUndoBtn;
        private System.Windows.Forms.ToolBarButton toolBarUndoBeginBtn;
        private System.Windows.Forms.ToolBarButton toolBarUndoEndBtn;
        private System.Windows.Forms.ToolBarButton toolBarUndoRedoBtn;
        private System.Windows.Forms.ImageList toolBarDrawImages;
        private System.Windows.Forms.ToolBar toolBarDraw;
        private System.Windows.Forms.ToolBarButton toolBarDrawLine;
        private System.Windows.Forms.ToolBarButton toolBarDrawArc;
        private System.Windows.Forms.ToolBarButton toolBarDrawCircle;
        private System.Windows.Forms.ToolBarButton toolBarDrawEllipse;
        private System.Windows.Forms.ToolBarButton toolBarDrawPolyline;
        private System.Windows.Forms.ToolBarButton toolBarDrawRectangle;
        private System.Windows.Forms.ToolBarButton toolBarDrawDtext;
        private System.Windows.Forms.ToolBarButton toolBarDrawAttributeDefinition;
        private System.Windows.Forms.ToolBarButton toolBarDrawMakeBlock;
        private System.Windows.Forms.ToolBarButton toolBarDrawInsertBlock;
        private System.Windows.Forms.ToolBarButton toolBarDrawImage;
        private System.Windows.Forms.ListBox textWindowList;
        private System.Windows.Forms.ToolBarButton toolBarDrawWriteBlock;
        private System.Windows.Forms.ToolBarButton toolBarZoomSeparator;
        private System.Windows.Forms.MenuItem mnuToolBars;
        private System.Windows.Forms.MenuItem mnuFormat;
        private System.Windows.Forms.MenuItem mnuLayer;
        private System.Windows.Forms.ImageList toolBarModifyImages;
        private System.Windows.Forms.ToolBar toolBarModify;
        private System.Windows.Forms.ToolBarButton toolBarModifyErase;
        private System.Windows.Forms.ToolBarButton toolBarModifyMove;
        private System.Windows.Forms.ToolBarButton toolBarModifyCopy;
        private System.Windows.Forms.ToolBarButton toolBarModifyRotate;
        private System.Windows.Forms.ToolBarButton toolBarModifyScale;
        private System.Windows.Forms.ToolBarButton toolBarModifyExplode;
        private System.Windows.Forms.ToolBarButton toolBarModifyStretch;
        private System.Windows.Forms.ToolBarButton toolBarModifyTrim;
        private System.Windows.Forms.ToolBarButton toolBarModifyExtend;
        private System.Windows.Forms.ToolBarButton toolBarModifyFillet;
        private System.Windows.Forms.ToolBarButton toolBarModifyOffset;
        private System.Windows.Forms.ToolBarButton toolBarModifyBreak;
        private System.Windows.Forms.ToolBarButton toolBarModifyFilletPolyline;
        private System.Windows.Forms.ContextMenu actContextMenu;
        private System.Windows.Forms.ContextMenu inactContextMenu;
        private System.Windows.Forms.MenuItem mnuSeparator7;
        private System.Windows.Forms.MenuItem mnuBringToFront;
        private System.Windows.Forms.MenuItem mnuSendToBack;
        private System.Windows.Forms.ToolBar toolBarOsnap;
        private System.Windows.Forms.ToolBarButton toolBarOsnapEnd;
        private System.Windows.Forms.ToolBarButton toolBarOsnapMiddle;
        private System.Windows.Forms.ToolBarButton toolBarOsnapCenter;
        private System.Windows.Forms.ToolBarButton toolBarSeparator7;
        private System.Windows.Forms.ToolBarButton toolBarOsnapIns;
        private System.Windows.Forms.ToolBarButton toolBarOsnapIntersection;
        private System.Windows.Forms.ImageList toolBarOsnapImages;
        private System.Windows.Forms.ToolBarButton toolBarOsnapClear;
        private System.Windows.Forms.ToolBarButton toolBarOsnapNearest;
        private System.Windows.Forms.ToolBarButton toolBarOsnapPerpendicular;
        private System.Windows.Forms.MenuItem mnuTools;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem mnuInsert;
        private System.Windows.Forms.MenuItem mnuInsertImage;
        private System.Windows.Forms.MenuItem mnuInsertXref;
        private System.Windows.Forms.MenuItem mnuOptions;
        private System.Windows.Forms.MenuItem mnuWriteBlockFromSel;
        private System.Windows.Forms.MenuItem mnuWriteBlock;
        private System.Windows.Forms.MenuItem mnuWriteBlockEmpty;
        private System.Windows.Forms.MenuItem mnuWriteBlockExisting;
        private System.Windows.Forms.TextBox textBoxCmdLine;
        private System.Windows.Forms.MenuItem mnuInsertBlock;
        private System.Windows.Forms.ComboBox layerCombo;
        private System.Windows.Forms.MenuItem mnuFormatTextStyle;
        private System.Windows.Forms.MenuItem mnuFormatPointStyle;
        private System.Windows.Forms.MenuItem mnuSave;
        private System.Windows.Forms.ToolBarButton toolBarViewNE;
        private System.Windows.Forms.ToolBarButton toolBarViewNW;
        private System.Windows.Forms.ToolBarButton toolBarViewRotate3d;
        private System.Windows.Forms.ToolBarButton toolBarViewSE;
        private System.Windows.Forms.Label labelCurCommand;
        private System.Windows.Forms.MenuItem mnuViewHistory;
        private System.Windows.Forms.ImageList toolBarDimensionImages;
        private System.Windows.Forms.ToolBar toolBarDimension;
        private System.Windows.Forms.ToolBarButton toolBarDimensionAligned;
        private System.Windows.Forms.ToolBarButton toolBarDimensionAngular;
        private System.Windows.Forms.ToolBarButton toolBarDimensionDiameter;
        private System.Windows.Forms.ToolBarButton toolBarDimensionHorizontal;
        private System.Windows.Forms.ToolBarButton toolBarDimensionQuickDim;
        private System.Windows.Forms.ToolBarButton toolBarDimensionRadial;
        private System.Windows.Forms.ToolBarButton toolBarDimensionVertical;
		private MenuItem mnuDimensionHorizontal;
		private MenuItem mnuDimensionVertical;
		internal MenuItem mnuDimensionRadial;
		internal MenuItem mnuEdit;
		private MenuItem mnuEditCopy;
		private MenuItem mnuEditCut;
		private MenuItem mnuEditPaste;
		private MenuItem menuItem4;
		/// <summary>
		/// Instance field for the drawing control; a few handlers use it directly, while most go
		/// through the static VDPro.
		/// </summary>
		private AxVDrawLib5.AxVDraw axVDPro;
		/// <summary>
		/// Starts hidden and narrow; mnuProperties_Click sets its width and position when the pane
		/// opens.
		/// </summary>
		private vdPropertyGrid.vdPropertyGrid axVDrawProperties;
		private MenuItem mnuRecentFiles;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
        private ToolStrip toolStripStatus;
        private ToolStripLabel toolStripLabelCoordDisplay;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonSnap;
        private ToolStripButton toolStripButtonGrid;
        private ToolStripButton toolStripButtonOrtho;
        private ToolStripButton toolStripButtonOsnapSettings;
        private MenuItem menuInsertAttributes;
        private MenuItem menuInsertAttributesDefine;
        private MenuItem menuInsertAttributesModify;
        private MenuItem mnuExportPDF;

		/// <summary>
		/// Creates and wires the menus, toolbars, status strip and controls; toolbar Text values,
		/// docking and visibility are set later by InitDefaultToolBars.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorCad));
			this.mnuSeparator = new System.Windows.Forms.MenuItem();
			this.mnuSeparator1 = new System.Windows.Forms.MenuItem();
			this.mnuSeparator2 = new System.Windows.Forms.MenuItem();
			this.mnuSeparator3 = new System.Windows.Forms.MenuItem();
			this.mnuSeparator4 = new System.Windows.Forms.MenuItem();
			this.mnuSeparator5 = new System.Windows.Forms.MenuItem();
			this.mnuSeparator6 = new System.Windows.Forms.MenuItem();
			this.mnu3dView = new System.Windows.Forms.MenuItem();
			this.mnuViewTop = new System.Windows.Forms.MenuItem();
			this.mnuViewBottom = new System.Windows.Forms.MenuItem();
			this.mnuViewLeft = new System.Windows.Forms.MenuItem();
			this.mnuViewRight = new System.Windows.Forms.MenuItem();
			this.mnuViewFront = new System.Windows.Forms.MenuItem();
			this.mnuViewBack = new System.Windows.Forms.MenuItem();
			this.mnuViewSW = new System.Windows.Forms.MenuItem();
			this.mnuViewSE = new System.Windows.Forms.MenuItem();
			this.mnuViewNE = new System.Windows.Forms.MenuItem();
			this.mnuViewNW = new System.Windows.Forms.MenuItem();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuNew = new System.Windows.Forms.MenuItem();
			this.mnuOpen = new System.Windows.Forms.MenuItem();
			this.mnuSave = new System.Windows.Forms.MenuItem();
			this.mnuSaveAs = new System.Windows.Forms.MenuItem();
			this.mnuExportPDF = new System.Windows.Forms.MenuItem();
			this.mnuPrinterSetup = new System.Windows.Forms.MenuItem();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.mnuRecentFiles = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuUndo = new System.Windows.Forms.MenuItem();
			this.mnuRedo = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.mnuEditCut = new System.Windows.Forms.MenuItem();
			this.mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuRedraw = new System.Windows.Forms.MenuItem();
			this.mnuRegen = new System.Windows.Forms.MenuItem();
			this.mnuZoom = new System.Windows.Forms.MenuItem();
			this.mnuZoomExtends = new System.Windows.Forms.MenuItem();
			this.mnuZoomWindow = new System.Windows.Forms.MenuItem();
			this.mnuZoomPrevious = new System.Windows.Forms.MenuItem();
			this.mnuZoomAll = new System.Windows.Forms.MenuItem();
			this.mnuZoomIn = new System.Windows.Forms.MenuItem();
			this.mnuZoomOut = new System.Windows.Forms.MenuItem();
			this.mnuRotate3D = new System.Windows.Forms.MenuItem();
			this.mnuToolBars = new System.Windows.Forms.MenuItem();
			this.mnuViewHistory = new System.Windows.Forms.MenuItem();
			this.mnuInsert = new System.Windows.Forms.MenuItem();
			this.mnuInsertBlock = new System.Windows.Forms.MenuItem();
			this.mnuInsertXref = new System.Windows.Forms.MenuItem();
			this.mnuInsertImage = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.mnuWriteBlock = new System.Windows.Forms.MenuItem();
			this.mnuWriteBlockExisting = new System.Windows.Forms.MenuItem();
			this.mnuWriteBlockEmpty = new System.Windows.Forms.MenuItem();
			this.mnuWriteBlockFromSel = new System.Windows.Forms.MenuItem();
			this.menuInsertAttributes = new System.Windows.Forms.MenuItem();
			this.menuInsertAttributesDefine = new System.Windows.Forms.MenuItem();
			this.menuInsertAttributesModify = new System.Windows.Forms.MenuItem();
			this.mnuFormat = new System.Windows.Forms.MenuItem();
			this.mnuLayer = new System.Windows.Forms.MenuItem();
			this.mnuFormatTextStyle = new System.Windows.Forms.MenuItem();
			this.mnuFormatPointStyle = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuOptions = new System.Windows.Forms.MenuItem();
			this.mnuDraw = new System.Windows.Forms.MenuItem();
			this.mnuPoint = new System.Windows.Forms.MenuItem();
			this.mnuArc = new System.Windows.Forms.MenuItem();
			this.mnuArc3p = new System.Windows.Forms.MenuItem();
			this.mnuArcCSE = new System.Windows.Forms.MenuItem();
			this.mnuCircle = new System.Windows.Forms.MenuItem();
			this.mnuCircleCR = new System.Windows.Forms.MenuItem();
			this.mnuCircle2p = new System.Windows.Forms.MenuItem();
			this.mnuCircle3p = new System.Windows.Forms.MenuItem();
			this.mnuEllipse = new System.Windows.Forms.MenuItem();
			this.mnuLine = new System.Windows.Forms.MenuItem();
			this.mnuRectangle = new System.Windows.Forms.MenuItem();
			this.mnuPolyline = new System.Windows.Forms.MenuItem();
			this.mnuDimension = new System.Windows.Forms.MenuItem();
			this.mnuDimensionRotated = new System.Windows.Forms.MenuItem();
			this.mnuDimensionAligned = new System.Windows.Forms.MenuItem();
			this.mnuDimensionDiameter = new System.Windows.Forms.MenuItem();
			this.mnuDimensionRadial = new System.Windows.Forms.MenuItem();
			this.mnuDimensionAngular = new System.Windows.Forms.MenuItem();
			this.mnuDimensionHorizontal = new System.Windows.Forms.MenuItem();
			this.mnuDimensionVertical = new System.Windows.Forms.MenuItem();
			this.mnuText = new System.Windows.Forms.MenuItem();
			this.mnuModify = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuMove = new System.Windows.Forms.MenuItem();
			this.mnuErase = new System.Windows.Forms.MenuItem();
			this.mnuScale = new System.Windows.Forms.MenuItem();
			this.mnuStretch = new System.Windows.Forms.MenuItem();
			this.mnuRotate = new System.Windows.Forms.MenuItem();
			this.mnuMirror = new System.Windows.Forms.MenuItem();
			this.mnuBreak = new System.Windows.Forms.MenuItem();
			this.mnuExplode = new System.Windows.Forms.MenuItem();
			this.mnuOffset = new System.Windows.Forms.MenuItem();
			this.mnuFillet = new System.Windows.Forms.MenuItem();
			this.mnuTrim = new System.Windows.Forms.MenuItem();
			this.mnuExtend = new System.Windows.Forms.MenuItem();
			this.mnuSeparator8 = new System.Windows.Forms.MenuItem();
			this.mnuProperties = new System.Windows.Forms.MenuItem();
			this.mnuSeparator7 = new System.Windows.Forms.MenuItem();
			this.mnuBringToFront = new System.Windows.Forms.MenuItem();
			this.mnuSendToBack = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAboutUs = new System.Windows.Forms.MenuItem();
			this.toolBarMain = new System.Windows.Forms.ToolBar();
			this.toolBarMainNew = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainOpen = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainSeparator = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainCut = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainCopy = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainPrint = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainSeparator3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainHelp = new System.Windows.Forms.ToolBarButton();
			this.toolBarMainImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarZoom = new System.Windows.Forms.ToolBar();
			this.toolBarZoomWindow = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomExtends = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomPrevious = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomIn = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomSeparator = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomOut = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomPan = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomAll = new System.Windows.Forms.ToolBarButton();
			this.toolBarZoomImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarUndoImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarUndo = new System.Windows.Forms.ToolBar();
			this.toolBarUndoBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarUndoBeginBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarUndoEndBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarUndoRedoBtn = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarDraw = new System.Windows.Forms.ToolBar();
			this.toolBarDrawLine = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawArc = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawCircle = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawEllipse = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawPolyline = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawRectangle = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawDtext = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawAttributeDefinition = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawMakeBlock = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawInsertBlock = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawWriteBlock = new System.Windows.Forms.ToolBarButton();
			this.toolBarDrawImage = new System.Windows.Forms.ToolBarButton();
			this.textWindowList = new System.Windows.Forms.ListBox();
			this.toolBarModifyImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarModify = new System.Windows.Forms.ToolBar();
			this.toolBarModifyErase = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyMove = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyCopy = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyRotate = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyScale = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyExplode = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyStretch = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyTrim = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyExtend = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyFillet = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyOffset = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyBreak = new System.Windows.Forms.ToolBarButton();
			this.toolBarModifyFilletPolyline = new System.Windows.Forms.ToolBarButton();
			this.actContextMenu = new System.Windows.Forms.ContextMenu();
			this.inactContextMenu = new System.Windows.Forms.ContextMenu();
			this.toolBarOsnap = new System.Windows.Forms.ToolBar();
			this.toolBarOsnapEnd = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapMiddle = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapNearest = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapPerpendicular = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapCenter = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeparator7 = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapIns = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapIntersection = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapClear = new System.Windows.Forms.ToolBarButton();
			this.toolBarOsnapImages = new System.Windows.Forms.ImageList(this.components);
			this.textBoxCmdLine = new System.Windows.Forms.TextBox();
			this.layerCombo = new System.Windows.Forms.ComboBox();
			this.toolBarView = new System.Windows.Forms.ToolBar();
			this.toolBarViewRedraw = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewTop = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewBottom = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewLeft = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewRight = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewFront = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewBack = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewSW = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewSE = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewNE = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewNW = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewRotate3d = new System.Windows.Forms.ToolBarButton();
			this.toolBarViewImages = new System.Windows.Forms.ImageList(this.components);
			this.labelCurCommand = new System.Windows.Forms.Label();
			this.toolBarDimensionImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBarDimension = new System.Windows.Forms.ToolBar();
			this.toolBarDimensionAligned = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionAngular = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionDiameter = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionHorizontal = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionQuickDim = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionRadial = new System.Windows.Forms.ToolBarButton();
			this.toolBarDimensionVertical = new System.Windows.Forms.ToolBarButton();
			this.axVDPro = new AxVDrawLib5.AxVDraw();
			this.axVDrawProperties = new vdPropertyGrid.vdPropertyGrid();
			this.toolStripStatus = new System.Windows.Forms.ToolStrip();
			this.toolStripLabelCoordDisplay = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonSnap = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonGrid = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonOrtho = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonOsnapSettings = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.axVDPro)).BeginInit();
			this.toolStripStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuSeparator
			// 
			this.mnuSeparator.Index = 2;
			this.mnuSeparator.Text = "-";
			// 
			// mnuSeparator1
			// 
			this.mnuSeparator1.Index = -1;
			this.mnuSeparator1.Text = "";
			// 
			// mnuSeparator2
			// 
			this.mnuSeparator2.Index = 7;
			this.mnuSeparator2.Text = "-";
			// 
			// mnuSeparator3
			// 
			this.mnuSeparator3.Index = 5;
			this.mnuSeparator3.Text = "-";
			// 
			// mnuSeparator4
			// 
			this.mnuSeparator4.Index = 8;
			this.mnuSeparator4.Text = "-";
			// 
			// mnuSeparator5
			// 
			this.mnuSeparator5.Index = 4;
			this.mnuSeparator5.Text = "-";
			// 
			// mnuSeparator6
			// 
			this.mnuSeparator6.Index = 6;
			this.mnuSeparator6.Text = "-";
			// 
			// mnu3dView
			// 
			this.mnu3dView.Index = 5;
			this.mnu3dView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuViewTop,
            this.mnuViewBottom,
            this.mnuViewLeft,
            this.mnuViewRight,
            this.mnuViewFront,
            this.mnuViewBack,
            this.mnuSeparator6,
            this.mnuViewSW,
            this.mnuViewSE,
            this.mnuViewNE,
            this.mnuViewNW});
			this.mnu3dView.Text = "3D View";
			// 
			// mnuViewTop
			// 
			this.mnuViewTop.Index = 0;
			this.mnuViewTop.Text = "Top";
			this.mnuViewTop.Click += new System.EventHandler(this.mnuViewTop_Click);
			// 
			// mnuViewBottom
			// 
			this.mnuViewBottom.Index = 1;
			this.mnuViewBottom.Text = "Bottom";
			this.mnuViewBottom.Click += new System.EventHandler(this.mnuViewBottom_Click);
			// 
			// mnuViewLeft
			// 
			this.mnuViewLeft.Index = 2;
			this.mnuViewLeft.Text = "Left";
			this.mnuViewLeft.Click += new System.EventHandler(this.mnuViewLeft_Click);
			// 
			// mnuViewRight
			// 
			this.mnuViewRight.Index = 3;
			this.mnuViewRight.Text = "Right";
			this.mnuViewRight.Click += new System.EventHandler(this.mnuViewRight_Click);
			// 
			// mnuViewFront
			// 
			this.mnuViewFront.Index = 4;
			this.mnuViewFront.Text = "Front";
			this.mnuViewFront.Click += new System.EventHandler(this.mnuViewFront_Click);
			// 
			// mnuViewBack
			// 
			this.mnuViewBack.Index = 5;
			this.mnuViewBack.Text = "Back";
			this.mnuViewBack.Click += new System.EventHandler(this.mnuViewBack_Click);
			// 
			// mnuViewSW
			// 
			this.mnuViewSW.Index = 7;
			this.mnuViewSW.Text = "South West";
			this.mnuViewSW.Click += new System.EventHandler(this.mnuViewSW_Click);
			// 
			// mnuViewSE
			// 
			this.mnuViewSE.Index = 8;
			this.mnuViewSE.Text = "South East";
			this.mnuViewSE.Click += new System.EventHandler(this.mnuViewSE_Click);
			// 
			// mnuViewNE
			// 
			this.mnuViewNE.Index = 9;
			this.mnuViewNE.Text = "North East";
			this.mnuViewNE.Click += new System.EventHandler(this.mnuViewNE_Click);
			// 
			// mnuViewNW
			// 
			this.mnuViewNW.Index = 10;
			this.mnuViewNW.Text = "North West";
			this.mnuViewNW.Click += new System.EventHandler(this.mnuViewNW_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.mnuInsert,
            this.mnuFormat,
            this.mnuTools,
            this.mnuDraw,
            this.mnuModify,
            this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuSave,
            this.mnuSaveAs,
            this.mnuExportPDF,
            this.mnuSeparator3,
            this.mnuPrinterSetup,
            this.mnuPrint,
            this.mnuSeparator4,
            this.mnuRecentFiles,
            this.menuItem2,
            this.mnuExit});
			this.mnuFile.Text = "File";
			// 
			// mnuNew
			// 
			this.mnuNew.Index = 0;
			this.mnuNew.Text = "New";
			this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
			// 
			// mnuOpen
			// 
			this.mnuOpen.Index = 1;
			this.mnuOpen.Text = "Open...";
			this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
			// 
			// mnuSave
			// 
			this.mnuSave.Index = 2;
			this.mnuSave.Text = "Save";
			this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
			// 
			// mnuSaveAs
			// 
			this.mnuSaveAs.Index = 3;
			this.mnuSaveAs.Text = "Save As...";
			this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
			// 
			// mnuExportPDF
			// 
			this.mnuExportPDF.Index = 4;
			this.mnuExportPDF.Text = "Export to PDF...";
			this.mnuExportPDF.Click += new System.EventHandler(this.mnuExportPDF_Click);
			// 
			// mnuPrinterSetup
			// 
			this.mnuPrinterSetup.Index = 6;
			this.mnuPrinterSetup.Text = "Printer Setup...";
			this.mnuPrinterSetup.Click += new System.EventHandler(this.mnuPrinterSetup_Click);
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 7;
			this.mnuPrint.Text = "Print...";
			this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
			// 
			// mnuRecentFiles
			// 
			this.mnuRecentFiles.Index = 9;
			this.mnuRecentFiles.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
			this.mnuRecentFiles.Text = "Recent Files";
			this.mnuRecentFiles.Popup += new System.EventHandler(this.mnuRecentFiles_Popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.Text = "No recent files.";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 10;
			this.menuItem2.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 11;
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuUndo,
            this.mnuRedo,
            this.menuItem4,
            this.mnuEditCopy,
            this.mnuEditCut,
            this.mnuEditPaste});
			this.mnuEdit.Text = "Edit";
			// 
			// mnuUndo
			// 
			this.mnuUndo.Index = 0;
			this.mnuUndo.Text = "Undo";
			this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
			// 
			// mnuRedo
			// 
			this.mnuRedo.Index = 1;
			this.mnuRedo.Text = "Redo";
			this.mnuRedo.Click += new System.EventHandler(this.mnuRedo_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "-";
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Index = 3;
			this.mnuEditCopy.Text = "Copy";
			this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Index = 4;
			this.mnuEditCut.Text = "Cut";
			this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Index = 5;
			this.mnuEditPaste.Text = "Paste";
			this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 2;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuRedraw,
            this.mnuRegen,
            this.mnuSeparator,
            this.mnuZoom,
            this.mnuSeparator5,
            this.mnu3dView,
            this.mnuRotate3D,
            this.mnuSeparator2,
            this.mnuToolBars,
            this.mnuViewHistory});
			this.mnuView.Text = "View";
			// 
			// mnuRedraw
			// 
			this.mnuRedraw.Index = 0;
			this.mnuRedraw.Text = "Redraw";
			this.mnuRedraw.Click += new System.EventHandler(this.mnuRedraw_Click);
			// 
			// mnuRegen
			// 
			this.mnuRegen.Index = 1;
			this.mnuRegen.Text = "Regen";
			this.mnuRegen.Click += new System.EventHandler(this.mnuRegen_Click);
			// 
			// mnuZoom
			// 
			this.mnuZoom.Index = 3;
			this.mnuZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuZoomExtends,
            this.mnuZoomWindow,
            this.mnuZoomPrevious,
            this.mnuZoomAll,
            this.mnuZoomIn,
            this.mnuZoomOut});
			this.mnuZoom.Text = "Zoom";
			// 
			// mnuZoomExtends
			// 
			this.mnuZoomExtends.Index = 0;
			this.mnuZoomExtends.Text = "Extends";
			this.mnuZoomExtends.Click += new System.EventHandler(this.mnuZoomExtends_Click);
			// 
			// mnuZoomWindow
			// 
			this.mnuZoomWindow.Index = 1;
			this.mnuZoomWindow.Text = "Window";
			this.mnuZoomWindow.Click += new System.EventHandler(this.mnuZoomWindow_Click);
			// 
			// mnuZoomPrevious
			// 
			this.mnuZoomPrevious.Index = 2;
			this.mnuZoomPrevious.Text = "Previous";
			this.mnuZoomPrevious.Click += new System.EventHandler(this.mnuZoomPrevious_Click);
			// 
			// mnuZoomAll
			// 
			this.mnuZoomAll.Index = 3;
			this.mnuZoomAll.Text = "All";
			this.mnuZoomAll.Click += new System.EventHandler(this.mnuZoomAll_Click);
			// 
			// mnuZoomIn
			// 
			this.mnuZoomIn.Index = 4;
			this.mnuZoomIn.Text = "In";
			this.mnuZoomIn.Click += new System.EventHandler(this.mnuZoomIn_Click);
			// 
			// mnuZoomOut
			// 
			this.mnuZoomOut.Index = 5;
			this.mnuZoomOut.Text = "Out";
			this.mnuZoomOut.Click += new System.EventHandler(this.mnuZoomOut_Click);
			// 
			// mnuRotate3D
			// 
			this.mnuRotate3D.Index = 6;
			this.mnuRotate3D.Text = "3D Rotate";
			this.mnuRotate3D.Click += new System.EventHandler(this.mnuRotate3D_Click);
			// 
			// mnuToolBars
			// 
			this.mnuToolBars.Index = 8;
			this.mnuToolBars.Text = "Toolbars";
			this.mnuToolBars.Popup += new System.EventHandler(this.mnuToolBars_Popup);
			// 
			// mnuViewHistory
			// 
			this.mnuViewHistory.Enabled = false;
			this.mnuViewHistory.Index = 9;
			this.mnuViewHistory.Text = "History";
			this.mnuViewHistory.Click += new System.EventHandler(this.mnuViewHistory_Click);
			// 
			// mnuInsert
			// 
			this.mnuInsert.Index = 3;
			this.mnuInsert.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuInsertBlock,
            this.mnuInsertXref,
            this.mnuInsertImage,
            this.menuItem9,
            this.mnuWriteBlock,
            this.menuInsertAttributes});
			this.mnuInsert.Text = "Insert";
			// 
			// mnuInsertBlock
			// 
			this.mnuInsertBlock.Index = 0;
			this.mnuInsertBlock.Text = "Block...";
			this.mnuInsertBlock.Click += new System.EventHandler(this.mnuInsertBlock_Click);
			// 
			// mnuInsertXref
			// 
			this.mnuInsertXref.Index = 1;
			this.mnuInsertXref.Text = "External reference...";
			this.mnuInsertXref.Click += new System.EventHandler(this.mnuInsertXref_Click);
			// 
			// mnuInsertImage
			// 
			this.mnuInsertImage.Index = 2;
			this.mnuInsertImage.Text = "Image...";
			this.mnuInsertImage.Click += new System.EventHandler(this.mnuInsertImage_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 3;
			this.menuItem9.Text = "-";
			// 
			// mnuWriteBlock
			// 
			this.mnuWriteBlock.Index = 4;
			this.mnuWriteBlock.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuWriteBlockExisting,
            this.mnuWriteBlockFromSel});
			this.mnuWriteBlock.Text = "Write block";
			// 
			// mnuWriteBlockExisting
			// 
			this.mnuWriteBlockExisting.Index = 0;
			this.mnuWriteBlockExisting.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuWriteBlockEmpty});
			this.mnuWriteBlockExisting.Text = "Existing";
			this.mnuWriteBlockExisting.Popup += new System.EventHandler(this.mnuWriteBlockExisting_Popup);
			// 
			// mnuWriteBlockEmpty
			// 
			this.mnuWriteBlockEmpty.Enabled = false;
			this.mnuWriteBlockEmpty.Index = 0;
			this.mnuWriteBlockEmpty.Text = "No blocks defined";
			// 
			// mnuWriteBlockFromSel
			// 
			this.mnuWriteBlockFromSel.Index = 1;
			this.mnuWriteBlockFromSel.Text = "From selection";
			this.mnuWriteBlockFromSel.Click += new System.EventHandler(this.mnuWriteBlockFromSel_Click);
			// 
			// menuInsertAttributes
			// 
			this.menuInsertAttributes.Index = 5;
			this.menuInsertAttributes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuInsertAttributesDefine,
            this.menuInsertAttributesModify});
			this.menuInsertAttributes.Text = "Attributes";
			// 
			// menuInsertAttributesDefine
			// 
			this.menuInsertAttributesDefine.Index = 0;
			this.menuInsertAttributesDefine.Text = "Define";
			this.menuInsertAttributesDefine.Click += new System.EventHandler(this.menuInsertAttributesDefine_Click);
			// 
			// menuInsertAttributesModify
			// 
			this.menuInsertAttributesModify.Index = 1;
			this.menuInsertAttributesModify.Text = "Modify";
			this.menuInsertAttributesModify.Click += new System.EventHandler(this.menuInsertAttributesModify_Click);
			// 
			// mnuFormat
			// 
			this.mnuFormat.Index = 4;
			this.mnuFormat.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuLayer,
            this.mnuFormatTextStyle,
            this.mnuFormatPointStyle});
			this.mnuFormat.Text = "Format";
			// 
			// mnuLayer
			// 
			this.mnuLayer.Index = 0;
			this.mnuLayer.Text = "Layer...";
			this.mnuLayer.Click += new System.EventHandler(this.mnuLayer_Click);
			// 
			// mnuFormatTextStyle
			// 
			this.mnuFormatTextStyle.Index = 1;
			this.mnuFormatTextStyle.Text = "Text style...";
			this.mnuFormatTextStyle.Click += new System.EventHandler(this.mnuFormatTextStyle_Click);
			// 
			// mnuFormatPointStyle
			// 
			this.mnuFormatPointStyle.Index = 2;
			this.mnuFormatPointStyle.Text = "Point style...";
			this.mnuFormatPointStyle.Click += new System.EventHandler(this.mnuFormatPointStyle_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.Index = 5;
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuOptions});
			this.mnuTools.Text = "Tools";
			// 
			// mnuOptions
			// 
			this.mnuOptions.Index = 0;
			this.mnuOptions.Text = "Options...";
			this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
			// 
			// mnuDraw
			// 
			this.mnuDraw.Index = 6;
			this.mnuDraw.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuPoint,
            this.mnuArc,
            this.mnuCircle,
            this.mnuEllipse,
            this.mnuLine,
            this.mnuRectangle,
            this.mnuPolyline,
            this.mnuDimension,
            this.mnuText});
			this.mnuDraw.Text = "Draw";
			// 
			// mnuPoint
			// 
			this.mnuPoint.Index = 0;
			this.mnuPoint.Text = "Point";
			this.mnuPoint.Click += new System.EventHandler(this.mnuPoint_Click);
			// 
			// mnuArc
			// 
			this.mnuArc.Index = 1;
			this.mnuArc.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuArc3p,
            this.mnuArcCSE});
			this.mnuArc.Text = "Arc";
			// 
			// mnuArc3p
			// 
			this.mnuArc3p.Index = 0;
			this.mnuArc3p.Text = "3 points";
			this.mnuArc3p.Click += new System.EventHandler(this.mnuArc3p_Click);
			// 
			// mnuArcCSE
			// 
			this.mnuArcCSE.Index = 1;
			this.mnuArcCSE.Text = "Center, Start, End";
			this.mnuArcCSE.Click += new System.EventHandler(this.mnuArcCSE_Click);
			// 
			// mnuCircle
			// 
			this.mnuCircle.Index = 2;
			this.mnuCircle.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCircleCR,
            this.mnuCircle2p,
            this.mnuCircle3p});
			this.mnuCircle.Text = "Circle";
			// 
			// mnuCircleCR
			// 
			this.mnuCircleCR.Index = 0;
			this.mnuCircleCR.Text = "Center, Radius";
			this.mnuCircleCR.Click += new System.EventHandler(this.mnuCircleCR_Click);
			// 
			// mnuCircle2p
			// 
			this.mnuCircle2p.Index = 1;
			this.mnuCircle2p.Text = "2 Points";
			this.mnuCircle2p.Click += new System.EventHandler(this.mnuCircle2p_Click);
			// 
			// mnuCircle3p
			// 
			this.mnuCircle3p.Index = 2;
			this.mnuCircle3p.Text = "3 Points";
			this.mnuCircle3p.Click += new System.EventHandler(this.mnuCircle3p_Click);
			// 
			// mnuEllipse
			// 
			this.mnuEllipse.Index = 3;
			this.mnuEllipse.Text = "Ellipse";
			this.mnuEllipse.Click += new System.EventHandler(this.mnuEllipse_Click);
			// 
			// mnuLine
			// 
			this.mnuLine.Index = 4;
			this.mnuLine.Text = "Line";
			this.mnuLine.Click += new System.EventHandler(this.mnuLine_Click);
			// 
			// mnuRectangle
			// 
			this.mnuRectangle.Index = 5;
			this.mnuRectangle.Text = "Rectangle";
			this.mnuRectangle.Click += new System.EventHandler(this.mnuRectangle_Click);
			// 
			// mnuPolyline
			// 
			this.mnuPolyline.Index = 6;
			this.mnuPolyline.Text = "Polyline";
			this.mnuPolyline.Click += new System.EventHandler(this.mnuPolyline_Click);
			// 
			// mnuDimension
			// 
			this.mnuDimension.Index = 7;
			this.mnuDimension.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDimensionRotated,
            this.mnuDimensionAligned,
            this.mnuDimensionDiameter,
            this.mnuDimensionRadial,
            this.mnuDimensionAngular,
            this.mnuDimensionHorizontal,
            this.mnuDimensionVertical});
			this.mnuDimension.Text = "Dimension";
			// 
			// mnuDimensionRotated
			// 
			this.mnuDimensionRotated.Index = 0;
			this.mnuDimensionRotated.Text = "Rotated";
			this.mnuDimensionRotated.Click += new System.EventHandler(this.mnuDimensionRotated_Click);
			// 
			// mnuDimensionAligned
			// 
			this.mnuDimensionAligned.Index = 1;
			this.mnuDimensionAligned.Text = "Aligned";
			this.mnuDimensionAligned.Click += new System.EventHandler(this.mnuDimensionAligned_Click);
			// 
			// mnuDimensionDiameter
			// 
			this.mnuDimensionDiameter.Index = 2;
			this.mnuDimensionDiameter.Text = "Diameter";
			this.mnuDimensionDiameter.Click += new System.EventHandler(this.mnuDimensionDiameter_Click);
			// 
			// mnuDimensionRadial
			// 
			this.mnuDimensionRadial.Index = 3;
			this.mnuDimensionRadial.Text = "Radial";
			this.mnuDimensionRadial.Click += new System.EventHandler(this.mnuDimensionRadial_Click);
			// 
			// mnuDimensionAngular
			// 
			this.mnuDimensionAngular.Index = 4;
			this.mnuDimensionAngular.Text = "Angular";
			this.mnuDimensionAngular.Click += new System.EventHandler(this.mnuDimensionAngular_Click);
			// 
			// mnuDimensionHorizontal
			// 
			this.mnuDimensionHorizontal.Index = 5;
			this.mnuDimensionHorizontal.Text = "Horizontal";
			this.mnuDimensionHorizontal.Click += new System.EventHandler(this.mnuDimensionHorizontal_Click);
			// 
			// mnuDimensionVertical
			// 
			this.mnuDimensionVertical.Index = 6;
			this.mnuDimensionVertical.Text = "Vertical";
			this.mnuDimensionVertical.Click += new System.EventHandler(this.mnuDimensionVertical_Click);
			// 
			// mnuText
			// 
			this.mnuText.Index = 8;
			this.mnuText.Text = "Text";
			this.mnuText.Click += new System.EventHandler(this.mnuText_Click);
			// 
			// mnuModify
			// 
			this.mnuModify.Index = 7;
			this.mnuModify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCopy,
            this.mnuMove,
            this.mnuErase,
            this.mnuScale,
            this.mnuStretch,
            this.mnuRotate,
            this.mnuMirror,
            this.mnuBreak,
            this.mnuExplode,
            this.mnuOffset,
            this.mnuFillet,
            this.mnuTrim,
            this.mnuExtend,
            this.mnuSeparator8,
            this.mnuProperties,
            this.mnuSeparator7,
            this.mnuBringToFront,
            this.mnuSendToBack});
			this.mnuModify.Text = "Modify";
			// 
			// mnuCopy
			// 
			this.mnuCopy.Index = 0;
			this.mnuCopy.Text = "Copy";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			// 
			// mnuMove
			// 
			this.mnuMove.Index = 1;
			this.mnuMove.Text = "Move";
			this.mnuMove.Click += new System.EventHandler(this.mnuMove_Click);
			// 
			// mnuErase
			// 
			this.mnuErase.Index = 2;
			this.mnuErase.Text = "Erase";
			this.mnuErase.Click += new System.EventHandler(this.mnuErase_Click);
			// 
			// mnuScale
			// 
			this.mnuScale.Index = 3;
			this.mnuScale.Text = "Scale";
			this.mnuScale.Click += new System.EventHandler(this.mnuScale_Click);
			// 
			// mnuStretch
			// 
			this.mnuStretch.Index = 4;
			this.mnuStretch.Text = "Stretch";
			this.mnuStretch.Click += new System.EventHandler(this.mnuStretch_Click);
			// 
			// mnuRotate
			// 
			this.mnuRotate.Index = 5;
			this.mnuRotate.Text = "Rotate";
			this.mnuRotate.Click += new System.EventHandler(this.mnuRotate_Click);
			// 
			// mnuMirror
			// 
			this.mnuMirror.Index = 6;
			this.mnuMirror.Text = "Mirror";
			this.mnuMirror.Click += new System.EventHandler(this.mnuMirror_Click);
			// 
			// mnuBreak
			// 
			this.mnuBreak.Index = 7;
			this.mnuBreak.Text = "Break";
			this.mnuBreak.Click += new System.EventHandler(this.mnuBreak_Click);
			// 
			// mnuExplode
			// 
			this.mnuExplode.Index = 8;
			this.mnuExplode.Text = "Explode";
			this.mnuExplode.Click += new System.EventHandler(this.mnuExplode_Click);
			// 
			// mnuOffset
			// 
			this.mnuOffset.Index = 9;
			this.mnuOffset.Text = "Offset";
			this.mnuOffset.Click += new System.EventHandler(this.mnuOffset_Click);
			// 
			// mnuFillet
			// 
			this.mnuFillet.Index = 10;
			this.mnuFillet.Text = "Fillet";
			this.mnuFillet.Click += new System.EventHandler(this.mnuFillet_Click);
			// 
			// mnuTrim
			// 
			this.mnuTrim.Index = 11;
			this.mnuTrim.Text = "Trim";
			this.mnuTrim.Click += new System.EventHandler(this.mnuTrim_Click);
			// 
			// mnuExtend
			// 
			this.mnuExtend.Index = 12;
			this.mnuExtend.Text = "Extend";
			this.mnuExtend.Click += new System.EventHandler(this.mnuExtend_Click);
			// 
			// mnuSeparator8
			// 
			this.mnuSeparator8.Index = 13;
			this.mnuSeparator8.Text = "-";
			// 
			// mnuProperties
			// 
			this.mnuProperties.Index = 14;
			this.mnuProperties.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
			this.mnuProperties.Text = "Properties";
			this.mnuProperties.Click += new System.EventHandler(this.mnuProperties_Click);
			// 
			// mnuSeparator7
			// 
			this.mnuSeparator7.Index = 15;
			this.mnuSeparator7.Text = "-";
			// 
			// mnuBringToFront
			// 
			this.mnuBringToFront.Index = 16;
			this.mnuBringToFront.Text = "Bring to front";
			this.mnuBringToFront.Click += new System.EventHandler(this.mnuBringToFront_Click);
			// 
			// mnuSendToBack
			// 
			this.mnuSendToBack.Index = 17;
			this.mnuSendToBack.Text = "Send to back";
			this.mnuSendToBack.Click += new System.EventHandler(this.mnuSendToBack_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 8;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAboutUs});
			this.mnuHelp.Text = "Help";
			this.mnuHelp.Visible = false;
			// 
			// mnuAboutUs
			// 
			this.mnuAboutUs.Index = 0;
			this.mnuAboutUs.Text = "About VectorDraw";
			this.mnuAboutUs.Click += new System.EventHandler(this.mnuAboutUs_Click);
			// 
			// toolBarMain
			// 
			this.toolBarMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarMainNew,
            this.toolBarMainOpen,
            this.toolBarMainSave,
            this.toolBarMainSeparator,
            this.toolBarMainCut,
            this.toolBarMainCopy,
            this.toolBarMainPaste,
            this.toolBarMainSeparator2,
            this.toolBarMainPrint,
            this.toolBarMainSeparator3,
            this.toolBarMainHelp});
			this.toolBarMain.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarMain.Divider = false;
			this.toolBarMain.DropDownArrows = true;
			this.toolBarMain.ImageList = this.toolBarMainImages;
			this.toolBarMain.Location = new System.Drawing.Point(0, 0);
			this.toolBarMain.Name = "toolBarMain";
			this.toolBarMain.ShowToolTips = true;
			this.toolBarMain.Size = new System.Drawing.Size(1000, 26);
			this.toolBarMain.TabIndex = 5;
			this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
			// 
			// toolBarMainNew
			// 
			this.toolBarMainNew.ImageIndex = 3;
			this.toolBarMainNew.Name = "toolBarMainNew";
			this.toolBarMainNew.Tag = "toolBarMainNew";
			this.toolBarMainNew.ToolTipText = "New";
			// 
			// toolBarMainOpen
			// 
			this.toolBarMainOpen.ImageIndex = 0;
			this.toolBarMainOpen.Name = "toolBarMainOpen";
			this.toolBarMainOpen.Tag = "toolBarMainOpen";
			this.toolBarMainOpen.ToolTipText = "Open";
			// 
			// toolBarMainSave
			// 
			this.toolBarMainSave.ImageIndex = 7;
			this.toolBarMainSave.Name = "toolBarMainSave";
			this.toolBarMainSave.Tag = "toolBarMainSave";
			this.toolBarMainSave.ToolTipText = "Save";
			// 
			// toolBarMainSeparator
			// 
			this.toolBarMainSeparator.Name = "toolBarMainSeparator";
			this.toolBarMainSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarMainSeparator.Tag = "toolBarMainSeparator";
			this.toolBarMainSeparator.Visible = false;
			// 
			// toolBarMainCut
			// 
			this.toolBarMainCut.ImageIndex = 2;
			this.toolBarMainCut.Name = "toolBarMainCut";
			this.toolBarMainCut.Tag = "toolBarMainCut";
			this.toolBarMainCut.ToolTipText = "Cut";
			this.toolBarMainCut.Visible = false;
			// 
			// toolBarMainCopy
			// 
			this.toolBarMainCopy.ImageIndex = 1;
			this.toolBarMainCopy.Name = "toolBarMainCopy";
			this.toolBarMainCopy.Tag = "toolBarMainCopy";
			this.toolBarMainCopy.ToolTipText = "Copy";
			this.toolBarMainCopy.Visible = false;
			// 
			// toolBarMainPaste
			// 
			this.toolBarMainPaste.ImageIndex = 5;
			this.toolBarMainPaste.Name = "toolBarMainPaste";
			this.toolBarMainPaste.Tag = "toolBarMainPaste";
			this.toolBarMainPaste.ToolTipText = "Paste";
			this.toolBarMainPaste.Visible = false;
			// 
			// toolBarMainSeparator2
			// 
			this.toolBarMainSeparator2.Name = "toolBarMainSeparator2";
			this.toolBarMainSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarMainSeparator2.Tag = "toolBarMainSeparator2";
			// 
			// toolBarMainPrint
			// 
			this.toolBarMainPrint.ImageIndex = 6;
			this.toolBarMainPrint.Name = "toolBarMainPrint";
			this.toolBarMainPrint.Tag = "toolBarMainPrint";
			this.toolBarMainPrint.ToolTipText = "Print";
			// 
			// toolBarMainSeparator3
			// 
			this.toolBarMainSeparator3.Name = "toolBarMainSeparator3";
			this.toolBarMainSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarMainSeparator3.Tag = "toolBarMainSeparator3";
			this.toolBarMainSeparator3.Visible = false;
			// 
			// toolBarMainHelp
			// 
			this.toolBarMainHelp.ImageIndex = 4;
			this.toolBarMainHelp.Name = "toolBarMainHelp";
			this.toolBarMainHelp.Tag = "toolBarMainHelp";
			this.toolBarMainHelp.ToolTipText = "Help";
			this.toolBarMainHelp.Visible = false;
			// 
			// toolBarMainImages
			// 
			this.toolBarMainImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarMainImages.ImageStream")));
			this.toolBarMainImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarMainImages.Images.SetKeyName(0, "");
			this.toolBarMainImages.Images.SetKeyName(1, "");
			this.toolBarMainImages.Images.SetKeyName(2, "");
			this.toolBarMainImages.Images.SetKeyName(3, "");
			this.toolBarMainImages.Images.SetKeyName(4, "");
			this.toolBarMainImages.Images.SetKeyName(5, "");
			this.toolBarMainImages.Images.SetKeyName(6, "");
			this.toolBarMainImages.Images.SetKeyName(7, "");
			// 
			// toolBarZoom
			// 
			this.toolBarZoom.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarZoom.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarZoomWindow,
            this.toolBarZoomExtends,
            this.toolBarZoomPrevious,
            this.toolBarZoomIn,
            this.toolBarZoomSeparator,
            this.toolBarZoomOut,
            this.toolBarZoomPan,
            this.toolBarZoomAll});
			this.toolBarZoom.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarZoom.Divider = false;
			this.toolBarZoom.DropDownArrows = true;
			this.toolBarZoom.ImageList = this.toolBarZoomImages;
			this.toolBarZoom.Location = new System.Drawing.Point(0, 26);
			this.toolBarZoom.Name = "toolBarZoom";
			this.toolBarZoom.ShowToolTips = true;
			this.toolBarZoom.Size = new System.Drawing.Size(1000, 26);
			this.toolBarZoom.TabIndex = 6;
			this.toolBarZoom.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarZoom_ButtonClick);
			// 
			// toolBarZoomWindow
			// 
			this.toolBarZoomWindow.ImageIndex = 0;
			this.toolBarZoomWindow.Name = "toolBarZoomWindow";
			this.toolBarZoomWindow.Tag = "toolBarZoomWindow";
			this.toolBarZoomWindow.ToolTipText = "Zoom Window";
			// 
			// toolBarZoomExtends
			// 
			this.toolBarZoomExtends.ImageIndex = 1;
			this.toolBarZoomExtends.Name = "toolBarZoomExtends";
			this.toolBarZoomExtends.Tag = "toolBarZoomExtends";
			this.toolBarZoomExtends.ToolTipText = "Zoom Extends";
			// 
			// toolBarZoomPrevious
			// 
			this.toolBarZoomPrevious.ImageIndex = 2;
			this.toolBarZoomPrevious.Name = "toolBarZoomPrevious";
			this.toolBarZoomPrevious.Tag = "toolBarZoomPrevious";
			this.toolBarZoomPrevious.ToolTipText = "Zoom Previous";
			// 
			// toolBarZoomIn
			// 
			this.toolBarZoomIn.ImageIndex = 3;
			this.toolBarZoomIn.Name = "toolBarZoomIn";
			this.toolBarZoomIn.Tag = "toolBarZoomIn";
			this.toolBarZoomIn.ToolTipText = "Zoom In";
			// 
			// toolBarZoomSeparator
			// 
			this.toolBarZoomSeparator.ImageIndex = 2;
			this.toolBarZoomSeparator.Name = "toolBarZoomSeparator";
			this.toolBarZoomSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarZoomSeparator.Tag = "toolBarZoomSeparator";
			// 
			// toolBarZoomOut
			// 
			this.toolBarZoomOut.ImageIndex = 4;
			this.toolBarZoomOut.Name = "toolBarZoomOut";
			this.toolBarZoomOut.Tag = "toolBarZoomOut";
			this.toolBarZoomOut.ToolTipText = "Zoom Out";
			// 
			// toolBarZoomPan
			// 
			this.toolBarZoomPan.ImageIndex = 5;
			this.toolBarZoomPan.Name = "toolBarZoomPan";
			this.toolBarZoomPan.Tag = "toolBarZoomPan";
			this.toolBarZoomPan.ToolTipText = "Pan";
			// 
			// toolBarZoomAll
			// 
			this.toolBarZoomAll.ImageIndex = 6;
			this.toolBarZoomAll.Name = "toolBarZoomAll";
			this.toolBarZoomAll.Tag = "toolBarZoomAll";
			this.toolBarZoomAll.ToolTipText = "Zoom All";
			// 
			// toolBarZoomImages
			// 
			this.toolBarZoomImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarZoomImages.ImageStream")));
			this.toolBarZoomImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarZoomImages.Images.SetKeyName(0, "");
			this.toolBarZoomImages.Images.SetKeyName(1, "");
			this.toolBarZoomImages.Images.SetKeyName(2, "");
			this.toolBarZoomImages.Images.SetKeyName(3, "");
			this.toolBarZoomImages.Images.SetKeyName(4, "");
			this.toolBarZoomImages.Images.SetKeyName(5, "");
			this.toolBarZoomImages.Images.SetKeyName(6, "");
			// 
			// toolBarUndoImages
			// 
			this.toolBarUndoImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarUndoImages.ImageStream")));
			this.toolBarUndoImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarUndoImages.Images.SetKeyName(0, "");
			this.toolBarUndoImages.Images.SetKeyName(1, "");
			this.toolBarUndoImages.Images.SetKeyName(2, "");
			this.toolBarUndoImages.Images.SetKeyName(3, "");
			// 
			// toolBarUndo
			// 
			this.toolBarUndo.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarUndo.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarUndoBtn,
            this.toolBarUndoBeginBtn,
            this.toolBarUndoEndBtn,
            this.toolBarUndoRedoBtn});
			this.toolBarUndo.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarUndo.Divider = false;
			this.toolBarUndo.DropDownArrows = true;
			this.toolBarUndo.ImageList = this.toolBarUndoImages;
			this.toolBarUndo.Location = new System.Drawing.Point(0, 52);
			this.toolBarUndo.Name = "toolBarUndo";
			this.toolBarUndo.ShowToolTips = true;
			this.toolBarUndo.Size = new System.Drawing.Size(1000, 26);
			this.toolBarUndo.TabIndex = 7;
			this.toolBarUndo.Wrappable = false;
			this.toolBarUndo.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarUndo_ButtonClick);
			// 
			// toolBarUndoBtn
			// 
			this.toolBarUndoBtn.ImageIndex = 0;
			this.toolBarUndoBtn.Name = "toolBarUndoBtn";
			this.toolBarUndoBtn.ToolTipText = "Undo";
			// 
			// toolBarUndoBeginBtn
			// 
			this.toolBarUndoBeginBtn.ImageIndex = 1;
			this.toolBarUndoBeginBtn.Name = "toolBarUndoBeginBtn";
			this.toolBarUndoBeginBtn.ToolTipText = "Undo begin";
			// 
			// toolBarUndoEndBtn
			// 
			this.toolBarUndoEndBtn.ImageIndex = 2;
			this.toolBarUndoEndBtn.Name = "toolBarUndoEndBtn";
			this.toolBarUndoEndBtn.ToolTipText = "Undo end";
			// 
			// toolBarUndoRedoBtn
			// 
			this.toolBarUndoRedoBtn.ImageIndex = 3;
			this.toolBarUndoRedoBtn.Name = "toolBarUndoRedoBtn";
			this.toolBarUndoRedoBtn.ToolTipText = "Redo";
			// 
			// toolBarDrawImages
			// 
			this.toolBarDrawImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarDrawImages.ImageStream")));
			this.toolBarDrawImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarDrawImages.Images.SetKeyName(0, "");
			this.toolBarDrawImages.Images.SetKeyName(1, "");
			this.toolBarDrawImages.Images.SetKeyName(2, "");
			this.toolBarDrawImages.Images.SetKeyName(3, "");
			this.toolBarDrawImages.Images.SetKeyName(4, "");
			this.toolBarDrawImages.Images.SetKeyName(5, "");
			this.toolBarDrawImages.Images.SetKeyName(6, "");
			this.toolBarDrawImages.Images.SetKeyName(7, "");
			this.toolBarDrawImages.Images.SetKeyName(8, "");
			this.toolBarDrawImages.Images.SetKeyName(9, "");
			this.toolBarDrawImages.Images.SetKeyName(10, "");
			this.toolBarDrawImages.Images.SetKeyName(11, "");
			this.toolBarDrawImages.Images.SetKeyName(12, "");
			this.toolBarDrawImages.Images.SetKeyName(13, "");
			this.toolBarDrawImages.Images.SetKeyName(14, "");
			this.toolBarDrawImages.Images.SetKeyName(15, "");
			this.toolBarDrawImages.Images.SetKeyName(16, "");
			this.toolBarDrawImages.Images.SetKeyName(17, "");
			this.toolBarDrawImages.Images.SetKeyName(18, "");
			// 
			// toolBarDraw
			// 
			this.toolBarDraw.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarDraw.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarDrawLine,
            this.toolBarDrawArc,
            this.toolBarDrawCircle,
            this.toolBarDrawEllipse,
            this.toolBarDrawPolyline,
            this.toolBarDrawRectangle,
            this.toolBarDrawDtext,
            this.toolBarDrawAttributeDefinition,
            this.toolBarDrawMakeBlock,
            this.toolBarDrawInsertBlock,
            this.toolBarDrawWriteBlock,
            this.toolBarDrawImage});
			this.toolBarDraw.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarDraw.Divider = false;
			this.toolBarDraw.DropDownArrows = true;
			this.toolBarDraw.ImageList = this.toolBarDrawImages;
			this.toolBarDraw.Location = new System.Drawing.Point(0, 78);
			this.toolBarDraw.Name = "toolBarDraw";
			this.toolBarDraw.ShowToolTips = true;
			this.toolBarDraw.Size = new System.Drawing.Size(1000, 26);
			this.toolBarDraw.TabIndex = 8;
			this.toolBarDraw.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarDraw_ButtonClick);
			// 
			// toolBarDrawLine
			// 
			this.toolBarDrawLine.ImageIndex = 0;
			this.toolBarDrawLine.Name = "toolBarDrawLine";
			this.toolBarDrawLine.Tag = "toolBarDrawLine";
			this.toolBarDrawLine.ToolTipText = "Line";
			// 
			// toolBarDrawArc
			// 
			this.toolBarDrawArc.ImageIndex = 1;
			this.toolBarDrawArc.Name = "toolBarDrawArc";
			this.toolBarDrawArc.Tag = "toolBarDrawArc";
			this.toolBarDrawArc.ToolTipText = "Arc";
			// 
			// toolBarDrawCircle
			// 
			this.toolBarDrawCircle.ImageIndex = 2;
			this.toolBarDrawCircle.Name = "toolBarDrawCircle";
			this.toolBarDrawCircle.Tag = "toolBarDrawCircle";
			this.toolBarDrawCircle.ToolTipText = "Circle";
			// 
			// toolBarDrawEllipse
			// 
			this.toolBarDrawEllipse.ImageIndex = 3;
			this.toolBarDrawEllipse.Name = "toolBarDrawEllipse";
			this.toolBarDrawEllipse.Tag = "toolBarDrawEllipse";
			this.toolBarDrawEllipse.ToolTipText = "Ellipse";
			// 
			// toolBarDrawPolyline
			// 
			this.toolBarDrawPolyline.ImageIndex = 4;
			this.toolBarDrawPolyline.Name = "toolBarDrawPolyline";
			this.toolBarDrawPolyline.Tag = "toolBarDrawPolyline";
			this.toolBarDrawPolyline.ToolTipText = "Polyline";
			// 
			// toolBarDrawRectangle
			// 
			this.toolBarDrawRectangle.ImageIndex = 5;
			this.toolBarDrawRectangle.Name = "toolBarDrawRectangle";
			this.toolBarDrawRectangle.Tag = "toolBarDrawRectangle";
			this.toolBarDrawRectangle.ToolTipText = "Rectangle";
			// 
			// toolBarDrawDtext
			// 
			this.toolBarDrawDtext.ImageIndex = 6;
			this.toolBarDrawDtext.Name = "toolBarDrawDtext";
			this.toolBarDrawDtext.Tag = "toolBarDrawDtext";
			this.toolBarDrawDtext.ToolTipText = "Dtext";
			// 
			// toolBarDrawAttributeDefinition
			// 
			this.toolBarDrawAttributeDefinition.ImageIndex = 14;
			this.toolBarDrawAttributeDefinition.Name = "toolBarDrawAttributeDefinition";
			this.toolBarDrawAttributeDefinition.Tag = "toolBarDrawAttributeDefinition";
			this.toolBarDrawAttributeDefinition.ToolTipText = "Attribute definition";
			this.toolBarDrawAttributeDefinition.Visible = false;
			// 
			// toolBarDrawMakeBlock
			// 
			this.toolBarDrawMakeBlock.ImageIndex = 15;
			this.toolBarDrawMakeBlock.Name = "toolBarDrawMakeBlock";
			this.toolBarDrawMakeBlock.Tag = "toolBarDrawMakeBlock";
			this.toolBarDrawMakeBlock.ToolTipText = "Make block";
			this.toolBarDrawMakeBlock.Visible = false;
			// 
			// toolBarDrawInsertBlock
			// 
			this.toolBarDrawInsertBlock.ImageIndex = 16;
			this.toolBarDrawInsertBlock.Name = "toolBarDrawInsertBlock";
			this.toolBarDrawInsertBlock.Tag = "toolBarDrawInsertBlock";
			this.toolBarDrawInsertBlock.ToolTipText = "Insert block";
			// 
			// toolBarDrawWriteBlock
			// 
			this.toolBarDrawWriteBlock.ImageIndex = 17;
			this.toolBarDrawWriteBlock.Name = "toolBarDrawWriteBlock";
			this.toolBarDrawWriteBlock.Tag = "toolBarDrawWriteBlock";
			this.toolBarDrawWriteBlock.ToolTipText = "Write block";
			this.toolBarDrawWriteBlock.Visible = false;
			// 
			// toolBarDrawImage
			// 
			this.toolBarDrawImage.ImageIndex = 18;
			this.toolBarDrawImage.Name = "toolBarDrawImage";
			this.toolBarDrawImage.ToolTipText = "Image";
			// 
			// textWindowList
			// 
			this.textWindowList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textWindowList.HorizontalScrollbar = true;
			this.textWindowList.Location = new System.Drawing.Point(4, 531);
			this.textWindowList.Name = "textWindowList";
			this.textWindowList.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.textWindowList.Size = new System.Drawing.Size(992, 43);
			this.textWindowList.TabIndex = 9;
			this.textWindowList.Visible = false;
			// 
			// toolBarModifyImages
			// 
			this.toolBarModifyImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarModifyImages.ImageStream")));
			this.toolBarModifyImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarModifyImages.Images.SetKeyName(0, "");
			this.toolBarModifyImages.Images.SetKeyName(1, "");
			this.toolBarModifyImages.Images.SetKeyName(2, "");
			this.toolBarModifyImages.Images.SetKeyName(3, "");
			this.toolBarModifyImages.Images.SetKeyName(4, "");
			this.toolBarModifyImages.Images.SetKeyName(5, "");
			this.toolBarModifyImages.Images.SetKeyName(6, "");
			this.toolBarModifyImages.Images.SetKeyName(7, "");
			this.toolBarModifyImages.Images.SetKeyName(8, "");
			this.toolBarModifyImages.Images.SetKeyName(9, "");
			this.toolBarModifyImages.Images.SetKeyName(10, "");
			this.toolBarModifyImages.Images.SetKeyName(11, "");
			this.toolBarModifyImages.Images.SetKeyName(12, "");
			// 
			// toolBarModify
			// 
			this.toolBarModify.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarModify.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarModifyErase,
            this.toolBarModifyMove,
            this.toolBarModifyCopy,
            this.toolBarModifyRotate,
            this.toolBarModifyScale,
            this.toolBarModifyExplode,
            this.toolBarModifyStretch,
            this.toolBarModifyTrim,
            this.toolBarModifyExtend,
            this.toolBarModifyFillet,
            this.toolBarModifyOffset,
            this.toolBarModifyBreak,
            this.toolBarModifyFilletPolyline});
			this.toolBarModify.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarModify.Divider = false;
			this.toolBarModify.DropDownArrows = true;
			this.toolBarModify.ImageList = this.toolBarModifyImages;
			this.toolBarModify.Location = new System.Drawing.Point(0, 104);
			this.toolBarModify.Name = "toolBarModify";
			this.toolBarModify.ShowToolTips = true;
			this.toolBarModify.Size = new System.Drawing.Size(1000, 26);
			this.toolBarModify.TabIndex = 10;
			this.toolBarModify.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarModify_ButtonClick);
			// 
			// toolBarModifyErase
			// 
			this.toolBarModifyErase.ImageIndex = 0;
			this.toolBarModifyErase.Name = "toolBarModifyErase";
			this.toolBarModifyErase.ToolTipText = "Erase";
			// 
			// toolBarModifyMove
			// 
			this.toolBarModifyMove.ImageIndex = 1;
			this.toolBarModifyMove.Name = "toolBarModifyMove";
			this.toolBarModifyMove.ToolTipText = "Move";
			// 
			// toolBarModifyCopy
			// 
			this.toolBarModifyCopy.ImageIndex = 2;
			this.toolBarModifyCopy.Name = "toolBarModifyCopy";
			this.toolBarModifyCopy.ToolTipText = "Copy";
			// 
			// toolBarModifyRotate
			// 
			this.toolBarModifyRotate.ImageIndex = 3;
			this.toolBarModifyRotate.Name = "toolBarModifyRotate";
			this.toolBarModifyRotate.ToolTipText = "Rotate";
			// 
			// toolBarModifyScale
			// 
			this.toolBarModifyScale.ImageIndex = 4;
			this.toolBarModifyScale.Name = "toolBarModifyScale";
			this.toolBarModifyScale.ToolTipText = "Scale";
			// 
			// toolBarModifyExplode
			// 
			this.toolBarModifyExplode.ImageIndex = 5;
			this.toolBarModifyExplode.Name = "toolBarModifyExplode";
			this.toolBarModifyExplode.ToolTipText = "Explode";
			// 
			// toolBarModifyStretch
			// 
			this.toolBarModifyStretch.ImageIndex = 6;
			this.toolBarModifyStretch.Name = "toolBarModifyStretch";
			this.toolBarModifyStretch.ToolTipText = "Stretch";
			// 
			// toolBarModifyTrim
			// 
			this.toolBarModifyTrim.ImageIndex = 7;
			this.toolBarModifyTrim.Name = "toolBarModifyTrim";
			this.toolBarModifyTrim.ToolTipText = "Trim";
			// 
			// toolBarModifyExtend
			// 
			this.toolBarModifyExtend.ImageIndex = 8;
			this.toolBarModifyExtend.Name = "toolBarModifyExtend";
			this.toolBarModifyExtend.ToolTipText = "Extend";
			// 
			// toolBarModifyFillet
			// 
			this.toolBarModifyFillet.ImageIndex = 9;
			this.toolBarModifyFillet.Name = "toolBarModifyFillet";
			this.toolBarModifyFillet.ToolTipText = "Fillet";
			// 
			// toolBarModifyOffset
			// 
			this.toolBarModifyOffset.ImageIndex = 10;
			this.toolBarModifyOffset.Name = "toolBarModifyOffset";
			this.toolBarModifyOffset.ToolTipText = "Offset";
			// 
			// toolBarModifyBreak
			// 
			this.toolBarModifyBreak.ImageIndex = 11;
			this.toolBarModifyBreak.Name = "toolBarModifyBreak";
			this.toolBarModifyBreak.ToolTipText = "Break";
			// 
			// toolBarModifyFilletPolyline
			// 
			this.toolBarModifyFilletPolyline.ImageIndex = 12;
			this.toolBarModifyFilletPolyline.Name = "toolBarModifyFilletPolyline";
			this.toolBarModifyFilletPolyline.ToolTipText = "Fillet polyline";
			this.toolBarModifyFilletPolyline.Visible = false;
			// 
			// actContextMenu
			// 
			this.actContextMenu.Popup += new System.EventHandler(this.actContextMenu_Popup);
			// 
			// inactContextMenu
			// 
			this.inactContextMenu.Popup += new System.EventHandler(this.inactContextMenu_Popup);
			// 
			// toolBarOsnap
			// 
			this.toolBarOsnap.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarOsnap.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarOsnapEnd,
            this.toolBarOsnapMiddle,
            this.toolBarOsnapNearest,
            this.toolBarOsnapPerpendicular,
            this.toolBarOsnapCenter,
            this.toolBarSeparator7,
            this.toolBarOsnapIns,
            this.toolBarOsnapIntersection,
            this.toolBarOsnapClear});
			this.toolBarOsnap.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarOsnap.Divider = false;
			this.toolBarOsnap.DropDownArrows = true;
			this.toolBarOsnap.ImageList = this.toolBarOsnapImages;
			this.toolBarOsnap.Location = new System.Drawing.Point(0, 130);
			this.toolBarOsnap.Name = "toolBarOsnap";
			this.toolBarOsnap.ShowToolTips = true;
			this.toolBarOsnap.Size = new System.Drawing.Size(1000, 26);
			this.toolBarOsnap.TabIndex = 11;
			this.toolBarOsnap.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarOsnap_ButtonClick);
			// 
			// toolBarOsnapEnd
			// 
			this.toolBarOsnapEnd.ImageIndex = 0;
			this.toolBarOsnapEnd.Name = "toolBarOsnapEnd";
			this.toolBarOsnapEnd.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapEnd.ToolTipText = "Osnap end";
			// 
			// toolBarOsnapMiddle
			// 
			this.toolBarOsnapMiddle.ImageIndex = 1;
			this.toolBarOsnapMiddle.Name = "toolBarOsnapMiddle";
			this.toolBarOsnapMiddle.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapMiddle.ToolTipText = "Osnap middle";
			// 
			// toolBarOsnapNearest
			// 
			this.toolBarOsnapNearest.ImageIndex = 2;
			this.toolBarOsnapNearest.Name = "toolBarOsnapNearest";
			this.toolBarOsnapNearest.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapNearest.ToolTipText = "Osnap nearest";
			// 
			// toolBarOsnapPerpendicular
			// 
			this.toolBarOsnapPerpendicular.ImageIndex = 3;
			this.toolBarOsnapPerpendicular.Name = "toolBarOsnapPerpendicular";
			this.toolBarOsnapPerpendicular.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapPerpendicular.ToolTipText = "Osnap perpendicular";
			// 
			// toolBarOsnapCenter
			// 
			this.toolBarOsnapCenter.ImageIndex = 4;
			this.toolBarOsnapCenter.Name = "toolBarOsnapCenter";
			this.toolBarOsnapCenter.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapCenter.ToolTipText = "Osnap center";
			// 
			// toolBarSeparator7
			// 
			this.toolBarSeparator7.Name = "toolBarSeparator7";
			this.toolBarSeparator7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarOsnapIns
			// 
			this.toolBarOsnapIns.ImageIndex = 5;
			this.toolBarOsnapIns.Name = "toolBarOsnapIns";
			this.toolBarOsnapIns.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapIns.ToolTipText = "Osnap ins";
			// 
			// toolBarOsnapIntersection
			// 
			this.toolBarOsnapIntersection.ImageIndex = 6;
			this.toolBarOsnapIntersection.Name = "toolBarOsnapIntersection";
			this.toolBarOsnapIntersection.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarOsnapIntersection.ToolTipText = "Osnap apparent intersection";
			// 
			// toolBarOsnapClear
			// 
			this.toolBarOsnapClear.ImageIndex = 7;
			this.toolBarOsnapClear.Name = "toolBarOsnapClear";
			this.toolBarOsnapClear.ToolTipText = "Clear all osnaps";
			// 
			// toolBarOsnapImages
			// 
			this.toolBarOsnapImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarOsnapImages.ImageStream")));
			this.toolBarOsnapImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarOsnapImages.Images.SetKeyName(0, "");
			this.toolBarOsnapImages.Images.SetKeyName(1, "");
			this.toolBarOsnapImages.Images.SetKeyName(2, "");
			this.toolBarOsnapImages.Images.SetKeyName(3, "");
			this.toolBarOsnapImages.Images.SetKeyName(4, "");
			this.toolBarOsnapImages.Images.SetKeyName(5, "");
			this.toolBarOsnapImages.Images.SetKeyName(6, "");
			this.toolBarOsnapImages.Images.SetKeyName(7, "");
			// 
			// textBoxCmdLine
			// 
			this.textBoxCmdLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCmdLine.Location = new System.Drawing.Point(4, 579);
			this.textBoxCmdLine.Name = "textBoxCmdLine";
			this.textBoxCmdLine.Size = new System.Drawing.Size(992, 21);
			this.textBoxCmdLine.TabIndex = 12;
			// 
			// layerCombo
			// 
			this.layerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.layerCombo.Location = new System.Drawing.Point(416, 48);
			this.layerCombo.Name = "layerCombo";
			this.layerCombo.Size = new System.Drawing.Size(120, 21);
			this.layerCombo.TabIndex = 13;
			this.layerCombo.SelectionChangeCommitted += new System.EventHandler(this.layerCombo_SelectionChangeCommitted);
			this.layerCombo.DropDown += new System.EventHandler(this.layerCombo_DropDown);
			// 
			// toolBarView
			// 
			this.toolBarView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarViewRedraw,
            this.toolBarViewTop,
            this.toolBarViewBottom,
            this.toolBarViewLeft,
            this.toolBarViewRight,
            this.toolBarViewFront,
            this.toolBarViewBack,
            this.toolBarViewSW,
            this.toolBarViewSE,
            this.toolBarViewNE,
            this.toolBarViewNW,
            this.toolBarViewRotate3d});
			this.toolBarView.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarView.Divider = false;
			this.toolBarView.DropDownArrows = true;
			this.toolBarView.ImageList = this.toolBarViewImages;
			this.toolBarView.Location = new System.Drawing.Point(0, 156);
			this.toolBarView.Name = "toolBarView";
			this.toolBarView.ShowToolTips = true;
			this.toolBarView.Size = new System.Drawing.Size(1000, 26);
			this.toolBarView.TabIndex = 14;
			this.toolBarView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarView_ButtonClick);
			// 
			// toolBarViewRedraw
			// 
			this.toolBarViewRedraw.ImageIndex = 0;
			this.toolBarViewRedraw.Name = "toolBarViewRedraw";
			this.toolBarViewRedraw.ToolTipText = "Redraw";
			// 
			// toolBarViewTop
			// 
			this.toolBarViewTop.ImageIndex = 11;
			this.toolBarViewTop.Name = "toolBarViewTop";
			this.toolBarViewTop.ToolTipText = "View top";
			// 
			// toolBarViewBottom
			// 
			this.toolBarViewBottom.ImageIndex = 3;
			this.toolBarViewBottom.Name = "toolBarViewBottom";
			this.toolBarViewBottom.ToolTipText = "View bottom";
			// 
			// toolBarViewLeft
			// 
			this.toolBarViewLeft.ImageIndex = 5;
			this.toolBarViewLeft.Name = "toolBarViewLeft";
			this.toolBarViewLeft.ToolTipText = "View left";
			// 
			// toolBarViewRight
			// 
			this.toolBarViewRight.ImageIndex = 8;
			this.toolBarViewRight.Name = "toolBarViewRight";
			this.toolBarViewRight.ToolTipText = "View right";
			// 
			// toolBarViewFront
			// 
			this.toolBarViewFront.ImageIndex = 4;
			this.toolBarViewFront.Name = "toolBarViewFront";
			this.toolBarViewFront.ToolTipText = "View front";
			// 
			// toolBarViewBack
			// 
			this.toolBarViewBack.ImageIndex = 2;
			this.toolBarViewBack.Name = "toolBarViewBack";
			this.toolBarViewBack.ToolTipText = "View back";
			// 
			// toolBarViewSW
			// 
			this.toolBarViewSW.ImageIndex = 10;
			this.toolBarViewSW.Name = "toolBarViewSW";
			this.toolBarViewSW.ToolTipText = "View SW";
			// 
			// toolBarViewSE
			// 
			this.toolBarViewSE.ImageIndex = 9;
			this.toolBarViewSE.Name = "toolBarViewSE";
			this.toolBarViewSE.ToolTipText = "View SE";
			// 
			// toolBarViewNE
			// 
			this.toolBarViewNE.ImageIndex = 6;
			this.toolBarViewNE.Name = "toolBarViewNE";
			this.toolBarViewNE.ToolTipText = "View NE";
			// 
			// toolBarViewNW
			// 
			this.toolBarViewNW.ImageIndex = 7;
			this.toolBarViewNW.Name = "toolBarViewNW";
			this.toolBarViewNW.ToolTipText = "View NW";
			// 
			// toolBarViewRotate3d
			// 
			this.toolBarViewRotate3d.ImageIndex = 1;
			this.toolBarViewRotate3d.Name = "toolBarViewRotate3d";
			this.toolBarViewRotate3d.ToolTipText = "Rotate 3d";
			// 
			// toolBarViewImages
			// 
			this.toolBarViewImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarViewImages.ImageStream")));
			this.toolBarViewImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarViewImages.Images.SetKeyName(0, "");
			this.toolBarViewImages.Images.SetKeyName(1, "");
			this.toolBarViewImages.Images.SetKeyName(2, "");
			this.toolBarViewImages.Images.SetKeyName(3, "");
			this.toolBarViewImages.Images.SetKeyName(4, "");
			this.toolBarViewImages.Images.SetKeyName(5, "");
			this.toolBarViewImages.Images.SetKeyName(6, "");
			this.toolBarViewImages.Images.SetKeyName(7, "");
			this.toolBarViewImages.Images.SetKeyName(8, "");
			this.toolBarViewImages.Images.SetKeyName(9, "");
			this.toolBarViewImages.Images.SetKeyName(10, "");
			this.toolBarViewImages.Images.SetKeyName(11, "");
			// 
			// labelCurCommand
			// 
			this.labelCurCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelCurCommand.AutoSize = true;
			this.labelCurCommand.Location = new System.Drawing.Point(4, 584);
			this.labelCurCommand.Name = "labelCurCommand";
			this.labelCurCommand.Size = new System.Drawing.Size(0, 13);
			this.labelCurCommand.TabIndex = 15;
			this.labelCurCommand.TextChanged += new System.EventHandler(this.labelCurCommand_TextChanged);
			this.labelCurCommand.Layout += new System.Windows.Forms.LayoutEventHandler(this.labelCurCommand_Layout);
			// 
			// toolBarDimensionImages
			// 
			this.toolBarDimensionImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolBarDimensionImages.ImageStream")));
			this.toolBarDimensionImages.TransparentColor = System.Drawing.Color.Silver;
			this.toolBarDimensionImages.Images.SetKeyName(0, "");
			this.toolBarDimensionImages.Images.SetKeyName(1, "");
			this.toolBarDimensionImages.Images.SetKeyName(2, "");
			this.toolBarDimensionImages.Images.SetKeyName(3, "");
			this.toolBarDimensionImages.Images.SetKeyName(4, "");
			this.toolBarDimensionImages.Images.SetKeyName(5, "");
			this.toolBarDimensionImages.Images.SetKeyName(6, "");
			// 
			// toolBarDimension
			// 
			this.toolBarDimension.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarDimension.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarDimensionAligned,
            this.toolBarDimensionAngular,
            this.toolBarDimensionDiameter,
            this.toolBarDimensionHorizontal,
            this.toolBarDimensionQuickDim,
            this.toolBarDimensionRadial,
            this.toolBarDimensionVertical});
			this.toolBarDimension.ButtonSize = new System.Drawing.Size(23, 23);
			this.toolBarDimension.DropDownArrows = true;
			this.toolBarDimension.ImageList = this.toolBarDimensionImages;
			this.toolBarDimension.Location = new System.Drawing.Point(0, 182);
			this.toolBarDimension.Name = "toolBarDimension";
			this.toolBarDimension.ShowToolTips = true;
			this.toolBarDimension.Size = new System.Drawing.Size(1000, 28);
			this.toolBarDimension.TabIndex = 16;
			this.toolBarDimension.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarDimension_ButtonClick);
			// 
			// toolBarDimensionAligned
			// 
			this.toolBarDimensionAligned.ImageIndex = 0;
			this.toolBarDimensionAligned.Name = "toolBarDimensionAligned";
			this.toolBarDimensionAligned.ToolTipText = "Aligned dimension";
			// 
			// toolBarDimensionAngular
			// 
			this.toolBarDimensionAngular.ImageIndex = 1;
			this.toolBarDimensionAngular.Name = "toolBarDimensionAngular";
			this.toolBarDimensionAngular.ToolTipText = "Angular dimension";
			// 
			// toolBarDimensionDiameter
			// 
			this.toolBarDimensionDiameter.ImageIndex = 2;
			this.toolBarDimensionDiameter.Name = "toolBarDimensionDiameter";
			this.toolBarDimensionDiameter.ToolTipText = "Diameter dimension";
			// 
			// toolBarDimensionHorizontal
			// 
			this.toolBarDimensionHorizontal.ImageIndex = 3;
			this.toolBarDimensionHorizontal.Name = "toolBarDimensionHorizontal";
			this.toolBarDimensionHorizontal.ToolTipText = "Horizontal dimension";
			// 
			// toolBarDimensionQuickDim
			// 
			this.toolBarDimensionQuickDim.ImageIndex = 4;
			this.toolBarDimensionQuickDim.Name = "toolBarDimensionQuickDim";
			this.toolBarDimensionQuickDim.ToolTipText = "Quick dimension";
			this.toolBarDimensionQuickDim.Visible = false;
			// 
			// toolBarDimensionRadial
			// 
			this.toolBarDimensionRadial.ImageIndex = 5;
			this.toolBarDimensionRadial.Name = "toolBarDimensionRadial";
			this.toolBarDimensionRadial.ToolTipText = "Radial dimension";
			// 
			// toolBarDimensionVertical
			// 
			this.toolBarDimensionVertical.ImageIndex = 6;
			this.toolBarDimensionVertical.Name = "toolBarDimensionVertical";
			this.toolBarDimensionVertical.ToolTipText = "Vertical dimension";
			// 
			// axVDPro
			// 
			this.axVDPro.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.axVDPro.Enabled = true;
			this.axVDPro.Location = new System.Drawing.Point(4, 0);
			this.axVDPro.Name = "axVDPro";
			this.axVDPro.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axVDPro.OcxState")));
			this.axVDPro.Size = new System.Drawing.Size(992, 549);
			this.axVDPro.TabIndex = 3;
			// 
			// axVDrawProperties
			// 
			this.axVDrawProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.axVDrawProperties.Location = new System.Drawing.Point(951, 0);
			this.axVDrawProperties.Name = "axVDrawProperties";
			this.axVDrawProperties.ReadOnly = false;
			this.axVDrawProperties.SelectedObject = new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[] {
        new object[0]}}}}}}}}}}}}}};
			this.axVDrawProperties.ShowSelectedItemComboBox = true;
			this.axVDrawProperties.Size = new System.Drawing.Size(37, 567);
			this.axVDrawProperties.TabIndex = 17;
			this.axVDrawProperties.Visible = false;
			// 
			// toolStripStatus
			// 
			this.toolStripStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.toolStripStatus.AutoSize = false;
			this.toolStripStatus.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStripStatus.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelCoordDisplay,
            this.toolStripSeparator1,
            this.toolStripButtonSnap,
            this.toolStripButtonGrid,
            this.toolStripButtonOrtho,
            this.toolStripButtonOsnapSettings});
			this.toolStripStatus.Location = new System.Drawing.Point(4, 551);
			this.toolStripStatus.Name = "toolStripStatus";
			this.toolStripStatus.ShowItemToolTips = false;
			this.toolStripStatus.Size = new System.Drawing.Size(992, 25);
			this.toolStripStatus.TabIndex = 18;
			this.toolStripStatus.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripStatus_ItemClicked);
			// 
			// toolStripLabelCoordDisplay
			// 
			this.toolStripLabelCoordDisplay.AutoSize = false;
			this.toolStripLabelCoordDisplay.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripLabelCoordDisplay.Name = "toolStripLabelCoordDisplay";
			this.toolStripLabelCoordDisplay.Size = new System.Drawing.Size(140, 22);
			this.toolStripLabelCoordDisplay.Text = "CoordDisplay";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonSnap
			// 
			this.toolStripButtonSnap.AutoSize = false;
			this.toolStripButtonSnap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonSnap.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSnap.Image")));
			this.toolStripButtonSnap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSnap.Name = "toolStripButtonSnap";
			this.toolStripButtonSnap.Size = new System.Drawing.Size(60, 22);
			this.toolStripButtonSnap.Text = "SNAP OFF";
			this.toolStripButtonSnap.Click += new System.EventHandler(this.toolStripButtonSnap_Click);
			// 
			// toolStripButtonGrid
			// 
			this.toolStripButtonGrid.AutoSize = false;
			this.toolStripButtonGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonGrid.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonGrid.Image")));
			this.toolStripButtonGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonGrid.Name = "toolStripButtonGrid";
			this.toolStripButtonGrid.Size = new System.Drawing.Size(60, 22);
			this.toolStripButtonGrid.Text = "GRID OFF";
			this.toolStripButtonGrid.Click += new System.EventHandler(this.toolStripButtonGrid_Click);
			// 
			// toolStripButtonOrtho
			// 
			this.toolStripButtonOrtho.AutoSize = false;
			this.toolStripButtonOrtho.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonOrtho.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOrtho.Image")));
			this.toolStripButtonOrtho.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOrtho.Name = "toolStripButtonOrtho";
			this.toolStripButtonOrtho.Size = new System.Drawing.Size(70, 22);
			this.toolStripButtonOrtho.Text = "ORTHO OFF";
			this.toolStripButtonOrtho.Click += new System.EventHandler(this.toolStripButtonOrtho_Click);
			// 
			// toolStripButtonOsnapSettings
			// 
			this.toolStripButtonOsnapSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonOsnapSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOsnapSettings.Image")));
			this.toolStripButtonOsnapSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOsnapSettings.Name = "toolStripButtonOsnapSettings";
			this.toolStripButtonOsnapSettings.Size = new System.Drawing.Size(50, 22);
			this.toolStripButtonOsnapSettings.Text = "OSNAP";
			this.toolStripButtonOsnapSettings.Click += new System.EventHandler(this.toolStripButtonOsnapSettings_Click);
			// 
			// VectorCad
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1000, 620);
			this.Controls.Add(this.toolStripStatus);
			this.Controls.Add(this.axVDrawProperties);
			this.Controls.Add(this.axVDPro);
			this.Controls.Add(this.toolBarDimension);
			this.Controls.Add(this.toolBarView);
			this.Controls.Add(this.labelCurCommand);
			this.Controls.Add(this.layerCombo);
			this.Controls.Add(this.textBoxCmdLine);
			this.Controls.Add(this.toolBarOsnap);
			this.Controls.Add(this.toolBarModify);
			this.Controls.Add(this.textWindowList);
			this.Controls.Add(this.toolBarDraw);
			this.Controls.Add(this.toolBarUndo);
			this.Controls.Add(this.toolBarZoom);
			this.Controls.Add(this.toolBarMain);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(161)));
			this.Menu = this.mainMenu;
			this.Name = "VectorCad";
			this.Text = "VectorCad";
			this.Load += new System.EventHandler(this.VectorCad_Load);
			this.Closed += new System.EventHandler(this.VectorCad_Closed);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VectorCad_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VectorCad_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.axVDPro)).EndInit();
			this.toolStripStatus.ResumeLayout(false);
			this.toolStripStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

	}
	#endregion

	//Static Reference!
	private static AxVDrawLib5.AxVDraw axVDProStatic;
}
}

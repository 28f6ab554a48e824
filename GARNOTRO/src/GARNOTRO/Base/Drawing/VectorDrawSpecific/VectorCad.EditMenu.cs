/*
 * The CAD form's constructor wires the VectorDraw control, menus, command line, property grid and
 * recent-files list together, and the edit menu handlers run selection-based commands on the
 * control. Each handler opens a ClearGripHelper scope and brackets its work between
 * MenuCommandStarted and MenuCommandEnded. Each takes its objects either from the grip selection
 * or from a window the user drags, and passes "USER" where the user is to give the input.
 */
namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    using System;
    using System.IO;
    using System.Windows.Forms;

public partial class VectorCad : System.Windows.Forms.Form
{
    public VectorCad()
    {
        InitializeComponent();

        cadForm = this;
        axVDProStatic = axVDPro;

        // Recent files are kept in GARNOTRO\VectorCadRecentFiles.xml under the user's roaming
        // application data folder; the two Path.Combine calls build that path.
        string mruFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GARNOTRO"), "VectorCadRecentFiles.xml");
        mruDrawing = MruFiles.LoadFromXml(mruFile);
        mruDrawing.MenuClickEvent += new MruFiles.MenuClickEventHandler(mruDrawing_MenuClickEvent);

        // Created after the recent-files list is loaded, because the commands object takes that
        // list.
        commands = new VectorCadCommands(axVDPro, mruDrawing);
        vdLib = new VectorDrawInterface(axVDPro, this);
        cmdLine = new CommandLine(labelCurCommand, textBoxCmdLine, mainMenu);

        axVDPro.ChangeCoord += new AxVDrawLib5._DVdrawEvents_ChangeCoordEventHandler(axVDPro_ChangeCoord);
        axVDPro.KeyDownEvent += new AxVDrawLib5._DVdrawEvents_KeyDownEventHandler(axVDPro_KeyDownEvent);
        axVDPro.MouseDownEvent += new AxVDrawLib5._DVdrawEvents_MouseDownEventHandler(axVDPro_MouseDownEvent);
        axVDPro.JobPrompt += new AxVDrawLib5._DVdrawEvents_JobPromptEventHandler(axVDPro_JobPrompt);
        axVDPro.VDDragDropEx += new AxVDrawLib5._DVdrawEvents_VDDragDropExEventHandler(axVDPro_VDDragDropEx);
        axVDPro.Disposed += new EventHandler(axVDPro_Disposed);
        // Both AfterOpenDocument handlers run for each opened document, in the order they were
        // added.
        axVDPro.AfterOpenDocument += new EventHandler(axVDPro_AfterOpenDocument);
        axVDPro.AfterOpenDocument += new EventHandler(axVDPro_AfterOpenDocument_Notify);

        axVDrawProperties.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
        // The anonymous handler copies OldValue into a local because a property cannot be passed
        // by ref.
        axVDrawProperties.PropertyValueChanged += delegate(object s, PropertyValueChangedEventArgs e) {
            object oldValue = e.OldValue;
            axVDrawProperties_PropertyValueChanged(e.ChangedItem.Label, ref oldValue);
        };
        InitPropertyFilter();

        InitContextMenus();
        InitDefaultToolBars();
        UpdateLayerList();

        // Kept in a field because Application.Idle is static: the same delegate is needed to
        // unsubscribe, and until then the subscription keeps this form reachable.
        idleHandler = new EventHandler(Application_Idle);
        Application.Idle += idleHandler;
    }

    // the grip selection, or else one that the user picks with a window
    private VDrawI5.vdSelection SelectionOrAsk()
    {
        // A non-empty grip selection is used as it is, without prompting.
        if (GripSelSet.Count > 0) return GripSelSet;
        VDPro.Prompt("Select objects:");
        object first = VDPro.Utility.GetPoint();
        // No first point means the user cancelled, and the command gets null.
        if (first == null) return null;
        // One named selection, SelectionName plus "_CMD", is reused across commands: it is found
        // or created, then emptied so that earlier picks do not carry over.
        VDrawI5.vdSelection sel = VDPro.ActiveDocument.Selections.FindName(SelectionName + "_CMD");
        if (sel == null) sel = VDPro.ActiveDocument.Selections.Add(SelectionName + "_CMD");
        sel.RemoveAll();
        // Returns null both when the window pick fails and when it catches nothing.
        if (!sel.StartSelectAtWindow(first, false) || sel.Count == 0) return null;
        TextWindowWrite("{0} found.", sel.Count);
        return sel;
    }

    private void mnuEditCut_Click(object sender, EventArgs e)
    {
        //CUSTOMIZATION - START
        if (evaluationMode) return;
        //CUSTOMIZATION - END
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDrawI5.vdSelection sel = SelectionOrAsk();
            // Cut is copy then erase: the entities are erased only when the clipboard copy reports
            // success.
            if (sel != null && commands.EditCopy(sel))
                VDPro.CommandAction.CmdErase(sel);
            MenuCommandEnded();
        }
    }

    private void mnuCopy_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdCopy(UserOrCurrentSelSet(), "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuMove_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdMove(UserOrCurrentSelSet(), "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuErase_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdErase(UserOrCurrentSelSet());
            MenuCommandEnded();
        }
    }

    private void mnuScale_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDrawI5.vdSelection sel = SelectionOrAsk();
            if (sel != null) {
                VDPro.Prompt("Base point:");
                object basePoint = VDPro.Utility.GetPoint();
                if (basePoint != null) {
                    VDPro.Prompt("Scale factor:");
                    // The scale factor is read as a distance from the base point; cancelling
                    // either prompt skips CmdScale.
                    object factor = VDPro.Utility.GetDist(basePoint);
                    if (factor != null)
                        VDPro.CommandAction.CmdScale(sel, basePoint, factor);
                }
            }
            MenuCommandEnded();
        }
    }

    private void mnuStretch_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            // Stretch takes no selection argument; all three inputs are left to the user.
            VDPro.CommandAction.CmdStretch("USER", "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuRotate_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdRotate(UserOrCurrentSelSet(), "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuMirror_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdMirror(UserOrCurrentSelSet(), "USER", "USER");
            MenuCommandEnded();
        }
    }

    private void mnuWriteBlockFromSel_Click(object sender, EventArgs e)
    {
        using (new ClearGripHelper()) {
            MenuCommandStarted(sender);
            VDPro.CommandAction.CmdWriteBlock(UserOrCurrentSelSet(), "USER", "USER");
            // Runs after the block has been written from the selection.
            vdLib.VDrawUtility.MakeAllImagesEmbedded();
            MenuCommandEnded();
        }
    }
}
}

/*
 * Turns selections in the main tree and tab controls, and clicks on the map toolbar, into calls on
 * a DataHandler and on the MainForm's controls. The tree handlers read project and snr names from
 * the selected node and its parents. They switch tab fields on or off, redraw the CAD document
 * when the project changes, and record lastProject and lastSnr for the next selection.
 * SoundingsFormatting is saved before any project reselection or redraw and written back
 * afterwards. The toolbar handlers dispatch on a button's Name or Tag to VectorCadCommands.
 */
using System;
using System.Windows.Forms;
using System.Data;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using GARNOTRO.Base.Drawing;
using AxVDrawLib5;
using Cyvovo.Beldalio.NPSoundingsEditor.General;
using Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundings.GeneralData;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Cyvovo.Beldalio.NPSoundingsEditor.Service_References;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class Handling
    {
        /// <summary>
        /// These are static, so every Handling instance works on the DataHandler and MainForm given
        /// to the most recent constructor call, and a constructor call must come before any handler
        /// runs.
        /// </summary>
        static DataHandler dh;
        static MainForm mForm;

        public Handling(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }
        
        public void HandleSoundingSelection()
        {
            // Acts only when the selected node is at tree level 3, where the parent node names the
            // snr and the grandparent names the project; any other level leaves all state
            // untouched.
            if (dh.TreeLevelIs(3))
            {
                // save these so they can be used to identify the project even if selection is lost
                mForm.lastProject = mForm.mainTree.SelectedNode.Parent.Parent.Name;
                mForm.lastSnr = mForm.mainTree.SelectedNode.Parent.Name;

                // tag object of node at current tree selection
                SoundingTreeTagObject sto = mForm.mainTree.SelectedNode.Tag as SoundingTreeTagObject;
                // If the node's Tag isn't a SoundingTreeTagObject, the as-cast yields null and
                // null becomes the selected sounding; editing is then switched off for each
                // sounding picked.
                dh.currentSoundingHandler.SelectedSounding = sto;

                dh.enable.EditingActive(false);
            }
        }

        public void HandleCommonSounding()
        {
            // Does the same tag-to-SelectedSounding step as HandleSoundingSelection, but without
            // the tree level check and without touching lastProject, lastSnr or the editing state.
            string projectName = mForm.mainTree.SelectedNode.Parent.Parent.Name;
            string snrName = mForm.mainTree.SelectedNode.Parent.Name;
            // tag object of node at current tree selection
            SoundingTreeTagObject sto = mForm.mainTree.SelectedNode.Tag as SoundingTreeTagObject;
            dh.currentSoundingHandler.SelectedSounding = sto;
        }

        /// <summary>
        /// A project is selected (LocationId -level node)
        /// </summary>
        public void HandleProjectSelection()
        {
            // Skips the tree root (level 0) and any selection made while shouldSelectTree is
            // false.
            if (dh.TreeLevelIs(0) || mForm.shouldSelectTree == false)
            {
                return;
            }

            // clear the vdDocuments
            mForm.axVDProProject.ActiveDocument.New();
            // The active document is emptied first, so the new project is drawn into a freshly
            // initialised document.
            mForm.InitializeVDrawDocument();

            // store the point style selection as the user has selected another project
            PointStyle.Style tempStyle = Output.SoundingsFormatting;
            
            // ProjectSelected and the drawing below run between the save and the restore of
            // SoundingsFormatting, so any formatting they set is overwritten at the end.
            dh.mainTreeHandler.ProjectSelected();

            // At project level no snr is selected, so the project tab becomes editable while the
            // snr tab is emptied and disabled.
            dh.enable.EnableProjectTabFields(true);
            dh.enable.EmptySnrTabFields();
            dh.enable.EnableSnrTabFields(false);

            dh.backImage.ShowForProject();

            // load main data to various tables and draw soundings to the cad control
            if (dh.mainTreeHandler.CurrentProject.HasDataSet)
            {
                // The so_wlocation table is published in Output.wsijaViewRows before drawing; a
                // project without a DataSet leaves it unchanged and the document stays empty.
                Output.wsijaViewRows = dh.mainTreeHandler.CurrentProject.DataSet.Tables["so_wlocation"];
                dh.guiOp.DrawProjectWindow(dh.mainTreeHandler.CurrentProject, ItemDrawnCallBack);
            }
            dh.enable.EditingActive(false);

            // restore selection if necessary
            Output.SoundingsFormatting = tempStyle;
            dh.enable.ResetBoxColors(mForm.tabProject);
        }

        /// <summary>
        /// Draws the progressbar while sounding lines are being drawn
        /// </summary>
        private bool ItemDrawnCallBack(int current, int max)
        {
            // Updates the progress bar only for every 100th item or when current is below 1. With
            // max 1000, items 0, 100 and 200 give 0.0, 0.1 and 0.2, and item 150 sets nothing. A
            // max of 0 skips the division, and true is returned on every path.
            if (max > 0)
            {
                if (current % 100 == 0 || current < 1)
                {
                    mForm.axVDProProject.SetProgressBarPercent((double)current / max);
                }
                return true;
            }
            return true;
        }

        public void HandleSnrSelection()
        {
            // Levels 0 and 1 return at once; otherwise the selected node's parent name is used as
            // the project and the node's own name as the snr.
            if (dh.TreeLevelIs(0) || dh.TreeLevelIs(1))
            {
                return;
            }

            string proj = mForm.mainTree.SelectedNode.Parent.Name;
            string snr = mForm.mainTree.SelectedNode.Name;

            dh.enable.EnableSnrTabFields(true);
            dh.load.InputSnrTabFields(proj, snr);
            dh.enable.EnableProjectTabFields(false);

            PointStyle.Style tempStyle = Output.SoundingsFormatting;

            // select the project again if it differs from the last selected one
            if (mForm.lastProject != dh.mainTreeHandler.CurrentProject.ProjectName ||
            mForm.lastProject != proj)
            {
                // lastProject still holds the previous selection here, because it is updated only
                // at the end of this method. The project is reselected when that name differs from
                // either the current project or this node's project.
                dh.mainTreeHandler.ProjectSelected();
                dh.backImage.ShowForProject();
            }
            // Redraws only when the CAD control shows a different project and this one has data,
            // and passes no progress callback.
            if (proj != dh.vDrawPoints.DrawnProject && dh.mainTreeHandler.CurrentProject.HasDataSet)
            {
                dh.guiOp.DrawProjectWindow(dh.mainTreeHandler.CurrentProject, null);
            }
            dh.enable.EditingActive(false);
            
            // if setting is on, center to selected snr location
            if (Config.Cad_CenterToSelectedSnr && !string.IsNullOrEmpty(snr))
            {
                // A null lookup result shows an error message instead of moving the view;
                // otherwise the view is centred on the object's handle using Output.mapWidth.
                VDrawObjectId id = dh.vDrawPoints.GetFirst(snr);
                if (id != null)
                {
                    dh.guiOp.CenterImageAt(id.Handle, Output.mapWidth);
                }
                else
                {
                    mForm.eh.ShowMessage("Virhe: Sijaintia ei löytynyt kuvasta");            
                }
            }

            // restore color selection
            Output.SoundingsFormatting = tempStyle;
            dh.enable.ResetBoxColors(mForm.tabProject);

            mForm.lastProject = proj;
            mForm.lastSnr = snr;
        }

        public void HandleBaseInfo()
        {
            // Loading needs an open connection, the base info page in front and a subtab whose Tag
            // names a table in mainDs; a missing DataSet or table reports error B0002.
            if (mForm.ol.Connected == false)
            {
                return;
            }
            if (mForm.mainTabControl.SelectedTabPage != mForm.tabBaseInfo
                    || mForm.tabControlBaseInfo.SelectedTabPage.Tag == null)
            {
                return;
            }
            String tableName = mForm.tabControlBaseInfo.SelectedTabPage.Tag.ToString();
            DataSet currentDs = mForm.mainDs;
            if (currentDs == null || currentDs.Tables.Contains(tableName) == false)
            {
                mForm.eh.Show("B0002");
                return;
            }

            // Binds the named table to the base info grid through the static helper, then fits the
            // columns to their content.
            CurrentSoundingHandler.SetDataToGridControl(
                mForm.gridControlBaseInfo,
                (DevExpress.XtraGrid.Views.Base.ColumnView)mForm.gridViewBaseInfo,
                currentDs.Tables[tableName],
                dh.soundingTypeSelector);
            mForm.gridViewBaseInfo.BestFitColumns();
        }

        public void HandleBaseInfoTabSelection()
        {
            // Only a switch to the base info page triggers loading; HandleBaseInfo checks the
            // remaining conditions.
            if (mForm.mainTabControl.SelectedTabPage != mForm.tabBaseInfo)
            {
                return;
            }
         
            HandleBaseInfo();
        }

        public object HandleVDrawToolBarButtonClick(
            object sender, EventArgs e,
            VectorCadCommands vCadCmd, AxVDraw axVD,
            DrawingInterface di, System.Windows.Forms.Form SenderForm)
        {
            ToolStripButton button;
            String buttonName = "";

            // Only ToolStripButton senders are handled, and null is returned on every path.
            if (sender is ToolStripButton)
            {
                button = (ToolStripButton)sender;
                buttonName = button.Name;
            }
            else
            {
                return null;
            }
            
            // The pan and window cases do nothing here; those modes are started by
            // HandleToolBarZoomModeClick, which matches the same strings on the button Tag.
            switch (buttonName)
            {
                case "toolBarButtonZoomIn":
                    vCadCmd.ZoomIn();
                    break;
                case "toolBarButtonZoomOut":
                    vCadCmd.ZoomOut();
                    break;
                case "toolBarButtonZoomPan":
                    break;
                case "toolBarButtonZoomAll":
                    vCadCmd.ZoomAll();
                    break;
                case "toolBarButtonZoomWindow":
                    break;
                case "toolBarButtonZoomExtends":
                    vCadCmd.ZoomExtends();
                    break;
                case "toolBarButtonOptions":
                    Output.ShowDrawingOptionsDialog(vCadCmd, SenderForm);
                    break;
                case "toolBarButtonSetDotType":
                    Output.ShowMapDotTypeDialog(axVD, di, SenderForm);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Called when some zoom / pan item of map toolbar is selected by mouse down
        /// </summary>
        /// <param name="sender">ToolStripItem, must be derived from ToolStripButton</param>
        public void HandleToolBarZoomModeClick(object sender, System.Windows.Forms.MouseEventArgs e, AxVDraw ax, VectorCadCommands vCadCmd)
        {
            // Only the left mouse button counts, and senders that aren't a ToolStripButton are
            // ignored.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            ToolStripButton button;
            if (sender is ToolStripButton)
            {
                button = (ToolStripButton)sender;
            }
            else
            {
                return;
            }


            // An unchecked button is checked while the command chosen by its Tag runs, then
            // unchecked before returning. It therefore always ends unchecked on this path,
            // whatever its Tag.
            if (button.Checked == false)
            {
                button.Checked = true;

                if (button.Tag != null)
                {
                    switch (button.Tag.ToString())
                    {
                        case "toolBarButtonZoomWindow":
                            vCadCmd.ZoomWindow();
                            break;
                        case "toolBarButtonZoomPan":
                            vCadCmd.ZoomPan();
                            break;
                    }
                }
                button.Checked = false;
                return;
            }

            // button was clicked to cancel the operation, turn pressed look off from the selection buttons
            if (ax.CommandAction != null)
            {
                // An already checked button means cancel: any running CAD command action is
                // cancelled, and every window or pan button on the same toolbar, found by Tag, is
                // unchecked.
                ax.CommandAction.Cancel();
            }

            foreach (ToolStripButton sB in button.Owner.Items)
            {
                if (sB.Tag != null)
                {
                    switch (sB.Tag.ToString())
                    {
                        case "toolBarButtonZoomWindow":
                        case "toolBarButtonZoomPan":
                            sB.Checked = false;
                            break;
                    }
                }
            }
        }
    }
}

/*
 * Connects selections in the main tree to the form's tabs, edit state and drawing, using one
 * DataHandler and one MainForm that the constructor stores in static fields. Each tree handler
 * sets mForm.threadLocked for the length of its work and clears it on every exit path.
 * MainTreeSoundingSelected returns at once while that flag is set, so sounding-selection work does
 * not run while another handler holds the lock. MainTreeSnrSelected can hand off to a child node
 * of the selected tree node, and it clears the lock before doing so.
 */
using System;
using Cyvovo.Beldalio.NPSoundings.Common;
using DevExpress.XtraTab;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class Select
    {
        #region Variables
        /// <summary>
        /// Static, so every Select instance shares the last DataHandler and MainForm passed to any
        /// constructor.
        /// </summary>
        private static DataHandler dh;
        private static MainForm mForm;

        #endregion

        public Select(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        public void MainTreeUnselected()
        {
            // Raised first so that MainTreeSoundingSelected, which checks this flag, does nothing
            // while the form is being reset.
            mForm.threadLocked = true;

            dh.enable.EditingAvailable = false;
            mForm.tabProject.PageEnabled = true;
            mForm.mainTabControl.SelectedTabPage = mForm.tabProject;
            // Project fields are emptied and editing switched off, so with nothing selected the
            // project tab shows no editable data.
            dh.enable.EmptyProjectTabFields();

            mForm.Validate();

            // The point layer is cleared and the default background is shown before zooming, so
            // the refresh shows an empty view.
            Output.ClearVDrawLayer(mForm.vDraw, Config.Layers_Point);
            dh.backImage.ShowDefault();
            Output.ZoomAndRefreshVDraw(mForm.vDraw);

            mForm.shouldSelectTree = false;

            mForm.threadLocked = false;
        }

        public void MainTreeProjectSelected()
        {
            mForm.threadLocked = true;

            // Only level 1 is handled; at any other level this call only sets and clears the lock.
            if (dh.TreeLevelIs(1))
            {
                dh.enable.EditingAvailable = true;
                mForm.tabProject.PageEnabled = true;
                mForm.mainTabControl.SelectedTabPage = mForm.tabProject;
                dh.handling.HandleProjectSelection();
                // A project selection drops any current sounding, so later work has no stale
                // sounding to refer to.
                dh.currentSoundingHandler.SelectedSounding = null;
                mForm.shouldSelectTree = false;
            }            

            mForm.threadLocked = false;
        }

        public void MainTreeSnrSelected()
        {
            // An empty string means no child node is suggested, so the method takes the branch
            // that redraws geo images.
            MainTreeSnrSelected("");
        }

        public void MainTreeSnrSelected(String suggestedSoundingNodeToSelect)
        {
            mForm.threadLocked = true;

            // Levels 0 and 1 are handled elsewhere; the lock is released here because this early
            // return skips the reset at the end.
            if (dh.TreeLevelIs(0) || dh.TreeLevelIs(1))
            {
                mForm.threadLocked = false;
                return;
            }

            if (dh.TreeLevelIs(2))
            {
                dh.enable.EditingAvailable = true;
                mForm.tabProject.PageEnabled = true;
                mForm.tabDrillings.PageEnabled = true;
                mForm.mainTabControl.SelectedTabPage = mForm.tabProject;
                dh.handling.HandleSnrSelection();
                dh.mainTreeHandler.LocationSelected();
                dh.guiOp.SelectSnrInWindow(mForm.lastSnr);
            }

            // Only a key that exists among the selected node's children is used; for example "TU"
            // is selected only if the SNR node has a child with that key.
            if (suggestedSoundingNodeToSelect != "" && mForm.mainTree.SelectedNode.Nodes.ContainsKey(suggestedSoundingNodeToSelect))
            {
                mForm.shouldSelectTree = true;

                mForm.userTreeSelectEvent = true;
                // The lock is cleared before SetSelectedNode, so a handler that checks
                // threadLocked would not be skipped if it runs from this selection.
                mForm.threadLocked = false;
                mForm.SetSelectedNode(mForm.mainTree.SelectedNode.Nodes[suggestedSoundingNodeToSelect]);
            }
            else
                if (mForm.geoImageForm.Visible)
                    dh.guiOp.DrawGeoImages();

            // Both flags are reset whichever branch ran, so the next tree event starts from a
            // clean state.
            mForm.userTreeSelectEvent = false;
            mForm.shouldSelectTree = false;
            mForm.threadLocked = false;
        }

        public void MainTreeSoundingSelected()
        {
            // Returns without work while another handler holds the lock, so selections made during
            // those updates are ignored here.
            if (mForm.threadLocked)
                return;

            mForm.threadLocked = true;

            if (dh.TreeLevelIs(3))
            {
                dh.enable.EditingAvailable = true;
                mForm.tabProject.PageEnabled = true;
                mForm.tabDrillings.PageEnabled = true;
                mForm.mainTabControl.SelectedTabPage = mForm.tabDrillings;
                dh.handling.HandleSoundingSelection();
                if (mForm.geoImageForm.Visible)
                    dh.guiOp.DrawGeoImages();
                mForm.shouldSelectTree = false;
            }

            mForm.threadLocked = false;
        }

        public void EditingButtonClicked(System.Windows.Forms.ToolStripButton sender)
        {
            // Only a button that has just become checked is acted on; if editing cannot be
            // activated, the button is unchecked again so it matches the real state.
            if (sender.Checked)
                if (!dh.enable.EditingActive(true))
                    sender.Checked = false;
        }

        public void ActivateEditModeOnBaseInfoTabPage(XtraTabPage xtp)
        {
            if (xtp == null)
                return;

            // The outer BaseInfo tab is selected before the inner page, so the requested page is
            // the one visible when editing is turned on.
            mForm.mainTabControl.SelectedTabPage = mForm.tabBaseInfo;
            mForm.tabControlBaseInfo.SelectedTabPage = xtp;

            dh.enable.EditingActive(true);
        }

    }
}

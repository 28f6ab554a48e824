/*
 * Handles the editor's delete actions on the project tree: one location, one sounding of a
 * location, an empty project, or all locations of a project through a dialog. Each public method
 * first checks the selected node's depth with dh.TreeLevelIs (1 project, 2 location, 3 sounding)
 * and asks for confirmation through dh.topMostDisabler. It then runs SQL through mForm.ol and
 * updates the tree to match. The project and location keys come from mForm.lastProject and
 * mForm.lastSnr, so these must match the selected node. The constructor must run before any method
 * is called.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Cyvovo.Beldalio.NPSoundings.Common;
namespace Cyvovo.Beldalio.NPSoundingsEditor
{
	public class Delete
	{
		/// <summary>
		/// Static, so the values are shared by every instance, and each new Delete replaces them
		/// for all instances.
		/// </summary>
		private static DataHandler dh;
		private static MainForm mForm;
		public Delete(MainForm mf, DataHandler dataHandler)
		{
			dh = dataHandler;
			mForm = mf;
			
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. a'b becomes
		/// a''b; null is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region DELETE SNR
		public void DeleteSnr()
		{
			// Level 2 is a location node; its child nodes are the soundings listed in the
			// confirmation text.
			if(dh.TreeLevelIs(2))
			{
				string mess = "Projektin " + mForm.lastProject + " sijainnin " + mForm.lastSnr + " poisto:\n";
				mess += "Sijainnin mukana poistuvat tutkimukset:\n";
				foreach(TreeNode node in mForm.mainTree.SelectedNode.Nodes)
				{
					mess += " - " + node.Text + "\n";
				}
				// The row is matched on the project and snr pair, because a location number is
				// only identified within its project.
				string del = "delete from so_location where projekti = '" + SqlText(mForm.lastProject) + "' and snr = '" + SqlText(mForm.lastSnr) + "'";
				mess += "\nHaluatko varmasti poistaa sijainnin tutkimuksineen?";
				if(dh.topMostDisabler.Show(mess,"Poiston vahvistus",MessageBoxButtons.YesNo)== DialogResult.Yes)
				{
					if(mForm.ol.ExecuteUpdateQuery(del))
					{
                        // The parent is read before Remove, since a removed node no longer has a
                        // parent.
                        mForm.EraseGripSet();
						TreeNode parent = mForm.mainTree.SelectedNode.Parent;
						mForm.mainTree.SelectedNode.Remove();
                        ProjectTreeTagObject temp = parent.Tag as ProjectTreeTagObject;
                        // The count is taken after the removal, so it holds the number of
                        // locations that remain, e.g. 5 children before gives 4.
                        temp.LocationCount = parent.Nodes.Count;
					}
					else
					{
						dh.topMostDisabler.Show("Sijaintia ei voitu poistaa");
					}
				}
			}
			else
			{
				dh.topMostDisabler.Show("Valitse ensin poistettava sijainti");
			}
		}
		
		#endregion DELETE SNR
		#region DELETE SELECTED DRILLING
		public void DeleteSelectedDrilling()
		{
            if (dh.TreeLevelIs(3))
            {
                string mess = "Haluatko varmasti poistaa valitun tutkimuksen:\n";
                mess += "Projekti - " + mForm.lastProject + "\n";
                mess += "Sijainti - " + mForm.lastSnr + "\n";
                mess += "Tutkimuslaji - " + mForm.mainTree.SelectedNode.Text + "\n";
                if (dh.topMostDisabler.Show(mess, "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    List<string> query = new List<string>();
                    // The table is the one for the currently selected sounding type, so only that
                    // type's rows for this project and location are deleted.
                    string tableName = dh.currentSoundingHandler.SelectedSoundingTable;
                    string delUpdateHeader = "delete from " + tableName + " where projekti = '";
                    delUpdateHeader += SqlText(mForm.lastProject) + "' and snr = '" + SqlText(mForm.lastSnr) + "'";
                    query.Add(delUpdateHeader);

                    // The single statement is passed as a list to the list overload of
                    // ExecuteUpdateQuery.
                    if (mForm.ol.ExecuteUpdateQuery(query))                    
                    {
                        if (mForm.mainTree.SelectedNode != null)
                        {
                            try
                            {
                                TreeNode parent = mForm.mainTree.SelectedNode.Parent;
                                LocationTreeTagObject temp = parent.Tag as LocationTreeTagObject;
                                // Reloads the location's data row after the delete so the tag
                                // reflects the removed sounding; shouldSelectTree is set before
                                // the parent is reselected.
                                temp.DataRow = dh.dbAction.GetSnrDataRow(mForm.lastSnr);
                                mForm.shouldSelectTree = true;

                                if (parent != null)
                                {
                                    // Reselect the parent node, which is the
                                    // Location numbers list of the project.
                                    mForm.SetSelectedNode(parent);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // With no selected node there is no parent to update, so the whole
                            // tree is reloaded instead.
                            dh.load.RefreshTree();
                        }
                    }
                    else
                    {
                        dh.topMostDisabler.Show("Tutkimusta ei voitu poistaa.");
                    }
                }
            }
            else
            {
                dh.topMostDisabler.Show("Valitse ensin poistettava tutkimus.");
            }
		}

		#endregion DELETE SELECTED DRILLING
		#region DELETE SELECTED PROJECT
        /// <summary>
        /// Deletes the selected project.
        /// </summary>
        /// <returns>
        /// True if the project was deleted, false if the project was not deleted.
        /// </returns>
		public bool DeleteSelectedProject()
		{
			if(dh.TreeLevelIs(1))
			{
				string mess = "Haluatko varmasti poistaa valitun projektin:\n";
				mess += "Projekti - " + mForm.lastProject + "\n";
				if(dh.topMostDisabler.Show(mess,"",MessageBoxButtons.YesNo)==DialogResult.Yes)
				{
                    string table = "so_location";
					// A project may only be deleted when no so_location row refers to it; a null
					// result or a missing table is handled the same as existing locations and the
					// delete is refused.
					DataSet ds = mForm.ol.Select("select projekti from " + table + " where projekti = '" + SqlText(mForm.lastProject) + "'",table);
					if(ds != null && ds.Tables.Contains(table) && ds.Tables[table].Rows.Count==0)
					{
						if(!mForm.ol.ExecuteUpdateQuery("delete from so_project where projtunnus = '" + SqlText(mForm.lastProject) + "'"))
						{
							dh.topMostDisabler.Show("Projektia ei voitu poistaa.");
                            return false;
                        }
					}
					else
					{
						dh.topMostDisabler.Show("Poista kaikki sijaintinumerot ennen projektin poistamista.");
						return false;
					}
					// The tree node is removed only after the database delete succeeded; answering
					// No returns false without a message.
					mForm.mainTree.SelectedNode.Remove();
                    return true;
				}
                return false;
			}
			else
			{
				dh.topMostDisabler.Show("Valitse ensin poistettava projekti.");
                return false;
			}
		}
		#endregion DELETE SELECTED PROJECT
        #region DELETE PROJECT LOCATIONS

        /// <summary>
        /// Returns the number of collected location tags whatever the dialog result, and 0 when the
        /// selection is not a project.
        /// </summary>
        public int DeleteProjectSnrs()
        {
            List<LocationTreeTagObject> Snrs = new List<LocationTreeTagObject>();
            if (dh.TreeLevelIs(1))
            {
                foreach (TreeNode node in mForm.mainTree.SelectedNode.Nodes)
                {
                    // Keeps only the direct children of the selected project node.
                    if (node.Parent == mForm.mainTree.SelectedNode)
                    {
                        Snrs.Add(node.Tag as LocationTreeTagObject);
                    }
                }

                DeleteProjectSnrsForm dch =
                    new DeleteProjectSnrsForm(
                        GetDeleteDrillingsCascadeList(mForm.lastProject, Snrs),
                        mForm);
                // The tree is reloaded only when the dialog ends with OK.
                if (dh.topMostDisabler.ShowDialog(dch) == DialogResult.OK)
                {
                    dh.load.RefreshTree();
                }
            }
            return Snrs.Count;
        }

        /// <summary>
        /// Gets the cascading deletion list, which construct
        /// package packets per table for cascading deletion.
        /// </summary>
        /// <param name="project">Project ID, whose Snrs are to be deleted.</param>
        /// <param name="snrs">All selected Snrs.</param>
        /// <returns>Cascading deletion list.</returns>
        private List<DeleteSnrPacket> GetDeleteDrillingsCascadeList(
            string project, List<LocationTreeTagObject> snrs)
        {
            // Builds one packet per location in tree order; each carries the project, the location
            // name, its data row and the shared sounding type selector.
            List<DeleteSnrPacket> PackageList = new List<DeleteSnrPacket>();
            foreach (LocationTreeTagObject Snr in snrs)
            {
                PackageList.Add(
                    new DeleteSnrPacket(project, Snr.LocationName, Snr.DataRow, dh.soundingTypeSelector));
            }
            return PackageList;
        }

        #endregion DELETE PROJECT LOCATIONS
    }
    
}

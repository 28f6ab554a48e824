/*
 * Runs a single-window admin form that loads three database views into the shared Publish dataset
 * and shows them on three grid tabs: projects with their publish status, published projects, and
 * the publish error log. The connection string is pushed into the designer-built table adapters in
 * the constructor, so it has to run after InitializeComponent. RefreshFromDB is the one reload
 * path: it runs on load, after clearing the log, after removing projects and from the update link,
 * and it also rewrites the database id and statistics labels. Removing projects and clearing the
 * log call stored routines through the adapters and then reload everything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish
{
    public partial class SoundingsPublisherAdmin : Form
    {
        /// <summary>
        /// Holds the one open window; FormClosed sets it back to null so the next Show call builds
        /// a new form.
        /// </summary>
        static SoundingsPublisherAdmin instance;
		
        /// <summary>
        /// The first call creates and shows the form; later calls restore a minimized window and
        /// bring it to the front instead of opening a second copy.
        /// </summary>
        public static void Show(string connString, Form owner)
        {
            if (instance == null)
            {
                instance = new SoundingsPublisherAdmin(connString);
                instance.Owner = owner;
                instance.Show();
            }
            else
            {
                if (instance.WindowState == FormWindowState.Minimized)
                    instance.WindowState = FormWindowState.Normal;
                instance.Activate();
            }
        }

        string connString;
        /// <summary>
        /// The setter writes the string into each of the three adapters created in
        /// InitializeComponent; the settings adapter in RefreshFromDB is set separately.
        /// </summary>
        private string ConnString
        {
            get { return connString; }
            set {
                connString = value;
                v_SO_PUB_PROJECT_ANALYZETableAdapter.Connection.ConnectionString = connString;
                v_SO_PUB_PUBLISHED_PROJTableAdapter.Connection.ConnectionString = connString;
                v_SO_PUB_ERRORSTableAdapter.Connection.ConnectionString = connString;
            }
        }

        /// <summary>
        /// Keeps the label's designer text with its {0} and {1} placeholders, because RefreshFromDB
        /// overwrites the label and would otherwise lose the format.
        /// </summary>
        string formatPublishStats;
        
        public SoundingsPublisherAdmin(string connString)
        {
            InitializeComponent();
            this.ConnString = connString;
            this.formatPublishStats = labelPublishStats.Text;
        }
        
		private void SoundingsPublisherAdmin_Load(object sender, EventArgs e)
        {
            // A result of -1 means the publishing objects are not installed, so the form closes
            // before any data is loaded.
            int pubVersion = PublishTableAdapters.Common.GetPublishVersion(connString);
            if (pubVersion == -1)
            {
                MessageBox.Show("Soundings-tietokantaan ei ole asennettu julkaisutoiminnallisuutta.");
                this.Close();
                return;
            }
            toolTip1.SetToolTip(labelDBID, "Julkaisuversio: r" + pubVersion);
            // Maps STATUS codes to captions for the status column; the negative codes are the rows
            // the grid's "less than 0" style condition colours and the filter checkbox keeps.
            List<KeyValuePair<int,string>> list = new List<KeyValuePair<int,string>>();
			list.Add(new KeyValuePair<int,string>(1, "Julkaistu"));
            list.Add(new KeyValuePair<int, string>(-1, "Koordinaattijärjestelmää ei ole määritelty"));
            list.Add(new KeyValuePair<int, string>(-2, "Kertoimet puuttuvat koordinaattijärjestelmältä"));
            list.Add(new KeyValuePair<int, string>(0, "Ei julkaistu"));
            repositoryItemLookUpEditProjStatus.DataSource = list;
            repositoryItemLookUpEditProjStatus.DisplayMember = "Value";
            repositoryItemLookUpEditProjStatus.ValueMember = "Key";
            // Passing true brings the error log tab to the front when the log has entries at open.
            RefreshFromDB(true);
        }

        private void SoundingsPublisherAdmin_FormClosed(object sender, FormClosedEventArgs e)
        {
            instance = null;
        }

        private void checkBoxFilterPublish_CheckedChanged(object sender, EventArgs e)
        {
            UpdateFilters();
        }
		
        private void RefreshFromDB(bool switchToErrors)
		{
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The whole dataset is cleared before the three fills, so rows from an earlier
                // load never remain.
                publish.Clear();
                v_SO_PUB_ERRORSTableAdapter.Fill(publish.V_SO_PUB_ERRORS);
               
                v_SO_PUB_PROJECT_ANALYZETableAdapter.Fill(publish.V_SO_PUB_PROJECT_ANALYZE);
				v_SO_PUB_PUBLISHED_PROJTableAdapter.Fill(publish.V_SO_PUB_PUBLISHED_PROJ);
                
				SO_PUB_SETTINGSTableAdapter ta = new SO_PUB_SETTINGSTableAdapter();
                ta.Connection.ConnectionString = connString;
                string dbid = ta.SO_PUB_GET_DBID();
				if (String.IsNullOrEmpty(dbid)) dbid = "<ei käytössä>";
                labelDBID.Text = string.Format("Tietokannan tunniste: {0}", dbid); 

				int projCount = publish.V_SO_PUB_PUBLISHED_PROJ.Rows.Count;
                // Only a decimal result is used; an empty table gives DBNull, and any other type
                // also leaves 0. For example, TOTAL values 3 and 5 sum to 8m, which is shown as 8.
                object objTotal = publish.V_SO_PUB_PUBLISHED_PROJ.Compute("SUM(TOTAL)", null);
                int totalCount = 0;
                if(objTotal is decimal) totalCount = (int)((decimal)objTotal);
				labelPublishStats.Text = string.Format(this.formatPublishStats, projCount, totalCount); 

                UpdateFilters();

                if (switchToErrors && publish.V_SO_PUB_ERRORS.Rows.Count > 0)
                {
                    xtraTabControl1.SelectedTabPage = this.xtraTabPageErrorLog;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading shows the message and closes the form; the finally
                // block still resets the cursor.
                MessageBox.Show(
                    "Virhe tietokantayhteydessä, hallintatoimintoa ei voida käyttää. Tarkemmat virheen tiedot:\n\n" 
                    + ex.Message, "Virhetilanne",MessageBoxButtons.OK,MessageBoxIcon.Error);
                this.Close();
                return;
            }
			finally
			{
                this.Cursor = Cursors.Default;
            }
		}

        /// <summary>
        /// The filter "STATUS &lt; 0" keeps only projects that cannot be published (codes -1 and
        /// -2); an empty string removes the filter.
        /// </summary>
        private void UpdateFilters()
        {
            if (this.checkBoxFilterPublish.Checked)
            {
                vSOPUBPROJECTANALYZEBindingSource.Filter = "STATUS < 0";
            }
            else
            {
                vSOPUBPROJECTANALYZEBindingSource.Filter = "";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            try
            {
                if(MessageBox.Show("Haluatko varmasti tyhjentää virhelokin?","Varmistus",MessageBoxButtons.YesNo) != DialogResult.Yes) return;
                // The log is cleared in the database first, then reloaded with false so the
                // current tab stays selected.
                v_SO_PUB_ERRORSTableAdapter.SO_PUB_CLEAR_ERRORS();
                RefreshFromDB(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Virhe tyhjennettäessä julkaisun virhelokia:\n" + ex.Message);
            }
        }

        private void linkLabelUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            RefreshFromDB(false);
        }

        /// <summary>
        /// Only selected rows whose STATUS is 1 are sent for removal, by their PUB_PROJ value;
        /// other selected rows are skipped without a message.
        /// </summary>
        void btnUnpublish_Click(object sender, EventArgs e)
        {
            string noSelMsg = "Ei valittu julkaistuja projekteja.";
            int[] rows = gridViewProjectLocations.GetSelectedRows();
            if (rows == null || rows.Length == 0)
            {
                MessageBox.Show(noSelMsg);
                return;
            }

            List<string> selectedProjects = new List<string>();
            Publish.V_SO_PUB_PROJECT_ANALYZERow row;
            foreach (var r in rows)
            {
                // A negative handle is not a data row, so it has no DataRow to read.
                if (r < 0) continue; 
                row = gridViewProjectLocations.GetDataRow(r) as Publish.V_SO_PUB_PROJECT_ANALYZERow;
                if (row == null || row.STATUS != 1) continue;
                selectedProjects.Add(row.PUB_PROJ);
            }

            if (selectedProjects.Count == 0)
            {
                MessageBox.Show(noSelMsg);
                return;
            }

            if (MessageBox.Show("Haluatko varmasti poistaa valitut projektit julkaisusta?", "Varmistus", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            string btnLabel = btnRemoveFromPublish.Text;
            StringBuilder sbErrors = new StringBuilder();
            try
            {
                btnRemoveFromPublish.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                // Each project is removed by its own call; a failure is recorded and the loop goes
                // on. With three projects the button shows "(1/3)" to "(3/3)", and DoEvents lets
                // that text repaint between calls.
                for (int i = 0; i < selectedProjects.Count; i++)
                {
                    btnRemoveFromPublish.Text = string.Format("Poistetaan .. ({0}/{1})", i + 1, selectedProjects.Count);
                    Application.DoEvents();

                    string id = selectedProjects[i];
                    try
                    {
                        v_SO_PUB_PUBLISHED_PROJTableAdapter.SO_PUB_DELETEFROMPUBLISH(id);
                    }
                    catch (Exception ex)
                    {
                        sbErrors.AppendFormat("Projekti '{0}':\n{1}", id, ex.Message);
                    }
                }

                // The reload runs after all deletions so the grids and statistics show the new
                // state.
                RefreshFromDB(false);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                btnRemoveFromPublish.Text = btnLabel;
                btnRemoveFromPublish.Enabled = true;

                // The collected errors are shown only after the button and cursor are restored.
                if (sbErrors.Length > 0)
                {
                    sbErrors.Insert(0, "Seuraavat virheet tulivat poistettaessa julkaisusta:\n\n");
                    MessageBox.Show(sbErrors.ToString());
                }
            }
        }
    }
}

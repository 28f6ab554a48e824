/*
 * Validation helpers for the editor: they decide whether edit boxes count as changed, whether
 * adding or deleting is allowed and whether ids already exist, and they patch soil-type lookups.
 * Instance methods read the DataHandler and MainForm that the constructor stores in static fields,
 * so they work against whichever pair was passed to the most recently created Check. Database
 * checks build SQL text with single quotes doubled, run it through the main form's link and
 * compare the returned string with "0". The static soil-type methods need no instance and only
 * touch the grid view and rows passed to them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraTab;
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class Check
    {
        /// <summary>
        /// Static, so each new Check overwrites the handler and form used by every instance.
        /// </summary>
        static DataHandler dh;
        static MainForm mForm;
        public Check(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        /// <summary>
        /// Checks if the TextBox with given Tag on an XtraTabPage has changed (-ie. The editors state has changed)
        /// </summary>
        /// <param name="tag">the tag of the textbox</param>
        /// <param name="xtp">The tabpage containing it</param>
        /// <returns>True if the box has changed</returns>
        public bool TextBoxHasChanges(string tag, XtraTabPage xtp)
        {
            // If the lookup yields null, BoxHasChanges reports no change.
            TextBox tB = dh.getData.GetTextBoxByTag(tag, xtp);
            return BoxHasChanges(tB);
        }

        /// <summary>
        /// Checks if the given TextBox has changed (-ie. The editors state has changed)
        /// </summary>
        /// <param name="tb">The TextBox to check</param>
        /// <returns>True if the changed</returns>
        public bool BoxHasChanges(TextBox tb)
        {
            if (tb == null)
            {
                return false;
            }
            else if (tb.BackColor != SystemColors.Window)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the given ComboBox has changed (-ie. The editors state has changed)
        /// </summary>
        /// <param name="cb">The ComboBox to check</param>
        /// <returns>True if the changed</returns>
        public bool BoxHasChanges(ComboBox cb)
        {
            if (cb == null)
            {
                return false;
            }
            else if (cb.BackColor != SystemColors.Window)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the given DateTimePicker has changed (-ie. The editors state has changed)
        /// </summary>
        /// <param name="dtp">The DateTimePicker to check</param>
        /// <returns>True if the changed</returns>
        public bool BoxHasChanges(DateTimePicker dtp)
        {
            if (dtp == null)
            {
                return false;
            }
            else if (dtp.Checked)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// An additional control that prevents from adding investigation data (metadata, geotechnic) to nothing (could crash)
        /// </summary>
        /// <returns>True if the selected tree level is a sounding or a drilling</returns>
        public bool ShouldAddDrilling()
        {
            // Only tree levels 2 and 3 allow adding; any other level gives false.
            if (dh.TreeLevelIs(2) ||
                dh.TreeLevelIs(3))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool ShouldDeleteRow(DevExpress.XtraGrid.GridControl gc, int rowHandle)
        {
            // Only grids placed directly on the metadata tab page are guarded; every other grid is
            // allowed to delete.
            if (gc.Parent == mForm.tabPageBaseInfoMetaData)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)gc.DefaultView;
                // If not used in any location, let it go.
                String sqlGetSoundingsForMetaData = "select count(1) from SO_METADATA2LOCATION where METATUNNUS = '";
                String metaDataId = gv.GetRowCellValue(rowHandle, "METATUNNUS").ToString();
                // Quotes are doubled so an id such as O'X stays inside the SQL string literal.
                String metaDataIdSql = metaDataId.Replace("'", "''");
                sqlGetSoundingsForMetaData += metaDataIdSql + "'";
                string nrOfUsages = mForm.ol.SelectSingleValue(sqlGetSoundingsForMetaData);
                // The count comes back as text, so only the exact string "0" allows deletion
                // without further checks.
                if (nrOfUsages == "0") { return true; }
                // Still here? Then it is used somewhere. Get those locations to a data set.
                String l2m = "SO_METADATA2LOCATION";
                DataSet ds = mForm.ol.Select("select * from SO_METADATA2LOCATION where METATUNNUS = '" + metaDataIdSql + "' order by PROJTUNNUS", l2m);
                // And make a message out of it.
                String dsText = "Metadatatunnuksen voi poistaa vain jos siihen ei viitata yhdessäkään sijainnissa.\nMetadatatunnus " + metaDataId + " on käytössä seuraavissa sijainneissa:\n";
                try
                {
                    // HEHEH is compared before it is incremented, so the test first passes on the
                    // 52nd row: 52 locations are listed, then the cut-off note is added and the
                    // loop stops.
                    int HEHEH = 0;
                    foreach (DataRow dr in ds.Tables[l2m].Rows)
                    {
                        dsText += dr["PROJTUNNUS"] + " - " + dr["SNR"] + "\n";
                        if (HEHEH++ > 50) { dsText += "Listaus keskeytetty, metatunnus on käytössä yli viidessäkymmenessä sijainnissa."; break; }
                    }
                }
                catch
                {
                    dsText += "Virhe: viitteitä ei voitu hakea";
                }
                MessageBox.Show(dsText);
                // The user has been told where the id is used, and the delete is refused.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true when so_project holds duplicate project ids: for example 10 rows with 9
        /// distinct PROJTUNNUS values give "10" and "9", which differ as strings, so the user is
        /// warned and true is returned.
        /// </summary>
        public bool CheckProjectDuplicates()
        {
            string sqlProjectsCount = "select count(1) from so_project";
            string sqlDistinctProjectsCount = "select count(distinct projtunnus) from so_project";
            string projectsCount = mForm.ol.SelectSingleValue(sqlProjectsCount);
            string distinctProjectsCount = mForm.ol.SelectSingleValue(sqlDistinctProjectsCount);
            if (projectsCount != distinctProjectsCount)
            {
                DialogResult dR = dh.topMostDisabler.Show("Projektitaulussa on duplikaatteja. Ota yhteys ohjelmistotoimittajaan.");
                return true;
            }
            return false;
        }
        public bool MetaDataIdAlreadyExists(string metaDataId)
        {
            // Both sides are upper-cased, so "abc" matches a stored "ABC"; quote doubling runs
            // after upper-casing.
            string sql = "select count(1) from SO_METADATA where upper(metatunnus) = '" + metaDataId.ToUpper().Replace("'", "''") + "'";
            string count = mForm.ol.SelectSingleValue(sql);
            return count != "0";
        }

        public bool EditModeAvailable
        {
            get
            {
                // Edit mode counts as available exactly when the editing toggle button on the
                // toolbar is enabled.
                if (mForm.toolBarButtonEditingToggle.Enabled)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool IsNumeric(Object Expression)
        {
            bool isNum;
            double retNum;

            // Only success matters; the parsed number is discarded. Convert.ToString turns null
            // into an empty string, which fails to parse, and the invariant culture fixes '.' as
            // the decimal separator whatever the machine's culture.
            isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Add to the haystack any missing values in the needles so that we won't crash later
        /// </summary>
        /// <param name="MeteringGridView">needles and haystack in various places</param>
        /// <param name="MeasurementRowsCollection">The rows whose soil types are checked</param>
        public static void AddMissingSoilTypes(ColumnView MeteringGridView, DataRowCollection MeasurementRowsCollection)
        {
            // Copies the rows into a list so the list overload does all the work.
            List<DataRow> MeasurementRows = new List<DataRow>(MeasurementRowsCollection.Count);
            foreach (DataRow dr in MeasurementRowsCollection)
            {
                MeasurementRows.Add(dr);
            }
            Check.AddMissingSoilTypes(MeteringGridView, MeasurementRows);
        }

        /// <summary>
        /// Each call patches one lookup column; a column absent from the view or not using a lookup
        /// editor is skipped inside the call, so a view may carry any subset of the four.
        /// </summary>
        public static void AddMissingSoilTypes(ColumnView MeteringGridView, List<DataRow> MeasurementRows)
        {
            // Add to the haystack any missing values in the needles so that we won't crash later
            // C# can't do templates quite well enough for this so we have to check in 4 places

            // 1.alue:  MeteringGridView.AL_MAALAJI
            // 2.alue:  MeteringGridView.AL_ISOML
            // 3.alue:  MeteringGridView.MAALAJI
            // 4.alue:  MeteringGridView.ISOML

            Check.AddMissingSoilTypes(MeteringGridView, MeasurementRows, "AL_MAALAJI", "GEO_SOILNAME", "Epäv. Määrittelemätön", "Epäv. Määrittelemätön");
            Check.AddMissingSoilTypes(MeteringGridView, MeasurementRows, "AL_ISOML", "ISO_SOILNAME", "Virheellinen ISO-maalaji", "Virheellinen ISO-maalaji");
            Check.AddMissingSoilTypes(MeteringGridView, MeasurementRows, "MAALAJI", "GEO_SOILNAME", "Epäv. Määrittelemätön", "Epäv. Määrittelemätön");
            Check.AddMissingSoilTypes(MeteringGridView, MeasurementRows, "ISOML", "ISO_SOILNAME", "Virheellinen ISO-maalaji", "Virheellinen ISO-maalaji");
        }

        /// <summary>
        /// Finds values in one measurement column that its lookup table lacks, or holds only in
        /// another letter case, and adds rows for them so the grid can show them. soilTypeField
        /// names both the row column and the grid column; lookUpField goes into the first cell of
        /// each added row and the description into the third. The lookup's DataSource has to be a
        /// DataTable.
        /// </summary>
        public static void AddMissingSoilTypes(ColumnView MeteringGridView, List<DataRow> MeasurementRows, string soilTypeField, string lookUpField, string descriptionText, string descriptionTextWrongCase)
        {
            if (MeteringGridView.Columns.ColumnByFieldName(soilTypeField) != null &&
                (MeteringGridView.Columns[soilTypeField].ColumnEdit as RepositoryItemLookUpEdit) != null)
            {
                Object datasource = (MeteringGridView.Columns[soilTypeField].ColumnEdit as RepositoryItemLookUpEdit).DataSource;
                DataTable bookmarks = datasource as DataTable;
                // Works on a copy, so the original table stays untouched unless rows are actually
                // added.
                DataTable cloneBookmarks = bookmarks.Copy();
                foreach (DataRow dr in MeasurementRows)
                {
                    if (!dr.IsNull(soilTypeField))
                    {
                        // Null cells are skipped. The search runs on the clone, so a value added
                        // for an earlier row is found for later rows and not added twice.
                        string comparisonSoilType = dr[soilTypeField].ToString();
                        // STEP ONE:
                        // Look for soil type, case insensitive (SQL matches case insensitive by default).
                        DataRow[] drs = cloneBookmarks.Select("CODE = '" + comparisonSoilType.Replace("'", "''") + "'");
                        // If not found, create that value.
                        if (drs.Length <= 0)
                        {
                            // Not found in any case: for example a measurement value "XX" with no
                            // CODE "XX" gets a row with the undefined-type description.
                            cloneBookmarks.Rows.Add(lookUpField, comparisonSoilType, descriptionText, "");
                        }
                        else
                        {
                            // STEP TWO:
                            // Check if is spelled right.
                            bool hasCorrectCase = false;
                            foreach (DataRow tdr in drs)
                            {
                                // DataTable.Select compares case-insensitively by default, so "sa"
                                // can match a CODE "Sa"; this exact comparison tells the two
                                // apart.
                                if (tdr["CODE"].ToString() == comparisonSoilType) { hasCorrectCase = true; }
                            }
                            // If is not spelled right, add it to the soiltypes.
                            if (!hasCorrectCase)
                            {
                                // For example a measurement "sa" where only "Sa" exists gets its
                                // own "sa" row, carrying the wrong-case description.
                                cloneBookmarks.Rows.Add(lookUpField, comparisonSoilType, descriptionTextWrongCase, "");
                            }
                        }
                    }
                }
                // Replace looking source with this new mod
                if (cloneBookmarks.Rows.Count > bookmarks.Rows.Count)
                {
                    (MeteringGridView.Columns[soilTypeField].ColumnEdit as RepositoryItemLookUpEdit).DataSource = cloneBookmarks;
                }
            }
        }
    }
}

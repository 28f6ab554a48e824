/*
 * Builds SQL text for so_wlocation from the search settings in MainForm.SearchState and answers
 * lookups for the main form: tree nodes, tab pages, grid columns, laboratory ids, depths and CAD
 * point heights. The constructor stores the form and the DataHandler in static fields, so every
 * instance shares the references set by the latest construction. GetSnrSelectQuery drives the
 * search: GetWhereQuery joins filter parts with "and", and BuildWlocationQueryPart joins one part
 * per selected sounding type with "or". Values typed by the user are passed through EscapeSql
 * before they are put between quotes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VADL = Cyvovo.Beldalio.NPSoundingsEditor.Threads.VadrosDataLoader;
using Cyvovo.Beldalio.NPSoundingsEditor.UserControls.SoundingData;
using Cyvovo.Beldalio.NPSoundingsEditor.Forms;
using NPT;
using cmn = Cyvovo.Beldalio.NPSoundings.Common;
using Cyvovo.Beldalio.NPSoundings.Common;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using DevExpress.XtraEditors;
using Cyvovo.Beldalio.NPSoundingsEditor.UserControls;
using DevExpress.XtraTab;
using VDrawI5;
using GARNOTRO.Base.Drawing.UI;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;
using Cyvovo.Beldalio.NPSoundingsEditor.UserControls.MapControls;
using GARNOTRO.Base.Drawing;
using DevExpress.Utils;
using GARNOTRO.Base.Drawing.Database;



namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class GetData
    {
        private static DataHandler dh;
        private static MainForm mForm;
        /// <summary>
        /// Invariant format, so number text does not depend on the user's regional settings.
        /// </summary>
        static NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

        public GetData(MainForm mf, DataHandler dataHandler)
        {
            dh = dataHandler;
            mForm = mf;
        }

        /// <summary>
        /// Rebuilt by SetSoundingsWsijaView each time GetSnrSelectQuery runs. It holds one
        /// InspectionType per distinct short label.
        /// </summary>
        public static List<InspectionType> soundingsWsijaView = new List<InspectionType>();

        private void SetSoundingsWsijaView()
        {
            soundingsWsijaView.Clear();
            SoundingTypeSelector sts = dh.soundingTypeSelector;

            var shortLabels = new List<string>();
            foreach (KeyValuePair<string, string> kvp in sts.Symbols)
            {
                string str = sts.ShortLabels[kvp.Key];

                // When several symbols share a short label, only the first one enumerated gets an
                // entry.
                if (shortLabels.Contains(str)) { continue; }

                soundingsWsijaView.Add(sts.GetInspectionTypeForSymbolName(str, kvp.Value));
                shortLabels.Add(str);
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so that a value such as O'Neil stays inside its SQL string
            // literal; null is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        public string GetSnrSelectQuery(string project)
        {
            string where = "";
            string selectQuery = "";
            where = GetWhereQuery(project);

            // With every sounding type checked and no other search active, a plain select is
            // enough. Any narrowing goes through the tree query, which is scoped to
            // mForm.lastProject rather than to the project argument.
            if (Cyvovo.Beldalio.NPSoundings.Common.SelectDrillingTypesForm.AreAllChecked(dh.soundingTypeSelector, MainForm.SearchState)
                && MainForm.SearchState.SearchesClear)
            {
                // The where text may be empty, which gives "select * from so_wlocation ".
                selectQuery = "select * from so_wlocation " + where;
                
            }
            else
            {
                selectQuery = GetTreeSelectionQuery(mForm.lastProject, where);
            }
            // Refreshed after the query is built, so the view list matches the type selector in
            // use at the time of this search.
            SetSoundingsWsijaView();
            return selectQuery;
        }

        public string GetWhereQuery()
        {
            string project = mForm.textBoxMainSearchProject.Text;
            return GetWhereQuery(project);
        }

        /// <summary>
        /// Each active filter adds one part, and the parts are joined with "and". Example: project
        /// "P1" with no other filter gives "where projekti LIKE 'P1'".
        /// </summary>
        public string GetWhereQuery(string project)
        {
            string where = "where ";

            string workType = MainForm.SearchState.ReferenceWork;
            string location = MainForm.SearchState.LocationId;
            string projSnr = MainForm.SearchState.Snr;
            string meta = MainForm.SearchState.Meta;
            List<string> specialWhereParts = new List<string>();

            if (String.IsNullOrEmpty(project) == false)
            {
                specialWhereParts.Add("projekti LIKE '" + EscapeSql(project) + "'");
            }

            // An explicit snr takes precedence, and the coordinate area filter is used only when
            // no snr is given.
            if (String.IsNullOrEmpty(projSnr) == false)
            {
                specialWhereParts.Add("snr LIKE '" + EscapeSql(projSnr) + "'");
            }
            else if (MainForm.SearchState.CoordinateSearchesClear == false)
            {
                specialWhereParts.Add(GetAreaSelectionSnrsWherePart(project));
            }

            if (String.IsNullOrEmpty(workType) == false)
            {

                specialWhereParts.Add(BuildWlocationQueryPart("_ty", " LIKE '" + EscapeSql(workType) + "'"));
            }

            if (String.IsNullOrEmpty(location) == false)
            {
                // A location id is matched against every selected type column. Without one, a
                // narrowed type selection instead requires one of those columns to be non-null.
                specialWhereParts.Add(BuildWlocationQueryPart("", " = '" + EscapeSql(location) + "'"));
            }
            else if (!Cyvovo.Beldalio.NPSoundings.Common.SelectDrillingTypesForm.AreAllChecked(dh.soundingTypeSelector, MainForm.SearchState))
            {
                specialWhereParts.Add(BuildWlocationQueryPart("", " is not null"));
            }

            if (String.IsNullOrEmpty(meta) == false)
            {
                specialWhereParts.Add("snr in (select snr from SO_METADATA2LOCATION where metatunnus = '" + EscapeSql(meta) + "')");
            }

            // The date part comes from the type selector, and an empty result adds no filter.
            string dateQueryPart = dh.soundingTypeSelector.DateSubQuery(MainForm.SearchState.Interval, MainForm.SearchState.LastExport);
            if (dateQueryPart != "") { specialWhereParts.Add(dateQueryPart); }

            specialWhereParts.RemoveAll(p => p == "()"); //in case symbolnames are empty
            where += String.Join(" and ", specialWhereParts.ToArray());

            // cant return "where" without anything to go with it
            if (where.Length < 7) { return ""; }

            return where;
        }

        /// <summary>
        /// Builds one condition per selected sounding type as short label + suffix + search part.
        /// For example, a label L, the suffix "_ty" and " LIKE 'x'" give "L_ty LIKE 'x'".
        /// Duplicates are dropped, and the rest are joined with "or" inside parentheses, so an
        /// empty selection yields "()".
        /// </summary>
        private String BuildWlocationQueryPart(string fieldNameSuffix, string searchPart)
        {
            List<String> queryParts = new List<string>();

            foreach (string fScript in MainForm.SearchState.SearchSoundingTypes)
            {
                String searchStr = "";
                if (fScript.ToLower() == "soundingless")
                {
                    // The "soundingless" entry ignores the suffix and the search part and uses the
                    // all-columns-null condition instead.
                    searchStr = GetSoundinglessQuery();
                }
                else
                {
                    searchStr = dh.soundingTypeSelector.ShortLabels[fScript] + fieldNameSuffix + searchPart;
                }


                if (!queryParts.Contains(searchStr))
                {
                    queryParts.Add(searchStr);
                }
            }

            return "(" + String.Join(" or ", queryParts.ToArray()) + ")";
        }

        /// <summary>
        /// Requires every short-label column except "soundingless" to be null, joined with "and";
        /// with no such labels the result is "()".
        /// </summary>
        private String GetSoundinglessQuery()
        {

            List<String> queryParts = new List<string>();
            foreach(String field in dh.soundingTypeSelector.ShortLabels.Values)
            {
                if(field.ToLower() != "soundingless")
                {
                    queryParts.Add(field + " is null");
                }
            }

            return "("+String.Join(" and ", queryParts.ToArray()) + ")";
        }

        public string GetAreaSelectionSnrsWherePart(string project)
        {
            if (MainForm.SearchState.CoordinateSearchesClear) { return ""; }
            // AREA_SEARCH keeps the snrs that lie inside the selected area, and any other search
            // type keeps those that lie outside it.
            return MainForm.SearchState.AreaSelection.SearchType == Cyvovo.Beldalio.NPSoundings.Common.AreaSelection.AreaSearchType.AREA_SEARCH ? "snr in ("+GetAreaSelectionQuery(project)+")" : "snr not in ("+GetAreaSelectionQuery(project)+")";
        }

        /// <summary>
        /// Builds query part to be used when coordinate search has been specified in QueryForm
        /// </summary>
        public string GetAreaSelectionQuery(string field)
        {
            string mask = "mask=ANYINTERACT";

            string r = "select distinct snr from so_location where ";
            if (!String.IsNullOrEmpty(field))
            {
                r += "projekti = '" + EscapeSql(field) + "' and ";
            }
            // The spatial condition text is produced by dbOps from the selected area using the
            // ANYINTERACT mask.
            r += mForm.dbOps.ToSdoRelateString(MainForm.SearchState.AreaSelection.Area, mask); 
            return r;
        }

        /// <summary>
        /// Limits rows to one project and to the snrs matched by the where text. An empty where
        /// makes the subquery return every snr in so_wlocation.
        /// </summary>
        public string GetTreeSelectionQuery(string project, string where)
        {
            string field = "snr";
            return "select * from so_wlocation where projekti = '" + EscapeSql(project) + "' and " + field +
                   " in (select distinct " + field + " from so_wlocation " + where + ")";
        }

        /// <summary>
        /// Scans the NAYTENR column of the metering table in the selected tree node's dataset and
        /// returns the highest laboratory row number found. The result starts at 1, so it stays 1
        /// when the table, the column or the rows are missing.
        /// </summary>
        public long GetLaboratoryNumber(string project, string snr, string meteringTable)
        {
            string param;
            long max = 1;
            param = "NAYTENR";

            // Needs a selected node whose Tag is a SoundingTreeTagObject. Otherwise the as-cast
            // gives null and reading SoundingDataSet throws.
            DataSet d = (mForm.mainTree.SelectedNode.Tag as SoundingTreeTagObject).SoundingDataSet;
            if (d != null)
            {
                if (d.Tables.Contains(meteringTable))
                {
                    if (d.Tables[meteringTable].Columns.Contains(param))
                    {
                        foreach (DataRow r in d.Tables[meteringTable].Rows)
                        {
                            max = Math.Max(CommonDb.GetLaboratoryRowNumberFromId((string)r[param], snr), max);
                        }
                    }
                }
            }
            return max;
        }

        /// <summary>
        /// The prefix is the text before the first underscore, or the first two characters when
        /// there is no underscore or it comes first. The next TTKEYID_SEQ value is appended, so
        /// "ab_cd" with sequence value 123 gives "ab123".
        /// </summary>
        public string GetLaboratoryId(string meteringTable)
        {
            String type = "";
            if (meteringTable.IndexOf("_") > 0)
            {
                type = meteringTable.Substring(0, meteringTable.IndexOf("_"));
            }
            else
            {
                // A name shorter than two characters with no usable underscore makes Substring
                // throw.
                type = meteringTable.Substring(0, 2);
            }
            string laboratoryid = type + mForm.ol.SelectSingleValue("select TTKEYID_SEQ.nextval from DUAL", true);
            return laboratoryid;
        }


        /// <summary>
        /// Returns gridcolumn from given gridview in which fieldname defines the column. Fieldname is case-sensitive.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="gv"></param>
        /// <returns></returns>
        public GridColumn GetColumnFromGridView(string fieldName, GridView gv)
        {
            foreach (GridColumn col in gv.Columns)
            {
                if (col.FieldName == fieldName)
                {
                    return col;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns TreeNode or null if project has not yet been added
        /// </summary>
        /// <param name="text">Will get if details equals text</param>
        /// <returns></returns>
        public TreeNode GetProjectNodeIfExists(string text)
        {
            foreach (TreeNode tn in mForm.mainTree.Nodes)
            {
                if (tn.Name == text)
                {
                    return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns TreeNodes SubNode or null if it has not yet been added
        /// </summary>
        /// <param name="text">Will get if details equals text</param>
        /// <returns></returns>
        public TreeNode GetSubNodeIfExists(TreeNode node, string text)
        {
            foreach (TreeNode tn in node.Nodes)
            {
                if (tn.Name == text)
                {
                    return tn;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when either the project node or its snr child is missing.
        /// </summary>
        public TreeNode GetSnrNode(string project, string snr)
        {
            TreeNode projectNode = dh.getData.GetProjectNodeIfExists(project);
            if (projectNode == null) { return null; }

            TreeNode snrNode = dh.getData.GetSubNodeIfExists(projectNode, snr);
            if (snrNode == null){ return null; }

            return snrNode;
        }

        /// <summary>
        /// Returns control with given tag which is cast as TextBox or null if none found
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="xtp"></param>
        /// <returns></returns>
        public TextBox GetTextBoxByTag(String tag, XtraTabPage xtp)
        {
            // Only direct children of the page are searched, and the exact type name comparison
            // skips controls derived from TextBox.
            foreach (var o in xtp.Controls)
            {
                if (o.GetType().ToString() == "System.Windows.Forms.TextBox")
                {
                    TextBox tb = (TextBox)o;
                    // A TextBox without a Tag makes ToString throw here.
                    if (tb.Tag.ToString() == tag) { return tb; }
                }
            }
            return null;
        }

        

        /// <summary>
        /// Method calculates and returns als rows in given SO_PROJECT_STATISTICS table and adds row "Yhteensä" at the end.
        /// </summary>
        /// <param name="srcTable">SO_PROJECT_STATISTICS</param>
        /// <returns>DataSet containing wanted statistics table</returns>
        public DataSet GetDataBaseStatistics(string srcTable, ref DataSet unEditedDbStats)
        {
            // return null if not connected to db
            if (!mForm.ol.Connected) { return null; }

            string field = "PROJEKTI";

            // The column list for SO_PROJECT_STATISTICS comes from the type selector, and the
            // DataSet table is named after srcTable.
            DataSet dbStat = mForm.ol.Select("select " + dh.soundingTypeSelector.BuildQueryColumns(srcTable, "") +
                                            " from SO_PROJECT_STATISTICS",
                                            srcTable);

            // if wanted table is not in Set, return null
            if (!dbStat.Tables.Contains(srcTable)) { return null; }

            // the following knits Yhteensä -row from all lists
            Dictionary<DataColumn, int> columns = new Dictionary<DataColumn, int>();
            foreach (DataRow r in dbStat.Tables[srcTable].Rows)
            {
                foreach (DataColumn col in r.Table.Columns)
                {
                    // Sums every decimal cell outside PROJEKTI. DBNull cells are not decimal and
                    // are skipped, and each value is truncated to int before it is added.
                    if ((col.ColumnName != field)& r[col] is decimal)
                    {
                        int val = (int)(decimal)r[col];

                        if (!columns.ContainsKey(col))
                        {
                            columns[col] = 0;
                        }
                        columns[col] += val;

                    }
                }
            }
            // Merged before the total row exists, so unEditedDbStats receives only the database
            // rows.
            unEditedDbStats.Merge(dbStat);
            DataRow yht = dbStat.Tables[srcTable].NewRow();
            // Lifts the length limit on the first column so that the total label fits.
            dbStat.Tables[srcTable].Columns[0].MaxLength = -1;
            yht[field] = " Yhteensä";
            foreach (DataColumn col in columns.Keys)
            {
                yht[col] = columns[col];
            }
            // The total row goes first; the leading space in its label is part of the stored text.
            dbStat.Tables[srcTable].Rows.InsertAt(yht, 0);

            return dbStat;
        }

        public List<String> GetArrayFromDataBase(String table, String column)
        {
            List<String> retVal = new List<String>();
            DataSet ds = mForm.ol.Select("select " + column + " from " + table, table);

            // Every row becomes one string, and a DBNull value becomes an empty string.
            foreach (DataRow r in ds.Tables[table].Rows) { retVal.Add(r[column].ToString()); }

            return retVal;
        }

        public List<String> GetArrayFromDataSet(String table, String column, DataSet ds)
        {
            List<String> retVal = new List<String>();

            // A missing DataSet or table gives an empty list rather than an error.
            if (ds == null || !ds.Tables.Contains(table)) { return retVal; }

            foreach (DataRow r in ds.Tables[table].Rows) { retVal.Add(r[column].ToString()); }

            return retVal;
        }

        /// <summary>
        /// Returns gridview for given tab. NOTE only returns the FIRST gridcontrol it finds.
        /// </summary>
        /// <param name="xtp"></param>
        /// <returns></returns>
        public GridControl GetGridControlOfTabPage(XtraTabPage xtp)
        {
            foreach (var o in xtp.Controls)
            {
                if (o is GridControl)
                {
                    GridControl gc = (GridControl)o;
                    return gc;
                }
            }
            return null;
        }

        public List<String> GetBoreHoleData(cmn.OracleLink ol, string project, string snr)
        {
            // Get data about borehole
            DataSet ds = new DataSet();
            List<string> d = new List<string>();

            return d;
        }

        /// <summary>
        /// Returns the text of the tab page whose tag equals the given table name.
        /// </summary>
        /// <param name="xtc"></param>
        /// <param name="tableName"></param> Lower case
        /// <returns></returns>
        public string GetTabNameFromTabControl(XtraTabControl xtc, string tableName)
        {
            foreach (XtraTabPage xtp in xtc.TabPages)
            {
                // The Tag is lowercased but tableName is not, so tableName must already be
                // lowercase. A page without a Tag makes ToString throw.
                if (xtp.Tag.ToString().ToLower() == tableName)
                {
                    return xtp.Text;
                }
            }
            return "";
        }

        /// <summary>
        /// Starts at 0, so an empty view, negative values and non-decimal cells all leave the
        /// result at 0.
        /// </summary>
        public static decimal GetMaxNumber(ColumnView cv, string column)
        {
            decimal maxValue = 0;
            for (int i = 0; i < cv.RowCount; i++)
            {
                object o = cv.GetRowCellValue(i, column);
                MaxNumber(o, ref maxValue);
            }
            return maxValue;
        }

        private static void MaxNumber(object o, ref decimal max)
        {
            if (o is decimal && (decimal)o > max) { max = (decimal)o; }
        }

        public double GetNextDepth(GridView gv)
        {
            double max = GetMaxDepth(gv, "SYVYYS");
            // Example: a largest SYVYYS of 2.5 and an increment of 0.5 give a next depth of 3.0.
            return max + Convert.ToDouble(Config.Values_DepthIncrement);
        }

        /// <summary>
        /// Reads the grid's bound DataSet table directly and returns 0 when the data source, the
        /// table or the column is missing. Because the maximum starts at 0, negative depths never
        /// raise it.
        /// </summary>
        private double GetMaxDepth(GridView gv, string field)
        {
            GridControl gc = gv.GridControl;
            DataSet gridSoundingData = (DataSet)gc.DataSource;
            if (gridSoundingData == null) { return 0; }
            if (!gridSoundingData.Tables.Contains(gc.DataMember)) { return 0; }
            DataTable gridTable = gridSoundingData.Tables[gc.DataMember];
            if (!gridTable.Columns.Contains(field)) { return 0; }
            DataColumn dsDepthColumn = gridTable.Columns[field];

            double lastSavedDepth = 0;

            foreach (DataRow r in gridTable.Rows)
            {
                // The RowState test comes first so that deleted rows are skipped before their
                // value is read, since reading a deleted row's current value throws.
                if (r.RowState != DataRowState.Deleted && NpConverter.StringToDouble(r[dsDepthColumn].ToString()) > lastSavedDepth)
                {
                    lastSavedDepth = NpConverter.StringToDouble(r[dsDepthColumn].ToString());
                }
            }
            return lastSavedDepth;
        }

        public double GetNextDepthSyv2(GridView gv)
        {
            // Unlike GetNextDepth, this returns the largest SYVYYS2 with no increment added.
            return GetMaxDepth(gv, "SYVYYS2");
        }

        /// <summary>
        /// Looks up the CAD handles stored for the snr and returns the z coordinate of the
        /// insertion point of the first point or block insert found in the active document. It
        /// returns 0 when no handle resolves to either kind.
        /// </summary>
        public double GetPointZ(string snr)
        {
            ArrayList hands = Output.hashSnrHandle[snr] as ArrayList;
            vdPrimary vdp;
            vdPoint vdpoint;
            vdInsert vdinsert;

            if (hands != null)
            {
                foreach (string handle in hands)
                {
                    vdp = ((vdDocument)mForm.axVDProProject.ActiveDocument).GetFromHandle(handle);
                    if (vdp != null)
                    {
                        if (vdp.Type == "VDPOINT")
                        {
                            vdpoint = vdp as vdPoint;
                            if (vdpoint != null)
                            {
                                return ((double[])vdpoint.InsertionPoint)[2];
                            }
                        }
                        else if (vdp.Type == "VDINSERT")
                        {
                            vdinsert = vdp as vdInsert;
                            if (vdinsert != null)
                            {
                                return ((double[])vdinsert.InsertionPoint)[2];
                            }
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Finds which space-separated word of the selected tree node's text lies under the mouse.
        /// It measures the text up to each word, starting 40 pixels into the tree, and takes 2
        /// pixels per preceding word off that width.
        /// </summary>
        public string GetClickedSoundingOfSnrTreeRow()
        {
            int startTreeText = 40;
            Point p = mForm.mainTree.PointToClient(Cursor.Position);
            var allTexts = mForm.mainTree.SelectedNode.Text;
            string[] aTexts = allTexts.Split(' ');
            string accLength = "";
            int aInt = -1;
            foreach (string a in aTexts)
            {
                aInt = aInt + 1;
                // A word shorter than two characters, which includes the empty entries left by
                // double spaces, stops the search and gives "".
                if (a.Length < 2)//there was some space sign?
                {
                    aInt = -1;
                    break;
                }

                Size s = System.Windows.Forms.TextRenderer.MeasureText(accLength + a, mForm.mainTree.Font);
                // The accumulated width only grows, so the first word whose right edge lies past
                // the cursor is the one returned. A click left of the 40-pixel start matches
                // nothing.
                if (p.X > startTreeText && p.X < startTreeText + s.Width - 2 * aInt)//there was some space sign?
                {
                    return a;
                }
                accLength = accLength + a + " ";
            }
            return "";
        }
    }

}

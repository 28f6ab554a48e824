using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Reads the editor's tables and soundings and turns the changes of DataSet tables into
    /// insert, update and delete statements for OracleLink.UpdateDataSet.
    /// </summary>
    public class DataBaseOperations
    {
        private OracleLink ol;

        /// <summary>The drawing control, options and globals are kept for the drawing operations.</summary>
        public DataBaseOperations(OracleLink ol, object drawing, object options, Globals globals)
        {
            this.ol = ol;
        }

        private static int CompareVersions(string a, string b)
        {
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = i < pa.Length ? int.Parse(pa[i]) : 0;
                int y = i < pb.Length ? int.Parse(pb[i]) : 0;
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the schema version recorded for program in SO_DBVERSION. When it is missing or
        /// older than requiredVersion, tells the user that programName needs a newer database
        /// and sets updateNeeded. Returns the version read ("" when there is none).
        /// </summary>
        public string CheckDataBaseVersion(string program, string requiredVersion, string programName, out bool updateNeeded)
        {
            DataSet ds = ol.SelectWithValues("select DBVERSION from SO_DBVERSION where PROGRAM = :p0", "SO_DBVERSION", program);
            string version = "";
            if (ds.Tables.Contains("SO_DBVERSION") && ds.Tables["SO_DBVERSION"].Rows.Count > 0)
            {
                version = ds.Tables["SO_DBVERSION"].Rows[0][0].ToString();
            }
            updateNeeded = version == "" || CompareVersions(version, requiredVersion) < 0;
            if (updateNeeded && ol.ErrorHandler != null)
            {
                ol.ErrorHandler.ShowMessage("Tietokannan versio '" + version + "' on liian vanha ohjelmalle " + programName
                    + ".\nTarvitaan versio " + requiredVersion + ".");
            }
            return version;
        }

        /// <summary>
        /// Condition on SO_LOCATION that keeps the locations related to area by mask
        /// ("mask=ANYINTERACT"): the area's vertices (x east, y north) go to SDO_RELATE with the
        /// location's YKOORD (east) and XKOORD (north); arcs count as their chords.
        /// </summary>
        public string ToSdoRelateString(VidLibNet.PolyArc area, string mask)
        {
            List<string> pts = new List<string>();
            for (int i = 0; i < area.Count; i++)
            {
                VidLibNet.Point3d p = area.get_VertexAt(i);
                pts.Add(NpConverter.DoubleToOracleString(p.X) + " " + NpConverter.DoubleToOracleString(p.Y));
            }
            return "SDO_RELATE(YKOORD, XKOORD, '" + string.Join(",", pts.ToArray()) + "', '" + mask.Replace("'", "''") + "') = 'TRUE'";
        }

        /// <summary>The columns of table that SO_COLS_DEF lists, in CORDER, with all its rows.</summary>
        public static DataTable GetDataTableUsingSoColsDef(string table, SoundingTypeSelector sts)
        {
            List<string> cols = new List<string>();
            foreach (DataRow r in sts.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + table.Replace("'", "''") + "'", "CORDER ASC"))
            {
                cols.Add(r["SO_COLUMN"].ToString());
            }
            string list = cols.Count == 0 ? "*" : string.Join(", ", cols.ToArray());
            DataSet ds = sts.OracleLink.Select("select " + list + " from " + table, table);
            return ds.Tables.Contains(table) ? ds.Tables[table] : new DataTable(table);
        }

        /// <summary>All code sets (SO_COLS_DATA) in their order.</summary>
        public static DataSet ReadSoCodes(OracleLink ol)
        {
            return ol.Select("select * from SO_COLS_DATA order by SO_COLUMN, CORDER", "SO_COLS_DATA");
        }

        /// <summary>
        /// The soundings of one type at one location: the sounding table, its measurements (in
        /// the table's sort order), SO_ALLCOMMON and SO_ALLCOMMON2 of those soundings and, for
        /// types with samples, SO_GRANULARITY. Tables have the database tables' names; the
        /// measurement table takes rows without keys.
        /// </summary>
        public static DataSet GetSoundingDataSet(string project, string snr, string soundingType, SoundingTypeSelector sts)
        {
            OracleLink ol = sts.OracleLink;
            string st = sts.Soundings[soundingType];
            string mt = sts.Measurements[soundingType];
            string code = soundingType.ToUpper();
            string keys = "select TTKEYID from " + st + " where PROJEKTI = :p0 and SNR = :p1";
            string order = sts.GetOrderByColumn(mt);
            DataSet ds = new DataSet();
            ds.Merge(ol.SelectWithValues("select * from " + st + " where PROJEKTI = :p0 and SNR = :p1 order by TTKEYID", st, project, snr));
            ds.Merge(ol.SelectWithValues("select * from " + mt + " where TTKEYID in (" + keys + ") order by "
                + (order == "" ? "KEYID" : order + ", KEYID"), mt, project, snr));
            ds.Merge(ol.SelectWithValues("select * from SO_ALLCOMMON where KEYID in (" + keys + ")", "SO_ALLCOMMON", project, snr));
            ds.Merge(ol.SelectWithValues("select * from SO_ALLCOMMON2 where KEYID in (" + keys + ") order by ID", "SO_ALLCOMMON2", project, snr));
            // new measurement rows get their keys when saved (CheckDataAndAddQueries2)
            if (ds.Tables.Contains(mt))
            {
                ds.Tables[mt].PrimaryKey = new DataColumn[0];
                foreach (DataColumn c in ds.Tables[mt].Columns)
                {
                    c.AllowDBNull = true;
                }
            }
            if (code == "NO")
            {
                ds.Merge(ol.SelectWithValues("select * from SO_GRANULARITY where KEYID in (" + keys + ") order by LABOR, SEULAKOKO",
                    "SO_GRANULARITY", project, snr));
            }
            return ds;
        }

        private static string Lit(object v)
        {
            return NpConverter.ObjectToOracleString(v);
        }

        /// <summary>
        /// Adds the statements for the changed rows of ds's table (none when ds lacks it): a
        /// deleted row by its original key, a modified row by its changed columns, an added row
        /// with PROJEKTI/SNR (or PROJTUNNUS/SNR) filled from project and snr where empty and a new
        /// key from TTKEYID_SEQ where keyColumn (the first key column) is empty.
        /// </summary>
        public static void CheckDataAndAddQueries(DataSet ds, string project, string snr, string table, string keyColumn, ref List<string> queries)
        {
            if (ds == null || !ds.Tables.Contains(table))
            {
                return;
            }
            AddQueries(ds.Tables[table], table, project, snr, new string[] { keyColumn }, null, ref queries);
        }

        /// <summary>The same for rows of a table with the compound key key1, key2.</summary>
        public static void CheckDataAndAddQueries(DataRow[] rows, string project, string snr, string key1, string key2, ref List<string> queries)
        {
            if (rows.Length == 0)
            {
                return;
            }
            DataTable t = rows[0].Table;
            AddQueries(t, t.TableName, project, snr, new string[] { key1, key2 }, rows, ref queries);
        }

        /// <summary>
        /// The same for dt (a measurement grid's table) written to table; with setParentKey an
        /// added row without TTKEYID gets the TTKEYID of the sounding (the first row of the
        /// matching _SOUNDING table of ds).
        /// </summary>
        public static void CheckDataAndAddQueries2(DataSet ds, string project, string snr, DataTable dt, string table, string keyColumn, ref List<string> queries, bool setParentKey)
        {
            string st = table.ToUpper().Replace("_MEASURE", "_SOUNDING");
            if (setParentKey && dt.Columns.Contains("TTKEYID") && ds.Tables.Contains(st) && ds.Tables[st].Rows.Count > 0)
            {
                object parent = ds.Tables[st].Rows[0]["TTKEYID"];
                foreach (DataRow r in dt.Rows)
                {
                    if (r.RowState == DataRowState.Added && r.IsNull("TTKEYID"))
                    {
                        r["TTKEYID"] = parent;
                    }
                }
            }
            // rows are numbered (keyColumn) within their sounding: TTKEYID is part of their key
            AddQueries(dt, table, project, snr, dt.Columns.Contains("TTKEYID") ? new string[] { keyColumn, "TTKEYID" } : new string[] { keyColumn }, null, ref queries);
        }

        private static string KeyWhere(DataRow r, string[] keys)
        {
            List<string> parts = new List<string>();
            foreach (string k in keys)
            {
                parts.Add(k + " = " + Lit(r[k, DataRowVersion.Original]));
            }
            return " where " + string.Join(" and ", parts.ToArray());
        }

        private static void AddQueries(DataTable t, string table, string project, string snr, string[] keys, DataRow[] only, ref List<string> queries)
        {
            DataRow[] rows = only;
            if (rows == null)
            {
                rows = new DataRow[t.Rows.Count];
                t.Rows.CopyTo(rows, 0);
            }
            foreach (DataRow r in rows)
            {
                if (r.RowState == DataRowState.Deleted)
                {
                    queries.Add("delete from " + table + KeyWhere(r, keys));
                }
                else if (r.RowState == DataRowState.Modified)
                {
                    List<string> sets = new List<string>();
                    foreach (DataColumn c in t.Columns)
                    {
                        if (!Equals(r[c, DataRowVersion.Original], r[c, DataRowVersion.Current]))
                        {
                            sets.Add(c.ColumnName + " = " + Lit(r[c]));
                        }
                    }
                    if (sets.Count > 0)
                    {
                        queries.Add("update " + table + " set " + string.Join(", ", sets.ToArray()) + KeyWhere(r, keys));
                    }
                }
                else if (r.RowState == DataRowState.Added)
                {
                    List<string> cols = new List<string>();
                    List<string> vals = new List<string>();
                    foreach (DataColumn c in t.Columns)
                    {
                        string name = c.ColumnName.ToUpper();
                        object v = r[c];
                        if ((v == DBNull.Value || v.ToString() == "") && (name == "PROJEKTI" || name == "PROJTUNNUS"))
                        {
                            v = project;
                        }
                        else if ((v == DBNull.Value || v.ToString() == "") && name == "SNR")
                        {
                            v = snr;
                        }
                        cols.Add(c.ColumnName);
                        vals.Add(v == DBNull.Value && string.Equals(c.ColumnName, keys[0], StringComparison.OrdinalIgnoreCase)
                            ? "TTKEYID_SEQ.nextval" : Lit(v));
                    }
                    queries.Add("insert into " + table + " (" + string.Join(", ", cols.ToArray()) + ") values (" + string.Join(", ", vals.ToArray()) + ")");
                }
            }
        }
    }
}

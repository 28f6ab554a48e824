using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// The sounding types of the database and the definition tables the editor works from,
    /// read once at construction. The types are the SO_COLS_DATA rows of code set TTLAJI
    /// (CODE, LABEL = short label, DESCRIPTION = label, DEFINITION = symbol), keyed by the
    /// code in lower case; type "pa" keeps its soundings in PA_SOUNDING and its measurements in
    /// PA_MEASURE.
    /// </summary>
    public class SoundingTypeSelector
    {
        public OracleLink OracleLink;
        public DataSet DataSet = new DataSet();
        public Dictionary<string, string> Labels = new Dictionary<string, string>();
        public Dictionary<string, string> ShortLabels = new Dictionary<string, string>();
        public Dictionary<string, string> Soundings = new Dictionary<string, string>();
        public Dictionary<string, string> Measurements = new Dictionary<string, string>();
        public Dictionary<string, string> Symbols = new Dictionary<string, string>();
        public InfraTransferMap InfraTransferMap = new InfraTransferMap();

        /// <summary>Search choice for locations without soundings.</summary>
        public const string Soundingless = "soundingless";

        public SoundingTypeSelector(OracleLink ol)
        {
            OracleLink = ol;
            Dictionary<string, string> selects = new Dictionary<string, string>
            {
                { "SO_COLS_DEF", "select * from SO_COLS_DEF order by SO_TYPE, CORDER" },
                { "SO_COLS_DATA", "select * from SO_COLS_DATA order by SO_COLUMN, CORDER" },
                { "SO_VALUES_DEF", "select * from SO_VALUES_DEF" },
                { "SO_METADATA", "select * from SO_METADATA order by METATUNNUS" },
                { "so_project", "select * from SO_PROJECT order by PROJTUNNUS" },
                { "SO_SOILTYPES", "select * from SO_SOILTYPES order by CODE" },
                { "SO_PERSONNEL", "select * from SO_PERSONNEL order by NIMI" }
            };
            DataSet = ol.SelectMany(selects);
            if (!DataSet.Tables.Contains("SO_COLS_DATA"))
            {
                return;
            }
            foreach (DataRow r in DataSet.Tables["SO_COLS_DATA"].Select("SO_COLUMN = 'TTLAJI'", "CORDER ASC"))
            {
                string code = r["CODE"].ToString();
                string key = code.ToLower();
                Labels[key] = r["DESCRIPTION"].ToString();
                ShortLabels[key] = r.IsNull("LABEL") ? code : r["LABEL"].ToString();
                Symbols[key] = r["DEFINITION"].ToString();
                Soundings[key] = code + "_SOUNDING";
                Measurements[key] = code + "_MEASURE";
            }
        }

        /// <summary>Every type key and the soundingless choice: all a search may select.</summary>
        public List<string> AllAvailableSearchSoundingTypes
        {
            get
            {
                List<string> l = new List<string>(Labels.Keys);
                l.Add(Soundingless);
                return l;
            }
        }

        /// <summary>
        /// Select list for table: its SO_COLS_DEF columns in CORDER, then one column per distinct
        /// short label, each preceded by prefix (for example "A.").
        /// </summary>
        public string BuildQueryColumns(string table, string prefix)
        {
            List<string> cols = new List<string>();
            foreach (DataRow r in DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + table.Replace("'", "''") + "'", "CORDER ASC"))
            {
                cols.Add(prefix + r["SO_COLUMN"]);
            }
            foreach (string s in ShortLabels.Values)
            {
                if (!cols.Contains(prefix + s))
                {
                    cols.Add(prefix + s);
                }
            }
            return string.Join(", ", cols.ToArray());
        }

        private static string Timestamp(DateTime d)
        {
            return "TIMESTAMP '" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// Where-part for SO_WLOCATION that keeps the locations with a sounding whose date field
        /// lies in interval (from the start of dt1 to the end of dt2) or, when lastExport is set,
        /// that changed after it; "" when neither limits anything.
        /// </summary>
        public string DateSubQuery(DateInterval interval, DateTime lastExport)
        {
            List<string> parts = new List<string>();
            if (interval != null)
            {
                string field = interval.searchField == "LDATE" ? "LDATE" : "TUTKPVM";
                if (!interval.dt1Null)
                {
                    parts.Add(field + " >= " + Timestamp(interval.dt1.Date));
                }
                if (!interval.dt2Null)
                {
                    parts.Add(field + " < " + Timestamp(interval.dt2.Date.AddDays(1)));
                }
            }
            if (lastExport != DateTime.MinValue)
            {
                parts.Add("LDATE > " + Timestamp(lastExport));
            }
            if (parts.Count == 0)
            {
                return "";
            }
            return "(projekti, snr) in (select PROJEKTI, SNR from SO_ALLCOMMON where " + string.Join(" and ", parts.ToArray()) + ")";
        }

        /// <summary>Description of an end type code (code set PAATTYMISTAPA); the code itself when unknown.</summary>
        public string GetEndTypeString(string code)
        {
            DataRow[] rows = DataSet.Tables["SO_COLS_DATA"].Select("SO_COLUMN = 'PAATTYMISTAPA' and CODE = '" + code.Replace("'", "''") + "'");
            return rows.Length > 0 ? rows[0]["DESCRIPTION"].ToString() : code;
        }

        /// <summary>Map drawing of a type: marked and labelled by its SO_WLOCATION column, with its work number.</summary>
        public InspectionType GetInspectionTypeForSymbolName(string shortLabel, string symbol)
        {
            InspectionType t = new InspectionType();
            t.type = shortLabel;
            t.sym1 = symbol;
            t.tun1 = shortLabel;
            t.columns.Add(new string[] { "TY", shortLabel + "_TY" });
            return t;
        }

        /// <summary>Sort column of a table (SO_VALUES_DEF type ORDERBY), "" when it has none.</summary>
        public string GetOrderByColumn(string table)
        {
            DataRow[] rows = DataSet.Tables["SO_VALUES_DEF"].Select("SO_TABLE = '" + table.Replace("'", "''") + "' and TYPE = 'ORDERBY'");
            return rows.Length > 0 ? rows[0]["SO_COLUMN"].ToString() : "";
        }
    }
}

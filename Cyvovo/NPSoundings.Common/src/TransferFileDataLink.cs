using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Compares the soundings of a transfer with the database and inserts them into it: a
    /// sounding goes to the location of the target project that has its point id (PTUNNUS) and
    /// whose coordinates lie within the tolerance of its own, or to a new location.
    /// </summary>
    public partial class TransferFileDataLink
    {
        /// <summary>Progress of the check: cur of total done; true stops it.</summary>
        public delegate bool SnrCheckProgressEventHandler(int cur, int total);
        /// <summary>Progress of the insert: sounding cur of total is next; true stops it.</summary>
        public delegate bool DrillingInsertedEventHandler(int cur, int total);

        public event SnrCheckProgressEventHandler SnrCheckProgressEvent;
        public event DrillingInsertedEventHandler DrillingInsertEvent;

        private SoundingTypeSelector sts;
        private IErrorHandler eh;
        private decimal tolerance;

        public TransferFileDataLink(SoundingTypeSelector sts, IErrorHandler eh, string tolerance)
        {
            this.sts = sts;
            this.eh = eh;
            this.tolerance = decimal.Parse(tolerance, CultureInfo.InvariantCulture);
        }

        private static object Number(object o)
        {
            decimal d;
            return decimal.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : null;
        }

        /// <summary>The location (SNR) of the project with the packet's point id within the tolerance of its coordinates; "-1" for none.</summary>
        private string FindSnr(string project, DataRow ac)
        {
            DataSet ds = sts.OracleLink.SelectWithValues(
                "select SNR from SO_LOCATION where PROJEKTI = :p0 and PTUNNUS = :p1 and abs(XKOORD - :p2) <= :p4 and abs(YKOORD - :p3) <= :p4",
                "SO_LOCATION", project, ac["PTUNNUS"].ToString(), Number(ac["XKOORD"]), Number(ac["YKOORD"]), tolerance);
            return ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 ? "-1" : ds.Tables[0].Rows[0]["SNR"].ToString();
        }

        /// <summary>The key (TTKEYID) of the location's sounding in table, null for none.</summary>
        private object ExistingSounding(string table, string project, string snr)
        {
            DataSet s = sts.OracleLink.SelectWithValues("select TTKEYID from " + table + " where PROJEKTI = :p0 and SNR = :p1 order by TTKEYID",
                table, project, snr);
            return s.Tables.Count > 0 && s.Tables[0].Rows.Count > 0 ? s.Tables[0].Rows[0]["TTKEYID"] : null;
        }

        /// <summary>
        /// Sets CheckedSnr (the location found, "-1" for none) and CheckedInspectionAlreadyExists
        /// (the location has a sounding of the type already; the wizard shows why, and only the
        /// option of adding readings transfers it) for each selected packet.
        /// </summary>
        public void CheckInternalDatabaseByComparingToActual(InternalDatabase idb)
        {
            List<IdbLocationRowPacket> packets = idb.LocationRowPackets.FindAll(delegate(IdbLocationRowPacket p) { return p.SelectedForTransfer; });
            for (int i = 0; i < packets.Count; i++)
            {
                if (SnrCheckProgressEvent != null && SnrCheckProgressEvent(i, packets.Count))
                {
                    return;
                }
                IdbLocationRowPacket rp = packets[i];
                rp.CheckedInspectionAlreadyExists = false;
                rp.CheckedSnr = FindSnr(idb.TargetProject, rp.AllCommonRow);
                if (rp.CheckedSnr == "-1")
                {
                    continue;
                }
                for (IdbLocationRowPacket part = rp; part != null; part = part.NextCombiDrilling)
                {
                    string table;
                    if (sts.Soundings.TryGetValue(part.InspectionType, out table) && ExistingSounding(table, idb.TargetProject, rp.CheckedSnr) != null)
                    {
                        rp.CheckedInspectionAlreadyExists = true;
                    }
                }
            }
        }

        private Dictionary<string, DataColumnCollection> columns = new Dictionary<string, DataColumnCollection>();

        /// <summary>An insert into table of those of values' columns that the table has.</summary>
        private KeyValuePair<string, object[]> Insert(string table, Dictionary<string, object> values)
        {
            DataColumnCollection has;
            if (!columns.TryGetValue(table, out has))
            {
                DataSet ds = sts.OracleLink.SelectWithValues("select * from " + table + " where 1 = 0", table);
                has = columns[table] = ds.Tables.Count > 0 ? ds.Tables[0].Columns : new DataTable().Columns;
            }
            List<string> names = new List<string>();
            List<string> marks = new List<string>();
            List<object> args = new List<object>();
            foreach (KeyValuePair<string, object> v in values)
            {
                if (has.Contains(v.Key))
                {
                    names.Add(v.Key);
                    marks.Add(":p" + args.Count);
                    args.Add(v.Value);
                }
            }
            return new KeyValuePair<string, object[]>("insert into " + table + " (" + string.Join(", ", names.ToArray()) + ") values ("
                + string.Join(", ", marks.ToArray()) + ")", args.ToArray());
        }

        /// <summary>A value of the file as the database takes it: a number, a date dd.MM.yyyy or the text.</summary>
        private static object Value(object o)
        {
            DateTime d;
            if (DateTime.TryParseExact(Convert.ToString(o, CultureInfo.InvariantCulture), "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
            {
                return d;
            }
            return Number(o) ?? o;
        }

        private object NextKey()
        {
            return Number(sts.OracleLink.SelectSingleValue("select TTKEYID_SEQ.nextval from DUAL"));
        }

        /// <summary>
        /// Inserts the packets to be transferred, each (with its combination parts) in one transaction:
        /// a new location (with its metadata) when none was found, then per sounding its common row
        /// (SO_ALLCOMMON), its sounding row with the end code and end depth, its measurements and text
        /// lines, keyed from TTKEYID_SEQ (measurements numbered within their sounding). With allowExisting a sounding the location has already
        /// gets the measurements added to it.
        /// </summary>
        public TransferStats InsertDrillingsToDataBase(string meta, InternalDatabase idb, bool allowExisting)
        {
            TransferStats stats = new TransferStats(idb);
            List<IdbLocationRowPacket> packets = idb.GetIdbLocationRowPacketsToBeTransferred(allowExisting);
            for (int i = 0; i < packets.Count; i++)
            {
                if (DrillingInsertEvent != null && DrillingInsertEvent(i, packets.Count))
                {
                    break;
                }
                IdbLocationRowPacket rp = packets[i];
                DataRow ac = rp.AllCommonRow;
                List<KeyValuePair<string, object[]>> statements = new List<KeyValuePair<string, object[]>>();
                // an earlier packet of this transfer may have added the location
                string snr = rp.CheckedSnr == "-1" ? FindSnr(idb.TargetProject, ac) : rp.CheckedSnr;
                if (snr == "-1")
                {
                    snr = sts.OracleLink.SelectSingleValue("select TTKEYID_SEQ.nextval from DUAL");
                    statements.Add(Insert("SO_LOCATION", new Dictionary<string, object> { { "PROJEKTI", idb.TargetProject }, { "SNR", snr },
                        { "PTUNNUS", ac["PTUNNUS"].ToString() }, { "XKOORD", Number(ac["XKOORD"]) }, { "YKOORD", Number(ac["YKOORD"]) },
                        { "ZKOORD", Number(ac["ZKOORD"]) }, { "LDATE", DateTime.Now } }));
                    if (!string.IsNullOrEmpty(meta))
                    {
                        statements.Add(Insert("SO_METADATA2LOCATION", new Dictionary<string, object> { { "METATUNNUS", meta },
                            { "PROJTUNNUS", idb.TargetProject }, { "SNR", snr } }));
                    }
                }
                for (IdbLocationRowPacket part = rp; part != null && snr != null; part = part.NextCombiDrilling)
                {
                    DataRow pa = part.AllCommonRow;
                    string table = sts.Soundings[part.InspectionType];
                    object key = allowExisting && rp.CheckedInspectionAlreadyExists == true ? ExistingSounding(table, idb.TargetProject, snr) : null;
                    List<string> cols = TransferFileReader.MeasureColumns(sts, part.InspectionType);
                    // measurement rows are numbered within their sounding, after those it has
                    decimal n = 0;
                    if (key == null)
                    {
                        key = NextKey();
                        object date = Value(pa["TUTKPVM"]);
                        statements.Add(Insert("SO_ALLCOMMON", new Dictionary<string, object> { { "KEYID", key }, { "PROJEKTI", idb.TargetProject },
                            { "SNR", snr }, { "TTLAJI", part.InspectionType.ToUpper() }, { "TUTKPVM", date }, { "TYONUMERO", pa["LAHDETYO"].ToString() },
                            { "LAHDETYO", pa["LAHDETYO"].ToString() }, { "LDATE", DateTime.Now } }));
                        Dictionary<string, object> row = new Dictionary<string, object> { { "TTKEYID", key }, { "PROJEKTI", idb.TargetProject },
                            { "SNR", snr }, { "TUTKPVM", date }, { "LAHDETYO", pa["LAHDETYO"].ToString() }, { "PTUNNUS", pa["PTUNNUS"].ToString() },
                            { "METATUNNUS", meta }, { "LDATE", DateTime.Now } };
                        string endType = TransferFileReader.EndTypeColumn(sts, table);
                        if (endType != null && !pa.IsNull("ENDTYPE"))
                        {
                            row[endType] = pa["ENDTYPE"].ToString();
                        }
                        if (cols[0] == "SYVYYS" && part.MeasurementRows.Count > 0)
                        {
                            // the deepest depth of the rows, a sample's or layer's lower end (SYVYYS2) too, as the editor gives it
                            object end = null;
                            foreach (DataRow m in part.MeasurementRows)
                            {
                                foreach (string c in new string[] { "SYVYYS", "SYVYYS2" })
                                {
                                    object d = m.Table.Columns.Contains(c) ? Number(m[c]) : null;
                                    end = d != null && (end == null || (decimal)d > (decimal)end) ? d : end;
                                }
                            }
                            row["PAATTYMISSYV"] = end;
                        }
                        statements.Add(Insert(table, row));
                        foreach (DataRow t in part.TextRows)
                        {
                            statements.Add(Insert("SO_ALLCOMMON2", new Dictionary<string, object> { { "KEYID", key },
                                { "KEYTXT", t["KEYTXT"].ToString() }, { "TEXTROW", t["TEXTROW"].ToString() }, { "SORDER", Number(t["SORDER"]) } }));
                        }
                    }
                    else
                    {
                        DataSet last = sts.OracleLink.SelectWithValues("select max(KEYID) as LAST from " + sts.Measurements[part.InspectionType] + " where TTKEYID = :p0",
                            sts.Measurements[part.InspectionType], key);
                        n = last.Tables.Count > 0 && last.Tables[0].Rows.Count > 0 && !last.Tables[0].Rows[0].IsNull(0) ? Convert.ToDecimal(last.Tables[0].Rows[0][0]) : 0;
                    }
                    foreach (DataRow m in part.MeasurementRows)
                    {
                        Dictionary<string, object> values = new Dictionary<string, object> { { "KEYID", ++n }, { "TTKEYID", key } };
                        foreach (string c in cols)
                        {
                            if (m.Table.Columns.Contains(c) && !m.IsNull(c))
                            {
                                values[c] = Value(m[c]);
                            }
                        }
                        statements.Add(Insert(sts.Measurements[part.InspectionType], values));
                    }
                }
                if (snr != null && sts.OracleLink.ExecuteWithValues(statements))
                {
                    rp.CheckedSnr = snr;
                    stats.NrOk++;
                    stats.SavedLocationRowPackets.Add(rp);
                }
                else
                {
                    stats.AddError(rp, "Tutkimuksen vienti tietokantaan epäonnistui");
                }
            }
            return stats;
        }

        /// <summary>
        /// The transfer log, tab separated: one line per sounding of the transfer (point id, type,
        /// state, error); with ShowErrorMode.Show also the measurement rows that have errors.
        /// </summary>
        public static string BuildTransferLogFileString(SoundingTypeSelector sts, InternalDatabase idb, TransferStats stats, TransferFileReader.ShowErrorMode mode)
        {
            StringBuilder sb = new StringBuilder("PTUNNUS\tTUTKIMUSTAPA\tTILA\tVIRHE\r\n");
            if (idb == null)
            {
                return sb.ToString();
            }
            foreach (IdbLocationRowPacket rp in idb.LocationRowPackets)
            {
                string label;
                if (!sts.Labels.TryGetValue(rp.InspectionType ?? "", out label))
                {
                    label = rp.InspectionType;
                }
                string state;
                if (stats != null && stats.FailedLocationRowPackets.Contains(rp))
                {
                    state = "Virhe";
                }
                else if (stats != null && stats.SavedLocationRowPackets.Contains(rp))
                {
                    state = "Siirretty";
                }
                else if (!rp.SelectedForTransfer || rp.CheckedInspectionAlreadyExists == true || !string.IsNullOrEmpty(rp.RowError))
                {
                    state = "Ei siirretty";
                }
                else
                {
                    state = "Siirretty";
                }
                sb.Append(rp.AllCommonRow["PTUNNUS"]).Append('\t').Append(label).Append('\t').Append(state).Append('\t')
                    .Append((rp.RowError ?? "").Replace('\n', ' ')).Append("\r\n");
                if (mode != TransferFileReader.ShowErrorMode.Show)
                {
                    continue;
                }
                foreach (DataRow m in rp.MeasurementRows)
                {
                    if (m.RowError != "")
                    {
                        sb.Append(rp.AllCommonRow["PTUNNUS"]).Append('\t').Append(label).Append('\t').Append("Mittausrivi").Append('\t')
                            .Append(m.RowError).Append("\r\n");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>What an insert into the database achieved.</summary>
        public class TransferStats
        {
            public int NrOk;
            public int NrErrors;
            public DataTable ErrorTable;
            public List<IdbLocationRowPacket> FailedLocationRowPackets = new List<IdbLocationRowPacket>();
            public List<IdbLocationRowPacket> SavedLocationRowPackets = new List<IdbLocationRowPacket>();
            private InternalDatabase idb;

            public TransferStats(InternalDatabase idb)
            {
                this.idb = idb;
                ErrorTable = idb.LocationRowPacketsToDataTable(FailedLocationRowPackets, true);
            }

            internal void AddError(IdbLocationRowPacket rp, string error)
            {
                rp.RowError = error;
                NrErrors++;
                FailedLocationRowPackets.Add(rp);
                ErrorTable.Merge(idb.LocationRowPacketsToDataTable(new List<IdbLocationRowPacket> { rp }, true));
            }
        }
    }
}

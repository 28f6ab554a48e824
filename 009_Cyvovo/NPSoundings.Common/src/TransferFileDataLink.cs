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

        /// <summary>
        /// Sets CheckedSnr (the location found, "-1" for none) and CheckedInspectionAlreadyExists
        /// (the location has a sounding of the type already) for each selected packet.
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
                DataRow ac = rp.AllCommonRow;
                DataSet ds = sts.OracleLink.SelectWithValues(
                    "select SNR from SO_LOCATION where PROJEKTI = :p0 and PTUNNUS = :p1 and abs(XKOORD - :p2) <= :p4 and abs(YKOORD - :p3) <= :p4",
                    "SO_LOCATION", idb.TargetProject, ac["PTUNNUS"].ToString(), Number(ac["XKOORD"]), Number(ac["YKOORD"]), tolerance);
                rp.CheckedInspectionAlreadyExists = false;
                rp.CheckedSnr = "-1";
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    continue;
                }
                rp.CheckedSnr = ds.Tables[0].Rows[0]["SNR"].ToString();
                for (IdbLocationRowPacket part = rp; part != null; part = part.NextCombiDrilling)
                {
                    string table;
                    if (!sts.Soundings.TryGetValue(part.InspectionType, out table))
                    {
                        continue;
                    }
                    DataSet s = sts.OracleLink.SelectWithValues("select SNR from " + table + " where PROJEKTI = :p0 and SNR = :p1",
                        table, idb.TargetProject, Number(rp.CheckedSnr));
                    if (s.Tables.Count > 0 && s.Tables[0].Rows.Count > 0)
                    {
                        rp.CheckedInspectionAlreadyExists = true;
                    }
                }
                if (rp.CheckedInspectionAlreadyExists == true)
                {
                    rp.RowError = "Sijainnissa on ennestään sama tutkimuslaji";
                }
            }
        }

        /// <summary>Inserts the packets to be transferred, each (with its combination parts) in one transaction.</summary>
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
                string snr = rp.CheckedSnr;
                if (snr == "-1")
                {
                    snr = sts.OracleLink.SelectSingleValue("select TTKEYID_SEQ.nextval from DUAL");
                    statements.Add(new KeyValuePair<string, object[]>(
                        "insert into SO_LOCATION (PROJEKTI, SNR, PTUNNUS, XKOORD, YKOORD, ZKOORD) values (:p0, :p1, :p2, :p3, :p4, :p5)",
                        new object[] { idb.TargetProject, Number(snr), ac["PTUNNUS"].ToString(), Number(ac["XKOORD"]), Number(ac["YKOORD"]), Number(ac["ZKOORD"]) }));
                }
                for (IdbLocationRowPacket part = rp; part != null; part = part.NextCombiDrilling)
                {
                    DateTime date = DateTime.ParseExact(part.AllCommonRow["TUTKPVM"].ToString(), "dd.MM.yyyy", CultureInfo.InvariantCulture);
                    statements.Add(new KeyValuePair<string, object[]>(
                        "insert into " + sts.Soundings[part.InspectionType] + " (PROJEKTI, SNR, TUTKPVM, LAHDETYO, METATUNNUS) values (:p0, :p1, :p2, :p3, :p4)",
                        new object[] { idb.TargetProject, Number(snr), date, part.AllCommonRow["LAHDETYO"].ToString(), meta }));
                    List<string> cols = TransferFileReader.MeasureColumns(sts, part.InspectionType);
                    foreach (DataRow m in part.MeasurementRows)
                    {
                        StringBuilder names = new StringBuilder("PROJEKTI, SNR");
                        StringBuilder marks = new StringBuilder(":p0, :p1");
                        List<object> values = new List<object> { idb.TargetProject, Number(snr) };
                        foreach (string c in cols)
                        {
                            if (!m.Table.Columns.Contains(c) || m.IsNull(c))
                            {
                                continue;
                            }
                            names.Append(", ").Append(c);
                            marks.Append(", :p").Append(values.Count);
                            values.Add(Number(m[c]) ?? m[c]);
                        }
                        statements.Add(new KeyValuePair<string, object[]>(
                            "insert into " + sts.Measurements[part.InspectionType] + " (" + names + ") values (" + marks + ")", values.ToArray()));
                    }
                }
                if (snr != null && sts.OracleLink.ExecuteWithValues(statements))
                {
                    rp.CheckedSnr = snr;
                    stats.NrOk++;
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

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Reads the lines of an Infra transfer file, checked by TransferFileChecker, into an
    /// InternalDatabase. The file is line based; the first word of a line is its code:
    /// <code>
    /// FO version program          format version (for example 2.1)
    /// KJ coordinates heights      coordinate and height system
    /// XY x y z ptunnus [ptunnus2] a location; the soundings after it are made there
    /// TT type date workno [ml]    a sounding of type (SoundingTypeSelector code), date dd.MM.yyyy
    /// TX text                     a text line of the sounding (SO_ALLCOMMON2: KEYTXT TX, TEXTROW text); also HM
    /// depth value ...             a measurement: the measurement table's value columns in order, "-" for none
    /// -1 [endcode]                end of a sounding with its end code; a TT right after it (no XY) starts
    ///                             a new sounding at the same location
    /// </code>
    /// </summary>
    public class TransferFileReader
    {
        /// <summary>Whether the transfer log lists repeated depth errors.</summary>
        public enum ShowErrorMode
        {
            Hide = 0,
            Show = 1
        }

        public bool UsePtunnus2AsPrimary;
        public bool AllowDuplicateDepths;
        public ShowErrorMode showErrorMode;

        private string lines;
        private DateTime missingDate;
        private string missingWorkNumber;
        private SoundingTypeSelector sts;
        private string targetProject;

        public TransferFileReader(string lines, DateTime missingDate, string missingWorkNumber, decimal showErrorMode, SoundingTypeSelector sts, string targetProject)
        {
            this.lines = lines ?? "";
            this.missingDate = missingDate;
            this.missingWorkNumber = missingWorkNumber ?? "";
            this.showErrorMode = (ShowErrorMode)(int)showErrorMode;
            this.sts = sts;
            this.targetProject = targetProject;
        }

        internal static readonly CultureInfo Fi = CultureInfo.InvariantCulture;

        /// <summary>Codes of the text lines a sounding may carry (SO_ALLCOMMON2.KEYTXT).</summary>
        internal static readonly string[] TextCodes = { "TX", "HM" };

        /// <summary>Value columns of a type's measurement table (SO_COLS_DEF in CORDER, without its keys); the depth only when none is defined.</summary>
        internal static List<string> MeasureColumns(SoundingTypeSelector sts, string key)
        {
            List<string> cols = new List<string>();
            DataTable defs = sts.DataSet.Tables["SO_COLS_DEF"];
            string table;
            if (defs != null && sts.Measurements.TryGetValue(key, out table))
            {
                foreach (DataRow r in defs.Select("SO_TYPE = '" + table.Replace("'", "''") + "'", "CORDER ASC"))
                {
                    string c = r["SO_COLUMN"].ToString();
                    if (c != "KEYID" && c != "TTKEYID")
                    {
                        cols.Add(c);
                    }
                }
            }
            if (cols.Count == 0)
            {
                cols.Add("SYVYYS");
            }
            return cols;
        }

        /// <summary>The column of a sounding table that keeps its end code (the SO_COLS_DEF column of code set PAATTYMISTAPA), null for none.</summary>
        internal static string EndTypeColumn(SoundingTypeSelector sts, string table)
        {
            DataRow[] rows = sts.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + table.Replace("'", "''") + "' and CODETABLE = 'PAATTYMISTAPA'");
            return rows.Length > 0 ? rows[0]["SO_COLUMN"].ToString() : null;
        }

        internal static string[] Words(string line)
        {
            return line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public InternalDatabase ReadEverything()
        {
            InternalDatabase idb = new InternalDatabase();
            idb.TargetProject = targetProject;
            string[] loc = null;
            IdbLocationRowPacket current = null;
            double lastDepth = double.NaN;
            List<string> cols = null;
            DataTable measures = null;
            foreach (string raw in lines.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] w = Words(line);
                switch (w[0].ToUpperInvariant())
                {
                    case "FO":
                        break;
                    case "KJ":
                        idb.CoordinateSystemName = w.Length > 1 ? w[1] : "";
                        idb.HeightSystemName = w.Length > 2 ? w[2] : "";
                        break;
                    case "XY":
                        loc = w;
                        break;
                    case "TT":
                        {
                            if (loc == null)
                            {
                                throw new TransferFileReaderException("Tutkimus ilman sijaintia: " + line);
                            }
                            string key = w.Length > 1 ? w[1].ToLower() : "";
                            InternalDatabase.AllCommonRow ac = idb.AllCommon.NewRow();
                            ac["TTLAJI"] = key.ToUpper();
                            ac["XKOORD"] = loc.Length > 1 ? loc[1] : "";
                            ac["YKOORD"] = loc.Length > 2 ? loc[2] : "";
                            ac["ZKOORD"] = loc.Length > 3 ? loc[3] : "";
                            ac["PTUNNUS"] = UsePtunnus2AsPrimary && loc.Length > 5 ? loc[5] : (loc.Length > 4 ? loc[4] : "");
                            DateTime d;
                            if (w.Length < 3 || !DateTime.TryParseExact(w[2], "dd.MM.yyyy", Fi, DateTimeStyles.None, out d))
                            {
                                d = missingDate;
                            }
                            ac["TUTKPVM"] = d.ToString("dd.MM.yyyy", Fi);
                            ac["LAHDETYO"] = w.Length > 3 ? w[3] : missingWorkNumber;
                            if (w.Length > 4)
                            {
                                ac.ML_NIMI = w[4];
                            }
                            idb.AllCommon.Rows.Add(ac);
                            current = new IdbLocationRowPacket(ac, key);
                            if (!sts.Soundings.ContainsKey(key))
                            {
                                current.RowError = "Tuntematon tutkimustapa: " + key;
                                current.SelectedForTransfer = false;
                            }
                            DataTable st = idb.GetTable(key.ToUpper() + "_SOUNDING", new string[] { "TUTKPVM", "LAHDETYO", "SNR", "PTUNNUS" });
                            current.SoundingRow = st.Rows.Add(ac.ID, ac["TUTKPVM"], ac["LAHDETYO"], "-1", ac["PTUNNUS"]);
                            idb.LocationRowPackets.Add(current);
                            lastDepth = double.NaN;
                            cols = MeasureColumns(sts, key);
                            measures = idb.GetTable(key.ToUpper() + "_MEASURE", cols);
                        }
                        break;
                    case "-1":
                        if (current != null && w.Length > 1)
                        {
                            current.AllCommonRow["ENDTYPE"] = w[1];
                        }
                        current = null;
                        break;
                    case "TX":
                    case "HM":
                        {
                            if (current == null)
                            {
                                throw new TransferFileReaderException("Tekstirivi ilman tutkimusta: " + line);
                            }
                            DataRow t = idb.GetTable("SO_ALLCOMMON2", new string[] { "KEYTXT", "TEXTROW", "SORDER" })
                                .Rows.Add(current.AllCommonRow.ID, w[0].ToUpperInvariant(), line.Substring(w[0].Length).Trim(), current.TextRows.Count + 1);
                            current.TextRows.Add(t);
                        }
                        break;
                    default:
                        {
                            if (current == null)
                            {
                                throw new TransferFileReaderException("Mittausrivi ilman tutkimusta: " + line);
                            }
                            DataRow r = measures.NewRow();
                            r["ALLCOMMON_ID"] = current.AllCommonRow.ID;
                            for (int i = 0; i < cols.Count && i < w.Length; i++)
                            {
                                if (w[i] != "-")
                                {
                                    r[cols[i]] = w[i];
                                }
                            }
                            // only a depth column is checked for its numbers and repeats
                            double depth = double.NaN;
                            if (cols[0] == "SYVYYS" && !double.TryParse(w[0], NumberStyles.Float, Fi, out depth))
                            {
                                r.RowError = "Virheellinen syvyys: " + w[0];
                            }
                            else if (cols[0] == "SYVYYS" && depth == lastDepth && !AllowDuplicateDepths)
                            {
                                r.RowError = "Toistuva syvyys: " + w[0];
                            }
                            lastDepth = depth;
                            measures.Rows.Add(r);
                            current.MeasurementRows.Add(r);
                            if (r.RowError != "")
                            {
                                current.RowError = string.IsNullOrEmpty(current.RowError) ? r.RowError : current.RowError + "\n" + r.RowError;
                            }
                        }
                        break;
                }
            }
            return idb;
        }
    }
}

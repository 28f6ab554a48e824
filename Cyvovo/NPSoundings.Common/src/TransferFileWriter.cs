/*
 * Reads soundings of the database into an InternalDatabase and writes them as line-based Infra
 * transfer text. StartTransfer walks the given locations and types and builds one packet per
 * sounding row, with its common row, sounding row, measurement rows and text rows, all as text.
 * WriteInfraFile puts a header and every packet into one file, and WriteSingleInfraFiles puts a
 * header and a single packet into each file it creates. Both writers share WriteHeader,
 * WritePacket and Word, so every file has the same FO/KJ header and the same XY, TT, text,
 * measurement and -1 line layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using MWA.Progress;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Writes soundings of the database to Infra transfer files (format: see TransferFileReader):
    /// StartTransfer reads the soundings into an InternalDatabase, WriteInfraFile writes them in
    /// the current format version of the selector's InfraTransferMap.
    /// </summary>
    public class TransferFileWriter
    {
        /// <summary>Progress of a write: sounding cur of total is next; false stops it.</summary>
        public delegate bool OutputWriterWriteOutProgressEventDelegate(int cur, int total);

        /// <summary>
        /// The soundings of the given types at the locations snrs of project; null when the user
        /// aborted through callback.
        /// </summary>
        public InternalDatabase StartTransfer(string project, List<string> snrs, List<string> types, SoundingTypeSelector sts, IProgressCallback callback)
        {
            InternalDatabase idb = new InternalDatabase();
            idb.TargetProject = project;
            if (callback != null)
            {
                // The progress range counts locations, not soundings.
                callback.Begin(0, snrs.Count);
            }
            for (int i = 0; i < snrs.Count; i++)
            {
                if (callback != null)
                {
                    // The abort check comes before each location, so a partly filled database is
                    // discarded and callers must handle a null result.
                    if (callback.IsAborting)
                    {
                        return null;
                    }
                    callback.StepTo(i);
                }
                object snr = snrs[i];
                DataSet loc = sts.OracleLink.SelectWithValues("select PTUNNUS, XKOORD, YKOORD, ZKOORD from SO_LOCATION where PROJEKTI = :p0 and SNR = :p1",
                    "SO_LOCATION", project, snr);
                // A location missing from the project yields no packet and no error.
                if (loc.Tables.Count == 0 || loc.Tables[0].Rows.Count == 0)
                {
                    continue;
                }
                DataRow l = loc.Tables[0].Rows[0];
                foreach (string type in types)
                {
                    string soundingTable;
                    // Types without a sounding table in the selector are skipped quietly.
                    if (!sts.Soundings.TryGetValue(type, out soundingTable))
                    {
                        continue;
                    }
                    DataSet s = DataBaseOperations.GetSoundingDataSet(project, snrs[i], type, sts);
                    if (!s.Tables.Contains(soundingTable))
                    {
                        continue;
                    }
                    string endType = TransferFileReader.EndTypeColumn(sts, soundingTable);
                    string measureTable = sts.Measurements[type];
                    List<string> cols = TransferFileReader.MeasureColumns(sts, type);
                    DataTable mt = idb.GetTable(measureTable, cols);
                    // Measurement rows sort by this column and then KEYID; with an empty order
                    // column, "KEYID" alone is used, and with "SYVYYS" the sort is "SYVYYS,
                    // KEYID".
                    string order = sts.GetOrderByColumn(measureTable);
                    foreach (DataRow sr in s.Tables[soundingTable].Rows)
                    {
                        // The key goes unquoted into the Select filters below, so it is the
                        // numeric text of TTKEYID.
                        string key = Convert.ToString(sr["TTKEYID"], CultureInfo.InvariantCulture);
                        // the date and work number are the sounding's own where its table keeps them, else its SO_ALLCOMMON row's
                        DataRow[] common = s.Tables.Contains("SO_ALLCOMMON") ? s.Tables["SO_ALLCOMMON"].Select("KEYID = " + key) : new DataRow[0];
                        DataRow cr = common.Length > 0 ? common[0] : null;
                        object date = First(sr, cr, "TUTKPVM");
                        // The work number falls back in order: the sounding row's LAHDETYO, then
                        // the SO_ALLCOMMON row's LAHDETYO, then that row's TYONUMERO. The call
                        // First(cr, null, …) looks at cr only.
                        object work = First(sr, cr, "LAHDETYO") ?? First(cr, null, "TYONUMERO");
                        InternalDatabase.AllCommonRow ac = idb.AllCommon.NewRow();
                        ac["TTLAJI"] = type.ToUpper();
                        ac["PTUNNUS"] = l["PTUNNUS"].ToString();
                        ac["XKOORD"] = Convert.ToString(l["XKOORD"], CultureInfo.InvariantCulture);
                        ac["YKOORD"] = Convert.ToString(l["YKOORD"], CultureInfo.InvariantCulture);
                        ac["ZKOORD"] = Convert.ToString(l["ZKOORD"], CultureInfo.InvariantCulture);
                        // The date is written as dd.MM.yyyy because the reader parses that format.
                        // A missing date becomes "", which Word writes as "-", and on reading the
                        // reader replaces it with its missingDate.
                        ac["TUTKPVM"] = date != null ? Convert.ToDateTime(date).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : "";
                        ac["LAHDETYO"] = Convert.ToString(work);
                        // An end code is kept only when the sounding table has a column of code
                        // set PAATTYMISTAPA and that column has a value. Otherwise ENDTYPE stays
                        // null and the "-1" line carries no code.
                        if (endType != null && sr.Table.Columns.Contains(endType) && !sr.IsNull(endType))
                        {
                            ac["ENDTYPE"] = sr[endType].ToString();
                        }
                        idb.AllCommon.Rows.Add(ac);
                        IdbLocationRowPacket rp = new IdbLocationRowPacket(ac, type);
                        // The packet keeps the location it came from.
                        rp.CheckedSnr = snrs[i];
                        // This sounding row has the same column layout as the reader's, keyed by
                        // the new common row's ID.
                        rp.SoundingRow = idb.GetTable(soundingTable, new string[] { "TUTKPVM", "LAHDETYO", "SNR", "PTUNNUS" })
                            .Rows.Add(ac.ID, ac["TUTKPVM"], ac["LAHDETYO"], snrs[i], ac["PTUNNUS"]);
                        if (s.Tables.Contains(measureTable))
                        {
                            // Only the measurement rows of this sounding, matched by TTKEYID, are
                            // taken.
                            foreach (DataRow dbRow in s.Tables[measureTable].Select("TTKEYID = " + key, (order != "" ? order + ", " : "") + "KEYID"))
                            {
                                DataRow r = mt.NewRow();
                                r["ALLCOMMON_ID"] = ac.ID;
                                foreach (string c in cols)
                                {
                                    if (dbRow.Table.Columns.Contains(c) && !dbRow.IsNull(c))
                                    {
                                        // Dates become dd.MM.yyyy and other values use the
                                        // invariant culture, so decimals are written with '.' as
                                        // the reader expects.
                                        r[c] = dbRow[c] is DateTime ? ((DateTime)dbRow[c]).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture)
                                            : Convert.ToString(dbRow[c], CultureInfo.InvariantCulture);
                                    }
                                }
                                mt.Rows.Add(r);
                                rp.MeasurementRows.Add(r);
                            }
                        }
                        if (s.Tables.Contains("SO_ALLCOMMON2"))
                        {
                            DataTable tt = idb.GetTable("SO_ALLCOMMON2", new string[] { "KEYTXT", "TEXTROW", "SORDER" });
                            foreach (DataRow t in s.Tables["SO_ALLCOMMON2"].Select("KEYID = " + key, "SORDER, ID"))
                            {
                                // SORDER is renumbered 1, 2, 3… by the sorted position, replacing
                                // the database's own values.
                                rp.TextRows.Add(tt.Rows.Add(ac.ID, t["KEYTXT"].ToString(), t["TEXTROW"].ToString(), rp.TextRows.Count + 1));
                            }
                        }
                        idb.LocationRowPackets.Add(rp);
                    }
                }
            }
            // The packets are reindexed for the same format version that WriteHeader writes into
            // the FO line.
            idb.ReIndexSupportedInSelectedInfraVersion(sts.InfraTransferMap.CurrentInfraVersion);
            return idb;
        }

        /// <summary>The value of column in the first of the rows that has it, null for none.</summary>
        private static object First(DataRow a, DataRow b, string column)
        {
            // Row a is checked before row b, and null rows or null values are skipped.
            foreach (DataRow r in new DataRow[] { a, b })
            {
                if (r != null && r.Table.Columns.Contains(column) && !r.IsNull(column))
                {
                    return r[column];
                }
            }
            return null;
        }

        /// <summary>The files' encoding: the system's, without the byte-order mark Mono's UTF-8 default writes.</summary>
        private static readonly Encoding FileEncoding = Encoding.Default is UTF8Encoding ? new UTF8Encoding(false) : Encoding.Default;

        /// <summary>Writes packets into one file; the number of packets written.</summary>
        public static int WriteInfraFile(InternalDatabase idb, List<IdbLocationRowPacket> packets, string fileName, SoundingTypeSelector sts, OutputWriterWriteOutProgressEventDelegate progress)
        {
            // An existing file is overwritten.
            using (StreamWriter w = new StreamWriter(fileName, false, FileEncoding))
            {
                WriteHeader(w, idb, sts);
                for (int i = 0; i < packets.Count; i++)
                {
                    // When progress returns false, the count written so far is returned. The using
                    // block still closes the file, so the header and the first i packets stay in
                    // it.
                    if (progress != null && !progress(i, packets.Count))
                    {
                        return i;
                    }
                    WritePacket(w, packets[i], sts);
                }
            }
            return packets.Count;
        }

        /// <summary>Writes each packet into a file of its own, named ptunnus_type.npinf (ptunnus_type_2.npinf and on for
        /// a further sounding of the type at the point), in the folder outputFilename (or the folder of the file
        /// outputFilename); the number of packets written.</summary>
        public static int WriteSingleInfraFiles(InternalDatabase idb, List<IdbLocationRowPacket> packets, string outputFilename, SoundingTypeSelector sts, OutputWriterWriteOutProgressEventDelegate progress)
        {
            // An existing folder is used as given; any other path means its parent folder.
            string dir = Directory.Exists(outputFilename) ? outputFilename : Path.GetDirectoryName(Path.GetFullPath(outputFilename));
            HashSet<string> names = new HashSet<string>();
            for (int i = 0; i < packets.Count; i++)
            {
                if (progress != null && !progress(i, packets.Count))
                {
                    return i;
                }
                IdbLocationRowPacket rp = packets[i];
                // A point id of P1 and a type of cpt give the name "P1_CPT".
                string name = rp.AllCommonRow["PTUNNUS"] + "_" + rp.InspectionType.ToUpper();
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    name = name.Replace(c, '_');
                }
                string file = name;
                // Names repeat within one call as P1_CPT, P1_CPT_2, P1_CPT_3. This set only tracks
                // names from this call, so a file already on disk with the same name is
                // overwritten.
                for (int n = 2; !names.Add(file); n++)
                {
                    file = name + "_" + n;
                }
                using (StreamWriter w = new StreamWriter(Path.Combine(dir, file + ".npinf"), false, FileEncoding))
                {
                    WriteHeader(w, idb, sts);
                    WritePacket(w, rp, sts);
                }
            }
            return packets.Count;
        }

        private static string Word(object o)
        {
            string s = Convert.ToString(o, CultureInfo.InvariantCulture).Trim();
            // Null or DBNull converts to "", which becomes "-". Spaces turn into '_' so that each
            // value stays a single word, because the reader splits lines on spaces and tabs.
            return s == "" ? "-" : s.Replace(' ', '_');
        }

        private static void WriteHeader(StreamWriter w, InternalDatabase idb, SoundingTypeSelector sts)
        {
            // The version is written like "2.1", from VersionToString.
            w.WriteLine("FO " + TransferFileDataLink.VersionToString(sts.InfraTransferMap.CurrentInfraVersion) + " " + Word(idb.ProgramName));
            w.WriteLine("KJ " + Word(idb.CoordinateSystemName) + " " + Word(idb.HeightSystemName));
        }

        private static void WritePacket(StreamWriter w, IdbLocationRowPacket rp, SoundingTypeSelector sts)
        {
            DataRow ac = rp.AllCommonRow;
            // Only four words are written after XY, so the reader's optional second point id is
            // never filled.
            w.WriteLine("XY " + Word(ac["XKOORD"]) + " " + Word(ac["YKOORD"]) + " " + Word(ac["ZKOORD"]) + " " + Word(ac["PTUNNUS"]));
            // Combination parts share the single XY line; the reader starts each TT that follows a
            // -1 as a new sounding at the same location.
            for (IdbLocationRowPacket part = rp; part != null; part = part.NextCombiDrilling)
            {
                DataRow pa = part.AllCommonRow;
                w.WriteLine("TT " + part.InspectionType.ToUpper() + " " + Word(pa["TUTKPVM"]) + " " + Word(pa["LAHDETYO"])
                    + (part.AllCommonRow.IsML_NIMINull() ? "" : " " + Word(part.AllCommonRow.ML_NIMI)));
                foreach (DataRow t in part.TextRows)
                {
                    string code = t["KEYTXT"].ToString().ToUpperInvariant();
                    // A text code other than TX or HM is written as TX. Line breaks are flattened
                    // so the text stays on one line.
                    w.WriteLine((Array.IndexOf(TransferFileReader.TextCodes, code) >= 0 ? code : "TX") + " " + t["TEXTROW"].ToString().Replace('\n', ' '));
                }
                List<string> cols = TransferFileReader.MeasureColumns(sts, part.InspectionType);
                foreach (DataRow m in part.MeasurementRows)
                {
                    List<string> values = new List<string>();
                    foreach (string c in cols)
                    {
                        values.Add(m.Table.Columns.Contains(c) ? Word(m[c]) : "-");
                    }
                    // Trailing "-" values are dropped, but at least one value is kept. For example
                    // "1.5 - 3 - -" becomes "1.5 - 3". The reader fills columns by position, so
                    // the dropped columns simply stay empty.
                    while (values.Count > 1 && values[values.Count - 1] == "-")
                    {
                        values.RemoveAt(values.Count - 1);
                    }
                    w.WriteLine(string.Join(" ", values.ToArray()));
                }
                // Every part ends with its own "-1" line, followed by its end code when one is
                // set.
                w.WriteLine("-1" + (pa.IsNull("ENDTYPE") ? "" : " " + Word(pa["ENDTYPE"])));
            }
        }
    }
}

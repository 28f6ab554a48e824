/*
 * Holds one transfer in memory as a DataSet: a typed ALLCOMMON table gives each sounding an
 * auto-numbered ID, and other tables point back to it through an ALLCOMMON_ID column.
 * IdbLocationRowPacket objects group, for each ALLCOMMON row, its sounding, measurement and text
 * rows, and the packet list is what the selection, support and existence filters work on. ReadXml
 * loads a saved set and rebuilds the packets, chaining combination soundings through COMBI_OF so
 * that only their first parts stay in the list. Packets become InfraTransferDataTable rows for
 * display, and RowId links each row back to its packet.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// The soundings of one transfer: table ALLCOMMON holds one row per sounding (the location and
    /// its common data: date, work number, end code ENDTYPE), SO_ALLCOMMON2 its text lines, the tables named after the database tables (PA_SOUNDING, PA_MEASURE, ...)
    /// hold the sounding and measurement rows; LocationRowPackets ties them together.
    /// </summary>
    public class InternalDatabase : DataSet
    {
        public static string ProgramVersion = "1.0";

        public string CoordinateSystemName = "";
        public string HeightSystemName = "";
        public string ProgramName = "";
        public string TargetProject = "";
        /// <summary>
        /// After ReadXml this holds top-level packets only; combination parts hang off their first
        /// part's NextCombiDrilling chain.
        /// </summary>
        public List<IdbLocationRowPacket> LocationRowPackets = new List<IdbLocationRowPacket>();

        public InternalDatabase()
        {
            DataSetName = "InternalDatabase";
            // ALLCOMMON exists from the start; the other tables are created through GetTable.
            Tables.Add(new AllCommonDataTable());
        }

        public AllCommonDataTable AllCommon
        {
            get { return (AllCommonDataTable)Tables["ALLCOMMON"]; }
        }

        /// <summary>Table name, with the columns given, created when missing.</summary>
        internal DataTable GetTable(string name, IEnumerable<string> columns)
        {
            // The collection's indexer returns null for an unknown name, and that null is what
            // triggers creating the table.
            DataTable t = Tables[name];
            if (t == null)
            {
                t = Tables.Add(name);
                // Each new table gets the ALLCOMMON_ID link column first; ReadXml uses it to
                // assign rows to packets.
                t.Columns.Add("ALLCOMMON_ID", typeof(int));
            }
            // Missing columns are added as string columns while existing ones keep their type, so
            // repeated calls can add columns but never drop any.
            foreach (string c in columns)
            {
                if (!t.Columns.Contains(c))
                {
                    t.Columns.Add(c);
                }
            }
            return t;
        }

        /// <summary>Reads a saved transfer (the DataSet's XML) and rebuilds the packets from it.</summary>
        public new void ReadXml(string fileName)
        {
            Clear();
            base.ReadXml(fileName, XmlReadMode.ReadSchema);
            // Packets are rebuilt from scratch from the loaded rows.
            LocationRowPackets.Clear();
            // Maps an ALLCOMMON ID to its packet so that rows of the other tables can find their
            // owner; a repeated ID would replace the earlier packet.
            Dictionary<int, IdbLocationRowPacket> byId = new Dictionary<int, IdbLocationRowPacket>();
            foreach (AllCommonRow ac in AllCommon.Rows)
            {
                // The type code is lower-cased to match the label keys and Infra10Types.
                IdbLocationRowPacket rp = new IdbLocationRowPacket(ac, ac["TTLAJI"].ToString().ToLower());
                byId[ac.ID] = rp;
            }
            foreach (DataTable t in Tables)
            {
                // Tables without the link column are skipped, and ALLCOMMON itself is skipped by
                // reference.
                if (t == AllCommon || !t.Columns.Contains("ALLCOMMON_ID"))
                {
                    continue;
                }
                foreach (DataRow r in t.Rows)
                {
                    IdbLocationRowPacket rp;
                    // Rows whose ALLCOMMON_ID matches no common row are left out of every packet.
                    if (!byId.TryGetValue(Convert.ToInt32(r["ALLCOMMON_ID"]), out rp))
                    {
                        continue;
                    }
                    // The table name decides the row's role: a *_SOUNDING table gives the sounding
                    // row (a later one replaces an earlier one), SO_ALLCOMMON2 gives text lines,
                    // and any other linked table gives measurements.
                    if (t.TableName.EndsWith("_SOUNDING"))
                    {
                        rp.SoundingRow = r;
                    }
                    else if (t.TableName == "SO_ALLCOMMON2")
                    {
                        rp.TextRows.Add(r);
                    }
                    else
                    {
                        rp.MeasurementRows.Add(r);
                    }
                }
            }
            // Chaining runs only after every row is assigned, visiting common rows in table order.
            foreach (AllCommonRow ac in AllCommon.Rows)
            {
                IdbLocationRowPacket rp = byId[ac.ID];
                if (!ac.IsNull("COMBI_OF"))
                {
                    // COMBI_OF names the first part; walking to the end of the chain appends this
                    // part after those already linked, so parts 2 and 3 of sounding 1 give 1 → 2 →
                    // 3.
                    IdbLocationRowPacket first = byId[Convert.ToInt32(ac["COMBI_OF"])];
                    while (first.NextCombiDrilling != null)
                    {
                        first = first.NextCombiDrilling;
                    }
                    first.NextCombiDrilling = rp;
                }
                else
                {
                    // Only packets without COMBI_OF enter the top-level list.
                    LocationRowPackets.Add(rp);
                }
            }
        }

        /// <summary>Marks the packets whose type the current Infra version cannot carry (type codes of version 1.0 are the first five).</summary>
        public void ReIndexSupportedInSelectedInfraVersion(TransferFileDataLink.InfraVersion version)
        {
            foreach (IdbLocationRowPacket rp in LocationRowPackets)
            {
                // Under every version other than inf10 all types pass; under inf10 only a type
                // found in Infra10Types passes.
                rp.SupportedInSelectedInfraVersion = version != TransferFileDataLink.InfraVersion.inf10
                    || Array.IndexOf(Infra10Types, rp.InspectionType) >= 0;
            }
        }

        /// <summary>
        /// Compared by exact match, so entries must be lower case like InspectionType.
        /// </summary>
        private static readonly string[] Infra10Types = { "pa", "pt", "si", "ts", "ta", "he", "tr", "po", "ne", "no" };

        /// <summary>Packets selected for transfer that have no error and whose type is supported; with
        /// allowExisting also those whose sounding exists in the database already.</summary>
        public List<IdbLocationRowPacket> GetIdbLocationRowPacketsToBeTransferred(bool allowExisting = false)
        {
            List<IdbLocationRowPacket> l = new List<IdbLocationRowPacket>();
            foreach (IdbLocationRowPacket rp in LocationRowPackets)
            {
                // All must hold: selected, supported and without error text, and unless
                // allowExisting is set, not known to exist; an unchecked (null) existence counts
                // as not existing.
                if (rp.SelectedForTransfer && rp.SupportedInSelectedInfraVersion && string.IsNullOrEmpty(rp.RowError)
                    && (allowExisting || rp.CheckedInspectionAlreadyExists != true))
                {
                    l.Add(rp);
                }
            }
            return l;
        }

        /// <summary>Packets selected for transfer that the database check found there already.</summary>
        public List<IdbLocationRowPacket> GetIdbLocationRowPacketsThatExistsInDatabase(bool allowExisting = false)
        {
            List<IdbLocationRowPacket> l = new List<IdbLocationRowPacket>();
            // With allowExisting, existing soundings are transferred too, so none are reported as
            // existing.
            if (allowExisting)
            {
                return l;
            }
            foreach (IdbLocationRowPacket rp in LocationRowPackets)
            {
                // Comparing with true excludes both false and the unchecked null.
                if (rp.SelectedForTransfer && rp.CheckedInspectionAlreadyExists == true)
                {
                    l.Add(rp);
                }
            }
            return l;
        }

        public InfraTransferDataTable LocationRowPacketsAsDataTable
        {
            get { return LocationRowPacketsToDataTable(LocationRowPackets, true); }
        }

        public InfraTransferDataTable ExistingLocationRowPacketsAsDataTable
        {
            get { return LocationRowPacketsToDataTable(GetIdbLocationRowPacketsThatExistsInDatabase(), true); }
        }

        public InfraTransferDataTable UnsupportedLocationRowPacketsAsDataTable
        {
            // Unsupported packets are listed whether or not they are selected.
            get { return LocationRowPacketsToDataTable(LocationRowPackets.FindAll(delegate(IdbLocationRowPacket rp) { return !rp.SupportedInSelectedInfraVersion; }), true); }
        }

        /// <summary>One row per packet (RowId is its index in LocationRowPackets); withErrors copies
        /// the packet's error to the row.</summary>
        public InfraTransferDataTable LocationRowPacketsToDataTable(List<IdbLocationRowPacket> packets, bool withErrors)
        {
            InfraTransferDataTable dt = new InfraTransferDataTable();
            foreach (IdbLocationRowPacket rp in packets)
            {
                DataRow r = dt.NewRow();
                // IndexOf looks each packet up in the full list, so RowId points into
                // LocationRowPackets even for filtered input; a packet not in that list gets -1.
                r["RowId"] = LocationRowPackets.IndexOf(rp);
                r["Selected"] = rp.SelectedForTransfer;
                r["InspectionType"] = rp.InspectionType;
                r["PTUNNUS"] = rp.AllCommonRow["PTUNNUS"];
                // The int column converts the CheckedSnr text, so the default "-1" becomes -1.
                r["SNR"] = rp.CheckedSnr;
                r["XKOORD"] = rp.AllCommonRow["XKOORD"];
                r["YKOORD"] = rp.AllCommonRow["YKOORD"];
                r["ZKOORD"] = rp.AllCommonRow["ZKOORD"];
                r["TUTKPVM"] = rp.AllCommonRow["TUTKPVM"];
                r["LAHDETYO"] = rp.AllCommonRow["LAHDETYO"];
                r["EndType"] = rp.AllCommonRow["ENDTYPE"];
                // RowError feeds a grid's error marker, while DetailedError puts the same text in
                // a visible column.
                if (withErrors && !string.IsNullOrEmpty(rp.RowError))
                {
                    r.RowError = rp.RowError;
                    r["DetailedError"] = rp.RowError;
                }
                dt.Rows.Add(r);
            }
            return dt;
        }

        /// <summary>The rows the transfer wizards show.</summary>
        public class InfraTransferDataTable : DataTable
        {
            public InfraTransferDataTable() : base("InfraTransfer")
            {
                Columns.Add("RowId", typeof(int));
                Columns.Add("Selected", typeof(bool));
                Columns.Add("InspectionType");
                Columns.Add("PTUNNUS");
                Columns.Add("SNR", typeof(int));
                Columns.Add("XKOORD");
                Columns.Add("YKOORD");
                Columns.Add("ZKOORD");
                Columns.Add("TUTKPVM");
                Columns.Add("LAHDETYO");
                Columns.Add("DetailedError");
                Columns.Add("EndType");
            }

            /// <summary>
            /// Lets Clone and Copy return this type with its columns.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new InfraTransferDataTable();
            }
        }

        /// <summary>One row per sounding: its location and common data.</summary>
        public class AllCommonDataTable : DataTable
        {
            public AllCommonDataTable() : base("ALLCOMMON")
            {
                DataColumn id = Columns.Add("ID", typeof(int));
                // New rows are numbered from 0 in steps of 1; ALLCOMMON_ID and COMBI_OF refer to
                // these numbers.
                id.AutoIncrement = true;
                foreach (string c in new string[] { "TTLAJI", "PTUNNUS", "XKOORD", "YKOORD", "ZKOORD", "TUTKPVM", "LAHDETYO", "ML_NIMI", "ENDTYPE" })
                {
                    Columns.Add(c);
                }
                // Typed int so it can hold another row's ID, or null for a first or single part.
                Columns.Add("COMBI_OF", typeof(int));
            }

            protected override DataTable CreateInstance()
            {
                return new AllCommonDataTable();
            }

            /// <summary>
            /// Together with NewRowFromBuilder this makes every row of the table an AllCommonRow,
            /// which ReadXml's typed loops rely on.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(AllCommonRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AllCommonRow(builder);
            }

            /// <summary>
            /// Hides DataTable.NewRow for callers holding the typed table, returning the typed row
            /// without a cast.
            /// </summary>
            public new AllCommonRow NewRow()
            {
                return (AllCommonRow)base.NewRow();
            }
        }

        public class AllCommonRow : DataRow
        {
            internal AllCommonRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID
            {
                // Unboxes directly, relying on the ID column being int.
                get { return (int)this["ID"]; }
            }

            public string ML_NIMI
            {
                // Casting a null value throws, so IsML_NIMINull should be checked first.
                get { return (string)this["ML_NIMI"]; }
                set { this["ML_NIMI"] = value; }
            }

            public bool IsML_NIMINull()
            {
                return IsNull("ML_NIMI");
            }
        }
    }

    /// <summary>One sounding of a transfer: its common row, its sounding row, measurement rows and
    /// text rows (SO_ALLCOMMON2: KEYTXT, TEXTROW, SORDER), and what the checks found; a combination sounding chains its further parts in NextCombiDrilling.</summary>
    public class IdbLocationRowPacket
    {
        public InternalDatabase.AllCommonRow AllCommonRow;
        public DataRow SoundingRow;
        public List<DataRow> MeasurementRows = new List<DataRow>();
        public List<DataRow> TextRows = new List<DataRow>();
        /// <summary>
        /// The next part of a combination sounding; null ends the chain.
        /// </summary>
        public IdbLocationRowPacket NextCombiDrilling;
        /// <summary>Type key (lower case code) as in SoundingTypeSelector.Labels.</summary>
        public string InspectionType;
        public string RowError = "";
        /// <summary>
        /// Stays null until checked against the database; the filters treat only true as existing.
        /// </summary>
        public bool? CheckedInspectionAlreadyExists;
        /// <summary>
        /// Text with a default of "-1", copied into the SNR column of the display table.
        /// </summary>
        public string CheckedSnr = "-1";
        /// <summary>
        /// Both flags start true, so a new packet is selected and supported until something clears
        /// them.
        /// </summary>
        public bool SelectedForTransfer = true;
        public bool SupportedInSelectedInfraVersion = true;

        public IdbLocationRowPacket(InternalDatabase.AllCommonRow allCommonRow, string inspectionType)
        {
            AllCommonRow = allCommonRow;
            InspectionType = inspectionType;
        }
    }
}

/*
 * A typed DataSet of three option tables, Diagram, Section and Map, each reached through a
 * property. OptionsTable builds a table's columns from three name lists: booleans default to
 * false, doubles to 0.0, and dates have no default, so a new row holds DBNull there. Each table
 * overrides NewRowFromBuilder so that NewRow yields its typed row class. The row's getters go
 * through B, D and T, which read a null column as false, 0.0 or DateTime.MinValue. The table and
 * column names are the element names in the DataSet's XML, so renaming one breaks reading of files
 * already saved.
 */
using System;
using System.Data;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Drawing options of the sounding diagrams, kept in an XML file: Diagram (what a diagram shows), Section
    /// (grid lines and the ground water graph's time limits) and Map (the map output). Each table holds one row.
    /// </summary>
    public class NpSOptionsDs : DataSet
    {
        /// <summary>
        /// The properties return these same instances, so they stay the objects held in Tables.
        /// </summary>
        private DiagramDataTable tableDiagram = new DiagramDataTable();
        private SectionDataTable tableSection = new SectionDataTable();
        private MapDataTable tableMap = new MapDataTable();

        public NpSOptionsDs()
        {
            DataSetName = "NpSOptionsDs";
            Tables.Add(tableDiagram);
            Tables.Add(tableSection);
            Tables.Add(tableMap);
        }

        public DiagramDataTable Diagram { get { return tableDiagram; } }
        public SectionDataTable Section { get { return tableSection; } }
        public MapDataTable Map { get { return tableMap; } }

        /// <summary>A table whose rows are of one row class.</summary>
        public abstract class OptionsTable<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Columns are added in this order: booleans, then numbers, then dates. Columns.Add
            /// returns the new column, so its DefaultValue can be set in the same statement.
            /// </summary>
            protected OptionsTable(string name, string[] boolColumns, string[] numberColumns, string[] dateColumns) : base(name)
            {
                foreach (string c in boolColumns)
                {
                    Columns.Add(c, typeof(bool)).DefaultValue = false;
                }
                foreach (string c in numberColumns)
                {
                    Columns.Add(c, typeof(double)).DefaultValue = 0.0;
                }
                foreach (string c in dateColumns)
                {
                    // No DefaultValue here, so a new row starts with DBNull in these columns.
                    Columns.Add(c, typeof(DateTime));
                }
            }

            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The cast holds for rows made by this table's NewRow. It throws InvalidCastException
            /// for a plain DataRow.
            /// </summary>
            public TRow this[int index] { get { return (TRow)Rows[index]; } }

            /// <summary>
            /// Tells DataTable which row class it holds, for example when it builds row arrays.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        /// <summary>A row with typed access to its columns.</summary>
        public class OptionsRow : DataRow
        {
            /// <summary>
            /// Internal, so rows outside this assembly come only from a table's NewRow, which
            /// passes the builder.
            /// </summary>
            internal OptionsRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Each getter unboxes with the column's own type, which the table's constructor set. A
            /// cast to any other type would throw.
            /// </summary>
            protected bool B(string c) { return !IsNull(c) && (bool)this[c]; }
            protected double D(string c) { return IsNull(c) ? 0.0 : (double)this[c]; }
            protected DateTime T(string c) { return IsNull(c) ? default(DateTime) : (DateTime)this[c]; }
        }

        public class DiagramDataTable : OptionsTable<DiagramRow>
        {
            /// <summary>
            /// Six boolean columns and no number or date columns. A new row shows nothing until its
            /// flags are set.
            /// </summary>
            public DiagramDataTable() : base("Diagram",
                new string[] { "SoilTypeBorder", "DistanceText", "LeftRightText", "EstimatedSoilTypes", "InterpretatedSoilTypes", "RemarkText" },
                new string[0], new string[0])
            {
            }

            public DiagramRow NewDiagramRow() { return (DiagramRow)NewRow(); }
            /// <summary>
            /// Only this table has an Add method; rows of the other tables go in through Rows.Add.
            /// </summary>
            public void AddDiagramRow(DiagramRow row) { Rows.Add(row); }
            /// <summary>
            /// Without this override, NewRow would build a plain DataRow and the cast in
            /// NewDiagramRow would fail.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiagramRow(builder); }
        }

        public class DiagramRow : OptionsRow
        {
            internal DiagramRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Getters read through B; setters write the column directly, which raises the row's
            /// change events and marks it as modified.
            /// </summary>
            public bool SoilTypeBorder { get { return B("SoilTypeBorder"); } set { this["SoilTypeBorder"] = value; } }
            public bool DistanceText { get { return B("DistanceText"); } set { this["DistanceText"] = value; } }
            public bool LeftRightText { get { return B("LeftRightText"); } set { this["LeftRightText"] = value; } }
            public bool EstimatedSoilTypes { get { return B("EstimatedSoilTypes"); } set { this["EstimatedSoilTypes"] = value; } }
            public bool InterpretatedSoilTypes { get { return B("InterpretatedSoilTypes"); } set { this["InterpretatedSoilTypes"] = value; } }
            public bool RemarkText { get { return B("RemarkText"); } set { this["RemarkText"] = value; } }
        }

        public class SectionDataTable : OptionsTable<SectionRow>
        {
            /// <summary>
            /// Two boolean columns, two double columns (grid steps) and two date columns (the time
            /// limits of the graph).
            /// </summary>
            public SectionDataTable() : base("Section",
                new string[] { "VerticalLines", "GWGraphTimeLimit" },
                new string[] { "HorLinesDistance", "VertLinesDistance" },
                new string[] { "BeginDate", "EndDate" })
            {
            }

            public SectionRow NewSectionRow() { return (SectionRow)NewRow(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SectionRow(builder); }
        }

        public class SectionRow : OptionsRow
        {
            internal SectionRow(DataRowBuilder rb) : base(rb) { }

            public bool VerticalLines { get { return B("VerticalLines"); } set { this["VerticalLines"] = value; } }
            public bool GWGraphTimeLimit { get { return B("GWGraphTimeLimit"); } set { this["GWGraphTimeLimit"] = value; } }
            /// <summary>Level step of the horizontal grid lines, metres.</summary>
            public double HorLinesDistance { get { return D("HorLinesDistance"); } set { this["HorLinesDistance"] = value; } }
            /// <summary>
            /// Reads 0.0 when unset, the same as when the value 0 is stored.
            /// </summary>
            public double VertLinesDistance { get { return D("VertLinesDistance"); } set { this["VertLinesDistance"] = value; } }
            /// <summary>
            /// An unset date reads as DateTime.MinValue, so the getter alone cannot tell it apart
            /// from that stored value.
            /// </summary>
            public DateTime BeginDate { get { return T("BeginDate"); } set { this["BeginDate"] = value; } }
            public DateTime EndDate { get { return T("EndDate"); } set { this["EndDate"] = value; } }
        }

        public class MapDataTable : OptionsTable<MapRow>
        {
            /// <summary>
            /// ProjOrWork is a double column. Its int property truncates toward zero, so a stored
            /// 1.9 reads as 1.
            /// </summary>
            public MapDataTable() : base("Map",
                new string[] { "Coordinates", "Samples", "GroundLevel", "TerminationLevel", "EstimatedSoilType", "TrialPitKK", "WorkAbove" },
                new string[] { "Scale", "ProjOrWork" },
                new string[0])
            {
            }

            public MapRow NewMapRow() { return (MapRow)NewRow(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MapRow(builder); }
        }

        public class MapRow : OptionsRow
        {
            internal MapRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Reads 0.0 until a value is set, so a caller that divides by the scale gets infinity
            /// or NaN.
            /// </summary>
            public double Scale { get { return D("Scale"); } set { this["Scale"] = value; } }
            public bool Coordinates { get { return B("Coordinates"); } set { this["Coordinates"] = value; } }
            public bool Samples { get { return B("Samples"); } set { this["Samples"] = value; } }
            /// <summary>1: the project's id beside each point, otherwise the work number.</summary>
            public int ProjOrWork { get { return (int)D("ProjOrWork"); } set { this["ProjOrWork"] = (double)value; } }
            public bool GroundLevel { get { return B("GroundLevel"); } set { this["GroundLevel"] = value; } }
            public bool TerminationLevel { get { return B("TerminationLevel"); } set { this["TerminationLevel"] = value; } }
            public bool EstimatedSoilType { get { return B("EstimatedSoilType"); } set { this["EstimatedSoilType"] = value; } }
            public bool TrialPitKK { get { return B("TrialPitKK"); } set { this["TrialPitKK"] = value; } }
            public bool WorkAbove { get { return B("WorkAbove"); } set { this["WorkAbove"] = value; } }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using ZedGraph;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>Points of one diagram line; a missing value is the point (date, -9999.99) with its remark as the tag.</summary>
    public class DiagramPointList : List<PointPair>
    {
        public PointPairList ToZedGraphPointPairList()
        {
            PointPairList ppl = new PointPairList();
            foreach (PointPair p in this)
            {
                ppl.Add(p);
            }
            return ppl;
        }
    }

    /// <summary>One line of a multi-line diagram: its legend label and its points.</summary>
    public class LineToDraw
    {
        public string label;
        public DiagramPointList pointList = new DiagramPointList();
    }

    /// <summary>Splits a table of timed measurements (water level, pore pressure, settlement) into diagram lines.</summary>
    public static class MultiLineDiagramHelper
    {
        public const double MissingValue = -9999.99;

        private static readonly string[] valueColumns = { "VEDENPINTA", "PAINE", "PAINUMA" };

        /// <summary>
        /// One line per measuring point: per depth (SYVYYS) when the table has dates and depths, otherwise per
        /// sounding (TTKEYID). X is the date (ZedGraph's XDate), Y the value; a row without a value becomes a
        /// MissingValue point tagged with its remark (KOMMENTTI). With a start level other than 0 the values are
        /// depths below it and Y is the level start - value. Lines are in the order of their first date, points by date.
        /// </summary>
        public static List<LineToDraw> GetOrderedGraph(DataTable table, double startToDig)
        {
            List<LineToDraw> lines = new List<LineToDraw>();
            if (table == null)
            {
                return lines;
            }
            string dateColumn = null;
            foreach (DataColumn c in table.Columns)
            {
                if (c.DataType == typeof(DateTime))
                {
                    dateColumn = c.ColumnName;
                    break;
                }
            }
            string valueColumn = null;
            foreach (string name in valueColumns)
            {
                if (table.Columns.Contains(name))
                {
                    valueColumn = name;
                    break;
                }
            }
            if (dateColumn == null || valueColumn == null)
            {
                return lines;
            }
            string groupColumn = table.Columns.Contains("SYVYYS") ? "SYVYYS" : (table.Columns.Contains("TTKEYID") ? "TTKEYID" : null);

            DataRow[] rows = table.Select("", dateColumn + " ASC");
            Dictionary<string, LineToDraw> byKey = new Dictionary<string, LineToDraw>();
            foreach (DataRow row in rows)
            {
                if (row.RowState == DataRowState.Deleted || row.IsNull(dateColumn))
                {
                    continue;
                }
                string key = groupColumn == null || row.IsNull(groupColumn) ? "" : row[groupColumn].ToString();
                LineToDraw line;
                if (!byKey.TryGetValue(key, out line))
                {
                    line = new LineToDraw();
                    line.label = groupColumn == "SYVYYS" ? key + " m" : key;
                    byKey[key] = line;
                    lines.Add(line);
                }
                double x = new XDate((DateTime)row[dateColumn]);
                PointPair p;
                if (row.IsNull(valueColumn))
                {
                    p = new PointPair(x, MissingValue);
                    p.Tag = table.Columns.Contains("KOMMENTTI") && !row.IsNull("KOMMENTTI") ? row["KOMMENTTI"].ToString() : null;
                }
                else
                {
                    double v = Convert.ToDouble(row[valueColumn]);
                    p = new PointPair(x, startToDig != 0.0 ? startToDig - v : v);
                }
                line.pointList.Add(p);
            }
            return lines;
        }
    }
}

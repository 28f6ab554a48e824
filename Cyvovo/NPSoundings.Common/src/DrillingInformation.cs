/*
 * Builds a read-only grid window listing the measurement rows of one transfer packet. The rows are
 * copied into a clone of their table without the ALLCOMMON_ID link column, and each copy keeps its
 * row error so the grid can show it. The caption uses the type's label from the selector and falls
 * back to the raw type text when there is none.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// Shows the measurement rows of one sounding of a transfer (with the rows' errors);
    /// NoMeteringException when it has none.
    /// </summary>
    public class DrillingInformation : Form
    {
        public DrillingInformation(IdbLocationRowPacket rowPacket, string serialnr, string inspType, string ptunnus, SoundingTypeSelector sts, Form owner)
        {
            // An empty packet throws before any window state is set, with the location id as the
            // message.
            if (rowPacket.MeasurementRows.Count == 0)
            {
                throw new NoMeteringException(ptunnus);
            }
            string label;
            // Labels are keyed by lower-case type codes, so the type is lowered before the lookup.
            if (!sts.Labels.TryGetValue(inspType.ToLower(), out label))
            {
                label = inspType;
            }
            Text = label + " " + ptunnus + " (" + serialnr + ")";
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(640, 480);
            // Clone copies only the schema, taken from the first row's table; every row is
            // expected to have the columns of that table.
            DataTable dt = rowPacket.MeasurementRows[0].Table.Clone();
            dt.Columns.Remove("ALLCOMMON_ID");
            foreach (DataRow r in rowPacket.MeasurementRows)
            {
                DataRow copy = dt.NewRow();
                foreach (DataColumn c in dt.Columns)
                {
                    // Columns are copied by name because the clone lacks ALLCOMMON_ID, so column
                    // positions of the two tables need not line up.
                    copy[c.ColumnName] = r[c.ColumnName];
                }
                copy.RowError = r.RowError;
                dt.Rows.Add(copy);
            }
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.DataSource = dt;
            Controls.Add(grid);
        }
    }
}

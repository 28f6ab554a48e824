/*
 * Hosts an editable grid of sounding rows: new rows are initialized through the shared data
 * handler, and DoFormatting, called after binding, caps two column widths and makes SORDER the
 * bound table's primary key.
 */
using System;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class SoundingTxControl : System.Windows.Forms.UserControl
    {
        public SoundingTxControl()
        {
            InitializeComponent();
        }

        private void gridViewSoundingTx_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // The dh field must be assigned before the first row is added.
            this.dh.dbAction.InitNewRowSoundingTx(sender, e);
        }

        public void DoFormatting()
        {
            if (this.gridViewSoundingTx.Columns.ColumnByFieldName("SORDER") != null)
                this.gridViewSoundingTx.Columns["SORDER"].MaxWidth = 75;
            if (this.gridViewSoundingTx.Columns.ColumnByFieldName("KEYTXT") != null)
                this.gridViewSoundingTx.Columns["KEYTXT"].MaxWidth = 50;

            System.Data.DataView dv = gridControlSoundingTx.DataSource as System.Data.DataView;
            // The name check stops repeated calls from adding the constraint twice; true makes
            // SORDER a primary key, so its values must be unique and non-null.
            if ((dv != null) && (dv.Table != null) && (!dv.Table.Constraints.Contains("SORDER")))
            {
                dv.Table.Constraints.Add("SORDER", dv.Table.Columns["SORDER"], true);
            }
        }
    }
}

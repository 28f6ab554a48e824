/*
 * Shows one laboratory sample's grain-size rows in a grid and plots them as a curve on a log-scale
 * chart. SelectGrainity binds the grid to the caller's dataset, filtered by LABOR, and redraws the
 * chart. When edit mode is on, the grid is rebound to a private copy of SO_GRANULARITY that has a
 * blank row for every configured mesh size. Each row change in that copy redraws the chart.
 * CopyChangesToRealDs merges the copy's edits back into the caller's dataset, and SelectGrainity
 * calls it first so that edits are flushed before another sample replaces the current one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Beldalio.NPSoundings.Common;
using ZedGraph;
using System.Drawing;
using GARNOTRO.Base.Drawing.UI;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class EditGrainity : UserControl
    {
        public DataSet SnrGrainities;
        private string project;
        private string labor;
        private bool editModeActive;
        public OracleLink ol;
        public DataHandler dh;
        /// <summary>
        /// Created once in the constructor and reused by every AxisChange call in UpdateDrawWindow.
        /// </summary>
        private Graphics g;
        /// <summary>
        /// realDs is the dataset passed to SelectGrainity; ds is either that same dataset or, in
        /// edit mode, the copy named "EditTimeDataSet".
        /// </summary>
        private DataSet realDs;
        private DataSet ds;

        public EditGrainity()
        {
            InitializeComponent();
            SnrGrainities = new DataSet();
            GraphPane pane = zedGraphControlEditGrainity.Graph.GraphPane;
            pane.Fill = new Fill(Color.White, Color.LightYellow, 45.0F);
            pane.BaseDimension = 10;
            // Sieve sizes cover several decades, so X is logarithmic; the Y range of -5 to 115
            // leaves room around 0–100 % for the reference lines and labels.
            pane.XAxis.Type = AxisType.Log;
            pane.TitleGap = 1;
            pane.XAxis.Scale.IsUseTenPower = false;
            pane.XAxis.Title.Text = "seulakoko (mm)";
            pane.YAxis.Title.Text = "läpäisevyys (%)";
            pane.YAxis.Scale.Min = -5;
            pane.YAxis.Scale.Max = 115;
            pane.Title.Text = "Rakeisuus";
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MinorGrid.IsVisible = true;
            g = zedGraphControlEditGrainity.CreateGraphics();
            pane.AxisChange(g);
            zedGraphControlEditGrainity.Invalidate();
        }

        /// <summary>
        /// Draws a labelled band for the range x1..x2, clipped to xmin..xmax. Example: the 0.006–2
        /// band with data from 0.1 to 10 becomes 0.1–2. When no point was plotted, xmin is
        /// double.MaxValue and xmax is double.MinValue, so every band returns early.
        /// </summary>
        public void AddLabelText(GraphPane myPane, double x1, double x2, string label, double xmin, double xmax)
        {
            if (xmin >= x2 || xmax <= x1)
            {
                // out of bounds
                return;
            }
            if (xmin > x1)
            {
                x1 = xmin;
            }
            if (xmax < x2)
            {
                x2 = xmax;
            }
            // X is in axis units and Y is a fraction of the chart height, so the band fills the
            // top 7 % of the chart at any zoom.
            BoxObj box = new BoxObj(x1, 0, x2 - x1, 7f / 100f, Color.Empty, Color.FromArgb(225, 245, 225));
            box.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            box.Location.AlignH = AlignH.Left;
            box.Location.AlignV = AlignV.Top;
            box.Border.IsVisible = true;
            box.ZOrder = ZOrder.C_BehindChartBorder;
            myPane.GraphObjList.Add(box);

            // A Y of 3.5 % is the vertical middle of the 7 % box, and AlignV.Center centres the
            // label on it.
            TextObj text = new TextObj(label, x1, 3.5f / 100f);
            text.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
            text.Location.AlignH = AlignH.Left;
            text.Location.AlignV = AlignV.Center;
            text.FontSpec.IsItalic = false;
            text.FontSpec.IsBold = false;
            text.FontSpec.Fill.IsVisible = false;
            text.FontSpec.Border.IsVisible = false;
            myPane.GraphObjList.Add(text);
        }

        public bool EditModeActive
        {
            get { return editModeActive; }
            // Sets editability and navigator visibility even when no data is bound. Turning edit
            // mode on swaps ds for the edit copy. Turning it off only refreshes the grid and
            // leaves ds as it is.
            set
            {
                editModeActive = value;
                gridViewEditGrainity.OptionsBehavior.Editable = editModeActive;
                gridControlEditGrainity.UseEmbeddedNavigator = editModeActive;
                if (ds == null || !ds.Tables.Contains("SO_GRANULARITY"))
                {
                    return;
                }
                if (editModeActive)
                {
                    SwitchToEditTimeDataSet();
                }
                gridControlEditGrainity.RefreshDataSource();
            }
        }

        /// <summary>
        /// Clone copies only the schema, and Merge then copies the SO_GRANULARITY rows. The new
        /// name is what CopyChangesToRealDs checks for before merging back.
        /// </summary>
        private void SwitchToEditTimeDataSet()
        {
            DataSet editTimeDs = ds.Clone();
            editTimeDs.DataSetName = "EditTimeDataSet";
            editTimeDs.Merge(ds.Tables["SO_GRANULARITY"]);
            ds = editTimeDs;

            // Placeholder IDs start at the current tick count and increase by one per row, so rows
            // added in one call never share an ID.
            long newId = DateTime.Now.Ticks;
            foreach (double meshSize in GetMeshSizes())
            {
                DataRow[] existingRows = ds.Tables["SO_GRANULARITY"].Select("labor = '" + labor + "' and seulakoko = " + NpConverter.DoubleToOracleString(meshSize));
                // A blank row is added only for mesh sizes this laboratory lacks, so existing
                // measurements are never duplicated. These rows stay in Added state with LAPAISY
                // null.
                if (existingRows.Length <= 0)
                {
                    DataRow newRow = ds.Tables["SO_GRANULARITY"].NewRow();
                    newRow["ID"] = newId++;
                    newRow["PROJEKTI"] = project;
                    newRow["LABOR"] = labor;
                    newRow["seulakoko"] = meshSize;
                    ds.Tables["SO_GRANULARITY"].Rows.Add(newRow);
                }
            }

            DataTable dt = ds.Tables["SO_GRANULARITY"];
            DataView dv = new DataView(ds.Tables["SO_GRANULARITY"]);
            dv.RowFilter = "labor = '" + labor + "'";

            // Column definitions for this table are ordered by CORDER and drive how the shared
            // handler builds and formats the grid columns.
            DataRow[] columnDefinitions = dh.soundingTypeSelector.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + dt.TableName + "'", "CORDER ASC");

            CurrentSoundingHandler.FillGridControl(columnDefinitions, dv, gridControlEditGrainity, dt.TableName, dh.soundingTypeSelector);
            CurrentSoundingHandler.FormatGridData(gridControlEditGrainity, gridViewEditGrainity, columnDefinitions, dh.soundingTypeSelector);
            gridViewEditGrainity.BestFitColumns();

            if (ds.Tables.Contains("SO_GRANULARITY"))
            {
                // Every row change in the edit copy, including a typed value, triggers
                // UpdateDrawWindow.
                ds.Tables["SO_GRANULARITY"].RowChanged += new DataRowChangeEventHandler(EditTimeDataSet_OnRowChanged);
            }
        }

        /// <summary>
        /// Looks up which code table the SEULAKOKO column uses, then parses each CODE in it into a
        /// mesh size. Indexing with [0] throws if SO_COLS_DEF has no such definition row.
        /// </summary>
        private List<double> GetMeshSizes()
        {
            List<double> meshSizes = new List<double>();
            string codeTable = dh.soundingTypeSelector.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = 'SO_GRANULARITY' and SO_COLUMN = 'SEULAKOKO'")[0]["CODETABLE"].ToString();
            DataRow[] codes = dh.soundingTypeSelector.DataSet.Tables["SO_COLS_DATA"].Select("SO_COLUMN = '" + codeTable + "'");
            foreach (DataRow code in codes)
            {
                meshSizes.Add(NpConverter.StringToDouble(code["CODE"].ToString(), true));
            }
            return meshSizes;
        }

        public void CopyChangesToRealDs()
        {
            if (ds != null && ds.DataSetName == "EditTimeDataSet")
            {
                // Added rows are merged only if LAPAISY has a value, so placeholder rows left
                // empty never reach the caller's dataset. Modified and deleted rows are merged
                // without a filter.
                realDs.Merge(ds.Tables["SO_GRANULARITY"].Select("lapaisy is not null", "", DataViewRowState.Added));
                realDs.Merge(ds.Tables["SO_GRANULARITY"].Select("", "", DataViewRowState.ModifiedCurrent));
                realDs.Merge(ds.Tables["SO_GRANULARITY"].Select("", "", DataViewRowState.Deleted));
            }
        }

        private void DeleteEmptyRows()
        {
            for (int i = 0; i < ds.Tables["SO_GRANULARITY"].Rows.Count; i++)
            {
                DataRow row = ds.Tables["SO_GRANULARITY"].Rows[i];
                // Fields of a row already in Deleted state cannot be read, so such rows are
                // skipped before IsNull is called.
                if (row.RowState != DataRowState.Deleted && row.IsNull("LAPAISY"))
                {
                    row.Delete();
                }
            }
        }

        public void SelectGrainity(string project, string labor, DataSet soundingDataSet, bool editModeActive)
        {
            // Runs before the fields are overwritten, so pending edits go into the previous
            // sample's dataset.
            CopyChangesToRealDs();
            this.project = project;
            this.labor = labor;
            realDs = soundingDataSet;
            ds = realDs;
            DataTable dt = ds.Tables["SO_GRANULARITY"];
            DataView dv = new DataView(ds.Tables["SO_GRANULARITY"]);
            dv.RowFilter = "labor = '" + labor + "'";

            DataRow[] columnDefinitions = dh.soundingTypeSelector.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + dt.TableName + "'", "CORDER ASC");

            CurrentSoundingHandler.FillGridControl(columnDefinitions, dv, gridControlEditGrainity, dt.TableName, dh.soundingTypeSelector);
            CurrentSoundingHandler.FormatGridData(gridControlEditGrainity, gridViewEditGrainity, columnDefinitions, dh.soundingTypeSelector);
            gridViewEditGrainity.BestFitColumns();

            UpdateDrawWindow();

            gridViewEditGrainity.OptionsBehavior.Editable = editModeActive;
            // The property setter, not the field, is used so that an active edit mode rebinds the
            // grid to the edit copy with its placeholder rows.
            EditModeActive = editModeActive;
        }

        private void gridViewEditGrainity_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            ColumnView view = sender as ColumnView;
            // The new ID is the largest ID in the view plus one. PROJEKTI and LABOR are filled so
            // the new row passes the view's LABOR filter and belongs to the current sample.
            if (view.Columns.ColumnByFieldName("ID") != null)
            {
                view.SetRowCellValue(e.RowHandle, view.Columns["ID"], GetData.GetMaxNumber(view, "ID") + 1);
            }
            gridViewEditGrainity.SetRowCellValue(e.RowHandle, gridViewEditGrainity.Columns["PROJEKTI"], project);
            gridViewEditGrainity.SetRowCellValue(e.RowHandle, gridViewEditGrainity.Columns["LABOR"], labor);
        }

        private void gridViewEditGrainity_MouseUp(object sender, MouseEventArgs e)
        {
            // The delete menu is offered only while editing. It opens at the click point, in
            // coordinates relative to the grid control.
            if (!EditModeActive) return;

            if (e.Button == MouseButtons.Right)
            {
                if (gridControlEditGrainity != null)
                {
                    contextMenuEditGrainityRow.Show(
                        gridControlEditGrainity,
                        new Point(e.X, e.Y));
                }
            }
        }

        private void menuItemEditGrainityDeleteRow_Click(object sender, EventArgs e)
        {
            dh.dbAction.DeleteRow(gridControlEditGrainity);
        }

        private void EditTimeDataSet_OnRowChanged(object sender, DataRowChangeEventArgs e)
        {
            UpdateDrawWindow();
        }

        public void UpdateDrawWindow()
        {
            // These are declared outside the try block so the catch can report the last mesh size
            // and passing values that were parsed.
            PointPairList points = new PointPairList();
            string meshSizeText = "";
            string passingText = "";
            double meshSize = 0;
            double passing = 0;
            zedGraphControlEditGrainity.Graph.GraphPane.GraphObjList.Clear();
            zedGraphControlEditGrainity.Graph.GraphPane.CurveList.Clear();
            try
            {
                double minMeshSize = double.MaxValue;
                double maxMeshSize = double.MinValue;
                // Only current rows of this laboratory are plotted, sorted by mesh size so the
                // curve and interpolation run left to right. Rows missing either value are
                // skipped.
                foreach (DataRow row in ds.Tables["SO_GRANULARITY"].Select("labor = '" + labor + "'", "seulakoko ASC", DataViewRowState.CurrentRows))
                {
                    meshSizeText = row["seulakoko"].ToString();
                    passingText = row["lapaisy"].ToString();
                    if (!string.IsNullOrEmpty(meshSizeText) && !string.IsNullOrEmpty(passingText))
                    {
                        meshSize = NpConverter.StringToDouble(meshSizeText, true);
                        passing = NpConverter.StringToDouble(passingText, true);
                        points.Add(meshSize, passing, 0);
                        if (meshSize > maxMeshSize)
                        {
                            maxMeshSize = meshSize;
                        }
                        if (meshSize < minMeshSize)
                        {
                            minMeshSize = meshSize;
                        }
                    }
                }

                GraphPane pane = zedGraphControlEditGrainity.Graph.GraphPane;
                LineItem curve = pane.AddCurve("", points, Color.Blue, SymbolType.Circle);
                curve.Line.IsSmooth = false;
                pane.AxisChange(g);

                // Interpolation needs at least two points. ZedGraph's InterpolateY(50) returns the
                // mesh size where passing reaches 50 %, and InterpolateX(0.06) returns the passing
                // at 0.06 mm.
                if (points.Count > 1)
                {
                    double d50 = Math.Round(points.InterpolateY(50), 2);
                    double passingAt006 = Math.Round(points.InterpolateX(0.06), 2);
                    double passingAt2 = Math.Round(points.InterpolateX(2), 2);

                    // Black reference lines: vertical lines at 0, 0.06 and 2 mm, and horizontal
                    // lines at 0, 50 and 100 % running from 1e-07 to 1000 mm.
                    pane.AddCurve("", new PointPairList(new double[] { 0, 0 }, new double[] { 0, 100 }), Color.Black, SymbolType.None).Line.Width = 2;
                    pane.AddCurve("", new PointPairList(new double[] { 0.06, 0.06 }, new double[] { 0, 100 }), Color.Black, SymbolType.None).Line.Width = 2;
                    pane.AddCurve("", new PointPairList(new double[] { 2, 2 }, new double[] { 0, 100 }), Color.Black, SymbolType.None).Line.Width = 2;
                    pane.AddCurve("", new PointPairList(new double[] { 1e-07, 1000 }, new double[] { 0, 0 }), Color.Black, SymbolType.None).Line.Width = 2;
                    pane.AddCurve("", new PointPairList(new double[] { 1e-07, 1000 }, new double[] { 50, 50 }), Color.Black, SymbolType.None).Line.Width = 2;
                    pane.AddCurve("", new PointPairList(new double[] { 1e-07, 1000 }, new double[] { 100, 100 }), Color.Black, SymbolType.None).Line.Width = 2;

                    // The three values are placed across the top of the chart, at the left edge,
                    // 80 % across and the right edge.
                    AddText(string.Format("d50 % = #{0}", d50.ToString()), 0, 0.03f, AlignH.Left, AlignV.Top);
                    AddText(string.Format("#{0} = {1} % ", 0.06, passingAt006), 0.8f, 0.03f, AlignH.Right, AlignV.Top);
                    AddText(string.Format("#{0} = {1} % ", 2, passingAt2), 1, 0.03f, AlignH.Right, AlignV.Top);
                }

                // The soil type comes from the focused row of the main form's measurement grid,
                // not from this control's data.
                string soilType = dh.GetMainForm().gridViewMeasure.GetFocusedRowCellDisplayText("MAALAJI");
                if (!string.IsNullOrEmpty(soilType))
                {
                    AddText(string.Format("Maalaji: {0}", soilType), 0, 0.98f, AlignH.Left, AlignV.Bottom);
                }

                // Fixed soil-class bands in millimetres. AddLabelText clips each one to the
                // plotted mesh-size range and skips any band outside it.
                AddLabelText(pane, 0, 0.002, "Savi", minMeshSize, maxMeshSize);
                AddLabelText(pane, 0.002, 0.006, "Silti", minMeshSize, maxMeshSize);
                AddLabelText(pane, 0.006, 2, "Hiekka", minMeshSize, maxMeshSize);
                AddLabelText(pane, 2, 60, "Sora", minMeshSize, maxMeshSize);
                AddLabelText(pane, 60, 600, "Kivet", minMeshSize, maxMeshSize);
                AddLabelText(pane, 600, 2800, "Lohkareet", minMeshSize, maxMeshSize);
                zedGraphControlEditGrainity.Graph.Invalidate();
            }
            catch
            {
                ErrorHandler.ShowStatic("O0000", "x: " + meshSize + " ; y: " + passing);
            }
        }

        /// <summary>
        /// X is a fraction of the chart width and Y a fraction of the whole pane, so 0.03 places
        /// text near the top of the pane and 0.98 near its bottom.
        /// </summary>
        private void AddText(string text, float x, float y, AlignH alignH, AlignV alignV)
        {
            TextObj textObj = new TextObj(text, x, y);
            textObj.Location.CoordinateFrame = CoordType.XChartFractionYPaneFraction;
            textObj.Location.AlignH = alignH;
            textObj.Location.AlignV = alignV;
            textObj.FontSpec.StringAlignment = StringAlignment.Near;
            zedGraphControlEditGrainity.Graph.GraphPane.GraphObjList.Add(textObj);
        }
    }
}

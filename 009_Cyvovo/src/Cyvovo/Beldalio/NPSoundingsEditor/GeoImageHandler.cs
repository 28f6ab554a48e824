/*
 * Draws sounding diagrams ("geo images") side by side on a drawing: for each sounding a depth axis from
 * the ground level down to the end depth, the measured values as a curve against depth, the estimated and
 * interpreted soil types beside the axis and the point id above it, over a grid of levels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing;
using VidLibNet;
using TextEntity = GARNOTRO.Base.Drawing.Entity.Text;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public class GeoImage
    {
        /// <summary>
        /// Xaxis: the values run along the drawing's x axis and the depth down its y axis; Yaxis: the other way round.
        /// </summary>
        public enum Axis
        {
            Xaxis,
            Yaxis
        }
    }

    public enum SoundingsDiagramType
    {
        Standard
    }

    /// <summary>
    /// Everything one diagram is drawn from, kept so that the diagrams can be drawn again with other options.
    /// </summary>
    public class GeoImageDataPacket
    {
        public DataRow soundingRow;
        public DataRow soundingCommonRow;
        public DataTable dtMeterings;
        public DataTable dtInterpretations;
        public DataTable dtGranularity;
        public DataRow sr;
        public double z;

        public GeoImageDataPacket(DataRow soundingRow, DataRow soundingCommonRow, DataTable dtMeterings, DataTable dtInterpretations, DataTable dtGranularity, DataRow sr, double z)
        {
            this.soundingRow = soundingRow;
            this.soundingCommonRow = soundingCommonRow;
            this.dtMeterings = dtMeterings;
            this.dtInterpretations = dtInterpretations;
            this.dtGranularity = dtGranularity;
            this.sr = sr;
            this.z = z;
        }
    }

    public class GeoImageHandler
    {
        private const string LayerGrid = "GEOIMAGE_GRID";
        private const string LayerAxis = "GEOIMAGE_AXIS";
        private const string LayerCurve = "GEOIMAGE_CURVE";
        private const string LayerText = "GEOIMAGE_TEXT";

        // Columns of a measurement table that are not values to plot.
        private static readonly string[] nonValueColumns = { "KEYID", "TTKEYID", "SYVYYS", "SYVYYS2", "ID" };

        private class Item
        {
            public DataRow soundingRow;
            public DataRow commonRow;
            public DataTable meterings;
            public DataTable interpretations;
            public DataTable granularity;
            public DataRow sr;
        }

        private DrawingInterface vd;
        private RenderSettings rs;
        private List<Item> items = new List<Item>();
        private Globals globals = new Globals();
        private double valueScale = 1.0;
        private double depthScale = 1.0;
        private double originX;
        private double topLevel;

        public NpSOptionsDs DrawOptions = new NpSOptionsDs();
        public GeoImage.Axis DepthAxisMode = GeoImage.Axis.Xaxis;
        public SoundingsDiagramType DiagramType = SoundingsDiagramType.Standard;
        /// <summary>x: width of a diagram per value unit relative to the diagram scale, y: value scale, z: drawing units per metre of depth.</summary>
        public Point3d ScaleVector = new Point3d(1, 1, 1);
        /// <summary>Gap between two diagrams, drawing units.</summary>
        public double OffsetXperGeoImage;

        public GeoImageHandler(DrawingInterface vd, RenderSettings rs)
        {
            this.vd = vd;
            this.rs = rs;
        }

        /// <summary>
        /// The row that places a sounding: X, Y, Z (ground level), PTUNNUS, ENDDEPTH (the deepest SYVYYS of the
        /// measurements, the missing value when there is none) and ENDTYPE (PAATTYMISTAPA).
        /// </summary>
        public static DataRow BuildSoundingsRow(DataRow soundingRow, DataTable meteringsTable, double x, double y, double z, double missing)
        {
            DataTable t = new DataTable("SOUNDINGS");
            t.Columns.Add("X", typeof(double));
            t.Columns.Add("Y", typeof(double));
            t.Columns.Add("Z", typeof(double));
            t.Columns.Add("PTUNNUS", typeof(string));
            t.Columns.Add("ENDDEPTH", typeof(double));
            t.Columns.Add("ENDTYPE", typeof(string));
            DataRow r = t.NewRow();
            r["X"] = x;
            r["Y"] = y;
            r["Z"] = z;
            r["PTUNNUS"] = Str(soundingRow, "PTUNNUS");
            r["ENDTYPE"] = Str(soundingRow, "PAATTYMISTAPA");
            double end = missing;
            if (meteringsTable != null && meteringsTable.Columns.Contains("SYVYYS"))
            {
                foreach (DataRow m in meteringsTable.Rows)
                {
                    if (m.RowState != DataRowState.Deleted && !m.IsNull("SYVYYS"))
                    {
                        end = Math.Max(end == missing ? double.MinValue : end, Convert.ToDouble(m["SYVYYS"]));
                    }
                }
            }
            if (end == missing && soundingRow != null && soundingRow.Table.Columns.Contains("PAATTYMISSYV") && !soundingRow.IsNull("PAATTYMISSYV"))
            {
                end = Convert.ToDouble(soundingRow["PAATTYMISSYV"]);
            }
            r["ENDDEPTH"] = end;
            t.Rows.Add(r);
            return r;
        }

        /// <summary>
        /// tables: measurements, interpretations (may be null), granularity (may be null).
        /// </summary>
        public void AddGeoImage(DataRow soundingRow, DataRow soundingCommonRow, DataTable[] tables, DataRow sr)
        {
            Item it = new Item();
            it.soundingRow = soundingRow;
            it.commonRow = soundingCommonRow;
            it.meterings = tables.Length > 0 ? tables[0] : null;
            it.interpretations = tables.Length > 1 ? tables[1] : null;
            it.granularity = tables.Length > 2 ? tables[2] : null;
            it.sr = sr;
            items.Add(it);
        }

        public void Clear()
        {
            items.Clear();
        }

        public void SetGlobals(ref Globals g)
        {
            globals = g;
        }

        /// <summary>
        /// Value scale (drawing units per value unit): the diagram scale (Globals.PlineDiagramsScaleX) times ScaleVector.x and .y,
        /// divided by ten; depth scale (drawing units per metre): ScaleVector.z.
        /// </summary>
        public void SetScales(ref Globals g, SoundingsDiagramType type)
        {
            globals = g;
            valueScale = g.PlineDiagramsScaleX * ScaleVector.X * ScaleVector.Y / 10.0;
            depthScale = ScaleVector.Z;
        }

        /// <summary>
        /// Sets the drawing point at the highest ground level and draws a level line every HorLinesDistance metres
        /// (1 m when not set) from there to the deepest end, with its level at the left.
        /// </summary>
        public void DrawGridAndSetDrawPointAndScalesForSoundingsEditorDefaultDiagram(ref Globals g)
        {
            SetScales(ref g, DiagramType);
            if (items.Count == 0)
            {
                return;
            }
            double top = double.MinValue, bottom = double.MaxValue;
            foreach (Item it in items)
            {
                double z = Number(it.sr, "Z", 0);
                double end = Math.Max(0, Number(it.sr, "ENDDEPTH", 0));
                top = Math.Max(top, z);
                bottom = Math.Min(bottom, z - end);
            }
            double step = 1.0;
            if (DrawOptions.Section.Count > 0 && DrawOptions.Section[0].HorLinesDistance > 0)
            {
                step = DrawOptions.Section[0].HorLinesDistance;
            }
            topLevel = Math.Ceiling(top / step) * step;
            originX = 0;
            double width = Width();
            RenderSettings grid = Settings(LayerGrid);
            for (double level = topLevel; level >= bottom - step; level -= step)
            {
                vd.Renderer.Draw(new Line(Place(-1, level), Place(width, level)), grid);
                TextEntity t = new TextEntity(level.ToString("0.0", CultureInfo.CurrentCulture), Place(-1 - 4 * TextHeight(), level), TextHeight());
                vd.Renderer.Draw(t, Settings(LayerText));
            }
        }

        /// <summary>
        /// Draws every diagram; the flag is unused by the editor's default diagram.
        /// </summary>
        public void DrawGeoImages(bool perProjectLevels)
        {
            double x = originX;
            foreach (Item it in items)
            {
                DrawOne(it, x);
                x += DiagramWidth(it) + OffsetXperGeoImage;
            }
            vd.Utility.Redraw();
        }

        /// <summary>
        /// Frames the drawn diagrams and writes the names of their sounding types under the frame.
        /// </summary>
        public void DrawSheet(SoundingTypeSelector sts)
        {
            DrawingExtends e = vd.Utility.GetDrawingExtends();
            if (e == null || e.lowerLeft == null || e.upperRight == null)
            {
                return;
            }
            double m = TextHeight();
            PolyLine frame = new PolyLine();
            frame.Append(new Point3d(e.lowerLeft.X - m, e.lowerLeft.Y - m, 0));
            frame.Append(new Point3d(e.upperRight.X + m, e.lowerLeft.Y - m, 0));
            frame.Append(new Point3d(e.upperRight.X + m, e.upperRight.Y + m, 0));
            frame.Append(new Point3d(e.lowerLeft.X - m, e.upperRight.Y + m, 0));
            frame.Append(new Point3d(e.lowerLeft.X - m, e.lowerLeft.Y - m, 0));
            vd.Renderer.Draw(frame, Settings(LayerGrid));
            List<string> names = new List<string>();
            foreach (Item it in items)
            {
                string type = it.soundingRow == null ? "" : it.soundingRow.Table.TableName;
                string key = type.Length >= 2 ? type.Substring(0, type.IndexOf('_') > 0 ? type.IndexOf('_') : 2).ToLower() : type.ToLower();
                string label = sts != null && sts.Labels.ContainsKey(key) ? sts.Labels[key] : type;
                if (label != "" && !names.Contains(label))
                {
                    names.Add(label);
                }
            }
            vd.Renderer.Draw(new TextEntity(String.Join(", ", names.ToArray()), new Point3d(e.lowerLeft.X - m, e.lowerLeft.Y - 3 * m, 0), m), Settings(LayerText));
        }

        private void DrawOne(Item it, double x0)
        {
            double z = Number(it.sr, "Z", 0);
            double end = Math.Max(0, Number(it.sr, "ENDDEPTH", 0));
            double h = TextHeight();

            vd.Renderer.Draw(new Line(Place(x0, z), Place(x0, z - end)), Settings(LayerAxis));
            vd.Renderer.Draw(new TextEntity(Str(it.sr, "PTUNNUS"), Place(x0, z + h), h), Settings(LayerText));
            if (Str(it.sr, "ENDTYPE") != "")
            {
                vd.Renderer.Draw(new TextEntity(Str(it.sr, "ENDTYPE"), Place(x0, z - end - 2 * h), h), Settings(LayerText));
            }

            string valueColumn = ValueColumn(it.meterings);
            if (valueColumn != null)
            {
                PolyLine curve = new PolyLine();
                foreach (DataRow m in SortedByDepth(it.meterings))
                {
                    if (!m.IsNull(valueColumn))
                    {
                        double depth = Convert.ToDouble(m["SYVYYS"]);
                        curve.Append(Place(x0 + Convert.ToDouble(m[valueColumn]) * valueScale, z - depth));
                    }
                }
                if (curve.Length > 1)
                {
                    vd.Renderer.Draw(curve, Settings(LayerCurve));
                }
            }

            DiagramRowOptions(out bool estimated, out bool interpreted, out bool remark);
            if (estimated && it.meterings != null && it.meterings.Columns.Contains("MAALAJI"))
            {
                string last = null;
                foreach (DataRow m in SortedByDepth(it.meterings))
                {
                    string soil = Str(m, "MAALAJI");
                    if (soil != "" && soil != last)
                    {
                        double depth = Convert.ToDouble(m["SYVYYS"]);
                        vd.Renderer.Draw(new TextEntity(soil, Place(x0 - 3 * h, z - depth), h * 0.8), Settings(LayerText));
                    }
                    last = soil;
                }
            }
            if (interpreted && it.interpretations != null && it.interpretations.Columns.Contains("SYVYYS") && it.interpretations.Columns.Contains("MAALAJI"))
            {
                foreach (DataRow m in SortedByDepth(it.interpretations))
                {
                    double d1 = Convert.ToDouble(m["SYVYYS"]);
                    double d2 = m.Table.Columns.Contains("SYVYYS2") && !m.IsNull("SYVYYS2") ? Convert.ToDouble(m["SYVYYS2"]) : d1;
                    vd.Renderer.Draw(new Line(Place(x0 - h, z - d1), Place(x0 - h, z - d2)), Settings(LayerAxis));
                    vd.Renderer.Draw(new TextEntity(Str(m, "MAALAJI"), Place(x0 - 6 * h, z - (d1 + d2) / 2), h * 0.8), Settings(LayerText));
                }
            }
            if (remark && Str(it.soundingRow, "KOMMENTTI") != "")
            {
                vd.Renderer.Draw(new TextEntity(Str(it.soundingRow, "KOMMENTTI"), Place(x0, z - end - 4 * h), h * 0.8), Settings(LayerText));
            }
        }

        private void DiagramRowOptions(out bool estimated, out bool interpreted, out bool remark)
        {
            estimated = interpreted = remark = false;
            if (DrawOptions != null && DrawOptions.Diagram.Count > 0)
            {
                estimated = DrawOptions.Diagram[0].EstimatedSoilTypes;
                interpreted = DrawOptions.Diagram[0].InterpretatedSoilTypes;
                remark = DrawOptions.Diagram[0].RemarkText;
            }
        }

        // Drawing point of a value offset and a level: depth runs down y (Xaxis) or along x (Yaxis).
        private Point3d Place(double valueOffset, double level)
        {
            double d = (topLevel - level) * depthScale;
            return DepthAxisMode == GeoImage.Axis.Xaxis ? new Point3d(valueOffset, -d, 0) : new Point3d(d, valueOffset, 0);
        }

        private double TextHeight()
        {
            return Math.Max(0.2 * depthScale, 0.01);
        }

        private double Width()
        {
            double w = 0;
            foreach (Item it in items)
            {
                w += DiagramWidth(it) + OffsetXperGeoImage;
            }
            return w;
        }

        // The widest value of the diagram's curve, at least OffsetXperGeoImage.
        private double DiagramWidth(Item it)
        {
            double max = 0;
            string valueColumn = ValueColumn(it.meterings);
            if (valueColumn != null)
            {
                foreach (DataRow m in it.meterings.Rows)
                {
                    if (m.RowState != DataRowState.Deleted && !m.IsNull(valueColumn))
                    {
                        max = Math.Max(max, Convert.ToDouble(m[valueColumn]) * valueScale);
                    }
                }
            }
            return Math.Max(max, OffsetXperGeoImage);
        }

        // The first numeric column of the measurements that is not a key or a depth.
        private static string ValueColumn(DataTable t)
        {
            if (t == null || !t.Columns.Contains("SYVYYS"))
            {
                return null;
            }
            foreach (DataColumn c in t.Columns)
            {
                bool numeric = c.DataType == typeof(double) || c.DataType == typeof(decimal) || c.DataType == typeof(int)
                    || c.DataType == typeof(long) || c.DataType == typeof(short) || c.DataType == typeof(float);
                if (numeric && Array.IndexOf(nonValueColumns, c.ColumnName.ToUpperInvariant()) < 0)
                {
                    return c.ColumnName;
                }
            }
            return null;
        }

        private static List<DataRow> SortedByDepth(DataTable t)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState != DataRowState.Deleted && !r.IsNull("SYVYYS"))
                {
                    rows.Add(r);
                }
            }
            rows.Sort((a, b) => Convert.ToDouble(a["SYVYYS"]).CompareTo(Convert.ToDouble(b["SYVYYS"])));
            return rows;
        }

        private RenderSettings Settings(string layer)
        {
            RenderSettings s = rs.GetCopy();
            s.Layer = layer;
            return s;
        }

        private static string Str(DataRow r, string column)
        {
            return r != null && r.Table.Columns.Contains(column) && !r.IsNull(column) ? r[column].ToString() : "";
        }

        private static double Number(DataRow r, string column, double otherwise)
        {
            return r != null && r.Table.Columns.Contains(column) && !r.IsNull(column) ? Convert.ToDouble(r[column]) : otherwise;
        }
    }
}

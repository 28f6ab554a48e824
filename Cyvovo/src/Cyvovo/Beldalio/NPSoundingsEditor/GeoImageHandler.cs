/*
 * Draws sounding diagrams ("geo images") side by side on a drawing, over a grid of levels. Each diagram: the type's
 * symbol and the point id above a depth axis from the ground level down to the end depth, with a tick each metre and
 * the end symbol at its foot; the type's value columns as curves against depth, each on its own value axis along the
 * ground line (the last value column right of the depth axis, the ones before it left of it); the estimated soil
 * types of the measurements and the interpreted ones as columns of layers left of the diagram; the samples, their
 * grain-size fines and the water levels right of the axis. Which columns are depths, values, soil types and dates
 * the column definitions say (SO_COLS_DEF).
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
        private const string LayerVertLines = "GEOIMAGE_VERTLINES";
        private const string LayerSoil = "GEOIMAGE_SOIL";
        private const string LayerSoilBorder = "GEOIMAGE_SOILBORDER";
        private const string LayerSymbol = "GEOIMAGE_SYMBOL";
        private const string LayerSample = "GEOIMAGE_SAMPLE";
        private const string LayerWater = "GEOIMAGE_WATER";

        // Columns of a measurement table that are not values to plot, when it has no column definitions.
        private static readonly string[] nonValueColumns = { "KEYID", "TTKEYID", "ID" };

        private class Item
        {
            public DataRow soundingRow;
            public DataRow commonRow;
            public DataTable meterings;
            public DataTable interpretations;
            public DataTable granularity;
            public DataRow sr;
        }

        // The roles of a table's columns.
        private class Columns
        {
            public List<string> depths = new List<string>();
            public List<string> values = new List<string>();
            public List<string> soils = new List<string>();
            public List<string> dates = new List<string>();
            public Dictionary<string, string> labels = new Dictionary<string, string>();
        }

        // A soil layer from top to bottom (depths, m).
        private class SoilLayer
        {
            public double top;
            public double bottom;
            public string soil;
        }

        private DrawingInterface vd;
        private RenderSettings rs;
        private List<Item> items = new List<Item>();
        private Globals globals = new Globals();
        private double sideWidth = 1.0;
        private double depthScale = 1.0;
        private double originX;
        private double topLevel;
        private double bottomLevel;
        private double levelStep = 1.0;

        public NpSOptionsDs DrawOptions = new NpSOptionsDs();
        public GeoImage.Axis DepthAxisMode = GeoImage.Axis.Xaxis;
        public SoundingsDiagramType DiagramType = SoundingsDiagramType.Standard;
        /// <summary>x and y: width of a value axis relative to the diagram scale, z: drawing units per metre of depth.</summary>
        public Point3d ScaleVector = new Point3d(1, 1, 1);
        /// <summary>Gap between two diagrams, drawing units.</summary>
        public double OffsetXperGeoImage;
        /// <summary>The sounding types: their column definitions and symbols.</summary>
        public SoundingTypeSelector SoundingTypes;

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
        /// Width of a value axis (drawing units): the diagram scale (Globals.PlineDiagramsScaleX) times ScaleVector.x and .y;
        /// depth scale (drawing units per metre): ScaleVector.z. The editor has one diagram type.
        /// </summary>
        public void SetScales(ref Globals g, SoundingsDiagramType type)
        {
            globals = g;
            sideWidth = g.PlineDiagramsScaleX * ScaleVector.X * ScaleVector.Y;
            depthScale = ScaleVector.Z;
        }

        /// <summary>
        /// Sets the drawing point at the highest ground level and the levels of the grid: a level line every
        /// HorLinesDistance metres (1 m when not set) from there to the deepest end, drawn with the diagrams.
        /// </summary>
        public void DrawGridAndSetDrawPointAndScalesForSoundingsEditorDefaultDiagram(ref Globals g)
        {
            SetScales(ref g, DiagramType);
            if (items.Count == 0)
            {
                return;
            }
            double top = double.MinValue;
            bottomLevel = double.MaxValue;
            foreach (Item it in items)
            {
                double z = Number(it.sr, "Z", 0);
                double end = Math.Max(0, Number(it.sr, "ENDDEPTH", 0));
                top = Math.Max(top, z);
                bottomLevel = Math.Min(bottomLevel, z - end);
            }
            levelStep = 1.0;
            if (DrawOptions.Section.Count > 0 && DrawOptions.Section[0].HorLinesDistance > 0)
            {
                levelStep = DrawOptions.Section[0].HorLinesDistance;
            }
            topLevel = Math.Ceiling(top / levelStep) * levelStep;
            originX = 0;
        }

        /// <summary>
        /// Draws the level lines, each with its level at the left, and every diagram; with perProjectLevels the depth
        /// ticks carry levels (ground level less depth) instead of depths.
        /// </summary>
        public void DrawGeoImages(bool perProjectLevels)
        {
            double h = TextHeight();
            double width = Width();
            for (double level = topLevel; items.Count > 0 && level >= bottomLevel - levelStep; level -= levelStep)
            {
                vd.Renderer.Draw(new Line(Place(originX - h, level), Place(originX + width + h, level)), Settings(LayerGrid));
                vd.Renderer.Draw(new TextEntity(level.ToString("0.0", CultureInfo.CurrentCulture), Place(originX - 5 * h, level), h), Settings(LayerText));
            }
            double x = originX;
            for (int i = 0; i < items.Count; i++)
            {
                Item it = items[i];
                DrawOne(it, x + LeftWidth(it), perProjectLevels, i > 0 ? items[i - 1] : null);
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
                string key = TypeKey(it);
                string label = sts != null && sts.Labels.ContainsKey(key) ? sts.Labels[key] : key.ToUpper();
                if (label != "" && !names.Contains(label))
                {
                    names.Add(label);
                }
            }
            vd.Renderer.Draw(new TextEntity(String.Join(", ", names.ToArray()), new Point3d(e.lowerLeft.X - m, e.lowerLeft.Y - 3 * m, 0), m), Settings(LayerText));
        }

        private void DrawOne(Item it, double x0, bool perProjectLevels, Item previous)
        {
            double z = Number(it.sr, "Z", 0);
            double end = Math.Max(0, Number(it.sr, "ENDDEPTH", 0));
            double h = TextHeight();
            double w = sideWidth;
            Columns c = ColumnsOf(it.meterings);
            List<DataRow> sorted = SortedByDepth(it.meterings, c);
            List<string> values = c.dates.Count > 0 ? new List<string>() : c.values;
            NpSOptionsDs.DiagramRow o = DrawOptions != null && DrawOptions.Diagram.Count > 0 ? DrawOptions.Diagram[0] : null;
            NpSOptionsDs.SectionRow sec = DrawOptions != null && DrawOptions.Section.Count > 0 ? DrawOptions.Section[0] : null;

            // type symbol, point id, depth axis with its ticks, end symbol
            string key = TypeKey(it);
            if (SoundingTypes != null && SoundingTypes.Symbols.ContainsKey(key) && SoundingTypes.Symbols[key] != "")
            {
                string src = LocateSymbolFileHelper.LocateSymbolFile(Globals.SymbolPath, SoundingTypes.Symbols[key], ".vdcl");
                vd.Utility.InsertBlock(Place(x0, z + Up(4)), src, h / 2, h / 2, 0, LayerSymbol, null);
            }
            vd.Renderer.Draw(new TextEntity(Str(it.sr, "PTUNNUS"), Place(x0, z + Up(2.5)), h), Settings(LayerText));
            vd.Renderer.Draw(new Line(Place(x0, z), Place(x0, z - end)), Settings(LayerAxis));
            for (int d = 0; d <= end; d++)
            {
                vd.Renderer.Draw(new Line(Place(x0 - h / 3, z - d), Place(x0, z - d)), Settings(LayerAxis));
                string tick = (perProjectLevels ? z - d : d).ToString("0.0", CultureInfo.CurrentCulture);
                vd.Renderer.Draw(new TextEntity(tick, Place(x0 - 2.5 * h, z - d), h * 0.6), Settings(LayerText));
            }
            DrawEndSymbol(Str(it.sr, "ENDTYPE"), x0, z - end);
            if (Str(it.sr, "ENDTYPE") != "")
            {
                vd.Renderer.Draw(new TextEntity(Str(it.sr, "ENDTYPE"), Place(x0 + h, z - end - Up(1)), h), Settings(LayerText));
            }

            // value columns: each on its axis along the ground line, with vertical lines every VertLinesDistance value units
            // (a fifth of the axis when that gives fewer than one or more than ten)
            for (int i = 0; i < values.Count; i++)
            {
                string col = values[i];
                double side = i == values.Count - 1 ? 1 : -1;
                double max = NiceMax(it.meterings, col);
                vd.Renderer.Draw(new Line(Place(x0, z), Place(x0 + side * w, z)), Settings(LayerAxis));
                for (int k = 1; k <= 2; k++)
                {
                    vd.Renderer.Draw(new Line(Place(x0 + side * w * k / 2, z), Place(x0 + side * w * k / 2, z + Up(0.3))), Settings(LayerAxis));
                }
                vd.Renderer.Draw(new TextEntity(max.ToString(CultureInfo.CurrentCulture), Place(x0 + side * w - (side > 0 ? h : 0), z + Up(0.5)), h * 0.6), Settings(LayerText));
                vd.Renderer.Draw(new TextEntity(c.labels[col], Place(x0 + (side > 0 ? h : -w), z + Up(1.3)), h * 0.6), Settings(LayerText));
                if (sec != null && sec.VerticalLines)
                {
                    double step = sec.VertLinesDistance > 0 && max / sec.VertLinesDistance >= 1 && max / sec.VertLinesDistance <= 10 ? sec.VertLinesDistance : max / 5;
                    for (double v = step; v <= max * 1.0001; v += step)
                    {
                        vd.Renderer.Draw(new Line(Place(x0 + side * v * w / max, z), Place(x0 + side * v * w / max, z - end)), Settings(LayerVertLines));
                    }
                }
                PolyLine curve = new PolyLine();
                foreach (DataRow m in sorted)
                {
                    if (!m.IsNull(col))
                    {
                        curve.Append(Place(x0 + side * Convert.ToDouble(m[col]) * w / max, z - Depth(m, c)));
                    }
                }
                if (curve.Count > 1)
                {
                    vd.Renderer.Draw(curve, Settings(LayerCurve));
                }
            }

            // soil layers as columns left of the diagram: estimated (measurements) nearer, interpreted farther
            double xl = x0 - (values.Count > 1 ? w : 0) - h / 2;
            double xr = x0 + (values.Count > 0 ? w : 0);
            if (o != null && o.EstimatedSoilTypes)
            {
                DrawSoilLayers(Layers(it.meterings, end), xl - 2 * h, xl, xr, z, o.SoilTypeBorder);
            }
            if (o != null && o.InterpretatedSoilTypes)
            {
                DrawSoilLayers(Layers(it.interpretations, end), xl - 4 * h, xl - 2 * h, xr, z, o.SoilTypeBorder);
            }

            // samples with the fines of their grain size, water levels
            if (it.meterings != null && it.meterings.Columns.Contains("NAYTENR"))
            {
                foreach (DataRow m in sorted)
                {
                    double d1 = Depth(m, c);
                    double d2 = c.depths.Count > 1 && !m.IsNull(c.depths[1]) ? Convert.ToDouble(m[c.depths[1]]) : d1 + 0.2;
                    Rectangle(x0 + h / 4, z - d1, x0 + h * 3 / 4, z - d2, Filled(LayerSample));
                    string text = Str(m, "NAYTENR");
                    if (it.granularity != null && Str(m, "LABOR") != "")
                    {
                        DataRow[] g = it.granularity.Select("LABOR = '" + Str(m, "LABOR").Replace("'", "''") + "' and LAPAISY is not null", "SEULAKOKO ASC");
                        if (g.Length > 0)
                        {
                            text += "  #" + Convert.ToDouble(g[0]["SEULAKOKO"]).ToString(CultureInfo.CurrentCulture) + " " + Convert.ToDouble(g[0]["LAPAISY"]).ToString(CultureInfo.CurrentCulture) + " %";
                        }
                    }
                    vd.Renderer.Draw(new TextEntity(text, Place(xr + h / 2, z - d1), h * 0.6), Settings(LayerText));
                }
            }
            if (c.dates.Count > 0 && it.meterings.Columns.Contains("VEDENPINTA"))
            {
                DataRow last = null;
                foreach (DataRow m in it.meterings.Select("VEDENPINTA is not null", c.dates[0] + " ASC"))
                {
                    double level = Convert.ToDouble(m["VEDENPINTA"]);
                    PolyLine mark = new PolyLine();
                    mark.Append(Place(x0 + h / 2, level + Up(0.6)));
                    mark.Append(Place(x0 + h * 3 / 2, level + Up(0.6)));
                    mark.Append(Place(x0 + h, level));
                    mark.Append(Place(x0 + h / 2, level + Up(0.6)));
                    vd.Renderer.Draw(mark, Settings(LayerWater));
                    last = m;
                }
                if (last != null)
                {
                    string text = Str(last, "VEDENPINTA") + " (" + Convert.ToDateTime(last[c.dates[0]]).ToString("d.M.yyyy", CultureInfo.InvariantCulture) + ")";
                    vd.Renderer.Draw(new TextEntity(text, Place(x0 + 2 * h, Convert.ToDouble(last["VEDENPINTA"])), h * 0.6), Settings(LayerText));
                }
            }

            // texts under the diagram: distance from the previous diagram's point, side of the line first - last point, remark
            double below = z - end - Up(3);
            if (o != null && o.DistanceText && previous != null)
            {
                double dist = Math.Sqrt(Math.Pow(Number(it.sr, "X", 0) - Number(previous.sr, "X", 0), 2) + Math.Pow(Number(it.sr, "Y", 0) - Number(previous.sr, "Y", 0), 2));
                vd.Renderer.Draw(new TextEntity(dist.ToString("0.0", CultureInfo.CurrentCulture) + " m", Place(x0, below), h * 0.8), Settings(LayerText));
                below -= Up(1.5);
            }
            if (o != null && o.LeftRightText && items.Count > 1)
            {
                DataRow a = items[0].sr, b = items[items.Count - 1].sr;
                double cross = (Number(b, "X", 0) - Number(a, "X", 0)) * (Number(it.sr, "Y", 0) - Number(a, "Y", 0))
                    - (Number(b, "Y", 0) - Number(a, "Y", 0)) * (Number(it.sr, "X", 0) - Number(a, "X", 0));
                vd.Renderer.Draw(new TextEntity(cross > 0 ? "V" : (cross < 0 ? "O" : "-"), Place(x0, below), h * 0.8), Settings(LayerText));
                below -= Up(1.5);
            }
            if (o != null && o.RemarkText && Str(it.soundingRow, "KOMMENTTI") != "")
            {
                vd.Renderer.Draw(new TextEntity(Str(it.soundingRow, "KOMMENTTI"), Place(x0, below), h * 0.8), Settings(LayerText));
            }
        }

        // The end symbol at the end level: bedrock (KA) a filled triangle, stone or boulder (KI) a circle, another end a bar.
        private void DrawEndSymbol(string endType, double x0, double level)
        {
            double h = TextHeight();
            if (endType == "KA")
            {
                PolyLine t = new PolyLine();
                t.Append(Place(x0 - h / 2, level));
                t.Append(Place(x0 + h / 2, level));
                t.Append(Place(x0, level - Up(1)));
                t.Append(Place(x0 - h / 2, level));
                vd.Renderer.Draw(t, Filled(LayerSymbol));
            }
            else if (endType == "KI")
            {
                vd.Renderer.Draw(new Circle(Place(x0, level - Up(0.5)), h / 2), Settings(LayerSymbol));
            }
            else if (endType != "")
            {
                vd.Renderer.Draw(new Line(Place(x0 - h / 2, level), Place(x0 + h / 2, level)), Settings(LayerSymbol));
            }
        }

        // A column of soil layers between x1 and x2, each a box with its soil; with borders, a line across the
        // diagram (to xr) at each layer's top and bottom.
        private void DrawSoilLayers(List<SoilLayer> layers, double x1, double x2, double xr, double z, bool borders)
        {
            double h = TextHeight();
            foreach (SoilLayer l in layers)
            {
                Rectangle(x1, z - l.top, x2, z - l.bottom, Settings(LayerSoil));
                vd.Renderer.Draw(new TextEntity(l.soil, Place(x1 + h / 4, z - (l.top + l.bottom) / 2), h * 0.6), Settings(LayerText));
                if (borders)
                {
                    vd.Renderer.Draw(new Line(Place(x1, z - l.top), Place(xr, z - l.top)), Settings(LayerSoilBorder));
                    vd.Renderer.Draw(new Line(Place(x1, z - l.bottom), Place(xr, z - l.bottom)), Settings(LayerSoilBorder));
                }
            }
        }

        // The soil layers of a table: rows with a soil type, from their depth to their second depth, or else to the
        // next row's depth (the end depth for the last).
        private List<SoilLayer> Layers(DataTable t, double end)
        {
            List<SoilLayer> layers = new List<SoilLayer>();
            Columns c = ColumnsOf(t);
            if (c.soils.Count == 0 || c.depths.Count == 0)
            {
                return layers;
            }
            List<DataRow> rows = SortedByDepth(t, c);
            for (int i = 0; i < rows.Count; i++)
            {
                SoilLayer l = new SoilLayer();
                l.soil = Str(rows[i], c.soils[0]);
                l.top = Depth(rows[i], c);
                l.bottom = c.depths.Count > 1 && !rows[i].IsNull(c.depths[1]) ? Convert.ToDouble(rows[i][c.depths[1]])
                    : (i + 1 < rows.Count ? Depth(rows[i + 1], c) : Math.Max(end, l.top));
                if (l.soil != "")
                {
                    layers.Add(l);
                }
            }
            return layers;
        }

        // Column roles of a table from its SO_COLS_DEF rows: depths are numbers in metres (DIMENSION m), values the
        // other editable numbers, soil types MAALAJI or a column coded by a soil type table, dates the date columns.
        // Without definitions the table's own columns: SYVYYS* depths, other non-key numbers values.
        private Columns ColumnsOf(DataTable t)
        {
            Columns c = new Columns();
            if (t == null)
            {
                return c;
            }
            DataRow[] defs = new DataRow[0];
            if (SoundingTypes != null && SoundingTypes.DataSet.Tables.Contains("SO_COLS_DEF"))
            {
                defs = SoundingTypes.DataSet.Tables["SO_COLS_DEF"].Select("SO_TYPE = '" + t.TableName.Replace("'", "''") + "'", "CORDER ASC");
            }
            foreach (DataRow r in defs)
            {
                string col = r["SO_COLUMN"].ToString();
                string type = Str(r, "SO_DATATYPE");
                if (!t.Columns.Contains(col))
                {
                    continue;
                }
                c.labels[col] = Str(r, "LABEL");
                if (type == "D")
                {
                    c.dates.Add(col);
                }
                else if (type == "N" && Str(r, "DIMENSION").ToLower() == "m")
                {
                    c.depths.Add(col);
                }
                else if (type == "N" && Str(r, "EDITABLE") != "0")
                {
                    c.values.Add(col);
                }
                else if (col == "MAALAJI" || Str(r, "CODETABLE").EndsWith("SOILTYPES"))
                {
                    c.soils.Add(col);
                }
            }
            if (defs.Length == 0)
            {
                foreach (DataColumn dc in t.Columns)
                {
                    string col = dc.ColumnName.ToUpperInvariant();
                    bool numeric = dc.DataType == typeof(double) || dc.DataType == typeof(decimal) || dc.DataType == typeof(int)
                        || dc.DataType == typeof(long) || dc.DataType == typeof(short) || dc.DataType == typeof(float);
                    c.labels[dc.ColumnName] = dc.ColumnName;
                    if (dc.DataType == typeof(DateTime))
                    {
                        c.dates.Add(dc.ColumnName);
                    }
                    else if (col.StartsWith("SYVYYS"))
                    {
                        c.depths.Add(dc.ColumnName);
                    }
                    else if (numeric && Array.IndexOf(nonValueColumns, col) < 0)
                    {
                        c.values.Add(dc.ColumnName);
                    }
                    else if (col == "MAALAJI")
                    {
                        c.soils.Add(dc.ColumnName);
                    }
                }
            }
            return c;
        }

        // The end of a value axis: the largest value rounded up to 1, 2 or 5 times a power of ten (1 when there is none).
        private static double NiceMax(DataTable t, string column)
        {
            double max = 0;
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState != DataRowState.Deleted && !r.IsNull(column))
                {
                    max = Math.Max(max, Math.Abs(Convert.ToDouble(r[column])));
                }
            }
            if (max <= 0)
            {
                return 1;
            }
            double p = Math.Pow(10, Math.Floor(Math.Log10(max)));
            foreach (double f in new double[] { 1, 2, 5, 10 })
            {
                if (f * p >= max)
                {
                    return f * p;
                }
            }
            return 10 * p;
        }

        // The key of the sounding's type ("pa" of PA_SOUNDING).
        private static string TypeKey(Item it)
        {
            string type = it.soundingRow == null ? "" : it.soundingRow.Table.TableName;
            return (type.IndexOf('_') > 0 ? type.Substring(0, type.IndexOf('_')) : type).ToLower();
        }

        // Drawing point of a value offset and a level: depth runs down y (Xaxis) or along x (Yaxis).
        private Point3d Place(double valueOffset, double level)
        {
            double d = (topLevel - level) * depthScale;
            return DepthAxisMode == GeoImage.Axis.Xaxis ? new Point3d(valueOffset, -d, 0) : new Point3d(d, valueOffset, 0);
        }

        // n text heights as a level difference (m).
        private double Up(double n)
        {
            return n * TextHeight() / depthScale;
        }

        private void Rectangle(double x1, double level1, double x2, double level2, RenderSettings s)
        {
            PolyLine r = new PolyLine();
            r.Append(Place(x1, level1));
            r.Append(Place(x2, level1));
            r.Append(Place(x2, level2));
            r.Append(Place(x1, level2));
            r.Append(Place(x1, level1));
            vd.Renderer.Draw(r, s);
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
            return w - OffsetXperGeoImage;
        }

        // Room left of a diagram's depth axis: a value axis when the type has two value columns, the soil columns.
        private double LeftWidth(Item it)
        {
            Columns c = ColumnsOf(it.meterings);
            return (c.dates.Count == 0 && c.values.Count > 1 ? sideWidth : 0) + 4.5 * TextHeight();
        }

        // A diagram's width: its left room, a value axis and the texts of samples and water levels.
        private double DiagramWidth(Item it)
        {
            return LeftWidth(it) + sideWidth + 6 * TextHeight();
        }

        private static double Depth(DataRow r, Columns c)
        {
            return Convert.ToDouble(r[c.depths[0]]);
        }

        private static List<DataRow> SortedByDepth(DataTable t, Columns c)
        {
            List<DataRow> rows = new List<DataRow>();
            if (t == null || c.depths.Count == 0)
            {
                return rows;
            }
            foreach (DataRow r in t.Rows)
            {
                if (r.RowState != DataRowState.Deleted && !r.IsNull(c.depths[0]))
                {
                    rows.Add(r);
                }
            }
            rows.Sort((a, b) => Depth(a, c).CompareTo(Depth(b, c)));
            return rows;
        }

        private RenderSettings Settings(string layer)
        {
            RenderSettings s = rs.GetCopy();
            s.Layer = layer;
            return s;
        }

        private RenderSettings Filled(string layer)
        {
            RenderSettings s = Settings(layer);
            s.FillMode = RenderSettings.FillModeType.SOLID;
            s.FillColorRgb = new RenderColor(0, 0, 0);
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

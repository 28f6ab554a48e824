/*
 * Draws time-series water measurement curves from a DataSet into a docked ZedGraph control.
 * UpdateGraph picks the first known measurement table, sets the titles, asks
 * MultiLineDiagramHelper for ordered lines and turns each line into one or more curve segments. A
 * line is broken wherever a point's Y equals -9999.99. At each break, MidPoint estimates a height
 * from the neighbouring valid points and AddText puts a rotated note there. The pane's curves and
 * text objects are cleared on each call, so every call rebuilds the graph from scratch.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;

using ZedGraph;
using Cyvovo.Beldalio.NPSoundings.Common;

using GARNOTRO.Base.Drawing.UI;



namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    /// <summary>
    /// Vedenkorkeusgraafin piirtoakontrolli
    /// </summary>
    public class WaterGraphControl : UserControl
    {
        /// <summary>
        /// The only child control. InitializeComponent docks it to fill the whole user control, and
        /// all drawing goes through its GraphPane.
        /// </summary>
        private GARNOTRO.Base.Drawing.UI.ZedGraphControlEx zedGraphControlWaterGraph;
        /// <summary> 
        /// Vaaditaan suunnittelijan muuttuja.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Tyhjennä käytössä olevat resurssit.
        /// </summary>
        /// <param name="disposing">True, jos hallinnoidun resurssin pitää purkaa, muulloin false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the graph control sits in Controls and
            // is disposed by the base Control.Dispose call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vaiheet, jotka kuuluvat komponenttien nimeämissuunnittelija-alueeseen

        /// <summary> 
        /// Suunnittelijan tukemiseen tarvittava metodi - älä muuta tämän metodin sisältöä
        /// koodieditorilla.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.zedGraphControlWaterGraph = new GARNOTRO.Base.Drawing.UI.ZedGraphControlEx();
            this.SuspendLayout();
            // 
            // zedGraphControlWaterGraph
            // 
            this.zedGraphControlWaterGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControlWaterGraph.Location = new System.Drawing.Point(0, 0);
            this.zedGraphControlWaterGraph.Name = "zedGraphControlWaterGraph";
            this.zedGraphControlWaterGraph.Graph.ScrollGrace = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMaxX = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMaxY = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMaxY2 = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMinX = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMinY = 0;
            this.zedGraphControlWaterGraph.Graph.ScrollMinY2 = 0;
            this.zedGraphControlWaterGraph.Size = new System.Drawing.Size(514, 327);
            this.zedGraphControlWaterGraph.TabIndex = 4;
            // 
            // WaterGraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zedGraphControlWaterGraph);
            this.Name = "WaterGraphControl";
            this.Size = new System.Drawing.Size(514, 327);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first, since UpdateGraph and AddText use the graph control
        /// it creates.
        /// </summary>
        public WaterGraphControl()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Returns a Y value for the gap point at index i by searching outward for the nearest
        /// neighbours whose Y is at least -9999, which the -9999.99 gap marker is not. If both
        /// neighbours exist, the value is linearly interpolated by X. If only one exists, its Y is
        /// used, and if neither exists the result is 0.
        /// </summary>
        public double MidPoint(PointPairList waterHeightPpl, int i)
        {
            double midPoint = 0;

            int j = i;
            // After this loop j is the nearest valid index to the left, or -1 if there is none;
            // the k loop below likewise ends at Count when nothing valid lies to the right.
            for (j = i - 1; j >= 0; j--)
            {
                if (waterHeightPpl[j].Y >= -9999)
                {
                    break;
                }
            }
            int k = i;
            for (k = i + 1; k <= waterHeightPpl.Count - 1; k++)
            {
                if (waterHeightPpl[k].Y >= -9999)
                {
                    break;
                }
            }

            if (j >= 0 && k <= waterHeightPpl.Count - 1)
            {
                // Example: neighbours (0, 2) and (20, 6) with the gap at X = 10 give 2 + 10 * 4 /
                // 20 = 4.
                midPoint = waterHeightPpl[j].Y + (waterHeightPpl[i].X - waterHeightPpl[j].X) *
                    (waterHeightPpl[k].Y - waterHeightPpl[j].Y) / (waterHeightPpl[k].X - waterHeightPpl[j].X);
            }
            else if (j >= 0)
            {
                midPoint = waterHeightPpl[j].Y;
            }
            else if (k <= waterHeightPpl.Count - 1)
            {
                midPoint = waterHeightPpl[k].Y;
            }
            return midPoint;
        }

        /// <summary>
        /// Rebuilds the graph from ds, and returns without touching the graph when ds is null.
        /// diagramName is always overwritten, getting the "Painumakäyrä" value only for the
        /// PM_MEASURE table, and startToDig is passed on to MultiLineDiagramHelper.GetOrderedGraph.
        /// </summary>
        public void UpdateGraph(DataSet ds, string project, string snr, ref string diagramName, double startToDig)
        {
            if (ds == null)
            {
                return;
            }
            DataTable table = null;
            string sn = "";


            zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "";

            diagramName = "Vesikäyrä";
            // Tables are checked in a fixed order and only the first one found is plotted; if none
            // is found, table stays null and only the title is set.
            if (ds.Tables.Contains("VP_MEASURE"))
            {
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Title.Text = "Vedenkorkeus";
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Pohjaveden korkeus";
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Scale.IsReverse = false;
                table = ds.Tables["VP_MEASURE"];
            }
            else if (ds.Tables.Contains("VO_MEASURE"))
            {
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Title.Text = "Vedenkorkeus";
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Orsiveden korkeus";
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Scale.IsReverse = false;
                table = ds.Tables["VO_MEASURE"];
            }
            else if (ds.Tables.Contains("VPK_MEASURE"))
            {
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Title.Text = "Vedenkorkeus";
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Kalliopohjavesiputki";
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Scale.IsReverse = false;
                table = ds.Tables["VPK_MEASURE"];
            }
            else if (ds.Tables.Contains("HV_MEASURE"))
            {
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Title.Text = "Huokosveden paine";
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Huokosvedenpaine";
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Scale.IsReverse = false;
                table = ds.Tables["HV_MEASURE"];
            }
            else if (ds.Tables.Contains("PM_MEASURE"))
            {
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Title.Text = "Maanpinta";
                zedGraphControlWaterGraph.Graph.GraphPane.YAxis.Scale.IsReverse = false;
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Painuma";
                table = ds.Tables["PM_MEASURE"];
                diagramName = "Painumakäyrä";
            }
            else
            {
                zedGraphControlWaterGraph.Graph.GraphPane.Title.Text = "Tuntematon";
            }
            if (table != null)
            {
                string alias = "";
                // The sounding table name is derived from the measurement table's prefix, e.g.
                // "VP_MEASURE" gives "VP" and so "VP_SOUNDING". The point identifier sn is read
                // from that table's first row and stays empty if the table is missing or has no
                // rows.
                if (table.TableName.IndexOf("_") > 0)
                {
                    alias = table.TableName.Substring(0, table.TableName.IndexOf("_"));
                }
                else
                {
                    alias = table.TableName.Substring(0, 2);
                }
                string str = alias.ToUpper() + "_SOUNDING";
                if (ds.Tables.Contains(str) && ds.Tables[str].Rows.Count > 0)
                {
                    sn = ds.Tables[str].Rows[0]["PTUNNUS"] as string;
                }
            }

            ZedGraph.Label lb = zedGraphControlWaterGraph.Graph.GraphPane.Title;
            // The title gets its final text here, after the type-specific part set above.
            lb.Text += " pisteessä " + project + " / " + sn;
            // Old text labels and curves are removed so repeated calls do not stack graphs on top
            // of each other.
            zedGraphControlWaterGraph.Graph.GraphPane.GraphObjList.Clear();
            zedGraphControlWaterGraph.Graph.GraphPane.CurveList.Clear();

            zedGraphControlWaterGraph.Graph.GraphPane.XAxis.Type = AxisType.Date;


            zedGraphControlWaterGraph.Graph.GraphPane.XAxis.Title.Text = "Päivämäärä";

            List<LineToDraw> ltds = MultiLineDiagramHelper.GetOrderedGraph(table, startToDig);
            Sylenex.ColorSpaceSample.utils.ColorGenerator curveGenerator = null;
            // Each ordered line gets its own colour. The first three are red, green and blue, and
            // from the fourth on colours come from one generator shared by the rest of this call.
            for (int g = 0; g < ltds.Count; g++)
            {
                PointPairList ppl = ltds[g].pointList.ToZedGraphPointPairList();

                System.Drawing.Color curvecolor = System.Drawing.Color.Red;
                switch (g)
                {
                    case 0:
                        // ensimmäinen käyrä
                        curvecolor = System.Drawing.Color.Red;
                        break;
                    case 1:
                        // toinen käyrä
                        curvecolor = System.Drawing.Color.Green;
                        break;
                    case 2:
                        // kolmas käyrä
                        curvecolor = System.Drawing.Color.Blue;
                        break;
                    default:
                        // neljäs käyrä ja seuraavat
                        if (curveGenerator == null)
                        {
                            // The generator is created lazily, only once a fourth line exists.
                            // Black, white and light gray are registered as already used, with the
                            // given ratios, before any colour is requested.
                            curveGenerator = new Sylenex.ColorSpaceSample.utils.ColorGenerator();
                            curveGenerator.Accuracy = 50;
                            curveGenerator.UsedColors.Add(new Sylenex.ColorSpaceSample.utils.ColorRatio(Colors.Black, 4));
                            curveGenerator.UsedColors.Add(new Sylenex.ColorSpaceSample.utils.ColorRatio(Colors.White, 4));
                            curveGenerator.UsedColors.Add(new Sylenex.ColorSpaceSample.utils.ColorRatio(Colors.LightGray, 1));
                        }
                        System.Windows.Media.Color col = curveGenerator.GetNextColor();
                        // GetNextColor returns a WPF colour, so its channels are copied into a
                        // System.Drawing colour for ZedGraph.
                        curvecolor = System.Drawing.Color.FromArgb((int)col.A, (int)col.R, (int)col.G, (int)col.B);
                        break;
                }


                // k marks the start of the current segment. gLabel holds the line's label until
                // the first segment is drawn and is then cleared, so only that segment carries it.
                int k = 0;
                string gLabel = ltds[g].label;

                for (int i = 0; i < ppl.Count; i++)
                {
                    // An exact Y of -9999.99 ends the current segment. The gap point itself is not
                    // plotted but gets a note placed at the MidPoint height, using its Tag text,
                    // or "Tieto puuttuu" when the tag is null or empty.
                    if (ppl[i].Y == -9999.99)
                    {
                        double midPoint = 0;
                        midPoint = MidPoint(ppl, i);
                        string tx = (string)ppl[i].Tag;
                        if (tx == null || tx == "")
                        {
                            tx = "Tieto puuttuu";
                        }
                        tx = "(" + tx + ")";
                        AddText(tx, (float)ppl[i].X, (float)midPoint, AlignH.Center, AlignV.Center);

                        PointPairList tempPpl = new PointPairList();
                        tempPpl.Add((float)ppl[i].X, (float)midPoint);
                        // An invisible one-point curve at the note position makes that point part
                        // of the curve data the axes are scaled to.
                        zedGraphControlWaterGraph.Graph.GraphPane.AddCurve("", tempPpl, System.Drawing.Color.Transparent, SymbolType.None);


                        PointPairList tmpPpl = new PointPairList();
                        // Points from k up to, but not including, the gap become one segment;
                        // consecutive gaps or a gap at index 0 give an empty segment, which is
                        // skipped.
                        for (int j = k; j < i; j++)
                        {
                            tmpPpl.Add(ppl[j]);
                        }
                        if (tmpPpl.Count != 0)
                        {
                            LineItem myCurve = zedGraphControlWaterGraph.Graph.GraphPane.AddCurve(gLabel, tmpPpl, curvecolor, ZedGraph.SymbolType.Circle);
                            gLabel = "";
                            myCurve.Line.IsSmooth = false;
                            myCurve.Line.SmoothTension = 0.45F;
                        }

                        // The next segment starts just after the gap.
                        k = i + 1;
                    }
                }
                {
                    // Whatever follows the last gap, or the whole line when there is no gap, is
                    // drawn as the final segment.
                    PointPairList tmpPpl = new PointPairList();
                    for (int j = k; j < ppl.Count; j++)
                    {
                        tmpPpl.Add(ppl[j]);
                    }
                    if (tmpPpl.Count != 0)
                    {
                        LineItem myCurve = zedGraphControlWaterGraph.Graph.GraphPane.AddCurve(gLabel, tmpPpl, curvecolor, ZedGraph.SymbolType.Circle);
                        gLabel = "";
                        myCurve.Line.IsSmooth = false;
                        myCurve.Line.SmoothTension = 0.45F;

                    }
                }
            }

            // Zoom is reset before AxisChange recomputes the scales for the new curves, and
            // Invalidate then repaints the control.
            zedGraphControlWaterGraph.Graph.ZoomOutAll(zedGraphControlWaterGraph.Graph.GraphPane);
            zedGraphControlWaterGraph.Graph.GraphPane.AxisChange();
            zedGraphControlWaterGraph.Graph.Invalidate();
        }


        /// <summary>
        /// Adds a text object positioned in axis scale coordinates, so x is the date value and y
        /// the data value. The text is rotated 90 degrees and drawn without a border, and the
        /// caller chooses its alignment around that point.
        /// </summary>
        public void AddText(String text, float x, float y, ZedGraph.AlignH alignH,
                    ZedGraph.AlignV alignV)
        {
            TextObj tx = new TextObj(text, x, y);
            tx.Location.CoordinateFrame = ZedGraph.CoordType.AxisXYScale;
            tx.Location.AlignH = alignH;
            tx.Location.AlignV = alignV;
            tx.FontSpec.StringAlignment = StringAlignment.Near;
            tx.FontSpec.Angle = 90.0f;
            tx.FontSpec.Border.IsVisible = false;
            zedGraphControlWaterGraph.Graph.GraphPane.GraphObjList.Add(tx);
        }


    }

}

/*
 * Draws sounding diagrams ("geo images") into an embedded drawing control through a
 * GeoImageHandler, and keeps a list of the packets it has added. Because of that list,
 * ReAddLastGeoImages can rebuild the handler's contents after gih.Clear, and ReDraw chains clear,
 * re-add and draw. FirstInit must run before images are added or cleared, because it creates the
 * list. It also loads the NpSOptions data set from the options file or builds defaults, and passes
 * that data set to the handler as its draw options on each Clear or re-add.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.NPSoundings.Common;
using GARNOTRO.Base.Drawing;
using GARNOTRO.Base.Drawing.VectorDrawSpecific;
using System.Data;
using VidLibNet;
using System.IO;

namespace Cyvovo.Beldalio.NPSoundingsEditor
{
    public partial class SoundingDiagramViewer : UserControl
    {
        #region Variables

        public VectorCadCommands vCadCmdGeo;
        public VectorDrawInterface vDrawGeo;
        RenderSettings renderSettingsGeo;
        public bool DrawSheet { get; set; }
        SoundingTypeSelector sts;
        GeoImageHandler gih;
        /// <summary>
        /// Each AddGeoImage appends one packet here; ReAddLastGeoImages uses the list to replay the
        /// images into gih after gih.Clear.
        /// </summary>
        List<GeoImageDataPacket> lastGeoImages;
        double lastHeight;

        public NpSOptionsDs npsods = new NpSOptionsDs();
        /// <summary>
        /// Set by ReadNpSOptions when the options file is absent; FirstInit then saves the defaults
        /// it built.
        /// </summary>
        bool npsodsFileWasMissing;
        public Globals g = new Globals();
        #endregion

        public SoundingDiagramViewer()
        {
            InitializeComponent();
        }

        public bool AddThirdLevelNodeAsGeoImage(TreeNode childNode)
        {
            // The parent node is the location node; its row supplies the coordinates and PTUNNUS
            // used below, and the child node's tag supplies the sounding data set.
            TreeNode projectNode = childNode.Parent;
            LocationTreeTagObject lto = projectNode.Tag as LocationTreeTagObject;

            String projectName = lto.DataRow["projekti"].ToString();
            String piste = lto.DataRow["snr"].ToString();
            DataTable meteringsTable;
            DataTable interpretationMeterings;
            DataTable granularityTable;
            TreeNode snrNode = childNode.Parent;
            LocationTreeTagObject ltto = snrNode.Tag as LocationTreeTagObject;

            SoundingTreeTagObject tto = childNode.Tag as SoundingTreeTagObject;

            // The table names for the sounding and its measurements are looked up in sts by the
            // sounding's type, so an unknown type fails here.
            DataTable soundingTable = tto.SoundingDataSet.Tables[sts.Soundings[tto.SoundingType]];
            DataTable dtSoundingCommon = tto.SoundingDataSet.Tables["SO_ALLCOMMON"];
            meteringsTable = tto.SoundingDataSet.Tables[sts.Measurements[tto.SoundingType]];
            granularityTable = null;

            if (tto.SoundingDataSet.Tables.Contains("SO_GRANULARITY"))
                granularityTable = tto.SoundingDataSet.Tables["SO_GRANULARITY"];

            interpretationMeterings = null;
            // Interpretation measurements come from the sibling "TU" node, and only when that node
            // has a data set that contains TU_MEASURE; otherwise null is passed on.
            if (snrNode.Nodes.ContainsKey("TU"))
            {
                SoundingTreeTagObject tuTree = snrNode.Nodes[snrNode.Nodes.IndexOfKey("TU")].Tag as SoundingTreeTagObject;
                if (tuTree.HasSoundingDataSet)
                    if (tuTree.SoundingDataSet.Tables.Contains("TU_MEASURE"))
                        interpretationMeterings = tuTree.SoundingDataSet.Tables["TU_MEASURE"];
            }

            double x = NpConverter.StringToDouble(ltto.DataRow["XKOORD"].ToString(), true);
            double y = NpConverter.StringToDouble(ltto.DataRow["YKOORD"].ToString(), true);
            double z = NpConverter.StringToDouble(ltto.DataRow["ZKOORD"].ToString(), true);

            // Only the first row of the sounding and common tables is used, so an empty table
            // makes the row index throw.
            AddGeoImage(soundingTable.Rows[0], dtSoundingCommon.Rows[0], meteringsTable, interpretationMeterings, granularityTable, x, y, z);
            // AddGeoImage appends exactly one packet, so the last entry in the list is the one
            // just added and gets this location's PTUNNUS.
            lastGeoImages[lastGeoImages.Count - 1].sr["PTUNNUS"] = ltto.DataRow["PTUNNUS"];
            return true;
        }

        public void AddGeoImage(DataRow soundingRow, DataRow soundingCommonRow, DataTable meteringsTable, DataTable interpretationMeterings, DataTable granularityTable, double x, double y, double z)
        {
            lastHeight = z;
            // The derived soundings row is kept in the packet together with the source tables, so
            // a replay can pass gih the same inputs.
            var sr = GeoImageHandler.BuildSoundingsRow(soundingRow, meteringsTable, x, y, z, -9999);

            lastGeoImages.Add(new GeoImageDataPacket(soundingRow, soundingCommonRow, meteringsTable, interpretationMeterings, granularityTable, sr, z));
            gih.AddGeoImage(soundingRow, soundingCommonRow, new DataTable[] { meteringsTable, interpretationMeterings, granularityTable }, sr);
        }

        public void Clear()
        {
            // The drawing is cleared before gih is reset, and gih is then configured again because
            // gih.Clear is followed by a full re-setup of globals, options, axis, diagram type and
            // scales.
            ClearVDrawAndRefresh();
            lastGeoImages.Clear();
            gih.Clear();
            gih.SetGlobals(ref g);
            gih.DrawOptions = npsods;
            gih.DepthAxisMode = GeoImage.Axis.Xaxis;
            gih.DiagramType = SoundingsDiagramType.Standard;
            gih.ScaleVector = new VidLibNet.Point3d(2, 0.1, 2);
            // SetScales runs after DiagramType and ScaleVector are set, and receives g by ref, so
            // it can update g.
            gih.SetScales(ref g, gih.DiagramType);
          }

        public void Draw()
        {
            renderSettingsGeo.FillColorRgb = new RenderColor(255, 255, 255);

            // These flags are set on gih.DrawOptions, which Clear and ReAddLastGeoImages point at
            // npsods.
            gih.DrawOptions.Diagram[0].DistanceText = false;
            gih.DrawOptions.Diagram[0].LeftRightText = false;
            gih.DrawOptions.Diagram[0].EstimatedSoilTypes = true;
            gih.DrawOptions.Diagram[0].InterpretatedSoilTypes = true;
            gih.DrawGridAndSetDrawPointAndScalesForSoundingsEditorDefaultDiagram(ref g);
            // Read after the grid call, which receives g by ref and can update it; for example a
            // PlineDiagramsScaleX of 40 gives each image an x offset of 10.
            gih.OffsetXperGeoImage = g.PlineDiagramsScaleX/4;
            gih.DrawGeoImages(false);

            if (DrawSheet)
                gih.DrawSheet(sts);
        }

        public void RefreshCad()
        {
            // Zooms with a factor of 0.9, unlike the call in Select, which passes no factor.
            Output.ZoomAndRefreshVDraw(vDrawGeo, 0.9);
        }

        public void ClearVDrawAndRefresh()
        {
            Output.ClearVDraw(vDrawGeo);
            RefreshCad();
        }

        public void ReAddLastGeoImages()
        {
            // Applies the same setup as Clear but keeps lastGeoImages, then feeds each saved
            // packet back to gih in its original order.
            gih.Clear();
            gih.SetGlobals(ref g);
            gih.DrawOptions = npsods;
            gih.DepthAxisMode = GeoImage.Axis.Xaxis;
            gih.DiagramType = SoundingsDiagramType.Standard;
            gih.ScaleVector = new VidLibNet.Point3d(2, 0.1, 2);
            gih.SetScales(ref g, gih.DiagramType);

            foreach (var gid in lastGeoImages)
                gih.AddGeoImage(gid.soundingRow, gid.soundingCommonRow, new DataTable[] { gid.dtMeterings, gid.dtInterpretations, gid.dtGranularity }, gid.sr);
        }

        #region AxVCad
        public void SetProgressBarPercent(double percent)
        {
            axVDGeoImage.SetProgressBarPercent(percent);
         }
        #endregion

        private void GetDefaultGlobals()
        {
            npsods = ReadNpSOptions();
        }

        private NpSOptionsDs ReadNpSOptions()
        {
            var nuoDs = new NpSOptionsDs();

            // When the file exists, each table it leaves empty gets one blank row, so later code
            // that reads row 0 finds a row.
            if (System.IO.File.Exists(Config.NpSOptionsFile))
            {
                nuoDs.Clear();
                nuoDs.ReadXml(Config.NpSOptionsFile);

                foreach (DataTable dt in nuoDs.Tables)
                    if (dt.Rows.Count < 1)
                        dt.Rows.Add(dt.NewRow());
            }
            else
                npsodsFileWasMissing = true;

            // This also covers a missing file, so Diagram[0] below always exists.
            if (nuoDs.Diagram.Count == 0)
                nuoDs.Diagram.AddDiagramRow(nuoDs.Diagram.NewDiagramRow());

            // Forced on after every read, whatever value the file holds.
            nuoDs.Diagram[0].SoilTypeBorder = true;

            return nuoDs;
        }

        public void FirstInit(SoundingTypeSelector soundingTypeSelector)
        {
            lastGeoImages = new List<GeoImageDataPacket>();

            GetDefaultGlobals();

            if (npsods.Diagram.Count < 1)
                npsods.Diagram.Rows.Add(npsods.Diagram.NewDiagramRow());

            // When the file existed, ReadNpSOptions has already added a blank row to every empty
            // table, so these Section and Map defaults apply when the file was missing.
            if (npsods.Section.Count < 1)
            {
                var row = npsods.Section.NewSectionRow();
                row.VerticalLines = true;
                row.HorLinesDistance = row.VertLinesDistance = 5;
                row.GWGraphTimeLimit = true;
                row.BeginDate = default(DateTime);
                row.EndDate = default(DateTime);
                npsods.Section.Rows.Add(row);
            }

            if (npsods.Map.Count < 1)
            {
                var row = npsods.Map.NewMapRow();
                row.Scale = 1;
                row.Coordinates = true;
                row.Samples = true;
                row.ProjOrWork = 1;
                row.GroundLevel = row.TerminationLevel = row.EstimatedSoilType = row.TrialPitKK = row.WorkAbove = true;                

                npsods.Map.Rows.Add(row);
            }



            // Saved before RemarkText is set, so the remark text from Config is not part of the
            // saved defaults.
            if (npsodsFileWasMissing)
                GeoImageScalesForm.SaveNpSOptions(npsods);

            npsods.Diagram[0].RemarkText = Config.Diagrams_RemarkText;

            Init(soundingTypeSelector);
        }

        public void ReDraw()
        {
            // Clears the drawing, then replays the saved images into gih, then draws; Draw relies
            // on the re-added images being present.
            Output.ClearVDraw(vDrawGeo);
            ReAddLastGeoImages();
            Draw();
        }
    }
}

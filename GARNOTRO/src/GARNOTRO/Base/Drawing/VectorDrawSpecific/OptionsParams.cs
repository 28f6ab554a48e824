/*
 * The drawing options that the Options form edits, saved to and read from XML. A struct, so that
 * a copy kept before editing stays as it was (the form's Cancel goes back to it).
 */
using System.Xml.Serialization;
using AxVDrawLib5;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    public struct OptionsParams
    {
        public RenderColor clrCursor;
        public RenderColor clrGrip;
        public RenderColor clrModelBk;
        public RenderColor clrOSnap;
        public RenderColor clrRubberBand;
        public int showWcsAxis;
        public double snapSpaceX;
        public double snapSpaceY;
        public double gridSpaceX;
        public double gridSpaceY;
        public double snapBaseX;
        public double snapBaseY;
        public double[] gridLimitsXYXY;
        public int statusBarCoordPrecision;

        [XmlIgnore]
        public int ShowWcsAxis { get { return showWcsAxis; } }
        [XmlIgnore]
        public double SnapSpaceX { get { return snapSpaceX; } }
        [XmlIgnore]
        public double SnapSpaceY { get { return snapSpaceY; } }
        [XmlIgnore]
        public double GridSpaceX { get { return gridSpaceX; } }
        [XmlIgnore]
        public double GridSpaceY { get { return gridSpaceY; } }
        [XmlIgnore]
        public double SnapBaseX { get { return snapBaseX; } }
        [XmlIgnore]
        public double SnapBaseY { get { return snapBaseY; } }
        [XmlIgnore]
        public double[] GridLimitsXYXY { get { return gridLimitsXYXY; } }
        [XmlIgnore]
        public int StatusBarCoordPrecision { get { return statusBarCoordPrecision; } }

        /// <summary>
        /// Applies the snap, grid, limits and model background colour to the control's document.
        /// </summary>
        public void ToVDraw(AxVDraw vdpro)
        {
            if (vdpro == null)
                return;
            VDrawI5.vdDocument doc = vdpro.ActiveDocument;
            if (snapSpaceX > 0 && snapSpaceY > 0)
                doc.SetSnapSpace(snapSpaceX, snapSpaceY);
            if (gridSpaceX > 0 && gridSpaceY > 0)
                doc.SetGridSpace(gridSpaceX, gridSpaceY);
            doc.SnapBase = new double[] { snapBaseX, snapBaseY, 0.0 };
            if (gridLimitsXYXY != null && gridLimitsXYXY.Length == 4)
                doc.Limits = new double[] { gridLimitsXYXY[0], gridLimitsXYXY[1], 0.0, gridLimitsXYXY[2], gridLimitsXYXY[3], 0.0 };
            doc.Model.BkColorEx.CopyFrom(VDrawConvert.Conv(clrModelBk, vdpro));
            vdpro.Redraw();
        }
    }
}

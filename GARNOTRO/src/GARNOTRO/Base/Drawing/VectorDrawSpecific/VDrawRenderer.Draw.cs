/*
 * Builds VectorDraw figures from the program's geometry and text objects. Each Draw overload asks
 * the active document to create a figure of a named type, copies coordinates and sizes into it,
 * and applies the pen settings through SetRenderSettings; circles and arcs also get fill settings.
 * The figure is then added to the document's entities through AddFigure. The returned ObjectId
 * wraps the added figure, or is null when the entity list refuses it.
 */
using System;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing.Entity;
using VDrawI5;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    //The drawing primitives of the renderer for a VectorDraw control.
    public partial class VDrawRenderer
    {
        private vdFigure CreateFigure(string type)
        {
            return ((vdDrawing)vdpro.ActiveDocument).CreateFigure(type);
        }

        /// <summary>
        /// Returns null when Entities.AddItem reports failure, so every Draw overload that ends
        /// here can return null; on success the figure is wrapped as a vdPrimary.
        /// </summary>
        private ObjectId AddFigure(vdFigure fig)
        {
            if (((vdDocument)vdpro.ActiveDocument).Entities.AddItem(fig))
            {
                return new VDrawObjectId((vdPrimary)fig);
            }
            return null;
        }

        public ObjectId Draw(VidLibNet.PolyLine polyline, RenderSettings render)
        {
            vdPolyline vdPoly = (vdPolyline)CreateFigure("VDPOLYLINE");
            // One row per vertex in enumeration order and three columns for X, Y and Z; for
            // example, two points give a 2×3 array.
            double[,] pts = new double[polyline.Count, 3];
            int i = 0;
            foreach (VidLibNet.Point3d p in polyline)
            {
                pts[i, 0] = p.X;
                pts[i, 1] = p.Y;
                pts[i, 2] = p.Z;
                i++;
            }
            vdPoly.VertexList = pts;
            return HandleVdPoly(vdPoly, render);
        }

        public ObjectId Draw(VidLibNet.PolyArc polyarc, RenderSettings render)
        {
            // An empty arc polyline adds nothing and returns null.
            if (polyarc.Count == 0)
                return null;
            vdPolyline vdPoly = (vdPolyline)CreateFigure("VDPOLYLINE");
            vdPoly.VertexList = polyarc.AsDoubleArray();
            double[] bulges = new double[polyarc.Count];
            // Entries 0 to Count-2 take BulgeAt(i) and the last entry stays 0.0, so three vertices
            // give {b0, b1, 0}.
            for (int i = 0; i < polyarc.Count - 1; i++)
                bulges[i] = polyarc.BulgeAt((uint)i);
            vdPoly.BulgeList = bulges;
            return HandleVdPoly(vdPoly, render);
        }

        public ObjectId Draw(VidLibNet.Line line, RenderSettings render)
        {
            vdLine vdL = (vdLine)CreateFigure("VDLINE");
            vdL.StartPoint = line.Point1.AsDoubleArray();
            vdL.EndPoint = line.Point2.AsDoubleArray();
            // Pen settings go on before AddFigure puts the figure into the document.
            SetRenderSettings((vdFigure)vdL, render);
            return AddFigure((vdFigure)vdL);
        }

        public ObjectId Draw(VidLibNet.Point3d pt, RenderSettings render)
        {
            vdPoint vdPt = (vdPoint)CreateFigure("VDPOINT");
            vdPt.InsertionPoint = pt.AsDoubleArray();
            SetRenderSettings((vdFigure)vdPt, render);
            return AddFigure((vdFigure)vdPt);
        }

        public ObjectId Draw(Text text, RenderSettings render)
        {
            vdText vdT = (vdText)CreateFigure("VDTEXT");
            vdT.TextString = text.TextString;
            vdT.Height = text.Height;
            SetRenderSettings((vdFigure)vdT, render);
            vdT.Rotation = text.Rotation;
            vdT.WidthFactor = text.WidthFactor;
            vdT.VerJustify = VerJustifyConv(text.VerJustify);
            vdT.HorJustify = HorJustifyConv(text.HorJustify);
            vdT.InsertionPoint = text.InsertionPoint.AsDoubleArray();
            // Left unset when the text has no alignment point, so the figure keeps the value it
            // was created with.
            if (text.AlignmentPoint != null)
                vdT.AlignmentPoint = text.AlignmentPoint.AsDoubleArray();
            return AddFigure((vdFigure)vdT);
        }

        public ObjectId Draw(VidLibNet.Circle circle, RenderSettings render)
        {
            vdCircle vdC = (vdCircle)CreateFigure("VDCIRCLE");
            vdC.CenterPoint = circle.Center.AsDoubleArray();
            vdC.Radius = circle.Radius;
            SetRenderSettings((vdFigure)vdC, render);
            // Fill mode, hatch, fill colour, transparency and boundary all come from the same
            // RenderSettings as the pen; transparency is cast to int.
            vdC.FillMode = FillModeConv(render.FillMode);
            vdC.hatchAngle = render.HatchAngle;
            vdC.hatchScale = render.HatchScale;
            SetFillColor(vdC.FillColor, render.FillColorRgb);
            vdC.SolidFillTransparency = (int)render.SolidFillTransparency;
            vdC.ShowBoundary = render.ShowFillBoundary;
            SetFillRenderSettings((vdFigure)vdC, render);
            return AddFigure((vdFigure)vdC);
        }

        public ObjectId Draw(VidLibNet.Arc arc, RenderSettings render)
        {
            vdArc vdA = (vdArc)CreateFigure("VDARC");
            vdA.CenterPoint = arc.Center.AsDoubleArray();
            double startAngle = arc.StartAngle;
            double endAngle = arc.EndAngle;
            // Both angles pass through Swap by reference, so the values set below are whatever
            // Swap leaves in them.
            Swap(ref startAngle, ref endAngle);
            vdA.StartAngle = startAngle;
            vdA.EndAngle = endAngle;
            vdA.Radius = arc.Radius;
            SetRenderSettings((vdFigure)vdA, render);
            vdA.FillMode = FillModeConv(render.FillMode);
            vdA.hatchAngle = render.HatchAngle;
            vdA.hatchScale = render.HatchScale;
            SetFillColor(vdA.FillColor, render.FillColorRgb);
            vdA.SolidFillTransparency = (int)render.SolidFillTransparency;
            vdA.ShowBoundary = render.ShowFillBoundary;
            SetFillRenderSettings((vdFigure)vdA, render);
            return AddFigure((vdFigure)vdA);
        }

        private static void SetFillColor(vdColor color, RenderColor rc)
        {
            // Pure white (255,255,255) is set as colour index 7 rather than as RGB; any other
            // value, even (255,255,254), is set channel by channel.
            if (rc.Red == 255 && rc.Green == 255 && rc.Blue == 255)
            {
                color.ColorIndex = 7; //white
            }
            else
            {
                color.Red = rc.Red;
                color.Green = rc.Green;
                color.Blue = rc.Blue;
            }
            // The ByLayer and ByBlock flags are copied in both cases.
            color.ByLayer = rc.ByLayer;
            color.ByBlock = rc.ByBlock;
        }

        private void SetRenderSettings(vdFigure vdFig, RenderSettings render)
        {
            vdDocument doc = (vdDocument)vdpro.ActiveDocument;
            if (render.Layer != null)
            {
                //add the layer; the active layer stays as it was
                string origLayer = doc.ActiveLayer;
                doc.Layers.Add(render.Layer);
                doc.ActiveLayer = origLayer;
                vdFig.LayerName = render.Layer;
            }
            // Line weight and line type scale are always set; the pen style is set only when a
            // line type is named, otherwise the figure keeps its default style.
            vdFig.LineWeight = LineWeightConv(render.LineWeight);
            vdFig.LineTypeScale = render.LineTypeScale;
            if (render.LineType != null)
                vdFig.PenStyle = LineTypeConv(render.LineType);
            // Same white rule as SetFillColor: exactly (255,255,255) becomes colour index 7, and
            // anything else is written as RGB.
            if (render.ColorRgb.Red == 255 && render.ColorRgb.Green == 255 && render.ColorRgb.Blue == 255)
            {
                vdFig.PenColor.ColorIndex = 7; //white
            }
            else
            {
                vdFig.PenColor.Red = render.ColorRgb.Red;
                vdFig.PenColor.Green = render.ColorRgb.Green;
                vdFig.PenColor.Blue = render.ColorRgb.Blue;
            }
            vdFig.PenColor.ByBlock = render.ColorRgb.ByBlock;
            vdFig.PenColor.ByLayer = render.ColorRgb.ByLayer;
        }
    }
}

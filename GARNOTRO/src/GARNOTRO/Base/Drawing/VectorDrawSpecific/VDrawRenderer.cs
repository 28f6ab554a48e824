/*
 * Adapts the program's drawing model to a VectorDraw control: geometry with its render settings
 * becomes VectorDraw entities in the control's active document, and each added entity is handed
 * back as a VDrawObjectId, or null when adding fails. Draw(Geometry) dispatches on the runtime
 * type, the list overloads call it for each item, and HandleVdPoly and InsertBlock do the work for
 * polylines and block references. Pairs of static converters translate justification, fill mode,
 * line type and line weight values in both directions. Most model-to-VectorDraw converters throw
 * on an unlisted value, while every reverse converter falls back to a default. The only state is
 * the control passed to the constructor, which each insertion reaches through its ActiveDocument.
 */
using System;
using AxVDrawLib5;
using GARNOTRO.Base.Drawing.Entity;
using VDrawI5;
using VdConstLnWt = VDrawI5.VdConstLineWeight;
using LW = GARNOTRO.Base.Drawing.RenderSettings.LW;

namespace GARNOTRO.Base.Drawing.VectorDrawSpecific
{
    //A renderer for a VectorDraw control. 
    public partial class VDrawRenderer : Renderer
    {
        /// <summary>
        /// The control whose active document receives the entities this renderer creates; it is
        /// assigned by the constructor and read on each insertion.
        /// </summary>
        private AxVDraw vdpro;

        /// <summary>
        /// Maps a VectorDraw horizontal justification to the model's value, one member per named
        /// case; any other value falls back to LEFT instead of throwing.
        /// </summary>
        internal static Text.HorJustifyType HorJustifyConv(VdConstHorJust hor)
        {
            switch (hor)
            {
                case VdConstHorJust.VdTextHorAligned:
                    return Text.HorJustifyType.ALIGNED;
                case VdConstHorJust.VdTextHorCenter:
                    return Text.HorJustifyType.CENTER;
                case VdConstHorJust.VdTextHorFit:
                    return Text.HorJustifyType.FIT;
                case VdConstHorJust.VdTextHorLeft:
                    return Text.HorJustifyType.LEFT;
                case VdConstHorJust.VdTextHorRight:
                    return Text.HorJustifyType.RIGHT;
                default:
                    return Text.HorJustifyType.LEFT;
            }
        }

        /// <summary>
        /// Reverse of the mapping above, but a value outside the five listed cases throws rather
        /// than defaulting.
        /// </summary>
        internal static VdConstHorJust HorJustifyConv(Text.HorJustifyType hor)
        {
            switch (hor)
            {
                case Text.HorJustifyType.ALIGNED:
                    return VdConstHorJust.VdTextHorAligned;
                case Text.HorJustifyType.CENTER:
                    return VdConstHorJust.VdTextHorCenter;
                case Text.HorJustifyType.FIT:
                    return VdConstHorJust.VdTextHorFit;
                case Text.HorJustifyType.LEFT:
                    return VdConstHorJust.VdTextHorLeft;
                case Text.HorJustifyType.RIGHT:
                    return VdConstHorJust.VdTextHorRight;
                default:
                    throw new Exception("invalid hor justify type");
            }
        }

        /// <summary>
        /// Maps the model's vertical justification to VectorDraw, with MIDDLE going to
        /// VdTextVerCen; an unlisted value throws, whereas the overload below returns BASELINE for
        /// anything it does not recognise.
        /// </summary>
        internal static VdConstVerJust VerJustifyConv(Text.VerJustifyType ver)
        {
            switch (ver)
            {
                case Text.VerJustifyType.BASELINE:
                    return VdConstVerJust.VdTextVerBaseLine;
                case Text.VerJustifyType.BOTTOM:
                    return VdConstVerJust.VdTextVerBottom;
                case Text.VerJustifyType.MIDDLE:
                    return VdConstVerJust.VdTextVerCen;
                case Text.VerJustifyType.TOP:
                    return VdConstVerJust.VdTextVerTop;
                default:
                    throw new Exception("invalid ver justify type");
            }
        }

        /// <summary>
        /// Every path returns one of the four listed model values, so a round trip from VectorDraw
        /// to the model and back through the overload above cannot reach its throwing default.
        /// </summary>
        internal static Text.VerJustifyType VerJustifyConv(VdConstVerJust ver)
        {
            switch (ver)
            {
                case VdConstVerJust.VdTextVerBaseLine:
                    return Text.VerJustifyType.BASELINE;
                case VdConstVerJust.VdTextVerBottom:
                    return Text.VerJustifyType.BOTTOM;
                case VdConstVerJust.VdTextVerCen:
                    return Text.VerJustifyType.MIDDLE;
                case VdConstVerJust.VdTextVerTop:
                    return Text.VerJustifyType.TOP;
                default:
                    return Text.VerJustifyType.BASELINE;
            }
        }

        /// <summary>
        /// Translates a VectorDraw fill mode into the model's fill type; the single and double
        /// hatch modes become LINE and DOUBLE, and any other value is read as NONE.
        /// </summary>
        internal static RenderSettings.FillModeType FillModeConv(VdConstFill fill)
        {
            switch (fill)
            {
                case VdConstFill.VdFillModeNone:
                    return RenderSettings.FillModeType.NONE;
                case VdConstFill.VdFillModeSolid:
                    return RenderSettings.FillModeType.SOLID;
                case VdConstFill.VdFillModeHatchBDiagonal:
                    return RenderSettings.FillModeType.BDIAGONAL;
                case VdConstFill.VdFillModeHatchCross:
                    return RenderSettings.FillModeType.CROSS;
                case VdConstFill.VdFillModeHatchDiagCross:
                    return RenderSettings.FillModeType.DIAGCROSS;
                case VdConstFill.VdFillModeHatchFDiagonal:
                    return RenderSettings.FillModeType.FDIAGONAL;
                case VdConstFill.VdFillModeHatchHorizontal:
                    return RenderSettings.FillModeType.HORIZONTAL;
                case VdConstFill.VdFillModeHatchVertical:
                    return RenderSettings.FillModeType.VERTICAL;
                case VdConstFill.VdFillModeSingleHatch:
                    return RenderSettings.FillModeType.LINE;
                case VdConstFill.VdFillModeDoubleHatch:
                    return RenderSettings.FillModeType.DOUBLE;
                default:
                    return RenderSettings.FillModeType.NONE;
            }
        }

        /// <summary>
        /// Inverse of the mapping above, case for case. Unlike most model-to-VectorDraw converters
        /// here it does not throw on an unlisted value but returns VdFillModeNone.
        /// </summary>
        internal static VdConstFill FillModeConv(RenderSettings.FillModeType fill)
        {
            switch (fill)
            {
                case RenderSettings.FillModeType.NONE:
                    return VdConstFill.VdFillModeNone;
                case RenderSettings.FillModeType.SOLID:
                    return VdConstFill.VdFillModeSolid;
                case RenderSettings.FillModeType.BDIAGONAL:
                    return VdConstFill.VdFillModeHatchBDiagonal;
                case RenderSettings.FillModeType.CROSS:
                    return VdConstFill.VdFillModeHatchCross;
                case RenderSettings.FillModeType.DIAGCROSS:
                    return VdConstFill.VdFillModeHatchDiagCross;
                case RenderSettings.FillModeType.FDIAGONAL:
                    return VdConstFill.VdFillModeHatchFDiagonal;
                case RenderSettings.FillModeType.HORIZONTAL:
                    return VdConstFill.VdFillModeHatchHorizontal;
                case RenderSettings.FillModeType.VERTICAL:
                    return VdConstFill.VdFillModeHatchVertical;
                case RenderSettings.FillModeType.LINE:
                    return VdConstFill.VdFillModeSingleHatch;
                case RenderSettings.FillModeType.DOUBLE:
                    return VdConstFill.VdFillModeDoubleHatch;
                default:
                    return VdConstFill.VdFillModeNone;
            }
        }

        /// <summary>
        /// Builds a new LineType for each recognised VectorDraw pen, with the solid pen becoming
        /// LT_CONTINUOUS; any pen not listed falls out of the switch to LineTypeName.UNKNOWN.
        /// </summary>
        internal static LineType LineTypeConv(VdConstPen pen)
        {
            switch (pen)
            {
                case VdConstPen.VdPenSolid:
                    return new LineType(LineTypeName.LT_CONTINUOUS);
                case VdConstPen.VdLineTypeDASHDOT:
                    return new LineType(LineTypeName.LT_DASHDOT);
                case VdConstPen.VdLineTypeDASHED:
                    return new LineType(LineTypeName.LT_DASHED);
                case VdConstPen.VdLineTypeBORDER:
                    return new LineType(LineTypeName.LT_BORDER);
                case VdConstPen.VdLineTypeCENTER:
                    return new LineType(LineTypeName.LT_CENTER);
                case VdConstPen.VdPenByBlock:
                    return new LineType(LineTypeName.LT_BYBLOCK);
                case VdConstPen.VdPenByLayer:
                    return new LineType(LineTypeName.LT_BYLAYER);
                case VdConstPen.VdLineTypeDIVIDE:
                    return new LineType(LineTypeName.LT_DIVIDE);
                case VdConstPen.VdLineTypeDOT:
                    return new LineType(LineTypeName.LT_DOT);
            }
            return new LineType(LineTypeName.UNKNOWN);
        }
        /// <summary>
        /// Maps a LineType back to a pen through its LType. UNKNOWN goes to VdPenByLayer, so a pen
        /// the method above did not recognise comes back as by-layer: unlisted pen, then UNKNOWN,
        /// then VdPenByLayer. Any LType outside the switch throws, and a null lt throws when LType
        /// is read.
        /// </summary>
        internal VdConstPen LineTypeConv(LineType lt)
        {
            switch (lt.LType)
            {
                case LineTypeName.LT_BYBLOCK:
                    return VdConstPen.VdPenByBlock;
                case LineTypeName.LT_BYLAYER:
                    return VdConstPen.VdPenByLayer;
                case LineTypeName.LT_CONTINUOUS:
                    return VdConstPen.VdPenSolid;
                case LineTypeName.LT_DASHDOT:
                    return VdConstPen.VdLineTypeDASHDOT;
                case LineTypeName.LT_DASHED:
                    return VdConstPen.VdLineTypeDASHED;
                case LineTypeName.LT_DOT:
                    return VdConstPen.VdLineTypeDOT;
                case LineTypeName.LT_BORDER:
                    return VdConstPen.VdLineTypeBORDER;
                case LineTypeName.LT_CENTER:
                    return VdConstPen.VdLineTypeCENTER;
                case LineTypeName.LT_DIVIDE:
                    return VdConstPen.VdLineTypeDIVIDE;
                case LineTypeName.UNKNOWN:
                    return VdConstPen.VdPenByLayer;
            }
            throw new Exception("invalid linetype");
        }

        /// <summary>
        /// Maps each listed value to the VectorDraw line weight constant of the same name, aliased
        /// here as VdConstLnWt; a value outside the list throws.
        /// </summary>
        internal static VdConstLnWt LineWeightConv(LW lw)
        {
            switch (lw)
            {
                case LW.LW_0:
                    return VdConstLnWt.LW_0;
                case LW.LW_5:
                    return VdConstLnWt.LW_5;
                case LW.LW_9:
                    return VdConstLnWt.LW_9;
                case LW.LW_13:
                    return VdConstLnWt.LW_13;
                case LW.LW_15:
                    return VdConstLnWt.LW_15;
                case LW.LW_18:
                    return VdConstLnWt.LW_18;
                case LW.LW_20:
                    return VdConstLnWt.LW_20;
                case LW.LW_25:
                    return VdConstLnWt.LW_25;
                case LW.LW_30:
                    return VdConstLnWt.LW_30;
                case LW.LW_35:
                    return VdConstLnWt.LW_35;
                case LW.LW_40:
                    return VdConstLnWt.LW_40;
                case LW.LW_50:
                    return VdConstLnWt.LW_50;
                case LW.LW_53:
                    return VdConstLnWt.LW_53;
                case LW.LW_60:
                    return VdConstLnWt.LW_60;
                case LW.LW_70:
                    return VdConstLnWt.LW_70;
                case LW.LW_80:
                    return VdConstLnWt.LW_80;
                case LW.LW_100:
                    return VdConstLnWt.LW_100;
                case LW.LW_106:
                    return VdConstLnWt.LW_106;
                case LW.LW_120:
                    return VdConstLnWt.LW_120;
                case LW.LW_140:
                    return VdConstLnWt.LW_140;
                case LW.LW_158:
                    return VdConstLnWt.LW_158;
                case LW.LW_200:
                    return VdConstLnWt.LW_200;
                case LW.LW_211:
                    return VdConstLnWt.LW_211;
                case LW.LW_BYBLOCK:
                    return VdConstLnWt.LW_BYBLOCK;
                case LW.LW_BYLAYER:
                    return VdConstLnWt.LW_BYLAYER;
                case LW.LW_DOCUMENTDEFAULT:
                    return VdConstLnWt.LW_DOCUMENTDEFAULT;
            }
            throw new Exception("invalid lineweight");
        }

        /// <summary>
        /// Reverse name-for-name mapping; a constant not in the list becomes LW_BYLAYER instead of
        /// throwing, so this direction always yields a value the method above accepts.
        /// </summary>
        internal static LW LineWeightConv(VdConstLnWt lw)
        {
            switch (lw)
            {
                case VdConstLnWt.LW_0:
                    return LW.LW_0;
                case VdConstLnWt.LW_5:
                    return LW.LW_5;
                case VdConstLnWt.LW_9:
                    return LW.LW_9;
                case VdConstLnWt.LW_13:
                    return LW.LW_13;
                case VdConstLnWt.LW_15:
                    return LW.LW_15;
                case VdConstLnWt.LW_18:
                    return LW.LW_18;
                case VdConstLnWt.LW_20:
                    return LW.LW_20;
                case VdConstLnWt.LW_25:
                    return LW.LW_25;
                case VdConstLnWt.LW_30:
                    return LW.LW_30;
                case VdConstLnWt.LW_35:
                    return LW.LW_35;
                case VdConstLnWt.LW_40:
                    return LW.LW_40;
                case VdConstLnWt.LW_50:
                    return LW.LW_50;
                case VdConstLnWt.LW_53:
                    return LW.LW_53;
                case VdConstLnWt.LW_60:
                    return LW.LW_60;
                case VdConstLnWt.LW_70:
                    return LW.LW_70;
                case VdConstLnWt.LW_80:
                    return LW.LW_80;
                case VdConstLnWt.LW_100:
                    return LW.LW_100;
                case VdConstLnWt.LW_106:
                    return LW.LW_106;
                case VdConstLnWt.LW_120:
                    return LW.LW_120;
                case VdConstLnWt.LW_140:
                    return LW.LW_140;
                case VdConstLnWt.LW_158:
                    return LW.LW_158;
                case VdConstLnWt.LW_200:
                    return LW.LW_200;
                case VdConstLnWt.LW_211:
                    return LW.LW_211;
                case VdConstLnWt.LW_BYBLOCK:
                    return LW.LW_BYBLOCK;
                case VdConstLnWt.LW_BYLAYER:
                    return LW.LW_BYLAYER;
                case VdConstLnWt.LW_DOCUMENTDEFAULT:
                    return LW.LW_DOCUMENTDEFAULT;
            }
            return LW.LW_BYLAYER;
        }

        /// <summary>
        /// Keeps the given control for all later drawing. Nothing is checked here, so a null
        /// control only surfaces as an exception at the first call that reads its ActiveDocument.
        /// </summary>
        public VDrawRenderer(AxVDraw vdpro)
        {
            this.vdpro = vdpro;
        }

        /// <summary>
        /// Delegates to Draw with the same polyline and settings; the list overload Draw3D routes
        /// polylines through here and every other geometry through Draw(Geometry).
        /// </summary>
        public ObjectId Draw3D(VidLibNet.PolyLine polyline, RenderSettings render)
        {
            return Draw(polyline, render);
        }

        /// <summary>
        /// Applies render settings to an already built VectorDraw polyline, adds it to the active
        /// document's entities and wraps it in a VDrawObjectId. The figure settings from
        /// SetRenderSettings go first, then the plain fill fields, then the gradient settings, and
        /// the entity is added only after all of them are set. When AddItem reports false the
        /// result is null, so callers can receive null ids.
        /// </summary>
        private ObjectId HandleVdPoly(vdPolyline vdPoly, RenderSettings render)
        {
            SetRenderSettings((vdFigure)vdPoly, render);
            vdPoly.FillMode = FillModeConv(render.FillMode);
            vdPoly.hatchAngle = render.HatchAngle;
            vdPoly.hatchScale = render.HatchScale;
            // Pure white (255, 255, 255) is set through a colour index instead of RGB components;
            // any other colour is copied component by component, so 255, 255, 254 takes the else
            // branch.
            if (render.FillColorRgb.Red == 255 && render.FillColorRgb.Green == 255 && render.FillColorRgb.Blue == 255)
            {
                vdPoly.FillColor.ColorIndex = 7; //white
            }
            else
            {
                vdPoly.FillColor.Red = render.FillColorRgb.Red;
                vdPoly.FillColor.Green = render.FillColorRgb.Green;
                vdPoly.FillColor.Blue = render.FillColorRgb.Blue;
            }
            // These flags are copied after either branch, so they apply whether the colour was
            // given by index or by RGB.
            vdPoly.FillColor.ByLayer = render.FillColorRgb.ByLayer;
            vdPoly.FillColor.ByBlock = render.FillColorRgb.ByBlock;
            vdPoly.SolidFillTransparency = (int)render.SolidFillTransparency;
            vdPoly.ShowBoundary = render.ShowFillBoundary;
            // Runs after the plain fill fields so the gradient settings are written on top of
            // them; nothing changes unless the figure's wrapper object is a hatch figure.
            SetFillRenderSettings((vdFigure)vdPoly, render);
            if(((vdDocument)vdpro.ActiveDocument).Entities.AddItem((vdFigure)vdPoly))
            {
                return new VDrawObjectId((vdPrimary)vdPoly);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies gradient settings from render onto a hatch figure's properties; a figure whose
        /// HatchProperties is null is left untouched.
        /// </summary>
        private void SetGradientHatch(VectorDraw.Professional.vdObjects.IvdHatchFigure hatchFigure, RenderSettings render)
        {
            if (hatchFigure.HatchProperties == null)
            {
                return;
            }
            // HatchMode is only applied when it actually holds a HatchingMethod; null or any other
            // value keeps the figure's current hatch mode.
            if (render.HatchMode != null && render.HatchMode is VectorDraw.Render.vdRender.HatchingMethod)
            {
                hatchFigure.HatchProperties.HatchMode = (VectorDraw.Render.vdRender.HatchingMethod)render.HatchMode;
            }
            // The angle and the second gradient colour are written unconditionally, even when the
            // gradient type chosen below is GT_None.
            hatchFigure.HatchProperties.gradientAngle = render.GradientAngle;
            hatchFigure.HatchProperties.gradientColor2.Red = (byte)render.FillColor2GradientRgb.Red;
            hatchFigure.HatchProperties.gradientColor2.Green = (byte)render.FillColor2GradientRgb.Green;
            hatchFigure.HatchProperties.gradientColor2.Blue = (byte)render.FillColor2GradientRgb.Blue;

            // Each model gradient type selects the VectorDraw type of the same shape; NONE and any
            // unlisted value both give GT_None.
            switch (render.GradientFillMode)
            {
                case RenderSettings.GradientFillModeType.HEMISPHERICAL:
                    hatchFigure.HatchProperties.gradientTypeProp = 
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_HemiSpherical;
                    break;
                case RenderSettings.GradientFillModeType.HEMISPHERICALINVERTED:
                    hatchFigure.HatchProperties.gradientTypeProp = 
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_HemiSphericalInverted;
                    break;
                case RenderSettings.GradientFillModeType.LINEAR:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_Linear;
                    break;
                case RenderSettings.GradientFillModeType.LINEARINVERTED:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_LinearInverted;
                    break;
                case RenderSettings.GradientFillModeType.NONE:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_None;
                    break;
                case RenderSettings.GradientFillModeType.SPHERICAL:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_Spherical;
                    break;
                case RenderSettings.GradientFillModeType.SPHERICALINVERTED:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_SphericalInverted;
                    break;
                default:
                    hatchFigure.HatchProperties.gradientTypeProp =
                        VectorDraw.Render.vdGdiPenStyle.GradientType.GT_None;
                    break;
            }
        }

        /// <summary>
        /// Reads the wrapper object behind the figure and forwards it to SetGradientHatch only when
        /// it implements IvdHatchFigure; any other figure returns without change.
        /// </summary>
        private void SetFillRenderSettings(vdFigure vdFig, RenderSettings render)
        {
            object wo = vdFig.WrapperObject;
            if (wo is VectorDraw.Professional.vdObjects.IvdHatchFigure)
            {
                SetGradientHatch(wo as VectorDraw.Professional.vdObjects.IvdHatchFigure, render);
            }
        }

        public void AddRotationTransform(double angle, VidLibNet.Line axis, VidLibNet.Point3d p)
        {
        }
        public void AddDisplacementTransform(VidLibNet.Point3d p)
        {
        }
        public void ClearAllTransforms()
        {
        }

        /// <summary>
        /// Exchanges two doubles through their references.
        /// </summary>
        private void Swap(ref double a, ref double b)
        {
            double tmp = a;
            a = b;
            b = tmp;
        }

        /// <summary>
        /// Dispatches on the runtime type of geometry to the typed Draw overload. Tests run in the
        /// listed order and the first match wins. A null geometry fails every is test and, like any
        /// unlisted type, ends in the "unknown geometry" exception.
        /// </summary>
        public ObjectId Draw(VidLibNet.Geometry geometry, RenderSettings rs)
        {
            if (geometry is VidLibNet.PolyLine)
            {
                return Draw((VidLibNet.PolyLine)geometry, rs);
            }
            if (geometry is VidLibNet.PolyArc)
            {
                return Draw((VidLibNet.PolyArc)geometry, rs);
            }
            if (geometry is VidLibNet.Point3d)
            {
                return Draw((VidLibNet.Point3d)geometry, rs);
            }
            if (geometry is VidLibNet.Line)
            {
                return Draw((VidLibNet.Line)geometry, rs);
            }
            if (geometry is VidLibNet.Circle)
            {
                return Draw((VidLibNet.Circle)geometry, rs);
            }
            if (geometry is VidLibNet.Arc)
            {
                return Draw((VidLibNet.Arc)geometry, rs);
            }
            if (geometry is GARNOTRO.Base.Drawing.Entity.Text)
            {
                return Draw((GARNOTRO.Base.Drawing.Entity.Text)geometry, rs);
            }
            if (geometry is Entity.Block)
            {
                return Draw((Entity.Block)geometry, rs);
            }
            throw new Exception("unknown geometry");
        }

        /// <summary>
        /// Draws each pair in list order; the returned list holds one id per pair at the same
        /// index, and a null id returned for a pair stays in its slot. An exception from any item,
        /// such as an unknown geometry, propagates and no list is returned.
        /// </summary>
        public System.Collections.Generic.List<ObjectId> Draw(
            System.Collections.Generic.List<GeomRenderPair> grp)
        {
            System.Collections.Generic.List<ObjectId> ids = 
                new System.Collections.Generic.List<ObjectId>(grp.Count);
            for (int i = 0; i < grp.Count; i++)
            {
                ids.Add(Draw(grp[i].Geometry, grp[i].RenderSettings));
            }
            return ids;
        }

        /// <summary>
        /// Same contract as the list Draw, but polylines go through Draw3D and the whole loop runs
        /// inside a TransactionHelper, which the using block disposes even when an item throws.
        /// </summary>
        public System.Collections.Generic.List<ObjectId> Draw3D(
            System.Collections.Generic.List<GeomRenderPair> grp)
        {
            System.Collections.Generic.List<ObjectId> ids =
                new System.Collections.Generic.List<ObjectId>(grp.Count);
            using (TransactionHelper th = new TransactionHelper())
            {
                for (int i = 0; i < grp.Count; i++)
                {
                    if (grp[i].Geometry is VidLibNet.PolyLine)
                    {
                        ids.Add(Draw3D((VidLibNet.PolyLine)grp[i].Geometry, grp[i].RenderSettings));
                    }
                    else
                    {
                        ids.Add(Draw(grp[i].Geometry, grp[i].RenderSettings));
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Inserts a reference to the block's name at its insertion point with its scales, rotation
        /// and attributes; of the render settings only the layer is used.
        /// </summary>
        public ObjectId Draw(Block block, RenderSettings render)
        {
            return InsertBlock(vdpro, block.InsertPt, block.Name, block.XScale,
                              block.YScale, block.RotRad, render.Layer, block.Attributes);
        }

        /// <summary>
        /// Static and given the control explicitly, so it does not depend on a renderer instance.
        /// The insertion point is passed to the document as a double array. Returns a VDrawObjectId
        /// for the new insert, or null when the document's InsertBlock returns null.
        /// </summary>
        internal static ObjectId InsertBlock(AxVDraw vdpro, VidLibNet.Point3d insertPt, string name, double xScale, double yScale,
                                             double rotRad, string layer, Attributes attributes)
        {
            vdInsert insb = ((vdDocument)vdpro.ActiveDocument).Entities.InsertBlock(insertPt.AsDoubleArray(), name, xScale, yScale, rotRad);
            if (insb != null)
            {
                // A null layer leaves the insert's layer untouched; otherwise the layer name is
                // added to the document's layers first and then assigned to the insert.
                if (layer != null)
                {
                    ((vdDocument)vdpro.ActiveDocument).Layers.Add(layer);
                    insb.LayerName = layer;
                }
                // Attribute values are written only when a collection is given; null skips the
                // step.
                if (attributes != null)
                {
                    SetAttributes(insb, attributes);
                }
                return new VDrawObjectId((vdPrimary)insb);
            }
            else //for debug only
            {
                // Breaks into an attached debugger so a failed insertion can be inspected at this
                // point; without a debugger the method just returns null.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                return null;
            }
        }

        /// <summary>
        /// Writes values into the insert's attributes by tag. Invalidate runs before the changes
        /// and Update after them, bracketing the loop. Each tag found on the insert is looked up in
        /// attributes; a tag for which Get returns null keeps its current value, and entries whose
        /// tags the insert lacks are never visited.
        /// </summary>
        private static void SetAttributes(vdInsert block, Attributes attributes)
        {
            block.Invalidate();
            // The index is a short, and GetNumOfAttributes is called again on each pass of the
            // loop.
            for (short i = 0; i < block.GetNumOfAttributes(); i++)
            {
                string tag = block.GetAttribTagItem(i);
                string value = attributes.Get(tag);
                if (value != null)
                {
                    block.SetAttribValue(tag, value);
                }
            }
            block.Update();
        }
    }
}

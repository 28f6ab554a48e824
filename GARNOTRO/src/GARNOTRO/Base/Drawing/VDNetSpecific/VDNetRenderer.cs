/*
 * Turns the program's geometry and render settings into VectorDraw figures and adds them to the
 * active layout of one vdDocument. Draw(Geometry) picks a typed Draw overload by runtime type.
 * Each overload builds a vd figure and passes it through SetRenderSettings for layer, lineweight,
 * line type and pen color. Polylines, circles and arcs also get hatch properties, and each figure
 * is then added to the active layout and wrapped in a VDNetObjectId. Static converters map
 * justification, lineweight, line type and fill enums between the program and VectorDraw, and
 * block inserts are loaded by name or from file.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARNOTRO.Base.Drawing.VDNetSpecific
{
	/// <summary>
	/// Each Draw call builds one figure, adds it to vdDoc's active layout, and returns an id that
	/// wraps that figure.
	/// </summary>
	public class VDNetRenderer : Renderer
	{
		/// <summary>
		/// The target document, set only by the constructor. Line type lookups, layer creation and
		/// adding entities all go through it.
		/// </summary>
		private VectorDraw.Professional.vdObjects.vdDocument vdDoc;

		/// <summary>
		/// Maps VectorDraw horizontal justification one-to-one onto the program's enum. Any value
		/// outside the five cases falls out of the switch to the thrown Exception; there is no
		/// default mapping.
		/// </summary>
		internal static GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType HorJustifyConv( VectorDraw.Professional.Constants.VdConstHorJust hor )
		{
			switch ( hor )
			{
				case VectorDraw.Professional.Constants.VdConstHorJust.vdAligned:
					return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED;
				case VectorDraw.Professional.Constants.VdConstHorJust.vdCenter:
					return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER;
				case VectorDraw.Professional.Constants.VdConstHorJust.vdFit:
					return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT;
				case VectorDraw.Professional.Constants.VdConstHorJust.vdLeft:
					return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.LEFT;
				case VectorDraw.Professional.Constants.VdConstHorJust.vdRight:
					return GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.RIGHT;
			}
			throw new Exception( "invalid hor justify type" );
		}

		/// <summary>
		/// Inverse of the mapping above, used by Draw(Text). An unlisted value throws, which aborts
		/// the text draw before the figure is added.
		/// </summary>
		internal static VectorDraw.Professional.Constants.VdConstHorJust HorJustifyConv( GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType hor )
		{
			switch ( hor )
			{
				case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.ALIGNED:
					return VectorDraw.Professional.Constants.VdConstHorJust.vdAligned;
				case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.CENTER:
					return VectorDraw.Professional.Constants.VdConstHorJust.vdCenter;
				case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.FIT:
					return VectorDraw.Professional.Constants.VdConstHorJust.vdFit;
				case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.LEFT:
					return VectorDraw.Professional.Constants.VdConstHorJust.vdLeft;
				case GARNOTRO.Base.Drawing.Entity.Text.HorJustifyType.RIGHT:
					return VectorDraw.Professional.Constants.VdConstHorJust.vdRight;
			}
			throw new Exception( "invalid hor justify type" );
		}

		/// <summary>
		/// Maps the four vertical justification values one-to-one for Draw(Text). Anything else
		/// throws instead of falling back to a default.
		/// </summary>
		internal static VectorDraw.Professional.Constants.VdConstVerJust VerJustifyConv( GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType ver )
		{
			switch ( ver )
			{
				case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BASELINE:
					return VectorDraw.Professional.Constants.VdConstVerJust.vdBaseLine;
				case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BOTTOM:
					return VectorDraw.Professional.Constants.VdConstVerJust.vdBottom;
				case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.MIDDLE:
					return VectorDraw.Professional.Constants.VdConstVerJust.vdMiddle;
				case GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.TOP:
					return VectorDraw.Professional.Constants.VdConstVerJust.vdTop;
			}
			throw new Exception( "invalid ver justify type" );
		}

		/// <summary>
		/// Reverse of the vertical mapping, so a value converted one way and back comes out
		/// unchanged.
		/// </summary>
		internal static GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType VerJustifyConv( VectorDraw.Professional.Constants.VdConstVerJust ver )
		{
			switch ( ver )
			{
				case VectorDraw.Professional.Constants.VdConstVerJust.vdBaseLine:
					return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BASELINE;
				case VectorDraw.Professional.Constants.VdConstVerJust.vdBottom:
					return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.BOTTOM;
				case VectorDraw.Professional.Constants.VdConstVerJust.vdMiddle:
					return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.MIDDLE;
				case VectorDraw.Professional.Constants.VdConstVerJust.vdTop:
					return GARNOTRO.Base.Drawing.Entity.Text.VerJustifyType.TOP;
			}
			throw new Exception( "invalid ver justify type" );
		}

		/// <summary>
		/// Each numbered LW member maps to the VectorDraw constant with the same digits, padded to
		/// three places; for example, LW_13 becomes vdLnWt013 and LW_5 becomes vdLnWt005.
		/// LW_DOCUMENTDEFAULT maps to vdLnWtNegative. SetRenderSettings calls this for every
		/// figure, so an unlisted value throws and no figure is drawn.
		/// </summary>
		internal static VectorDraw.Professional.Constants.VdConstLineWeight LineWeightConv( RenderSettings.LW lw )
		{
			switch ( lw )
			{
				case RenderSettings.LW.LW_0: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt000;
				case RenderSettings.LW.LW_100: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt100;
				case RenderSettings.LW.LW_106: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt106;
				case RenderSettings.LW.LW_120: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt120;
				case RenderSettings.LW.LW_13: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt013;
				case RenderSettings.LW.LW_140: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt140;
				case RenderSettings.LW.LW_15: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt015;
				case RenderSettings.LW.LW_158: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt158;
				case RenderSettings.LW.LW_18: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt018;
				case RenderSettings.LW.LW_20: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt020;
				case RenderSettings.LW.LW_200: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt200;
				case RenderSettings.LW.LW_211: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt211;
				case RenderSettings.LW.LW_25: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt025;
				case RenderSettings.LW.LW_30: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt030;
				case RenderSettings.LW.LW_35: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt035;
				case RenderSettings.LW.LW_40: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt040;
				case RenderSettings.LW.LW_5: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt005;
				case RenderSettings.LW.LW_50: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt050;
				case RenderSettings.LW.LW_53: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt053;
				case RenderSettings.LW.LW_60: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt060;
				case RenderSettings.LW.LW_70: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt070;
				case RenderSettings.LW.LW_80: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt080;
				case RenderSettings.LW.LW_9: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt009;
				case RenderSettings.LW.LW_BYBLOCK: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtByBlock;
				case RenderSettings.LW.LW_BYLAYER: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtByLayer;
				case RenderSettings.LW.LW_DOCUMENTDEFAULT: return VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtNegative;
			}
			throw new Exception( "invalid lineweight" );
		}

		/// <summary>
		/// Exact inverse of the lineweight mapping above, so a round trip returns the same member.
		/// An unlisted VectorDraw value throws.
		/// </summary>
		internal static RenderSettings.LW LineWeightConv( VectorDraw.Professional.Constants.VdConstLineWeight lw )
		{
			switch ( lw )
			{
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt000: return RenderSettings.LW.LW_0;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt100: return RenderSettings.LW.LW_100;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt106: return RenderSettings.LW.LW_106;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt120: return RenderSettings.LW.LW_120;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt013: return RenderSettings.LW.LW_13;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt140: return RenderSettings.LW.LW_140;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt015: return RenderSettings.LW.LW_15;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt158: return RenderSettings.LW.LW_158;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt018: return RenderSettings.LW.LW_18;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt020: return RenderSettings.LW.LW_20;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt200: return RenderSettings.LW.LW_200;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt211: return RenderSettings.LW.LW_211;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt025: return RenderSettings.LW.LW_25;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt030: return RenderSettings.LW.LW_30;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt035: return RenderSettings.LW.LW_35;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt040: return RenderSettings.LW.LW_40;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt005: return RenderSettings.LW.LW_5;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt050: return RenderSettings.LW.LW_50;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt053: return RenderSettings.LW.LW_53;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt060: return RenderSettings.LW.LW_60;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt070: return RenderSettings.LW.LW_70;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt080: return RenderSettings.LW.LW_80;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWt009: return RenderSettings.LW.LW_9;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtByBlock: return RenderSettings.LW.LW_BYBLOCK;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtByLayer: return RenderSettings.LW.LW_BYLAYER;
				case VectorDraw.Professional.Constants.VdConstLineWeight.vdLnWtNegative: return RenderSettings.LW.LW_DOCUMENTDEFAULT;
			}
			throw new Exception( "invalid lineweight" );
		}

		/// <summary>
		/// The ByBlock and ByLayer checks run before the name switch, so they win whatever the line
		/// type is called. The switch compares names exactly, including case. Any other name, such
		/// as a custom pattern, comes back as UNKNOWN, so the name itself is not carried over.
		/// </summary>
		internal static LineType LineTypeConv( VectorDraw.Professional.vdPrimaries.vdLineType lt )
		{
			if ( lt.IsByBlock() )
				return new LineType( LineTypeName.LT_BYBLOCK );
			if ( lt.IsByLayer() )
				return new LineType( LineTypeName.LT_BYLAYER );

			switch ( lt.Name )
			{
				case "SOLID":
					return new LineType( LineTypeName.LT_CONTINUOUS );
				case "DASHDOT":
					return new LineType( LineTypeName.LT_DASHDOT );
				case "DASHED":
					return new LineType( LineTypeName.LT_DASHED );
				case "DOT":
					return new LineType( LineTypeName.LT_DOT );
				case "BORDER":
					return new LineType( LineTypeName.LT_BORDER );
				case "CENTER":
					return new LineType( LineTypeName.LT_CENTER );
				case "DIVIDE":
					return new LineType( LineTypeName.LT_DIVIDE );
				default:
					return new LineType( LineTypeName.UNKNOWN );
			}

		}

		/// <summary>
		/// This is an instance method because it resolves names in vdDoc's line type table.
		/// EnsureDefaults runs first so the standard names below can be found. A non-null lt.Name
		/// takes priority over LType and is looked up as given. UNKNOWN resolves to ByLayer, so
		/// UNKNOWN produced by the static converter above turns into ByLayer here. The FindName
		/// result is returned without checks.
		/// </summary>
		internal VectorDraw.Professional.vdPrimaries.vdLineType LineTypeConv( LineType lt )
		{
			vdDoc.LineTypes.EnsureDefaults();

			if ( lt.Name != null )
				return vdDoc.LineTypes.FindName( lt.Name );

			switch ( lt.LType )
			{
				case LineTypeName.LT_BYBLOCK:
					return vdDoc.LineTypes.FindName( "ByBlock" );
				case LineTypeName.LT_BYLAYER:
					return vdDoc.LineTypes.FindName( "ByLayer" );
				case LineTypeName.LT_CONTINUOUS:
					return vdDoc.LineTypes.FindName( "SOLID" );
				case LineTypeName.LT_DASHDOT:
					return vdDoc.LineTypes.FindName( "DASHDOT" );
				case LineTypeName.LT_DASHED:
					return vdDoc.LineTypes.FindName( "DASHED" );
				case LineTypeName.LT_DOT:
					return vdDoc.LineTypes.FindName( "DOT" );
				case LineTypeName.LT_BORDER:
					return vdDoc.LineTypes.FindName( "BORDER" );
				case LineTypeName.LT_CENTER:
					return vdDoc.LineTypes.FindName( "CENTER" );
				case LineTypeName.LT_DIVIDE:
					return vdDoc.LineTypes.FindName( "DIVIDE" );
				case LineTypeName.UNKNOWN:
					return vdDoc.LineTypes.FindName( "ByLayer" );
			}

			throw new Exception( "invalid linetype" );
		}

		/// <summary>
		/// Unlike the other converters, an unlisted fill mode does not throw; it falls through to
		/// VdFillModeNone, so the shape is drawn without a hatch.
		/// </summary>
		internal static VectorDraw.Professional.Constants.VdConstFill FillModeConv( RenderSettings.FillModeType fill )
		{
			switch ( fill )
			{
				case RenderSettings.FillModeType.NONE: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeNone;
				case RenderSettings.FillModeType.SOLID: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid;
				case RenderSettings.FillModeType.BDIAGONAL: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeBDiagonal;
				case RenderSettings.FillModeType.CROSS: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeCross;
				case RenderSettings.FillModeType.DIAGCROSS: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeDiagCross;
				case RenderSettings.FillModeType.FDIAGONAL: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeFDiagonal;
				case RenderSettings.FillModeType.HORIZONTAL: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeHorizontal;
				case RenderSettings.FillModeType.VERTICAL: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeVertical;
				case RenderSettings.FillModeType.LINE: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeLine;
				case RenderSettings.FillModeType.DOUBLE: return VectorDraw.Professional.Constants.VdConstFill.VdFillModeDoubleHatch;
			}
			return VectorDraw.Professional.Constants.VdConstFill.VdFillModeNone;
		}
		

		/// <summary>
		/// Keeps the document for the renderer's lifetime. Figures go into whatever layout is
		/// active on vdDoc at the time of each Draw call.
		/// </summary>
		public VDNetRenderer( VectorDraw.Professional.vdObjects.vdDocument vdDoc )
			: base()
		{
			this.vdDoc = vdDoc;
		}

		/// <summary>
		/// Delegates straight to the 2D overload, so the result is the same vdPolyline with each
		/// vertex's Z kept.
		/// </summary>
		public ObjectId Draw3D( VidLibNet.PolyLine polyline, RenderSettings render )
		{
			return Draw( polyline, render );
		}

		public void AddRotationTransform( double angle, VidLibNet.Line axis, VidLibNet.Point3d p )
		{
		}

		public void AddDisplacementTransform( VidLibNet.Point3d p )
		{
		}

		public void ClearAllTransforms()
		{
		}
		
		/// <summary>
		/// Copies the vertices in enumeration order, keeping X, Y and Z. No bulges are set, so
		/// every segment is straight.
		/// </summary>
		public ObjectId Draw( VidLibNet.PolyLine polyline, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdPolyline vdPoly = new VectorDraw.Professional.vdFigures.vdPolyline();

			//vertices
			vdPoly.VertexList.EnsureCapacity( polyline.Count );
			// The enumeration order of the polyline becomes the vertex order, which fixes the
			// segment order.
			foreach (VidLibNet.Point3d p in polyline)
				vdPoly.VertexList.Add( new VectorDraw.Geometry.gPoint( p.X, p.Y, p.Z ) );

			return HandleVdPoly( vdPoly, render );
		}

		/// <summary>
		/// Shared tail for both polyline overloads: applies the common settings, builds the hatch
		/// from the fill settings, adds the figure to the layout, and returns its id.
		/// </summary>
		private ObjectId HandleVdPoly( VectorDraw.Professional.vdFigures.vdPolyline vdPoly, RenderSettings render )
		{
			// Document link, layer, line settings and pen color come from the shared helper; the
			// hatch set below is specific to filled shapes.
			SetRenderSettings( vdPoly, render );

			//fill type
			vdPoly.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties( FillModeConv( render.FillMode ) );
			// Angle and scale are copied as given, with no unit conversion in this method. The
			// hatch object was just replaced, so nothing from an earlier figure carries over.
			vdPoly.HatchProperties.HatchAngle = render.HatchAngle;
			vdPoly.HatchProperties.HatchScale = render.HatchScale;

			//color
			if ( (render.FillColorRgb.Red == 255)
				&& (render.FillColorRgb.Green == 255)
				&& (render.FillColorRgb.Blue == 255) )
			{
				// Only exact (255,255,255) is stored as color index 7 instead of RGB;
				// (255,255,254) takes the RGB branch. The byte casts need each channel in 0–255.
				vdPoly.HatchProperties.FillColor.ColorIndex = 7;
			}
			else
			{
				vdPoly.HatchProperties.FillColor.Red = ( byte )render.FillColorRgb.Red;
				vdPoly.HatchProperties.FillColor.Green = ( byte )render.FillColorRgb.Green;
				vdPoly.HatchProperties.FillColor.Blue = ( byte )render.FillColorRgb.Blue;
			}
			// The ByLayer and ByBlock flags are copied after the color in both branches, so they
			// are set whether the fill came from the index or from RGB.
			vdPoly.HatchProperties.FillColor.ByLayer = render.FillColorRgb.ByLayer;
			vdPoly.HatchProperties.FillColor.ByBlock = render.FillColorRgb.ByBlock;

			// The transparency is cast to byte, so the setting needs to be in 0–255.
			vdPoly.HatchProperties.Solid2dTransparency = (byte)render.SolidFillTransparency;

			// Adding to the layout is the last step, after every property has been set on the
			// figure.
			vdDoc.ActiveLayOut.Entities.AddItem( vdPoly );

			return new VDNetObjectId( vdPoly );
		}

		/// <summary>
		/// An empty polyarc returns null instead of an id. Draw(List) stores that null as the entry
		/// for this geometry.
		/// </summary>
		public ObjectId Draw( VidLibNet.PolyArc polyarc, RenderSettings render )
		{
			if ( polyarc.Count == 0 )
				return null;

			VectorDraw.Professional.vdFigures.vdPolyline vdPoly = new VectorDraw.Professional.vdFigures.vdPolyline();
			// Length counts every element of the 2D array, so Length / 3 equals the row count when
			// each row holds x, y and z. For example, 4 vertices give 12 elements and 4
			// iterations, and columns 0–2 become the gPoint coordinates.
			double[,] xyzb = polyarc.AsDoubleArray();
			for ( int i = 0; i < xyzb.Length / 3; i++ )
				vdPoly.VertexList.Add( new VectorDraw.Geometry.gPoint( xyzb[i, 0], xyzb[i, 1], xyzb[i, 2] ) );
			// A bulge is set for each of the first Count - 1 vertices, one per segment, so the
			// last vertex keeps its default. For example, 3 vertices give bulges at indices 0 and
			// 1. This indexes VertexList, so the loop above must have added at least Count - 1
			// vertices.
			for ( int i = 0; i < polyarc.Count - 1; i++ )
				vdPoly.VertexList[i].Bulge = polyarc.BulgeAt((uint)i);

			return HandleVdPoly( vdPoly, render );
		}


		/// <summary>
		/// Builds a line from the two 3D endpoints. No hatch is set because a line has no area.
		/// </summary>
		public ObjectId Draw( VidLibNet.Line line, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdLine vdLine = new VectorDraw.Professional.vdFigures.vdLine( new VectorDraw.Geometry.gPoint( line.Point1.X, line.Point1.Y, line.Point1.Z ),
												  new VectorDraw.Geometry.gPoint( line.Point2.X, line.Point2.Y, line.Point2.Z ) );
			SetRenderSettings( vdLine, render );
			vdDoc.ActiveLayOut.Entities.AddItem( vdLine );
			return new VDNetObjectId( vdLine );
		}


		/// <summary>
		/// Builds a single point figure at pt, including Z, with the common settings only.
		/// </summary>
		public ObjectId Draw( VidLibNet.Point3d pt, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdPoint vdPt = new VectorDraw.Professional.vdFigures.vdPoint();
			vdPt.InsertionPoint = new VectorDraw.Geometry.gPoint( pt.X, pt.Y, pt.Z );
			SetRenderSettings( vdPt, render );
			vdDoc.ActiveLayOut.Entities.AddItem( vdPt );
			return new VDNetObjectId( vdPt );
		}


		/// <summary>
		/// Copies the text content and geometry, then converts both justifications. Either
		/// converter throws on an unmapped value before the text is added.
		/// </summary>
		public ObjectId Draw( GARNOTRO.Base.Drawing.Entity.Text text, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdText vdText = new VectorDraw.Professional.vdFigures.vdText();
			vdText.TextString = text.TextString;
			vdText.Height = text.Height;
			SetRenderSettings( vdText, render );
			vdText.Rotation = text.Rotation;
			vdText.WidthFactor = text.WidthFactor;
			vdText.VerJustify = VerJustifyConv( text.VerJustify );
			vdText.HorJustify = HorJustifyConv( text.HorJustify );

			vdText.InsertionPoint = new VectorDraw.Geometry.gPoint( text.InsertionPoint.X, text.InsertionPoint.Y, text.InsertionPoint.Z );
			// InsertionPoint is always copied; AlignmentPoint is copied only when present,
			// otherwise the vdText keeps its own value.
			if ( text.AlignmentPoint != null )
				vdText.AlignmentPoint = new VectorDraw.Geometry.gPoint( text.AlignmentPoint.X, text.AlignmentPoint.Y, text.AlignmentPoint.Z );

			vdDoc.ActiveLayOut.Entities.AddItem( vdText );
			return new VDNetObjectId( vdText );
		}

		/// <summary>
		/// The figure is tied to vdDoc and given document defaults before any other property is
		/// set, so the explicit settings below replace those defaults.
		/// </summary>
		private void SetRenderSettings( VectorDraw.Professional.vdPrimaries.vdFigure vdFig, RenderSettings render )
		{
			vdFig.SetUnRegisterDocument( vdDoc );
			vdFig.setDocumentDefaults();

			//add new layer properties
			VectorDraw.Professional.vdPrimaries.vdLayer origLayer =  vdDoc.ActiveLayer; //save original layer
			vdDoc.Layers.Add( render.Layer );
			vdDoc.ActiveLayer = origLayer; //restore original layer 

			//lineweight
			vdFig.LineWeight = LineWeightConv( render.LineWeight );

			//linescale
			vdFig.LineTypeScale = render.LineTypeScale;

			// Goes through the instance converter, which resolves the line type in vdDoc's table,
			// using lt.Name first if it is set.
			vdFig.LineType = this.LineTypeConv( render.LineType );
			// The layer is looked up by name after the Add above, so the same render.Layer string
			// is used both to create and to assign it.
			vdFig.Layer = vdDoc.Layers.FindName( render.Layer );
			if ( (render.ColorRgb.Red == 255)
				&& (render.ColorRgb.Green == 255)
				&& (render.ColorRgb.Blue == 255) )
			{
				// The pen color follows the same rule as the fill color: exact white becomes color
				// index 7, and any other triple is set as RGB.
				vdFig.PenColor.ColorIndex = 7;
			}
			else
			{
				vdFig.PenColor.Red = ( byte )render.ColorRgb.Red;
				vdFig.PenColor.Green = ( byte )render.ColorRgb.Green;
				vdFig.PenColor.Blue = ( byte )render.ColorRgb.Blue;
			}
			// The flags are set after the color, so ByBlock or ByLayer applies on top of whichever
			// branch ran.
			vdFig.PenColor.ByBlock = render.ColorRgb.ByBlock;
			vdFig.PenColor.ByLayer = render.ColorRgb.ByLayer;
		}

		/// <summary>
		/// Builds a circle from center and radius, then applies the same hatch, fill color and
		/// transparency steps that HandleVdPoly applies to polylines.
		/// </summary>
		public ObjectId Draw( VidLibNet.Circle circle, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdCircle vdCircle = new VectorDraw.Professional.vdFigures.vdCircle();
			vdCircle.Center = new VectorDraw.Geometry.gPoint( circle.Center.X, circle.Center.Y, circle.Center.Z );
			vdCircle.Radius = circle.Radius;
			SetRenderSettings( vdCircle, render );

			//fill type
			vdCircle.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties( FillModeConv( render.FillMode ) );
			vdCircle.HatchProperties.HatchAngle = render.HatchAngle;
			vdCircle.HatchProperties.HatchScale = render.HatchScale;

			//color
			if ( (render.FillColorRgb.Red == 255)
				&& (render.FillColorRgb.Green == 255)
				&& (render.FillColorRgb.Blue == 255) )
			{
				vdCircle.HatchProperties.FillColor.ColorIndex = 7;
			}
			else
			{
				vdCircle.HatchProperties.FillColor.Red = ( byte )render.FillColorRgb.Red;
				vdCircle.HatchProperties.FillColor.Green = ( byte )render.FillColorRgb.Green;
				vdCircle.HatchProperties.FillColor.Blue = ( byte )render.FillColorRgb.Blue;
			}
			vdCircle.HatchProperties.FillColor.ByLayer = render.FillColorRgb.ByLayer;
			vdCircle.HatchProperties.FillColor.ByBlock = render.FillColorRgb.ByBlock;

			vdCircle.HatchProperties.Solid2dTransparency = (byte)render.SolidFillTransparency;

			vdDoc.ActiveLayOut.Entities.AddItem( vdCircle );

			return new VDNetObjectId( vdCircle );
		}

		/// <summary>
		/// Exchanges two doubles in place. Within this class it is used by Draw(Arc).
		/// </summary>
		private void Swap( ref double a, ref double b )
		{
			double temp = a;
			a = b;
			b = temp;
		}

		/// <summary>
		/// Copies the center and radius, exchanges the two angles, then applies the same hatch and
		/// fill steps as for circles.
		/// </summary>
		public ObjectId Draw( VidLibNet.Arc arc, RenderSettings render )
		{
			VectorDraw.Professional.vdFigures.vdArc vdArc = new VectorDraw.Professional.vdFigures.vdArc();
			vdArc.Center = new VectorDraw.Geometry.gPoint( arc.Center.X, arc.Center.Y, arc.Center.Z );
			double startAngle = arc.StartAngle;
			double endAngle = arc.EndAngle;
			// Start and end are exchanged before being assigned. For example, StartAngle 0 and
			// EndAngle π/2 become vdArc StartAngle π/2 and EndAngle 0.
			Swap( ref startAngle, ref endAngle );
			vdArc.StartAngle = startAngle;
			vdArc.EndAngle = endAngle;
			vdArc.Radius = arc.Radius;
			SetRenderSettings( vdArc, render );

			//fill type
			vdArc.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties( FillModeConv( render.FillMode ) );
			vdArc.HatchProperties.HatchAngle = render.HatchAngle;
			vdArc.HatchProperties.HatchScale = render.HatchScale;

			//color
			if ( (render.FillColorRgb.Red == 255)
				&& (render.FillColorRgb.Green == 255)
				&& (render.FillColorRgb.Blue == 255) )
			{
				vdArc.HatchProperties.FillColor.ColorIndex = 7;
			}
			else
			{
				vdArc.HatchProperties.FillColor.Red = ( byte )render.FillColorRgb.Red;
				vdArc.HatchProperties.FillColor.Green = ( byte )render.FillColorRgb.Green;
				vdArc.HatchProperties.FillColor.Blue = ( byte )render.FillColorRgb.Blue;
			}
			vdArc.HatchProperties.FillColor.ByLayer = render.FillColorRgb.ByLayer;
			vdArc.HatchProperties.FillColor.ByBlock = render.FillColorRgb.ByBlock;

			vdArc.HatchProperties.Solid2dTransparency = (byte)render.SolidFillTransparency;

			vdDoc.ActiveLayOut.Entities.AddItem( vdArc );

			return new VDNetObjectId( vdArc );
		}
		
		/// <summary>
		/// Checks the geometry's runtime type in order, and the first match wins. A Block goes to
		/// InsertBlock and may return null. Any other type throws, so one unsupported geometry
		/// aborts the call.
		/// </summary>
		public ObjectId Draw( VidLibNet.Geometry geometry, RenderSettings rs )
		{
			if ( geometry is VidLibNet.PolyLine )
				return Draw( ( VidLibNet.PolyLine )geometry, rs );
			if ( geometry is VidLibNet.PolyArc )
				return Draw( ( VidLibNet.PolyArc )geometry, rs );
			else if ( geometry is VidLibNet.Point3d )
				return Draw( ( VidLibNet.Point3d )geometry, rs );
			else if ( geometry is VidLibNet.Line )
				return Draw( ( VidLibNet.Line )geometry, rs );
			else if ( geometry is VidLibNet.Circle )
				return Draw( ( VidLibNet.Circle )geometry, rs );
			else if ( geometry is VidLibNet.Arc )
				return Draw( ( VidLibNet.Arc )geometry, rs );
			else if ( geometry is GARNOTRO.Base.Drawing.Entity.Text )
				return Draw( ( GARNOTRO.Base.Drawing.Entity.Text )geometry, rs );
			else if ( geometry is GARNOTRO.Base.Drawing.Entity.Block )
				return Draw( ( GARNOTRO.Base.Drawing.Entity.Block )geometry, rs );

			throw new Exception( "unknown geometry" );
		}

		/// <summary>
		/// Returns one entry per pair, in the same order. Null entries from empty polyarcs or
		/// unloadable blocks stay in place, so indexes still line up with the input.
		/// </summary>
		public List<ObjectId> Draw( List<GeomRenderPair> grp )
		{
			List<ObjectId> v = new List<ObjectId>( grp.Count );

			for ( int i = 0; i < grp.Count; i++ )
				v.Add( Draw( grp[i].Geometry, grp[i].RenderSettings ) );
			return v;
		}

		/// <summary>
		/// Runs the whole batch inside one TransactionHelper, which is disposed when the loop ends
		/// or an exception leaves it. Polylines go through Draw3D and everything else through Draw,
		/// and entries keep the input order.
		/// </summary>
		public List<ObjectId> Draw3D( List<GeomRenderPair> grp )
		{
			List<ObjectId> v = new List<ObjectId>( grp.Count );

			using ( TransactionHelper t = new TransactionHelper() )
			{
				for ( int i = 0; i < grp.Count; i++ )
					if ( grp[i].Geometry is VidLibNet.PolyLine )
						v.Add( Draw3D( ( VidLibNet.PolyLine )grp[i].Geometry, grp[i].RenderSettings ) );
					else
						v.Add( Draw( grp[i].Geometry, grp[i].RenderSettings ) );
			}

			return v;
		}
		
		/// <summary>
		/// Only render.Layer is passed on from the settings. Pen, line type and fill settings are
		/// not applied to the insert.
		/// </summary>
		public ObjectId Draw( GARNOTRO.Base.Drawing.Entity.Block block, RenderSettings render )
		{
			return InsertBlock( vdDoc, block.InsertPt, block.Name, block.XScale, block.YScale, block.RotRad, render.Layer, block.Attributes );
		}
		/// <summary>
		/// Inserts a block (e.g. .vdfs) into the VectorDraw drawing
		/// </summary>
		/// <param name="vdDoc">VectorDraw drawing/document</param>
		/// <param name="insertPt">Insertion point of the block</param>
		/// <param name="name">Block filename</param>
		/// <param name="xScale">X scale multiplier</param>
		/// <param name="yScale">Y scale multiplier</param>
		/// <param name="rotRad">Angle to rotate block, in radians</param>
		/// <param name="layer">The name of the target layer (not applied to the block)</param>
		/// <param name="attributes">An array of Attribute/Value pairs</param>
		/// <returns>An ObjectId referencing the newly inserted vdInsert, or null if the block could not be loaded</returns>
		internal static ObjectId InsertBlock( VectorDraw.Professional.vdObjects.vdDocument vdDoc, VidLibNet.Point3d insertPt,
									  string name, double xScale, double yScale, double rotRad, string layer, Attributes attributes )
		{
			// The extension check ignores case. A name ending in .vdf gets its extension changed
			// to .vdcl, for example "parts/block.VDF" becomes "parts/block.vdcl"; other names are
			// used unchanged.
			if ( System.IO.Path.GetExtension( name ).ToLower() == ".vdf" )
				name = System.IO.Path.ChangeExtension( name, "vdcl" );

			// An existing block with this name is reused, so the file is read only when the
			// document does not already hold it. If loading also gives null, no insert is made.
			VectorDraw.Professional.vdPrimaries.vdBlock block = vdDoc.Blocks.FindName( name );
			if ( block == null )
				block = vdDoc.Blocks.AddFromFile( name, false );
			if ( block == null )
				return null;

			// The insert is set up like the other figures: tied to vdDoc and given defaults first,
			// then block, position, X and Y scale, and rotation.
			VectorDraw.Professional.vdFigures.vdInsert vdIns = new VectorDraw.Professional.vdFigures.vdInsert();
			vdIns.SetUnRegisterDocument( vdDoc );
			vdIns.setDocumentDefaults();
			vdIns.Block = block;
			vdIns.InsertionPoint = new VectorDraw.Geometry.gPoint( insertPt.X, insertPt.Y, insertPt.Z );
			vdIns.Xscale = xScale;
			vdIns.Yscale = yScale;
			vdIns.Rotation = rotRad; //rotRad = rotations angle (encoded in radians)

			if ( vdIns == null )
				return null;

			// With null attributes, the insert keeps the attribute values that come from the
			// block.
			if ( attributes != null )
				SetAttributes( vdIns, attributes );

			// The insert is added only after its attributes are filled, so it enters the layout
			// with its final values.
			vdDoc.ActiveLayOut.Entities.AddItem( vdIns );

			return new VDNetObjectId( vdIns );
		}

		/// <summary>
		/// Walks the insert's own attributes and overwrites only those whose tag has a value in
		/// attributes. Invalidate runs before the edits and Update after them.
		/// </summary>
		private static void SetAttributes( VectorDraw.Professional.vdFigures.vdInsert block, Attributes attributes )
		{
			block.Invalidate();
			for ( short i = 0; i < block.Attributes.Count; ++i )
			{
				string tag = block.Attributes[i].TagString;
				// For example, an insert with tags NAME and DATE, given values only for NAME,
				// changes NAME and leaves DATE unchanged.
				string Value = attributes.Get( tag );
				if ( Value != null )
				{
					block.Attributes[i].ValueString = Value;
				}
			}
			block.Update();
		}
	}
}

// Stands in for the CAD engine's table records and figure base (VectorDraw.Professional.vdPrimaries): colours, layers, line types, styles, blocks, layouts, images, groups; and its hatch properties (VectorDraw.Professional.vdObjects).
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.DrawElements;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdCollections;

namespace VectorDraw.Professional.vdPrimaries
{
	/// <summary>A colour: ByLayer, ByBlock, a palette index or a true colour.</summary>
	public partial class vdColor
	{
		[Flags]
		public enum ColorType { None = 0, Byte = 1, RGB = 2, IgnoreOLE = 4, ByLayer = 8, ByBlock = 16, Block = 32 }
		public static class SolCSFlags { public const ColorType ColorBlock = ColorType.Block; }

		short mIndex = 7;
		bool mByLayer, mByBlock;
		public vdColor() { }
		public vdColor(System.Drawing.Color c) { Red = c.R; Green = c.G; Blue = c.B; }
		public ColorType ColorFlag { get; set; } = ColorType.Byte;
		public vdPalette Palette { get; set; }
		public byte Red { get; set; } = 255;
		public byte Green { get; set; } = 255;
		public byte Blue { get; set; } = 255;
		public bool ByLayer { get { return mByLayer; } set { mByLayer = value; if (value) mByBlock = false; } }
		public bool ByBlock { get { return mByBlock; } set { mByBlock = value; if (value) mByLayer = false; } }
		public bool IsBackGround { get; set; }
		public bool IsForGround { get { return !mByLayer && !mByBlock && mIndex == 7; } }
		/// <summary>The palette index (256 ByLayer, 0 ByBlock); setting it takes the palette's colour.</summary>
		public short OldColorIndex
		{
			get { return mByLayer ? (short)256 : mByBlock ? (short)0 : mIndex; }
			set
			{
				mByLayer = value == 256; mByBlock = value == 0;
				if (value > 0 && value < 256)
				{
					mIndex = value;
					System.Drawing.Color c = vdPalette.IndexColor(value);
					Red = c.R; Green = c.G; Blue = c.B;
				}
				ColorFlag = ColorType.Byte;
			}
		}
		/// <summary>0x00BBGGRR, the form a Win32 COLORREF has.</summary>
		public int TrueColor { get { return Red | (Green << 8) | (Blue << 16); } }
		/// <summary>The colour as a 32-bit ARGB value.</summary>
		public int ToInt32() { return System.Drawing.Color.FromArgb(Red, Green, Blue).ToArgb(); }
	}

	/// <summary>The 256 indexed colours.</summary>
	public partial class vdPalette
	{
		static readonly int[] Basic = { 0x000000, 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
		public static System.Drawing.Color IndexColor(int i)
		{
			// This stub has entries only for indices 0 to 9. Every other index, 10 to 255
			// included, gives the grey 0x808080, unlike the engine's 256-entry palette, where the
			// higher indices carry their own colours.
			int rgb = i >= 0 && i < Basic.Length ? Basic[i] : 0x808080;
			return System.Drawing.Color.FromArgb((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255);
		}
	}

	public partial class vdPrimary : vdObject
	{
		public vdXProperties XProperties { get; } = new vdXProperties();
	}

	public partial class vdFigure : vdPrimary
	{
		public enum VisibilityEnum { visVisible = 0, Visible = 0, visInVisible = 1, Invisible = 1 }
		public vdColor PenColor { get; set; } = new vdColor();
		public vdLayer Layer { get; set; }
		public vdLineType LineType { get; set; }
		public double LineTypeScale { get; set; } = 1.0;
		public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LW_BYLAYER;
		public double PenWidth { get; set; }
		public string Label { get; set; } = "";
		public string ToolTip { get; set; } = "";
		public string URL { get; set; } = "";
		public VisibilityEnum visibility { get; set; }
		public override void setDocumentDefaults()
		{
			base.setDocumentDefaults();
			if (Document == null) return;
			PenColor.ByLayer = true;
			Layer = Document.ActiveLayer;
			LineType = Document.LineTypes.ByLayer;
		}
		/// <summary>Applies a transformation to the figure's points.</summary>
		public virtual void Transformby(Matrix m) { }
		/// <summary>
		/// This stub gives an empty list for any figure that does not override it, whatever
		/// resolutions are passed. In the engine, a figure returns points sampled along its shape.
		/// </summary>
		public virtual gPoints GetSamplePoints(int curveResolution, double arcResolution) { return new gPoints(); }
		public void MatchProperties(vdFigure f, vdDocument doc)
		{
			PenColor = f.PenColor; Layer = f.Layer; LineType = f.LineType; LineTypeScale = f.LineTypeScale; LineWeight = f.LineWeight;
		}
	}

	public partial class vdLayer : vdPrimary
	{
		public string Name { get; set; } = "";
		public vdColor PenColor { get; set; } = new vdColor();
		public vdLineType LineType { get; set; }
		public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LW_DEFAULT;
		public bool Frozen { get; set; }
		public bool Lock { get; set; }
		/// <summary>White, continuous, default line weight.</summary>
		public void InitializeProperties()
		{
			PenColor.OldColorIndex = 7;
			LineWeight = VdConstLineWeight.LW_DEFAULT;
			if (Document != null) LineType = Document.LineTypes.Solid;
		}
	}

	public partial class LineTypeSegment
	{
		public enum LineTypeElementType { LTNone = 0, LTText = 2, LTShape = 4 }
		public double DashLen { get; set; }
		public LineTypeElementType Flag { get; set; }
		public int Shapenumber { get; set; }
		public double ShapeOffsetX { get; set; }
		public double ShapeOffsetY { get; set; }
		public double ShapeRotation { get; set; }
		public double ShapeScale { get; set; } = 1.0;
		public string ShapeText { get; set; } = "";
		public grTextStyle ShapeStyle { get; set; }
	}

	public partial class vdLineType : vdPrimary
	{
		public string Name { get; set; } = "";
		public string Comment { get; set; } = "";
		public LineTypeSegments Segments { get; } = new LineTypeSegments();
		public bool IsByLayer() { return string.Equals(Name, "BYLAYER", StringComparison.OrdinalIgnoreCase); }
	}

	public partial class vdTextstyleExtra
	{
		public bool Bold { get; set; }
		public bool IsItalic { get; set; }
	}

	public partial class vdTextstyle : vdPrimary
	{
		public string Name { get; set; } = "";
		public string FontFile { get; set; } = "txt";
		public string BigFontFile { get; set; } = "";
		public double Height { get; set; }
		public double WidthFactor { get; set; } = 1.0;
		public double ObliqueAngle { get; set; }
		public VdConstTextstyleFlag Flag { get; set; }
		public vdTextstyleExtra Extra { get; } = new vdTextstyleExtra();
		public grTextStyle GrTextStyle { get { return new grTextStyle(FontFile); } }
	}

	public partial class vdDimstyle : vdPrimary
	{
		public string Name { get; set; } = "";
		public vdBlock ArrowBlock { get; set; }
		public double ArrowSize { get; set; } = 0.18;
		public short DecimalPrecision { get; set; } = 4;
		public short DimAdec { get; set; }
		public AUnits.AUnitType DimAunit { get; set; }
		public AUnits.AZeroSuppression DimaZin { get; set; }
		public LUnits.LUnitType DimLunit { get; set; } = LUnits.LUnitType.Decimal;
		public LUnits.LZeroSuppression DimZin { get; set; }
		public bool DimTol { get; set; }
		public double DimTp { get; set; }
		public double DimTm { get; set; }
		public vdColor DimLineColor { get; set; } = ByBlockColor();
		public vdColor ExtLineColor { get; set; } = ByBlockColor();
		public vdColor TextColor { get; set; } = ByBlockColor();
		public double ExtLineDist1 { get; set; } = 0.0625;
		public double ExtLineDist2 { get; set; } = 0.18;
		public bool ExtLineVisible { get; set; } = true;
		public bool LineIsInvisible { get; set; }
		public double LinearScaleFactor { get; set; } = 1.0;
		public double ScaleFactor { get; set; } = 1.0;
		public string PostString { get; set; } = "";
		public double TextDist { get; set; } = 0.09;
		public double TextHeight { get; set; } = 0.18;
		public VdConstDimTextHorRot TextHorRotation { get; set; }
		public vdTextstyle TextStyle { get; set; }
		public VdConstDimTextVerJust TextVerJust { get; set; } = VdConstDimTextVerJust.DimTextVerUpper;
		static vdColor ByBlockColor() { vdColor c = new vdColor(); c.ByBlock = true; return c; }
	}

	public partial class vdBlock : vdPrimary
	{
		public string Name { get; set; } = "";
		public gPoint Origin { get; set; } = new gPoint();
		public vdEntities Entities { get; }
		public string ExternalReferencePath { get; set; } = "";
		public bool IsXref { get { return !string.IsNullOrEmpty(ExternalReferencePath); } }
		public vdBlock() { Entities = new vdEntities(this); }
	}

	public partial struct MARGINS
	{
		public int Left, Top, Right, Bottom;
		public MARGINS(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	public partial class PrinterScale
	{
		public double Numerator = 1, Denumerator = 1;
		public PrinterScale() { }
		public PrinterScale(double numerator, double denumerator) { Numerator = numerator; Denumerator = denumerator; }
	}

	public partial class vdPrinterProperties
	{
		public string PrinterName { get; set; } = "";
		public Box PrintWindow { get; set; } = new Box(new gPoint(), new gPoint());
		public bool LandScape { get; set; }
		public System.Drawing.Rectangle paperSize { get; set; } = new System.Drawing.Rectangle(0, 0, 827, 1169);
		public MARGINS margins { get; set; }
		public PrinterScale PrintScale { get; set; } = new PrinterScale();
	}

	public partial class vdLayout : vdPrimary
	{
		public string Name { get; set; } = "";
		public vdEntities Entities { get; }
		public Box Limits { get; set; } = new Box(new gPoint(), new gPoint());
		public gPoint ViewCenter { get; set; } = new gPoint();
		public double ViewSize { get; set; } = 10;
		public double FocalLength { get; set; } = 50;
		public double LensAngle { get; set; } = 60;
		public vdRender.VdConstPerspectiveMod PerspectiveMod { get; set; }
		public vdRender.Mode RenderMode { get; set; } = vdRender.Mode.Wire2d;
		public VdConstSpaceMode SpaceMode { get; set; }
		public Matrix World2ViewMatrix { get; set; } = new Matrix();
		public vdPrinterProperties Printer { get; } = new vdPrinterProperties();
		public vdLayout() { Entities = new vdEntities(this); }
		/// <summary>Copies the view and printer settings of another layout.</summary>
		public void MatchPropertiesWithoutEntities(vdLayout l, vdDocument doc)
		{
			Limits = new Box(l.Limits); ViewCenter = new gPoint(l.ViewCenter); ViewSize = l.ViewSize; RenderMode = l.RenderMode;
			World2ViewMatrix = new Matrix(l.World2ViewMatrix);
		}
	}

	public partial class vdImageDef : vdPrimary
	{
		public string Name { get; set; } = "";
		public string FileName { get; set; } = "";
		public double Width { get; set; }
		public double Height { get; set; }
		public bool IsEmbeded { get; set; }
	}

	public partial class vdGroup : vdPrimary, IEnumerable<vdFigure>
	{
		public string Name { get; set; } = "";
		public string Description { get; set; } = "";
		public bool Selectable { get; set; } = true;
		public VectorDraw.Generics.vdArray<vdFigure> Items { get; } = new VectorDraw.Generics.vdArray<vdFigure>();
		public void AddItem(vdFigure f) { Items.Add(f); }
		public IEnumerator<vdFigure> GetEnumerator() { return Items.GetEnumerator(); }
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}
}

namespace VectorDraw.Professional.vdObjects
{
	using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

	public partial class vdHatchPattern
	{
		public string Name { get; set; } = "";
		public VectorDraw.Generics.vdArray<grPatternLine> PatternLines { get; } = new VectorDraw.Generics.vdArray<grPatternLine>();
	}

	public partial class vdHatchProperties : vdObject
	{
		public vdHatchProperties() { }
		public vdHatchProperties(VdConstFill mode) { FillMode = mode; }
		public VdConstFill FillMode { get; set; }
		public vdColor FillColor { get; set; } = new vdColor();
		public vdColor FillBkColor { get; set; } = new vdColor();
		public vdColor gradientColor2 { get; set; } = new vdColor();
		public double gradientAngle { get; set; }
		public vdGdiPenStyle.GradientType gradientTypeProp { get; set; }
		public double HatchAngle { get; set; }
		public double HatchScale { get; set; } = 1.0;
		public gPoint HatchOrigin { get; set; } = new gPoint();
		public vdRender.HatchingMethod HatchMode { get; set; }
		public vdHatchPattern HatchPattern { get; set; } = new vdHatchPattern();
		public bool DrawBoundary { get; set; } = true;
		public void CopyFrom(vdHatchProperties h)
		{
			FillMode = h.FillMode; FillColor = h.FillColor; FillBkColor = h.FillBkColor; gradientColor2 = h.gradientColor2;
			gradientAngle = h.gradientAngle; gradientTypeProp = h.gradientTypeProp; HatchAngle = h.HatchAngle; HatchScale = h.HatchScale;
			HatchOrigin = new gPoint(h.HatchOrigin); HatchMode = h.HatchMode; HatchPattern = h.HatchPattern; DrawBoundary = h.DrawBoundary;
		}
	}
}

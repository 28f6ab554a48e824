// Stands in for the CAD engine's drawable figures (VectorDraw.Professional.vdFigures): lines, arcs, polylines, texts, inserts, hatches and the rest, with the points they hold.
using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Render;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;

namespace VectorDraw.Professional.vdPrimaries
{
	public partial class vdFigure
	{
		/// <summary>Extents of the figure's sample points.</summary>
		public virtual Box BoundingBox { get { return GetSamplePoints(16, 0).GetBox(); } }
		public gPoints GetSamplePoints(int curveResolution) { return GetSamplePoints(curveResolution, 0); }
	}
}

namespace VectorDraw.Professional.vdFigures
{
	using vdColor = VectorDraw.Professional.vdPrimaries.vdColor;

	public partial class vdCurve : vdFigure
	{
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public double Thickness { get; set; }
		/// <summary>Object-to-world transformation of the extrusion's coordinate system.</summary>
		public Matrix ECSMatrix { get { Matrix m = new Matrix(); m.ApplyECS2WCS(ExtrusionVector); return m; } }
	}

	public partial class vdLine : vdCurve
	{
		public gPoint StartPoint { get; set; } = new gPoint();
		public gPoint EndPoint { get; set; } = new gPoint();
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(StartPoint), new gPoint(EndPoint) }); }
	}

	public partial class vdCircle : vdCurve
	{
		public gPoint Center { get; set; } = new gPoint();
		public double Radius { get; set; }
		public override gPoints GetSamplePoints(int c, double a)
		{
			gPoints p = new gPoints();
			int n = Math.Max(c, 8);
			for (int i = 0; i <= n; i++) p.Add(ECSMatrix.Transform(Center.Polar(2 * Math.PI * i / n, Radius)));
			return p;
		}
	}

	public partial class vdArc : vdCurve
	{
		public gPoint Center { get; set; } = new gPoint();
		public double Radius { get; set; }
		public double StartAngle { get; set; }
		public double EndAngle { get; set; }
		public override gPoints GetSamplePoints(int c, double a)
		{
			gPoints p = new gPoints();
			int n = Math.Max(c, 4);
			double sweep = Globals.FixAngle(EndAngle - StartAngle);
			for (int i = 0; i <= n; i++) p.Add(ECSMatrix.Transform(Center.Polar(StartAngle + sweep * i / n, Radius)));
			return p;
		}
	}

	public partial class vdEllipse : vdCurve
	{
		public gPoint Center { get; set; } = new gPoint();
		public double MajorLength { get; set; }
		public double MinorLength { get; set; }
		public double MajorAngle { get; set; }
		public double StartAngle { get; set; }
		public double EndAngle { get; set; } = 2 * Math.PI;
		/// <summary>Keeps the major axis the longer one.</summary>
		public void fixMajorMinorLength()
		{
			if (MinorLength <= MajorLength) return;
			double t = MajorLength; MajorLength = MinorLength; MinorLength = t;
			MajorAngle = Globals.FixAngle(MajorAngle + Math.PI / 2);
			StartAngle = Globals.FixAngle(StartAngle - Math.PI / 2);
			EndAngle = Globals.FixAngle(EndAngle - Math.PI / 2);
		}
	}

	public partial class vdPolyline : vdCurve, IvdHatchFigure
	{
		public Vertexes VertexList { get; set; } = new Vertexes();
		public VdConstPlineFlag Flag { get; set; }
		public VdConstSplineFlag SPlineFlag { get; set; }
		public DoubleArray Knots { get; set; } = new DoubleArray();
		public DoubleArray Weights { get; set; } = new DoubleArray();
		public vdHatchProperties HatchProperties { get; set; }
		public bool HasBulges() { return VertexList.Exists(v => v.Bulge != 0); }
		/// <summary>A clamped uniform knot vector for the control points (degree 3, or 2 for a quadric spline).</summary>
		public DoubleArray CalculateKnots()
		{
			int deg = SPlineFlag == VdConstSplineFlag.vdSPLineQuadric ? 2 : 3;
			int n = VertexList.Count;
			DoubleArray k = new DoubleArray();
			for (int i = 0; i < n + deg + 1; i++) k.Add(i <= deg ? 0 : i >= n ? n - deg : i - deg);
			return k;
		}
		/// <summary>The vertices, with each bulged segment split into arc points.</summary>
		public override gPoints GetSamplePoints(int c, double a)
		{
			// This method never reads SPlineFlag, Knots or Weights, so a spline polyline is
			// sampled as its vertex polygon with bulge arcs, while the library samples the fitted
			// spline curve.
			gPoints p = new gPoints();
			int cnt = VertexList.Count;
			for (int i = 0; i < cnt; i++)
			{
				Vertex v = VertexList[i];
				p.Add(new gPoint(v));
				bool last = i == cnt - 1;
				if (last && Flag != VdConstPlineFlag.PlFlagCLOSE) break;
				Vertex w = VertexList[last ? 0 : i + 1];
				if (v.Bulge == 0) continue;
				double chord = v.Distance2D(w), ang = 4 * Math.Atan(v.Bulge);
				if (chord == 0) continue;
				double r = chord / (2 * Math.Sin(Math.Abs(ang) / 2));
				double mid = Math.Atan2(w.y - v.y, w.x - v.x) + (Math.PI / 2 - ang / 2) * Math.Sign(v.Bulge);
				gPoint cen = v.Polar(mid, r);
				double sa = Math.Atan2(v.y - cen.y, v.x - cen.x);
				int n = Math.Max(c, 4);
				for (int j = 1; j < n; j++) p.Add(cen.Polar(sa + ang * j / n, r));
			}
			if (Flag == VdConstPlineFlag.PlFlagCLOSE && cnt > 0) p.Add(new gPoint(VertexList[0]));
			return p;
		}
	}

	public partial class vdText : vdFigure
	{
		public string TextString { get; set; } = "";
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public gPoint AlignmentPoint { get; set; } = new gPoint();
		public double Height { get; set; } = 1.0;
		public double Rotation { get; set; }
		public double WidthFactor { get; set; } = 1.0;
		public double Thickness { get; set; }
		public double ObliqueAngle { get; set; }
		public vdTextstyle Style { get; set; }
		public VdConstHorJust HorJustify { get; set; }
		public VdConstVerJust VerJustify { get; set; }
		public VdConstTextstyleFlag Flag { get; set; }
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public Matrix ECSMatrix { get { Matrix m = new Matrix(); m.ApplyECS2WCS(ExtrusionVector); return m; } }
		/// <summary>The text's box in its object coordinates: an estimate of 0.8 height per character.</summary>
		public gPoints TextBox
		{
			get
			{
				// The stub only estimates the width. It ignores the text style's font, the oblique
				// angle and the justification, while the library measures the real glyphs of the
				// style.
				double w = TextString.Length * Height * 0.8 * WidthFactor;
				Matrix m = new Matrix();
				m.RotateZMatrix(Rotation);
				m.TranslateMatrix(InsertionPoint);
				return new gPoints(new[] { m.Transform(0, 0, 0), m.Transform(w, 0, 0), m.Transform(w, Height, 0), m.Transform(0, Height, 0) });
			}
		}
		public override gPoints GetSamplePoints(int c, double a) { return TextBox; }
		/// <summary>
		/// Only the two points are moved. Height, Rotation, WidthFactor and ExtrusionVector keep
		/// their values under any rotation or scale in m, while the library also turns and scales
		/// the text itself.
		/// </summary>
		public override void Transformby(Matrix m)
		{
			InsertionPoint = m.Transform(InsertionPoint);
			AlignmentPoint = m.Transform(AlignmentPoint);
		}
	}

	public partial class vdAttribDef : vdText
	{
		public string TagString { get; set; } = "";
		public string ValueString { get; set; } = "";
		public bool InVisibleMode { get; set; }
		public bool IsConstant { get; set; }
	}

	public partial class vdAttrib : vdAttribDef { }

	public partial class vdMText : vdFigure
	{
		public enum LineSpaceFlag { AtLeast = 0, Exact = 1 }
		public string TextString { get; set; } = "";
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Height { get; set; } = 1.0;
		public double Rotation { get; set; }
		public double BoxWidth { get; set; }
		public double LineSpacingFactor { get; set; } = 1.0;
		public LineSpaceFlag LineSpaceStyle { get; set; } = LineSpaceFlag.AtLeast;
		public vdTextstyle Style { get; set; }
		public VdConstHorJust HorJustify { get; set; }
		public VdConstVerJust VerJustify { get; set; } = VdConstVerJust.VerTop;
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		/// <summary>One text per line of the paragraph text.</summary>
		public vdEntities Explode()
		{
			vdEntities r = new vdEntities();
			// Only "\P" and newline characters are handled here. Any other paragraph formatting
			// codes stay in the line text, and BoxWidth is never used to wrap lines, while the
			// library parses those codes and wraps to the box width.
			string[] lines = TextString.Replace("\\P", "\n").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				vdText t = new vdText();
				t.SetUnRegisterDocument(Document);
				t.setDocumentDefaults();
				t.MatchProperties(this, Document);
				t.TextString = lines[i]; t.Height = Height; t.Rotation = Rotation; t.Style = Style;
				t.InsertionPoint = InsertionPoint.Polar(Rotation - Math.PI / 2, Height * (1 + i * 1.667 * LineSpacingFactor));
				r.Add(t);
			}
			return r;
		}
		/// <summary>
		/// Only the insertion point is returned, so BoundingBox has no size, while the library's
		/// extents cover the laid-out paragraph.
		/// </summary>
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(InsertionPoint) }); }
	}

	public partial class vdInsert : vdFigure, IvdHatchFigure
	{
		public vdBlock Block { get; set; }
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Rotation { get; set; }
		public double Xscale { get; set; } = 1.0;
		public double Yscale { get; set; } = 1.0;
		public double Zscale { get; set; } = 1.0;
		public int Columns { get; set; } = 1;
		public int Rows { get; set; } = 1;
		public double ColumnDist { get; set; }
		public double RowDist { get; set; }
		public vdAttribs Attributes { get; } = new vdAttribs();
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public vdHatchProperties HatchProperties { get; set; }
		/// <summary>
		/// Only the insertion point is returned, so BoundingBox ignores the block's figures, the
		/// scales, rotation and the rows and columns, while the library's extents cover the
		/// inserted block.
		/// </summary>
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(InsertionPoint) }); }
	}

	public partial class vdDimension : vdFigure
	{
		[Flags]
		public enum DimOverWrite : long
		{
			OVERWRITE_NONE = 0, OVERWRITE_ARROWBLOCK = 1, OVERWRITE_ARROWSZ = 2, OVERWRITE_TEXTHEIGHT = 4, OVERWRITE_TEXTDIST = 8,
			OVERWRITE_TEXTHORROTATION = 16, OVERWRITE_TEXTVERJUST = 32, OVERWRITE_TEXTLINEALIGNED = 64, OVERWRITE_TEXTCOLOR = 128,
			OVERWRITE_EXTLINECOLOR = 256, OVERWRITE_EXTLINE1POINTDIST = 512, OVERWRITE_EXTLINE2POINTDIST = 1024,
			OVERWRITE_EXTLINEVISIBLE = 2048, OVERWRITE_ANGLEDECIMALPRECISION = 4096, OVERWRITE_DISTSCALEFACTOR = 8192,
			OVERWRITE_LINEVISIBLE = 16384, OVERWRITE_UNITS = 32768, OVERWRITE_ANGLEUNITS = 65536, OVERWRITE_TOLERANCE = 131072,
			OVERWRITE_TOLERANCEPOS = 262144, OVERWRITE_TOLERANCENEG = 524288, OVERWRITE_SUPRESSZEROES = 1048576,
			OVERWRITE_SUPRESSANGLEZERO = 2097152, OVERWRITE_POSTSTRING = 4194304, OVERWRITE_LINECOLOR = 8388608,
			OVERWRITE_SCALEFACTOR = 16777216,
		}
		public VdConstDimType dimType { get; set; }
		public vdDimstyle Style { get; set; }
		public gPoint DefPoint1 { get; set; } = new gPoint();
		public gPoint DefPoint2 { get; set; } = new gPoint();
		public gPoint DefPoint3 { get; set; } = new gPoint();
		public gPoint DefPoint4 { get; set; } = new gPoint();
		public gPoint LinePosition { get; set; } = new gPoint();
		public gPoint TextPosition { get; set; } = new gPoint();
		public bool UsingDefaultTextPosition { get; set; } = true;
		public double Rotation { get; set; }
		public double HorizontalRotation { get; set; }
		public string dimText { get; set; } = "";
		public vdBlock UserBlock { get; set; }
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public VdConstDimTextMovement TextMovement { get; set; }
		/// <summary>The measured distance or angle (radians) of the definition points.</summary>
		double mMeasurement = -1;
		public double Measurement
		{
			set { mMeasurement = value; }
			get
			{
				if (mMeasurement >= 0) return mMeasurement;
				switch (dimType)
				{
					case VdConstDimType.vdAngular:
						return Globals.FixAngle(Globals.GetAngle(DefPoint3, DefPoint2) - Globals.GetAngle(DefPoint3, DefPoint1));
					case VdConstDimType.vdLinear:
						return Math.Abs((DefPoint2.x - DefPoint1.x) * Math.Cos(Rotation) + (DefPoint2.y - DefPoint1.y) * Math.Sin(Rotation));
					default:
						return DefPoint1.Distance3D(DefPoint2);
				}
			}
		}

		DimOverWrite mOver;
		T Get<T>(DimOverWrite f, T own, Func<vdDimstyle, T> fromStyle) { return (mOver & f) != 0 || Style == null ? own : fromStyle(Style); }
		void Set(DimOverWrite f) { mOver |= f; }
		public bool HasOverwritevalue(DimOverWrite f) { return (mOver & f) != 0; }

		vdBlock mArrowBlock; double mArrowSize, mTextHeight, mTextDist, mExtLineDist1, mExtLineDist2, mScaleFactor = 1, mLinearScaleFactor = 1, mDimTp, mDimTm;
		vdColor mTextColor = new vdColor(), mExtLineColor = new vdColor(), mDimLineColor = new vdColor();
		VdConstDimTextHorRot mTextHorRotation; VdConstDimTextVerJust mTextVerJust; bool mExtLineVisible = true, mLineIsInvisible;
		short mDecimalPrecision, mDimAdec; LUnits.LUnitType mDimLunit = LUnits.LUnitType.Decimal; AUnits.AUnitType mDimAunit; LUnits.LZeroSuppression mDimZin; AUnits.AZeroSuppression mDimaZin; bool mDimTol; string mPostString = ""; vdTextstyle mTextStyle;

		public vdBlock ArrowBlock { get { return Get(DimOverWrite.OVERWRITE_ARROWBLOCK, mArrowBlock, s => s.ArrowBlock); } set { mArrowBlock = value; Set(DimOverWrite.OVERWRITE_ARROWBLOCK); } }
		public double ArrowSize { get { return Get(DimOverWrite.OVERWRITE_ARROWSZ, mArrowSize, s => s.ArrowSize); } set { mArrowSize = value; Set(DimOverWrite.OVERWRITE_ARROWSZ); } }
		public double TextHeight { get { return Get(DimOverWrite.OVERWRITE_TEXTHEIGHT, mTextHeight, s => s.TextHeight); } set { mTextHeight = value; Set(DimOverWrite.OVERWRITE_TEXTHEIGHT); } }
		public double TextDist { get { return Get(DimOverWrite.OVERWRITE_TEXTDIST, mTextDist, s => s.TextDist); } set { mTextDist = value; Set(DimOverWrite.OVERWRITE_TEXTDIST); } }
		public VdConstDimTextHorRot TextHorRotation { get { return Get(DimOverWrite.OVERWRITE_TEXTHORROTATION, mTextHorRotation, s => s.TextHorRotation); } set { mTextHorRotation = value; Set(DimOverWrite.OVERWRITE_TEXTHORROTATION); } }
		public VdConstDimTextVerJust TextVerJust { get { return Get(DimOverWrite.OVERWRITE_TEXTVERJUST, mTextVerJust, s => s.TextVerJust); } set { mTextVerJust = value; Set(DimOverWrite.OVERWRITE_TEXTVERJUST); } }
		public vdColor TextColor { get { return Get(DimOverWrite.OVERWRITE_TEXTCOLOR, mTextColor, s => s.TextColor); } set { mTextColor = value; Set(DimOverWrite.OVERWRITE_TEXTCOLOR); } }
		public vdColor ExtLineColor { get { return Get(DimOverWrite.OVERWRITE_EXTLINECOLOR, mExtLineColor, s => s.ExtLineColor); } set { mExtLineColor = value; Set(DimOverWrite.OVERWRITE_EXTLINECOLOR); } }
		public vdColor DimLineColor { get { return Get(DimOverWrite.OVERWRITE_LINECOLOR, mDimLineColor, s => s.DimLineColor); } set { mDimLineColor = value; Set(DimOverWrite.OVERWRITE_LINECOLOR); } }
		public double ExtLineDist1 { get { return Get(DimOverWrite.OVERWRITE_EXTLINE1POINTDIST, mExtLineDist1, s => s.ExtLineDist1); } set { mExtLineDist1 = value; Set(DimOverWrite.OVERWRITE_EXTLINE1POINTDIST); } }
		public double ExtLineDist2 { get { return Get(DimOverWrite.OVERWRITE_EXTLINE2POINTDIST, mExtLineDist2, s => s.ExtLineDist2); } set { mExtLineDist2 = value; Set(DimOverWrite.OVERWRITE_EXTLINE2POINTDIST); } }
		public bool ExtLineVisible { get { return Get(DimOverWrite.OVERWRITE_EXTLINEVISIBLE, mExtLineVisible, s => s.ExtLineVisible); } set { mExtLineVisible = value; Set(DimOverWrite.OVERWRITE_EXTLINEVISIBLE); } }
		public bool LineIsInvisible { get { return Get(DimOverWrite.OVERWRITE_LINEVISIBLE, mLineIsInvisible, s => s.LineIsInvisible); } set { mLineIsInvisible = value; Set(DimOverWrite.OVERWRITE_LINEVISIBLE); } }
		public short DecimalPrecision { get { return Get(DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION, mDecimalPrecision, s => s.DecimalPrecision); } set { mDecimalPrecision = value; Set(DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION); } }
		public short DimAdec { get { return Get(DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION, mDimAdec, s => s.DimAdec); } set { mDimAdec = value; Set(DimOverWrite.OVERWRITE_ANGLEDECIMALPRECISION); } }
		public double ScaleFactor { get { return Get(DimOverWrite.OVERWRITE_SCALEFACTOR, mScaleFactor, s => s.ScaleFactor); } set { mScaleFactor = value; Set(DimOverWrite.OVERWRITE_SCALEFACTOR); } }
		public double LinearScaleFactor { get { return Get(DimOverWrite.OVERWRITE_DISTSCALEFACTOR, mLinearScaleFactor, s => s.LinearScaleFactor); } set { mLinearScaleFactor = value; Set(DimOverWrite.OVERWRITE_DISTSCALEFACTOR); } }
		public LUnits.LUnitType DimLunit { get { return Get(DimOverWrite.OVERWRITE_UNITS, mDimLunit, s => s.DimLunit); } set { mDimLunit = value; Set(DimOverWrite.OVERWRITE_UNITS); } }
		public AUnits.AUnitType DimAunit { get { return Get(DimOverWrite.OVERWRITE_ANGLEUNITS, mDimAunit, s => s.DimAunit); } set { mDimAunit = value; Set(DimOverWrite.OVERWRITE_ANGLEUNITS); } }
		public bool DimTol { get { return Get(DimOverWrite.OVERWRITE_TOLERANCE, mDimTol, s => s.DimTol); } set { mDimTol = value; Set(DimOverWrite.OVERWRITE_TOLERANCE); } }
		public double DimTp { get { return Get(DimOverWrite.OVERWRITE_TOLERANCEPOS, mDimTp, s => s.DimTp); } set { mDimTp = value; Set(DimOverWrite.OVERWRITE_TOLERANCEPOS); } }
		public double DimTm { get { return Get(DimOverWrite.OVERWRITE_TOLERANCENEG, mDimTm, s => s.DimTm); } set { mDimTm = value; Set(DimOverWrite.OVERWRITE_TOLERANCENEG); } }
		public LUnits.LZeroSuppression DimZin { get { return Get(DimOverWrite.OVERWRITE_SUPRESSZEROES, mDimZin, s => s.DimZin); } set { mDimZin = value; Set(DimOverWrite.OVERWRITE_SUPRESSZEROES); } }
		public AUnits.AZeroSuppression DimaZin { get { return Get(DimOverWrite.OVERWRITE_SUPRESSANGLEZERO, mDimaZin, s => s.DimaZin); } set { mDimaZin = value; Set(DimOverWrite.OVERWRITE_SUPRESSANGLEZERO); } }
		public string PostString { get { return Get(DimOverWrite.OVERWRITE_POSTSTRING, mPostString, s => s.PostString); } set { mPostString = value; Set(DimOverWrite.OVERWRITE_POSTSTRING); } }
		public vdTextstyle TextStyle { get { return mTextStyle ?? (Style != null ? Style.TextStyle : null); } set { mTextStyle = value; } }

		/// <summary>The dimension's own block's figures (a line between the definition points when it has none).</summary>
		public vdEntities Explode()
		{
			vdEntities r = new vdEntities();
			// The user block's figures are added as they are, with no transformation applied.
			if (UserBlock != null) { r.AddRange(UserBlock.Entities); return r; }
			// Without a user block the stub gives a single line from DefPoint1 to DefPoint2. The
			// library instead builds the dimension line, extension lines, arrows and measurement
			// text from the style.
			vdLine l = new vdLine();
			l.SetUnRegisterDocument(Document);
			l.setDocumentDefaults();
			l.MatchProperties(this, Document);
			l.StartPoint = new gPoint(DefPoint1); l.EndPoint = new gPoint(DefPoint2);
			r.Add(l);
			return r;
		}
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(DefPoint1), new gPoint(DefPoint2), new gPoint(LinePosition) }); }
	}

	public partial class vdLeader : vdFigure
	{
		public enum DimLeaderType { dvDLTNone = 0, dvDLTMtext = 1, dvDLTMtextNoLand = 2, dvDLTOrigin = 3 }
		public Vertexes VertexList { get; set; } = new Vertexes();
		public vdDimstyle Style { get; set; }
		public vdBlock ArrowBlock { get; set; }
		public double ArrowSize { get; set; } = 0.18;
		public vdColor LineColor { get; set; } = new vdColor();
		public double ScaleOverall { get; set; } = 1.0;
		public double TextOffset { get; set; } = 0.09;
		public VdConstDimTextVerJust TextIsAbove { get; set; }
		public DimLeaderType LeaderType { get; set; }
		public vdMText LeaderMText { get; set; }
		public Vector HorizontalDirection { get; set; } = new Vector(1, 0, 0);
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		/// <summary>
		/// Update does nothing in this stub, unlike the library, where it rebuilds the figure's
		/// drawing data from its properties.
		/// </summary>
		public void Update() { }
		public override gPoints GetSamplePoints(int c, double a) { return VertexList.ToPoints(); }
	}

	public partial class vdPolyhatch : vdFigure, IvdHatchFigure
	{
		public vdPolyCurves PolyCurves { get; } = new vdPolyCurves();
		public vdHatchProperties HatchProperties { get; set; }
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public override gPoints GetSamplePoints(int c, double a)
		{
			gPoints p = new gPoints();
			foreach (vdCurves cs in PolyCurves) foreach (vdCurve cv in cs) p.AddRange(cv.GetSamplePoints(c, a));
			return p;
		}
		public override void Transformby(Matrix m)
		{
			foreach (vdCurves cs in PolyCurves) foreach (vdCurve cv in cs) cv.Transformby(m);
		}
	}

	public partial class vdImage : vdFigure
	{
		public vdImageDef ImageDefinition { get; set; }
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Width { get; set; }
		public double Height { get; set; }
		public double Rotation { get; set; }
		public double ImageScale { get; set; } = 1.0;
		public VdConstImg Display { get; set; } = VdConstImg.vdDisplay;
		public gPoints ClipBoundary { get; set; } = new gPoints();
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		/// <summary>
		/// Only two points along the bottom edge are returned. Height and ImageScale are not used,
		/// so BoundingBox misses the image's upper edge.
		/// </summary>
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(InsertionPoint), InsertionPoint.Polar(Rotation, Width) }); }
	}

	public partial class vdRect : vdCurve, IvdHatchFigure
	{
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public double Width { get; set; }
		public double Height { get; set; }
		public double Rotation { get; set; }
		public vdHatchProperties HatchProperties { get; set; }
		/// <summary>The four corners in object coordinates.</summary>
		public override gPoints GetSamplePoints(int c, double a)
		{
			gPoint p = InsertionPoint, q = p.Polar(Rotation, Width), s = p.Polar(Rotation + Math.PI / 2, Height);
			return new gPoints(new[] { new gPoint(p), q, q.Polar(Rotation + Math.PI / 2, Height), s });
		}
	}

	public partial class vdPoint : vdFigure
	{
		public gPoint InsertionPoint { get; set; } = new gPoint();
		public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(InsertionPoint) }); }
	}

	public partial class vd3DFace : vdFigure
	{
		public gPoints VertexList { get; set; } = new gPoints();
		/// <summary>Edge visibility flags (DXF group 70).</summary>
		public int visibility { get; set; }
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(VertexList); }
	}

	public partial class vdPolyface : vdFigure
	{
		public gPoints VertexList { get; set; } = new gPoints();
		public Int32Array FaceList { get; set; } = new Int32Array();
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(VertexList); }
	}

	public partial class vdViewport : vdFigure
	{
		public gPoint Center { get; set; } = new gPoint();
		public double Width { get; set; }
		public double Height { get; set; }
		public gPoint ViewCenter { get; set; } = new gPoint();
		public double ViewSize { get; set; } = 1;
		public vdRender.Mode RenderMode { get; set; } = vdRender.Mode.Wire2d;
		public Matrix World2ViewMatrix { get; set; } = new Matrix();
		public StringArray FrozenLayerList { get; } = new StringArray();
		vdHandle mClip;
		public vdFigure ClipObj { get { return mClip == null || Document == null ? null : Document.FindFromHandle(mClip, typeof(vdFigure)) as vdFigure; } }
		public void SetClipHandle(vdHandle h) { mClip = h; }
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { Center - new gPoint(Width / 2, Height / 2), Center + new gPoint(Width / 2, Height / 2) }); }
	}

	public partial class vdInfinityLine : vdFigure
	{
		public enum InfinityTypes { XLine = 0, Ray = 1 }
		public gPoint BasePoint { get; set; } = new gPoint();
		public Vector Direction { get; set; } = new Vector(1, 0, 0);
		public InfinityTypes InfinityType { get; set; }
		public override gPoints GetSamplePoints(int c, double a) { return new gPoints(new[] { new gPoint(BasePoint) }); }
	}
}

namespace VectorDraw.Professional.vdCollections
{
	public partial class vdPolyCurves : VectorDraw.Generics.vdArray<vdCurves>
	{
		/// <summary>True when there is a loop and every loop has a curve.</summary>
		public bool IsHatchValid() { return Count > 0 && TrueForAll(c => c.Count > 0); }
		public void MakeHatchValid() { RemoveAll(c => c == null || c.Count == 0); }
	}
}

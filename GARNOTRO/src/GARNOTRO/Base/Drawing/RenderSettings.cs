using GARNOTRO.Base.Drawing.VDNetSpecific;
using System;

namespace GARNOTRO.Base.Drawing
{
	/// <summary>
	/// A general-purpose rendering wrapper class.
	/// </summary>
	/// <remarks>
	/// This point and color values used in this class are not tied to a specific drawing environment
	/// and can be used between different drawing environments without modification.
	/// 
	/// If third-party code or AutoCAD methods need different values they must be converted explicitly.
	/// 
	/// The values are tied to the AutoCAD values by convention and might fail with unknown third-party
	/// software.
	/// </remarks>
	public class RenderSettings
	{
		/// <summary>
		/// The Layer
		/// </summary>
		string layer;
		bool acadLinetypeGeneration;

		RenderColor colorRgb;
		RenderColor fillColorRgb;
		RenderColor fillColor2GradientRgb;
		LW lineWeight;
		LineType lineType;
		double lineTypeScale;
		double hatchAngle;
		double gradientAngle;
		FillModeType fillMode;
		GradientFillModeType gradientFillMode;
		double hatchScale;
		uint solidFillTransparency;
		bool showFillBoundary;
		double[,] transformMatrix;
		bool useZforElevation;

		/// <summary>
		/// Initializes a new instance of the <see cref="RenderSettings"/> class.
		/// </summary>
		public RenderSettings()
		{
			this.layer = "0";
			this.colorRgb.ByLayer = true;
			this.fillColorRgb.ByLayer = true;

			this.fillMode = FillModeType.NONE;
			this.gradientFillMode = GradientFillModeType.NONE;

			this.lineType = new LineType(LineTypeName.LT_BYLAYER);
			this.lineWeight = LW.LW_BYLAYER;

			this.solidFillTransparency = 255;
			this.showFillBoundary = true;

			this.hatchScale = 1.0;
			this.hatchAngle = 0.0;
			this.HatchMode = null;

			this.gradientAngle = 3 * Math.PI / 2;

			this.useZforElevation = false;

			this.lineTypeScale = 1;
			this.acadLinetypeGeneration = false;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="RenderSettings"/> class.
		/// </summary>
		/// <param name="layer">The layer.</param>
		public RenderSettings(string layer)
			: this()
		{
			this.layer = layer;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="RenderSettings"/> class.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="colorRgb">The rgb colors.</param>
        public RenderSettings(string layer, RenderColor colorRgb)
            : this(layer)
        {
            this.colorRgb = colorRgb;
        }

		public RenderSettings GetCopy()
		{
			RenderSettings copy = new RenderSettings();
			copy.ColorRgb = this.ColorRgb;
			copy.GradientFillMode = this.GradientFillMode;
			copy.GradientAngle = this.GradientAngle;
			copy.FillColor2GradientRgb = this.FillColor2GradientRgb;
			copy.FillColorRgb = this.FillColorRgb;
			copy.FillMode = this.FillMode;
			copy.HatchAngle = this.HatchAngle;
			copy.HatchScale = this.HatchScale;
			copy.HatchMode = this.HatchMode;
			copy.LineTypeScale = this.LineTypeScale;
			copy.Layer = this.Layer;
			copy.LineType.LType = this.LineType.LType;
			copy.LineWeight = this.LineWeight;
			copy.ShowFillBoundary = this.ShowFillBoundary;
			copy.SolidFillTransparency = this.SolidFillTransparency;
			copy.UseZForElevation = this.UseZForElevation;
			copy.AcadLinetypeGeneration = this.AcadLinetypeGeneration;
			copy.TransformMatrix = this.TransformMatrix;
			return copy;
		}

		/// <summary>
		/// The layer used in the rendering.
		/// </summary>
		public string Layer
		{
			get { return this.layer; }
			set { this.layer = value; }
		} //*** PUBLIC PROPERTY Layer ***//		

		public bool AcadLinetypeGeneration
		{
			get { return this.acadLinetypeGeneration; }
			set { this.acadLinetypeGeneration = value; }
		} //*** PUBLIC PROPERTY AcadLinetypeGeneration ***//


		public RenderColor ColorRgb
		{
			get { return this.colorRgb; }
			set { this.colorRgb = value; }
		} //*** PUBLIC PROPERTY ColorRgb ***//

		public RenderColor FillColorRgb
		{
			get { return this.fillColorRgb; }
			set { this.fillColorRgb = value; }
		} //*** PUBLIC PROPERTY FillColorRgb ***//

		public RenderColor FillColor2GradientRgb
		{
			get { return this.fillColor2GradientRgb; }
			set { this.fillColor2GradientRgb = value; }
		} //*** PUBLIC PROPERTY FillColor2GradientRgb ***//

		/// <summary>
		/// The line weight.
		/// </summary>
		public LW LineWeight
		{
			get { return this.lineWeight; }
			set { this.lineWeight = value; }
		} //*** PUBLIC PROPERTY LineWeight ***//

		/// <summary>
		/// The linetype.
		/// </summary>
		public LineType LineType
		{
			get { return this.lineType; }
			set { this.lineType = value; }
		} //*** PUBLIC PROPERTY LineType ***//

		/// <summary>
		/// The linetype scale.
		/// </summary>
		public double LineTypeScale
		{
			get { return this.lineTypeScale; }
			set { this.lineTypeScale = value; }
		} //*** PUBLIC PROPERTY LineTypeScale ***//

		/// <summary>
		/// The angle of hatch pattern lines
		/// </summary>
		public double HatchAngle
		{
			get { return this.hatchAngle; }
			set { this.hatchAngle = value; }
		} //*** PUBLIC PROPERTY HatchAngle ***//

		public object HatchMode { get; set; }

		public double GradientAngle
		{
			get { return this.gradientAngle; }
			set { this.gradientAngle = value; }
		} //*** PUBLIC PROPERTY GradientAngle ***//

		public FillModeType FillMode
		{
			get { return this.fillMode; }
			set { this.fillMode = value; }
		} //*** PUBLIC PROPERTY FillMode ***//

		public GradientFillModeType GradientFillMode
		{
			get { return this.gradientFillMode; }
			set
			{
				this.gradientFillMode = value;
				if (this.gradientFillMode != GradientFillModeType.NONE && this.fillMode == FillModeType.NONE)
				{
					this.fillMode = FillModeType.SOLID;
				}
			}
		} //*** PUBLIC PROPERTY GradientFillMode ***//

		/// <summary>
		/// The hatch pattern scale.
		/// </summary>
		public double HatchScale
		{
			get { return this.hatchScale; }
			set { this.hatchScale = value; }
		} //*** PUBLIC PROPERTY HatchScale ***//

		/// <summary>
		/// The Solid fill transparency. valid values are 0 to 255
		/// </summary>
		public uint SolidFillTransparency
		{
			get { return this.solidFillTransparency; }
			set { this.solidFillTransparency = value; }
		} //*** PUBLIC PROPERTY SolidFillTransparency ***//
		
		public bool ShowFillBoundary
		{
			get { return this.showFillBoundary; }
			set { this.showFillBoundary = value; }
		} //*** PUBLIC PROPERTY ShowFillBoundary ***//

		public double[,] TransformMatrix
		{
			get { return this.transformMatrix; }
			set { this.transformMatrix = value; }
		} //*** PUBLIC PROPERTY TransformMatrix ***//

		public bool UseZForElevation
		{
			get { return this.useZforElevation; }
			set { this.useZforElevation = value; }
		} //*** PUBLIC PROPERTY UseZForElevation ***//


		/// <summary>
		/// The fill mode.
		/// </summary>
		public enum FillModeType
		{
			/// <summary>No fill</summary>
			NONE = 0,
			/// <summary>Solid fill</summary>
			SOLID,
			BDIAGONAL = 2,
			CROSS = 3,
			DIAGCROSS = 4,
			FDIAGONAL = 5,
			HORIZONTAL = 6,
			VERTICAL = 7,
			LINE = 8,
			DOUBLE = 9,
			UNKNOWN = 10,
		} //*** PUBLIC Enum FillModeType ***//

		public enum GradientFillModeType
		{
			/// <summary>No gradient, the area will be filled with the SolidFill-Color.</summary>
			NONE = 0,
			/// <summary>GradientLinear: Gradient from starting Color to Ending Color</summary>
			LINEAR = 1,
			/// <summary>Gradient from starting Color to Ending Color following a Spherical shape</summary>
			SPHERICAL = 2,
			LINEARINVERTED = 3,
			/// <summary>Gradient from starting Color to Ending Color following a Spherical shape</summary>
			SPHERICALINVERTED = 4,
			/// <summary>Gradient from starting Color to Ending Color following a Hemispherical shape</summary>
			HEMISPHERICAL = 5,
			/// <summary>Gradient from starting Color to Ending Color following a Hemispherical shape</summary>
			HEMISPHERICALINVERTED = 6,
			UNKNOWN = 7,
		} //*** PUBLIC Enum GradientFillModeType ***//
	
		/// <summary>
		/// Line widths approved for DWG files.
		/// </summary>
		public enum LW
		{
			LW_0 = 0,
			LW_100 = 100,
			LW_106 = 106,
			LW_120 = 120,
			LW_13 = 13,
			LW_140 = 140,
			LW_15 = 15,
			LW_158 = 158,
			LW_18 = 18,
			LW_20 = 20,
			LW_200 = 200,
			LW_211 = 211,
			LW_25 = 25,
			LW_30 = 30,
			LW_35 = 35,
			LW_40 = 40,
			LW_5 = 5,
			LW_50 = 50,
			LW_53 = 53,
			LW_60 = 60,
			LW_70 = 70,
			LW_80 = 80,
			LW_9 = 9,
			LW_BYLAYER = -1,
			LW_BYBLOCK = -2,
			LW_DOCUMENTDEFAULT = -3,
		} //*** PUBLIC Enum LW ***//

	
	} //*** PUBLIC Class RenderSettings ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing ***//

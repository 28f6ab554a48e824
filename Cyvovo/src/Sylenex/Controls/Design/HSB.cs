namespace Sylenex.Controls.Design
{
    /// <summary>
    /// Represents an HSB (Hue - Saturation - Brightness) color.
    /// </summary>   
    public struct HSB
    {   
        /// <summary>
        /// Represents an uninitialized HSB color. This field is read-only.
        /// </summary>
        public static readonly HSB Empty;

        private double hue;
        private double saturation;
        private double brightness;        

        /// <summary>
        /// Determines whether two HSB structures represent the same color.
        /// </summary>
        /// <param name="item1">HSB to test equality.</param>
        /// <param name="item2">HSB to test inequality.</param>
        /// <returns>True if the two HSB structures represent the same color, false otherwise.</returns>
        public static bool operator ==(HSB item1, HSB item2)
        {
            return item1.Hue == item2.Hue && item1.Saturation == item2.Saturation && item1.Brightness == item2.Brightness;
        }

        public static bool operator !=(HSB item1, HSB item2)
        {
            return item1.Hue != item2.Hue || item1.Saturation != item2.Saturation || item1.Brightness != item2.Brightness;
        }

        /// <summary>
        /// Gets or sets the hue component value for the HSB color structure.
        /// </summary>
        [System.ComponentModel.Description("Hue component")]
        public double Hue
        {
            get { return hue; }
            set { hue = (value > 360.0) ? 360.0 : ((value < 0.0) ? 0.0 : value); }
        }

        /// <summary>
        /// Gets or sets the saturation component value for the HSB color structure.
        /// </summary>
        [System.ComponentModel.Description("Saturation component")]
        public double Saturation
        {
            get { return saturation; }
            set { saturation = (value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value); }
        }

        /// <summary>
        /// Gets or sets the brightness component value for the HSB color structure.
        /// </summary>
        [System.ComponentModel.Description("Brightness component")]
        public double Brightness
        {
            get { return brightness; }
            set { brightness = (value > 1.0) ? 1.0 : ((value < 0.0) ? 0.0 : value); }
        }        

        /// <summary>
        /// Initializes a new instance of the HSB structure.
        /// </summary>
        /// <param name="h">Hue of the new HSB structure.</param>
        /// <param name="s">Saturation of the new HSB structure.</param>
        /// <param name="b">Brightness of the new HSB structure.</param>
        public HSB(double h, double s, double b)
        {
            hue = (h > 360) ? 360 : ((h < 0) ? 0 : h);
            saturation = (s > 1) ? 1 : ((s < 0) ? 0 : s);
            brightness = (b > 1) ? 1 : ((b < 0) ? 0 : b);
        }

        /// <summary>
        /// Tests whether the specified object is an HSB structure and is equivalent to this HSB structure.
        /// </summary>
        /// <param name="obj"> The object to test.</param>
        /// <returns> true if the two are equivalent; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return this == (HSB)obj;
        }

        /// <summary>
        /// Returns a hash value for this HSB structure.
        /// </summary>
        /// <returns>A hash value.</returns>
        public override int GetHashCode()
        {
            return Hue.GetHashCode() ^ Saturation.GetHashCode() ^ Brightness.GetHashCode();
        }
    }
}

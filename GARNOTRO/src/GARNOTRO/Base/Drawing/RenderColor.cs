using vdColor = VDrawI5.vdColor;
using vdDrawing = VDrawI5.vdDrawing;

namespace GARNOTRO.Base.Drawing
{
    /// <summary>
    /// Render Colors.
    /// </summary>
    /// <remarks>
    /// This color values used in this struct are not tied to a specific drawing environment
    /// and can be used between different drawing environments without modification.
    /// 
    /// If third-party code or AutoCAD methods need different values they must be converted explicitly.
    /// 
    /// The values are tied to the AutoCAD values by convention and might fail with unknown third-party
    /// software.
    /// </remarks>
    public struct RenderColor
    {
        private short r;

        private short g;

        private short b;

        private bool byLayer;
        private bool byBlock;


        public RenderColor(short red, short green, short blue)
        {
            this.r = red;
            this.g = green;
            this.b = blue;
            this.byLayer = false;
            this.byBlock = false;
        }

        public short Red
        {
            get { return this.r; }
            set { this.r = value; }
        } //*** PUBLIC PROPERTY Red ***//

        public short Green
        {
            get { return this.g; }
            set { this.g = value; }
        } //*** PUBLIC PROPERTY Green ***//

        public short Blue
        {
            get { return this.b; }
            set { this.b = value; }
        } //*** PUBLIC PROPERTY Blue ***//
		
		public int RGB
		{
			get { return (-16777216 | (Red << 16 | Green << 8 | Blue)); }
		} //*** PUBLIC PROPERTY RGB ***//

		
        public static RenderColor FromRGB(int rgb)
        {
			short red = (short)((rgb >> 16) & 0xFF);
			short green = (short)((rgb >> 8) & 0xFF);
			short blue = (short)(rgb & 0xFF);
			
			return new RenderColor(red, green, blue);
        } //*** PUBLIC STATIC METHOD FromRGB ***//	

        public bool ByLayer
        {
            get { return this.byLayer; }
            set
            {
                this.byLayer = value;
                if (value)
                {
                    this.byBlock = false;
                }
            }
        } //*** PUBLIC PROPERTY ByLayer ***//

        public bool ByBlock
        {
            get { return this.byBlock; }
            set
            {
                this.byBlock = value;
                if (value)
                {
                    this.byLayer = false;
                }
            }
        } //*** PUBLIC PROPERTY ByBlock ***//
    } //*** PUBLIC Struct RenderColor ***//

} //*** NAMESPACE GARNOTRO.Base.Drawing ***//

/*
 * Holds a color as four double channels (cyan, magenta, yellow, black) with value equality. The
 * property setters clamp each channel into 0 to 1, and ==, !=, Equals and GetHashCode all work on
 * the four values read through the getters.
 */
namespace Sylenex.Controls.Design
{
    /// <summary>
    /// This structure provide a simple CMYK color space.
    /// </summary>
    public struct CMYK
    {
        // empty instance
        public static readonly CMYK Empty = new CMYK();

        // private instance variables
        private double c;
        private double m;
        private double y;
        private double k;

        // equivalence comparison
        public static bool operator ==(CMYK item1, CMYK item2)
        {
            // Channels are compared with exact double equality, so 0.5 and 0.5000001 count as
            // different colors.
            return item1.Cyan == item2.Cyan && item1.Magenta == item2.Magenta &&
                item1.Yellow == item2.Yellow && item1.Black == item2.Black;
        }

        // inequivalence comparison 
        public static bool operator !=(CMYK item1, CMYK item2)
        {
            // Written as the exact negation of ==, so it is true as soon as any one channel
            // differs.
            return item1.Cyan != item2.Cyan || item1.Magenta != item2.Magenta ||
                item1.Yellow != item2.Yellow || item1.Black != item2.Black;
        }

        // Cyan attribute
        public double Cyan
        {
            get { return this.c; }
            set
            {
                this.c = value;

                // The two checks clamp the stored value into 0 to 1. Setting 1.4 keeps 1.0, and
                // setting -0.2 keeps 0.0. The other three setters repeat the same rule.
                if (this.c > 1.0)
                    this.c = 1.0;

                if (this.c < 0.0)
                    this.c = 0.0;
            }
        }

        // Magenta attribute
        public double Magenta
        {
            get { return this.m; }
            set
            {
                this.m = value;

                if (this.m > 1.0)
                    this.m = 1.0;

                if (this.m < 0.0)
                    this.m = 0.0;
            }
        }

        // Yellow attribute
        public double Yellow
        {
            get { return this.y; }
            set
            {
                this.y = value;

                if (this.y > 1.0)
                    this.y = 1.0;

                if (this.y < 0.0)
                    this.y = 0.0;
            }
        }

        // Black attribute
        public double Black
        {
            get { return this.k; }
            set
            {
                this.k = value;

                if (this.k > 1.0)
                    this.k = 1.0;

                if (this.k < 0.0)
                    this.k = 0.0;
            }
        }

        // Constructor
        public CMYK(double c, double m, double y, double k)
        {
            this.c = c;
            this.m = m;
            this.y = y;
            this.k = k;
        }

        // Equal comparison
        public override bool Equals(object obj)
        {
            // The type check makes Equals return false for null or any object that is not a boxed
            // CMYK, before the cast below can throw.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            return this == (CMYK)obj;
        }

        // Hash code
        public override int GetHashCode()
        {
            // XOR of the four channel hashes gives equal colors equal hashes. Swapped channels,
            // such as cyan 0.2 with magenta 0.7 versus cyan 0.7 with magenta 0.2, also hash the
            // same.
            return this.Cyan.GetHashCode() ^ this.Magenta.GetHashCode() ^
                this.Yellow.GetHashCode() ^ this.Black.GetHashCode();
        }
    }
}

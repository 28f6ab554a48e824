using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Sylenex.ColorSpaceSample.utils
{
    /// <summary>
    /// A colour to keep away from, with a weight: a colour with ratio 4 repels four times as far as one with ratio 1.
    /// </summary>
    public class ColorRatio
    {
        public Color Color;
        public double Ratio;

        public ColorRatio(Color color, double ratio)
        {
            Color = color;
            Ratio = ratio;
        }
    }

    /// <summary>
    /// Gives colours that differ from each other and from the used colours: each new colour is the one of
    /// Accuracy random candidates that lies farthest (weighted RGB distance) from every used colour, and is
    /// then used itself. The sequence is the same in every run.
    /// </summary>
    public class ColorGenerator
    {
        private List<ColorRatio> usedColors = new List<ColorRatio>();
        private Random random = new Random(1);
        private int accuracy = 10;

        public List<ColorRatio> UsedColors
        {
            get { return usedColors; }
        }

        /// <summary>
        /// Number of candidates tried for each colour; at least 1.
        /// </summary>
        public int Accuracy
        {
            get { return accuracy; }
            set { accuracy = Math.Max(1, value); }
        }

        public Color GetNextColor()
        {
            Color best = Colors.Black;
            double bestDistance = -1;
            for (int i = 0; i < accuracy; i++)
            {
                Color candidate = Color.FromRgb((byte)random.Next(256), (byte)random.Next(256), (byte)random.Next(256));
                double distance = double.MaxValue;
                foreach (ColorRatio used in usedColors)
                {
                    double dr = candidate.R - used.Color.R;
                    double dg = candidate.G - used.Color.G;
                    double db = candidate.B - used.Color.B;
                    distance = Math.Min(distance, Math.Sqrt(dr * dr + dg * dg + db * db) / Math.Max(used.Ratio, 1e-9));
                }
                if (distance > bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }
            usedColors.Add(new ColorRatio(best, 1));
            return best;
        }
    }
}

// Stands in for the CAD host's colour type (Autodesk.AutoCAD.Colors.Color).
namespace Autodesk.AutoCAD.Colors
{
	public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByColor = 194, ByAci = 195, ByPen = 196, Foreground = 197, LayerOff = 198, LayerFrozen = 199, None = 200 }

	public sealed class Color
	{
		Color(ColorMethod method, short index, byte r, byte g, byte b) { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }
		public ColorMethod ColorMethod { get; private set; }
		public short ColorIndex { get; private set; }
		public byte Red { get; private set; }
		public byte Green { get; private set; }
		public byte Blue { get; private set; }
		public bool IsByLayer { get { return ColorMethod == ColorMethod.ByLayer; } }
		public bool IsByBlock { get { return ColorMethod == ColorMethod.ByBlock; } }

		public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
		{
			if (colorIndex == 256) colorMethod = ColorMethod.ByLayer;
			if (colorIndex == 0) colorMethod = ColorMethod.ByBlock;
			// The seven standard colours of the index; other indexes carry no RGB here.
			byte[] rgb = colorIndex >= 1 && colorIndex <= 7 ? Standard[colorIndex - 1] : new byte[3];
			// Unlike AutoCAD, where each index from 1 to 255 has an RGB value from its palette,
			// any index outside 1 to 7 keeps Red, Green and Blue at zero here.
			return new Color(colorMethod, colorIndex, rgb[0], rgb[1], rgb[2]);
		}

		static readonly byte[][] Standard = {
			new byte[] { 255, 0, 0 }, new byte[] { 255, 255, 0 }, new byte[] { 0, 255, 0 }, new byte[] { 0, 255, 255 },
			new byte[] { 0, 0, 255 }, new byte[] { 255, 0, 255 }, new byte[] { 255, 255, 255 } };

		/// <summary>A true colour; its ColorIndex is the nearest standard colour.</summary>
		public static Color FromRgb(byte red, byte green, byte blue)
		{
			int best = 0;
			for (int i = 1; i < Standard.Length; i++)
				if (Dist(Standard[i], red, green, blue) < Dist(Standard[best], red, green, blue)) best = i;
			return new Color(ColorMethod.ByColor, (short)(best + 1), red, green, blue);
		}

		static int Dist(byte[] c, byte r, byte g, byte b) { return (c[0] - r) * (c[0] - r) + (c[1] - g) * (c[1] - g) + (c[2] - b) * (c[2] - b); }
	}
}

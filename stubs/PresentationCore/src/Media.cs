// Stands in for WPF's colour types in PresentationCore.dll (System.Windows.Media.Color and Colors), which Mono lacks:
// the members the editor's water graph and its colour generator use.
namespace System.Windows.Media
{
	// A colour of alpha, red, green and blue bytes.
	public struct Color
	{
		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }

		public static Color FromArgb(byte a, byte r, byte g, byte b)
		{
			return new Color { A = a, R = r, G = g, B = b };
		}

		public static Color FromRgb(byte r, byte g, byte b)
		{
			return FromArgb(255, r, g, b);
		}
	}

	// Named colours, with WPF's values.
	public static class Colors
	{
		public static Color Black { get { return Color.FromRgb(0, 0, 0); } }
		public static Color White { get { return Color.FromRgb(255, 255, 255); } }
		public static Color LightGray { get { return Color.FromRgb(211, 211, 211); } }
	}
}

/*
 * Holds a colour as three integer components that the constructor and every property setter force
 * into the range 0 to 255. Equality and hashing both work on the three components.
 */
using System.ComponentModel;

namespace Sylenex.Controls.Design
{
	public struct RGB
	{
		#region Fields

		/// <summary>
		/// A default struct with all three components zero.
		/// </summary>
		public static readonly RGB Empty = new RGB();

		private int red;
		private int green;
		private int blue;

		#endregion

		#region Operators

		public static bool operator == (RGB item1, RGB item2)
		{
			return
				item1.Red == item2.Red &&
				item1.Green == item2.Green &&
				item1.Blue == item2.Blue;
		}

		public static bool operator != (RGB item1, RGB item2)
		{
			return
				item1.Red != item2.Red||
				item1.Green != item2.Green ||
				item1.Blue != item2.Blue;
		}
		#endregion

		#region Properties

		[Description("Red component.")]
		public int Red
		{
			get
			{
				return red;
			}
			set
			{
				// Out-of-range values are clamped rather than rejected: 300 becomes 255 and -5
				// becomes 0; green and blue follow the same rule.
				red = value > 255 ? 255 : value < 0 ? 0 : value;
			}
		}
		[Description("Green component.")]
		public int Green
		{
			get
			{
				return green;
			}
			set
			{
				green = value > 255 ? 255 : value < 0 ? 0 : value;
			}
		}
		[Description("Blue component.")]
		public int Blue
		{
			get
			{
				return blue;
			}
			set
			{
				blue = value > 255 ? 255 : value < 0 ? 0 : value;
			}
		}
		#endregion

		#region Methods

		public RGB(int R, int G, int B)
		{
			red = R > 255 ? 255 : R < 0 ? 0 : R;	
			green = G > 255 ? 255 : G < 0 ? 0 : G;	
			blue = B > 255 ? 255 : B < 0 ? 0 : B;	
		}

		public override bool Equals(object obj)
		{
			// An object of any other type, including null, is never equal; otherwise the
			// component-wise operator decides.
			if (obj == null || this.GetType() != obj.GetType()) return false;
			return (this == (RGB)obj);
		}

		public override int GetHashCode()
		{
			return Red.GetHashCode() ^ Green.GetHashCode() ^ Blue.GetHashCode();
		}

		#endregion
	}
}

// Stands in for the CAD engine's file reader helpers (VectorDraw.Professional.Serialize.vdfReader): decoding of escaped characters in stored strings.
using System;
using System.Globalization;
using System.Text;

namespace VectorDraw.Professional.Serialize
{
	public partial class vdfReader
	{
		/// <summary>Replaces each \U+XXXX escape with the character it names.</summary>
		public static string ConvertString(string str)
		{
			if (string.IsNullOrEmpty(str) || str.IndexOf("\\U+", StringComparison.OrdinalIgnoreCase) < 0) return str;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < str.Length; i++)
			{
				int code;
				if (i + 6 < str.Length && str[i] == '\\' && (str[i + 1] == 'U' || str[i + 1] == 'u') && str[i + 2] == '+'
					&& int.TryParse(str.Substring(i + 3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
				{
					sb.Append((char)code);
					i += 6;
				}
				else sb.Append(str[i]);
			}
			return sb.ToString();
		}
	}
}

// Stands in for the CAD engine's serialization functions (VectorDraw.Serialize): invariant number text and zlib streams for PDF.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace VectorDraw.Serialize
{
	public static partial class Serializer
	{
		/// <summary>Invariant-culture text of a number; a null or empty format gives the round-trip form.</summary>
		public static string DoubleToString(double value, string format)
		{
			if (string.IsNullOrEmpty(format))
				return value.ToString("R", NumberFormatInfo.InvariantInfo);
			string s = value.ToString(format, NumberFormatInfo.InvariantInfo);
			return s == "-0" ? "0" : s;
		}
	}

	public static partial class Activator
	{
		public static NumberFormatInfo GetNumberFormat() { return NumberFormatInfo.InvariantInfo; }
	}

	public static partial class zipUtil
	{
		/// <summary>The stream's bytes as a zlib stream (RFC 1950), the form a PDF FlateDecode filter reads; null on failure.</summary>
		public static byte[] PDFCompressStream(MemoryStream stream)
		{
			try
			{
				byte[] data = stream.ToArray();
				MemoryStream outs = new MemoryStream();
				outs.WriteByte(0x78);
				outs.WriteByte(0x9C);
				using (DeflateStream ds = new DeflateStream(outs, CompressionMode.Compress, true))
					ds.Write(data, 0, data.Length);
				uint a = 1, b = 0;
				foreach (byte c in data)
				{
					a = (a + c) % 65521;
					b = (b + a) % 65521;
				}
				uint adler = (b << 16) | a;
				outs.WriteByte((byte)(adler >> 24));
				outs.WriteByte((byte)(adler >> 16));
				outs.WriteByte((byte)(adler >> 8));
				outs.WriteByte((byte)adler);
				return outs.ToArray();
			}
			catch
			{
				return null;
			}
		}
	}
}

namespace VectorDraw.Serialize
{
	public static partial class Activator
	{
		/// <summary>The folder of the engine's assembly (no trailing separator).</summary>
		public static string GetAssemplyPath()
		{
			return System.IO.Path.GetDirectoryName(new Uri(typeof(Activator).Assembly.CodeBase).LocalPath);
		}
	}
}

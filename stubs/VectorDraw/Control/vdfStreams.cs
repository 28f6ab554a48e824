// Stands in for the CAD engine's binary drawing-file reader and writer (VectorDraw.Professional.Serialize.vdfReader/vdfWriter) over a stream.
using System.IO;
using System.Text;

namespace VectorDraw.Professional.Serialize
{
	/// <summary>Reads little-endian numbers and length-prefixed UTF-8 strings from a stream.</summary>
	public partial class vdfReader : BinaryReader
	{
		public vdfReader(Stream stream) : base(stream, Encoding.UTF8, true) { }
	}

	/// <summary>Writes little-endian numbers and length-prefixed UTF-8 strings to a stream; Close leaves the stream open.</summary>
	public partial class vdfWriter : BinaryWriter
	{
		public vdfWriter(Stream stream) : base(stream, Encoding.UTF8, true) { }
	}
}

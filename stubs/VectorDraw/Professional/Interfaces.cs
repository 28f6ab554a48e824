// Stands in for the CAD engine's COM-visible interfaces of its byte arrays and images (IByteArray, IvdImage), through which native converters receive them.
using System.Runtime.InteropServices;

namespace VectorDraw.Professional.vdCollections
{
	[ComVisible(true)]
	public interface IByteArray
	{
		int Count { get; }
	}

	public partial class ByteArray : IByteArray { }
}

namespace VectorDraw.Professional.vdFigures
{
	[ComVisible(true)]
	public interface IvdImage
	{
		double Width { get; set; }
		double Height { get; set; }
	}

	public partial class vdImage : IvdImage { }
}

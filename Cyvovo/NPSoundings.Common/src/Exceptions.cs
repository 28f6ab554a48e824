using System;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>A transfer file that cannot be read at all; the message says why.</summary>
    public class TransferFileReaderException : Exception
    {
        public TransferFileReaderException(string message) : base(message)
        {
        }
    }

    /// <summary>A sounding that has no measurements to show.</summary>
    public class NoMeteringException : Exception
    {
        public NoMeteringException(string message) : base(message)
        {
        }
    }
}

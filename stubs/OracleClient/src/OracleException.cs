// Stands in for System.Data.OracleClient.OracleException (Oracle's client): an error reported by the server.
using System.Data.Common;

namespace System.Data.OracleClient
{
	[Serializable]
	public sealed class OracleException : DbException
	{
		readonly int code;

		internal OracleException(string message, int code, Exception inner = null) : base(message, inner)
		{
			this.code = code;
		}

		public int Code { get { return code; } }
	}
}

// Stands in for System.Data.OracleClient.OracleDataAdapter (Oracle's client): the framework's
// DbDataAdapter over the OracleCommand stand-in.
using System.Data.Common;

namespace System.Data.OracleClient
{
	public sealed class OracleDataAdapter : DbDataAdapter
	{
		public OracleDataAdapter() { }
		public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }
		public OracleDataAdapter(string selectCommandText, OracleConnection connection) : this(new OracleCommand(selectCommandText, connection)) { }

		public new OracleCommand SelectCommand
		{
			get { return (OracleCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}
	}
}

// Stands in for System.Data.OracleClient.OracleTransaction (Oracle's client): a MariaDB transaction.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleTransaction : DbTransaction
	{
		OracleConnection connection;
		internal MySqlTransaction Inner;

		internal OracleTransaction(OracleConnection connection, MySqlTransaction inner)
		{
			this.connection = connection;
			Inner = inner;
		}

		public new OracleConnection Connection { get { return connection; } }
		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

		public override void Commit()
		{
			Check();
			OracleCommand.Run(() => Inner.Commit());
			End();
		}

		public override void Rollback()
		{
			Check();
			OracleCommand.Run(() => Inner.Rollback());
			End();
		}

		void Check()
		{
			if (connection == null)
				throw new InvalidOperationException("This OracleTransaction has completed; it is no longer usable.");
		}

		void End()
		{
			if (connection.CurrentTransaction == this)
				connection.CurrentTransaction = null;
			connection = null;
		}
	}
}

// Stands in for System.Data.OracleClient.OracleCommand (Oracle's client): runs the statement on the
// MariaDB session, in the connection's open transaction if there is one.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleCommand : DbCommand
	{
		readonly MySqlCommand inner = new MySqlCommand();
		OracleConnection connection;
		OracleTransaction transaction;

		public OracleCommand() { }
		public OracleCommand(string commandText) { CommandText = commandText; }
		public OracleCommand(string commandText, OracleConnection connection) : this(commandText) { this.connection = connection; }

		public override string CommandText { get; set; }
		public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new OracleConnection Connection { get { return connection; } set { connection = value; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = (OracleConnection)value; } }
		public new OracleTransaction Transaction { get { return transaction; } set { transaction = value; } }
		protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (OracleTransaction)value; } }
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
		protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

		public override void Cancel() { inner.Cancel(); }
		public override void Prepare() { }

		// Hands the statement to MariaDB; null when it was done here (ALTER SESSION).
		MySqlCommand Bind()
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException("Invalid operation. The connection is closed.");
			inner.Connection = connection.Inner;
			inner.Transaction = connection.CurrentTransaction == null ? null : connection.CurrentTransaction.Inner;
			inner.CommandType = CommandType;
			// An ALTER SESSION statement does not change the MariaDB session here: its parameter
			// and value are only stored in the nls_session_parameters table, where Oracle would
			// change the session's NLS settings.
			var alter = OracleSql.AlterSession(CommandText);
			if (alter != null)
			{
				using (var c = new MySqlCommand("REPLACE INTO nls_session_parameters VALUES (@p, @v)", connection.Inner, inner.Transaction))
				{
					c.Parameters.AddWithValue("@p", alter.Value.Key);
					c.Parameters.AddWithValue("@v", alter.Value.Value);
					Run(() => c.ExecuteNonQuery());
				}
				return null;
			}
			inner.CommandText = OracleSql.Rewrite(CommandText, inner.Parameters.Count > 0);
			return inner;
		}

		public override int ExecuteNonQuery()
		{
			MySqlCommand c = Bind();
			return c == null ? 0 : Run(() => c.ExecuteNonQuery());
		}

		public override object ExecuteScalar()
		{
			MySqlCommand c = Bind();
			return c == null ? null : OracleDataReader.ToOracle(Run(() => c.ExecuteScalar()));
		}

		public new OracleDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
		public new OracleDataReader ExecuteReader(CommandBehavior behavior) { return (OracleDataReader)ExecuteDbDataReader(behavior); }

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			MySqlCommand c = Bind();
			if (c == null)
				c = new MySqlCommand("SELECT 1 FROM DUAL WHERE 1 = 0", connection.Inner, inner.Transaction);
			var keys = (behavior & CommandBehavior.KeyInfo) != 0 ? KeySizes(c.Transaction) : null;
			return new OracleDataReader(Run(() => c.ExecuteReader(behavior)), keys);
		}

		// The number of columns of each table's primary key: Oracle's client reports a select's columns as its
		// key only when they hold a whole primary key.
		Collections.Generic.Dictionary<string, int> KeySizes(MySqlTransaction tr)
		{
			var sizes = new Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			using (var c = new MySqlCommand("SELECT TABLE_NAME, COUNT(*) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE "
				+ "WHERE TABLE_SCHEMA = DATABASE() AND CONSTRAINT_NAME = 'PRIMARY' GROUP BY TABLE_NAME", connection.Inner, tr))
			using (var r = Run(() => c.ExecuteReader()))
				while (r.Read())
					sizes[r.GetString(0)] = r.GetInt32(1);
			return sizes;
		}

		internal static T Run<T>(Func<T> f)
		{
			try
			{
				return f();
			}
			catch (MySqlException e)
			{
				// The error number passed on is MariaDB's, not the ORA- code that Oracle's client
				// gives.
				throw new OracleException(e.Message, e.Number, e);
			}
		}

		internal static void Run(Action f) { Run(() => { f(); return 0; }); }
	}
}

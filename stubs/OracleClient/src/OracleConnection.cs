// Stands in for System.Data.OracleClient.OracleConnection (Oracle's client): opens a MariaDB session in
// sql_mode=ORACLE through MySqlConnector; the Data Source alias is looked up in $TNS_ADMIN/tnsnames.ora.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleConnection : DbConnection
	{
		string connectionString = "";
		string dataSource = "";
		internal MySqlConnection Inner;
		internal OracleTransaction CurrentTransaction;

		public OracleConnection() { }
		public OracleConnection(string connectionString) { ConnectionString = connectionString; }

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? ""; }
		}
		public override string Database { get { return Inner == null ? "" : Inner.Database; } }
		public override string DataSource { get { return dataSource; } }
		public override string ServerVersion { get { return Inner == null ? "" : Inner.ServerVersion; } }
		public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

		public override void Open()
		{
			if (State == ConnectionState.Open)
				throw new InvalidOperationException("The connection is already open.");
			var cs = new DbConnectionStringBuilder { ConnectionString = connectionString };
			// Only Data Source, User Id, Password and Pooling are read; other keys that Oracle's
			// client accepts, such as Integrated Security, are ignored.
			dataSource = Get(cs, "Data Source");
			var b = new MySqlConnectionStringBuilder();
			ResolveAlias(dataSource, b);
			b.UserID = Get(cs, "User Id");
			b.Password = Get(cs, "Password");
			string pooling = Get(cs, "Pooling");
			b.Pooling = pooling == "" || bool.Parse(pooling);
			b.SslMode = MySqlSslMode.None;
			b.TreatTinyAsBoolean = false;
			b.GuidFormat = MySqlGuidFormat.None;
			b.AllowUserVariables = true;
			Inner = new MySqlConnection(b.ConnectionString);
			try
			{
				Inner.Open();
			}
			catch (MySqlException e)
			{
				Inner = null;
				if (e.ErrorCode == MySqlErrorCode.AccessDenied)
					throw new OracleException("ORA-01017: invalid username/password; logon denied", 1017, e);
				// Any other failure to open becomes ORA-12541, whatever its cause, where Oracle's
				// client reports the matching ORA- code.
				throw new OracleException("ORA-12541: TNS:no listener (" + e.Message + ")", 12541, e);
			}
			using (var c = new MySqlCommand("SET SESSION sql_mode='ORACLE'; CREATE TEMPORARY TABLE IF NOT EXISTS nls_session_parameters "
				+ "(parameter VARCHAR(30) PRIMARY KEY, value VARCHAR(64)) ENGINE=MEMORY; "
				+ "REPLACE INTO nls_session_parameters VALUES ('NLS_NUMERIC_CHARACTERS', '.,'), ('NLS_DATE_FORMAT', 'DD-MON-RR')", Inner))
				c.ExecuteNonQuery();
		}

		static string Get(DbConnectionStringBuilder cs, string key)
		{
			object v;
			return cs.TryGetValue(key, out v) ? Convert.ToString(v).Trim() : "";
		}

		// An alias resolves only through the tnsnames.ora in the folder named by TNS_ADMIN.
		static void ResolveAlias(string alias, MySqlConnectionStringBuilder b)
		{
			string dir = Environment.GetEnvironmentVariable("TNS_ADMIN");
			string file = dir == null ? null : Path.Combine(dir, "tnsnames.ora");
			if (alias != "" && file != null && File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					// An entry matches only when its alias, HOST, PORT and SERVICE_NAME are all on
					// one line, while Oracle's client also reads entries that span several lines.
					Match m = Regex.Match(line, @"^\s*([\w.]+)\s*=.*\(HOST\s*=\s*([^)\s]+)\s*\).*\(PORT\s*=\s*(\d+)\s*\).*\(SERVICE_NAME\s*=\s*([^)\s]+)\s*\)", RegexOptions.IgnoreCase);
					if (m.Success && string.Equals(m.Groups[1].Value, alias, StringComparison.OrdinalIgnoreCase))
					{
						b.Server = m.Groups[2].Value;
						b.Port = uint.Parse(m.Groups[3].Value);
						b.Database = m.Groups[4].Value;
						return;
					}
				}
			}
			throw new OracleException("ORA-12154: TNS:could not resolve the connect identifier specified", 12154);
		}

		public override void Close()
		{
			if (Inner != null)
			{
				Inner.Close();
				Inner = null;
			}
			CurrentTransaction = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

		public new OracleTransaction BeginTransaction() { return (OracleTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted); }

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			if (State != ConnectionState.Open)
				throw new InvalidOperationException("Invalid operation. The connection is closed.");
			if (CurrentTransaction != null)
				throw new InvalidOperationException("OracleConnection does not support parallel transactions.");
			CurrentTransaction = new OracleTransaction(this, Inner.BeginTransaction(isolationLevel));
			return CurrentTransaction;
		}

		public new OracleCommand CreateCommand() { return new OracleCommand("", this); }
		protected override DbCommand CreateDbCommand() { return CreateCommand(); }
	}
}

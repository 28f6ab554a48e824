/*
 * Reads the publication settings: the database's publication id.
 */
using System;
using System.Data.OracleClient;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish
{
	public class SO_PUB_SETTINGSTableAdapter
	{
		private OracleConnection connection = new OracleConnection();

		public OracleConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		/// <summary>
		/// The database's publication id, null when none is set.
		/// </summary>
		public string SO_PUB_GET_DBID()
		{
			using (OracleCommand cmd = new OracleCommand("select SO_PUB_GET_DBID() from DUAL", connection))
			{
				bool open = connection.State == System.Data.ConnectionState.Open;
				if (!open)
				{
					connection.Open();
				}
				try
				{
					object o = cmd.ExecuteScalar();
					return (o == null || o is DBNull) ? null : o.ToString();
				}
				finally
				{
					if (!open)
					{
						connection.Close();
					}
				}
			}
		}
	}
}

/*
 * Table adapters of the publishing administration: each fills its table from the database view of the
 * same name and calls the publication procedures, over its own connection.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace Cyvovo.Beldalio.NPSoundingsEditor.Publish.PublishTableAdapters
{
	public static class Common
	{
		/// <summary>
		/// The version of the publication objects installed in the database, -1 when they are not installed.
		/// </summary>
		public static int GetPublishVersion(string connString)
		{
			try
			{
				using (OracleConnection conn = new OracleConnection(connString))
				using (OracleCommand cmd = new OracleCommand("select VERSION from SO_PUB_SETTINGS", conn))
				{
					conn.Open();
					object o = cmd.ExecuteScalar();
					return (o == null || o is DBNull) ? -1 : Convert.ToInt32(o);
				}
			}
			catch (OracleException)
			{
				return -1;
			}
		}
	}

	public class ViewTableAdapter : System.ComponentModel.Component
	{
		private OracleConnection connection = new OracleConnection();
		private bool clearBeforeFill = true;
		private string viewName;

		protected ViewTableAdapter(string viewName)
		{
			this.viewName = viewName;
		}

		public OracleConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public bool ClearBeforeFill
		{
			get { return clearBeforeFill; }
			set { clearBeforeFill = value; }
		}

		public int Fill(DataTable dataTable)
		{
			if (clearBeforeFill)
			{
				dataTable.Clear();
			}
			using (OracleDataAdapter da = new OracleDataAdapter("select * from " + viewName, connection))
			{
				return da.Fill(dataTable);
			}
		}

		protected void CallProcedure(string name, string parameterName, object value)
		{
			using (OracleCommand cmd = new OracleCommand(name, connection))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				if (parameterName != null)
				{
					System.Data.Common.DbParameter p = cmd.CreateParameter();
					p.ParameterName = parameterName;
					p.Value = value;
					cmd.Parameters.Add(p);
				}
				bool open = connection.State == ConnectionState.Open;
				if (!open)
				{
					connection.Open();
				}
				try
				{
					cmd.ExecuteNonQuery();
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

	public class V_SO_PUB_ERRORSTableAdapter : ViewTableAdapter
	{
		public V_SO_PUB_ERRORSTableAdapter() : base("V_SO_PUB_ERRORS")
		{
		}

		/// <summary>
		/// Empties the publication error log.
		/// </summary>
		public void SO_PUB_CLEAR_ERRORS()
		{
			CallProcedure("SO_PUB_CLEAR_ERRORS", null, null);
		}
	}

	public class V_SO_PUB_PROJECT_ANALYZETableAdapter : ViewTableAdapter
	{
		public V_SO_PUB_PROJECT_ANALYZETableAdapter() : base("V_SO_PUB_PROJECT_ANALYZE")
		{
		}
	}

	public class V_SO_PUB_PUBLISHED_PROJTableAdapter : ViewTableAdapter
	{
		public V_SO_PUB_PUBLISHED_PROJTableAdapter() : base("V_SO_PUB_PUBLISHED_PROJ")
		{
		}

		/// <summary>
		/// Adds a project to the publication (or publishes it again).
		/// </summary>
		public void SO_PUB_ADDTOPUBLISH(string project)
		{
			CallProcedure("SO_PUB_ADDTOPUBLISH", "P_PROJ", project);
		}

		/// <summary>
		/// Removes a project from the publication.
		/// </summary>
		public void SO_PUB_DELETEFROMPUBLISH(string project)
		{
			CallProcedure("SO_PUB_DELETEFROMPUBLISH", "P_PROJ", project);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace Cyvovo.Beldalio.NPSoundings.Common
{
    /// <summary>
    /// The editor's one database session. Connect opens a connection that stays open until
    /// Disconnect, so session settings (ALTER SESSION) hold for all later calls. Selects fill
    /// tables with the keys of their source; update queries run in one transaction that is rolled
    /// back as a whole when one of them fails. Errors go to the error handler; selects then give
    /// an empty DataSet, single values null and updates false.
    /// </summary>
    public class OracleLink
    {
        private IErrorHandler eh;
        private string user = "";
        private string password = "";
        private string dataSource = "";
        private OracleConnection conn;

        public OracleLink(IErrorHandler eh)
        {
            this.eh = eh;
        }

        public void SetUser(string user) { this.user = user ?? ""; }
        public void SetPassword(string password) { this.password = password ?? ""; }
        public void SetDatasource(string dataSource) { this.dataSource = dataSource ?? ""; }

        public string GetConnectString()
        {
            return "User Id=" + user + ";Password=" + password + ";Data Source=" + dataSource;
        }

        public bool Connected
        {
            get { return conn != null && conn.State == ConnectionState.Open; }
        }

        /// <summary>
        /// Opens a new session with the current user, password and data source, closing an
        /// earlier one first. Returns false and reports the server's message when it fails.
        /// </summary>
        public bool Connect()
        {
            Disconnect();
            OracleConnection c = new OracleConnection(GetConnectString());
            try
            {
                c.Open();
                conn = c;
                return true;
            }
            catch (Exception e)
            {
                Error(e);
                return false;
            }
        }

        public void Disconnect()
        {
            if (conn != null)
            {
                conn.Close();
                conn = null;
            }
        }

        private void Error(Exception e)
        {
            if (eh != null)
            {
                eh.ShowMessage(e.Message);
            }
        }

        private bool CheckConnected()
        {
            if (Connected)
            {
                return true;
            }
            if (eh != null)
            {
                eh.Show("B0000");
            }
            return false;
        }

        internal IErrorHandler ErrorHandler
        {
            get { return eh; }
        }

        /// <summary>
        /// Runs query, whose values are the bind variables :p0, :p1, ... given in values, into
        /// table tableName of a new DataSet.
        /// </summary>
        internal DataSet SelectWithValues(string query, string tableName, params object[] values)
        {
            DataSet ds = new DataSet();
            if (!CheckConnected())
            {
                return ds;
            }
            try
            {
                OracleCommand cmd = new OracleCommand(query, conn);
                for (int i = 0; i < values.Length; i++)
                {
                    System.Data.Common.DbParameter p = cmd.CreateParameter();
                    p.ParameterName = "p" + i;
                    p.Value = values[i] ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
                Fill(cmd, ds, tableName);
            }
            catch (Exception e)
            {
                Error(e);
                return new DataSet();
            }
            return ds;
        }

        internal static void Fill(OracleCommand cmd, DataSet ds, string table)
        {
            OracleDataAdapter da = new OracleDataAdapter(cmd);
            da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            da.Fill(ds, table);
        }

        /// <summary>
        /// Runs a query into table tableName of a new DataSet.
        /// </summary>
        public DataSet Select(string query, string tableName)
        {
            return SelectMany(new Dictionary<string, string> { { tableName, query } });
        }

        /// <summary>
        /// Runs each query into the table named by its key, all into one DataSet.
        /// </summary>
        public DataSet SelectMany(Dictionary<string, string> selects)
        {
            DataSet ds = new DataSet();
            if (!CheckConnected())
            {
                return ds;
            }
            try
            {
                foreach (KeyValuePair<string, string> s in selects)
                {
                    Fill(new OracleCommand(s.Value, conn), ds, s.Key);
                }
            }
            catch (Exception e)
            {
                Error(e);
                return new DataSet();
            }
            return ds;
        }

        /// <summary>
        /// The first n rows of query in the order given by orderBy ("order by ...").
        /// </summary>
        public DataSet SelectFirstN(string query, string orderBy, string tableName, int n)
        {
            return Select("select * from (" + query + " " + orderBy + ") q where rownum <= " + n, tableName);
        }

        public string SelectSingleValue(string query)
        {
            return SelectSingleValue(query, false);
        }

        /// <summary>
        /// First column of the first row as a string; "" for a null value, null when there is
        /// no row or the query fails. With silent the failure is not reported.
        /// </summary>
        public string SelectSingleValue(string query, bool silent)
        {
            if (!CheckConnected())
            {
                return null;
            }
            try
            {
                object v = new OracleCommand(query, conn).ExecuteScalar();
                return v == null ? null : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                if (!silent)
                {
                    Error(e);
                }
                return null;
            }
        }

        public bool ExecuteUpdateQuery(string query)
        {
            return ExecuteUpdateQuery(new List<string> { query });
        }

        /// <summary>
        /// Runs the statements in order in one transaction: all or none.
        /// </summary>
        public bool ExecuteUpdateQuery(List<string> queries)
        {
            if (!CheckConnected())
            {
                return false;
            }
            OracleTransaction tr = conn.BeginTransaction();
            try
            {
                foreach (string q in queries)
                {
                    OracleCommand cmd = new OracleCommand(q, conn);
                    cmd.Transaction = tr;
                    cmd.ExecuteNonQuery();
                }
                tr.Commit();
                return true;
            }
            catch (Exception e)
            {
                tr.Rollback();
                Error(e);
                return false;
            }
        }

        /// <summary>
        /// Runs the statements (each with its bind variables :p0, :p1, ...) in order in one
        /// transaction: all or none.
        /// </summary>
        internal bool ExecuteWithValues(List<KeyValuePair<string, object[]>> statements)
        {
            if (!CheckConnected())
            {
                return false;
            }
            OracleTransaction tr = conn.BeginTransaction();
            try
            {
                foreach (KeyValuePair<string, object[]> st in statements)
                {
                    OracleCommand cmd = new OracleCommand(st.Key, conn);
                    cmd.Transaction = tr;
                    for (int i = 0; i < st.Value.Length; i++)
                    {
                        System.Data.Common.DbParameter p = cmd.CreateParameter();
                        p.ParameterName = "p" + i;
                        p.Value = st.Value[i] ?? DBNull.Value;
                        cmd.Parameters.Add(p);
                    }
                    cmd.ExecuteNonQuery();
                }
                tr.Commit();
                return true;
            }
            catch (Exception e)
            {
                tr.Rollback();
                Error(e);
                return false;
            }
        }

        /// <summary>
        /// Runs one statement on its own, committed at once.
        /// </summary>
        public bool ExecuteNonQueryWithoutTransaction(string query)
        {
            if (!CheckConnected())
            {
                return false;
            }
            try
            {
                new OracleCommand(query, conn).ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                Error(e);
                return false;
            }
        }

        /// <summary>
        /// Calls the function insertCall (which adds a row) and then giveCall (which reads the
        /// key of that row) in one transaction and returns giveCall's value, or "" on failure.
        /// </summary>
        public string ExecuteFunction(string insertCall, string giveCall)
        {
            if (!CheckConnected())
            {
                return "";
            }
            OracleTransaction tr = conn.BeginTransaction();
            try
            {
                OracleCommand cmd = new OracleCommand("select " + insertCall + " from DUAL", conn);
                cmd.Transaction = tr;
                cmd.ExecuteScalar();
                cmd.CommandText = "select " + giveCall + " from DUAL";
                object v = cmd.ExecuteScalar();
                tr.Commit();
                return v == null || v == DBNull.Value ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                tr.Rollback();
                Error(e);
                return "";
            }
        }

        /// <summary>
        /// Writes the changes of a DataSet, given as the statements DataBaseOperations built:
        /// deleteQueries first, then queries, then afterQueries, all in one transaction.
        /// </summary>
        public bool UpdateDataSet(List<string> queries, List<string> deleteQueries, List<string> afterQueries)
        {
            List<string> all = new List<string>(deleteQueries);
            all.AddRange(queries);
            all.AddRange(afterQueries);
            return ExecuteUpdateQuery(all);
        }
    }

    /// <summary>
    /// A second session with its own transaction, for reads that must see one state of the
    /// database; Commit or Rollback ends it.
    /// </summary>
    public class OracleLinkSingleTransactionObject : IDisposable
    {
        private OracleConnection conn;
        private OracleTransaction tr;

        public OracleLinkSingleTransactionObject(OracleLink ol)
        {
            conn = new OracleConnection(ol.GetConnectString());
            conn.Open();
            tr = conn.BeginTransaction();
        }

        public DataSet Select(string query, string tableName)
        {
            DataSet ds = new DataSet();
            OracleCommand cmd = new OracleCommand(query, conn);
            cmd.Transaction = tr;
            OracleLink.Fill(cmd, ds, tableName);
            return ds;
        }

        public void Commit()
        {
            tr.Commit();
            Dispose();
        }

        public void Rollback()
        {
            tr.Rollback();
            Dispose();
        }

        public void Dispose()
        {
            conn.Close();
        }
    }
}

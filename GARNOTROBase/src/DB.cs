/*
 * Exposes AutoLISP functions that manage Oracle logins and run SQL scripts for drawing routines.
 * Two connection models coexist: a single shared connection string set by checkdbs and used by
 * vid_sql, and a static table of numbered logins (ids from 2 up) filled by vnnp_checkdbs through
 * getDbConnectionId and the login dialog. No connection is kept open; each check or batch opens a
 * fresh OracleConnection and closes it. vid_sql classifies coded script lines with
 * AnalysedVidSqlList, dispatches them to a runner and turns the DataSet into a Lisp list through
 * vid. Failures show up in errorText and as Nil returns.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.Data.OracleClient;
using System.Data;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;

namespace GARNOTRO.Base {
    public class DB {
        /// <summary>
        /// Helper used for console messages and for converting arguments and DataSets to and from
        /// Lisp lists; each DB instance creates its own.
        /// </summary>
        private VID vid = new VID();

        /// <summary>
        /// Taken from Common's cached objects when the instance is built, so every instance refers
        /// to the same NumberFormatInfo and DateTimeFormatInfo.
        /// </summary>
        public NumberFormatInfo Nfi = Common.Nfi;
        public DateTimeFormatInfo Dtfi = Common.Dti;
        public String Dtfs = Common.Dtfs;

        /// <summary>
        /// Last error message for this instance; most entry points clear it first, and the
        /// connection checks and batch runners overwrite it on failure.
        /// </summary>
        public string errorText = string.Empty;

        /// <summary>
        /// Connection string of the single login stored by checkdbs; empty means no login, and
        /// vid_sql refuses to run until it is set. Static, so it outlives individual DB instances.
        /// </summary>
        private static string connstring = string.Empty;
        private static string viduser = string.Empty;
        private static string vidpasswd = string.Empty;

        /// <summary>
        /// Numbered logins keyed by id. SortedList keeps the keys ascending, which
        /// getDbConnectionId relies on when it takes the last key as the largest.
        /// </summary>
        private static SortedList<int, DBConnInfo> connections = new SortedList<int, DBConnInfo>();

        /// <summary>
        /// Lisp: (vnnp_checkdbs [id]). An Int16 argument above 1 asks to reuse that login; anything
        /// else, or no argument, forces a new login through the dialog. Returns the usable id, or
        /// Nil when the user cancels or every try fails.
        /// </summary>
        [LispFunction("vnnp_checkdbs")]
        public Object checkDbConnection(ResultBuffer rb) {
            errorText = string.Empty;
            int connectionId = 0;

            if (rb != null) {
                ResultBufferEnumerator argEnum = rb.GetEnumerator();
                if (argEnum.MoveNext()) {
                    TypedValue cid = argEnum.Current;
                    if (cid.TypeCode == (int)LispDataType.Int16 &&
                            short.Parse(cid.Value.ToString()) > 1) {
                        connectionId = short.Parse(cid.Value.ToString());
                    }
                }
            }

            // Id 0 never passes the reuse check, so getDbConnectionId goes straight to the dialog.
            int connId = getDbConnectionId(connectionId);
            if (connId == 0) {
                return new TypedValue((int)LispDataType.Nil);
            }

            return connId;
        }

        /// <summary>
        /// Uses an empty user and the data source from VID.dataSource, so the dialog opens with
        /// only the database filled in.
        /// </summary>
        public int getDbConnectionId(int connectionId) {
            string user = string.Empty;
            string datasource = VID.dataSource;
            return getDbConnectionId(connectionId, user, datasource);
        }
        public int getDbConnectionId(int connectionId, string user, string datasource) {
            return getDbConnectionId(connectionId, user, datasource, "");
        }
        /// <summary>
        /// Returns connectionId unchanged when it is stored and its connect string still opens;
        /// otherwise it logs in anew. With a non-empty passwd the given values are tried once
        /// without a dialog; with an empty one the dialog is shown. Returns 0 on cancel or failure
        /// and never an id below 2.
        /// </summary>
        public int getDbConnectionId(int connectionId, string user, string datasource, string passwd) {
            errorText = string.Empty;

            if (connectionId >= 2
                    && connections.ContainsKey(connectionId)) {
                DBConnInfo conninf = connections[connectionId];
                if (conninf.connectString != string.Empty && chkdbs2(conninf.connectString)) {
                    return connectionId;
                }
            }

            string pwd = passwd;
            string newConnString = string.Empty;
            int nTries = 0;
            int maxTries = 3;
            bool showDia = pwd == string.Empty;
            while (nTries < maxTries) {
                errorText = string.Empty;
                // Without a given password the dialog is shown on every pass; with one, the
                // given values are tried once.
                if (showDia) {
                    DbConnectDia f = new DbConnectDia(user, pwd, datasource);
                    if (f.ShowDialog() != DialogResult.OK) {
                        return 0;
                    }
                    user = f.textBoxUser.Text;
                    pwd = f.textBoxPasswd.Text;
                    datasource = f.textBoxDatasource.Text;
                } else {
                    maxTries = 1;
                }

                // Same format as checkdbs builds; pooling lets the repeated open-and-close checks
                // reuse physical connections.
                newConnString = "pooling = true;User Id=" + user + ";Password=" + pwd + ";Data Source=" + datasource;
                if (chkdbs2(newConnString)) {
                    // New ids continue after the largest stored key, starting at 2: keys {2, 5}
                    // give 6, and an empty table gives 2. An id is handed out again only after
                    // every larger key has been removed.
                    int id = 2;
                    if (connections.Keys.Count > 0) {
                        id = connections.Keys[connections.Keys.Count - 1] + 1;
                    }
                    connections.Add(id,
                            new DBConnInfo(user, pwd, datasource, newConnString));
                    return id;
                } else {
                    // Shows the provider's message left by chkdbs2 before the next try.
                    MessageBox.Show(errorText);
                }
                nTries++;
                if (nTries >= maxTries) {
                    return 0;
                }
            }

            return 0;
        }

        /// <summary>
        /// Lisp: (vnnp_closedbs id). Forgets the stored login for an Int16 id above 1. Always
        /// returns Nil, whether or not the id existed.
        /// </summary>
        [LispFunction("vnnp_closedbs")]
        public Object closeDbConnection(ResultBuffer rb) {
            errorText = string.Empty;
            if (rb == null) {
                return new TypedValue((int)LispDataType.Nil);
            }
            ResultBufferEnumerator argEnum = rb.GetEnumerator();
            if (!argEnum.MoveNext()) {
                return new TypedValue((int)LispDataType.Nil);
            }
            TypedValue xarg = argEnum.Current;
            if (xarg.TypeCode == (int)LispDataType.Int16
                && short.Parse(xarg.Value.ToString()) > 1) {
                int cid = short.Parse(xarg.Value.ToString());
                removeDbConnection(cid);
            }
            return new TypedValue((int)LispDataType.Nil);
        }

        /// <summary>
        /// Only drops the table entry; no open connection is held for it, because chkdbs2 closes
        /// every test connection.
        /// </summary>
        public void removeDbConnection(int connectionId) {
            if (connections.ContainsKey(connectionId)) {
                connections.Remove(connectionId);
            }
        }

        /// <summary>
        /// Lisp: (vnnp_paramdbs id). Returns (user password datasource) as strings for a stored id
        /// above 1, or Nil for a missing id or a bad argument.
        /// </summary>
        [LispFunction("vnnp_paramdbs")]
        public Object paramDbConnection(ResultBuffer rb) {
            if (rb == null) {
                return new TypedValue((int)LispDataType.Nil);
            }
            ResultBufferEnumerator argEnum = rb.GetEnumerator();
            if (!argEnum.MoveNext()) {
                return new TypedValue((int)LispDataType.Nil);
            }
            TypedValue xarg = argEnum.Current;
            if (xarg.TypeCode == (int)LispDataType.Int16
                && short.Parse(xarg.Value.ToString()) > 1) {

                int connectionId = short.Parse(xarg.Value.ToString());
                if (connections.ContainsKey(connectionId)) {
                    DBConnInfo conninfo = connections[connectionId];
                    ResultBuffer p = new ResultBuffer();
                    p.Add(new TypedValue((int)LispDataType.ListBegin));
                    p.Add(new TypedValue((int)LispDataType.Text, conninfo.user));
                    p.Add(new TypedValue((int)LispDataType.Text, conninfo.password));
                    p.Add(new TypedValue((int)LispDataType.Text, conninfo.datasource));
                    p.Add(new TypedValue((int)LispDataType.ListEnd));
                    return p;
                } else {
                    return new TypedValue((int)LispDataType.Nil);
                }
            }

            return new TypedValue((int)LispDataType.Nil);
        }

        /// <summary>
        /// Returns the stored object itself, so changes the caller makes are seen by later lookups;
        /// returns null for an unknown id.
        /// </summary>
        public DBConnInfo getDbConnInfo(int connectionId) {
            DBConnInfo result = new DBConnInfo();
            if (connections.ContainsKey(connectionId)) {
                return connections[connectionId];
            } else {
                return null;
            }

        }

        /// <summary>
        /// Test-opens a connection for connstr and closes it at once. Returns true only if the
        /// state was Open; otherwise it leaves the reason in errorText. Nothing is kept open.
        /// </summary>
        private bool chkdbs2(string connstr) {

            try {
                System.Data.OracleClient.OracleConnection conn =
                        new System.Data.OracleClient.OracleConnection(connstr);


                conn.Open();
                if (conn.State == ConnectionState.Open) {
                    conn.Close();

                    return true;
                } else {
                    errorText = "Connection to database failed.";
                    return false;
                }
            } catch (System.Data.OracleClient.OracleException ox) {
                errorText = ox.Message;
                return false;
            } catch (System.Exception ex) {
                errorText = ex.Message;

                return false;
            }

        }

        /// <summary>
        /// Same test for the shared connstring, but it returns 1 or Nil for Lisp and also writes
        /// the error through vid.
        /// </summary>
        private Object chkdbs() {
            try {
                System.Data.OracleClient.OracleConnection conn =
                        new System.Data.OracleClient.OracleConnection(connstring);

                conn.Open();
                if (conn.State == ConnectionState.Open) {
                    conn.Close();

                    return 1;
                } else {
                    errorText = "Connection to database failed.";
                    vid.WriteMessage(errorText);
                    return new TypedValue((int)LispDataType.Nil);
                }
            } catch (System.Data.OracleClient.OracleException ox) {
                errorText = ox.Message;
                vid.WriteMessage(errorText);
                return new TypedValue((int)LispDataType.Nil);
            } catch (System.Exception ex) {
                errorText = ex.Message;
                vid.WriteMessage(errorText);
                return new TypedValue((int)LispDataType.Nil);
            }

        }

        /// <summary>
        /// Lisp: checkdbs. With no argument it re-tests the shared login, giving Nil if there is
        /// none. Int16 1 returns (user password) of that login, and Int16 0 clears the connection
        /// string. Otherwise it takes user and password strings plus an optional data source, and
        /// replaces the shared login only if a test open succeeds. Returns 1 on success.
        /// </summary>
        [LispFunction("checkdbs")]
        public Object vidCheckDbs(ResultBuffer rb) {
            errorText = string.Empty;
            if (rb == null) {
                if (connstring == string.Empty) {
                    return new TypedValue((int)LispDataType.Nil);
                } else {
                    return chkdbs();
                }
            }

            ResultBufferEnumerator argEnum = rb.GetEnumerator();
            if (!argEnum.MoveNext()) {
                return new TypedValue((int)LispDataType.Nil);
            }

            TypedValue xarg = argEnum.Current;
            if (xarg.TypeCode == (int)LispDataType.Int16
                    && xarg.Value.ToString() == "1") {
                if (connstring == string.Empty) {
                    return new TypedValue((int)LispDataType.Nil);
                } else {
                    ResultBuffer p = new ResultBuffer();
                    p.Add(new TypedValue((int)LispDataType.ListBegin));
                    p.Add(new TypedValue((int)LispDataType.Text, viduser));
                    p.Add(new TypedValue((int)LispDataType.Text, vidpasswd));
                    p.Add(new TypedValue((int)LispDataType.ListEnd));
                    return p;
                }
            } else if (xarg.TypeCode == (int)LispDataType.Int16
                       && xarg.Value.ToString() == "0") {
                // Only the connection string is cleared; viduser and vidpasswd keep their values,
                // but the 1 request returns Nil while connstring is empty.
                connstring = string.Empty;
                return new TypedValue((int)LispDataType.Nil);
            } else if (xarg.TypeCode != (int)LispDataType.Text) {
                return new TypedValue((int)LispDataType.Nil);
            }

            string userId = xarg.Value.ToString();

            if (!argEnum.MoveNext()) {
                return new TypedValue((int)LispDataType.Nil);
            }

            xarg = argEnum.Current;
            if (xarg.TypeCode != (int)LispDataType.Text) {
                return new TypedValue((int)LispDataType.Nil);
            }

            string password = xarg.Value.ToString();

            string datasource = string.Empty;
            if (argEnum.MoveNext()) {
                xarg = argEnum.Current;
                if (xarg.TypeCode == (int)LispDataType.Text) {
                    datasource = xarg.Value.ToString();
                }
            }
            // A missing, non-text or empty third argument falls back to VID.dataSource.
            if (datasource == string.Empty) {
                datasource = VID.dataSource;
            }

            string newConnString = "pooling = true;User Id=" + userId + ";Password=" + password + ";Data Source=" + datasource;
            try {
                System.Data.OracleClient.OracleConnection conn =
                        new System.Data.OracleClient.OracleConnection(newConnString);

                conn.Open();
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                    // The shared login is replaced only after a successful test, so a failed
                    // attempt leaves the previous login in use.
                    connstring = newConnString;
                    viduser = userId;
                    vidpasswd = password;

                    return 1;
                } else {
                    return new TypedValue((int)LispDataType.Nil);
                }
            } catch (System.Data.OracleClient.OracleException ox) {
                errorText = ox.Message;
                vid.WriteMessage(errorText);
                return new TypedValue((int)LispDataType.Nil);
            } catch (System.Exception ex) {
                errorText = ex.Message;
                vid.WriteMessage(errorText);
                return new TypedValue((int)LispDataType.Nil);
            }

        }

        /// <summary>
        /// Static switch shared by all instances; while it is on, the batch runners echo each
        /// statement before executing it.
        /// </summary>
        public static bool sql_dbg = false;

        [LispFunction("set_sql_dbg_on")]
        public Object set_sql_dbg_on(ResultBuffer rb) {
            sql_dbg = true;
            vid.WriteMessage("\nSQL_DBG ON ");
            return 1;
        }

        [LispFunction("set_sql_dbg_off")]
        public Object set_sql_dbg_off(ResultBuffer rb) {
            sql_dbg = false;
            vid.WriteMessage("\nSQL_DBG OFF ");
            return 0;
        }

        /// <summary>
        /// Lisp: (vid_sql maxrows "code sql" ...). Needs a login from checkdbs. Each string starts
        /// with a four-character code (1xxx query, 2xxx statement, or -1/-2 control lines).
        /// AnalysedVidSqlList combines these codes into ntype, which picks the runner, and maxrows
        /// is handed to vid.dataSetToList to build the result list.
        /// </summary>
        [LispFunction("vid_sql")]
        public Object vid_sql(ResultBuffer rb) {
            if (connstring == "") {
                errorText = "Connection to database not open.";
                vid.WriteMessage("No connection.");
                return new TypedValue((int)LispDataType.Nil);
            }

            if (rb == null) {
                return new TypedValue((int)LispDataType.Nil);
            }

            ResultBufferEnumerator argEnum = rb.GetEnumerator();
            if (!argEnum.MoveNext()) {
                return new TypedValue((int)LispDataType.Nil);
            }
            TypedValue xarg = argEnum.Current;
            if (xarg.TypeCode != (int)LispDataType.Int16) {
                return new TypedValue((int)LispDataType.Nil);
            }

            int maxrows = short.Parse(xarg.Value.ToString());
            // The arguments after the row limit become the script lines.
            ArrayList sqls = vid.strListToArrayList(argEnum);

            if (sqls.Count < 1) {
                errorText = "Sql database query is empty.";
                vid.WriteMessage(errorText);
                return new TypedValue((int)LispDataType.Nil);
            }

            int ntype = 0;

            // Prepended so every batch first sets the session's decimal character to '.' and its
            // group separator to a space. Because this line carries the 2000 code, ntype always
            // has bit 2 set here, so a batch of only queries yields 3 rather than 1.
            sqls.Insert(0, "2000 ALTER SESSION SET NLS_NUMERIC_CHARACTERS = '. '");

            ArrayList norSql = AnalysedVidSqlList(sqls, ref ntype);

            // Here 2 means statements only, run in one transaction. 3 means queries and statements
            // mixed with no branching or captured values. Above 3 means branching, value capture
            // or control lines; 3 and above both go to TxManyActions.
            switch (ntype) {
                case 1:
                    DataSet result = new DataSet();
                    result = ExecuteManyQueries(connstring, norSql, null, true);
                    return vid.dataSetToList(result, maxrows, null);
                case 2:
                    bool isok = TxManyNonQueries(connstring, norSql);
                    if (isok) {
                        return 1;
                    } else {
                        vid.WriteMessage(errorText);
                        vid.WriteMessage("Database actions failed.");
                        return new TypedValue((int)LispDataType.Nil);
                    }
                case 3:
                    DataSet result2 = new DataSet();
                    result2 = TxManyActions(connstring, norSql, true);

                    return vid.dataSetToList(result2, maxrows, null);
                default:
                    if (ntype > 3) {
                        DataSet result3 = new DataSet();
                        // A null result, caused by an error or a -1 line, is reported and returns
                        // Nil.
                        result3 = TxManyActions(connstring, norSql, true);
                        if (result3 == null) {
                            vid.WriteMessage("Database actions failed.");
                            return new TypedValue((int)LispDataType.Nil);
                        } else {
                            return vid.dataSetToList(result3, maxrows, null);
                        }

                    } else {
                        errorText = "Unsupported sqlscripts.";
                        vid.WriteMessage(errorText);
                        return new TypedValue((int)LispDataType.Nil);
                    }
            }
        }

        /// <summary>
        /// Builds flags from the first characters of each trimmed line. A leading '1' sets 1
        /// (query), plus 4 when the code is 1000 (branch) or its second digit is not 0 (capture for
        /// #n). A leading '2' sets 2 (statement), and anything else, such as a -1 or -2 control
        /// line, sets 8. Example: "2000 ALTER...", "1000 1 2" and "2000 UPDATE..." give 2|1|4 = 7.
        /// The flags are ORed into the incoming itype, returned through it, and decide how the
        /// lines are rewritten.
        /// </summary>
        public ArrayList AnalysedVidSqlList(ArrayList sqls, ref int itype) {
            int troi = itype;

            foreach (string s in sqls) {
                string tros = s.Trim();
                if (tros[0] == '1') {
                    troi = troi|1;
                    if (tros.Substring(0,4) == "1000") {
                        troi = troi|4;
                    }
                    if (tros[1] != '0') {
                        troi = troi | 4;
                    }
                } else if (tros[0] == '2') {
                    troi = troi|2;
                } else {
                    troi = troi|8;
                }
            }

            ArrayList tl = new ArrayList();

            // For pure queries or pure statements the four-character code is cut off, because the
            // runners for these types take plain SQL.
            if (troi == 1 || troi ==2) {
                foreach (string s in sqls) {
                    string tros = s.Trim();
                    string sr = tros.Substring(4);
                    tl.Add(sr.Trim());
                }
                itype = troi;
                return tl;
            } else if (troi == 3) {
                foreach (string s in sqls) {
                    string tros = s.Trim();
                    string head = tros.Substring(0, 4);
                    string tail = tros.Substring(4).Trim();
                    tail = head + " " + tail;
                    tl.Add(tail);
                }
                itype = troi;
                return tl;
            } else if(troi > 3) {
                foreach (string s in sqls) {
                    tl.Add(s.Trim());
                }
                itype = troi;
                return tl;
            } else {
                itype = troi;
                return sqls;
            }
        }

        public DataSet ExecuteManyQueries(string connstr, ArrayList queries) {
            return ExecuteManyQueries(connstr, queries, null, false);
        }

        public DataSet ExecuteManyQueries(string connstr, ArrayList queries, List<string> querynames) {
            return ExecuteManyQueries(connstr, queries, querynames, false);
        }

        /// <summary>
        /// Runs each query through its own adapter on one connection and adds one table per query
        /// to a DataSet named MQ. Tables are named Q1, Q2, and so on, unless querynames has a
        /// non-empty name at the same index. There is no explicit Open: the adapter opens and
        /// closes the connection around each FillSchema and Fill, so the queries share no
        /// transaction. Any exception gives an empty DataSet and puts a message with the stack
        /// trace in errorText.
        /// </summary>
        public DataSet ExecuteManyQueries(
                string connstr, 
                ArrayList queries, 
                List<string> querynames,
                bool useSpecificTypes) {
            System.Data.OracleClient.OracleConnection conn =
                    new System.Data.OracleClient.OracleConnection(connstr);

            System.Data.OracleClient.OracleDataAdapter da = new System.Data.OracleClient.OracleDataAdapter();
            if (useSpecificTypes) {
                da.ReturnProviderSpecificTypes = true;
            }
            DataSet result = new DataSet("MQ");

            int generalTableNo = 0;
            try {
                for (int index = 0; index < queries.Count; index++) {
                    generalTableNo++;
                    string query = (string)queries[index];
                    if (sql_dbg) {
                        vid.WriteMessage("\n" + query);

                    }

                    string tablename = "Q" + generalTableNo.ToString();
                    if (querynames != null) {
                        if (querynames.Count > index && querynames[index] != string.Empty) {
                            tablename = querynames[index];
                        }
                    }
                    OracleCommand myCommand = new OracleCommand(query);
                    myCommand.Connection = conn;
                    myCommand.CommandType = CommandType.Text;
                    da = new System.Data.OracleClient.OracleDataAdapter(myCommand);
                    if (useSpecificTypes) {
                        da.ReturnProviderSpecificTypes = true;
                    }
                    // FillSchema first creates the table with the column types and keys of the
                    // source, then Fill loads the rows into it.
                    da.FillSchema(result, SchemaType.Source, tablename);
                    da.Fill(result, tablename);
                }
            } catch (System.Data.ConstraintException e) {
                errorText = e.Message + "\n" + e.StackTrace;
                result = new DataSet();
            } catch (System.Data.OracleClient.OracleException e) {
                errorText = "Oracle: " + e.Message + "\n" + e.StackTrace;
                result = new DataSet();
            } catch (System.Exception e) {
                errorText = "System: " + e.Message + "\n" + e.StackTrace;
                result = new DataSet();
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            return result;
        }

        public DataSet TxManyActions(string connstr, ArrayList sqls) {
            return TxManyActions(connstr, sqls, false);
        }

        /// <summary>
        /// Runs the coded lines in order inside one transaction on one open connection. -2 n skips
        /// the next n lines, and -1 text stops the batch, prints the text and gives a null result.
        /// 1000 a b branches on whether the last query returned rows. 1dxx runs a query into a
        /// table Qk and, when d is not 0, saves its first cell as parameter d. Any other code runs
        /// the SQL after the first four characters as a statement. Saved parameters replace #d
        /// tokens in later lines. Returns the DataSet TMA, or null on error or -1.
        /// </summary>
        public DataSet TxManyActions(
                string connstr,
                ArrayList sqls,
                bool useSpecificTypes) {
            // Parameter slots addressed by the capture digit; slot 0 is never filled, because a 0
            // digit means no capture.
            string[] parval = new string[10];
            bool useparvals = false;
            for (int i = 0; i < 10; i++) {
                parval[i] = "";
            }
            DataSet result = new DataSet("TMA");
            string iidstr = " ";
            char[] sep = iidstr.ToCharArray();

            System.Data.OracleClient.OracleConnection conn =
                    new System.Data.OracleClient.OracleConnection(connstr);

            System.Data.OracleClient.OracleDataAdapter da = new System.Data.OracleClient.OracleDataAdapter();
            if (useSpecificTypes) {
                da.ReturnProviderSpecificTypes = true;
            }
            OracleCommand oraComm = conn.CreateCommand();
            OracleTransaction trans = null;

            if (sql_dbg) {
                vid.WriteMessage("\n");
            }

            // Number of the next query table; the 1000 branch reads table Q(generalTableNo - 1),
            // which holds the most recent query's result.
            int generalTableNo = 1;

            try {

                conn.Open();
                // All statements and queries share this transaction, so their changes are
                // committed together after the loop, or rolled back by the Oracle and system
                // exception handlers.
                trans = conn.BeginTransaction();
                for (int index = 0; index < sqls.Count; index++) {
                    string query = (string)sqls[index];
                    if (sql_dbg) {
                        vid.WriteMessage(query + "\n");
                    }

                    if (query.Substring(0, 2) == "-2") {
                        string[] t = query.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                        int lineu = int.Parse(t[1]);
                        index = index + lineu;
                    } else if (query.Substring(0, 2) == "-1") {
                        // The loop is left with result null, and execution continues at the Commit
                        // after the loop, so the statements run before this line are committed.
                        result = null;
                        vid.WriteMessage("\n" + query.Substring(2));
                        break;
                    } else if (query.Length > 4 && query.Substring(0, 4) == "1000") {
                        string[] t = query.Split(sep, StringSplitOptions.RemoveEmptyEntries);
                        int lineif = int.Parse(t[1]);
                        int lineelse = int.Parse(t[2]);
                        if (result.Tables["Q" + (generalTableNo - 1).ToString()].Rows.Count > 0) {
                            index = index + lineelse;
                        } else {
                            index = index + lineif;
                        }
                    } else if (query[0] == '1') {
                        string sr = query.Substring(4);
                        if (useparvals) {
                            sr = replaceSharp(sr, parval);
                        }
                        OracleCommand myCommand = new OracleCommand(sr.Trim());
                        myCommand.Connection = conn;
                        myCommand.Transaction = trans;
                        myCommand.CommandType = CommandType.Text;
                        da = new System.Data.OracleClient.OracleDataAdapter(myCommand);
                        if (useSpecificTypes) {
                            da.ReturnProviderSpecificTypes = true;
                        }
                        string tn = "Q" + generalTableNo.ToString();
                        generalTableNo++;
                        da.FillSchema(result, SchemaType.Source, tn);
                        // Turned off so the loaded rows are not rejected by the keys FillSchema
                        // added; the flag stays off for the rest of this DataSet.
                        result.EnforceConstraints = false;
                        da.Fill(result, tn);
                        // The second character is the capture slot: "1300 SELECT id FROM t" saves
                        // the first column of the first row in parval[3], or an empty string when
                        // there are no rows, and later lines may then use #3.
                        if (query[1] != '0') {
                            useparvals = true;
                            int q = int.Parse(query[1].ToString());
                            DataTable tmp = result.Tables[tn];
                            if (tmp.Rows.Count > 0) {
                                parval[q] = tmp.Rows[0][0].ToString();
                            } else {
                                parval[q] = "";
                            }
                        }
                    } else {
                        // Every code not handled above runs as a statement once the first four
                        // characters are cut off.
                        string sr = query.Substring(4);
                        if (useparvals) {
                            sr = replaceSharp(sr, parval);
                        }
                        oraComm.CommandText = sr.Trim();
                        oraComm.Transaction = trans;
                        oraComm.ExecuteNonQuery();
                    }
                }
                trans.Commit();
            } catch (System.Data.ConstraintException e) {
                result = null;
                errorText = e.Message + e.StackTrace;
                vid.WriteMessage(errorText);
            } catch (System.Data.OracleClient.OracleException e) {
                result = null;
                errorText = e.Message;
                vid.WriteMessage(errorText);
                if (trans != null) {
                    trans.Rollback();
                }
            } catch (System.SystemException e) {
                result = null;
                errorText = e.Message;
                vid.WriteMessage(errorText);
                if (trans != null) {
                    trans.Rollback();
                }
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces every token made of a '#' and the digit after it with v[digit]: in
        /// "a=#1 and b=#2" #1 becomes v[1] and #2 becomes v[2]. An empty slot removes the
        /// token. A '#' followed by 0, by a non-digit or by nothing is left as it is.
        /// </summary>
        private static string replaceSharp(string str, string[] v) {
            string retur = str;
            int ind = str.IndexOf('#');
            while (ind > -1 && ind < retur.Length - 1) {
                char ch = retur[ind + 1];
                int i;
                if (ch >= '1' && ch <= '9') {
                    i = int.Parse(ch.ToString());
                } else {
                    i = 0;
                }

                if (i > 0) {
                    string t = retur.Substring(ind, 2);
                    retur = retur.Substring(0, ind) + v[i] + retur.Substring(ind + t.Length);
                    ind = ind + v[i].Length - 1;
                }
                ind = retur.IndexOf('#', ind + 1);
            }

            return retur;
        }

        /// <summary>
        /// Runs each string as a statement on one command inside one transaction. Any Oracle or
        /// system exception rolls everything back, stores the message in errorText and returns
        /// false. An empty list commits nothing and returns true.
        /// </summary>
        public bool TxManyNonQueries(string connstr, ArrayList sqls) {
            System.Data.OracleClient.OracleConnection conn =
                    new System.Data.OracleClient.OracleConnection(connstr);

            System.Data.OracleClient.OracleDataAdapter da = new System.Data.OracleClient.OracleDataAdapter();
            OracleCommand oraComm = conn.CreateCommand();
            OracleTransaction trans = null;
            bool retur = true;

            if (sql_dbg) {
                vid.WriteMessage("\n");
            }

            try {

                conn.Open();
                trans = conn.BeginTransaction();
                foreach (string sql in sqls) {
                    if (sql_dbg) {
                        vid.WriteMessage(sql + "\n");
                    }

                    // Lines are executed exactly as given, so callers must pass plain SQL without
                    // the four-character codes, which is what AnalysedVidSqlList produces for
                    // ntype 2.
                    oraComm.CommandText = sql;
                    oraComm.Transaction = trans;
                    oraComm.ExecuteNonQuery();
                }

                trans.Commit();
            } catch (System.Data.OracleClient.OracleException e) {
                errorText = e.Message;
                if (trans != null) {
                    trans.Rollback();
                }
                retur = false;
            } catch (System.SystemException e) {
                errorText = e.Message;
                if (trans != null) {
                    trans.Rollback();
                }
                retur = false;
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }

            return retur;
        }
    }


}

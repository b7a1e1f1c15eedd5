/*
 * Wraps a single database connection and an optional transaction, and runs SQL text or stored
 * procedures through them. It returns scalars, data readers, DataSets, affected-row counts or
 * procedure return values. Every command is built by PrepareCommand or PrepareSqlCommand. Those
 * open the connection on demand through OpenConnection, attach the pending transaction if there is
 * one, and copy dictionary entries into command parameters. The fields _con and _tran are shared
 * by all methods: BeginTransaction must come before CommitTransaction or RollbackTransaction. Most
 * query methods log failures through ErrorLogger and return a default value, while OpenConnection,
 * CreateDatabase and RunScript throw wrapped exceptions. Dispose closes the connection.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace BradaVan.Global.DBAccess
{
    /// <summary>
    /// Instances hold at most one connection object at a time and are meant to be disposed. The
    /// static helpers GetScalarData and GetDataSet(string, params object[]) create, use and dispose
    /// their own instance built with the default constructor.
    /// </summary>
    public class Data : IDisposable
    {
        // private member variable for DB connection
        private DbConnection _con;
        /// <summary>
        /// Set only by BeginTransaction, and cleared by CommitTransaction, RollbackTransaction or
        /// CloseConnection. While it is non-null, every newly prepared command is enlisted in it,
        /// and the reader methods leave out CommandBehavior.CloseConnection.
        /// </summary>
        private DbTransaction _tran;
        /// <summary>
        /// Passed along with every exception that the query methods hand to ErrorLogger.
        /// </summary>
        private string _userLogin;
        /// <summary>
        /// Read only by ExecuteSql, which appends the statement and its parameters to sql_cmd.txt
        /// after execution when this is true.
        /// </summary>
        private bool _logCommands;
        /// <summary>
        /// Most public methods check this first and throw ObjectDisposedException once Dispose has
        /// run.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Fixed in the constructor. Every switch statement uses it to choose which provider
        /// classes to create.
        /// </summary>
        private DatabaseType _databaseType;
        /// <summary>
        /// Used only when OpenConnection creates a new connection object. A change takes effect
        /// only after CloseConnection has set _con back to null.
        /// </summary>
        private string _conStr;
        /// <summary>
        /// Copied onto each command just before it executes, so changing CommandTimeout affects the
        /// next call only.
        /// </summary>
        private int _commandTimeout = 30; // Default timeout in seconds

        /// <summary>
        /// Assigned only by GetDataReader_SQL(string, bool, CommandBehavior). It points at the
        /// command that method creates, and that command is disposed in the same method's finally
        /// block before the reader is returned.
        /// </summary>
        public DbCommand ComCom;
        public bool LogCommands { get { return _logCommands; } set { _logCommands = value; } }
        public string UserLogin
        {
            get { return _userLogin; }
            set { _userLogin = value; }
        }
        public string ConnectionString
        {
            get { return _conStr; }
            set { _conStr = value; }
        }

        public int CommandTimeout
        {
            get { return _commandTimeout; }
            set { _commandTimeout = value; }
        }


        /// <summary>
        /// Targets MSSQL, the only type for which the switch statements shown here create objects.
        /// </summary>
        public Data() : this(DatabaseType.MSSQL) { }

        public Data(DatabaseType databaseType)
        {
            _databaseType = databaseType;
        }

        /// <summary>
        /// Returns true only when a connection object exists and its State is Open. It is false
        /// before the first OpenConnection, after CloseConnection, and after a reader opened with
        /// CloseConnection has been closed.
        /// </summary>
        public bool IsConnected()
        {
            bool isConnected = false;
            if (_con != null && _con.State == System.Data.ConnectionState.Open)
            {
                isConnected = true;
            }
            return isConnected;
        }


        #region Transaction methods

        /// <summary>
        /// The transaction-enlistment checks in PrepareCommand, PrepareSqlCommand and the reader
        /// methods all rely on this property.
        /// </summary>
        public bool HasTransaction
        {
            get { return _tran != null; }
        }
        #endregion

        #region Dispose pattern methods

        // Call this method to cleanup managed and unmanaged resources
        public void Dispose()
        {
            Dispose(true);
            // so GC won't run l the object isn't dead
            GC.SuppressFinalize(this);
        }

        // This method might be called even if Dispose() is not called,
        // so we should release any resource we have here.
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls do nothing. When called from the finalizer
            // (disposing false), the method only sets the flag and does not touch the connection.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Here we should dispose all objects that hold unmanaged resources
                    CloseConnection();
                }
            }
            // Set on both the Dispose and the finalizer path, so every later public call that
            // checks it throws.
            _disposed = true;
        }


        /// <summary>
        /// Runs only if Dispose() was never called, because Dispose() suppresses finalization.
        /// </summary>
        ~Data()
        {
            Dispose(false);
        }
        #endregion
        /// <summary>
        /// Creates the connection on first use, then makes sure it is open. An existing object that
        /// is closed, for example by a reader that used CommandBehavior.CloseConnection, is
        /// reopened rather than rebuilt. It returns true whenever a connection object exists
        /// afterward. Every failure, including an unknown database type, is rethrown as a new
        /// Exception whose message adds a prefix and whose inner exception is the original.
        /// </summary>
        public bool OpenConnection()
        {
            bool retVal = false;
            // new or existing command object? 
            try
            {
                // new connection object?
                if (_con == null)
                {
                    // Reached only when no connection object exists yet. This is the only place
                    // the database type decides the connection class.
                    switch (_databaseType)
                    {
                        case DatabaseType.MSSQL:
                            _con = new System.Data.SqlClient.SqlConnection(_conStr);
                            break;
                        case DatabaseType.MySQL:
                            break;
                        default:
                            throw new Exception("Unknown database type");

                    }
                    _con.Open();
                }

                // Covers both a connection created just above and one kept from earlier calls. The
                // State check avoids calling Open on a connection that is already open.
                if (_con != null)
                {

                    if (_con.State != ConnectionState.Open)
                    {
                        _con.Open();
                    }

                    // return success
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Callers that catch Exception, such as the GetScalar methods, log this wrapped
                // exception instead of letting it propagate.
                throw new Exception("Unable to open the connection..." + Environment.NewLine + ex.Message, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Also called by Dispose and CreateDatabase. A pending transaction is disposed without
        /// Commit, so its work is not committed. The connection is closed if open, disposed and set
        /// to null, so the next OpenConnection builds a fresh one from _conStr.
        /// </summary>
        public void CloseConnection()
        {
            if (_tran != null)
            {
                // Transaction left open by user, we can not do anything about it
                // as we might be inside CommitTransaction or RollbackTransaction.
                _tran.Dispose();
                _tran = null;
            }
            // close the connection
            if (_con != null)
            {
                if (_con.State == ConnectionState.Open)
                {
                    _con.Close();
                }
                _con.Dispose();
                _con = null;
            }
        }


        #region Transaction methods

        /// <summary>
        /// Opens the connection if needed, then starts a ReadCommitted transaction on it. Every
        /// command prepared on this instance afterwards is enlisted until CommitTransaction,
        /// RollbackTransaction or CloseConnection clears _tran.
        /// </summary>
        public void BeginTransaction()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            if (OpenConnection())
            {
                _tran = _con.BeginTransaction(IsolationLevel.ReadCommitted);
            }
        }

        public void CommitTransaction()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            // Committing without a prior BeginTransaction throws InvalidOperationException instead
            // of being ignored. After a commit, _tran is null, so reader methods go back to using
            // CommandBehavior.CloseConnection.
            if (HasTransaction)
            {
                _tran.Commit();
                _tran.Dispose();
                _tran = null;
            }
            else
            {
                throw new InvalidOperationException("Transaction does not exist.");
            }
        }

        public void RollbackTransaction()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            if (HasTransaction)
            {
                // Same rules as CommitTransaction: this throws when no transaction is pending, and
                // the connection stays open after the rollback.
                _tran.Rollback();
                _tran.Dispose();
                _tran = null;
            }
            else
            {
                throw new InvalidOperationException("Transaction does not exist.");
            }
        }

        #endregion


        #region GetScalar methods


        /// <summary>
        /// A text containing SELECT anywhere, compared in upper case, runs as SQL text; anything
        /// else runs as a stored procedure. For example, "GetFlag" runs as a procedure, while
        /// "select flag from t" and a procedure name such as "usp_SelectFlag" both run as text
        /// because both contain SELECT.
        /// </summary>
        public bool GetScalarBool(string storeProcedureOrSQL, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return false by default
            bool retVal = false;
            DbCommand cmd = null;
            try
            {
                // the rule is: is it is a select use the sql constructor else use the common constructor
                if (storeProcedureOrSQL.ToUpper().IndexOf("SELECT") >= 0)
                {
                    cmd = PrepareSqlCommand(storeProcedureOrSQL, parms);
                }
                else
                {
                    cmd = PrepareCommand(storeProcedureOrSQL, parms);
                }

                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                // ExecuteScalar gives null when there are no rows and DBNull for a SQL NULL; both
                // leave the result false. Convert.ToBoolean turns nonzero numbers into true, 0
                // into false, and parses the strings "True" or "False".
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    retVal = Convert.ToBoolean(objRet);
                }
            }
            catch (SqlException sex)
            {
                // Errors are logged and swallowed, so a false result can mean either a false value
                // or a failed query.
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                // Only the command is disposed. The connection stays open for the next call on
                // this instance.
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        public bool GetScalarBool(string storeProcedure, int id)
        {

            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return GetScalarBool(storeProcedure, parms);
        }

        /// <summary>
        /// Always runs the text as SQL with no parameters, whatever it contains, and otherwise
        /// behaves like the dictionary overload.
        /// </summary>
        public bool GetScalarBool(string sql)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return false by default
            bool retVal = false;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, null);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    retVal = Convert.ToBoolean(objRet);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }


        /// <summary>
        /// Uses the same SELECT-or-procedure routing as GetScalarBool. It returns 0 when there are
        /// no rows, when the value is NULL, or when the call fails.
        /// </summary>
        public int GetScalarInt(string storeProcedureOrSQL, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return 0 by default
            int retVal = 0;
            DbCommand cmd = null;
            try
            {
                // the rule is: is it is a select use the sql constructor else use the common constructor
                if (storeProcedureOrSQL.ToUpper().IndexOf("SELECT") >= 0)
                {
                    cmd = PrepareSqlCommand(storeProcedureOrSQL, parms);
                }
                else
                {
                    cmd = PrepareCommand(storeProcedureOrSQL, parms);
                }

                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    // Convert.ToInt32 rounds fractional values to the nearest even integer (for
                    // example 2.5 becomes 2 and 3.5 becomes 4). A value outside the int range
                    // throws OverflowException, which the general catch logs, leaving 0.
                    retVal = Convert.ToInt32(objRet);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        public int GetScalarInt(string storeProcedure, int id)
        {
            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return GetScalarInt(storeProcedure, parms);
        }

        /// <summary>
        /// Always runs the text as SQL without parameters.
        /// </summary>
        public int GetScalarInt(string sql)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return 0 by default
            int retVal = 0;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, null);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    retVal = Convert.ToInt32(objRet);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Always runs the text as SQL, even when it names a procedure, since there is no SELECT
        /// routing here.
        /// </summary>
        public Guid GetScalarGuid(string sql, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            Guid retVal = Guid.Empty;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, parms);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    // A direct unbox, so the column must produce a Guid, as a uniqueidentifier
                    // does. Any other type throws InvalidCastException, which is logged, and
                    // Guid.Empty is returned.
                    retVal = (Guid)objRet;
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Parameterless version of the Guid lookup. It returns Guid.Empty on no row, NULL or
        /// failure.
        /// </summary>
        public Guid GetScalarGuid(string sql)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            Guid retVal = Guid.Empty;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, null);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    retVal = (Guid)objRet;
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same SELECT-or-procedure routing as the other scalar methods. It returns an
        /// empty string, not null, for no row, a NULL value or a failure.
        /// </summary>
        public string GetScalarString(string storeProcedureOrSQL, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return "" by default
            string retVal = "";
            DbCommand cmd = null;
            try
            {
                // the rule is: is it is a select use the sql constructor else use the common constructor
                if (storeProcedureOrSQL.ToUpper().IndexOf("SELECT") >= 0)
                {
                    cmd = PrepareSqlCommand(storeProcedureOrSQL, parms);
                }
                else
                {
                    cmd = PrepareCommand(storeProcedureOrSQL, parms);
                }

                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    // Convert.ToString formats numbers and dates with the current culture, so the
                    // text for a decimal or datetime depends on the thread's culture settings.
                    retVal = Convert.ToString(objRet);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        public string GetScalarString(string storeProcedure, int id)
        {
            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return GetScalarString(storeProcedure, parms);
        }

        /// <summary>
        /// Always runs the text as SQL without parameters.
        /// </summary>
        public string GetScalarString(string sql)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            // return "" by default
            string retVal = "";
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, null);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                object objRet = cmd.ExecuteScalar();
                if (objRet != null && !Convert.IsDBNull(objRet))
                {
                    retVal = Convert.ToString(objRet);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }

        public static object GetScalarData(string sqlStringWithParams, params object[] parms_)
        {
            object retval = null;

            using (Data _legacyDB = new Data())
            {
                // parse parameters from sql
                var rx = new Regex("(^|[=\\s\\(,\\-+*\\/]){1}?(?<param_name>@\\w+?)($|[=\\s\\),\\-+*\\/]){1}?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                MatchCollection matches = rx.Matches(sqlStringWithParams);

                // append parameters
                Parameters sqlStringParms = new Parameters(); 

                // check if passed parameters are the same as has been found in sql
                if (parms_ != null && parms_.Length == matches.Count)
                {
                    // For example, "SELECT a FROM t WHERE x=@x AND y = @y" with arguments (1, 2)
                    // binds @x to 1 and @y to 2. If the counts differ, nothing is bound and the
                    // SQL runs with no parameters.
                    int argIndex = 0;
                    foreach (Match m in matches)
                    {
                        // A name that appears twice counts as two matches and uses up two argument
                        // slots, but only the first value is bound. For example, "@x OR z=@x"
                        // needs two arguments and ignores the second.
                        if (!sqlStringParms.Contains(m.Result("${param_name}")))
                        {
                            sqlStringParms.Add(m.Result("${param_name}"), parms_[argIndex]);
                        }
                        argIndex++;
                    }
                }

                // perform sql                
                DataSet result = _legacyDB.GetDataSet(sqlStringWithParams, "Table1", sqlStringParms);
                // The instance GetDataSet returns null when preparation fails, so a failed query,
                // a missing table or zero rows all leave the result null.
                if (result != null && result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0)
                {
                    // get row data in case of multiple columns
                    if (result.Tables[0].Columns.Count > 1)
                    {
                        // With more than one column, the result is an object[] holding the first
                        // row's values, with DBNull changed to null. Any later rows are ignored.
                        retval  = new object[result.Tables[0].Columns.Count];
                        for (int i = 0; i < ((object[])retval).Length; i++)
                        {
                            ((object[])retval)[i] = result.Tables[0].Rows[0][i] == System.DBNull.Value ? null : result.Tables[0].Rows[0][i];
                        }
                    }
                    else // get first scalar
                    {
                        // With a single column, the result is the first row's value, or null when
                        // that value is DBNull.
                        var scalar = result.Tables[0].Rows[0][0];
                        if (scalar != System.DBNull.Value)
                        {
                            retval = scalar;
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Binds parameters exactly like GetScalarData and fills a table named "Table1" on a
        /// short-lived instance. A DataSet is returned only when its first table has at least one
        /// row; otherwise the result is null, so callers check for null rather than for empty
        /// tables.
        /// </summary>
        public static DataSet GetDataSet(string sqlStringWithParams, params object[] parms_)
        {
            DataSet retval = null;

            using (Data _legacyDB = new Data())
            {
                // parse parameters from sql
                var rx = new Regex("(^|[=\\s\\(,\\-+*\\/]){1}?(?<param_name>@\\w+?)($|[=\\s\\),\\-+*\\/]){1}?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                MatchCollection matches = rx.Matches(sqlStringWithParams);

                // append parameters
                Parameters sqlStringParms = new Parameters();

                // check if passed parameters are the same as has been found in sql
                if (parms_ != null && parms_.Length == matches.Count)
                {
                    int argIndex = 0;
                    foreach (Match m in matches)
                    {
                        if (!sqlStringParms.Contains(m.Result("${param_name}")))
                        {
                            sqlStringParms.Add(m.Result("${param_name}"), parms_[argIndex]);
                        }
                        argIndex++;
                    }
                }

                // perform sql                
                retval = _legacyDB.GetDataSet(sqlStringWithParams, "Table1", sqlStringParms);
                if (retval != null)
                {
                    if (retval.Tables.Count == 0 || retval.Tables[0].Rows.Count == 0)
                    {
                        retval = null;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Runs the text as SQL. The "as" cast yields null for no row, a NULL value or a non-binary
        /// column, so null covers all of these as well as a logged failure.
        /// </summary>
        public byte[] GetScalarByte(string sql)
        {
            byte[] retVal = null;
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, null);
                cmd.CommandTimeout = _commandTimeout;
                // exec the command
                retVal = cmd.ExecuteScalar() as byte[];

            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return retVal;
        }
        #endregion

        #region GetDataReader_SP methods

        /// <summary>
        /// Defaults to reading every row.
        /// </summary>
        public DbDataReader GetDataReader_SP(string storedProcedure, IDictionary parms)
        {
            return GetDataReader_SP(storedProcedure, parms, false);
        }

        /// <summary>
        /// The caller owns the returned reader and must close it. Without a transaction, closing
        /// the reader also closes _con, and the next call reopens it through OpenConnection.
        /// SingleRow asks the provider for at most one row. The result is null when the call fails.
        /// </summary>
        public DbDataReader GetDataReader_SP(string storedProcedure, IDictionary parms, bool singleRow)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            DbDataReader dr = null;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareCommand(storedProcedure, parms);
                cmd.CommandTimeout = _commandTimeout;
                if (HasTransaction)
                {
                    // CommandBehavior.CloseConnection is left out here, so closing the reader
                    // keeps _con and the pending transaction open.
                    var cb = (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default);
                    dr = cmd.ExecuteReader(cb);
                }
                else // else it will throw an exception with no reason
                {
                    // execute it
                    var cb = CommandBehavior.CloseConnection | (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default);
                    // Only the connection is closed, not disposed, and the object stays in _con,
                    // so OpenConnection's State check reopens it on the next use.
                    dr = cmd.ExecuteReader(cb);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return dr;
        }

        public DbDataReader GetDataReader_SP(string storeProcedure, int id)
        {
            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return GetDataReader_SP(storeProcedure, parms);
        }

        /// <summary>
        /// Passes an empty parameter collection, so the procedure runs with its own defaults.
        /// </summary>
        public DbDataReader GetDataReader_SP(string storeProcedure)
        {
            return GetDataReader_SP(storeProcedure, new Parameters());
        }
        #endregion

        #region GetDataReader_SQL methods

        /// <summary>
        /// Reads all rows with no extra behaviour flags.
        /// </summary>
        public DbDataReader GetDataReader_SQL(string sql)
        {
            return GetDataReader_SQL(sql, false);
        }

        /// <summary>
        /// The SQL-text counterpart of GetDataReader_SP. It has the same ownership and
        /// connection-closing rules, with parameters copied unchanged by PrepareSqlCommand.
        /// </summary>
        public DbDataReader GetDataReader_SQL(string sql, IDictionary parms, bool singleRow)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            DbDataReader dr = null;
            DbCommand cmd = null;
            try
            {
                cmd = PrepareSqlCommand(sql, parms);
                cmd.CommandTimeout = _commandTimeout;
                if (HasTransaction)
                {
                    var cb = (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default);
                    dr = cmd.ExecuteReader(cb);
                }
                else // else it will throw an exception with no reason
                {
                    // execute it
                    var cb = CommandBehavior.CloseConnection | (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default);
                    dr = cmd.ExecuteReader(cb);
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            return dr;
        }

        /// <summary>
        /// Adds no extra behaviour flags.
        /// </summary>
        public DbDataReader GetDataReader_SQL(string sql, bool singleRow)
        {
            return GetDataReader_SQL(sql, singleRow, CommandBehavior.Default);
        }

        /// <summary>
        /// Opens the connection explicitly before preparing the command. customBehaviour is
        /// combined with the single-row and connection-closing flags rather than replacing them. It
        /// returns null if OpenConnection reports false or the command fails.
        /// </summary>
        public DbDataReader GetDataReader_SQL(string sql, bool singleRow, CommandBehavior customBehaviour)
        {
            DbDataReader dataReader = null;
            DbCommand cmd = null;
            try
            {
                if (OpenConnection() == true)
                {
                    cmd = PrepareSqlCommand(sql, null);
                    cmd.CommandTimeout = _commandTimeout;
                    // The field keeps pointing at this command after the finally block below has
                    // disposed it.
                    ComCom = cmd;
                    if (HasTransaction)
                    {
                        // customBehaviour is OR'ed into the flags, so it can add behaviours.
                        // CloseConnection is left out so the transaction survives the reader.
                        var cb = (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default) | customBehaviour;
                        dataReader = cmd.ExecuteReader(cb);
                    }
                    else // else it will throw an exception with no reason
                    {
                        // execute it
                        var cb = CommandBehavior.CloseConnection | (singleRow ? CommandBehavior.SingleRow : CommandBehavior.Default) | customBehaviour;
                        // For example, singleRow true with SequentialAccess produces
                        // CloseConnection | SingleRow | SequentialAccess, so the reader streams
                        // columns in order and closing it also closes _con.
                        dataReader = cmd.ExecuteReader(cb);
                    }
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return dataReader;
        }
        #endregion

        #region GetDataSet methods

        /// <summary>
        /// Creates a DataSet named after the procedure and fills a table with the same name.
        /// </summary>
        public DataSet GetDataSet(string storeProcedure, IDictionary parms)
        {
            DataSet dataSet = new DataSet(storeProcedure);
            return this.GetDataSet(dataSet, storeProcedure, parms);
        }

        /// <summary>
        /// Runs the name as a stored procedure and fills it into dsIn through a SqlDataAdapter.
        /// Because the connection is already open, Fill leaves it open. Errors are logged and dsIn
        /// is returned anyway, so a missing table rather than an exception signals failure.
        /// </summary>
        public DataSet GetDataSet(DataSet dsIn, string storeProcedure, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            DbCommand cmd = null;
            try
            {
                cmd = PrepareCommand(storeProcedure, parms);
                cmd.CommandTimeout = _commandTimeout;

                DbDataAdapter da;
                switch (_databaseType)
                {
                    case DatabaseType.MSSQL:
                        da = new SqlDataAdapter((SqlCommand)cmd);
                        break;
                    case DatabaseType.MySQL:
                        da = null;
                        break;
                    default:
                        throw new Exception("unknown database type");

                }
                // Checked only after the adapter exists, so a null dsIn still receives a new
                // DataSet named after the procedure.
                if (dsIn == null)
                {
                    dsIn = new DataSet(storeProcedure);
                }
                // Fill names the first result set after the procedure. Further result sets get the
                // same name with 1, 2 and so on appended.
                da.Fill(dsIn, storeProcedure);
                da.Dispose();
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return dsIn;
        }

        public DataSet GetDataSet(string storedProcedure, int id)
        {
            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return this.GetDataSet(storedProcedure, parms);
        }

        /// <summary>
        /// Runs the SQL text without parameters.
        /// </summary>
        public DataSet GetDataSet(string sql, string tableName)
        {
            return this.GetDataSet(sql, tableName, null);
        }

        /// <summary>
        /// Runs SQL text, not a procedure. If preparation fails before the DataSet is created, the
        /// result is null; if Fill fails, the DataSet created just before it is returned, possibly
        /// incomplete.
        /// </summary>
        public DataSet GetDataSet(string sql, string tableName, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            DbCommand cmd = null;
            DataSet ds = null;
            try
            {
                if (OpenConnection() == true)
                {
                    cmd = PrepareSqlCommand(sql, parms);
                    cmd.CommandTimeout = _commandTimeout;
                    DbDataAdapter da;
                    switch (_databaseType)
                    {
                        case DatabaseType.MSSQL:
                            da = new SqlDataAdapter((SqlCommand)cmd);
                            break;
                        case DatabaseType.MySQL:
                            da = null;
                            break;
                        default:
                            throw new Exception("unknown database type");

                    }
                    ds = new DataSet(tableName);
                    da.Fill(ds, tableName);
                    da.Dispose();
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return ds;
        }


        /// <summary>
        /// Fills an existing DataSet from parameterless SQL text, adding the table named tableName.
        /// A null dsIn is replaced with a new DataSet named after the table. On a logged failure,
        /// dsIn is returned as it was.
        /// </summary>
        public DataSet GetDataSet(DataSet dsIn, string sql, string tableName)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            try
            {

                if (OpenConnection() == true)
                {
                    DbCommand cmd = PrepareSqlCommand(sql, null);
                    cmd.CommandTimeout = _commandTimeout;
                    if (HasTransaction)
                    {
                        cmd.Transaction = _tran;
                    }
                    // Prepare the DataAdapter to fill
                    // out the DataSet object.
                    DbDataAdapter da;
                    switch (_databaseType)
                    {
                        case DatabaseType.MSSQL:
                            da = new SqlDataAdapter((SqlCommand)cmd);
                            break;
                        case DatabaseType.MySQL:
                            da = null;
                            break;
                        default:
                            throw new Exception("unknown database type");

                    }

                    if (dsIn == null)
                    {
                        dsIn = new DataSet(tableName);
                    }
                    da.Fill(dsIn, tableName);
                    da.Dispose();
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }

            return dsIn;
        }
        #endregion

        #region AddRecord methods
        /// <summary>
        /// Returns the integer the procedure hands back with RETURN, not a row count. It is 0 when
        /// the procedure returns NULL or the call fails.
        /// </summary>
        public int AddRecord(string storeProcedure, IDictionary parms)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            int returnValue;
            this.ExecuteProcedure(storeProcedure, parms, out returnValue);
            return returnValue;
        }
        #endregion

        #region DeleteRecord methods

        /// <summary>
        /// Returns ExecuteNonQuery's affected-row count, which is -1 when the procedure runs with
        /// SET NOCOUNT ON, and 0 on a logged failure.
        /// </summary>
        public int DeleteRecord(string storeProcedure, int id)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            Parameters parms = new Parameters();
            parms.Add("@id", id);
            return this.ExecuteProcedure(storeProcedure, parms);
        }

        public int DeleteRecords(string storeProcedure, int[] ids)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }
            int recsAffected = 0;

            if (ids.Length > 0)
            {
                string strIDs = Utility.DumpArrayIntoString(ids);

                Parameters parms = new Parameters();
                parms.Add("@ids", strIDs);

                recsAffected = this.ExecuteProcedure(storeProcedure, parms);
            }

            return recsAffected;
        }
        #endregion

        #region CreateDatabase methods
        public void CreateDatabase(string dbName)
        {
            DbCommand cmd = null;
            try
            {
                // Bracket-quotes the name and doubles any closing bracket, so "my]db" becomes
                // "[my]]db]" and cannot end the identifier early.
                string quotedName = "[" + dbName.Replace("]", "]]") + "]";
                // Reconnecting drops any pending transaction, so CREATE DATABASE runs outside a
                // user transaction, which SQL Server requires.
                this.CloseConnection();
                OpenConnection();
                cmd = this.PrepareSqlCommand(string.Format("CREATE DATABASE {0}", quotedName), null);
                cmd.CommandTimeout = _commandTimeout;
                cmd.ExecuteNonQuery();
                // USE switches the database of this connection, so later commands on the same
                // instance run against the new database until the connection is rebuilt.
                cmd = this.PrepareSqlCommand(string.Format("USE {0}", quotedName), null);
                cmd.CommandTimeout = _commandTimeout;
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                // Only the message is kept, with the prefix "CreateDatabase::".
                throw new Exception("CreateDatabase::" + ex.Message);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
        }
        #endregion

        #region RunScript methods
        /// <summary>
        /// Splits the script into batches at lines that, after trimming, equal GO in any case;
        /// every other line is added to the current batch. For example, "CREATE TABLE a(x int)",
        /// "go", "INSERT a VALUES(1)" runs as two batches. A line such as "GO 2" is not a separator
        /// and stays in the batch text.
        /// </summary>
        public void RunScript(Stream stream)
        {
            TextReader textReader = new StreamReader(stream);
            string line = "";
            string cmd = "";
            DbCommand cmdCommand = null;
            try
            {

                while ((line = textReader.ReadLine()) != null)
                {
                    if (line.Trim().ToUpper() == "GO")
                    {
                        cmdCommand = this.PrepareSqlCommand(cmd, null);
                        cmdCommand.CommandTimeout = _commandTimeout;
                        cmdCommand.ExecuteNonQuery();
                        cmd = "";
                    }
                    else
                    {
                        // Keeps the original line breaks, so each batch reaches the server with
                        // its line structure intact.
                        cmd += line + Environment.NewLine;
                    }
                }
                // Text after the last GO, or a script with no GO at all, still runs as a final
                // batch unless it is only whitespace.
                if (!string.IsNullOrWhiteSpace(cmd))
                {
                    cmdCommand = this.PrepareSqlCommand(cmd, null);
                    cmdCommand.CommandTimeout = _commandTimeout;
                    cmdCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // cmd is cleared only after a batch succeeds, so here it holds the batch that
                // failed, or the text collected so far if reading failed.
                throw new Exception("RunScript::" + ex.Message + "\r\nOffending section:\r\n" + cmd);
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                // Closing the StreamReader also closes the stream that was passed in, so callers
                // cannot reuse it.
                textReader.Close();
            }
        }

        public void RunScript(string fileName)
        {
            // FileMode.Open requires the file to exist. RunScript's finally block closes the
            // stream once it has been handed over.
            Stream stream = new FileStream(fileName, FileMode.Open);
            RunScript(stream);
        }
        #endregion

        #region ExecuteSql methods

        public int ExecuteSql(string sql)
        {
            // Runs text with no parameters.
            return ExecuteSql(sql, null, null);
        }

        /// <summary>
        /// Builds the command through PrepareCommand with CommandType.Text rather than
        /// PrepareSqlCommand. Keys starting with "@@" therefore become output parameters, and null
        /// values are sent as DBNull. It returns the affected-row count, or 0 on a logged failure.
        /// </summary>
        public int ExecuteSql(string sql, IDictionary parms, IRecBulkCopy recBulkCopy = null)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            int retVal = 0;
            DbCommand cmd = null;
            try
            {
                cmd = this.PrepareCommand(sql, parms, CommandType.Text);
                if (cmd != null)
                {
                    cmd.CommandTimeout = _commandTimeout;
                    retVal = cmd.ExecuteNonQuery();

                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }

            // Logging happens after execution whether or not the statement succeeded.
            if (_logCommands)
            {
                // The relative path resolves against the process's current directory, and
                // FileMode.Append creates the file when it is missing. Each entry holds a
                // separator line, a timestamp, the SQL, another separator and one "name = value"
                // line per parameter.
                using (FileStream fStream = new FileStream("sql_cmd.txt", FileMode.Append))
                {
                    StreamWriter sw = new StreamWriter(fStream);

                    sw.WriteLine("-------------------------------------------------------------------------------");
                    sw.WriteLine(DateTime.Now);
                    sw.WriteLine(sql);
                    sw.WriteLine("-------------");

                    if (parms != null)
                    {
                        foreach (string key in parms.Keys)
                        {
                            sw.WriteLine(string.Format("{0} = {1}", key, parms[key]));
                        }
                    }
                    // Disposing the writer flushes the buffered lines to the stream before the
                    // using block disposes the stream.
                    sw.Dispose();
                }
            }
            return retVal;
        }
        #endregion

        #region ExecuteProcedure methods

        /// <summary>
        /// Discards the procedure's RETURN value and returns only the affected-row count.
        /// </summary>
        public int ExecuteProcedure(string storeProcedure, IDictionary parms)
        {
            int returnValue;
            return this.ExecuteProcedure(storeProcedure, parms, out returnValue);
        }

        public int ExecuteProcedure(string storeProcedure, IDictionary parms, out int returnValue)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException("Data");
            }

            int retVal = 0;
            DbCommand cmd = null;
            returnValue = 0;
            try
            {
                cmd = this.PrepareCommand(storeProcedure, parms);
                cmd.CommandTimeout = _commandTimeout;

                if (cmd != null)
                {
                    SqlParameter sqlParam = new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int);
                    sqlParam.Direction = ParameterDirection.ReturnValue;
                    sqlParam.IsNullable = true;
                    sqlParam.Value = Convert.DBNull;
                    cmd.Parameters.Add(sqlParam);

                    retVal = cmd.ExecuteNonQuery();
                    // The return value is filled in only after execution. A NULL return leaves
                    // returnValue at 0.
                    if (Convert.IsDBNull(sqlParam.Value) == false)
                        returnValue = Convert.ToInt32(sqlParam.Value);
                }

                // Set output parameters
                SortedList sl = new SortedList(parms);
                // Iterating a SortedList copy allows parms to be written inside the loop, since
                // changing a dictionary while enumerating its own keys would break the
                // enumeration. For example, key "@@newId" reads SQL parameter "@newId" and stores
                // its value back under "@@newId".
                foreach (string key in sl.Keys)
                {
                    if (key.StartsWith("@@"))
                    {
                        string paramName = key.Substring(1);
                        parms[key] = cmd.Parameters[paramName].Value;
                    }
                }
            }
            catch (SqlException sex)
            {
                ErrorLogger.LogSqlException(sex, _userLogin);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogException(ex, _userLogin);
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Dispose();
                }
            }
            return retVal;
        }
        #endregion

        #region ToXml methods

        /// <summary>
        /// Serialises the whole DataSet as XML text; mode selects whether the schema is included or
        /// a DiffGram is written. Errors are rethrown to the caller, and the writer is closed
        /// either way.
        /// </summary>
        public static string ToXml(DataSet ds, XmlWriteMode mode)
        {
            string retVal = "";

            StringWriter sw = null;
            try
            {
                StringBuilder sb = new StringBuilder();
                sw = new StringWriter(sb);
                ds.WriteXml(sw, mode);
                retVal = sb.ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            return retVal;
        }
        #endregion

        #region Utility methods

        /// <summary>
        /// Defaults to stored-procedure execution.
        /// </summary>
        private DbCommand PrepareCommand(string storedProcedure, IDictionary parms)
        {
            return PrepareCommand(storedProcedure, parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Opens the connection, creates the command on _con, sets its type and enlists it in the
        /// pending transaction. Each dictionary entry then becomes one parameter. A key starting
        /// with "@@" loses one "@" and becomes an output parameter, while other keys are added
        /// under their own name with null values sent as DBNull.
        /// </summary>
        private DbCommand PrepareCommand(string storedProcedure, IDictionary parms, CommandType cmdType)
        {
            DbCommand dbCommand = null;

            // make sure you have an open connection
            if (this.OpenConnection() == true)
            {

                // prepare the command object
                switch (_databaseType)
                {
                    case DatabaseType.MSSQL:
                        dbCommand = new SqlCommand(storedProcedure, (System.Data.SqlClient.SqlConnection)_con);
                        break;
                    case DatabaseType.MySQL:
                        break;
                    default:
                        throw new Exception("unknown database type");
                }

                dbCommand.CommandType = cmdType;

                if (HasTransaction)
                {
                    dbCommand.Transaction = _tran;
                }

                if (parms != null)
                {

                    IDictionaryEnumerator dicEnum = parms.GetEnumerator();
                    while (dicEnum.MoveNext())
                    {
                        if (dicEnum.Key.ToString().StartsWith("@@"))
                        {
                            // For example, "@@newId" becomes "@newId". Type and size come from
                            // Common.GetTableColumnNames, called with the command text and indexed
                            // by that trimmed name.
                            string paramName = dicEnum.Key.ToString().Substring(1);
                            switch (_databaseType)
                            {
                                case DatabaseType.MSSQL:
                                    SqlCommand com = (SqlCommand)dbCommand;
                                    com.Parameters.AddWithValue(paramName, dicEnum.Value);
                                    var sf = Common.GetTableColumnNames(dbCommand.CommandText);
                                    com.Parameters[paramName].SqlDbType = sf[paramName].DataType;
                                    dbCommand.Parameters[paramName].Size = (int)sf[paramName].Size;
                                    break;
                                case DatabaseType.MySQL:
                                    throw new Exception("'@@' fields not supported in MySQL dbaccess yet");
                                default:
                                    throw new Exception("unknown database type");
                            }

                            dbCommand.Parameters[paramName].Direction = ParameterDirection.Output;
                        }
                        else
                        {
                            switch (_databaseType)
                            {
                                case DatabaseType.MySQL:
                                    break;
                                case DatabaseType.MSSQL:
                                    SqlCommand sqlComm = (SqlCommand)dbCommand;
                                    // In SqlClient, a parameter whose Value is null counts as not
                                    // supplied, so null values are sent as DBNull instead.
                                    if (dicEnum.Value == null)
                                    {
                                        // Only the key AudioCheckSum, written without a leading
                                        // "@", gets a null explicitly typed as VarBinary with size
                                        // 0. Every other null goes through AddWithValue with
                                        // DBNull.
                                        if (dicEnum.Key.ToString() == "AudioCheckSum") {
                                            SqlParameter param = new SqlParameter(dicEnum.Key.ToString(), SqlDbType.VarBinary, 0);
                                            param.Value = System.DBNull.Value;
                                            sqlComm.Parameters.Add(param);
                                        } else {
                                            sqlComm.Parameters.AddWithValue(dicEnum.Key.ToString(), System.DBNull.Value);
                                        }
                                    }
                                    else
                                    {
                                        sqlComm.Parameters.AddWithValue(dicEnum.Key.ToString(), dicEnum.Value);
                                    }
                                    break;
                                default:
                                    throw new Exception("unknown database type");
                            }
                        }
                    }
                }
            }
            return dbCommand;
        }

        /// <summary>
        /// Prepares SQL text with the command type left at its default. Unlike PrepareCommand, it
        /// copies every key and value unchanged, null values included, and gives "@@" keys no
        /// output handling.
        /// </summary>
        private DbCommand PrepareSqlCommand(string sql, IDictionary parms)
        {
            DbCommand dbCommand = null;

            // make sure you have an open connection
            if (this.OpenConnection() == true)
            {
                // prepare the command object
                switch (_databaseType)
                {
                    case DatabaseType.MSSQL:
                        dbCommand = new SqlCommand(sql, (System.Data.SqlClient.SqlConnection)_con);
                        break;
                    case DatabaseType.MySQL:
                        break;
                    default:
                        throw new Exception("unknown database type");
                }

                if (HasTransaction)
                {
                    dbCommand.Transaction = _tran;
                }

                if (parms != null)
                {
                    IDictionaryEnumerator dicEnum = parms.GetEnumerator();

                    while (dicEnum.MoveNext())
                    {
                        switch (_databaseType)
                        {
                            case DatabaseType.MSSQL:
                                SqlCommand sqlComm = (SqlCommand)dbCommand;
                                sqlComm.Parameters.AddWithValue(dicEnum.Key.ToString(), dicEnum.Value);
                                break;
                            case DatabaseType.MySQL:
                                break;
                            default:
                                throw new Exception("unknown database type");
                        }

                    }
                }
            }
            return dbCommand;
        }

        #endregion

    }
}

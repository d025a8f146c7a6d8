/*
 * Wraps SQL Server access with ADO.NET: it builds connections from adjusted connection strings,
 * makes commands and parameters, and runs queries, scalar reads, non-queries, key lookups, batched
 * deletes and bulk copies. Ordinary methods catch and log errors, then return a marker value such
 * as null, an empty table, -1 or an error number. The "BreakingNetwork" methods loop instead: an
 * error on a connection that is no longer open is treated as a lost network and retried after a
 * wait, and an error on an open connection is treated as a statement error. Parameters go through
 * AddParamToCmd, which clones each one, so one array can feed several commands. The static
 * Instance and the ConnectionString property are the shared state that the parameterless calls
 * read.
 */
using System;
using System.Buffers.Text;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using log4net;
using PrineMex.Utilities;
using PrineMex.Utilities.Converters;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Sql;
using Microsoft.Data.SqlClient;

namespace PrineMex.DL.Infrastructure
{
    public sealed partial class DB : IDB
    {
        /// <summary>
        /// Shared instance used as IDB; GetTableRowSizeInMb and IsValidTable also build their
        /// parameters through it.
        /// </summary>
        public static readonly IDB Instance = new DB();

        public bool IsLocalDb { get; set; }
        public bool IsSqlServer { get; set; }
        /// <summary>
        /// Connection string read by every overload that makes its own connection, and parsed by
        /// GetDatabaseName.
        /// </summary>
        public string ConnectionString { get; set; }
        /// <summary>
        /// Passes the default application name without forcing it, so the name step keeps whatever
        /// name the string had; only the pool size and certificate defaults can change the result.
        /// </summary>
        public static string EnrichConnectionString(string connectionString) => EnrichConnectionStringWithDefaults(connectionString, _sqlConnectionStringBuilderApplicationName, false);
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The application name that an empty SqlConnectionStringBuilder reports.
        /// EnrichConnectionStringWithDefaults treats a string still carrying this value as having
        /// no name of its own.
        /// </summary>
        private static readonly string _sqlConnectionStringBuilderApplicationName = new SqlConnectionStringBuilder().ApplicationName;

        /// <summary>
        /// Error numbers that ExecuteUpgradeQueryBreakingNetwork treats as lock errors worth a
        /// short, limited retry.
        /// </summary>
        private static readonly int[] transientLockErrors = new[] { 1205, 1222 };
        /// <summary>
        /// Five-second wait, used only between the lock-error retries in
        /// ExecuteUpgradeQueryBreakingNetwork.
        /// </summary>
        private static readonly TimeSpan networkErrorRetryInterval = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Five-minute wait between attempts in every BreakingNetwork retry loop, including the
        /// loop that keeps reopening a connection.
        /// </summary>
        private static readonly TimeSpan transientErrorRetryInterval = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Searches every SqlError in the exception, not just its top-level Number, and returns the
        /// first one listed in transientLockErrors. It returns null for a non-SQL exception or when
        /// no listed number appears.
        /// </summary>
        internal static SqlError FindTransientLockError(Exception ex)
        {
            if (!(ex is SqlException sqlException))
            {
                return null;
            }

            return sqlException.Errors.Cast<SqlError>().FirstOrDefault(error => transientLockErrors.Contains(error.Number));
        }

        /// <summary>
        /// Opens the connection only if it is not already open. A failed open is logged and not
        /// rethrown, so the caller carries on and any problem shows up at the next command.
        /// </summary>
        public void OpenConn(IDbConnection privopensqlcon)
        {
            try
            {
                if (privopensqlcon.State != ConnectionState.Open)
                {
                    privopensqlcon.Open();
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Closes the connection and logs any exception instead of throwing it.
        /// </summary>
        public void CloseConn(IDbConnection provclosesqlcon)
        {
            try
            {
                provclosesqlcon.Close();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Builds the connection from ConnectionString and registers it with ConnectionCounter. The
        /// caller's line, member and file are filled in at the call site, so the registration
        /// records where the connection was requested.
        /// </summary>
        public IDbConnection NewDbConnection([CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            var connection = new SqlConnection(EnrichConnectionStringWithDefaults(ConnectionString, _sqlConnectionStringBuilderApplicationName, false));
            ConnectionCounter.RegisterConnection(connection, false, sourceLineNumber, memberName, sourceFilePath);
            return connection;
        }

        /// <summary>
        /// Same as the parameterless overload, but applies the defaults to the given string instead
        /// of ConnectionString.
        /// </summary>
        public IDbConnection NewDbConnection(string strConnection, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            var connection = new SqlConnection(EnrichConnectionStringWithDefaults(strConnection, _sqlConnectionStringBuilderApplicationName, false));
            ConnectionCounter.RegisterConnection(connection, false, sourceLineNumber, memberName, sourceFilePath);
            return connection;
        }

        /// <summary>
        /// Passes forceApplicationName = true, so appName replaces any application name already in
        /// the string.
        /// </summary>
        public IDbConnection NewDbConnection(string strConnection, string appName, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            var connection = new SqlConnection(EnrichConnectionStringWithDefaults(strConnection, appName, true));
            ConnectionCounter.RegisterConnection(connection, false, sourceLineNumber, memberName, sourceFilePath);
            return connection;
        }

        /// <summary>
        /// Parses the string, adjusts three settings and rebuilds it. Worked example:
        /// "Server=s;Database=d" with appName "X" and no force keeps the default name, raises Max
        /// Pool Size from its default of 100 to 300, and adds TrustServerCertificate=True.
        /// </summary>
        private static string EnrichConnectionStringWithDefaults(string connectionString, string applicationName, bool forceApplicationName)
        {
            var cs = new SqlConnectionStringBuilder(connectionString);

            // A name is replaced when forced, or when the string still has the builder's default
            // name, which means it never set one.
            if (forceApplicationName || cs.ApplicationName == _sqlConnectionStringBuilderApplicationName)
            {
                cs.ApplicationName = applicationName;
            }

            // Any pool size of 150 or less becomes 300, so 100 or 150 turns into 300, while 200
            // stays 200.
            if (cs.MaxPoolSize <= 150)
            {
                cs.MaxPoolSize = 300;
            }

            // Checks the raw input text, not the parsed builder. If the string mentions either
            // keyword, in any letter case, both settings are left as the string had them.
            if (!connectionString.Contains("Encrypt=", StringComparison.OrdinalIgnoreCase) &&
                !connectionString.Contains("TrustServerCertificate=", StringComparison.OrdinalIgnoreCase))
            {
                cs.TrustServerCertificate = true;
            }

            return cs.ConnectionString;
        }

        /// <summary>
        /// Interface calls go through this forwarder. Because the caller info is filled in here,
        /// ConnectionCounter records this line and member, not the code that called the interface.
        /// </summary>
        IDbConnection IDB.NewDbConnection() => NewDbConnection();

        IDbConnection IDB.NewDbConnection(string strConnection) => NewDbConnection(strConnection);

        /// <summary>
        /// The identity last made on this connection; it must be the open connection that ran the insert.
        /// </summary>
        public object GetCompactAutogeneratedKey(IDbConnection sqlConn)
        {
            // @@IDENTITY is read on the connection as it is, with no open or close here. The value
            // comes back as the raw object from ExecuteScalar, with no conversion.
            using (var command = NewDbCommand("SELECT @@IDENTITY", sqlConn))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// This class journals no command, so this is the plain execution.
        /// </summary>
        public int ExecuteNonQueryWithoutJournaling(IDbCommand command) => command.ExecuteNonQuery();

        public DbCommand NewDbCommand()
        {
            return new SqlCommand();
        }

        public DbCommand NewDbCommand(string strCommandText)
        {
            return new SqlCommand(strCommandText);
        }

        /// <summary>
        /// The connection is cast to SqlConnection, so another IDbConnection type throws
        /// InvalidCastException. Parameters passed here are added directly rather than cloned the
        /// way AddParamToCmd does.
        /// </summary>
        public DbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, params DbParameter[] parameters)
        {
            var sqlCommand = new SqlCommand(strCommandText, (SqlConnection)theConnection);

            // An explicit null for the params array leaves the command without parameters.
            if (parameters != null)
            {
                sqlCommand.Parameters.AddRange(parameters);
            }

            return sqlCommand;
        }

        public IDbDataParameter NewDBParameter()
        {
            return new SqlParameter();
        }

        public DbParameter NewDBParameter(string name, string value)
        {
            return new SqlParameter(name, value);
        }

        /// <summary>
        /// Fixes the parameter to VarChar with length 40 rather than letting the type be inferred
        /// from the string.
        /// </summary>
        public DbParameter NewHashParameter(string name, string hash)
        {
            return new SqlParameter(name, SqlDbType.VarChar, 40) { Value = hash };
        }

        public DbParameter NewDBParameter(string name, int value)
        {
            return new SqlParameter(name, value);
        }

        public DbParameter NewDBParameter(string name, DateTime value)
        {
            return new SqlParameter(name, value);
        }

        public DbParameter NewDBParameter(string name, double value)
        {
            return new SqlParameter(name, value);
        }

        public DbParameter NewDBParameter(string name, bool value)
        {
            return new SqlParameter(name, value);
        }

        /// <summary>
        /// The SQL type is inferred from the runtime type of value when the command runs.
        /// </summary>
        public DbParameter NewDBParameter(string name, object value)
        {
            return new SqlParameter(name, value);
        }

        public void AddParameterWithValue(DbCommand command, string parameterName, object parameterValue)
        {
            command.Parameters.Add(NewDBParameter(parameterName, parameterValue));
        }

        /// <summary>
        /// Adds a clone rather than the caller's object. SqlClient refuses a parameter that already
        /// belongs to another command's collection, so cloning lets GetUniqueKey send the same
        /// array to its select and insert commands. Each element must be a non-null SqlParameter,
        /// or the cast throws.
        /// </summary>
        private static void AddParamToCmd(DbCommand cmd, IDbDataParameter plist)
        {
            var sqlParameter = (SqlParameter)((ICloneable)plist).Clone();

            // A C# null would leave the parameter with no value. DBNull.Value sends SQL NULL
            // instead.
            if (sqlParameter.Value == null)
            {
                sqlParameter.Value = DBNull.Value;
            }

            cmd.Parameters.Add(sqlParameter);
        }

        public DbDataAdapter NewDbDataAdapter()
        {
            return new SqlDataAdapter();
        }

        /// <summary>
        /// Only SqlException is caught. Its Number goes into errorNumber and whatever was filled is
        /// returned, so a caller sees an empty table together with a non-zero error number. Other
        /// exceptions propagate.
        /// </summary>
        public DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, out int errorNumber)
        {
            using (var sqlDa = NewDbDataAdapter())
            {
                sqlDa.SelectCommand = NewDbCommand(commandText, sqlConn);
                errorNumber = 0;
                // CommandTimeout is in seconds, so 6000 allows 100 minutes. The same value recurs
                // throughout this class.
                sqlDa.SelectCommand.CommandTimeout = 6000;
                DataTable ds = new DataTable();

                try
                {
                    // Fill opens a closed connection itself and closes it again afterwards. An
                    // already open connection is left open.
                    sqlDa.Fill(ds);
                }
                catch (SqlException ex)
                {
                    errorNumber = ex.Number;
                }
                return ds;
            }
        }

        /// <summary>
        /// Each element of parameterValues is cast to DbParameter as the loop runs, so an element
        /// of any other type throws before the query executes. Errors are logged with the command
        /// text, and the table is returned empty, so the caller cannot tell a failure from an empty
        /// result.
        /// </summary>
        public DataTable ExecuteDataset(string commandText, params object[] parameterValues)
        {
            using (var sqlConn = NewDbConnection(ConnectionString))
            using (var sqlDa = NewDbDataAdapter())
            {
                sqlDa.SelectCommand = NewDbCommand(commandText, sqlConn);
                sqlDa.SelectCommand.CommandTimeout = 6000;

                // The items are cloned into the command, so the caller's parameter objects are
                // never attached to it.
                foreach (DbParameter selectItem in parameterValues)
                {
                    AddParamToCmd(sqlDa.SelectCommand, selectItem);
                }

                OpenConn(sqlConn);

                var ds = new DataTable();
                try
                {
                    sqlDa.Fill(ds);

                    var x = ds.Rows.Count;
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }

                CloseConn(sqlConn);

                return ds;
            }
        }

        /// <summary>
        /// Runs without a transaction, because null is passed for it.
        /// </summary>
        public DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            return ExecuteDataset(sqlConn, null, commandText, parameterValues);
        }

        /// <summary>
        /// Does not open the connection and relies on Fill to open and close it when it is closed.
        /// A non-null transaction must belong to this connection. Any error is logged and yields an
        /// empty table.
        /// </summary>
        public DataTable ExecuteDataset(IDbConnection sqlConn, DbTransaction transaction, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlDa = NewDbDataAdapter())
            {
                sqlDa.SelectCommand = NewDbCommand(commandText, sqlConn);
                sqlDa.SelectCommand.CommandTimeout = 6000;
                sqlDa.SelectCommand.Transaction = transaction;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlDa.SelectCommand, selectItem);
                }

                var ds = new DataTable();
                try
                {
                    sqlDa.Fill(ds);
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }
                return ds;
            }
        }

        /// <summary>
        /// Builds a select over the object named by reportquery, quoted through SqlUtils.QuoteName,
        /// rather than pasting the raw text into the statement.
        /// </summary>
        public string GetReportSQL(string reportquery)
        {
            return "SELECT * FROM " + SqlUtils.QuoteName(reportquery);
        }

        /// <summary>
        /// Reads the CustomSQL column of the first SNV row whose Name matches. It returns an empty
        /// string when no row matches, and also when the column is NULL, because DBNull converts to
        /// an empty string.
        /// </summary>
        public string GetNoReportSQL(string reportquery)
        {
            string result = string.Empty;

            using (var privopensqlcon = NewDbConnection(ConnectionString))
            {
                OpenConn(privopensqlcon);

                using (var ds = ExecuteDataset(privopensqlcon, "select TOP 1 CustomSQL from SNV where Name=@name",
                    NewDBParameter("@name", reportquery)))
                {
                    if (ds.Rows.Count != 0)
                    {
                        // TOP 1 without ORDER BY means that if several rows share the name, any
                        // one of them may be returned.
                        result = ds.Rows[0]["CustomSQL"].ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The server's current time, cast straight to DateTime. Because ExecuteScalar returns null
        /// after a logged error, an error here surfaces as an exception from the cast.
        /// </summary>
        public DateTime GetDBDate()
        {
            return (DateTime)ExecuteScalar("select getdate()");
        }

        public DateTime GetDBDate(IDbConnection connection)
        {
            return (DateTime)ExecuteScalar(connection, "select getdate()");
        }

        /// <summary>
        /// Returns the SQL Server error number for a SqlException, and 0 for any other DbException
        /// or for null. The "as DbException" call further down relies on the null case.
        /// </summary>
        private static int GetSqlErrorNumber(DbException dbException)
        {
            if (dbException is SqlException { Number: var number })
            {
                return number;
            }

            return 0;
        }

        /// <summary>
        /// Catches only DbException and reports it through errorNumber without logging, returning
        /// null. A result of null with errorNumber 0 therefore means the query returned no rows.
        /// </summary>
        public object ExecuteScalar(IDbConnection sqlConn, string commandText, out int errorNumber, params IDbDataParameter[] parameterValues)
        {
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                object ret = null;

                errorNumber = 0;
                sqlComm.CommandTimeout = 6000;
                // Any state other than Closed counts as already open. The connection is opened and
                // closed here only when this method found it closed, so a caller's open connection
                // stays open.
                bool alreadyopen = sqlConn.State != ConnectionState.Closed;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, selectItem);
                }

                try
                {
                    if (!alreadyopen)
                    {
                        OpenConn(sqlConn);
                    }
                    ret = sqlComm.ExecuteScalar();
                }
                catch (DbException ex)
                {
                    errorNumber = GetSqlErrorNumber(ex);
                }

                try
                {
                    if (!alreadyopen)
                    {
                        CloseConn(sqlConn);
                    }
                }
                catch { }
                return ret;
            }
        }

        /// <summary>
        /// Like the errorNumber overload, but it logs any exception with the command text and
        /// returns null. A null result can mean a failure or no rows, while a NULL value comes back
        /// as DBNull.Value.
        /// </summary>
        public object ExecuteScalar(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                object ret = null;

                sqlComm.CommandTimeout = 6000;
                bool alreadyopen = sqlConn.State != ConnectionState.Closed;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, selectItem);
                }

                try
                {
                    if (!alreadyopen)
                    {
                        OpenConn(sqlConn);
                    }
                    ret = sqlComm.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }

                try
                {
                    if (!alreadyopen)
                    {
                        CloseConn(sqlConn);
                    }
                }
                catch { }
                return ret;
            }
        }

        /// <summary>
        /// Uses a fresh connection, which the using block disposes even when the inner call throws.
        /// </summary>
        public object ExecuteScalarNoErrorHandling(string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection(ConnectionString))
            {
                OpenConn(sqlConn);
                return ExecuteScalarNoErrorHandling(sqlConn, commandText, parameterValues);
            }
        }

        /// <summary>
        /// Nothing is caught here. If ExecuteScalar throws, the close below is skipped, so a
        /// connection this method opened is left open for its owner to dispose.
        /// </summary>
        public object ExecuteScalarNoErrorHandling(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                sqlComm.CommandTimeout = 6000;
                bool alreadyopen = sqlConn.State != ConnectionState.Closed;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, selectItem);
                }

                if (!alreadyopen)
                {
                    OpenConn(sqlConn);
                }

                var ret = sqlComm.ExecuteScalar();

                if (!alreadyopen)
                {
                    CloseConn(sqlConn);
                }

                return ret;
            }
        }

        /// <summary>
        /// Each element is cast to IDbDataParameter, so any other type throws InvalidCastException.
        /// The connection is new, so it is always opened and then closed here.
        /// </summary>
        public object ExecuteScalar(string commandText, params object[] parameterValues)
        {
            using (var sqlConn = NewDbConnection(ConnectionString))
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                object ret = null;

                sqlComm.CommandTimeout = 6000;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, (IDbDataParameter)selectItem);
                }

                OpenConn(sqlConn);

                try
                {
                    ret = sqlComm.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    _log.Error(commandText, ex);
                }
                CloseConn(sqlConn);

                return ret;
            }
        }

        /// <summary>
        /// IDENT_CURRENT returns the last identity value made for that table by any session. The
        /// connection must already be open, because nothing opens it here.
        /// </summary>
        public object GetAutogeneratedKeyForTable(IDbConnection sqlconn, string tableName)
        {
            using (var sqlComm = NewDbCommand("SELECT IDENT_CURRENT(@tablename)", sqlconn))
            {
                AddParameterWithValue(sqlComm, "@tablename", tableName);

                return sqlComm.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns -1 on any error, after logging the message, the command text and the call chain.
        /// ExecuteNonQuery also returns -1 for statements that report no row count, so -1 does not
        /// always mean failure.
        /// </summary>
        public int ExecuteNonQuery(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            int ret;

            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                sqlComm.CommandTimeout = 6000;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, selectItem);
                }

                // A closed connection is opened and closed around the call. An open one is used
                // and left open, so it can take part in the caller's ongoing work.
                if (sqlConn.State == ConnectionState.Closed)
                {
                    try
                    {
                        OpenConn(sqlConn);
                        ret = sqlComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        ret = -1;
                        _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                    }

                    try
                    {
                        CloseConn(sqlConn);
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        ret = sqlComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        ret = -1;
                        _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// A SqlException sets errorNumber and returns -1 without logging. Any other exception is
        /// logged and returns -1 with errorNumber still 0.
        /// </summary>
        public int ExecuteNonQuery(IDbConnection sqlConn, string commandText, out int errorNumber, params IDbDataParameter[] parameterValues)
        {
            int ret;
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                errorNumber = 0;
                sqlComm.CommandTimeout = 6000;
                bool alreadyopen;

                foreach (var selectItem in parameterValues)
                {
                    AddParamToCmd(sqlComm, selectItem);
                }
                {
                    alreadyopen = sqlConn.State != ConnectionState.Closed;

                    try
                    {
                        if (!alreadyopen)
                        {
                            OpenConn(sqlConn);
                        }
                        ret = sqlComm.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        // The caller is expected to handle SQL errors from the number, which is
                        // why this branch writes nothing to the log.
                        ret = -1;
                        errorNumber = ex.Number;
                    }
                    catch (Exception ex)
                    {
                        ret = -1;
                        _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                    }

                    try
                    {
                        if (!alreadyopen)
                        {
                            CloseConn(sqlConn);
                        }
                    }
                    catch { }
                }
            }

            return ret;
        }

        public int ExecuteNonQuery(string commandText, int commandTimeout, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection(ConnectionString))
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                // A negative timeout falls back to 6000 seconds, while 0 is kept and means no
                // limit. For example, -1 becomes 6000 and 30 stays 30.
                sqlComm.CommandTimeout = commandTimeout >= 0 ? commandTimeout : 6000;
                return ExecuteNonQuery(commandText, parameterValues, sqlComm, sqlConn);
            }
        }

        public int ExecuteNonQuery(string commandText, params IDbDataParameter[] parameterValues)
        {
            int ret = 0;
            using (var sqlConn = NewDbConnection(ConnectionString))
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                sqlComm.CommandTimeout = 6000;
                ret = ExecuteNonQuery(commandText, parameterValues, sqlComm, sqlConn);
            }
            return ret;
        }

        /// <summary>
        /// Shared body of the two overloads above. Both pass a newly created, still-closed
        /// connection, so from them the open-run-close branch is the one taken.
        /// </summary>
        private int ExecuteNonQuery(string commandText, IDbDataParameter[] parameterValues, DbCommand sqlComm, IDbConnection sqlConn)
        {
            int ret;
            foreach (var selectItem in parameterValues)
            {
                AddParamToCmd(sqlComm, selectItem);
            }

            if (sqlConn.State == ConnectionState.Closed)
            {
                try
                {
                    OpenConn(sqlConn);
                    ret = sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ret = -1;
                    _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                }
                try
                {
                    CloseConn(sqlConn);
                }
                catch { }
            }
            else
            {
                try
                {
                    ret = sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    ret = -1;
                    _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                }
            }

            return ret;
        }

        /// <summary>
        /// The connection made here is passed on to ExecuteInsert&lt;int&gt; and disposed when that
        /// call returns.
        /// </summary>
        public void ExecuteInsert(string commandText, out int id, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection(ConnectionString))
            {
                ExecuteInsert<int>(sqlConn, commandText, out id, parameterValues);
            }
        }

        public void ExecuteInsert(IDbConnection sqlConn, string commandText, out int id, params IDbDataParameter[] parameterValues)
        {
            ExecuteInsert<int>(sqlConn, commandText, out id, parameterValues);
        }

        public void ExecuteInsert(IDbConnection sqlConn, string commandText, out long id, params IDbDataParameter[] parameterValues)
        {
            ExecuteInsert<long>(sqlConn, commandText, out id, parameterValues);
        }

        /// <summary>
        /// Does not open the connection, and errors come back only as the message text, with no
        /// logging. An empty errormessage means success.
        /// </summary>
        public void ExecuteUpgradeQuery(IDbConnection sqlConn, string commandText, out string errormessage)
        {
            using (var sqlComm = NewDbCommand(commandText, sqlConn))
            {
                errormessage = string.Empty;

                sqlComm.CommandTimeout = 0;          // Meaning no timeout. This is important since upgrade querys might take a long time to execute

                try
                {
                    sqlComm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    errormessage = ex.Message;
                }
            }
        }

        /// <summary>
        /// Builds a debug listing of the caller's parameters. Null entries and blank names are
        /// skipped.
        /// </summary>
        private static string GetSQLFromParametervalues(IDbDataParameter[] parameterValues)
        {
            var res = new StringBuilder();

            foreach (var cp in parameterValues)
            {
                var paramName = cp?.ParameterName;
                if (!string.IsNullOrWhiteSpace(paramName))
                {
                    // Worked example: @a = 5 and @b with a null value give the lines "@a=5," and
                    // "@b=null,". A DBNull value prints as "@b=", because DBNull converts to an
                    // empty string.
                    res.AppendLine(cp.ParameterName + "=" + (cp.Value ?? "null") + ",");
                }
            }

            return res.ToString().TrimEnd(',');
        }

        /// <summary>
        /// Returns the key of an existing row, or inserts the row and returns its new key, or
        /// returns -1. The same parameterValues feed both the select and the insert.
        /// </summary>
        public int GetUniqueKey(IDbConnection sqlConn, string selectSQL, string insertSQL, params IDbDataParameter[] parameterValues)
        {
            int result;

            object val = ExecuteScalar(sqlConn, selectSQL, parameterValues);

            if (val != null)
            {
                // The select must return either no row or a value whose text parses as an int;
                // otherwise int.Parse throws out of this method.
                return int.Parse(val.ToString());
            }

            // Appending this makes the insert batch return the identity it generated in its own
            // scope as an int. If the insert creates key 42, val becomes 42.
            insertSQL += ";SELECT CAST(SCOPE_IDENTITY() as int)";
            int errorNumber;
            val = ExecuteScalar(sqlConn, insertSQL, out errorNumber, parameterValues);

            // On error 2627 the select runs again, and its value becomes the result. A value of 0
            // or less, including a missing row, ends up as -1.
            if (errorNumber == 2627)
            {
                result = Utils.FixDbNullInt(ExecuteScalar(sqlConn, selectSQL, parameterValues), -1);

                if (result <= 0)
                {
                    _log.Debug("Failed to select after insert: " + selectSQL + Environment.NewLine + GetSQLFromParametervalues(parameterValues));
                    result = -1;
                }
            }
            else if (val == null)
            {
                // Reached when the insert returned nothing. errorNumber holds any SQL error
                // number, or 0 when there was none.
                _log.Debug("Error in GetUniqueKey. Return value:" + errorNumber + ", General error info:" + selectSQL + System.Environment.NewLine + insertSQL + Environment.NewLine + GetSQLFromParametervalues(parameterValues));
                result = -1;
            }
            else
            {
                try
                {
                    result = int.Parse(val.ToString());
                }
                catch (Exception ex)
                {
                    _log.Debug("Error in GetUniqueKey. General error info:" + selectSQL + System.Environment.NewLine + insertSQL + Environment.NewLine + GetSQLFromParametervalues(parameterValues), ex);
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes every matching row in batches of 1000, so no single statement removes everything
        /// at once. Worked example: 2500 matching rows are deleted as 1000, 1000 and 500; since 500
        /// is below the batch size, the loop ends.
        /// </summary>
        public void ExecuteDelete(string table, string primaryKey, string condition, IDbConnection sqlcon, params JoinTable[] joinTables)
        {
            const int batchsize = 1000;
            int rowsdeleted;

            do
            {
                // The loop also ends when a batch returns -1, which happens when the select found
                // no rows or failed and was logged.
                rowsdeleted = ExecuteDeleteBatch(table, primaryKey, condition, sqlcon, batchsize, joinTables);
            } while (rowsdeleted >= batchsize);
        }

        /// <summary>
        /// table, primaryKey and condition are pasted into the SQL as given, while join table names
        /// and their keys go through JoinTable.Quote. The keys found are listed inline in the
        /// DELETE.
        /// </summary>
        private int ExecuteDeleteBatch(string table, string primaryKey, string condition, IDbConnection conn, int batchSize, params JoinTable[] joinTables)
        {
            int result;
            // Each join adds text of the form " inner join <Quote(Table)> on
            // <Quote(Table)>.<Quote(PrimaryKey)> = <table>.<ForeignKey>". With no join tables the
            // text is empty.
            var joinedTables = joinTables.Aggregate(string.Empty, (current, jt) => current + " inner join " + JoinTable.Quote(jt.Table) + " on " + JoinTable.Quote(jt.Table) + "." + JoinTable.Quote(jt.PrimaryKey) + " = " + table + "." + jt.ForeignKey);

            var selectsql = $"select top {batchSize} {table}.{primaryKey} FROM {table} {joinedTables} where {condition}";

            // This ExecuteDataset leaves a closed connection closed after Fill. Because the DELETE
            // below runs directly, conn has to be open already.
            using (var ds = ExecuteDataset(conn, selectsql))
            {
                if (ds.Rows.Count == 0)
                {
                    return -1;
                }

                // Keys are used as their text form, so they must be values that read as valid SQL
                // literals, such as integers. Example: keys 3, 7 and 9 give "DELETE T where T.Id
                // in (3,7,9)".
                var keys = ds.AsEnumerable().Select(e => e[0].ToString()).ToArray();
                var keysstring = string.Join(",", keys);

                string commandText = "DELETE " + table + " where " + table + "." + primaryKey + " in (" + keysstring + ")";

                using (var sqlComm = NewDbCommand(commandText, conn))
                {
                    // No catch and no timeout are set here, so errors propagate to the
                    // ExecuteDelete caller and the default command timeout applies.
                    result = sqlComm.ExecuteNonQuery();
                }
            }

            return result;
        }

        /// <summary>
        /// Runs one statement in its own transaction, committing on success. On any error it rolls
        /// back, ignoring rollback errors, logs, and returns -1.
        /// </summary>
        public int ExecuteNonQueryTransactional(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            int ret;

            bool alreadyopen = sqlConn.State != ConnectionState.Closed;

            if (!alreadyopen)
            {
                OpenConn(sqlConn);
            }

            // BeginTransaction sits outside the try, so an error while starting the transaction
            // propagates to the caller and the close in the finally block does not run.
            using (var t = (DbTransaction)sqlConn.BeginTransaction())
            {
                try
                {
                    using (var sqlComm = NewDbCommand(commandText, sqlConn))
                    {
                        sqlComm.Transaction = t;

                        sqlComm.CommandTimeout = 6000;

                        foreach (var selectItem in parameterValues)
                        {
                            AddParamToCmd(sqlComm, selectItem);
                        }

                        var iret = sqlComm.ExecuteNonQuery();
                        t.Commit();
                        ret = iret;
                    }
                }
                catch (Exception ex)
                {
                    // The result is set to -1 before the rollback, so a failure inside Rollback
                    // cannot change what is returned.
                    ret = -1;
                    try
                    {
                        t.Rollback();
                    } catch {}
                    _log.Error(ex.Message + Environment.NewLine + commandText + Environment.NewLine + GetExecNonquerySqlStackTrace(ex));
                }
                finally
                {
                    if (!alreadyopen)
                    {
                        try
                        {
                            CloseConn(sqlConn);
                        } catch {}
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns 0 when no table with that name exists in sys.tables. Otherwise it returns the
        /// used pages of all of the table's partitions, divided into megabytes.
        /// </summary>
        public decimal GetTableRowSizeInMb(string tableName)
        {
            if (!IsValidTable(tableName))
            {
                return decimal.Zero;
            }

            // A page is 8 KB, so 128 pages make 1 MB. The integer division drops the fraction, so
            // 300 pages give 2, not 2.34.
            const string commandText = @"SELECT SUM(a.used_page_count)/128 FROM sys.dm_db_partition_stats a WHERE a.object_id = OBJECT_ID(@tablename)";

            var tableSizeInMb = Convert.ToDecimal(ExecuteScalar(commandText, Instance.NewDBParameter("@tablename", tableName)));

            return tableSizeInMb;
        }

        public int GetRowCount(string tableName)
        {
            if (!IsValidTable(tableName))
            {
                return 0;
            }

            // COUNT(*) comes back as a boxed int, which the cast below unboxes. A failed query
            // returns null and therefore counts as 0.
            var value = ExecuteScalar("SELECT COUNT(*) FROM " + SqlUtils.QuoteName(tableName));

            if (value == null || value == DBNull.Value)
            {
                return 0;
            }

            // The name has already been checked by IsValidTable, and it is quoted here, before it
            // becomes part of the statement.
            return (int)value;
        }

        private bool IsValidTable(string tableName)
        {
            // Matches on the name only, across all schemas. The query yields an int 1 or 0, and
            // Equals(1) compares that boxed int with 1.
            const string isValidTableSql = @"SELECT CASE WHEN EXISTS (SELECT * FROM sys.tables WHERE Name = @tablename) THEN 1 ELSE 0 END";
            var tableExistsQuery = ExecuteScalar(isValidTableSql, Instance.NewDBParameter("@tablename", tableName));
            if (tableExistsQuery == null || tableExistsQuery == DBNull.Value)
            {
                return false;
            }

            return tableExistsQuery.Equals(1);
        }

        /// <summary>
        /// Parsed from ConnectionString alone, without contacting the server.
        /// </summary>
        public string GetDatabaseName()
        {
            var builder = new SqlConnectionStringBuilder(ConnectionString);
            return builder.InitialCatalog;
        }

        public string GetInstanceName()
        {
            // @@SERVERNAME can be NULL on the server. That case, and a failed query, both give an
            // empty string.
            var instanceName = ExecuteScalar("SELECT @@SERVERNAME");
            if (instanceName == null || instanceName == DBNull.Value)
            {
                return string.Empty;
            }

            return (string)instanceName;
        }

        /// <summary>
        /// Loops until the connection is open, waiting five minutes after each failed attempt. Each
        /// failure's innermost message goes to textToOutput, when one is given, and to the log. The
        /// method never returns with the connection still unopened.
        /// </summary>
        public void OpenConnBreakingNetwork(IDbConnection sqlConnection, Action<string> textToOutput = null)
        {
            bool completed = false;
            do
            {
                try
                {
                    if (sqlConnection.State != ConnectionState.Open)
                    {
                        sqlConnection.Open();
                    }
                    completed = true;
                }
                catch (Exception e)
                {
                    var message = e.GetInnermostExceptionMessage("Error in OpenConnBreakingNetwork");

                    if (textToOutput != null)
                    {
                        textToOutput(message);
                    }

                    _log.Error(message, e);

                    // Thread.Sleep blocks the calling thread for the whole wait.
                    Thread.Sleep((int)transientErrorRetryInterval.TotalMilliseconds);
                }
            } while (!completed);
        }

        /// <summary>
        /// Retries the read until it either succeeds or fails on an open connection. In the second
        /// case the error is logged and the table is returned as it stands. An error on a closed
        /// connection is taken as a lost network and retried.
        /// </summary>
        public DataTable ExecuteDataTableBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            bool completed;
            var dataTable = new DataTable();

            completed = false;
            do
            {
                try
                {
                    using (var sqlDa = NewDbDataAdapter())
                    {
                        sqlDa.SelectCommand = NewDbCommand(commandText, sqlConnection) as SqlCommand;
                        sqlDa.SelectCommand.CommandTimeout = 6000;
                        sqlDa.SelectCommand.Transaction = null;

                        foreach (var selectItem in parameterValues)
                        {
                            AddParamToCmd(sqlDa.SelectCommand, selectItem);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        // Clearing first stops rows from an earlier partial attempt being mixed
                        // with the rows of this one.
                        dataTable.Clear();
                        sqlDa.Fill(dataTable);

                        completed = true;
                    }
                }
                catch (Exception ex)
                {
                    // The state is checked here, before the finally block closes the connection.
                    // An open connection means the statement itself failed, so the loop stops
                    // rather than retrying.
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        completed = true;
                        _log.Error(ex.GetInnermostExceptionMessage("Error while dowload Database" + System.Environment.NewLine + "Failing sql statement: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("Error in OpenConnBreakingNetwork");
                    }
                }
                finally
                {
                    // The connection is closed after every attempt, including a successful one,
                    // even when the caller passed it in already open.
                    CloseConn(sqlConnection);
                }

                if (!completed)
                {
                    Thread.Sleep((int)transientErrorRetryInterval.TotalMilliseconds);
                }
            } while (!completed);

            return dataTable;
        }

        /// <summary>
        /// Execute Non query
        /// </summary>
        /// <remarks>When executing insert statement use another method to get the last index</remarks>
        public int ExecuteNonQueryBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            bool completed;
            // Stays -1 when the statement fails on an open connection. A closed connection after
            // an error is retried after the wait instead.
            int result = -1;

            completed = false;
            do
            {
                try
                {
                    using (var sqlComm = NewDbCommand(commandText, sqlConnection))
                    {
                        sqlComm.CommandTimeout = 6000;

                        foreach (var selectItem in parameterValues)
                        {
                            AddParamToCmd(sqlComm, selectItem);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);

                        }

                        result = sqlComm.ExecuteNonQuery();

                        completed = true;
                    }
                }
                catch (Exception ex)
                {
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        result = -1;
                        completed = true;
                        _log.Error(ex.GetInnermostExceptionMessage("Error in ExecuteNonQueryBreakingNetwork" + System.Environment.NewLine + "Failing sql statement: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("Error in OpenConnBreakingNetwork");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }


                if (!completed)
                {
                    Thread.Sleep((int)transientErrorRetryInterval.TotalMilliseconds);
                }
            } while (!completed);

            return result;
        }

        /// <summary>
        /// With executeCanFail true, a statement error on an open connection is logged at Info
        /// level and returns null with errorNumber set. When it is false, the same error is logged
        /// and the statement is retried after the wait, just like a lost connection.
        /// </summary>
        public object ExecuteScalarBreakingNetwork(IDbConnection sqlConnection, string commandText, out int errorNumber, bool executeCanFail, params IDbDataParameter[] parameterValues)
        {
            bool completed;
            object result = null;
            errorNumber = 0;

            completed = false;
            do
            {
                try
                {
                    using (var sqlComm = NewDbCommand(commandText, sqlConnection))
                    {
                        sqlComm.CommandTimeout = 6000;

                        foreach (var selectItem in parameterValues)
                        {
                            AddParamToCmd(sqlComm, selectItem);
                        }

                        // This check opens on any state other than Open, where the sibling methods
                        // open only a Closed connection.
                        if (sqlConnection.State != ConnectionState.Open)
                        {
                            OpenConnBreakingNetwork(sqlConnection);

                        }

                        result = sqlComm.ExecuteScalar();
                        completed = true;
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = ex.GetInnermostExceptionMessage("Error while executing statement" + System.Environment.NewLine + commandText + "\r\n");

                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        errorNumber = GetSqlErrorNumber(ex as DbException);
                        if (executeCanFail)
                        {
                            _log.Info("Extra information: Fetch messages from server failed" + System.Environment.NewLine + errorMessage);
                            completed = true;
                        }
                        else
                        {
                            _log.Error(errorMessage, ex);
                        }
                    }
                    else
                    {
                        _log.Error("Error in OpenConnBreakingNetwork");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }

                if (!completed)
                {
                    Thread.Sleep((int)transientErrorRetryInterval.TotalMilliseconds);
                }
            } while (!completed);

            return result;
        }


        /// <summary>
        /// Drops the error number for callers that only need the value.
        /// </summary>
        public object ExecuteScalarBreakingNetwork(IDbConnection sqlConnection, string commandText, bool executeCanFail, params IDbDataParameter[] parameterValues)
        {
            int errorNumber;
            return ExecuteScalarBreakingNetwork(sqlConnection, commandText, out errorNumber, executeCanFail, parameterValues);
        }

        /// <summary>
        /// Runs an upgrade statement with no timeout. Lock errors are retried up to five times at
        /// five-second intervals, lost connections are retried every five minutes, and any other
        /// SQL error is logged and the statement abandoned without throwing. The connection is left
        /// open afterwards.
        /// </summary>
        public void ExecuteUpgradeQueryBreakingNetwork(IDbConnection sqlConnection, string commandText)
        {
            const int maxTransientLockRetries = 5;
            int retryCount = 0;
            bool completed = false;
            bool connectionSwitchedToLongTimeoutMode = false;
            do
            {
                // The wait is reset to five minutes on every pass. Only the lock-error branch
                // shortens it.
                var timeoutBeforeRetry = transientErrorRetryInterval;
                try
                {
                    if (sqlConnection.State == ConnectionState.Closed)
                    {
                        OpenConnBreakingNetwork(sqlConnection);
                    }

                    // This call sets the session to repeatable read isolation on every attempt,
                    // before the statement runs.
                    SwitchConnectionToSqlTimeoutMode(sqlConnection);

                    if (sqlConnection is SqlConnection sc)
                    {
                        // The handler is attached for the duration of this attempt so server
                        // messages reach the log. The finally block detaches it, so retries never
                        // attach it twice.
                        sc.InfoMessage += SqlInfoMessageEventHandler;
                    }

                    using (var sqlComm = NewDbCommand(commandText, sqlConnection))
                    {
                        // A timeout of 0 lets the statement run without any time limit.
                        sqlComm.CommandTimeout = 0;
                        sqlComm.ExecuteNonQuery();
                        completed = true;
                        // Set only on success, and used after the loop to tell a retried success
                        // from giving up.
                        connectionSwitchedToLongTimeoutMode = true;
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = ex.GetInnermostExceptionMessage("Error while executing statement" + System.Environment.NewLine + "Failing sql statement: " + commandText + ".");

                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        // Check for transient lock errors (Deadlock, Locked)
                        if (ex is SqlException sqlException)
                        {
                            // The lock numbers are searched across every SqlError in the
                            // exception, not only its top-level Number.
                            var lockError = FindTransientLockError(sqlException);
                            if (lockError == null)
                            {
                                _log.Info("Extra information: Fetch messages from server failed" + System.Environment.NewLine + errorMessage);
                                // A SQL error with no lock number ends the loop after logging at
                                // Info level, and the exception is not passed on.
                                completed = true;
                            }
                            else if (retryCount < maxTransientLockRetries)
                            {
                                retryCount++;
                                // retryCount counts retries, not attempts. The fifth lock error
                                // still retries, and the sixth reaches the giving-up branch below.
                                timeoutBeforeRetry = networkErrorRetryInterval;
                                _log.Info($"Error with number {lockError.Number} happened, retry count: {retryCount}/{maxTransientLockRetries}.{System.Environment.NewLine}{errorMessage}");
                            }
                            else
                            {
                                // After the retry limit the statement is abandoned with an Error
                                // log entry and no exception.
                                _log.Error($"Giving up after {maxTransientLockRetries} retries. Error number: {lockError.Number}. {System.Environment.NewLine}{errorMessage}", ex);
                                completed = true;
                            }
                        }
                        else
                        {
                            // A non-SQL exception on an open connection leaves completed false, so
                            // the statement is retried after five minutes.
                            _log.Error(errorMessage, ex);
                        }
                    }
                    else
                    {
                        // The connection is no longer open, so this is treated as network loss.
                        // The next pass reopens it through OpenConnBreakingNetwork.
                        _log.Error($"Encountered lost network connection. Going to test the connection every {transientErrorRetryInterval.TotalMinutes} minutes");
                    }
                }
                finally
                {
                    // Detached in finally so that the handler is removed on success as well as on
                    // failure.
                    if (sqlConnection is SqlConnection sc)
                    {
                        sc.InfoMessage -= SqlInfoMessageEventHandler;
                    }
                }

                if (!completed)
                {
                    Thread.Sleep((int)timeoutBeforeRetry.TotalMilliseconds);
                }
            } while (!completed);

            // Worked example: two lock errors followed by success leave retryCount at 2, which
            // logs "Completed after 3 attempts".
            if (retryCount > 0 && connectionSwitchedToLongTimeoutMode)
            {
                _log.Error($"Completed after {retryCount + 1} attempts.{System.Environment.NewLine}Failing sql statement: {commandText}.");
            }
        }

        /// <summary>
        /// Sets REPEATABLE READ for the rest of the session. A failure is only logged as a warning,
        /// and the caller carries on.
        /// </summary>
        private void SwitchConnectionToSqlTimeoutMode(IDbConnection sqlConnection)
        {
            try
            {
                using (var sqlComm = NewDbCommand(@"SET TRANSACTION ISOLATION LEVEL REPEATABLE READ", sqlConnection))
                {
                    sqlComm.CommandTimeout = 6000;
                    sqlComm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                _log.Warn(ex.GetInnermostExceptionMessage("Failed to switch transaction isolation to repeatable read for current connection"), ex);
            }
        }

        /// <summary>
        /// Writes each informational message from the server, such as PRINT output, to the log at
        /// Info level.
        /// </summary>
        private void SqlInfoMessageEventHandler(object sender, SqlInfoMessageEventArgs e)
        {
            _log.Info(e.Message);
        }

        /// <summary>
        /// Follows the same select, insert, reselect steps as GetUniqueKey. Every call passes
        /// executeCanFail = true, so statement errors return null and are not retried forever; only
        /// lost connections are retried.
        /// </summary>
        public int GetUniqueKeyBreakingNetwork(IDbConnection sqlConnection, string selectCommand, string insertCommand, params IDbDataParameter[] parameterValues)
        {
            object returnValue;
            int result;

            // As in the ExecuteScalarBreakingNetwork loop, the connection is closed after each
            // call.
            returnValue = ExecuteScalarBreakingNetwork(sqlConnection, selectCommand, true, parameterValues);

            if (returnValue != null)
            {
                return int.Parse(returnValue.ToString());
            }

            // Makes the insert return the identity it generated, so a successful insert with key
            // 42 returns 42.
            insertCommand += ";SELECT CAST(SCOPE_IDENTITY() as int)";

            int errorNumber;
            returnValue = ExecuteScalarBreakingNetwork(sqlConnection, insertCommand, out errorNumber, true, parameterValues);

            // On error 2627 the select runs again, and a value of 0 or less from it becomes -1.
            if (errorNumber == 2627)
            {
                result = Utils.FixDbNullInt(ExecuteScalarBreakingNetwork(sqlConnection, selectCommand, true, parameterValues), -1);

                if (result <= 0)
                {
                    _log.Error("Failed to select after insert: " + selectCommand + Environment.NewLine + GetSQLFromParametervalues(parameterValues));
                    result = -1;
                }
            }
            else
            {
                try
                {
                    // A null returnValue, from a failed insert, throws here and is caught, so it
                    // also ends as -1.
                    result = int.Parse(returnValue.ToString());
                }
                catch (Exception ex)
                {
                    _log.Error(selectCommand + System.Environment.NewLine + insertCommand, ex);
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Excecutes an insert statement
        /// </summary>
        public int ExecuteInsertBreakingNetwork(IDbConnection sqlConnection, string commandText, params IDbDataParameter[] parameterValues)
        {
            bool completed;

            // Stays 0 when the insert fails on an open connection, because the catch block does
            // not set it.
            int result = 0;

            completed = false;
            do
            {
                try
                {
                    using (var sqlComm = NewDbCommand(commandText, sqlConnection))
                    {
                        sqlComm.CommandTimeout = 6000;

                        foreach (var selectItem in parameterValues)
                        {
                            AddParamToCmd(sqlComm, selectItem);
                        }

                        if (sqlConnection.State == ConnectionState.Closed)
                        {
                            OpenConnBreakingNetwork(sqlConnection);
                        }

                        // The command is rebuilt on each attempt, so the identity select is
                        // appended only once per run.
                        sqlComm.CommandText = sqlComm.CommandText + ";SELECT CAST(SCOPE_IDENTITY() as int)";

                        result = int.Parse(sqlComm.ExecuteScalar().ToString());

                        completed = true;
                    }
                }
                catch (Exception ex)
                {
                    if (sqlConnection.State == ConnectionState.Open)
                    {
                        completed = true;
                        _log.Error(ex.GetInnermostExceptionMessage("Error in ExecuteInsertBreakingNetwork" + System.Environment.NewLine + "Failing sql statement: " + commandText), ex);
                    }
                    else
                    {
                        _log.Error("Error in OpenConnBreakingNetwork");
                    }
                }
                finally
                {
                    CloseConn(sqlConnection);
                }

                if (!completed)
                {
                    Thread.Sleep((int)transientErrorRetryInterval.TotalMilliseconds);
                }
            } while (!completed);

            return result;
        }

        /// <summary>
        /// Combines the exception's stack trace with a separator and then some frames of the
        /// current call chain. Frames 0 and 1, this method and its caller, are skipped.
        /// </summary>
        private string GetExecNonquerySqlStackTrace(Exception ex)
        {
            var sb = new StringBuilder(ex.StackTrace + Environment.NewLine + "------------------------" + Environment.NewLine);

            try
            {
                var st = new StackTrace();
                string[] stacktrace = st.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

                // Takes frames from index 2 onward while their text contains "ExecuteNonQuery" and
                // stops at the first frame that does not. When the public ExecuteNonQuery calls
                // the private one, this adds the public frame and then stops.
                for (int i = 2; i < stacktrace.Length; i++)
                {
                    if (!stacktrace[i].Contains(nameof(ExecuteNonQuery)))
                    {
                        break;
                    }
                    sb.AppendLine(stacktrace[i]);
                }
            }
            catch { }

            return sb.ToString();
        }

        /// <summary>
        /// Opens the connection if needed and leaves it open afterwards. Columns are mapped to
        /// destination columns with the same names.
        /// </summary>
        public void BulkInsert(IDbConnection sqlcon, DataTable dt, string tableName)
        {
            OpenConn(sqlcon);
            var bulkCopy = new SqlBulkCopy((SqlConnection)sqlcon) { DestinationTableName = tableName };

            try
            {
                foreach (DataColumn col in dt.Columns)
                {
                    // Auto-increment columns get no mapping, so the server supplies their values.
                    // A table with Id (auto-increment), Name and Qty maps only Name and Qty.
                    if (!col.AutoIncrement)
                    {
                        bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                    }
                }
                // Sends every row of dt to the destination table. Exceptions propagate, after the
                // finally block disposes the bulk copy.
                bulkCopy.WriteToServer(dt);
            }
            finally
            {
                ((IDisposable)bulkCopy).Dispose();
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Web;
using LS.AssetJournal;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;

namespace LS
{
    /// <summary>
    /// Preforms all the Database operations
    /// </summary>
    public static partial class DB
    {
        /// <summary>
        /// CommandTimeout is in seconds, so 60*100 gives 6000 seconds (100 minutes). Only
        /// SqlCommand uses it; SqlCeCommand is always given 0.
        /// </summary>
        private const int TimeOut = (60*100);

        public static bool IsSqlServer
        {
            get
            {
                // The setting is read from the cache on every call, so each factory method picks
                // the provider anew each time.
                return (bool)CacheController.GetFromCache(CacheItem.IsSqlServer);
            }
        }

        /// <summary>
        /// This single tracker is static and shared by all requests and threads.
        /// </summary>
        private static readonly AssetJournalTracker _journal = new AssetJournalTracker(null);

        /// <summary>
        /// Returns a new IDBCommand, this can either be a SQLCe of a SQL command
        /// </summary>
        /// <returns></returns>
        public static IDbCommand NewDbCommand()
        {
            if (IsSqlServer)
                return new SqlCommand();

            return new SqlCeCommand();
        }

        /// <summary>
        /// Returns a new IDBCommand, this can either be a SQLCe of a SQL command
        /// </summary>
        /// <returns></returns>
        public static IDbCommand NewDbCommand(string strCommandText, IDbConnection theConnection)
        {
            if (IsSqlServer)
                return new SqlCommand(strCommandText, (SqlConnection)theConnection) { CommandTimeout = TimeOut };

            return new SqlCeCommand(strCommandText, (SqlCeConnection)theConnection) { CommandTimeout = 0 };
        }


        /// <summary>
        /// Returns a new IDBCommand, this can either be a SQLCe of a SQL command
        /// </summary>
        /// <returns></returns>
        public static IDbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, CommandType commandType)
        {
            if (IsSqlServer)
                return new SqlCommand(strCommandText, (SqlConnection)theConnection) { CommandTimeout = TimeOut, CommandType = commandType };
            return new SqlCeCommand(strCommandText, (SqlCeConnection)theConnection) { CommandTimeout = 0 };
        }

        /// <summary>
        /// Returns a new Dbcommand, this can either be a SQLCe of a SQL command
        /// </summary>
        /// <returns></returns>
        public static IDbCommand NewDbCommand(string strCommandText)
        {
            if (IsSqlServer) { return new SqlCommand(strCommandText) { CommandTimeout = TimeOut }; }
            return new SqlCeCommand(strCommandText) { CommandTimeout = 0 };
        }

        /// <summary>
        /// Returns a new DbCommand, this can either be a SQLCe of a SQL command
        /// </summary>
        /// <returns></returns>
        public static IDbCommand NewDbCommand(string strCommandText, IDbConnection theConnection, params IDbDataParameter[] parameters)
        {
            // No timeout is set in this overload, so the provider default applies (30 seconds for
            // SqlCommand) rather than TimeOut.
            DbCommand dbCommand;
            if (IsSqlServer)
            {
                dbCommand = new SqlCommand(strCommandText, (SqlConnection)theConnection);
            }
            else
            {
                dbCommand = new SqlCeCommand(strCommandText, (SqlCeConnection)theConnection);
            }

            // A null params array is tolerated here. The execute methods iterate their arrays
            // without such a check.
            if (parameters != null)
            {
                dbCommand.Parameters.AddRange(parameters);
            }

            return dbCommand;
        }

        /// <summary>
        /// Returns a new DbConnection, this can either be a SQLCe of a SQL connection
        /// </summary>
        /// <returns></returns>
        public static IDbConnection NewDbConnection(string strConnection)
        {
            if (IsSqlServer)
                return new SqlConnection(strConnection);

            return new SqlCeConnection(strConnection);

        }

        /// <summary>
        /// Create a new IDbDataParameter
        /// </summary>
        /// <param name="name">Name of the parameter including the '@'</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public static IDbDataParameter NewDBParameter(string name, string value)
        {
            if (IsSqlServer)
                return new SqlParameter(name, SqlDbType.NVarChar) { Value = value };

            return new SqlCeParameter(name, SqlDbType.NVarChar) { Value = value };
        }

        /// <summary>
        /// Create a new IDbDataParameter
        /// </summary>
        /// <param name="name">Name of the parameter including the '@'</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public static IDbDataParameter NewDBParameter(string name, int value)
        {
            if (IsSqlServer)
                return new SqlParameter(name, value);

            return new SqlCeParameter(name, value);
        }

        /// <summary>
        /// Create a new IDbDataParameter
        /// </summary>
        /// <param name="name">Name of the parameter including the '@'</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public static IDbDataParameter NewDBParameter(string name, object value)
        {
            if (IsSqlServer)
                return new SqlParameter(name, value);

            return new SqlCeParameter(name, value);
        }

        /// <summary>
        /// Returns a new DbConnection, this can either be a SQLCe of a SQL connection
        /// </summary>
        /// <returns></returns>
        public static IDbConnection NewDbConnection()
        {
            if (IsSqlServer)
                return new SqlConnection();

            return new SqlCeConnection();
        }

        /// <summary>
        /// Returns a new DbDataAdapter, this can either be a SQLCe or SQL data adapter
        /// </summary>
        /// <returns></returns>
        public static DbDataAdapter NewDbDataAdapter()
        {
            if (IsSqlServer)
            {
                var dataAdapter = new SqlDataAdapter();
                // Every adapter created here reports RowUpdated to the shared journal, so updates
                // made through an adapter are journaled too.
                dataAdapter.RowUpdated += _journal.RowUpdated;

                return dataAdapter;
            }

            var adapter = new SqlCeDataAdapter();
            adapter.RowUpdated += _journal.RowUpdated;
            return adapter;
        }

        /// <summary>
        /// Adds a parameter to the command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="parameterName">Paramname</param>
        /// <param name="parameterValue">Value</param>
        public static void AddParameterWithValue(DbCommand command, string parameterName, object parameterValue)
        {
            if (IsSqlServer)
            {
                var ms = new SqlParameter(parameterName, parameterValue);
                ((SqlCommand)command).Parameters.Add(ms);
            }
            else
            {
                var mce = new SqlCeParameter(parameterName, parameterValue);
                ((SqlCeCommand)command).Parameters.Add(mce);
            }
        }

        /// <summary>
        /// Removes a parameter from the command
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="parameterName">Paramname</param>
        /// <param name="parameterValue">Value</param>
        public static void DeleteParameterWithValue(DbCommand command, string parameterName, object parameterValue)
        {
            if (IsSqlServer)
            {
                var parameter = new SqlParameter(parameterName, parameterValue);
                ((SqlCommand)command).Parameters.RemoveAt(parameter.ParameterName);
            }
            else
            {
                ((SqlCeCommand)command).Parameters.RemoveAt(parameterName);
            }
        }

        public static object ExecuteScalarObject(string objName, params IDbDataParameter[] parameterValues)
        {
            using (IDbConnection sqlConn = NewDbConnection((string) CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                sqlConn.Open();
                using (DbCommand objCmd = (DbCommand)NewDbCommand(GetObjectQuery(objName), sqlConn))
                {
                    // Explicit parameters take priority. Query-string keys starting with "@" are
                    // used only when none are passed.
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(objCmd, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        // Each "@" key in the query string becomes a command parameter. Its value
                        // is read through Request.Params, which also searches form, cookie and
                        // server variables.
                        foreach (var key in HttpContext.Current.Request.QueryString)
                        {
                            // Only keys whose first character is "@" are treated as parameters.
                            // All other query-string keys are ignored.
                            if (Strings.Left((string)key, 1) == "@")
                            {
                                AddParameterWithValue(objCmd, (string)key, HttpContext.Current.Request.Params[(string)key]);
                            }
                        }
                    }
                    return objCmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="sqlConn">A IDbConnection</param>
        /// <param name="commandText">The querytext</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A datatable containing the result</returns>
        public static DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var dataAdapter = NewDbDataAdapter())
            {
                dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                foreach (DbParameter parameter in parameterValues)
                {
                    AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                }

                try
                {
                    dataAdapter.Fill(ds);
                }
                catch (Exception ex)
                {
                    // The command text is put in front of the provider message so the failing
                    // statement shows up in logs. The original exception is kept as the inner
                    // exception.
                    throw new Exception(commandText + " " + ex.Message, ex);
                }
            }

            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="sqlConn">A IDbConnection</param>
        /// <param name="commandText">The querytext</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A datatable containing the result</returns>
        public static DataTable ExecuteDataset(IDbConnection sqlConn, string commandText, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var dataAdapter = NewDbDataAdapter())
            {
                // The isolation prefix is added only on SQL Server because SQL Server Compact runs
                // one statement per command. The SET stays in effect on that connection for later
                // statements as well.
                if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                foreach (DbParameter parameter in parameterValues)
                {
                    AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                }

                try
                {
                    dataAdapter.Fill(ds);
                }
                catch (Exception ex)
                {
                    throw new Exception(commandText + " " + ex.Message, ex);
                }
            }

            return ds;
        }

        /// <summary>
        /// Get the datasource of the connectionstring
        /// </summary>
        /// <returns>The datasource</returns>
        public static string GetDataSource()
        {
            var datasource = string.Empty;

            if (IsSqlServer)
            {
                // Only the SQL Server connection string is parsed. Under SQL Server Compact, an
                // empty string is returned.
                var builder = new SqlConnectionStringBuilder((string)CacheController.GetFromCache(CacheItem.ConnectionString));
                datasource = builder.DataSource;
            }

            return datasource;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// Retrieves all the records without using paging (Doesnt exists under SQLCE, so this will be substite for all older versions
        /// </summary>
        /// <param name="commandText">The querytext</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A datatable containing the result</returns>
        public static DataTable ExecuteDataset(string commandText, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        dataAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(commandText + " " + ex.Message, ex);
                    }
                }
            }

            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// Retrieves all the records without using paging (Doesnt exists under SQLCE, so this will be substite for all older versions
        /// </summary>
        /// <param name="commandText">The querytext</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A datatable containing the result</returns>
        public static DataTable ExecuteDataset(string commandText, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        dataAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(commandText + " " + ex.Message, ex);
                    }
                }
            }

            return ds;
        }

        /// <summary>
        /// Executes the query and returns a filled DataTable
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="start">What item should be returned 0 = first, 1 = second etc.</param>
        /// <param name="length">The amount of records that should be returned</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteDataset(string commandText, int start, int length, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataSet();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        // Fill reads and discards the rows before start on the client side, so
                        // large offsets still read those rows. A length of 0 returns all rows from
                        // start onward.
                        dataAdapter.Fill(ds, start, length, "results");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(commandText + " " + ex.Message, ex);
                    }
                }
            }

            // The page is loaded into a table named "results" and then taken from the DataSet by
            // that name.
            return ds.Tables["results"];
        }

        /// <summary>
        /// Executes the query and returns a filled DataTable
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="start">What item should be returned 0 = first, 1 = second etc.</param>
        /// <param name="length">The amount of records that should be returned</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteDataset(string commandText, int start, int length, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataSet();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        // Same paging rule as above: earlier rows are read and skipped, and length
                        // 0 means no limit.
                        dataAdapter.Fill(ds, start, length, "results");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(commandText + " " + ex.Message, ex);
                    }
                }
            }

            return ds.Tables["results"];
        }

        /// <summary>
        /// Executes the query and returns nothing, this mostly for inserts and updates
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static void ExecuteNonQuery(string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
                {                                                                 
                    foreach (DbParameter parameter in parameterValues)
                    {                                                       
                        // Null values become DBNull, since a parameter whose Value is null is
                        // treated by the provider as not supplied. Only this method converts them.
                        // The other methods pass values on as given.
                        AddParameterWithValue(command, parameter.ParameterName, parameter.Value == null ? DBNull.Value : parameter.Value);
                    }

                    try
                    {
                        sqlConn.Open();
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.LogToFile(ex);
                        throw;
                    }
                    finally
                    {
                        // The journal entry is written in finally, so a failed statement is
                        // journaled too before the exception is rethrown.
                        _journal.AddToJournal(command);
                        sqlConn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Executes the query and returns the ID of the inserted item, this is mostly for inserts, When using an SQLCe db,
        /// and two users adding something at the same time, there is a chance that the wrong id is returned, however this is highly unlikely
        /// </summary>
        /// <param name="commandText">Querytext</param>
        /// <param name="id">ID of the inserted field</param>
        /// <param name="parameterValues">An array of IDataparameters</param>
        public static void ExecuteInsert(string commandText, out int id, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
                {
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        sqlConn.Open();
                        if (IsSqlServer)
                        {
                            // SCOPE_IDENTITY is appended to the same batch so the id comes from
                            // this insert's scope and on this connection.
                            command.CommandText += ";" + "SELECT SCOPE_IDENTITY();";
                            // If the insert produced no identity, the scalar is DBNull. Its text
                            // does not parse, so the catch sets the id to -1.
                            id = int.Parse(command.ExecuteScalar().ToString());
                        }
                        else
                        {
                            command.ExecuteNonQuery();

                            // SQL Server Compact runs one statement per command, so the identity
                            // is read with a second command. It must use the same open connection,
                            // because @@IDENTITY is per connection.
                            id = GetCompactAutogeneratedKey(sqlConn);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged and reported only through id -1. Nothing is
                        // rethrown.
                        id = -1;
                        ErrorLogging.LogToFile(ex);
                    }
                    finally
                    {
                        // The command is journaled whether or not it succeeded.
                        _journal.AddToJournal(command);
                    }
                }
            }
        }

        /// <summary>
        /// Executes the query and returns nothing, this is mostly for inserts
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">An array of IDataparameters</param>
        public static void ExecuteInsert(string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
                {
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        sqlConn.Open();
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.LogToFile(ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Get the query of a report stored in the tsysreports table
        /// </summary>
        /// <param name="reportname">Name of the report</param>
        /// <param name="title">Title of the report</param>
        /// <returns>SQL Query</returns>
        public static string GetReportSQL(string reportname, out string title)
        {
            var reportquery = string.Empty;

            // The title is looked up by matching the reportquery column to the name. It is null
            // when no row matches or when the lookup fails, because ExecuteScalar logs the error
            // and returns null.
            title = (string)ExecuteScalar("select reporttitle from tsysreports where reportquery=@reportquery", 
                                          NewDBParameter("@reportquery", reportname));

            if (IsSqlServer)
            {
                try
                {
                    // sp_helptext returns the definition split over rows of its "text" column.
                    // These rows are joined in the order returned to rebuild the full text.
                    using (var reader = ExecuteDataset("EXEC sp_helptext @reportname", NewDBParameter("@reportname", reportname)))
                    {
                        foreach (DataRow dataRow in reader.Rows)
                        {
                            reportquery += dataRow["text"].ToString();
                        }
                    }

                    //Remove information from Procedure definition (mainly needed for SQL Express / 2005)
                    {
                        // Everything before the first "select" is removed, which drops the CREATE
                        // PROCEDURE/VIEW header. If no "select" is present, IndexOf returns -1 and
                        // Remove throws. The catch below turns that into "Report cannot be found."
                        var index = reportquery.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
                        reportquery = reportquery.Remove(0, index);
                    }
                }
                catch
                {
                    throw new CustomException("Report cannot be found.", "");
                }
            }
            else
            {
                using (var dt = ExecuteDataset("select query from tsysDBObjects where DBobjName=@DBobjName", NewDBParameter("@DBobjName", reportname)))
                {
                    // Under SQL Server Compact, a missing name makes Rows[0] throw an index
                    // exception rather than the CustomException used on the SQL Server path.
                    reportquery = dt.Rows[0]["query"].ToString();
                }
            }

            return reportquery;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="start">What item should be returned 0 = first, 1 = second etc.</param>
        /// <param name="length">The amount of records that should be returned</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteObject(string objName, int start, int length, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataSet();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    var commandText = GetObjectQuery(objName);

                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                    //Find Parameterls
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        //Find Parameters in Query by searching for parameters
                        foreach (string key in HttpContext.Current.Request.QueryString)
                        {
                            if (Strings.Left(key, 1) == "@")
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                            }
                        }
                    }

                    try
                    {
                        //Fill the dataset
                        dataAdapter.Fill(ds, start, length, "results");
                    }
                    catch (Exception ex)
                    {
                        // Here the object name is used instead of the query text as the message
                        // prefix.
                        throw new Exception(objName + " " + ex.Message, ex);
                    }
                }
            }

            //return the filled table
            return ds.Tables["results"];
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="start">What item should be returned 0 = first, 1 = second etc.</param>
        /// <param name="length">The amount of records that should be returned</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteObject(string objName, int start, int length, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataSet();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    var commandText = GetObjectQuery(objName);

                    sqlConn.Open();
                    // The prefix is added after GetObjectQuery, so the cached query text in
                    // DBObjects stays unprefixed.
                    if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                    //Find Parameterls
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        //Find Parameters in Query by searching for parameters
                        foreach (string key in HttpContext.Current.Request.QueryString)
                        {
                            if (Strings.Left(key, 1) == "@")
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                            }
                        }
                    }

                    try
                    {
                        //Fill the dataset
                        dataAdapter.Fill(ds, start, length, "results");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(objName + " " + ex.Message, ex);
                    }
                }
            }

            //return the filled table
            return ds.Tables["results"];
        }

        /// <summary>
        /// Executes the query of the given object and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteObjectTotal(string objName, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    //Get Querystring
                    var commandText = GetObjectQuery(objName);

                    sqlConn.Open();
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                    //Find Parameterls
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        //Find Parameters in Query by searching for parameters
                        foreach (string key in HttpContext.Current.Request.QueryString)
                        {
                            if (Strings.Left(key, 1) == "@")
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                            }
                        }
                    }

                    try
                    {
                        //Fill the dataset
                        dataAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(objName + " " + ex.Message, ex);
                    }
                }
            }

            //return the filled table
            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteObject(string objName, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    sqlConn.Open();

                    string commandText;

                    // DBObjects keys are lowercased, so lookups ignore case.
                    // Application["DBObjects"] must already hold a Hashtable before any call.
                    if (((Hashtable) HttpContext.Current.Application["DBObjects"]).ContainsKey(objName.ToLowerInvariant()))
                        commandText = (((Hashtable) HttpContext.Current.Application["DBObjects"])[objName.ToLowerInvariant()]).ToString();
                    else
                    {
                        //Get Querystring
                        using (var dataTable = ExecuteDataset(sqlConn, "select [query] from tsysDBObjects where DBobjName=@DBobjName", NewDBParameter("@DBobjName", objName)))
                        {
                            if (dataTable.Rows.Count > 0)
                            {
                                commandText = dataTable.Rows[0]["query"].ToString();
                            }
                            else
                            {
                                throw new Exception("Cannot find query : " + objName);
                            }
                        }
                        // Another request may add the same key between the ContainsKey check and
                        // Add. The resulting duplicate-key exception is swallowed because the
                        // stored text is the same query.
                        try
                        {
                            ((Hashtable)HttpContext.Current.Application["DBObjects"]).Add(objName.ToLowerInvariant(), commandText);
                        }
                        catch
                        {
                        }
                    }
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                    //Find Parameterls
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        //Find Parameters in Query by searching for parameters
                        foreach (string key in HttpContext.Current.Request.QueryString)
                        {
                            if (Strings.Left(key, 1) == "@")
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                            }
                        }
                    }

                    try
                    {
                        //Fill the dataset
                        dataAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(objName + " " + ex.Message, ex);
                    }
                }
            }

            //return the filled table
            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result</returns>
        public static DataTable ExecuteObject(string objName, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    //Get Querystring
                    var commandText = GetObjectQuery(objName);
                    sqlConn.Open();
                    if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                    dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                    //Find Parameterls
                    if (parameterValues.Length != 0)
                    {
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }
                    }
                    else
                    {
                        //Find Parameters in Query by searching for parameters
                        foreach (string key in HttpContext.Current.Request.QueryString)
                        {
                            if (Strings.Left(key, 1) == "@")
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                            }
                        }
                    }

                    try
                    {
                        //Fill the dataset
                        dataAdapter.Fill(ds);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(objName + " " + ex.Message, ex);
                    }
                }
            }

            //return the filled table
            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="errorText">When an error occured the message is returned as string</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result or an error text is returned</returns>
        public static DataTable ExecuteObject(string objName, out string errorText, params IDbDataParameter[] parameterValues)
        {
            // Only letters, digits, hyphen, underscore and space are kept. For example,
            // "my.report;" becomes "myreport".
            objName = System.Text.RegularExpressions.Regex.Replace(objName, @"[^a-zA-Z0-9-_ ]", "");

            var ds = new DataTable();
            // An empty string means success. Any failure puts the exception message here instead
            // of throwing.
            errorText = "";
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    //Get Querystring
                    var commandText = GetObjectQuery(objName);
                    sqlConn.Open();
                    try
                    {
                        // check if reports are allowed
                        CheckIfReportIsAllowed(commandText);
                    }
                    catch (Exception exception)
                    {
                        errorText = exception.Message;
                    }

                    // The query runs only when the permission check left no message.
                    if (String.IsNullOrEmpty(errorText))
                    {
                        dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                        //Find Parameterls
                        if (parameterValues.Length != 0)
                        {
                            foreach (DbParameter parameter in parameterValues)
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                            }
                        }
                        else
                        {
                            //Find Parameters in Query by searching for parameters
                            foreach (string key in HttpContext.Current.Request.QueryString)
                            {
                                if (Strings.Left(key, 1) == "@")
                                {
                                    AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                                }
                            }
                        }

                        try
                        {
                            //Fill the dataset
                            dataAdapter.Fill(ds);
                        }
                        catch (Exception ex)
                        {
                            errorText = ex.Message;
                        }
                    }                    
                }
            }

            //return the filled table
            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="errorText">When an error occured the message is returned as string</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result or an error text is returned</returns>
        public static DataTable ExecuteObject(string objName, out string errorText, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            // This is the same character filter as the overload without dirtyread.
            objName = System.Text.RegularExpressions.Regex.Replace(objName, @"[^a-zA-Z0-9-_ ]", "");

            var ds = new DataTable();
            // Here the initial value is null rather than an empty string. IsNullOrEmpty treats
            // both as success.
            errorText = null;
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    //Get Querystring
                    var commandText = GetObjectQuery(objName);
                    sqlConn.Open();
                    try
                    {
                        // check if reports are allowed
                        CheckIfReportIsAllowed(commandText);
                    }
                    catch (Exception exception)
                    {
                        errorText = exception.Message;
                    }

                    if (string.IsNullOrEmpty(errorText))
                    {
                        // The prefix is added only after the permission check, which is therefore
                        // run on the plain query text.
                        if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                        dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                        //Find Parameterls
                        if (parameterValues.Length != 0)
                        {
                            foreach (DbParameter parameter in parameterValues)
                            {
                                AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                            }
                        }
                        else
                        {
                            //Find Parameters in Query by searching for parameters
                            foreach (string key in HttpContext.Current.Request.QueryString)
                            {
                                if (Strings.Left(key, 1) == "@")
                                {
                                    AddParameterWithValue(dataAdapter.SelectCommand, key, HttpContext.Current.Request.Params[key]);
                                }
                            }
                        }

                        try
                        {
                            //Fill the dataset
                            dataAdapter.Fill(ds);
                        }
                        catch (Exception ex)
                        {
                            errorText = ex.Message;
                        }
                    }
                }
            }

            //return the filled table
            return ds;
        }

        /// <summary>
        /// Executes the query and returns a DataTable
        /// </summary>
        /// <param name="objName">Queryname / Object Name</param>
        /// <param name="errorText">When an error occured the message is returned as string</param>
        /// <param name="parameterValues">Parameters in a DBDataParameter Array</param>
        /// <returns>A DataTable containing the result or an error text is returned</returns>
        public static DataTable ExecuteReport(string objName, out string errorText, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            errorText = string.Empty;
            
            var ds = new DataTable();
            using (var sqlConn = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                using (var dataAdapter = NewDbDataAdapter())
                {
                    //Get Querystring
                    string commandText = string.Empty;
                    // If the lookup fails, commandText stays empty. An empty text passes
                    // CheckIfReportIsAllowed, so the lookup message in errorText is kept and the
                    // query is skipped.
                    try
                    {
                        commandText = GetReportQuery(objName);
                    }
                    catch (Exception exception)
                    {
                        errorText = exception.Message;
                    }

                    sqlConn.Open();
                    // check if reports are allowed
                    try
                    {
                        CheckIfReportIsAllowed(commandText);
                    }
                    catch (Exception exception)
                    {
                        errorText = exception.Message;
                    }
                    
                    if (string.IsNullOrEmpty(errorText))
                    {
                        // The same ordering applies here: the check sees the unprefixed report
                        // text.
                        if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                        dataAdapter.SelectCommand = (DbCommand)NewDbCommand(commandText, sqlConn);

                        //Find Parameterls
                        foreach (DbParameter parameter in parameterValues)
                        {
                            AddParameterWithValue(dataAdapter.SelectCommand, parameter.ParameterName, parameter.Value);
                        }

                        try
                        {
                            //Fill the dataset
                            dataAdapter.Fill(ds);
                        }
                        catch (Exception ex)
                        {
                            errorText = ex.Message;
                        }
                    }
                }
            }

            //return the filled table
            return ds;
        }

       

        public static bool CheckIfReportIsAllowed(string commandText)
        {
            var error = string.Empty;

            // Every rule is checked in turn and the last one that matches sets the message. The
            // match is a plain substring test on the lowercased text, so any occurrence counts,
            // including inside longer names or comments. No request value lifts any of these
            // rules.
            if ((commandText.ToLowerInvariant().Contains("htbl")) && (!User.Current().IsInRole(Permission.ViewHelpdeskReports)))
            {
                error = "Report not allowed. You need permission to view reports containing helpdesk tables";
            }

            if (commandText.ToLowerInvariant().Contains("tblserialnumber") && !User.Current().IsInRole(Permission.ViewLicenseKeys))
            {
                error = "Report not allowed. You need permission to view license keys";
            }

            // These tables are refused for every user, whatever their permissions.
            if (commandText.ToLowerInvariant().Contains("tsyscredentials") || commandText.ToLowerInvariant().Contains("tsysconfig") || commandText.ToLowerInvariant().Contains("tbldaltelorrelayconfig"))
            {
                error = "Report not allowed.";
            }

            if (commandText.ToLowerInvariant().Contains("tbluptime") && !User.Current().IsInRole(Permission.AccessUptimeInformation))
            {
                error = "Report not allowed. You need permission to view uptime information";
            }

            if ((commandText.ToLowerInvariant().Contains("tblloginlog")) && (!User.Current().IsInRole(Permission.EditConfiguration)))
            {
                error = "Report not allowed. You need edit configuration permission";
            }

            if ((commandText.ToLowerInvariant().Contains("tblconfiglog")) && (!User.Current().IsInRole(Permission.EditConfiguration)))
            {
                error = "Report not allowed. You need edit configuration permission";
            }

            // The method either throws a CustomException or returns true. It never returns false.
            if (!string.IsNullOrEmpty(error))
            {
                throw new CustomException(error);
            }

            return true;
        }
        
        internal static void UpdateReportTotal(string reportquery, int total)
        {
            // GETDATE uses the database server's clock, which matches the DATEADD check in
            // GetReportTotal.
            ExecuteNonQuery("UPDATE tsysreports SET total = @total, lastrun = GETDATE() WHERE reportquery  = @reportquery", NewDBParameter("@total", total), NewDBParameter("@reportquery", reportquery));
        }

        internal static void UpdateReportTotalCache()
        {
            var dataSource = ExecuteDataset("SELECT Reporttitle, Reportquery, Total, created, CreatedBy, LastChanged, ChangedBy FROM tsysreports order by reporttitle asc", true);
            // The report list is kept for a fixed five minutes, not extended on access, under the
            // key "dsreports".
            HttpContext.Current.Cache.Insert("dsreports", dataSource, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        internal static int GetReportTotal(string reportquery, out string errorText, int refreshInXMinutes, bool dirtyread = false, bool background = false)
        {
            errorText = string.Empty;
            
            // The method returns -1 when the report cannot be found or the count fails. On a fresh
            // recount it otherwise returns the stored or counted value.
            var total = -1;
            string commandText;
            using (IDbConnection connection = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                commandText = string.Empty;
                connection.Open();
                // Despite its name, true here means no usable stored total was found and the
                // report has to be counted again.
                var totalFound = false;

                //Check cache
                if (refreshInXMinutes > 0 && background == false)
                {
                    // The minutes value is concatenated into the text as a negative offset. With
                    // 10 this gives DATEADD(mi, -10, GETDATE()), so a stored total counts only if
                    // lastrun falls within the last ten minutes.
                    using (var ds = ExecuteDataset(connection, "SELECT total, lastrun FROM tsysreports WHERE reportquery=@reportquery AND lastrun > DATEADD(mi, -" + refreshInXMinutes + ", GETDATE())", NewDBParameter("@reportquery", reportquery)))
                    {
                        if (ds.Rows.Count > 0)
                        {
                            total = Convert.ToInt32(ds.Rows[0]["total"]);
                        }
                        else
                        {
                            // There is no fresh stored total, so a recount is forced.
                            totalFound = true;
                        }
                    }
                }
                else
                {
                    // With caching off (zero or negative minutes) or in background mode, the count
                    // always runs.
                    totalFound = true;
                }

                if (totalFound)
                {
                    if (IsSqlServer)
                    {
                        // A closing bracket inside the name is doubled so the name stays one
                        // bracketed identifier. For example, a]b becomes [a]]b].
                        commandText = "SELECT * FROM [" + reportquery.Replace("]", "]]") + "]";
                    }
                    else
                    {
                        //Check if query exists
                        using (var ds = ExecuteDataset(connection, "SELECT [query] FROM tsysDBObjects WHERE DBobjName=@DBobjName", NewDBParameter("@DBobjName", reportquery)))
                        {
                            if (ds.Rows.Count > 0)
                            {
                                commandText = ds.Rows[0]["query"].ToString();
                            }
                            else
                            {
                                errorText = "Report cannot be found.";
                            }
                        }
                    }

                    if (errorText == string.Empty)
                    {
                        //Get total
                        commandText = "SELECT COUNT(*) AS total FROM (" + commandText + ") tmptable";
                        if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                        try
                        {
                            // This overload logs its own exceptions and returns -1 instead of
                            // throwing, so a failed count usually arrives here as -1 with
                            // errorText still empty. That -1 is then written by UpdateReportTotal.
                            total = ExecuteScalar(connection, commandText);
                        }
                        catch (Exception ex)
                        {
                            errorText = ex.Message;
                        }
                    }

                    if (errorText == string.Empty)
                    {
                        UpdateReportTotal(reportquery, total);
                        // Background runs update only the table row. The five-minute report list
                        // cache is left alone.
                        if (background == false)
                        {
                            UpdateReportTotalCache();
                        }
                    }
                }
            }

            return total;
        }

        

        /// <summary>
        /// Executes the query and returns nothing, this mostly for inserts and updates
        /// </summary>
        /// <param name="sqlConn">Connection</param>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static void ExecuteNonQuery(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            // The caller owns the connection and must have opened it already. It is never opened
            // or closed here.
            using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
            {
                foreach (DbParameter parameter in parameterValues)
                {
                    AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                }

                try
                {
                    command.ExecuteNonQuery();
                    // Here only successful statements are journaled. Failures are logged and
                    // swallowed, so the caller cannot see them.
                    _journal.AddToJournal(command);
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex);
                }
            }
        }

        /// <summary>
        /// Executes the query and returns the first column of the first row
        /// </summary>
        /// <param name="sqlConn">Connection</param>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static object ExecuteScalar(IDbConnection sqlConn, string commandText, ref int errorcode, params IDbDataParameter[] parameterValues)
        {
            using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
            {
                object obj = null;

                foreach (DbParameter parameter in parameterValues)
                {
                    AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                }

                try
                {
                    obj = command.ExecuteScalar();
                }
                catch (SqlException e)
                {
                    // Only SqlException is caught here, and only it sets errorcode; the result
                    // then stays null. Other exceptions, including those from SQL Server Compact,
                    // reach the caller.
                    errorcode = e.ErrorCode;
                }
                return obj;
            }
        }

        /// <summary>
        /// Executes the query and returns the first column of the first row
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static object ExecuteScalar(string commandText, params IDbDataParameter[] parameterValues)
        {
            object returnvalue = null;

            using (var connection = NewDbConnection((string) CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                connection.Open();

                using (var command = (DbCommand)NewDbCommand(commandText, connection))
                {
                    //Add parameters
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        returnvalue = command.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and swallowed, so null means either an empty result or
                        // a failure.
                        ErrorLogging.LogToFile(ex);
                    }
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Executes the query and returns the first column of the first row
        /// </summary>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static object ExecuteScalar(string commandText, bool dirtyread = false, params IDbDataParameter[] parameterValues)
        {
            object returnvalue = null;

            using (var connection = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                connection.Open();
                if (dirtyread && IsSqlServer) commandText = "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;" + commandText;
                using (var command = (DbCommand)NewDbCommand(commandText, connection))
                {
                    //Add parameters
                    foreach (DbParameter parameter in parameterValues)
                    {
                        AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                    }

                    try
                    {
                        returnvalue = command.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging.LogToFile(ex);
                    }
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Executes the query and returns the first column of the first row as an integer
        /// </summary>
        /// <param name="sqlConn">Connection</param>
        /// <param name="commandText">Query</param>
        /// <param name="parameterValues">Parameters in a IDBDataParameter Array</param>
        public static int ExecuteScalar(IDbConnection sqlConn, string commandText, params IDbDataParameter[] parameterValues)
        {
            using (var command = (DbCommand)NewDbCommand(commandText, sqlConn))
            {
                var total = -1;

                foreach (DbParameter parameter in parameterValues)
                {
                    AddParameterWithValue(command, parameter.ParameterName, parameter.Value);
                }

                try
                {
                    // A null result converts to 0. A DBNull or non-numeric result throws, which is
                    // logged, and -1 is returned.
                    total = Convert.ToInt32(command.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    ErrorLogging.LogToFile(ex);
                }

                return total;
            }
        }
        
        /// <summary>
        /// Gets the applicationcached DataTable. When more users reload the devices page in identical situations. It will
        /// fetch the data from the cache. This way the big queries are not call more than once per X seconds.
        /// When the waitSeconds is Zero the cache will not be called.
        /// </summary>
        /// <param name="isObject">Sendt to ExecuteObject</param>
        /// <param name="waitSeconds">How many seconds to cache the data, 0 or lower the data will never be cached</param>
        /// <param name="uniqueName">Unique key, This most be the combination of every user, and every option that is able to change the result</param>
        /// <param name="objName">Sendt to ExecuteObject or ExecuteDataset</param>
        /// <param name="parameterValues">Sendt to ExecuteObject or ExecuteDataset</param>
        /// <returns>cached DataTable</returns>
        public static DataTable GetDataFromCache(bool isObject, int waitSeconds, string uniqueName, string objName, params IDbDataParameter[] parameterValues)
        {
            CacheTable cacheTable = null;

            // One CacheTable per uniqueName is created on first use and kept in application state
            // for the lifetime of the application.
            if (HttpContext.Current.Application[uniqueName] == null)
            {
                // not found
                cacheTable = new CacheTable();
                HttpContext.Current.Application[uniqueName] = cacheTable;
            }
            else
            {
                // found
                cacheTable = (CacheTable)HttpContext.Current.Application[uniqueName];
            }

            // with zero, this is mostly to leave the code intact but don't use the cache
            if (cacheTable.LastTime >= DateTime.Now.AddSeconds(waitSeconds * -1))
            {
                return cacheTable.DS;
            }

            // get the new datatable
            if (isObject)
            {
                // Cached loads always use a dirty read on SQL Server.
                cacheTable.DS = ExecuteObject(objName, true, parameterValues);
            }
            else
            {
                cacheTable.DS = ExecuteDataset(objName, true, parameterValues);
            }
            // The timestamp is set after the query finishes, so the wait period counts from the
            // end of the load.
            cacheTable.LastTime = DateTime.Now;

            HttpContext.Current.Application[uniqueName] = cacheTable;
            return cacheTable.DS;
        }

        public static bool Connectionsuccess(out string errormessage, out int errorcode)
        {
            errormessage = String.Empty;
            errorcode = 0;
            using (var connection = NewDbConnection((string)CacheController.GetFromCache(CacheItem.ConnectionString)))
            {
                try
                {
                    connection.Open();
                    connection.Close();
                }
                catch (Exception ex)
                {
                    errormessage = ex.Message;

                    // This reads the flag straight from application state rather than through
                    // CacheController.
                    if (!(bool)HttpContext.Current.Application["IsSqlServer"])
                    {
                        // For a non-CE exception, sqlCeError is null. The empty catch then leaves
                        // errorcode at 0.
                        var sqlCeError = ex as SqlCeException;
                        try
                        {
                            errorcode = sqlCeError.NativeError;
                        }
                        catch
                        {
                        }
                    }
                    connection.Close();
                    return false;
                }
            }

            return true;
        }

        public static bool IsVersion50()
        {
            using (var ds = ExecuteDataset("select schemaversion from tsysconfig"))
            {
                if (ds.Rows.Count <= 0)
                {
                    return false;
                }
                if (ds.Rows[0]["schemaversion"] != null)
                {
                    // A schemaversion of 20 or higher is treated as version 5.0 or later. For
                    // example, 19 gives false and 20 gives true.
                    return Convert.ToInt32(ds.Rows[0]["schemaversion"]) >= 20;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the server date and time. 
        /// </summary>
        /// <returns>Datetime</returns>
        public static DateTime GetDBDate()
        {
            // When the scalar call fails it returns null, and unboxing null to DateTime throws
            // here.
            return (DateTime)ExecuteScalar("SELECT GetDate()");
        }

        /// <summary>
        /// This holds one cached result and the time it was loaded for GetDataFromCache.
        /// </summary>
        public class CacheTable
        {
            public DataTable DS;
            /// <summary>
            /// This starts one day in the past so the first request always loads data, unless
            /// waitSeconds covers a full day (86400 or more).
            /// </summary>
            public DateTime LastTime = DateTime.Now.AddDays(-1);
        }

        public static string GetObjectQuery(string objectName)
        {
            var query = string.Empty;

            if (((Hashtable)HttpContext.Current.Application["DBObjects"]).ContainsKey(objectName.ToLowerInvariant()))
                query = (((Hashtable)HttpContext.Current.Application["DBObjects"])[objectName.ToLowerInvariant()]).ToString();
            else
            {
                //Find Query in database
                using (DataTable dataTable = ExecuteDataset
                                                ("select [query] from tsysDBObjects where DBobjName=@DBobjName", 
                                                  NewDBParameter("@DBobjName", objectName)))
                {
                    if (dataTable.Rows.Count > 0)
                    {
                        query = dataTable.Rows[0]["query"].ToString();
                    }
                    else
                    {
                        // A missing name throws instead of returning an empty string. Callers rely
                        // on this to stop before running an empty command.
                        throw new Exception("Cannot find query : " + objectName);
                    }
                }

                //Add Query to application cache
                try
                {
                    // An empty query is not cached, so it is looked up again on the next call.
                    if (query != String.Empty)
                    {
                        ((Hashtable) HttpContext.Current.Application["DBObjects"]).Add(objectName.ToLowerInvariant(), query);
                    }
                }
                catch
                {
                }
            }

            return query;
        }

        /// <summary>
        /// On SQL Server the report text comes from the stored definition through sp_helptext.
        /// Under SQL Server Compact it comes from tsysDBObjects.
        /// </summary>
        public static string GetReportQuery(string name)
        {
            var query = string.Empty;
            if (IsSqlServer)
            {
                var title = string.Empty;
                query = GetReportSQL(name, out title);
            }
            else
            {
                //Find Query in database
                using (DataTable dataTable = ExecuteDataset
                                                ("select [query] from tsysDBObjects where DBobjName=@DBobjName",
                                                  NewDBParameter("@DBobjName", name)))
                {
                    // A missing report throws a CustomException, which ExecuteReport passes on as
                    // errorText.
                    if (dataTable.Rows.Count == 0)
                        throw new CustomException("Report cannot be found.");

                    query = dataTable.Rows[0]["query"].ToString();
                }
            }

            return query;
        }

        public static int GetCompactAutogeneratedKey(IDbConnection sqlConn)
        {
            // @@IDENTITY is per connection, so this must be the connection that ran the insert,
            // and it must still be open.
            using (IDbCommand newIdCmd = NewDbCommand("SELECT @@IDENTITY", sqlConn))
            {
                return Int32.Parse(newIdCmd.ExecuteScalar().ToString());
            }
        }
    }
}

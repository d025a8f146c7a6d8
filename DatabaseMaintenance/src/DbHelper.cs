using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;

/// <summary>
/// The tool's data access and maintenance actions, for SQL Server or SQL Server Compact as AppFlags.IsSqlServer says.
/// A query on a closed connection opens it for the call and closes it again, as a data adapter does.
/// </summary>
public sealed class DbHelper
{
    public IDbDataParameter CreateParameter(string name, object value)
    {
        if (AppFlags.IsSqlServer)
            return new SqlParameter(name, value ?? DBNull.Value);
        return new SqlCeParameter(name, value ?? DBNull.Value);
    }

    public DataTable ExecuteQuery(IDbConnection connection, string sql)
    {
        return ExecuteQuery(connection, sql, new IDbDataParameter[0]);
    }

    public DataTable ExecuteQuery(IDbConnection connection, string sql, IDbDataParameter[] parameters)
    {
        return Run(connection, sql, parameters, command =>
        {
            DataTable table = new DataTable();
            using (IDataReader reader = command.ExecuteReader())
                table.Load(reader);
            return table;
        });
    }

    public object ExecuteScalar(IDbConnection connection, string sql, IDbDataParameter[] parameters)
    {
        return Run(connection, sql, parameters, command => command.ExecuteScalar());
    }

    public int ExecuteNonQuery(IDbConnection connection, string sql, IDbDataParameter[] parameters)
    {
        return Run(connection, sql, parameters, command => command.ExecuteNonQuery());
    }

    /// <summary>Backs the database up into fileName: BACKUP DATABASE on SQL Server, a copy of the .sdf file on Compact.</summary>
    public void ExecuteNonQuery(string fileName)
    {
        if (!AppFlags.IsSqlServer)
        {
            using (SqlCeConnection connection = new SqlCeConnection(SqlCeConfig.ConnectionString))
                connection.Open();
            File.Copy(new SqlCeConnectionStringBuilderPath(SqlCeConfig.ConnectionString).Path, fileName, true);
            return;
        }
        using (SqlConnection connection = new SqlConnection(SqlServerConfig.ConnectionString))
        {
            ExecuteNonQuery(connection, "BACKUP DATABASE @database TO DISK = @file WITH INIT",
                new IDbDataParameter[] { new SqlParameter("@database", connection.Database), new SqlParameter("@file", fileName) });
        }
    }

    public void OpenConnection(IDbConnection connection)
    {
        if (connection.State != ConnectionState.Open)
            connection.Open();
    }

    public void CloseConnection(IDbConnection connection)
    {
        connection.Close();
    }

    public ResultInfo TestDbConnection()
    {
        ResultInfo result = new ResultInfo();
        try
        {
            using (IDbConnection connection = NewConnection())
            {
                connection.Open();
                result.Server = connection is SqlConnection sql ? sql.DataSource : new SqlCeConnectionStringBuilderPath(connection.ConnectionString).Path;
                result.Database = connection.Database;
                result.Success = true;
            }
        }
        catch (Exception ex)
        {
            result.Message = ex.Message;
        }
        return result;
    }

    /// <summary>
    /// True when the database's data file lies in the folder the product puts it in: the server's default data folder
    /// for SQL Server, the installation's Website\App_Data for Compact.
    /// </summary>
    public bool CheckDatabaseDefaultDir()
    {
        if (!AppFlags.IsSqlServer)
        {
            string folder = Path.GetDirectoryName(new SqlCeConnectionStringBuilderPath(SqlCeConfig.ConnectionString).Path);
            return string.Equals(Path.GetFullPath(folder), Path.GetFullPath(Path.Combine(AppFlags.InstallPath, "Website", "App_Data")), StringComparison.OrdinalIgnoreCase);
        }
        using (SqlConnection connection = new SqlConnection(SqlServerConfig.ConnectionString))
        {
            DataTable table = ExecuteQuery(connection,
                "SELECT CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(260)) AS DefaultDir, physical_name FROM sys.database_files WHERE type = 0");
            if (table.Rows.Count == 0 || table.Rows[0]["DefaultDir"] == DBNull.Value)
                return false;
            string file = table.Rows[0]["physical_name"].ToString();
            string dir = table.Rows[0]["DefaultDir"].ToString().TrimEnd('\\', '/');
            return file.StartsWith(dir, StringComparison.OrdinalIgnoreCase);
        }
    }

    public DataTable GetAllDBInfoFromServer(IDbConnection connection)
    {
        return ExecuteQuery(connection, "SELECT TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES ORDER BY TABLE_SCHEMA, TABLE_NAME");
    }

    /// <summary>
    /// The save dialog's filter is its caption, this and a tail (hidden strings); the separator comes with the pattern so
    /// that the filter stays valid around placeholder captions.
    /// </summary>
    public string GetBackupExtension()
    {
        return AppFlags.IsSqlServer ? "|*.bak" : "|*.sdf";
    }

    public void ShrinkDatabase()
    {
        if (AppFlags.IsSqlServer)
            RunOnServer("DBCC SHRINKDATABASE (0)");
        else
            using (SqlCeEngine engine = new SqlCeEngine(SqlCeConfig.ConnectionString))
                engine.Shrink();
    }

    public void RepairDatabase()
    {
        if (AppFlags.IsSqlServer)
            RunOnServer("ALTER DATABASE CURRENT SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DBCC CHECKDB (0, REPAIR_REBUILD); ALTER DATABASE CURRENT SET MULTI_USER");
        else
            using (SqlCeEngine engine = new SqlCeEngine(SqlCeConfig.ConnectionString))
                engine.Repair(null, RepairOption.RecoverAllOrFail);
    }

    /// <summary>Rebuilds every index of every user table.</summary>
    public void ReindexDatabase()
    {
        using (SqlConnection connection = new SqlConnection(SqlServerConfig.ConnectionString))
        {
            DataTable tables = ExecuteQuery(connection, "SELECT QUOTENAME(s.name) + '.' + QUOTENAME(t.name) AS TableName FROM sys.tables t JOIN sys.schemas s ON s.schema_id = t.schema_id");
            foreach (DataRow row in tables.Rows)
                ExecuteNonQuery(connection, "ALTER INDEX ALL ON " + row["TableName"] + " REBUILD", new IDbDataParameter[0]);
        }
    }

    public void VerifyDatabase()
    {
        using (SqlCeEngine engine = new SqlCeEngine(SqlCeConfig.ConnectionString))
        {
            if (!engine.Verify())
                throw new InvalidOperationException("The database file failed verification; run Repair.");
        }
    }

    public void CompactDatabase()
    {
        using (SqlCeEngine engine = new SqlCeEngine(SqlCeConfig.ConnectionString))
            engine.Compact(null);
    }

    private IDbConnection NewConnection()
    {
        if (AppFlags.IsSqlServer)
            return new SqlConnection(SqlServerConfig.ConnectionString);
        return new SqlCeConnection(SqlCeConfig.ConnectionString);
    }

    private void RunOnServer(string sql)
    {
        using (SqlConnection connection = new SqlConnection(SqlServerConfig.ConnectionString))
            ExecuteNonQuery(connection, sql, new IDbDataParameter[0]);
    }

    private T Run<T>(IDbConnection connection, string sql, IDbDataParameter[] parameters, Func<IDbCommand, T> run)
    {
        bool opened = false;
        if (connection.State != ConnectionState.Open)
        {
            connection.Open();
            opened = true;
        }
        try
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.CommandTimeout = 0;
                foreach (IDbDataParameter parameter in parameters)
                    command.Parameters.Add(parameter);
                return run(command);
            }
        }
        finally
        {
            if (opened)
                connection.Close();
        }
    }

    /// <summary>The file a Compact connection string names (its Data Source).</summary>
    private sealed class SqlCeConnectionStringBuilderPath
    {
        public readonly string Path;

        public SqlCeConnectionStringBuilderPath(string connectionString)
        {
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
            object source;
            Path = builder.TryGetValue("Data Source", out source) ? source.ToString() : string.Empty;
        }
    }
}

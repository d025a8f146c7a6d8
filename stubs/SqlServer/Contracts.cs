// Stand-in for SQL Server: the contract between the TDS front end (Tds/) and the PostgreSQL engine (Engine/).
using System;
using System.Collections.Generic;
using System.Data;

namespace SqlServerStandIn
{
    /// <summary>A column of a result set, a parameter's declared type, or a column of a table type or bulk load.</summary>
    public sealed class ResultColumn
    {
        public string Name;
        /// <summary>int, long, short, byte, bool, decimal, double, float, string, byte[], DateTime, DateTimeOffset, TimeSpan, Guid.</summary>
        public Type ClrType = typeof(string);
        /// <summary>The SQL Server type name as declared or reported (nvarchar, varchar, datetime2, money, ...); null: from ClrType.</summary>
        public string SqlTypeName;
        /// <summary>Characters for strings, bytes for binary; -1 for (max).</summary>
        public int MaxLength = -1;
        public byte Precision;
        public byte Scale;
        public bool Nullable = true;
    }

    /// <summary>A parameter of sp_executesql, a stored procedure call or a batch.</summary>
    public sealed class ParameterValue
    {
        /// <summary>With its '@'.</summary>
        public string Name;
        /// <summary>DBNull.Value for NULL; a <see cref="TableValue"/> for a table-valued parameter.</summary>
        public object Value;
        public ResultColumn Type;
        public bool IsOutput;
    }

    /// <summary>The rows of a table-valued parameter (or of a bulk load).</summary>
    public sealed class TableValue
    {
        public string TypeName;
        public IReadOnlyList<ResultColumn> Columns;
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>Where the engine writes what a request produces; the TDS front end turns each call into tokens.</summary>
    public interface IResultSink
    {
        void BeginResultSet(IReadOnlyList<ResultColumn> columns);
        void Row(object[] values);
        /// <summary>Ends the open result set (DONE with its row count).</summary>
        void EndResultSet(long rowCount);
        /// <summary>A statement's row count (INSERT/UPDATE/DELETE); the engine does not call it under SET NOCOUNT ON.</summary>
        void RowsAffected(long count);
        /// <summary>An error as SQL Server reports it (number, severity, state, text).</summary>
        void Error(int number, byte severity, byte state, string message);
        /// <summary>A PRINT or informational message.</summary>
        void Info(int number, string message);
        void ReturnStatus(int value);
        void OutputParameter(ParameterValue parameter);
        /// <summary>The session's transaction began (id != 0) or ended (id == 0), so the front end can send ENVCHANGE.</summary>
        void TransactionChanged(long transactionId);
        /// <summary>USE changed the database.</summary>
        void DatabaseChanged(string database);
    }

    /// <summary>A SQL Server error raised by the engine outside a result sink (e.g. a refused login).</summary>
    public sealed class SqlServerErrorException : Exception
    {
        public int Number { get; }
        public byte Severity { get; }
        public SqlServerErrorException(int number, byte severity, string message) : base(message) { Number = number; Severity = severity; }
    }

    /// <summary>One client connection's state on the engine side: its PostgreSQL connection, transaction, variables, settings.</summary>
    public interface ISession : IDisposable
    {
        string Database { get; }
        /// <summary>Runs a T-SQL batch (SQLBatch, or sp_executesql with its parameters).</summary>
        void ExecuteBatch(string sql, IReadOnlyList<ParameterValue> parameters, IResultSink sink);
        /// <summary>Runs a stored procedure by name (RPC), output parameters and return status through the sink.</summary>
        void ExecuteProcedure(string name, IReadOnlyList<ParameterValue> parameters, IResultSink sink);
        /// <summary>The open transaction's id, 0 when none.</summary>
        long TransactionId { get; }
        void BeginTransaction(IsolationLevel level, IResultSink sink);
        void CommitTransaction(IResultSink sink);
        void RollbackTransaction(IResultSink sink);
        /// <summary>sp_reset_connection: drop temp tables, variables and settings; roll back an open transaction unless kept.</summary>
        void Reset(bool keepTransaction = false);
        /// <summary>INSERT BULK: the rows of a bulk load into a table, columns as the client described them.</summary>
        void BulkInsert(string table, TableValue rows, IResultSink sink);
    }

    public interface IEngine
    {
        /// <summary>SQL sign-in; throws <see cref="SqlServerErrorException"/> (18456) when refused.</summary>
        ISession OpenSession(string user, string password, string database, string applicationName);
    }
}

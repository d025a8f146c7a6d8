// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which NuGet does not serve and which
// needs Windows-only native engine files. It carries the provider's classes as the console calls
// them (commands, parameters, adapter, errors); opening a connection fails the way the real provider
// fails when its engine is missing, so every SQL Server Compact branch ends in SqlCeException.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private ConnectionState state = ConnectionState.Closed;

        public SqlCeConnection() { }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database => "";
        public override string DataSource => "";
        public override string ServerVersion => "";
        public override ConnectionState State => state;

        public override void Open()
        {
            throw new SqlCeException("SQL Server Compact is not installed on this host; the database cannot be opened.", 0);
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("SQL Server Compact has one database per file.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("BeginTransaction requires an open connection.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand() { }

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection) : this(commandText)
        {
            Connection = connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new SqlCeConnection Connection { get; set; }
        public new SqlCeParameterCollection Parameters => parameters;

        protected override DbConnection DbConnection
        {
            get => Connection;
            set => Connection = (SqlCeConnection)value;
        }

        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() { }

        public override void Prepare()
        {
            RequireOpenConnection("Prepare");
        }

        public override int ExecuteNonQuery()
        {
            RequireOpenConnection("ExecuteNonQuery");
            return 0;
        }

        public override object ExecuteScalar()
        {
            RequireOpenConnection("ExecuteScalar");
            return null;
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            RequireOpenConnection("ExecuteReader");
            return null;
        }

        /// <summary>No connection of this stand-in ever opens, so this always throws as ADO.NET does for a closed connection.</summary>
        private void RequireOpenConnection(string method)
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        public SqlCeParameter() { }

        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public SqlCeParameter(string name, SqlDbType type)
        {
            ParameterName = name;
            SqlDbType = type;
        }

        public SqlDbType SqlDbType { get; set; } = SqlDbType.NVarChar;
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public override int Count => items.Count;
        public override object SyncRoot => ((ICollection)items).SyncRoot;

        public SqlCeParameter Add(SqlCeParameter parameter)
        {
            items.Add(parameter);
            return parameter;
        }

        public override int Add(object value)
        {
            items.Add((SqlCeParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as SqlCeParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as SqlCeParameter);
        public override int IndexOf(string parameterName) => items.FindIndex(x => string.Equals(x.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (SqlCeParameter)value);

        /// <summary>Removes the parameter, or the one of the same name.</summary>
        public override void Remove(object value)
        {
            if (!items.Remove(value as SqlCeParameter) && value is SqlCeParameter parameter && IndexOf(parameter.ParameterName) is int index && index >= 0)
                items.RemoveAt(index);
        }

        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlCeParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (SqlCeParameter)value;
    }

    public delegate void SqlCeRowUpdatedEventHandler(object sender, SqlCeRowUpdatedEventArgs e);

    public sealed class SqlCeRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public SqlCeRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(row, command, statementType, tableMapping)
        {
        }
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public new SqlCeCommand SelectCommand
        {
            get => (SqlCeCommand)base.SelectCommand;
            set => base.SelectCommand = value;
        }

        /// <summary>Raised after each row the adapter writes back.</summary>
        public event SqlCeRowUpdatedEventHandler RowUpdated;

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new SqlCeRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            RowUpdated?.Invoke(this, (SqlCeRowUpdatedEventArgs)value);
        }
    }

    public sealed class SqlCeError
    {
        public SqlCeError(string message, int nativeError)
        {
            Message = message;
            NativeError = nativeError;
        }

        public string Message { get; }
        public int NativeError { get; }
    }

    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError) : base(message)
        {
            Errors = new List<SqlCeError> { new SqlCeError(message, nativeError) };
        }

        public IList<SqlCeError> Errors { get; }
        public int NativeError => Errors.Count > 0 ? Errors[0].NativeError : 0;
    }
}

using System.Data;
using System.Data.SqlClient;

namespace PrineMex.Utilities.DistributedLocking
{
    public enum DistributedLockMode
    {
        /// <summary>One holder at a time.</summary>
        Write,
        /// <summary>Any number of shared holders, none while someone holds it for writing.</summary>
        SharedLocks,
        /// <summary>One holder at a time; taking it fails at once when it is held, whatever timeout is asked.</summary>
        FailIfOthersWaiting
    }

    /// <summary>
    /// A named lock shared by all scan servers on one database; released when disposed.
    /// </summary>
    public interface IDistributedLock : IDisposable
    {
        bool Acquire(int timeoutMilliseconds);
    }

    public interface IDistributedLockProvider
    {
        IDistributedLock Create(string name, DistributedLockMode mode);
    }

    public class SqlDistributedLockProvider : IDistributedLockProvider
    {
        private readonly string _connectionString;

        public SqlDistributedLockProvider(string connectionString)
        {
            _connectionString = connectionString;
        }

        public IDistributedLock Create(string name, DistributedLockMode mode)
        {
            return new SqlDistributedLock(_connectionString, name, mode);
        }
    }

    /// <summary>
    /// SQL Server application lock (sp_getapplock) held by its own session.
    /// </summary>
    public class SqlDistributedLock : IDistributedLock
    {
        private readonly string _connectionString;
        private readonly string _name;
        private readonly DistributedLockMode _mode;
        private SqlConnection _connection;
        private bool _acquired;

        public SqlDistributedLock(string connectionString, string name, DistributedLockMode mode)
        {
            _connectionString = connectionString;
            _name = name;
            _mode = mode;
        }

        public bool Acquire(int timeoutMilliseconds)
        {
            if (_acquired)
                return true;

            _connection ??= new SqlConnection(_connectionString);
            if (_connection.State != ConnectionState.Open)
                _connection.Open();

            using var command = _connection.CreateCommand();
            command.CommandText = "sp_getapplock";
            command.CommandType = CommandType.StoredProcedure;
            command.CommandTimeout = Math.Max(30, timeoutMilliseconds / 1000 + 30);
            command.Parameters.AddWithValue("@Resource", _name);
            command.Parameters.AddWithValue("@LockMode", _mode == DistributedLockMode.SharedLocks ? "Shared" : "Exclusive");
            command.Parameters.AddWithValue("@LockOwner", "Session");
            command.Parameters.AddWithValue("@LockTimeout", _mode == DistributedLockMode.FailIfOthersWaiting ? 0 : timeoutMilliseconds);
            var result = command.Parameters.Add("@Result", SqlDbType.Int);
            result.Direction = ParameterDirection.ReturnValue;
            command.ExecuteNonQuery();

            // 0 and 1 mean granted; negative values mean timeout, cancel, deadlock or error.
            _acquired = (int)result.Value >= 0;
            return _acquired;
        }

        public void Dispose()
        {
            if (_connection == null)
                return;

            try
            {
                if (_acquired && _connection.State == ConnectionState.Open)
                {
                    using var command = _connection.CreateCommand();
                    command.CommandText = "sp_releaseapplock";
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@Resource", _name);
                    command.Parameters.AddWithValue("@LockOwner", "Session");
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                _acquired = false;
                _connection.Dispose();
                _connection = null;
            }
        }
    }
}

/*
 * Creates DatabaseContext instances either directly, carrying caller line, member and file
 * information, or from a shared EF Core context pool. The pool factory is built lazily on first
 * pooled Create, from the current connection string and the shared model and interceptor, and
 * reused until Reset drops it. Reset also clears ADO.NET connection pools, so the next pooled
 * Create builds a fresh pool factory.
 */
using System.Runtime.CompilerServices;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using System.Data;

namespace PrineMex.DL.Toolkit
{
    public sealed class DbContextFactory : IDbContextFactory, IResettableDbContextFactory
    {
        private readonly bool _usePool;
        private static class StaticConfiguration
        {
            public static Action<SqlServerDbContextOptionsBuilder>? Configuration = null;
        }

        public DbContextFactory() : this(false) { }

        private readonly object _lock = new object();
        /// <summary>
        /// Shared by all pooled Create calls; null until first needed and again after Reset.
        /// </summary>
        private PooledDbContextFactory<DatabaseContext>? _poolFactory;

        public DbContextFactory(bool usePool)
        {
            _usePool = usePool;
        }

        public IDbContext Create(
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "")
        {
            if (!_usePool)
                return new DatabaseContext(sourceLineNumber, memberName, sourceFilePath);

            // Pooled contexts come from the factory's pool, so the caller information arguments
            // are not passed on.
            var factory = GetOrCreatePoolFactory();
            return factory.CreateDbContext();
        }

        public IDbContext Create(
            IDbConnection connection,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "")
        {
            // A supplied connection always gets a new non-pooled context; a null connection falls
            // back to the normal Create path.
            return connection != null ? new DatabaseContext(connection)
                                      : Create(sourceLineNumber, memberName, sourceFilePath);
        }

        public void Reset()
        {
            SqlConnection.ClearAllPools();
            lock (_lock)
                _poolFactory = null;
        }

        private PooledDbContextFactory<DatabaseContext> GetOrCreatePoolFactory()
        {
            // Lock-free fast path once the factory exists; the lock is taken only to build it, and
            // ??= inside the lock stops two threads from each building one.
            var existing = _poolFactory;
            if (existing != null)
                return existing;

            lock (_lock)
                return _poolFactory ??= CreatePooledFactory();
        }

        private static PooledDbContextFactory<DatabaseContext> CreatePooledFactory()
        {
            // Read at build time, so a connection string change only takes effect after Reset.
            var connectionString = DB.Instance.ConnectionString;
            if (string.IsNullOrEmpty(connectionString))
                throw new InvalidOperationException("Connection string cannot be null or empty.");

            var options = new DbContextOptionsBuilder<DatabaseContext>();
            options.UseSqlServer(connectionString, DatabaseContext.SetSqlServerOptions);
            if (DatabaseContext.CompiledModel != null)
                options.UseModel(DatabaseContext.CompiledModel);
            options.AddInterceptors(DatabaseContext.SharedInterceptor);
            // 128 is the maximum number of context instances kept in the pool.
            return new PooledDbContextFactory<DatabaseContext>(options.Options, 128);
        }
    }
}

/*
 * Provides a generic EF Core repository for entity type T on top of GenericRepository<T>. Most
 * public methods wrap the caller's IDbContext in a ContextManager and then either queue changes in
 * the change tracker or run set-based ExecuteUpdate and ExecuteDelete statements. The
 * change-tracking save methods call SaveChanges once, after queuing all their changes, while the
 * NoSave methods leave changes pending in the context. Bulk methods take a separate path: the
 * shared command builder turns entities into SqlCommands, which ExecuteCommands or
 * ExecuteCommandsAsync run one by one on a new SqlConnection with a fixed timeout, logging
 * failures through Logger. Id lookups read the model's primary key type first, so an int or long
 * argument is converted to the key's CLR type.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Extensions;
using PrineMex.DL.SqlCommandBuilder;
using PrineMex.DL.SqlCommandBuilder.Interfaces;
using PrineMex.IDL.Base;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using PrineMex.IDL;
using System;
using PrineMex.Logging;
using PrineMex.DL.Infrastructure;

namespace PrineMex.DL.Repositories.Base
{
    [System.CLSCompliant(false)]
    public class RepositoryBase<T> : GenericRepository<T>, IRepositoryBase<T> where T : class
    {
        /// <summary>
        /// Applied to every command run by ExecuteCommands and ExecuteCommandsAsync, replacing
        /// whatever timeout the builder set on the command.
        /// </summary>
        internal const int BulkCommandTimeoutInSeconds = 300;
        /// <summary>
        /// One builder per repository instance, shared by all bulk methods; it turns entities into
        /// SqlCommand objects using the context held by the ContextManager.
        /// </summary>
        private readonly ISqlCommandBuilder<T> _sqlCommandBuilder = new SqlCommandBuilder.SqlCommandBuilder<T>();

        protected RepositoryBase(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
        
        public T AddAndSave(T entity, IDbContext context)
        {
            // The using declaration keeps ctm alive until the method returns, so Add and
            // SaveChanges both run on the same ctm.Context.
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = Add(entity, ctm.Context);
            ctm.Context.SaveChanges();
            return result;
        }
        public IEnumerable<T> AddRangeAndSave(IEnumerable<T> entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = AddRange(entity, ctm.Context);
            ctm.Context.SaveChanges();
            return result;
        }

        /// <summary>
        /// The cast to DbContext throws InvalidCastException if ctm.Context is some other
        /// IDbContext implementation; the save goes through ctm rather than through the context
        /// directly.
        /// </summary>
        public virtual async Task<T> AddOrUpdateAsync(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = ((DbContext)ctm.Context).AddOrUpdate(entity);
            await ctm.SaveChangesAsync();
            return result;
        }

        
        /// <summary>
        /// Writes one property of the entity and saves; the other columns are left as stored.
        /// </summary>
        public void UpdateProperty<TProperty>(T entity, Expression<Func<T, TProperty>> property, TProperty value, IDbContext context)
        {
            // The entity need not be loaded first, because AttachedEntry attaches a detached
            // instance as Unchanged. With that state, only the property flagged as modified below
            // goes into the UPDATE.
            using var ctm = new ContextManager(DbContextFactory, context);
            var entry = AttachedEntry(entity, ctm.Context);
            entry.Property(property).CurrentValue = value;
            entry.Property(property).IsModified = true;
            ctm.Context.SaveChanges();
        }

        /// <summary>
        /// Writes the named properties of the entity (property name to value) and saves.
        /// </summary>
        public void UpdateMultipleProperties(T entity, Dictionary<string, object> properties, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var entry = AttachedEntry(entity, ctm.Context);
            // A key that names no mapped property makes entry.Property fail before SaveChanges
            // runs, so nothing from the dictionary is saved.
            foreach (var property in properties)
            {
                entry.Property(property.Key).CurrentValue = property.Value;
                entry.Property(property.Key).IsModified = true;
            }
            ctm.Context.SaveChanges();
        }

        /// <summary>
        /// Sets columns of the matching rows in the database at once, outside the change tracker;
        /// returns the number of rows written.
        /// </summary>
        public int ExecuteUpdate(Expression<Func<T, bool>> predicate, Action<Microsoft.EntityFrameworkCore.Query.UpdateSettersBuilder<T>> setters, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // ExecuteUpdate sends one UPDATE statement straight to the database; entities already
            // tracked by the same context keep their old in-memory values.
            return ctm.Context.Set<T>().Where(predicate).ExecuteUpdate(setters);
        }

        /// <summary>
        /// Runs the query on the given context, or on a context of its own made for the call.
        /// </summary>
        public TResult ManageContext<TResult>(IDbContext context, Func<IDbContext, TResult> query)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            return query(ctm.Context);
        }

        /// <summary>
        /// Without this step, marking one property modified on a detached entity would fail. If the
        /// entity were instead attached as Modified, every column would be written.
        /// </summary>
        private static Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<T> AttachedEntry(T entity, IDbContext context)
        {
            // An entity the context does not track yet is attached as unchanged first.
            var entry = context.Entry(entity);
            if (entry.State == EntityState.Detached)
                entry.State = EntityState.Unchanged;
            return entry;
        }

        public T FindById(Guid id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        /// <summary>
        /// Matches the argument type to the key type so the key lookup gets the type it expects.
        /// For example, id 42 with a long key is passed as 42L. With an int key, or an unknown or
        /// composite key, it is passed as int.
        /// </summary>
        public T FindById(int id, IDbContext context)
        {
            return PrimaryKeyType(context) == typeof(long)
                ? base.FindById(new object[] { (long)id }, context)
                : base.FindById(new object[] { id }, context);
        }

        /// <summary>
        /// A null id returns default without touching the database. When the key type is not int,
        /// including an unknown or composite key, the value is passed as a long.
        /// </summary>
        public T FindById(long? id, IDbContext context)
        {
            if (!id.HasValue) return default;

            if (PrimaryKeyType(context) == typeof(int))
            {
                // An id outside the Int32 range cannot match an Int32 key, so answer "not found"
                // without a query instead of wrapping it onto a different row.
                long idValue = id.Value;
                // For example, 3000000000 against an int key returns null here, while 5 is cast to
                // int and looked up.
                if (idValue < int.MinValue || idValue > int.MaxValue) return default;

                return base.FindById(new object[] { (int)id.Value }, context);
            }

            return base.FindById(new object[] { id.Value }, context);
        }

        // The declared type of a single-column primary key, or null when the model has no primary
        // key or a composite one — in which case no scalar overload applies.
        private static Type PrimaryKeyType(IDbContext context)
        {
            // The result is null when the context is not a DbContext, when T is not in the model,
            // or when T has no primary key; each step guards with ?. so no exception is raised.
            var properties = (context as DbContext)?.Model.FindEntityType(typeof(T))?.FindPrimaryKey()?.Properties;
            if (properties is not { Count: 1 }) return null;

            // A nullable key such as long? is unwrapped to long, so the type checks in the
            // FindById overloads still match.
            return Nullable.GetUnderlyingType(properties[0].ClrType) ?? properties[0].ClrType;
        }

        public T FindById(string id, IDbContext context)
        {
            return base.FindById(new object[] { id }, context);
        }

        public T UpdateAndSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = Update(entity, ctm.Context);
            ctm.Context.SaveChanges();
            return result;
        }

        /// <summary>
        /// All entities are queued through UpdateNoSave on the same ctm.Context and then written
        /// with a single SaveChanges. An empty list still calls SaveChanges, which has nothing to
        /// write.
        /// </summary>
        public void UpdateAndSaveMultiple(List<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            foreach (var entity in entities)
            {
                UpdateNoSave(entity, ctm.Context);
            }
            ctm.Context.SaveChanges();
        }

        /// <summary>
        /// Each entity goes through the base AddOrUpdate on one context, and a single SaveChanges
        /// at the end commits all of them together.
        /// </summary>
        public void AddOrUpdateAndSave(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            foreach (var entity in entities)
            {
                AddOrUpdate(entity, ctm.Context);
            }
            ctm.Context.SaveChanges();
        }
        
        public T AddOrUpdateAndSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var result = AddOrUpdate(entity, ctm.Context);
            ctm.Context.SaveChanges();
            return result;
        }

        /// <summary>
        /// Nothing is saved here; the deletions wait in the change tracker of ctm.Context until
        /// some later SaveChanges on that context.
        /// </summary>
        public void RemoveMultiple(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var items = entities.ToList();
            foreach (var item in items)
            {
                // Attach makes the context track instances it did not load, so RemoveRange can
                // mark them Deleted instead of working on untracked objects.
                ctm.Context.Set<T>().Attach(item);
            }
            ctm.Context.Set<T>().RemoveRange(items);
        }

        public int RemoveAndSaveMultiple(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var items = entities.ToList();
            foreach (var item in items)
            {
                ctm.Context.Set<T>().Attach(item);
            }
            ctm.Context.Set<T>().RemoveRange(items);
            // The count comes from the save result's Changes list, counting only entries whose
            // state is ChangeState.Changed.
            return ctm.Context.SaveChanges().Changes.Count(c => c.State == ChangeState.Changed);
        }

        public void RemoveAllAndSave(IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // ExecuteDelete removes every row of T's table in one statement, immediately and
            // without SaveChanges; tracked instances stay in memory.
            ctm.Context.Set<T>().ExecuteDelete();
        }
        
        public T UpdateNoSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // Edit comes from the toolkit's context interface; no SaveChanges follows, so the
            // change stays pending in the context.
            var result = ctm.Context.Edit(entity);
            return result;
        }

        public T AddNoSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // Add only marks the entity as Added; it reaches the database on the next SaveChanges
            // of that context.
            var result = ctm.Context.Set<T>().Add(entity);
            return result.Entity;
        }

        public T RemoveNoSave(T entity, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            ctm.Context.Set<T>().Attach(entity);
            var result = ctm.Context.Set<T>().Remove(entity);
            return result.Entity;
        }

        public IEnumerable<T> FindByAsEnumerable(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory,context);
            // ToList runs the query while ctm is still in scope; a deferred query would otherwise
            // be enumerated after ctm is disposed.
            return ctm.Context.Set<T>().Where(predicate).ToList();
        }

        public virtual int RemoveBy(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // Deletes matching rows in one statement without loading them and returns the
            // database's row count.
            return ctm.Context.Set<T>().Where(predicate).ExecuteDelete();
        }

        public int BulkInsertAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false, bool useIdProperty = false, List<int> insertedIds = null, List<string> ignoreColumns = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var sqlCommands = _sqlCommandBuilder.BuildInsertCommands(entities, ctm, useIdProperty, ignoreColumns);
            // returnIds is passed as true, but ids are read only when insertedIds is not null.
            // Otherwise each insert runs as a non-query and its row count is summed.
            return ExecuteCommands(sqlCommands, throwOnException, returnIds: true, insertedIds, "bulk insert");
        }

        public async Task<int> BulkInsertAndSaveAsync(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // useIdProperty is fixed to false here, and no ignore list or insertedIds can be
            // passed, unlike in the synchronous overload.
            var sqlCommands = _sqlCommandBuilder.BuildInsertCommands(entities, ctm, false);
            return await ExecuteCommandsAsync(sqlCommands, "bulk insert");
        }

        public int BulkUpdateAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false, List<string> ignoreColumns = null)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var sqlCommands = _sqlCommandBuilder.BuildUpdateCommands(entities, ctm, ignoreColumns);
            return ExecuteCommands(sqlCommands, throwOnException, operation: "bulk update");
        }

        public async Task<int> BulkUpdateAndSaveAsync(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var sqlCommands = _sqlCommandBuilder.BuildUpdateCommands(entities, ctm);
            return await ExecuteCommandsAsync(sqlCommands, "bulk update");
        }

        public int BulkDeleteAndSave(IEnumerable<T> entities, IDbContext context, bool throwOnException = false)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            var sqlCommands = _sqlCommandBuilder.BuildDeleteCommands(entities, ctm);
            return ExecuteCommands(sqlCommands, throwOnException, operation: "bulk delete");
        }

        public async Task<int> BulkDeleteAndSaveAsync(IEnumerable<T> entities, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // The entities are listed once so the emptiness check and the builder see the same
            // items; an empty input returns 0 without opening a connection.
            var items = entities.ToList();
            if (!items.Any()) return 0;
            var sqlCommands = _sqlCommandBuilder.BuildDeleteCommands(items, ctm);
            return await ExecuteCommandsAsync(sqlCommands, "bulk delete");
        }

        public async Task<T> FirstOrDefaultAsync(Expression<Func<T, bool>> predicate, IDbContext context)
        {
            using var ctm = new ContextManager(DbContextFactory, context);
            // The await keeps the query inside the using scope, so ctm lives until the row is
            // fetched.
            return await ctm.Context.Set<T>().Where(predicate).FirstOrDefaultAsync();
        }

        public IQueryable<T> GetQueryableAsNoTracking(IDbContext context)
        {
            // Uses the given context directly with no ContextManager, so a null context throws
            // here, and the context must stay open while the returned queryable is enumerated.
            return context.Set<T>().AsNoTracking();
        }

        public int Count(IDbContext context)
        {
            // With a context, the count runs on it directly; without one, a ContextManager built
            // from the factory alone supplies the context.
            if (context != null)
            {
                return context.Set<T>().Count();
            }
            using var ctm = new ContextManager(DbContextFactory);
            return ctm.Context.Set<T>().Count();
        }

        protected int ExecuteNonQuery(string query)
        {
            // The query text is sent as given, with no parameters, on a connection of its own.
            var sqlCommand = new SqlCommand(query);
            var result = ExecuteCommand(sqlCommand);
            return result;
        }

        protected Task<int> ExecuteNonQueryAsync(string query)
        {
            var sqlCommand = new SqlCommand(query);
            return ExecuteCommandAsync(sqlCommand);
        }

        protected int ExecuteCommand(SqlCommand cmd)
        {
            // The connection comes from DB.Instance.ConnectionString, not from any IDbContext, and
            // the using declaration disposes it when the method returns.
            using var sqlConnection = cmd.Connection = new SqlConnection(DB.Instance.ConnectionString);
            cmd.Connection.Open();
            return cmd.ExecuteNonQuery();
        }

        protected async Task<int> ExecuteCommandAsync(SqlCommand cmd)
        {
            using var sqlConnection = cmd.Connection = new SqlConnection(DB.Instance.ConnectionString);
            // The connection opens synchronously; only the execution is awaited.
            cmd.Connection.Open();
            return await cmd.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Runs all commands on one shared connection, adding up rows affected. A failed command is
        /// logged and counted, and the loop moves on to the next one. The loop stops early only if
        /// throwOnException rethrows or the failure is a command timeout.
        /// </summary>
        protected int ExecuteCommands(IEnumerable<SqlCommand> sqlCommands, bool throwOnException = false, bool returnIds = false, List<int> insertedIds = null, string operation = "command")
        {
            int affectedRowCount = 0;
            int failedCommandCount = 0;
            int attemptedCommandCount = 0;
            bool abandonedRemainingCommands = false;

            using var sqlConnection = new SqlConnection(DB.Instance.ConnectionString);
            sqlConnection.Open();

            foreach (var sqlCommand in sqlCommands)
            {
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandTimeout = BulkCommandTimeoutInSeconds;
                attemptedCommandCount++;

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // In id mode each row the command returns contributes its first column as an
                    // int id, and the rows affected are the ids added. For example, a command
                    // returning 3 rows adds 3 ids and 3 to the total.
                    if (returnIds && insertedIds != null)
                    {
                        var before = insertedIds.Count;
                        using var reader = sqlCommand.ExecuteReader();
                        while (reader.Read())
                        {
                            insertedIds.Add(reader.GetInt32(0));
                        }
                        affectedRowCount += insertedIds.Count - before;
                    }
                    else
                    {
                        affectedRowCount += sqlCommand.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    failedCommandCount++;
                    Logger.Error(DescribeFailedCommand(operation, sqlCommand, stopwatch.ElapsedMilliseconds), ex);
                    if (throwOnException)
                        throw;
                    // After a command timeout the remaining commands are not run.
                    if (IsCommandTimeout(ex))
                    {
                        abandonedRemainingCommands = true;
                        break;
                    }
                }
            }

            // The summary is logged only when something went wrong; a run without failures logs
            // nothing.
            if (failedCommandCount > 0 || abandonedRemainingCommands)
            {
                Logger.Error(DescribeIncompleteSave(operation, affectedRowCount, attemptedCommandCount,
                    failedCommandCount, abandonedRemainingCommands));
            }

            return affectedRowCount;
        }

        internal static string DescribeIncompleteSave(string operation, int affectedRowCount, int attemptedCommandCount, int failedCommandCount, bool abandonedRemainingCommands)
        {
            var reason = abandonedRemainingCommands ? "; the batch was abandoned after a command timed out" : string.Empty;
            // Example output: "bulk delete on Order was incomplete: 10 rows affected, 4 statements
            // attempted, 1 failed." The abandonment clause is added before the period only after a
            // timeout.
            return $"{operation} on {typeof(T).Name} was incomplete: {affectedRowCount} rows affected, {attemptedCommandCount} statements attempted, {failedCommandCount} failed{reason}" + ".";
        }

        /// <summary>
        /// Unlike ExecuteCommands, any failure is logged and rethrown at once, so no partial count
        /// is returned. Commands that already ran are not undone by this method.
        /// </summary>
        protected async Task<int> ExecuteCommandsAsync(IEnumerable<SqlCommand> sqlCommands, string operation = "command")
        {
            int commandAffectedRowCount = 0;

            using var sqlConnection = new SqlConnection(DB.Instance.ConnectionString);
            await sqlConnection.OpenAsync();

            foreach (var sqlCommand in sqlCommands)
            {
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandTimeout = BulkCommandTimeoutInSeconds;

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    commandAffectedRowCount += await sqlCommand.ExecuteNonQueryAsync();
                }
                catch (Exception ex)
                {
                    Logger.Error(DescribeFailedCommand(operation, sqlCommand, stopwatch.ElapsedMilliseconds), ex);
                    throw;
                }
            }

            return commandAffectedRowCount;
        }

        // True when SQL Server aborted the statement on its own command timeout.
        internal static bool IsCommandTimeout(Exception ex)
            => ex is SqlException sql && sql.Errors.Cast<SqlError>().Any(e => e.Number == -2);

        /// <summary>
        /// CommandText is cut to its first 200 characters with "..." appended; a 350-character
        /// statement logs 200 characters plus the marker. A null text is logged as empty.
        /// </summary>
        internal static string DescribeFailedCommand(string operation, SqlCommand sqlCommand, long elapsedMilliseconds)
        {
            var text = sqlCommand.CommandText ?? string.Empty;
            var sql = text.Length > 200 ? text[..200] + "..." : text;
            return $"{operation} on {typeof(T).Name} ({sqlCommand.Parameters.Count} parameters) failed after {elapsedMilliseconds} ms (command timeout {sqlCommand.CommandTimeout}s). SQL: {sql}";
        }
    }
}

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// A unit of work over the database. It is meant to be implemented by an EF Core DbContext
    /// (<c>class X : DbContext, IDbContext</c>): the DbContext itself provides Set, Database,
    /// ChangeTracker, Entry and Dispose, and the members with a body below work on it; callers may cast
    /// an IDbContext to DbContext.
    /// </summary>
    public interface IDbContext : IDisposable
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        DatabaseFacade Database { get; }

        ChangeTracker ChangeTracker { get; }

        EntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;

        /// <summary>
        /// Saves all pending changes and reports which entities were written.
        /// </summary>
        ChangeSet SaveChanges()
        {
            var changes = PendingChanges();
            ((DbContext)this).SaveChanges();
            return new ChangeSet(changes);
        }

        /// <summary>
        /// Saves with the given command timeout (seconds); the context's own timeout is restored after.
        /// </summary>
        ChangeSet SaveChanges(int commandTimeout)
        {
            var previous = Database.GetCommandTimeout();
            Database.SetCommandTimeout(commandTimeout);
            try
            {
                return SaveChanges();
            }
            finally
            {
                Database.SetCommandTimeout(previous);
            }
        }

        async Task<ChangeSet> SaveChangesAsync()
        {
            var changes = PendingChanges();
            await ((DbContext)this).SaveChangesAsync();
            return new ChangeSet(changes);
        }

        /// <summary>
        /// Marks an entity the context does not track yet as changed (as new when its key is not set),
        /// so the next save writes it; a tracked entity is left to change detection.
        /// </summary>
        TEntity Edit<TEntity>(TEntity entity) where TEntity : class
        {
            if (Entry(entity).State == EntityState.Detached)
                Set<TEntity>().Update(entity);
            return entity;
        }

        /// <summary>
        /// Marks the entity as deleted (attaching it first when it is not tracked); the next save
        /// deletes it.
        /// </summary>
        void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Set<TEntity>().Remove(entity);
        }

        /// <summary>
        /// Undoes the tracked changes in memory: new entities are no longer tracked, changed ones get
        /// their original values back and deleted ones are kept. Nothing is sent to the database.
        /// </summary>
        void RevertPendingChanges()
        {
            foreach (var entry in ChangeTracker.Entries().ToList())
            {
                switch (entry.State)
                {
                    case EntityState.Added:
                        entry.State = EntityState.Detached;
                        break;
                    case EntityState.Modified:
                        entry.CurrentValues.SetValues(entry.OriginalValues);
                        entry.State = EntityState.Unchanged;
                        break;
                    case EntityState.Deleted:
                        entry.State = EntityState.Unchanged;
                        break;
                }
            }
        }

        /// <summary>
        /// The timeout (seconds) of the commands this context sends from now on.
        /// </summary>
        void SetCommandTimeout(int commandTimeout)
        {
            Database.SetCommandTimeout(commandTimeout);
        }

        private List<Change> PendingChanges()
        {
            var changes = new List<Change>();
            foreach (var entry in ChangeTracker.Entries())
            {
                switch (entry.State)
                {
                    case EntityState.Added:
                        changes.Add(new Change(entry.Entity, ChangeState.Added));
                        break;
                    case EntityState.Modified:
                        changes.Add(new Change(entry.Entity, ChangeState.Changed));
                        break;
                    case EntityState.Deleted:
                        changes.Add(new Change(entry.Entity, ChangeState.Deleted));
                        break;
                }
            }
            return changes;
        }
    }
}

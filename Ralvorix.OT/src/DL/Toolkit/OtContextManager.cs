/*
 * Wraps an IOtDbContext for the length of a using block: it either borrows a context the caller
 * already holds or creates one from the factory, and disposes only contexts it created, so nested
 * repository calls can share one unit of work. The other methods forward saving and transactions
 * to that context and, by casting it to DbContext, switch off change detection or roll tracked
 * entities back in memory.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using Ralvorix.OT.DL.Interfaces;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace Ralvorix.OT.DL.Toolkit
{
    internal class OtContextManager : IDisposable
    {
        public OtContextManager(
            IOtDbContextFactory contextFactory,
            IOtDbContext context = null,
            IDbConnection dbConnection = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = ""
        )
        {
            if (contextFactory == null)
            {
                throw new ArgumentNullException(nameof(contextFactory));
            }

            // Ownership is fixed here: a passed-in context is never disposed by this manager, and
            // when one is given any dbConnection argument is ignored.
            IsContextOwner = context == null;
            // The caller's line, member and file are passed to the factory only on the path
            // without a connection.
            Context = context ?? (dbConnection == null
                ? contextFactory.Create(sourceLineNumber, memberName, sourceFilePath)
                : contextFactory.Create(dbConnection));
        }

        public IOtDbContext Context { get; }
        public bool IsContextOwner { get; }

        public void Dispose()
        {
            if (!IsContextOwner || Context == null)
            {
                return;
            }

            Context.Dispose();
        }

        public ChangeSet SaveChanges()
        {
            return Context.SaveChanges();
        }

        public ChangeSet SaveChanges(int commandTimeout)
        {
            return Context.SaveChanges(commandTimeout);
        }

        public async Task<ChangeSet> SaveChangesAsync()
        {
            return await Context.SaveChangesAsync();
        }

        public IDbContextTransaction BeginTransaction()
        {
            // The cast assumes the context is a DbContext; any other IOtDbContext implementation
            // throws InvalidCastException.
            return ((DbContext) Context).Database.BeginTransaction();
        }

        public void DisableChangeDetection()
        {
            ((DbContext) Context).ChangeTracker.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// Undoes unsaved changes in memory only: added entities are detached, modified ones get
        /// their original values back, and deleted ones return to Unchanged; nothing is sent to the
        /// database.
        /// </summary>
        public void RevertPendingChanges()
        {
            foreach (var dbEntityEntry in ((DbContext) Context).ChangeTracker.Entries())
            {
                switch (dbEntityEntry.State)
                {
                    case EntityState.Added:
                        dbEntityEntry.State = EntityState.Detached;
                        break;
                    case EntityState.Modified:
                        dbEntityEntry.CurrentValues.SetValues(dbEntityEntry.OriginalValues);
                        dbEntityEntry.State = EntityState.Unchanged;
                        break;
                    case EntityState.Deleted:
                        dbEntityEntry.State = EntityState.Modified;
                        dbEntityEntry.State = EntityState.Unchanged;
                        break;
                }
            }
        }
    }
}

using System.Data;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace Ralvorix.EF.Toolkit
{
    /// <summary>
    /// Gives a method the caller's context, or a new one when the caller passed none; only a context
    /// it created itself is disposed with it, so nested repository calls can share one context.
    /// </summary>
    public class ContextManager : IContextManager
    {
        public ContextManager(
            IDbContextFactory contextFactory,
            IDbContext context = null,
            IDbConnection dbConnection = null,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "")
        {
            if (contextFactory == null)
                throw new ArgumentNullException(nameof(contextFactory));

            IsContextOwner = context == null;
            // An existing context beats a given connection, which beats a new connection.
            Context = context ?? (dbConnection == null
                ? contextFactory.Create(sourceLineNumber, memberName, sourceFilePath)
                : contextFactory.Create(dbConnection, sourceLineNumber, memberName, sourceFilePath));
        }

        /// <summary>
        /// As above, with an EF Core command timeout (seconds) for the commands run through this manager; a
        /// caller's context gets its previous timeout back on Dispose. <paramref name="source"/>, when given,
        /// names the caller to the factory in place of the calling member.
        /// </summary>
        public ContextManager(
            IDbContextFactory contextFactory,
            IDbContext context,
            int commandTimeout,
            string source = null,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "")
            : this(contextFactory, context, null, sourceLineNumber, source ?? memberName, sourceFilePath)
        {
            previousCommandTimeout = Context.Database.GetCommandTimeout();
            Context.SetCommandTimeout(commandTimeout);
            commandTimeoutSet = true;
        }

        private readonly int? previousCommandTimeout;
        private readonly bool commandTimeoutSet;

        public IDbContext Context { get; }

        public bool IsContextOwner { get; }

        public ChangeSet SaveChanges()
        {
            return Context.SaveChanges();
        }

        public ChangeSet SaveChanges(int commandTimeout)
        {
            return Context.SaveChanges(commandTimeout);
        }

        public Task<ChangeSet> SaveChangesAsync()
        {
            return Context.SaveChangesAsync();
        }

        /// <summary>
        /// Stops automatic change detection on the context (for bulk reads and inserts); changes made
        /// afterwards are found only where the context is told about them.
        /// </summary>
        public void DisableChangeDetection()
        {
            Context.ChangeTracker.AutoDetectChangesEnabled = false;
        }

        public void RevertPendingChanges()
        {
            Context.RevertPendingChanges();
        }

        public void Dispose()
        {
            if (IsContextOwner)
                Context?.Dispose();
            else if (commandTimeoutSet)
                Context.Database.SetCommandTimeout(previousCommandTimeout);
        }
    }
}

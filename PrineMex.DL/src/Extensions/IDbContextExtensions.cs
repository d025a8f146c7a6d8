using Ralvorix.EF.Toolkit;
using PrineMex.DL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Data;
using System.Threading.Tasks;

namespace PrineMex.DL.Extensions
{
    public static class IDbContextExtensions
    {

        public static void ClearChangeTracking(this IDbContext context)
        {
            // Only a DatabaseContext exposes a change tracker here; any other IDbContext is
            // returned unchanged.
            if (!(context is DatabaseContext dbContext))
                return;
            // Detaching every entry means later queries reload records instead of reusing tracked
            // instances.
            foreach (EntityEntry entry in dbContext.ChangeTracker.Entries())
                entry.State = EntityState.Detached;
        }

        /// <summary>
        /// Saves all changes made in this context to the underlying database and clears all changetracking information in this context.
        /// </summary>
        /// <returns>The set of changes written to the database.</returns>
        public static ChangeSet SaveAndClear(
          this IDbContext context)
        {
            // Tracking is cleared only after saving succeeds; if SaveChanges throws, pending
            // changes stay tracked and can be retried.
            ChangeSet result = context.SaveChanges();
            context.ClearChangeTracking();
            return result;
        }

        /// <summary>
        /// Saves all changes made in this context to the underlying database and clears all changetracking information in this context.
        /// </summary>
        /// <returns>The set of changes written to the database.</returns>
        public static async Task<ChangeSet> SaveAndClearAsync(
          this IDbContext context)
        {
            // Clearing waits for the save to finish, so no entry is detached while still being
            // written.
            ChangeSet changeSet = await context.SaveChangesAsync();
            context.ClearChangeTracking();
            return changeSet;
        }

    }
}

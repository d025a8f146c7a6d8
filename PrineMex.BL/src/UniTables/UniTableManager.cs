using Ralvorix.EF.Toolkit;
using PrineMex.IBL.UniTables;
using PrineMex.Logging;
using System;
using System.Collections.Generic;

namespace PrineMex.BL.UniTables;

/// <summary>
/// Runs every registered cleanup manager in order against the same context.
/// </summary>
[System.CLSCompliant(false)]
public class UniTableManager : IUniTableManager
{
    private readonly IEnumerable<IUniCleanupManager> cleanupManagers;

    public UniTableManager(IEnumerable<IUniCleanupManager> cleanupManagers)
    {
        this.cleanupManagers = cleanupManagers;
    }

    /// <summary>
    /// Removes all duplicate rows older than a given number of days out of the uni tables
    /// and deletes all their relations out of existing tables
    /// </summary>
    public void CleanUpUniTables(int numberOfDays, IDbContext dbContext)
    {
        // Any exception ends the cleanup and is only logged, never rethrown, so managers after a
        // failing one do not run in that pass.
        try
        {
            Logger.Info("Starting Software_Uni Cleanup");

            foreach (var mgr in this.cleanupManagers)
            {
                // An empty set of managers only logs the start and finish messages.
                mgr.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
            }

            Logger.Info("Finishing Software_Uni Cleanup");
        }
        catch (Exception ex)
        {
            Logger.Error("Error while deleting and saving UniId entries, exception: " + ex.Message, ex);
        }
    }
}

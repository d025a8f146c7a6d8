/*
 * Runs an async action, retrying it after a pause when it fails with a deadlock, up to three
 * attempts in total.
 */
using Microsoft.Data.SqlClient;

namespace PrineMex.Syncer.RegularSync.ChangeTracking;

internal static class DeadlockRetry
{
    internal const int MaxAttempts = 3;

    private const int SqlServerDeadlockVictim = 1205;

    internal static async Task ExecuteAsync(Func<Task> action,
        Func<Exception, bool>? isDeadlock = null,
        Func<int, TimeSpan>? delay = null)
    {
        isDeadlock ??= static e => e is SqlException sqlEx && sqlEx.Number == SqlServerDeadlockVictim;
        // Linear backoff: 200 ms after the first failure, 400 ms after the second.
        delay ??= static attempt => TimeSpan.FromMilliseconds(200 * attempt);

        // Non-deadlock errors, and a deadlock on the last attempt, pass the catch filter and
        // propagate unchanged.
        for (var attempt = 1;; attempt++)
        {
            try
            {
                await action();
                return;
            }
            catch (Exception ex) when (attempt < MaxAttempts && isDeadlock(ex))
            {
                await Task.Delay(delay(attempt));
            }
        }
    }
}

/*
 * Names a context and asynchronously reads change-tracking records for a connection string and
 * current date, bounded by a limit.
 */
using PrineMex.Syncer.RegularSync.ChangeTracking;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.Syncer.RegularSync.SendPolicies;

internal interface IContextSendPolicy
{
    Task<IList<ChangeTrackingRecord>> GetEntitiesChangesAsync(string connectionString, DateTime currentDate, int limit);
    string Context { get; }
}

/*
 * Declares records of network discovery migration history with retry tracking. Entries are added,
 * read while unsent within a retry cap, then either marked as sent or have their retry count
 * raised.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.Lec;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Lec;

public interface INetworkDiscoveryMigrationHistoryRepository : IRepositoryBase<NetworkDiscoveryMigrationHistory>
{
    void AddMigrationHistory(Guid migrationId, string description, string status, string hostname, int progress, IDbContext context);

    /// <summary>
    /// maxRetries caps which entries come back, so entries that have failed too often can be left
    /// out.
    /// </summary>
    IEnumerable<NetworkDiscoveryMigrationHistory> GetUnsentHistoryEntries(int maxRetries, IDbContext context);

    void MarkHistoryAsSent(int historyId, IDbContext context);

    void IncrementRetryCount(int historyId, IDbContext context);
}

/*
 * Records migration progress entries stamped with a database-side time and tracks whether each has
 * been sent to the cloud. A sender reads unsent entries that are below a retry limit, oldest
 * first. It then either flags each one as sent or adds one to its retry count, and that count is
 * what finally drops a failing entry from later reads.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Lec;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Lec
{
    public class NetworkDiscoveryMigrationHistoryRepository : RepositoryBase<NetworkDiscoveryMigrationHistory>, INetworkDiscoveryMigrationHistoryRepository
    {
        private IDateTimeService dateTimeService;

        public NetworkDiscoveryMigrationHistoryRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
            : base(dbContextFactory)
        {
            this.dateTimeService = dateTimeService;
        }

        public void AddMigrationHistory(Guid migrationId, string description, string status, string hostname, int progress, IDbContext context)
        {
            var entry = new NetworkDiscoveryMigrationHistory
            {
                NetworkDiscoveryMigrationId = migrationId,
                Description = description,
                Status = status,
                Progress = progress,
                Timestamp = dateTimeService.GetDatabaseDateTime(),
                HostName = hostname
            };
            AddAndSave(entry, context);
        }

        public IEnumerable<NetworkDiscoveryMigrationHistory> GetUnsentHistoryEntries(int maxRetries, IDbContext context)
        {
            // An entry stays eligible until it is flagged as sent or its retry count reaches
            // maxRetries: with maxRetries 3, counts 0, 1 and 2 are returned and 3 is not.
            return FindBy(x => !x.SentToCloud && x.SentRetryCount < maxRetries, context)
                .OrderBy(x => x.Timestamp);
        }

        public void MarkHistoryAsSent(int historyId, IDbContext context)
        {
            var entry = FindBy(x => x.NetworkDiscoveryMigrationHistoryId == historyId, context).FirstOrDefault();
            // An id with no matching row is ignored without raising an error.
            if (entry != null)
            {
                entry.SentToCloud = true;
                UpdateAndSave(entry, context);
            }
        }

        public void IncrementRetryCount(int historyId, IDbContext context)
        {
            var entry = FindBy(x => x.NetworkDiscoveryMigrationHistoryId == historyId, context).FirstOrDefault();
            if (entry != null)
            {
                // Each failed send adds one here, which caps how many times an entry is offered
                // again.
                entry.SentRetryCount++;
                UpdateAndSave(entry, context);
            }
        }
    }
}

/*
 * Holds an in-memory list of all asset states, reloaded only when the caller passes a last-update
 * stamp that differs from the stored one. Because the stamp starts at DateTime.MinValue, the first
 * call with any other value, including null, triggers a load. Update swaps in a whole new list
 * under a lock, so a reference returned earlier keeps the old snapshot.
 */
using System;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using System.Collections.Generic;

namespace PrineMex.BL.DatabaseCache
{
    public class AssetStateCache
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAssetStateRepository assetStateRepository;
        private readonly object lockObject = new object();

        private DateTime? lastUpdate = DateTime.MinValue;
        private List<AssetState> cachedItems = new List<AssetState>();

        public AssetStateCache(IDbContextFactory dbContextFactory, IAssetStateRepository assetStateRepository)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.assetStateRepository = assetStateRepository ?? throw new ArgumentNullException(nameof(assetStateRepository));
        }

        public void Update(IDbConnection connection, DateTime? lastUpdate)
        {
            lock (lockObject)
            {
                // Equal stamps mean the data is unchanged, so the database is not queried.
                if (this.lastUpdate == lastUpdate)
                    return;

                cachedItems = ReloadCachedItems(connection);
                // The stamp is stored only after a successful reload, so a failed load is retried
                // on the next call.
                this.lastUpdate = lastUpdate;
            }
        }

        /// <summary>
        /// Returns the shared list without copying it or taking the lock. Until Update has loaded
        /// data, the list is empty.
        /// </summary>
        public virtual List<AssetState> GetCachedItems()
        {
            return cachedItems;
        }

        private List<AssetState> ReloadCachedItems(IDbConnection connection)
        {
            using (var context = dbContextFactory.Create(connection))
            {
                return assetStateRepository.GetAllAsNoTracking(context).ToList();
            }
        }
    }
}

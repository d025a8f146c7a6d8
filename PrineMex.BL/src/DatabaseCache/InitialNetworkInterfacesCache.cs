/*
 * Keeps this scan server's initial network interfaces in memory. Update reloads the list through a
 * new database context only when the stamp passed in differs from the one stored. The stamp starts
 * at DateTime.MinValue, so the first call with any other value loads the list. Reload keeps only
 * rows whose ScanServer matches this server, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IBL.DatabaseCache;

// ReSharper disable once CheckNamespace

namespace PrineMex.BL.DatabaseCache
{
    public class InitialNetworkInterfacesCache : IInitialNetworkInterfacesCache
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly ISystemInitialNetworkInterfaceRepository initialInterfaceRepository;
        private readonly IScanConfig scanConfig;

        private List<SystemInitialNetworkInterface> cachedItems;

        public DateTime? LastUpdate = DateTime.MinValue;

        private readonly object syncRoot = new object();

        public InitialNetworkInterfacesCache(IDbContextFactory dbContextFactory, ISystemInitialNetworkInterfaceRepository initialInterfaceRepository, IScanConfig scanConfig)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.initialInterfaceRepository = initialInterfaceRepository ?? throw new ArgumentNullException(nameof(initialInterfaceRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            cachedItems = new List<SystemInitialNetworkInterface>();
        }

        /// <summary>
        /// Under the lock, the list reference is swapped and never changed in place, so a caller of
        /// CachedItems keeps the list it got. A null stamp differs from MinValue and triggers a
        /// reload. A second null then matches the stored null and skips the reload.
        /// </summary>
        public void Update(DateTime? lastUpdate, IDbConnection connection = null)
        {
            lock (syncRoot)
            {
                if (LastUpdate == lastUpdate)
                {
                    return;
                }

                cachedItems = ReloadCachedItems(connection);
                LastUpdate = lastUpdate;
            }
        }

        public List<SystemInitialNetworkInterface> CachedItems()
        {
            return cachedItems;
        }

        private List<SystemInitialNetworkInterface> ReloadCachedItems(IDbConnection connection)
        {
            // Uses the caller's connection when one is given. ToList runs before the context is
            // disposed.
            using (IDbContext context = connection == null
                       ? dbContextFactory.Create()
                       : dbContextFactory.Create(connection))
            {
                // SameScanServer is a method group, so the server filter runs in memory on every
                // fetched row, not in the query.
                return initialInterfaceRepository.GetAllAsNoTracking(context)
                    .Where(SameScanServer)
                    .ToList();
            }
        }

        private bool SameScanServer(SystemInitialNetworkInterface p)
        {
            return string.Equals(p.ScanServer, scanConfig.ThisServer, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

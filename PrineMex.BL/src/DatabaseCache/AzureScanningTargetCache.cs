using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Caches the Azure scanning targets assigned to this server on top of ScanningTargetCache.
    /// Each reload queries the repository for the server named in the scan configuration and copies
    /// the result into a new list.
    /// </summary>
    public class AzureScanningTargetCache : ScanningTargetCache<AzureScanningTarget>
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAzureScanningTargetRepository azureScanningTargetRepository;
        private readonly IScanConfig scanConfig;

        public AzureScanningTargetCache(IDbContextFactory dbContextFactory,
            IAzureScanningTargetRepository azureScanningTargetRepository, IScanConfig scanConfig)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.azureScanningTargetRepository = azureScanningTargetRepository ??
                                       throw new ArgumentNullException(nameof(azureScanningTargetRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Chooses the factory's own connection when none is given, or the caller's connection
        /// otherwise. ToList copies the query result while the context is still open, before the
        /// using block disposes it.
        /// </summary>
        protected override List<AzureScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            using (var context = connection == null
                ? dbContextFactory.Create()
                : dbContextFactory.Create(connection))
            {
                return azureScanningTargetRepository.GetByServerName(scanConfig.ThisServer, context).ToList();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.AzureAd;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Caches the Azure AD scanning targets assigned to this server, built on ScanningTargetCache.
    /// The dependencies are checked in the constructor. On a reload, the repository is queried for
    /// the server named in the scan configuration, through a short-lived context.
    /// </summary>
    public class AzureAdScanningTargetCache : ScanningTargetCache<AzureAdScanningTarget>
    {
        private readonly IScanConfig scanConfig;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAzureAdScanningTargetRepository azureAdScanningTargetRepository;

        public AzureAdScanningTargetCache(IAzureAdScanningTargetRepository azureAdScanningTargetRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.azureAdScanningTargetRepository = azureAdScanningTargetRepository ?? throw new ArgumentNullException(nameof(azureAdScanningTargetRepository));
        }

        /// <summary>
        /// Without a connection the factory builds its own context; with one, the context uses that
        /// connection. Either way, the context is disposed before the repository's list is returned
        /// to the base class.
        /// </summary>
        protected override List<AzureAdScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            using (var context = connection == null
                ? dbContextFactory.Create()
                : dbContextFactory.Create(connection))
            {
                return azureAdScanningTargetRepository.GetByServerName(scanConfig.ThisServer, context);
            }
        }
    }
}

/*
 * Loads the Intune scanning targets assigned to this server for the shared scanning-target cache.
 * It opens a context on the caller's connection when one is given, otherwise a fresh one, and asks
 * the repository for the targets whose server name matches this server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class IntuneScanningTargetCache : ScanningTargetCache<IntuneScanningTarget>
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IIntuneScanningTargetRepository intuneScanningTargetRepository;
        private readonly IScanConfig scanConfig;

        public IntuneScanningTargetCache(IDbContextFactory dbContextFactory, IIntuneScanningTargetRepository intuneScanningTargetRepository, IScanConfig scanConfig)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.intuneScanningTargetRepository = intuneScanningTargetRepository ?? throw new ArgumentNullException(nameof(intuneScanningTargetRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        protected override List<IntuneScanningTarget> ReloadCachedItems(System.Data.IDbConnection connection = null)
        {
            using (IDbContext context = connection == null
                       ? dbContextFactory.Create()
                       : dbContextFactory.Create(connection))
            {
                // ToList materializes the results while the context is still open; the using block
                // disposes the context right after.
                return intuneScanningTargetRepository.GetByServerName(scanConfig.ThisServer, context).ToList();
            }
        }
    }
}

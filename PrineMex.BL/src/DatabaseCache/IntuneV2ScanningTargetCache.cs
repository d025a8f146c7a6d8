/*
 * Supplies the Intune V2 scanning targets assigned to this server to the shared scanning-target
 * cache. It opens a context on the given connection or a new one, and returns the repository's
 * list for this server name as it stands.
 */
using System;
using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class IntuneV2ScanningTargetCache : ScanningTargetCache<IntuneV2ScanningTarget>
    {
        private readonly IScanConfig scanConfig;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IIntuneV2ScanningTargetRepository intuneV2ScanningTargetRepository;
        public IntuneV2ScanningTargetCache(IIntuneV2ScanningTargetRepository intuneV2ScanningTargetRepository, IDbContextFactory dbContextFactory, IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.intuneV2ScanningTargetRepository = intuneV2ScanningTargetRepository ?? throw new ArgumentNullException(nameof(intuneV2ScanningTargetRepository));
        }

        protected override List<IntuneV2ScanningTarget> ReloadCachedItems(System.Data.IDbConnection connection = null)
        {
            using (IDbContext context = connection == null
                ? dbContextFactory.Create()
                : dbContextFactory.Create(connection))
            {
                // The repository already returns a List, which is handed on without a copy before
                // the context is disposed.
                return intuneV2ScanningTargetRepository.GetByServerName(scanConfig.ThisServer, context);
            }
        }
    }
}

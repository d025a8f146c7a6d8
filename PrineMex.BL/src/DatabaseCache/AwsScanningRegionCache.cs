/*
 * Caches the AWS scanning regions assigned to this server, using the shared ScanningTargetCache
 * base class. On a reload, regions are read for the server named in the scan configuration,
 * through a context on either the given connection or the factory's default one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;

namespace PrineMex.BL.DatabaseCache
{
    public class AwsScanningRegionCache : ScanningTargetCache<AwsScanningRegion>
    {
        private readonly IDbContextFactory dbContextFactory;
        private readonly IAwsScanningRegionRepository awsScanningTargetRepository;
        private readonly IScanConfig scanConfig;

        public AwsScanningRegionCache(IDbContextFactory dbContextFactory,
            IAwsScanningRegionRepository awsScanningTargetRepository, IScanConfig scanConfig)
        {
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            this.awsScanningTargetRepository = awsScanningTargetRepository ??
                                       throw new ArgumentNullException(nameof(awsScanningTargetRepository));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// A null connection makes the factory create a context by itself. Otherwise the context
        /// runs on the caller's connection. The context is disposed once the list has been read, so
        /// the returned list does not depend on it.
        /// </summary>
        protected override List<AwsScanningRegion> ReloadCachedItems(IDbConnection connection = null)
        {
            using (var context = connection == null
                ? dbContextFactory.Create()
                : dbContextFactory.Create(connection))
            {
                return awsScanningTargetRepository.GetByServerName(scanConfig.ThisServer, context);
            }
        }
    }
}

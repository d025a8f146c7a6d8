/*
 * Provides the reload step for a ScanningTargetCache of AirWatch scanning targets. It builds a
 * database context, either new or on a caller's connection, and asks the repository for targets by
 * this server's configured name.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class AirWatchScanningTargetCache : ScanningTargetCache<AirWatchScanningTarget>
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IAirWatchScanningTargetRepository _airWatchScanningTargetRepository;
        private readonly IScanConfig _scanConfig;

        public AirWatchScanningTargetCache(IDbContextFactory dbContextFactory, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IScanConfig scanConfig)
        {
            // Every dependency is checked here, so a null fails at construction rather than at the
            // first reload.
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _airWatchScanningTargetRepository = airWatchScanningTargetRepository ?? throw new ArgumentNullException(nameof(airWatchScanningTargetRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Passing a connection builds the context on it; with null, the factory's parameterless
        /// Create is used instead.
        /// </summary>
        protected override List<AirWatchScanningTarget> ReloadCachedItems(IDbConnection connection = null)
        {
            // The using declaration disposes the context when the method returns, which is why the
            // next line materializes the results with ToList first.
            using var dbContext = connection == null ? _dbContextFactory.Create() : _dbContextFactory.Create(connection);
            return _airWatchScanningTargetRepository.GetByServerName(_scanConfig.ThisServer, dbContext).ToList();
        }
    }
}

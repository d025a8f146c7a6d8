/*
 * Reads AWS scanning regions, either all those tied to a server name or the one whose related
 * region record has a given code. Both queries eagerly load the related Region, and the server
 * query also loads the scan schedule.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AwsScanningRegionRepository : RepositoryBase<AwsScanningRegion>, IAwsScanningRegionRepository
    {
        public AwsScanningRegionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AwsScanningRegion> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // AsSingleQuery fetches the target and both included navigations in one joined SQL
                // statement rather than one query per Include.
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(target => target.ScanSchedule)
                    .Include(target => target.Region)
                    .Where(target => target.ServerName == serverName)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns null when no region has the given code; the filter on Region.Code is translated
        /// into a join in SQL, not evaluated in memory.
        /// </summary>
        public AwsScanningRegion GetScanningRegionByRegionCode(string regionCode, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(target => target.Region)
                    .FirstOrDefault(target => target.Region.Code == regionCode);
            }
        }
    }
}

/*
 * Returns the Azure scanning targets for a server, matching the name case-insensitively and
 * eagerly loading each target's scan schedule and filter objects.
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
    public class AzureScanningTargetRepository : RepositoryBase<AzureScanningTarget>, IAzureScanningTargetRepository
    {
        public AzureScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AzureScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            // The argument is lowered once in memory, and the column is lowered in SQL, so
            // "Scan-01" matches a stored "SCAN-01"; a null serverName throws here before any query
            // runs.
            var lowerServerName = serverName.ToLowerInvariant();
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(target => target.ScanSchedule)
                    .Include(target => target.FiltersAsObject)
                    .Where(target => target.ServerName.ToLower() == lowerServerName)
                    .ToList();
            }
        }
    }
}

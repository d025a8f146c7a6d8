/*
 * Lists the ChromeOS scanning targets registered under one server name, each with its scan
 * schedule eagerly loaded.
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
    public class ChromeOsScanningTargetRepository : RepositoryBase<ChromeOsScanningTarget>, IChromeOsScanningTargetRepository
    {
        public ChromeOsScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<ChromeOsScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The name comparison is plain equality, so whether case differences match is left
                // to the database column's collation; ToList runs the query before the context
                // manager is disposed.
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(target => target.ScanSchedule)
                    .Where(target => target.ServerName == serverName)
                    .ToList();
            }
        }
    }
}

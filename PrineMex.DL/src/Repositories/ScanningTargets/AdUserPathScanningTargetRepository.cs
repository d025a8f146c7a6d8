using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    // The AD user path scanning targets (AdUserPathScanningTargetMap).
    public class AdUserPathScanningTargetRepository : RepositoryBase<AdUserPathScanningTarget>, IAdUserPathScanningTargetRepository
    {
        public AdUserPathScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AdUserPathScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).AsSingleQuery().Include(y => y.ScanningServer)
                    .Where(item => item.ServerName == serverName).ToList();
            }
        }

        public bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Any(item => item.ServerName == serverName && item.Scantarget == scanTarget && item.Netbiosdomain == netbiosDomain);
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    // The AD domain scanning targets (AdDomainScanningTargetMap).
    public class AdDomainScanningTargetRepository : RepositoryBase<AdDomainScanningTarget>, IAdDomainScanningTargetRepository
    {
        public AdDomainScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<AdDomainScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).AsSingleQuery().Include(y => y.ScanningServer)
                    .Where(item => item.ServerName == serverName).ToList();
            }
        }

        public bool GetTargetExists(string serverName, string DomainName, string netbiosName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Any(item => item.ServerName == serverName && item.Domainname == DomainName && item.Netbiosname == netbiosName);
            }
        }
    }
}

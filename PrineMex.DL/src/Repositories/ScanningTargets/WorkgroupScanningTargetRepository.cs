/*
 * Finds workgroup scanning targets by server name with their ScanningScanner loaded, or finds a
 * single target by workgroup and server name regardless of letter case. Each method opens a
 * ContextManager over the factory and the caller's context, and finishes its query before the
 * manager is disposed.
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
    public class WorkgroupScanningTargetRepository : RepositoryBase<WorkgroupScanningTarget>, IWorkgroupScanningTargetRepository
    {
        public WorkgroupScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<WorkgroupScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return (from item in GetDbSet(manager.Context).AsSingleQuery().Include(y => y.ScanningScanner)
                        where item.ServerName == serverName
                        select item).ToList();
            }
        }

        public WorkgroupScanningTarget FindBy(string workgroup, string servername, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                // Both sides are lowered, so workgroup "Sales" and server "SRV01" match a stored
                // "SALES" and "srv01". FirstOrDefault returns null when nothing matches and the
                // first row when several match, with no ordering applied. No navigation is
                // included here.
                return (from item in GetDbSet(manager.Context)
                        where item.Workgroup.ToLower() == workgroup.ToLower() && item.ServerName.ToLower() == servername.ToLower()
                        select item).FirstOrDefault();
            }
        }
    }
}

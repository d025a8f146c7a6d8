/*
 * Lists IP range scanning targets for one server name through a ContextManager built from the
 * factory and the caller's context, which is disposed when the method returns.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class IpRangeScanningTargetRepository : RepositoryBase<IpRangeScanningTarget>, IIpRangeScanningTargetRepository
{
    public IpRangeScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
    {
    }

    public List<IpRangeScanningTarget> GetByServerName(string serverName, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // Unlike the Intune and Office 365 repositories, this eagerly loads ScanningServer rather
        // than ScanSchedule; ToList runs the single query before disposal.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanningServer)
                .Where(x => x.ServerName == serverName)
                .ToList();
    }
}

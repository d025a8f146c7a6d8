/*
 * Lists Intune scanning targets whose ServerName equals the given name, with each target's
 * ScanSchedule eagerly loaded in one SQL query through AsSingleQuery.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class IntuneScanningTargetRepository : RepositoryBase<IntuneScanningTarget>, IIntuneScanningTargetRepository
{
    public IntuneScanningTargetRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
    {
    }

    public List<IntuneScanningTarget> GetByServerName(string serverName, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // ToList runs the query before the using declaration disposes the ContextManager at
        // return, so nothing deferred outlives it; a name with no match gives an empty list, not
        // null.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .Where(x => x.ServerName == serverName)
                .ToList();
    }
}

/*
 * Reads V2 Intune scanning targets either by server name as a list or by Id as a single entity,
 * loading ScanSchedule alongside in both cases; each method wraps the caller's context in its own
 * ContextManager, which is disposed on return.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class IntuneV2ScanningTargetRepository : RepositoryBase<IntuneV2ScanningTarget>, IIntuneV2ScanningTargetRepository
{
    public IntuneV2ScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
    {
    }

    public List<IntuneV2ScanningTarget> GetByServerName(string serverName, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // ToList materializes the results before disposal; no match gives an empty list.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .Where(x => x.ServerName == serverName)
                .ToList();
    }

    public IntuneV2ScanningTarget GetByTargetId(int targetId, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // FirstOrDefault returns null when no target has this Id, so callers must check the
        // result.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .FirstOrDefault(x => x.Id == targetId);
    }
}

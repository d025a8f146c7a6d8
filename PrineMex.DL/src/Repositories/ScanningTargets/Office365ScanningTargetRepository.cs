/*
 * Reads Office 365 scanning targets by server name or by Id, each with its ScanSchedule loaded in
 * the same SQL query through AsSingleQuery; both methods build a ContextManager from the factory
 * and the caller's context and release it when they return.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class Office365ScanningTargetRepository : RepositoryBase<Office365ScanningTarget>, IOffice365ScanningTargetRepository
{
    public Office365ScanningTargetRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
    {
    }

    public List<Office365ScanningTarget> GetByServerName(string serverName, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // ToList forces execution while the ContextManager is still alive; an unknown server name
        // yields an empty list.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .Where(x => x.ServerName == serverName)
                .ToList();
    }

    public Office365ScanningTarget GetByTargetId(int targetId, IDbContext context)
    {
        using var ctx = new ContextManager(DbContextFactory, context);
        // Returns null rather than throwing when the Id is absent, and takes at most one target.
        return GetDbSet(ctx.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .FirstOrDefault(x => x.Id == targetId);
    }
}

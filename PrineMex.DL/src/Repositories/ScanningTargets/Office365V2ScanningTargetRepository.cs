/*
 * Reads Office 365 V2 scanning targets by server name or by id, loading each target's scan
 * schedule in the same query. Both methods wrap the optional caller context in a context manager
 * that is disposed on return, so results are materialised first.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class Office365V2ScanningTargetRepository : RepositoryBase<Office365V2ScanningTarget>, IOffice365V2ScanningTargetRepository
{
    public Office365V2ScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<Office365V2ScanningTarget> GetByServerName(string serverName, IDbContext? context = null)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // Returns an empty list, not null, when no target has this server name.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(t => t.ScanSchedule)
            .Where(sys => sys.ServerName == serverName)
            .ToList();
    }

    /// <summary>
    /// Find ScanningTarget by id
    /// </summary>
    public Office365V2ScanningTarget? GetByTargetId(int targetId, IDbContext? context = null)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // Yields null when no row has this id.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(t => t.ScanSchedule)
            .FirstOrDefault(sys => sys.Id == targetId);
    }
}

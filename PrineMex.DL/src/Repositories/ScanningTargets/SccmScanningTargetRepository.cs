/*
 * Lists SCCM scanning targets whose server name matches regardless of letter case, with each
 * target's scan schedule loaded.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class SccmScanningTargetRepository : RepositoryBase<SccmScanningTarget>, ISccmScanningTargetRepository
{
    public SccmScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<SccmScanningTarget> GetByServerName(string serverName, IDbContext? context = null)
    {
        // Lowering the argument once with the invariant culture, and the column inside the query,
        // makes the match case-insensitive: "SRV01" finds a stored "srv01". A null name throws
        // here, before any context is opened.
        var lowerServerName = serverName.ToLowerInvariant();
        using var contextManager = new ContextManager(DbContextFactory, context);

        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(t => t.ScanSchedule)
            .Where(sys => sys.ServerName.ToLower() == lowerServerName)
            .ToList();
    }
}

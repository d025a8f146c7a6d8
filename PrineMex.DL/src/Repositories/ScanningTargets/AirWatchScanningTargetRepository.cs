using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

/// <summary>
/// The AirWatch scanning targets (the same lookup as the SCCM targets').
/// </summary>
public class AirWatchScanningTargetRepository : RepositoryBase<AirWatchScanningTarget>, IAirWatchScanningTargetRepository
{
    public AirWatchScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<AirWatchScanningTarget> GetByServerName(string serverName, IDbContext context)
    {
        var lowerServerName = serverName.ToLowerInvariant();
        using var contextManager = new ContextManager(DbContextFactory, context);

        return GetDbSet(contextManager.Context)
            .Include(t => t.ScanSchedule)
            .Where(t => t.ServerName.ToLower() == lowerServerName)
            .ToList();
    }
}

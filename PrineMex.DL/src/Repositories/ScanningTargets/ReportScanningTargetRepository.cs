/*
 * Lists report scanning targets for one server name, eagerly loading each target's system report
 * and scanning server.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class ReportScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>, IReportScanningTargetRepository
{
    public ReportScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext? context = null)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // AsSingleQuery fetches both included navigations in one SQL statement rather than split
        // queries. ToList runs it before the context manager is disposed, and an unmatched name
        // gives an empty list.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(t => t.SystemReport)
            .Include(t => t.ScanningServer)
            .Where(sys => sys.ServerName == serverName)
            .ToList();
    }
}

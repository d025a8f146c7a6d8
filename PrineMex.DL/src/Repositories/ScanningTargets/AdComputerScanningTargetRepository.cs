/*
 * Finds WindowsComputerBaseScanningTarget rows whose ServerName equals a given value, loading each
 * row's ScanningServer in the same SQL query; generic storage comes from RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class AdComputerScanningTargetRepository(IDbContextFactory dbContextFactory)
    : RepositoryBase<WindowsComputerBaseScanningTarget>(dbContextFactory), IAdComputerScanningTargetRepository
{
    /// <summary>
    /// A null serverName matches targets whose ServerName is null, since EF Core's default null
    /// semantics make the comparison IS NULL; no match yields an empty list.
    /// </summary>
    public List<WindowsComputerBaseScanningTarget> GetByServerName(string? serverName, IDbContext context)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(x => x.ScanningServer)
            .Where(x => x.ServerName == serverName).ToList();
    }
}

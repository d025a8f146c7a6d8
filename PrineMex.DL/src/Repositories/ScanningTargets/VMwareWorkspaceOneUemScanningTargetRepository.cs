/*
 * Lists VMware Workspace ONE UEM scanning targets for one server name, loading each target's scan
 * schedule in the same query.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets;

public class VMwareWorkspaceOneUemScanningTargetRepository : RepositoryBase<VMwareWorkspaceOneUemScanningTarget>, IVMwareWorkspaceOneUemScanningTargetRepository
{
    public VMwareWorkspaceOneUemScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    public List<VMwareWorkspaceOneUemScanningTarget> GetByServerName(string serverName, IDbContext? context = null)
    {
        using var contextManager = new ContextManager(DbContextFactory, context);

        // The name is compared as given, without the lowering used for SCCM targets. ToList runs
        // the query while the context manager is still alive.
        return GetDbSet(contextManager.Context)
            .AsSingleQuery()
            .Include(t => t.ScanSchedule)
            .Where(sys => sys.ServerName == serverName)
            .ToList();
    }
}

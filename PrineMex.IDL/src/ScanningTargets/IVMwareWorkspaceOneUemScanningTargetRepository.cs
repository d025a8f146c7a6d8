using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IVMwareWorkspaceOneUemScanningTargetRepository : IScanningTargetRepository<VMwareWorkspaceOneUemScanningTarget>
    {
        List<VMwareWorkspaceOneUemScanningTarget> GetByServerName(string serverName, IDbContext? context = null);
    }
}

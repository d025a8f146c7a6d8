using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAzureScanningTargetRepository : IScanningTargetRepository<AzureScanningTarget>
    {
        List<AzureScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}

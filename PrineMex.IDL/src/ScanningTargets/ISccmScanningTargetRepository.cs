using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface ISccmScanningTargetRepository : IScanningTargetRepository<SccmScanningTarget>
    {
        List<SccmScanningTarget> GetByServerName(string serverName, IDbContext? context = null);
    }
}

using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface ISccmScanningTargetRepository : IRepositoryBase<SccmScanningTarget>
    {
        List<SccmScanningTarget> GetByServerName(string serverName, IDbContext? context = null);
    }
}

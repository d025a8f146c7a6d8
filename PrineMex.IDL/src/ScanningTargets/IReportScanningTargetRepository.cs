using Ralvorix.EF.Toolkit;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IReportScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>
    {
        List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext? context = null);
    }
}

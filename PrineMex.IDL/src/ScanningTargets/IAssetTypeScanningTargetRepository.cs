using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAssetTypeScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>
    {
        List<AssetTypeScanningTarget> GetByServerName(string serverName, IDbContext context);
    }
}

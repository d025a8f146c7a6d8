using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.ScanningTargets
{
    public interface IAssetGroupScanningTargetRepository : IRepositoryBase<AssetTypeScanningTarget>
    {
    }
}

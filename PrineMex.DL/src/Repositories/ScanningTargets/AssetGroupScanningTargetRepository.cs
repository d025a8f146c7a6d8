/*
 * Repository of AssetTypeScanningTarget entities, served through
 * IAssetGroupScanningTargetRepository. It defines no queries, so all its behaviour comes from
 * RepositoryBase.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AssetGroupScanningTargetRepository : RepositoryBase<AssetTypeScanningTarget>, IAssetGroupScanningTargetRepository
    {
        public AssetGroupScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }
    }
}

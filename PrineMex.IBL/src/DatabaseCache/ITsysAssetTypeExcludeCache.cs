using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysAssetTypeExcludeCache : IDataCache<int, ITsysAssetTypeExcludeCachedRow>
    {
    }
}

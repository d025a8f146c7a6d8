using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysAssetTypeExcludeCachedRow : ICachedData<int>
    {
    }
}

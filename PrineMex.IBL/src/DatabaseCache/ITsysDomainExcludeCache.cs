using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysDomainExcludeCache : IDataCache<string, ITsysDomainExcludeCachedRow>
    {
    }
}

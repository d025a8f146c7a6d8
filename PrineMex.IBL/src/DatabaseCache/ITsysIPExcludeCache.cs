using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysIPExcludeCache : IDataCache<string, ITsysIPExcludeCachedRow>
    {
    }
}

using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysMacBlacklistCache : IDataCache<int, ITsysMacBlacklistCachedRow>
    {
    }
}

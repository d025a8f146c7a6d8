using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysDomainExcludeCachedRow : ICachedData<string>
    {
    }
}

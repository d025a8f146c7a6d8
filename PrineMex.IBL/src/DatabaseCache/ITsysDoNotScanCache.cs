using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysDoNotScanCache : IDataCache<string, ITsysDoNotScanCachedRow>
    {
    }
}

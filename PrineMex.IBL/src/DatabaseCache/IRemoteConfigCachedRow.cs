/*
 * Declares an int-keyed cached row that pairs a string key and value with a category, an
 * environment and an optional change time.
 */
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface IRemoteConfigCachedRow : ICachedData<int>
    {
        ConfigurationCategory Category { get; }
        ConfigurationEnvironment Environment { get; }
        string ConfigurationKey { get; }
        string ConfigurationValue { get; }
        DateTime? LastChanged { get; }
    }
}

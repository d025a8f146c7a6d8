/*
 * Declares an int-keyed cached row that exposes a single Regex string.
 */
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    public interface ITsysMacBlacklistCachedRow : ICachedData<int>
    {
        string Regex { get; }
    }
}

/*
 * Declares a string-keyed cached row that lists its range as strings and tests an address given as
 * either an IPAddress or a string.
 */
using PrineMex.Utilities.Caching;
using System.Net;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Cached ipexclude
    /// </summary>
    public interface ITsysIPExcludeCachedRow : ICachedData<string>
    {
        IEnumerable<string> getRange();
        bool InRange(IPAddress address);
        bool InRange(string address);
    }

}

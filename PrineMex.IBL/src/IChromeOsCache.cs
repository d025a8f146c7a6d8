using System.Collections.Generic;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.IBL
{
    /// <summary>
    /// Cached ChromeOS scanning targets; ForceUpdate reloads at once, while Update only reloads
    /// when the cache is stale.
    /// </summary>
    public interface IChromeOsCache
    {
        IList<ChromeOsScanningTarget> ScanningTargets { get; }
        void ForceUpdate();

        /// <summary>
        /// If the last update is older then 5 minutes the cache is updated.
        /// Use this method to check if the cache contains valid targets <br/>
        /// do not use this method to always get the most up-to-date cache <br/>
        /// </summary>
        void Update(System.DateTime? lastUpdate);
    }
}

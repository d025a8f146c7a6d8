using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public enum TargetGroupType
    {
        /// <summary>
        /// None (zero) means no target. A target can be an asset group, a report or an asset list.
        /// </summary>
        None = 0,
        AssetGroup = 1,
        Report = 2,
        AssetList = 3,
        // The name the default target of the scanning server uses: it includes the assets listed with it.
        Include = AssetList
    }
}

using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Method used in triggering the recalculation of an Asset Group.
    /// </summary>
    [ComVisible(false)]
    public enum TriggerType
    {
        /// <summary>
        /// A full scan has been triggered on an asset, this asset is therefore included in the group and 
        /// the group needs recalculation.
        /// </summary>
        FullScan = 0,
        /// <summary>
        /// A partial scan has been triggered on an asset, this asset is therefore included in the group and 
        /// the group needs recalculation.
        /// </summary>
        PartialScan = 1,
        /// <summary>
        /// A service event has been logged and the affected asset is included in the group and the group 
        /// needs recalculation.
        /// </summary>
        Event = 2,
        /// <summary>
        /// The agents' scheduled scan (their TriggerType.Schedule).
        /// </summary>
        Schedule = 3
    }
}

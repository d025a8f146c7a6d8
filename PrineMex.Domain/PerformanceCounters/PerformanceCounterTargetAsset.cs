/*
 * Links a performance counter target to one asset by their ids. The Asset property holds that
 * asset.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class PerformanceCounterTargetAsset : IEntity
    {
        public int Id { get; set; }
        public int PerformanceCounterTargetId { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        /// <summary>
        /// Copies the ids and reuses the same Asset instance, so changes made through one copy's
        /// Asset show in the other.
        /// </summary>
        public PerformanceCounterTargetAsset Clone()
        {
            var output = new PerformanceCounterTargetAsset
            {
                Id = Id,
                PerformanceCounterTargetId = PerformanceCounterTargetId,
                AssetId = AssetId,
                Asset = Asset
            };

            return output;
        }
    }
}

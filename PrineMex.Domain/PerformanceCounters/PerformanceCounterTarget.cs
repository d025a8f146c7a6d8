/*
 * Holds a performance counter target: a named set of assets that is scanned on a repeating
 * interval, along with one record per scan server that scanned it. Clone builds an independent
 * copy of the target and its child lists. IsScanNow uses those per-server records to decide
 * whether a given scan server should scan the target again at a reference time. The constructor
 * sets both child lists, and Clone and IsScanNow read them without null checks, so they must never
 * be set to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class PerformanceCounterTarget : IEntity, IClonable<PerformanceCounterTarget>
    {
        public int Id { get; set; }
        public bool Enabled { get; set; }
        public int IntervalInMinutes { get; set; }
        public string Name { get; set; }
        public DateTime? LastUpdate { get; set; }
        public TargetGroupType TargetGroupType { get; set; }
        public string ReportQuery { get; set; }
        public SystemReport Report { get; set; }
        public int? AssetGroupId { get; set; }
        public AssetGroup AssetGroup { get; set; }
        public List<PerformanceCounterTargetAsset> PerformanceCounterTargetAssets { get; set; }
        public List<PerformanceCounterTargetScan> PerformanceCounterTargetScans { get; set; }

        public PerformanceCounterTarget()
        {
            // Zero ticks equals DateTime.MinValue, so a new target has a non-null LastUpdate.
            LastUpdate = new DateTime(0);
            PerformanceCounterTargetAssets = new List<PerformanceCounterTargetAsset>();
            PerformanceCounterTargetScans = new List<PerformanceCounterTargetScan>();
        }

        /// <summary>
        /// Report and AssetGroup are cloned through their own Clone methods, and a null stays null.
        /// Each list element is cloned one by one into a new list, so adding to or removing from
        /// the copy's lists leaves the original unchanged.
        /// </summary>
        public PerformanceCounterTarget Clone()
        {
            var output = new PerformanceCounterTarget
            {
                Id = Id,
                Enabled = Enabled,
                IntervalInMinutes = IntervalInMinutes,
                Name = Name,
                LastUpdate = LastUpdate,
                TargetGroupType = TargetGroupType,
                ReportQuery = ReportQuery,
                Report = Report?.Clone(),
                AssetGroupId = AssetGroupId,
                AssetGroup = AssetGroup?.Clone(),
                PerformanceCounterTargetAssets = PerformanceCounterTargetAssets.Select(x => x.Clone()).ToList(),
                PerformanceCounterTargetScans = PerformanceCounterTargetScans.Select(x => x.Clone()).ToList()
            };

            return output;
        }

        /// <summary>
        /// Returns false whenever the target is disabled. Otherwise the target is due when no
        /// record exists for this server, or when that record was never scanned. For example, with
        /// Lastscanned at 10:00 and IntervalInMinutes 30, the due time is 10:30. A refDate of 10:30
        /// returns false, because the test is strictly less-than, and 10:31 returns true.
        /// </summary>
        public bool IsScanNow(string scanServer, DateTime refDate)
        {
            if (!Enabled)
                return false;

            // Server names are compared with invariant culture and case ignored. Only the first
            // matching record counts if there are duplicates.
            var scan = PerformanceCounterTargetScans.FirstOrDefault(x => string.Equals(x.ScanServer, scanServer, StringComparison.InvariantCultureIgnoreCase));

            if (scan == null)
                return true;

            var lastscanned = scan.Lastscanned;

            if (lastscanned == null)
                return true;

            var nowScanTime = lastscanned.Value.AddMinutes(IntervalInMinutes);
            var result = nowScanTime < refDate;

            return result;
        }
        public long? Metrics { get; set; }
    }
}

/*
 * One performance counter scan of an asset taken at ScanDateTime, holding the ScanMetric values
 * collected in it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.PerformanceCounters
{
    [ComVisible(false)]
    public class PerformanceCountersScan : IEntity
    {
        public PerformanceCountersScan()
        {
            // Starts with an empty list, so callers can add metrics without a null check.
            Metrics = new List<ScanMetric>();
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public DateTime ScanDateTime { get; set; }
        public List<ScanMetric> Metrics { get; set; }
    }
}

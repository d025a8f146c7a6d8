/*
 * Reads per-disk counters over WMI and yields one ScanMetric for each enabled metric. Results
 * stream lazily. The disposer holds the queried objects until enumeration ends or the enumerator
 * is disposed.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;
using System.Collections.Generic;
using System.Management;
using System.Runtime.Versioning;

namespace PrineMex.SA
{
    [SupportedOSPlatform("windows")]
    public partial class PerformanceCountersAgent : IPerformanceCountersAgent
    {
        /// <summary>
        /// Yields up to three metrics per instance, in the order write bytes, read bytes, write
        /// ops. For example, with only DiskReadBytesPerSec and DiskWriteOpsPerSec set, two
        /// instances give four metrics.
        /// </summary>
        private static IEnumerable<ScanMetric> GetDiskPerformance(ManagementScope scope, PerformanceMetrics metricsEnabled)
        {
            using ManagementObjectDisposer disposer = new();
            foreach (var managementObject in disposer.Get(DiskQuery?.QueryString, scope, null))
            {
                // The name is read once and shared by every metric for this instance.
                string instanceName = FormatInstanceName(WmiUtils.GetPropertyValue<string>(managementObject, NetworkPerformanceProperties.Name.ToString()));

                if (metricsEnabled.HasFlag(PerformanceMetrics.DiskWriteBytesPerSec))
                {
                    // Each counter is read as a uint and cast to float for ScanMetric.
                    yield return new ScanMetric(instanceName, PerformanceMetrics.DiskWriteBytesPerSec, (float)WmiUtils.GetPropertyValue<uint>(managementObject, DiskPerformanceProperties.DiskWriteBytesPerSec.ToString()));
                }

                if (metricsEnabled.HasFlag(PerformanceMetrics.DiskReadBytesPerSec))
                {
                    yield return new ScanMetric(instanceName, PerformanceMetrics.DiskReadBytesPerSec, (float)WmiUtils.GetPropertyValue<uint>(managementObject, DiskPerformanceProperties.DiskReadBytesPerSec.ToString()));
                }

                if (metricsEnabled.HasFlag(PerformanceMetrics.DiskWriteOpsPerSec))
                {
                    yield return new ScanMetric(instanceName, PerformanceMetrics.DiskWriteOpsPerSec, (float)WmiUtils.GetPropertyValue<uint>(managementObject, DiskPerformanceProperties.DiskWriteOpsPerSec.ToString()));
                }
            }
        }
    }
}

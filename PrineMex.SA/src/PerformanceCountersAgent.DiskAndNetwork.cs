/*
 * Reads disk and network performance counters through WMI and turns each returned instance into
 * ScanMetric values, one for each requested metric flag. Both methods are lazy iterators, so the
 * query runs only when a caller enumerates the result. The disposer stays open until enumeration
 * finishes or the enumerator is disposed. The diskQuery and networkQuery fields supply the query
 * text, and a null query passes a null string on.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;
using System.Collections.Generic;
using System.Management;
using System.Runtime.Versioning;

namespace PrineMex.SA;

[SupportedOSPlatform("windows")]
public partial class PerformanceCountersAgent : IPerformanceCountersAgent
{
    /// <summary>
    /// Yields metrics for each disk instance in a fixed order: free space, queue length, then disk
    /// time. For example, requesting RelativeDiskFreeSpace and PercentDiskTime on two disks yields
    /// four metrics.
    /// </summary>
    private static IEnumerable<ScanMetric> GetDisk(ManagementScope scope, PerformanceMetrics performanceMetrics)
    {
        // Because this sits inside an iterator, the using block's disposal also runs when a caller
        // stops enumerating early and disposes the enumerator.
        using (var disposer = new ManagementObjectDisposer())
        {
            foreach (ManagementBaseObject queryOb in disposer.Get(diskQuery?.QueryString, scope, null))
            {
                // The name is computed once per instance and shared by every metric yielded for
                // it.
                var instanceName = CreateInstanceName(WmiUtils.GetPropertyValue<string>(queryOb, nameof(DiskPerformanceProperties.Name)));
                if (performanceMetrics.HasFlag(PerformanceMetrics.RelativeDiskFreeSpace))
                    yield return new ScanMetric(instanceName, PerformanceMetrics.RelativeDiskFreeSpace, WmiUtils.GetPropertyValue<uint>(queryOb, nameof(DiskPerformanceProperties.PercentFreeSpace)));

                if (performanceMetrics.HasFlag(PerformanceMetrics.CurrentDiskQueueLength))
                    yield return new ScanMetric(instanceName, PerformanceMetrics.CurrentDiskQueueLength, WmiUtils.GetPropertyValue<uint>(queryOb, nameof(DiskPerformanceProperties.CurrentDiskQueueLength)));

                if (performanceMetrics.HasFlag(PerformanceMetrics.PercentDiskTime))
                    yield return new ScanMetric(instanceName, PerformanceMetrics.PercentDiskTime, WmiUtils.GetPropertyValue<uint>(queryOb, nameof(DiskPerformanceProperties.PercentDiskTime)));
            }
        }
    }

    /// <summary>
    /// Follows the disk pattern: for each interface it yields packets first, then bandwidth, and
    /// each flag is checked separately.
    /// </summary>
    private static IEnumerable<ScanMetric> GetNetwork(ManagementScope scope, PerformanceMetrics performanceMetrics)
    {
        // Declared outside the loop, but the packet value is set anew for each interface. For
        // example, interfaces reporting 10 and then 5 yield 10 and then 5.
        int totalPackets = 0;
        using (var disposer = new ManagementObjectDisposer())
        {
            foreach (ManagementBaseObject queryOb in disposer.Get(networkQuery?.QueryString, scope, null))
            {
                string? instanceName = CreateInstanceName(WmiUtils.GetPropertyValue<string>(queryOb, nameof(NetworkPerformanceProperties.Name)));
                // An interface's packet count is read only when packet counts were requested.
                if (performanceMetrics.HasFlag(PerformanceMetrics.TotalNetworkPackage))
                {
                    // Network counters are read as int, while the disk counters are read as uint.
                    totalPackets = WmiUtils.GetPropertyValue<int>(queryOb, nameof(NetworkPerformanceProperties.PacketsPerSec));
                    yield return new ScanMetric(instanceName, PerformanceMetrics.TotalNetworkPackage, totalPackets);
                }
                if (performanceMetrics.HasFlag(PerformanceMetrics.NetworkBandWidth))
                {
                    // Like packets, bandwidth is reported for each interface alone, with no sum
                    // across interfaces.
                    int totalBandwith = WmiUtils.GetPropertyValue<int>(queryOb, nameof(NetworkPerformanceProperties.CurrentBandwidth));
                    yield return new ScanMetric(instanceName, PerformanceMetrics.NetworkBandWidth, totalBandwith);
                }
            }
        }
    }
}

/*
 * Reads network-adapter performance instances over WMI and turns each adapter's counters into scan
 * metrics. The `perfMetrics` flag set selects which metrics are produced. The instance source is a
 * disposer held by a `using` inside an iterator. It is therefore released only when enumeration
 * finishes or the enumerator is disposed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;
using System.Management;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Wmi;

namespace PrineMex.SA
{
    [SupportedOSPlatform("windows")]
    public partial class PerformanceCountersAgent : IPerformanceCountersAgent
    {
        /// <summary>
        /// Each instance yields up to three metrics, in a fixed order: output queue length, then
        /// bytes received, then bytes sent. For example, NET_BYTES_RECEIVED | NET_BYTES_SENT with
        /// two adapters yields four metrics: received then sent for the first adapter, then the
        /// same pair for the second.
        /// </summary>
        private IEnumerable<ScanMetric> GetNetworkMetrics(ManagementScope scope, PerformanceMetrics perfMetrics)
        {
            using (var instanceProvider = new ManagementObjectDisposer())
            {
                foreach (var instance in instanceProvider.Get(NetworkPerformanceQuery?.QueryString, scope, null))
                {
                    // The raw WMI Name property is passed through GetNetworkInstanceName, so all
                    // metrics of one adapter share that adjusted name.
                    string instanceName = GetNetworkInstanceName(
                        WmiUtils.GetPropertyValue<string>(instance, NetworkPerformanceProperties.Name.ToString())
                    );

                    // Each flag is tested on its own, so any combination of them can be requested.
                    // Every counter is read as uint.
                    if (perfMetrics.HasFlag(PerformanceMetrics.NET_OUTPUT_QUEUE_LENGTH))
                    {
                        yield return new ScanMetric(
                            instanceName,
                            PerformanceMetrics.NET_OUTPUT_QUEUE_LENGTH,
                            WmiUtils.GetPropertyValue<uint>(instance, NetworkPerformanceProperties.OutputQueueLength.ToString()));
                    }

                    if (perfMetrics.HasFlag(PerformanceMetrics.NET_BYTES_RECEIVED))
                    {
                        yield return new ScanMetric(
                            instanceName,
                            PerformanceMetrics.NET_BYTES_RECEIVED,
                            WmiUtils.GetPropertyValue<uint>(instance, NetworkPerformanceProperties.BytesReceivedPerSec.ToString()));
                    }

                    if (perfMetrics.HasFlag(PerformanceMetrics.NET_BYTES_SENT))
                    {
                        yield return new ScanMetric(
                            instanceName,
                            PerformanceMetrics.NET_BYTES_SENT,
                            WmiUtils.GetPropertyValue<uint>(instance, NetworkPerformanceProperties.BytesSentPerSec.ToString()));
                    }
                }
            }
        }
    }
}

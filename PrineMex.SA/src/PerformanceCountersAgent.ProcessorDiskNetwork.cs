/*
 * Reads Windows performance counters through WMI and turns them into ScanMetric values for the
 * processor, one logical disk and matching network interfaces. Each getter is a lazy iterator, so
 * no query runs until a caller enumerates it, and its using blocks release the WMI objects when
 * enumeration ends. Only metrics whose flag is set in metricFlags are yielded. Disk and network
 * queries put caller-supplied names into WQL strings through EscapeWqlValue.
 */
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;



namespace PrineMex.SA
{
    public partial class PerformanceCountersAgent : IPerformanceCountersAgent
    {

        private IEnumerable<ScanMetric> GetProcessorPerformance(PerformanceMetrics metricFlags)
        {
            using (var performanceCounter = new ManagementObject("Win32_PerfRawData_PerfOS_Processor.Name='_Total'"))
            {
                // Takes the first of two raw snapshots of the '_Total' processor instance; a
                // single raw reading carries no usage figure, only the difference between two
                // does.
                var baseProcessorPropertyStart = (float)Convert.ToUInt64(performanceCounter[ProcessorPerformanceProperties.PercentProcessorTime.ToString()]);
                //Calculate how many processor time difference between 2 points
                var baseTimerTicksStart = Convert.ToUInt64(performanceCounter[ProcessorPerformanceProperties.BaseTimerTicks.ToString()]);
                // The 50 ms pause is the sampling window, and it happens on enumeration whether or
                // not the CpuUsage flag is set.
                Thread.Sleep(50);
                using (var performanceCounter2 = new ManagementObject("Win32_PerfRawData_PerfOS_Processor.Name='_Total'"))
                {
                    var baseProcessorPropertyEnd = (float)Convert.ToUInt64(performanceCounter2[ProcessorPerformanceProperties.PercentProcessorTime.ToString()]);
                    var baseTimerTicksEnd = Convert.ToUInt64(performanceCounter2[ProcessorPerformanceProperties.BaseTimerTicks.ToString()]);
                    // The counter share of elapsed ticks is subtracted from 100. For example, a
                    // counter delta of 40000 over a tick delta of 50000 gives 0.8 * 100 = 80, so
                    // usage is 20.
                    var processorUsage = 100f - ((baseProcessorPropertyEnd - baseProcessorPropertyStart) / (baseTimerTicksEnd - baseTimerTicksStart) * 100);
                    var usage = 0UL;
                    // A zero or negative result leaves usage at 0. So does NaN or negative
                    // infinity from a zero tick delta, because those fail the > 0 test.
                    if (processorUsage > 0)
                        usage = (UInt64)Math.Round(processorUsage);
                    if (metricFlags.HasFlag(PerformanceMetrics.CpuUsage))
                        yield return new ScanMetric(PerformanceMetrics.CpuUsage, usage);
                }
            }
        }

        private IEnumerable<ScanMetric> GetDiskPerformance(string diskLetter, PerformanceMetrics metricFlags)
        {
            ScanMetric metric;
            // Binds directly to the one instance whose Name matches diskLetter.
            using (var performanceCounter = new ManagementObject(string.Format("Win32_PerfRawData_PerfDisk_LogicalDisk.Name='{0}'", EscapeWqlValue(diskLetter))))
            {
                if (metricFlags.HasFlag(PerformanceMetrics.DiskTime))
                {
                    // Convert.ToUInt32 throws OverflowException if a counter value exceeds the
                    // UInt32 range.
                    metric = new ScanMetric(PerformanceMetrics.DiskTime, Convert.ToUInt32(performanceCounter[DiskPerformanceProperties.TimeBase.ToString()]));
                    yield return metric;
                }
                if (metricFlags.HasFlag(PerformanceMetrics.DiskReadBytesOverSec))
                {
                    metric = new ScanMetric(PerformanceMetrics.DiskReadBytesOverSec, Convert.ToUInt32(performanceCounter[DiskPerformanceProperties.BytesReadsPerSec.ToString()]));
                    yield return metric;
                }
                if (metricFlags.HasFlag(PerformanceMetrics.DiskWriteBytesOverSec))
                {
                    metric = new ScanMetric(PerformanceMetrics.DiskWriteBytesOverSec, Convert.ToUInt32(performanceCounter[DiskPerformanceProperties.BytesWritesPerSec.ToString()]));
                    yield return metric;
                }
            }

        }

        private IEnumerable<ScanMetric> GetNetworkPerformance(string networkCaption, PerformanceMetrics metricFlags)
        {
            // The query may match no instances, which yields nothing, or several, which yields
            // metrics for each one.
            using (var performanceCounterSearcher = new ManagementObjectSearcher(string.Format("select * from Win32_PerfFormattedData_Tcpip_NetworkInterface where Name='{0}'", EscapeWqlValue(networkCaption))))
            using (var performanceCounterCollection = performanceCounterSearcher.Get())
                foreach (var performanceCounter in performanceCounterCollection)
                {
                    // Each metric is tagged with the instance's own Name as reported by WMI.
                    var nName = performanceCounter[NetworkPerformanceProperties.Name.ToString()].ToString();
                    if (metricFlags.HasFlag(PerformanceMetrics.NetworkReceivedBytesPerSec))
                    {
                        yield return new ScanMetric(nName, PerformanceMetrics.NetworkReceivedBytesPerSec, Convert.ToUInt32(performanceCounter[NetworkPerformanceProperties.BytesReceivedPerSec.ToString()]));
                    }
                    if (metricFlags.HasFlag(PerformanceMetrics.NetworkSentBytesPerSec))
                    {
                        yield return new ScanMetric(nName, PerformanceMetrics.NetworkSentBytesPerSec, Convert.ToUInt32(performanceCounter[NetworkPerformanceProperties.BytesSentPerSec.ToString()]));
                    }
                    if (metricFlags.HasFlag(PerformanceMetrics.NetworkBandwidth))
                    {
                        // Bandwidth is converted to UInt64, while the byte rates above use UInt32.
                        yield return new ScanMetric(nName, PerformanceMetrics.NetworkBandwidth, Convert.ToUInt64(performanceCounter[NetworkPerformanceProperties.CurrentBandwidth.ToString()]));
                    }
                }
        }

        /// <summary>
        /// Escapes a value for a single-quoted WQL literal and turns null into an empty string.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            if (value == null)
                return string.Empty;
            // Backslashes are doubled before quotes are escaped so that the backslash added for a
            // quote is not doubled again. For example, a\b'c becomes a\\b\'c.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}

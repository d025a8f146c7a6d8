/*
 * Contract for reading performance counters from the local PC or from a target. A target is
 * reached by host and credentials, a WMI ManagementScope, or an SSH data source. Every overload
 * defaults to PerformanceMetrics.All, so callers narrow the set only when needed.
 */
using System.Management;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Utilities.DataSource;

namespace PrineMex.ISA;

public interface IPerformanceCountersAgent
{
    PerformanceCountersScan ScanLocalPc(
        PerformanceMetrics metricsToScan = PerformanceMetrics.All);

    PerformanceCountersScan Scan(string target, string username, string password,
        PerformanceMetrics metricsToScan = PerformanceMetrics.All);

    PerformanceCountersScan Scan(ManagementScope managementScope,
        PerformanceMetrics metricsToScan = PerformanceMetrics.All);

    PerformanceCountersScan Scan(DataSource sshDataSource,
        PerformanceMetrics metricsToScan = PerformanceMetrics.All);
}

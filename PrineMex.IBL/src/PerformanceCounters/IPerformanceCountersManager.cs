using System.Data;
using System.Management;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Utilities.DataSource;

namespace PrineMex.IBL.PerformanceCounters;

/// <summary>
/// Collects CPU, memory and similar counters through WMI or SSH and saves them.
/// </summary>
public interface IPerformanceCountersManager
{
	/// <summary>
	/// With no metrics given, PerformanceMetrics.All is scanned.
	/// </summary>
	PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.All);

	/// <summary>
	/// Scan performance counters from a remote PC.
	/// </summary>
	/// <param name="target">Hostname or IP of the host</param>
	/// <param name="username">Required credentials</param>
	/// <param name="password">Required credentials</param>
	PerformanceCountersScan Scan(string target, string username, string password,
		PerformanceMetrics metricsToScan = PerformanceMetrics.All);

	/// <summary>
	/// Scan performance counters from a machine using a specified ManagementScope.
	/// </summary>
	/// <param name="managementScope">The ManagementScope used to connect to a machine and collect performance data.</param>
	PerformanceCountersScan Scan(ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.All);

	/// <summary>
	/// Scan performance counters from a remote PC using Top.
	/// </summary>
	/// <param name="sshDataSource">DataSource to connect over SSH</param>
	PerformanceCountersScan Scan(DataSource sshDataSource, PerformanceMetrics metricsToScan=PerformanceMetrics.All);

	/// <summary>
	/// Save performance counters to database.
	/// </summary>
	void Save(PerformanceCountersScan performanceCountersScan, IDbConnection connection);
}

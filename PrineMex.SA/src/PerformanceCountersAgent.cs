/*
 * Collects machine performance metrics in one of two ways: through WMI queries against a local or
 * remote root\cimv2 namespace, or by running a resource script over an SSH data source and parsing
 * its comma-separated output. The static constructor builds the WQL queries, the script text and
 * the logging switch once, and every scan call shares them. On the WMI path, Scan(target, ...)
 * opens a scope and calls Scan(ManagementScope, ...). That method checks flag groups in
 * metricsToScan and drains one lazy Retrieve* iterator per group into a PerformanceCountersScan.
 * On the SSH path, RetrieveSshCounters builds a counter dictionary, which is then turned into the
 * same ScanMetric results.
 */
using System.Globalization;
using System.Management;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.SA.Properties;
using PrineMex.Utilities;
using PrineMex.Utilities.DataSource;

namespace PrineMex.SA;

#pragma warning disable CA1416 // functionality is meant to be used with Windows. We can ignore the supported os platform warnings

[SupportedOSPlatform("windows")]
public class PerformanceCountersAgent : IPerformanceCountersAgent
{
    /// <summary>
    /// Each ordinal is the zero-based field position in a matching line of the SSH script output,
    /// because RetrieveSshCounters casts the field index straight to this enum. Reordering or
    /// inserting members changes which field feeds which counter. DiskFreePercent must stay last,
    /// because it bounds the indexes that are kept.
    /// </summary>
    public enum SshPerformanceCounters
    {
        CpuUsage,
        MemoryUsedInBytes,
        MemoryAvailableInBytes,
        DiskTotalTransfers,
        DiskWriteTransfers,
        DiskReadTransfers,
        TotalNetworkIo,
        SentNetworkIo,
        ReceivedNetworkIo,
        DiskSpaceUsed,
        DiskFreePercent
    }

    public PerformanceCountersAgent()
    {
        // do not remove.
    }

    /// <summary>
    /// Matches any ASCII letter; Trim uses it to decide whether a WMI value carries text besides
    /// the number. A match that runs longer than 200 ms throws RegexMatchTimeoutException.
    /// </summary>
    private static readonly Regex _MyRegexHasCharacters = new Regex("[a-zA-Z]", RegexOptions.Compiled, TimeSpan.FromMilliseconds(200));

    /// <summary>
    /// Each of the ten groups, and the part after them, contains a literal comma, so a line matches
    /// only with at least eleven commas, that is twelve or more fields. Because the dot also
    /// matches commas, lines with extra fields still match. Lines that fail are collected for
    /// logging instead of being parsed.
    /// </summary>
    private static readonly Regex _MyRegexCountersSsh = new Regex("^(.+,){10}.+,.+$", RegexOptions.Compiled, TimeSpan.FromMilliseconds(500));

    // Default scope for when no target is given
    private static readonly string _DefaultScope;

    /// <summary>
    /// One default ObjectGetOptions instance is passed to every ManagementObjectSearcher this class
    /// creates.
    /// </summary>
    private static readonly ObjectGetOptions _Options = new();
    private static readonly ManagementPath _WmiScope;
    /// <summary>
    /// The four WQL queries are built once in the static constructor and reused by every scan of
    /// every target; only the scope differs between calls.
    /// </summary>
    private static readonly ObjectQuery cpuQuery;
    private static readonly ObjectQuery memoryQuery;
    private static readonly ObjectQuery diskQuery;
    private static readonly ObjectQuery networkUtilizationQuery;

    /// <summary>
    /// Script text sent to each SSH data source; its output must produce lines in the field order
    /// of SshPerformanceCounters.
    /// </summary>
    private static readonly string s_performanceCountersSshScript;

    /// <summary>
    /// Read from the logger once, when the type initializes, so later changes to the log settings
    /// don't affect the start and end messages in Scan.
    /// </summary>
    private static readonly bool s_shouldLogPerformanceCounters;

    // WMI Class documentation available at https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-counters-processorinformation

    // WMI Classes documentation that are on the "wmiClass"
    // https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfos-memory
    // https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfdisk-logicaldisk
    // https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-tcpip-networkinterface
    static PerformanceCountersAgent()
    {
        // Path used by Scan when no target is given, so the local machine is queried.
        _DefaultScope = @"\root\cimv2";
        _WmiScope = new ManagementPath($@"{ WmiClasses.root_cimv2 }");
        // Filters to the '_Total' instance, the aggregate over all processors, instead of one row
        // per processor.
        cpuQuery = new ObjectQuery($@"SELECT { PerformanceProperties.PercentProcessorTime } FROM { WmiClasses.Win32_PerfFormattedData_Counters_ProcessorInformation } WHERE Name = '_Total'");
        memoryQuery = new ObjectQuery($@"SELECT { PerformanceProperties.AvailableMBytes }, { PerformanceProperties.CommittedBytes } FROM { WmiClasses.Win32_PerfFormattedData_PerfOS_Memory }");
        // Reads transfer rates from the '_Total' physical-disk instance; both
        // RetrieveDiskInformation and RetrieveDiskSpaceInformation run this query.
        diskQuery = new ObjectQuery("SELECT " +
            $"  { PerformanceProperties.DiskTransfersSec }, " +
            "  AvgDiskSecPerTransfer, " +
            $"  { PerformanceProperties.DiskWritesSec }, " +
            $"  { PerformanceProperties.DiskReadsSec } " +
            $"FROM { WmiClasses.Win32_PerfFormattedData_PerfDisk_PhysicalDisk } " +
            "WHERE Name = '_Total'");
        // Keeps only network interfaces whose Name contains one of the four substrings, using WQL
        // LIKE with % wildcards. Each kept interface produces its own set of network metrics.
        networkUtilizationQuery = new ObjectQuery($@"SELECT { PerformanceProperties.CurrentBandwidth }, BytesTotalPersec, { PerformanceProperties.BytesReceivedSec }, { PerformanceProperties.BytesSentSec } FROM { WmiClasses.Win32_PerfFormattedData_Tcpip_NetworkInterface } Where Name like '%wi%'  OR name like '%ten%' OR name like '%gig%' OR Name Like '%eth%'");

        // Strips carriage returns from the resource text, so the script reaches the SSH data
        // source with LF-only line breaks.
        s_performanceCountersSshScript = Resources.PerformanceCountersSshScript.Replace("\r", string.Empty);

        s_shouldLogPerformanceCounters = Logger.ShouldBeLogged(LogSection._020_009_PERFORMANCECOUNTERS, LogLevel.SERVICES);
    }

    private static string Trim(string value)
    {
        // The literal "no count" becomes "0.0", so the caller's float.Parse reports zero for it.
        if (value == "no count")
        {
            return "0.0";
        }

        if (_MyRegexHasCharacters.IsMatch(value))
        {
            // Text containing a letter is cut to its last (position of first space + 1)
            // characters. For "ab 1.5" the space is at 2, so Substring(6 - 2 - 1) returns "1.5".
            // With no space, IndexOf gives -1, the start becomes Length and the result is empty.
            // Text without letters passes through unchanged.
            int index = value.IndexOf(' ');
            return value.Substring(Math.Max(0, value.Length - index - 1));
        }

        return value;
    }

    /// <summary>
    ///     Scans a local machine for performance counters.
    /// </summary>
    /// <param name="metricsToScan"></param>
    /// <returns>A list with all metric info.</returns>
    #nullable enable
    public PerformanceCountersScan ScanLocalPc(PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
        => Scan(target: null, username: null, password: null, metricsToScan);

    /// <summary>
    ///     Scans for performance countes of a specific pc
    /// </summary>
    /// <param name="target">Host name or ip address of the machine.</param>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns></returns>
    public PerformanceCountersScan Scan(string? target, string? username, string? password, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
    {
        // A None request returns an empty scan at once, without logging or opening a WMI
        // connection.
        if (metricsToScan == PerformanceMetrics.None)
        {
            return new PerformanceCountersScan();
        }

        if (s_shouldLogPerformanceCounters)
        {
            Logger.LogSection(LogSection._020_009_PERFORMANCECOUNTERS, LogLevel.SERVICES, "Scanning performance counters of: " + (string.IsNullOrWhiteSpace(target) ? "local machine" : target));
        }

        // A null or blank target uses the local default path with no credentials. Otherwise the
        // path becomes \\target\root\cimv2, and a null username or password is sent as an empty
        // string. The disposer wraps the ManagementScope and releases it when the using block
        // ends.
        using (var scoper = string.IsNullOrWhiteSpace(target) ?
                new ManagementScopeDisposer(_DefaultScope) :
                new ManagementScopeDisposer($@"\\{ target }\root\cimv2", new ConnectionOptions { Username = username ?? string.Empty, Password = password ?? string.Empty }))
        {
            // The inner Scan drains each lazy Retrieve* iterator with AddRange before returning,
            // so all WMI queries finish while the scope is still open inside this using block.
            var performanceInformation = this.Scan(scoper.Scope, metricsToScan);

            if (s_shouldLogPerformanceCounters)
            {
                Logger.LogSection(LogSection._020_009_PERFORMANCECOUNTERS, LogLevel.SERVICES, "Scanning performance counters completed: " + (string.IsNullOrWhiteSpace(target) ? "local machine" : target));
            }

            return performanceInformation;
        }
    }

    /// <summary>
    /// Scans for performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
    public PerformanceCountersScan Scan(ManagementScope managementScope, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
    {
        var results = new PerformanceCountersScan();

        // A flag is tested by casting to long and checking for any shared bit, so a request that
        // shares a single bit with a group mask enters that group's branch. The Retrieve* method
        // then filters again for the individual metrics. Results are appended in the order CPU,
        // disk transfers, disk space, memory, network.
        if (((long)metricsToScan & (long)PerformanceMetrics.CpuUsage) > 0)
        {
            results.Metrics.AddRange(RetrieveCpuInformation(managementScope));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.DiskAll) > 0)
        {
            results.Metrics.AddRange(RetrieveDiskInformation(managementScope, metricsToScan));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.DiskSpaceAll) > 0)
        {
            results.Metrics.AddRange(RetrieveDiskSpaceInformation(managementScope, metricsToScan));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryAll) > 0)
        {
            results.Metrics.AddRange(RetrieveMemoryInformation(managementScope, metricsToScan));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.NetworkAll) > 0)
        {
            results.Metrics.AddRange(RetrieveNetworkInformation(managementScope, metricsToScan));
        }

        return results;
    }

    /// <summary>
    /// Scans for performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="sshDataSource">SSH information of server</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
public PerformanceCountersScan Scan(DataSource sshDataSource, PerformanceMetrics metricsToScan = PerformanceMetrics.AllMetrics)
{
    var results = new PerformanceCountersScan();

    // The script runs on the data source, and its whole output is parsed into one dictionary of
    // raw float values keyed by counter. ServerName is used only in log messages about lines that
    // don't match.
    var counters = RetrieveSshCounters(sshDataSource.RunCommand(s_performanceCountersSshScript, false).Output, sshDataSource.ServerName);

    // An empty dictionary, for example when no output line had the expected field count, yields an
    // empty scan.
    if (counters.Count == 0)
    {
        return results;
    }

    // Each metric needs both its flag in metricsToScan and a parsed counter. A counter missing
    // from the output is left out of the results rather than reported as zero.
    if (((long)metricsToScan & (long)PerformanceMetrics.CpuUsage) > 0 && counters.TryGetValue(SshPerformanceCounters.CpuUsage, out var cpuUsage))
    {
        results.Metrics.Add(new ScanMetric(PerformanceMetrics.CpuUsage, cpuUsage));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.DiskReadTransfersSec) > 0 && counters.TryGetValue(SshPerformanceCounters.DiskReadTransfers, out var diskReadsSec))
    {
        results.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskReadTransfersSec, diskReadsSec));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.DiskTransfersSec) > 0 && counters.TryGetValue(SshPerformanceCounters.DiskTotalTransfers, out var diskTransfersSec))
    {
        results.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskTransfersSec, diskTransfersSec));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.DiskWriteTransfersSec) > 0 && counters.TryGetValue(SshPerformanceCounters.DiskWriteTransfers, out var diskWritesSec))
    {
        results.Metrics.Add(new ScanMetric(PerformanceMetrics.DiskWriteTransfersSec, diskWritesSec));
    }

    // These 2 values come from the 'df' command, which isn't showing how much space is available without free % (DiskFreePercent); which has to be calculated.
    if (((long)metricsToScan & (long)PerformanceMetrics.DiskSpaceAll) > 0
        && counters.TryGetValue(SshPerformanceCounters.DiskSpaceUsed, out var diskSpaceUsed)
        && counters.TryGetValue(SshPerformanceCounters.DiskFreePercent, out var diskFreePercent))
    {
        // The counters give used bytes and free percent, so the total is used / (100 - free) * 100
        // bytes, converted to MB in float arithmetic: 53687091200 / 25 * 100 = 214748364800 bytes,
        // which is 204800 MB. A free percent of 100 makes the divisor zero and the float result
        // non-finite.
        var containerDiskSpaceTotal = ((diskSpaceUsed / (100 - diskFreePercent)) * 100) / 1024 / 1024;

        // Example: 53687091200 used bytes become 51200 MB, so 204800 - 51200 = 153600 MB are
        // available and the reported percent is 153600 * 100 / 204800 = 75.
        ulong containerUsageInMb = (ulong)(diskSpaceUsed / 1024 / 1024);
        // A float minus a ulong yields a float; it is cast to ulong for the MB metric and kept as
        // a float for the percentage.
        var containerDiskSpaceAvailable = containerDiskSpaceTotal - containerUsageInMb;
        results.Metrics.Add(new ScanMetric("MB", PerformanceMetrics.DiskSpaceAvailable, (ulong)containerDiskSpaceAvailable));
        results.Metrics.Add(new ScanMetric("%", PerformanceMetrics.DiskSpaceAvailablePercent, ((containerDiskSpaceAvailable * 100) / containerDiskSpaceTotal)));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.MemoryAll) > 0
        && counters.TryGetValue(SshPerformanceCounters.MemoryUsedInBytes, out var memoryUsedInBytes)
        && counters.TryGetValue(SshPerformanceCounters.MemoryAvailableInBytes, out var memoryAvailableInBytes))
    {
        // The two byte counts are summed, cast to ulong, then integer-divided down to MB:
        // 4294967296 used plus 4294967296 available gives 8192 MB.
        ulong totalMemorySize = (ulong)(memoryAvailableInBytes + memoryUsedInBytes) / 1024 / 1024;
        // The used percent is computed from MB and rounded to two decimals; continuing the
        // example, 4096 * 100 / 8192 = 50. A zero total gives 0, so the available percent then
        // reports 100.
        double usedMemory = totalMemorySize == 0 ? 0 : Math.Round(memoryUsedInBytes / 1024 / 1024 * 100d / totalMemorySize, 2);

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryTotal) > 0)
        {
            results.Metrics.Add(new ScanMetric(PerformanceMetrics.MemoryTotal, totalMemorySize));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryAvailablePercent) > 0)
        {
            // The available percent is derived as 100 minus the rounded used percent, not read
            // from a counter.
            results.Metrics.Add(new ScanMetric(PerformanceMetrics.MemoryAvailablePercent, (float)(100 - usedMemory)));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryUsedPercent) > 0)
        {
            results.Metrics.Add(new ScanMetric(PerformanceMetrics.MemoryUsedPercent, (float)usedMemory));
        }
    }

    // The script's total network I/O counter is reported under CurrentBandwidth with unit "B".
    // That is the same metric the WMI path fills from the interface bandwidth property.
    if (((long)metricsToScan & (long)PerformanceMetrics.CurrentBandwidth) > 0 && counters.TryGetValue(SshPerformanceCounters.TotalNetworkIo, out var currentBandwidth))
    {
        results.Metrics.Add(new ScanMetric("B", PerformanceMetrics.CurrentBandwidth, currentBandwidth));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.BytesReceivedSec) > 0 && counters.TryGetValue(SshPerformanceCounters.ReceivedNetworkIo, out var bytesReceivedSec))
    {
        results.Metrics.Add(new ScanMetric("B", PerformanceMetrics.BytesReceivedSec, bytesReceivedSec));
    }

    if (((long)metricsToScan & (long)PerformanceMetrics.BytesSentSec) > 0 && counters.TryGetValue(SshPerformanceCounters.SentNetworkIo, out var bytesSentSec))
    {
        results.Metrics.Add(new ScanMetric("B", PerformanceMetrics.BytesSentSec, bytesSentSec));
    }

    return results;
}

    /// <summary>
    /// Scans for CPU performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <returns>A list with all metric info.</returns>
    #nullable restore
    private static IEnumerable<ScanMetric> RetrieveCpuInformation(ManagementScope managementScope)
    {
        // Lazy iterator: the searcher runs only when the caller starts enumerating, and every
        // using here stays open until enumeration ends or the iterator is disposed.
        using var searcher = new ManagementObjectSearcher(managementScope, cpuQuery, _Options);
        using ManagementObjectCollection results = searcher.Get();
        using ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator();

        while (enumerator.MoveNext())
        {
            using var managementObject = enumerator.Current;
            // A null property value becomes "0.0". The value then goes through Trim and is parsed
            // with the invariant culture, so a '.' decimal separator is expected. One metric is
            // yielded per returned row.
            string value = managementObject.Properties[PerformanceProperties.PercentProcessorTime].Value?.ToString() ?? "0.0";
            yield return new ScanMetric(PerformanceMetrics.CpuUsage, float.Parse(Trim(value), NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat));
        }

        yield break;
    }

    /// <summary>
    /// Scans for memory performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
    private static IEnumerable<ScanMetric> RetrieveMemoryInformation(ManagementScope managementScope, PerformanceMetrics metricsToScan)
    {
        // These locals are declared outside the inner block so their values survive after the
        // block disposes the searchers, collections and objects, before any metric is yielded to
        // the caller.
        double usedMemory;
        ulong totalMemorySize;
        {
            using var memoryUsed = new ManagementObjectSearcher(managementScope, memoryQuery, _Options);
            // Both searchers run the same memory query: the first supplies CommittedBytes and the
            // second AvailableMBytes, each from its own first row.
            using var availableMemory = new ManagementObjectSearcher(managementScope, memoryQuery, _Options);

            using ManagementObjectCollection results = memoryUsed.Get();
            using ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator();

            // If either query returns no rows, the iterator ends without yielding any memory
            // metric.
            if (!enumerator.MoveNext())
            {
                yield break;
            }

            using var managementObject = enumerator.Current;
            // A boxed ulong is used directly; any other value is parsed from its string form, and
            // null counts as 0.
            var memoryUsedValue = managementObject.Properties[PerformanceProperties.CommittedBytes].Value as ulong? ?? ulong.Parse(managementObject.Properties[PerformanceProperties.CommittedBytes].Value?.ToString() ?? "0");

            using ManagementObjectCollection availableMemoryResults = availableMemory.Get();
            using ManagementObjectCollection.ManagementObjectEnumerator availableMemoryEnumerator = availableMemoryResults.GetEnumerator();

            if (!availableMemoryEnumerator.MoveNext())
            {
                yield break;
            }

            using var availableManagementObject = availableMemoryEnumerator.Current;
            var availableMemoryValue = availableManagementObject.Properties[PerformanceProperties.AvailableMBytes].Value as ulong? ?? ulong.Parse(availableManagementObject.Properties[PerformanceProperties.AvailableMBytes].Value?.ToString() ?? "0");

            // CommittedBytes is in bytes and AvailableMBytes in MB, so the available figure is
            // scaled to bytes before the sum is reduced to MB. For example, 4294967296 committed
            // plus 4096 MB available gives 8192 MB, and the used percent is 4096 * 100 / 8192 =
            // 50. A zero total reports 0 percent used.
            totalMemorySize = (memoryUsedValue + availableMemoryValue * 1024 * 1024) / 1024 / 1024;
            usedMemory = totalMemorySize == 0 ? 0 : Math.Round((double)memoryUsedValue / 1024 / 1024 * 100 / totalMemorySize, 2);
        }

        // Metrics are yielded only for flags present in metricsToScan, in the order total, used
        // percent, available percent.
        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryTotal) > 0)
        {
            yield return new ScanMetric(PerformanceMetrics.MemoryTotal, totalMemorySize);
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryUsedPercent) > 0)
        {
            yield return new ScanMetric(PerformanceMetrics.MemoryUsedPercent, (float)(usedMemory));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.MemoryAvailablePercent) > 0)
        {
            yield return new ScanMetric(PerformanceMetrics.MemoryAvailablePercent, (float)(100 - usedMemory));
        }
    }

    /// <summary>
    /// Scans for disk pressure performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
    private static IEnumerable<ScanMetric> RetrieveDiskInformation(ManagementScope managementScope, PerformanceMetrics metricsToScan)
    {
       // Handle all properties based on what performance metrics have been asked.
        using var searcher = new ManagementObjectSearcher(managementScope, diskQuery, _Options);
        using ManagementObjectCollection results = searcher.Get();
        using ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator();

        // there should be one row
        while (enumerator.MoveNext())
        {
            using var managementObject = enumerator.Current;
            // Each requested rate is taken from the current row. A null value becomes "0.0", then
            // goes through Trim and an invariant-culture float parse.
            if (((long)metricsToScan & (long)PerformanceMetrics.DiskTransfersSec) > 0)
            {
                yield return new ScanMetric(PerformanceMetrics.DiskTransfersSec, float.Parse(Trim(managementObject.Properties[PerformanceProperties.DiskTransfersSec].Value?.ToString() ?? "0.0"), NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat));
            }

            if (((long)metricsToScan & (long)PerformanceMetrics.DiskWriteTransfersSec) > 0)
            {
                yield return new ScanMetric(PerformanceMetrics.DiskWriteTransfersSec, float.Parse(Trim(managementObject.Properties[PerformanceProperties.DiskWritesSec].Value?.ToString() ?? "0.0"), NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat));
            }

            if (((long)metricsToScan & (long)PerformanceMetrics.DiskReadTransfersSec) > 0)
            {
                yield return new ScanMetric(PerformanceMetrics.DiskReadTransfersSec, float.Parse(Trim(managementObject.Properties[PerformanceProperties.DiskReadsSec].Value?.ToString() ?? "0.0"), NumberStyles.Number, CultureInfo.InvariantCulture.NumberFormat));
            }
    
            // Leaves after the first row, so any further rows from the query are ignored.
            break;
        }

        yield break;
    }

    /// <summary>
    /// Scans for disk space performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-diskquota
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
    private static IEnumerable<ScanMetric> RetrieveDiskSpaceInformation(ManagementScope managementScope, PerformanceMetrics metricsToScan)
    {
        uint availableSpace;
        ulong totalSpace;

        // Handle all properties based on what performance metrics have been asked.
        {
            // Runs the same disk query as RetrieveDiskInformation and reads the space properties
            // from its first row; no rows means no disk-space metrics.
            using var searcher = new ManagementObjectSearcher(managementScope, diskQuery, _Options);
            using ManagementObjectCollection results = searcher.Get();
            using ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator();

            // there should be one row
            if (!enumerator.MoveNext())
            {
                yield break;
            }

            using var managementObject = enumerator.Current;
            // Available space is read as uint and total space as ulong. Each is taken from a boxed
            // value of that exact type or parsed from its string form, with null counting as 0.
            availableSpace = managementObject.Properties[PerformanceProperties.DiskSpaceAvailable].Value as uint? ?? uint.Parse(managementObject.Properties[PerformanceProperties.DiskSpaceAvailable].Value?.ToString() ?? "0");
            totalSpace = managementObject.Properties[PerformanceProperties.DiskSpaceTotal].Value as ulong? ?? ulong.Parse(managementObject.Properties[PerformanceProperties.DiskSpaceTotal].Value?.ToString() ?? "0");
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.DiskSpaceAvailable) > 0)
        {
            // Bytes are reduced to MB by integer division: 1073741824 bytes gives 1024 MB.
            yield return new ScanMetric("MB", PerformanceMetrics.DiskSpaceAvailable, (uint)(availableSpace / 1024 / 1024));
        }

        if (((long)metricsToScan & (long)PerformanceMetrics.DiskSpaceAvailablePercent) > 0)
        {
            // The percentage is computed in float: 1073741824 * 100 / 4294967296 = 25.
            yield return new ScanMetric("%", PerformanceMetrics.DiskSpaceAvailablePercent, (availableSpace * 100f) / totalSpace);
        }
    }

    /// <summary>
    /// Scans for network performance information
    /// https://learn.microsoft.com/en-us/windows/win32/cimwin32prov/win32-perfformatteddata-perfnet-ipv4
    /// </summary>
    /// <param name="managementScope">Application-related instructions for gaining access to a WMI namespace.</param>
    /// <param name="metricsToScan">Metric to retreive from the machine.</param>
    /// <returns>A list with all metric info.</returns>
    private static IEnumerable<ScanMetric> RetrieveNetworkInformation(ManagementScope managementScope, PerformanceMetrics metricsToScan)
    {
        // Reads every interface row the name filter keeps, so the results can hold several
        // CurrentBandwidth, BytesReceivedSec and BytesSentSec metrics, one per interface.
        using var searcher = new ManagementObjectSearcher(managementScope, networkUtilizationQuery, _Options);
        using ManagementObjectCollection results = searcher.Get();
        using ManagementObjectCollection.ManagementObjectEnumerator enumerator = results.GetEnumerator();

        try
        {
            while (enumerator.MoveNext())
            {
                using var managementObject = enumerator.Current;

                // Only values boxed as ulong are reported. A null or differently typed value skips
                // that metric for the interface without error.
                if (((long)metricsToScan & (long)PerformanceMetrics.CurrentBandwidth) > 0
                    && managementObject.Properties[PerformanceProperties.CurrentBandwidth].Value is ulong currentBandwidth)
                {
                    // Current Kernel Bandwidth estimate for this network interface in bits per second (bps). Some network drivers do not provide an estimate in which case the speed is set to the interface's maximum theoretical speed.
                    yield return new ScanMetric("B", PerformanceMetrics.CurrentBandwidth, currentBandwidth);
                }

                if (((long)metricsToScan & (long)PerformanceMetrics.BytesReceivedSec) > 0
                    && managementObject.Properties[PerformanceProperties.BytesReceivedSec].Value is ulong bytesReceivedSec)
                {
                    yield return new ScanMetric("B", PerformanceMetrics.BytesReceivedSec, bytesReceivedSec);
                }

                if (((long)metricsToScan & (long)PerformanceMetrics.BytesSentSec) > 0
                    && managementObject.Properties[PerformanceProperties.BytesSentSec].Value is ulong bytesSentSec)
                {
                    yield return new ScanMetric("B", PerformanceMetrics.BytesSentSec, bytesSentSec);
                }
            }
        }
        finally
        {
            // The finally block runs when enumeration completes or when the consumer disposes the
            // iterator early. It disposes each object in the collection, in addition to the
            // per-row using.
            foreach (ManagementBaseObject item in results)
            {
                item.Dispose();
            }
        }

        yield break;
    }

/// <summary>
/// Parses script output into raw counter values by field position; lines that don't match the
/// expected shape are gathered and logged.
/// </summary>
private static Dictionary<SshPerformanceCounters, float> RetrieveSshCounters(string output, string serverName)
{
    Dictionary<SshPerformanceCounters, float> sshCounters = new();

    List<string> sshPerformanceCounterOutputs = new();

    // Splitting on '\n' with RemoveEmptyEntries drops empty lines. A trailing '\r' stays on the
    // last field, which in a matching line always has index 11 or higher and so never maps to a
    // counter.
    foreach (string line in output.Split('\n', StringSplitOptions.RemoveEmptyEntries))
    {
        if (_MyRegexCountersSsh.Match(line).Success == false)
        {
            // List.Contains keeps each distinct unmatched line once, so a repeated line is logged
            // a single time.
            if (!sshPerformanceCounterOutputs.Contains(line))
            {
                sshPerformanceCounterOutputs.Add(line);
            }

            continue;
        }

        string[] values = line.Split(',');
        for (int i = 0; i < values.Length; i++)
        {
            // A blank field leaves its counter out of the dictionary, and Scan then omits the
            // matching metric.
            if (string.IsNullOrWhiteSpace(values[i]))
            {
                continue;
            }

            var metric = (SshPerformanceCounters)i;

            // Field indexes 0 to 10 map to counters; higher indexes are ignored.
            if (metric <= SshPerformanceCounters.DiskFreePercent)
            {
                // AllowDecimalPoint alone accepts digits with an optional '.'. So "12.5" parses,
                // but "-1", "1e3" or " 7" fail and that counter is skipped.
                if (float.TryParse(values[i], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out var value))
                {
                    // Dictionary.Add throws ArgumentException if a second matching line supplies
                    // the same counter again.
                    sshCounters.Add(metric, value);
                }
            }
        }
    }

    foreach(string result in sshPerformanceCounterOutputs)
    {
        // Logged after parsing, once per collected line, without the
        // s_shouldLogPerformanceCounters check that Scan uses.
        Logger.LogSection(LogSection._020_009_PERFORMANCECOUNTERS, LogLevel.SERVICES, $@"Server {serverName} returned the following output for Performance Counter SSH commands, but it did not match expectations: {result}");
    }

    return sshCounters;
}

}

#pragma warning restore CA1416 // functionality is meant to be used with Windows. We can ignore the supported os platform warnings

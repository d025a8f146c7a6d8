using System.Net;
using PrineMex.Logging;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex;

/// <summary>
/// The static entry of the scan dispatcher (PrineMex.BL.Scanning.ScanProgress) for a single address: IpRescanner's
/// Asset Radar rescans put it in the dispatcher's IP wait queue, whose scanner (the IP scanner: ping, SSH, SNMP)
/// takes it on the next ScanProgress run.
/// </summary>
public static class ScanDispatcher
{
    /// <summary>The IP wait queue of the running dispatcher (set when its ScanProgress is made).</summary>
    internal static IIpWaitQueue IpWaitQueue { get; set; }

    /// <summary>
    /// Queues one address. immediateScan puts it in the scan-now queue; verify drops an address that is no IP
    /// address; the ping timeout and the no-SSH flag are the range settings an IP range's address gets. The cache,
    /// service bus and source-type arguments have no counterpart in this dispatcher (it keeps no scan config
    /// cache and sends no completion message); they are logged with the address.
    /// </summary>
    public static bool ScanHardware(string ipAddress, ScanMethod scanMethod, string source, bool immediateScan, bool keepInCache,
        bool overwriteCachedScanConfig, bool serviceBusOnComplete, int sourceType, bool verify, bool declaredByAdapterToggle,
        int pingTimeoutSeconds, bool noSsh)
    {
        if (verify && !IPAddress.TryParse(ipAddress, out _))
        {
            Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info, $"{source}: '{ipAddress}' is no IP address, not queued");
            return false;
        }
        var queue = IpWaitQueue;
        if (queue == null)
        {
            Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info, $"{source}: the scan dispatcher is not running, {ipAddress} not queued");
            return false;
        }
        queue.Enqueue(new IpAddressToScan
        {
            IPToPing = ipAddress, ScanMethod = scanMethod, ScanMethodDescription = source, PingTimeOut = pingTimeoutSeconds * 1000, NoSsh = noSsh
        }, immediateScan ? 1 : 0);
        Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info,
            $"{source}: {ipAddress} queued ({scanMethod}, source type {sourceType}, keep in cache {keepInCache}, overwrite cache {overwriteCachedScanConfig}, service bus {serviceBusOnComplete}, adapter toggle {declaredByAdapterToggle})");
        return true;
    }
}

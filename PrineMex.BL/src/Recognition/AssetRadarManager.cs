using System.Collections.Concurrent;
using System.Data;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using PacketDotNet;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.Logging;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using SharpPcap;

namespace PrineMex.BL.Recognition;

/// <summary>
/// Asset Radar: listens (libpcap/Npcap through SharpPcap) on this server's network interfaces that are enabled
/// for it in System_Initial_NetworkInterface, notes each sender's MAC and IP address, and writes what it saw to
/// AssetRadar_Devices each time the job's loop synchronizes. Interfaces are kept in step with the machine's
/// adapters by SyncInterfaces; a device first seen during a fresh install is queued for an IP scan.
/// </summary>
public class AssetRadarManager : IAssetRadarManager
{
    private readonly IScanConfig _scanConfig;
    private readonly IAssetRadarDeviceRepository _devices;
    private readonly ISystemInitialNetworkInterfaceRepository _interfaces;
    private readonly IIpWaitQueue _ipWaitQueue;
    private readonly IDateTimeService _dateTimeService;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly ConcurrentDictionary<string, (string Ip, long Packets, DateTime LastSeen)> _seen = new();
    private readonly List<ILiveDevice> _listening = new();
    private int _dnsRefreshIntervalMinutes;

    public AssetRadarManager(IScanConfig scanConfig, IAssetRadarDeviceRepository devices, ISystemInitialNetworkInterfaceRepository interfaces,
        IIpWaitQueue ipWaitQueue, IDateTimeService dateTimeService, IDbContextFactory dbContextFactory)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _devices = devices ?? throw new ArgumentNullException(nameof(devices));
        _interfaces = interfaces ?? throw new ArgumentNullException(nameof(interfaces));
        _ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException(nameof(ipWaitQueue));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
    }

    /// <summary>
    /// Capture can run when the packet capture library loads and lists at least one device.
    /// </summary>
    public AssetRadarPrerequisitesResult PerformPrerequisites()
    {
        try
        {
            return new AssetRadarPrerequisitesResult { Success = CaptureDeviceList.Instance.Count > 0 };
        }
        catch (Exception ex) when (ex is DllNotFoundException or PcapException or TypeInitializationException)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.Info, $"Packet capture is not available: {ex.Message}");
            return new AssetRadarPrerequisitesResult { Success = false };
        }
    }

    /// <summary>
    /// The capture driver is installed with the product's installer (Npcap, Windows); nothing is installed here.
    /// </summary>
    public bool InstallPcapDriverSilently()
    {
        Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.Info, "The packet capture driver is not installed by the service");
        return PerformPrerequisites().Success;
    }

    public void StartListening(int dnsRefreshIntervalIntMinutes)
    {
        _dnsRefreshIntervalMinutes = dnsRefreshIntervalIntMinutes;
        using var context = _dbContextFactory.Create();
        var enabled = _interfaces.GetByServerName(_scanConfig.ThisServer, context)
            .Where(i => string.Equals(i.EnabledForAssetRadar, bool.TrueString, StringComparison.OrdinalIgnoreCase))
            .Select(i => i.MacAddress?.Replace(":", "").Replace("-", "").ToUpperInvariant())
            .ToHashSet();
        lock (_listening)
        {
            foreach (var device in CaptureDeviceList.Instance.Where(d => d.MacAddress != null && enabled.Contains(d.MacAddress.ToString())))
            {
                device.OnPacketArrival += (_, capture) => Note(capture.GetPacket());
                device.Open(DeviceModes.Promiscuous, 1000);
                device.StartCapture();
                _listening.Add(device);
                Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.Info, $"Listening on {device.Description}");
            }
        }
    }

    public void StopListening()
    {
        lock (_listening)
        {
            foreach (var device in _listening)
            {
                device.StopCapture();
                device.Close();
            }
            _listening.Clear();
        }
    }

    public void RestartListening()
    {
        StopListening();
        StartListening(_dnsRefreshIntervalMinutes);
    }

    public void CleanOlderDevices(int numberOfDays, string scanServer, IDbContext context) =>
        _devices.RemoveOlderThanAndSave(_dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays), scanServer, context);

    /// <summary>
    /// Writes the senders noted since the last call: a known MAC gets its address, packet count and last-seen
    /// time brought up to date, an unknown one is added.
    /// </summary>
    public void SynchronizeExistingDevices()
    {
        var seen = _seen.Keys.ToList().Select(mac => (mac, _seen.TryRemove(mac, out var noted) ? noted : default)).Where(s => s.Item2.Packets > 0).ToList();
        if (seen.Count == 0)
            return;
        using var context = _dbContextFactory.Create();
        var now = _dateTimeService.GetDatabaseDateTime();
        foreach (var (mac, noted) in seen)
        {
            var device = _devices.FirstOrDefault(d => d.MacAddress == mac && d.ScanServer == _scanConfig.ThisServer, context);
            if (device == null)
            {
                _devices.AddNoSave(new AssetRadarDevice
                {
                    DeviceId = Guid.NewGuid(), MacAddress = mac, Ipv4Address = noted.Ip, ScanServer = _scanConfig.ThisServer, FirstSeen = now,
                    LastSeen = noted.LastSeen, PacketsRetrieved = noted.Packets, IsDirty = true,
                    DetectedDuringFreshInstall = _scanConfig.TsysConfig.Config.FirstRun
                }, context);
            }
            else
            {
                device.Ipv4Address = noted.Ip ?? device.Ipv4Address;
                device.LastSeen = noted.LastSeen;
                device.PacketsRetrieved += noted.Packets;
                device.IsDirty = true;
            }
        }
        context.SaveChanges();
    }

    public bool IsAssetRadarEnabled() => _scanConfig.TsysAsServersCache.ThisServer?.IsAssetRadarEnabled is int mode && mode != (int)AssetRadarMode.Off;

    public void SyncInterfaces(IDbConnection starterSqLcon, bool firstRunWizardPassed)
    {
        using var context = _dbContextFactory.Create();
        var stored = _interfaces.GetByServerName(_scanConfig.ThisServer, context);
        var adapters = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType is not NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0)
            .ToList();
        var now = _dateTimeService.GetDatabaseDateTime();
        foreach (var adapter in adapters)
        {
            var ip = adapter.GetIPProperties().UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            var row = stored.FirstOrDefault(s => s.SystemInterfaceId == adapter.Id);
            if (row == null)
            {
                row = new SystemInitialNetworkInterface { SystemInterfaceId = adapter.Id, ScanServer = _scanConfig.ThisServer, EnabledForAssetRadar = bool.FalseString };
                _interfaces.AddNoSave(row, context);
            }
            row.Name = adapter.Name;
            row.Description = adapter.Description;
            row.MacAddress = adapter.GetPhysicalAddress().ToString();
            row.IpMachine = ip?.Address.ToString();
            row.IpSubnet = ip?.IPv4Mask?.ToString();
            // Only the active server captures; on a standby every interface is switched off.
            if (!firstRunWizardPassed)
                row.EnabledForAssetRadar = bool.FalseString;
            row.LastChanged = now;
        }
        foreach (var outdated in stored.Where(s => adapters.All(a => a.Id != s.SystemInterfaceId)))
            _interfaces.RemoveNoSave(outdated, context);
        context.SaveChanges();
    }

    public void RescanDeviceIfDetectedDuringFreshInstall(List<string> macAddresses)
    {
        using var context = _dbContextFactory.Create();
        foreach (var device in macAddresses.SelectMany(mac => _devices.GetAssetRadarDevicesByMac(context, mac)).Where(d => d.DetectedDuringFreshInstall && !string.IsNullOrEmpty(d.Ipv4Address)))
            _ipWaitQueue.Enqueue(new IpAddressToScan { IPToPing = device.Ipv4Address, MacAddress = device.MacAddress, ScanMethod = ScanMethod.Rescan, ScanMethodDescription = "Asset Radar" }, 1);
    }

    private void Note(RawCapture capture)
    {
        if (Packet.ParsePacket(capture.LinkLayerType, capture.Data) is not EthernetPacket ethernet)
            return;
        var mac = ethernet.SourceHardwareAddress.ToString();
        var ip = ethernet.Extract<IPv4Packet>()?.SourceAddress.ToString();
        _seen.AddOrUpdate(mac, _ => (ip, 1, capture.Timeval.Date), (_, old) => (ip ?? old.Ip, old.Packets + 1, capture.Timeval.Date));
    }
}

/*
 * Passively discovers devices by capturing frames on the local adapters and turning ARP, SMB,
 * HTTP, UDP, DHCP, CDP and LLDP traffic into one CaptureDetails record per MAC address. Listen
 * lists the adapters and records their IPs and MACs so the scanner's own traffic is ignored. It
 * then opens each adapter in promiscuous mode and starts a background worker; StopListening undoes
 * all of this in reverse. Each frame passes through ProcessPacket, which can unwrap ERSPAN (GRE)
 * and HP ERM UDP tunnels recursively, then a protocol-specific method fills a NewDeviceData and
 * hands it to OnDeviceDataReady for MAC normalisation and filtering. CreateOrUpdateDevice either
 * stores a new record and raises NewDeviceFound, or merges the data into the existing record,
 * while pings and reverse DNS lookups are queued for the worker thread so capture is never
 * blocked.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralvorix.FeatureToggles;
using Ralvorix.PassiveScanning.Diagnostics;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Domain.Parsers;
using Ralvorix.PassiveScanning.Handlers;
using Ralvorix.PassiveScanning.Identity;
using Ralvorix.PassiveScanning.Tools;
using PrineMex.Logging;
using PrineMex.Utilities;
using Newtonsoft.Json;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using AddressFamily = System.Net.Sockets.AddressFamily;
using EnterpriseNumbersLookup = Ralvorix.Lookups.EnterpriseNumbers.Lookup;
using IPAddress = System.Net.IPAddress;
using MacOuiLookup = Ralvorix.Lookups.MacOui.Lookup;


namespace Ralvorix.PassiveScanning
{

    public class PassiveScanner : IPassiveScanner
    {
        /// <summary>
        /// Raised only when TryAddNew stores a new record, from inside the packet-arrival callback,
        /// so handlers run on the capture thread and delay further frames from that adapter until
        /// they return.
        /// </summary>
        public event EventHandler<NewDeviceEventArgs> NewDeviceFound;

        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetRadarDevicesContainer _devicesContainer;
        private readonly ICdpParser _cdpParser;
        private readonly ILldpParser _lldpParser;
        private readonly IDhcpHandler _dhcpHandler;
        private readonly IPacketForwardingSettings _packetForwardingSettings;

        /// <summary>
        /// Rolling list of status lines for display; AddNewMessage trims it and NetworkMessages
        /// exposes only the text.
        /// </summary>
        private List<EntryTextColor> _networkMessagesList = new List<EntryTextColor>();
        /// <summary>
        /// Filled from LibPcapLiveDeviceList.Instance in CreateLocalDevicesList and set to null by
        /// StopListening; StopListening and LogCaptureStatistics check for null before using it.
        /// </summary>
        private LibPcapLiveDeviceList _localDevices;
        /// <summary>
        /// Minimum number of minutes between reverse DNS lookups for a known device's IPv4 address;
        /// read by InvestigateIpInformation.
        /// </summary>
        private int _dnsRefreshIntervalInMinutes;
        /// <summary>
        /// Keyed by device name; true while OnPacketArrivalMethod is processing a frame from that
        /// device, false afterwards. OnCaptureDeviceClosing uses this to avoid disposing a device
        /// mid-frame.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _deviceCapturing = new ConcurrentDictionary<string, bool>();
        // Kernel buffer size used when opening capture devices.
        internal const int KernelBufferSizeInBytes = 2 * 1024 * 1024;
        // Counters for rate-limiting blacklisted MAC log output; bounded by MaxTrackedBlacklistedMacs
        // so spoofed source MACs cannot grow this map without limit.
        private readonly ConcurrentDictionary<string, long> _blacklistedMacDropCounts = new ConcurrentDictionary<string, long>();
        internal const int MaxTrackedBlacklistedMacs = 512;
        /// <summary>
        /// Stays 0 until the overflow message is logged, then becomes 1 through
        /// Interlocked.CompareExchange so only one thread logs it; ClearProperties sets it back to
        /// 0.
        /// </summary>
        private int _blacklistedMacCountOverflowLogged;
        // Maximum number of nested tunnel layers that are unwrapped.
        internal const int MaxTunnelDepth = 4;
        /// <summary>
        /// Set to 1 once the depth-limit message is logged. ClearProperties does not reset it, so
        /// the message appears at most once per PassiveScanner instance.
        /// </summary>
        private int _tunnelDepthWarningLogged;
        // (sender, source port) pairs for which the start of an HP ERM session was logged.
        // Capped at MaxReportedHpErmSessions entries.
        private readonly ConcurrentDictionary<
            (IPAddress Sender, ushort SourcePort), byte> _reportedHpErmSessions = new();
        internal const int MaxReportedHpErmSessions = 64;

        // Rejected HP ERM frame counts, keyed by the rejection reason.
        // Logged on events 1, 10, 100, 1000, ... per reason.
        private readonly ConcurrentDictionary<HpErmFrameResult, long> _hpErmFrameRejectedCounts = new();

        // Bounded queue that offloads pings and DNS lookups from the packet capture thread.
        private readonly ConcurrentQueue<(string ipAddress, CaptureDetails detail, bool skipPing)> _snmpWorkQueue = new();
        /// <summary>
        /// Created by StartSnmpWorker and set to null by StopSnmpWorker after the join attempt.
        /// </summary>
        private Thread _snmpWorkerThread;
        /// <summary>
        /// Volatile so the worker loop sees the write from StopSnmpWorker on another thread instead
        /// of a cached value.
        /// </summary>
        private volatile bool _stopSnmpWorker;
        /// <summary>
        /// Collects per-frame processing time from OnPacketArrivalMethod; LogCaptureStatistics
        /// takes reports from it and StopListening resets it.
        /// </summary>
        private readonly CaptureStatistics _captureStatistics = new CaptureStatistics();
        /// <summary>
        /// Accepts every MAC until Listen replaces it with the caller's filter.
        /// </summary>
        private Func<string, bool> _macAddressFilter = m => true;
        /// <summary>
        /// Keys are the local adapters' IP addresses and colon-separated MACs, all lowercased, each
        /// mapped to the Unknown text. The case-insensitive comparer lets OnDeviceDataReady match
        /// its uppercase MACs against these lowercase keys.
        /// </summary>
        private Dictionary<string, string> _networkAddresses = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Keys are IPv4 prefixes such as "192.168.1." with empty values; Listen passes the
        /// dictionary to Pinger.Sweep.
        /// </summary>
        private Dictionary<string, string> _hosts = new Dictionary<string, string>();
        /// <summary>
        /// Stamped on every new CaptureDetails as the name of the capturing machine.
        /// </summary>
        private readonly string _passiveScannerName = Environment.MachineName;
        /// <summary>
        /// Local addresses from Domain.Network.GetLocalIPAddresses. HasProtocolBasedCommunication
        /// checks the keys so that updates carrying one of this machine's own IPv4 addresses are
        /// skipped.
        /// </summary>
        private Dictionary<string, string> _localIpAddresses = new Dictionary<string, string>();

        /// <summary>
        /// Matches a single hyphen or colon; the 200 ms timeout caps how long any one match may
        /// run.
        /// </summary>
        private static readonly Regex _regexMacAddressCleanup =
            new Regex(@"(\x2D|:)", RegexOptions.Compiled, TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// A user agent matching any one of these is not stored: any slash, any whitespace, or a
        /// token ending in .exe, .com, .scr, .bat or .lnk, optionally followed by whitespace and
        /// further text, at the end of the string.
        /// </summary>
        private static readonly List<Regex> _userAgentExclusionPatterns = new List<Regex>
        {
            new Regex(@"\/", RegexOptions.Compiled, TimeSpan.FromMilliseconds(200)),
            new Regex(@"\s", RegexOptions.Compiled, TimeSpan.FromMilliseconds(200)),
            new Regex(@"[^\s]*\.(exe|com|scr|bat|lnk)(\s+.*)?$", RegexOptions.Compiled, TimeSpan.FromMilliseconds(200))
        };


        /// <summary>
        /// Every dependency except the CDP and LLDP parsers is checked and throws
        /// ArgumentNullException when null.
        /// </summary>
        public PassiveScanner(IDateTimeService dateTimeService, IAssetRadarDevicesContainer devicesContainer, ICdpParser cdpParser, ILldpParser lldpParser, IDhcpHandler dhcpHandler, IPacketForwardingSettings packetForwardingSettings)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _devicesContainer = devicesContainer ?? throw new ArgumentNullException(nameof(devicesContainer));
            _cdpParser = cdpParser;
            _lldpParser = lldpParser;
            _dhcpHandler = dhcpHandler ?? throw new ArgumentNullException(nameof(dhcpHandler));
            _packetForwardingSettings = packetForwardingSettings ?? throw new ArgumentNullException(nameof(packetForwardingSettings));
        }

        /// <summary>
        /// Builds a new list holding only the message texts (colors dropped), so callers cannot
        /// change the internal list.
        /// </summary>
        public List<string> NetworkMessages => _networkMessagesList.Select(message => message.Message).ToList();

        /// <summary>
        ///     Main method to start the passive scanning
        /// </summary>
        /// <param name="dnsRefreshIntervalInMinutes"></param>
        /// <param name="networkInterfaces"></param>
        /// <param name="macAddressFilter">Returns <c>true</c> for MAC addresses that should be processed;
        /// frames from all other MAC addresses are dropped.</param>
        public void Listen(int dnsRefreshIntervalInMinutes, List<string> networkInterfaces, Func<string, bool> macAddressFilter)
        {
            _dnsRefreshIntervalInMinutes = dnsRefreshIntervalInMinutes;
            // The filter is stored before any adapter is opened, because frames can reach
            // OnDeviceDataReady as soon as StartCapture runs.
            _macAddressFilter = macAddressFilter;

            // A failure while listing or opening adapters is only logged. Listen still reads the
            // local IPs, runs the sweep and starts the worker, so scanning goes on with whatever
            // adapters did open.
            try
            {
                CreateLocalDevicesList(networkInterfaces);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Error, ex, Resources.Strings.ErrorOccuredInPassiveScannerListen,
                    LoggingType.LogToAllLoggers);
            }

            // The dictionary is replaced as a whole rather than changed in place;
            // HasProtocolBasedCommunication reads it from the capture threads.
            _localIpAddresses = Domain.Network.GetLocalIPAddresses();

            // _hosts holds the IPv4 prefixes gathered in GetLocalNetworkDevices and is empty when
            // no adapter was processed.
            Pinger.Sweep(_hosts);
            // The worker starts last; probes queued by capture callbacks before this point wait in
            // the queue until it runs.
            StartSnmpWorker();
        }

        /// <summary>
        ///     Stop the passive scanning
        /// </summary>
        public void StopListening()
        {
            // The worker is stopped first and drains the queue before it exits, so queued probe
            // results are written before ClearProperties empties the container.
            StopSnmpWorker();
            ClearProperties();
            _captureStatistics.Reset();

            if (_localDevices == null)
            {
                return;
            }

            // Handlers are detached before closing, so no new frame enters OnPacketArrivalMethod.
            // A callback already running keeps its device's _deviceCapturing flag at true until it
            // finishes.
            foreach (LibPcapLiveDevice device in _localDevices
                         .Where(device => device != null))
            {
                device.OnPacketArrival -= OnPacketArrivalMethod;
            }

            // Runs before _deviceCapturing is cleared, because it needs those flags to find
            // devices that are still inside a callback.
            OnCaptureDeviceClosing();

            _deviceCapturing.Clear();
            _localDevices = null;
        }

        private void OnCaptureDeviceClosing()
        {
            // Disposes every open device in passes 100 ms apart, skipping devices whose callback
            // is running. On the pass where attempts equals maxAttempts (the sixth), any device
            // still open is disposed regardless. A device that stays busy is therefore disposed
            // after about 500 ms of waiting.
            const int maxAttempts = 5;
            int attempts = 0;

            // The loop ends early once no device reports Opened.
            while (attempts <= maxAttempts && _localDevices.Any(device => device.Opened))
            {
                foreach (LibPcapLiveDevice device in _localDevices.Where(device => device.Opened))
                {
                    try
                    {
                        if (attempts == maxAttempts)
                        {
                            device.Dispose();
                            continue;
                        }

                        // A device with no entry has never delivered a frame, so no callback can
                        // be running for it and it is disposed at once.
                        if (_deviceCapturing.TryGetValue(device.Name, out var capturing))
                        {
                            // Only dispose when the packet arrival callback is not running.
                            if (!capturing)
                            {
                                device.Dispose();
                            }
                        }
                        else
                        {
                            device.Dispose();
                        }
                    }
                    catch
                    {
                        // An exception from one device is ignored so the others still close; if
                        // that device still reports Opened it is tried again on the next pass.
                        continue;
                    }
                }
                attempts++;
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Enqueue a probe for background processing by the worker thread.
        /// If the queue is full the work is dropped — the device will be
        /// re-discovered on the next capture cycle.
        /// </summary>
        private void EnqueueSnmpProbe(string ipAddress, CaptureDetails detail, bool skipPing)
        {
            // Count on a ConcurrentQueue is a snapshot. The 50,000 cap bounds growth when frames
            // queue probes faster than the worker's ping and DNS calls complete.
            if (_snmpWorkQueue.Count >= 50000)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                    $"[SNMP Queue] Queue is full ({50000} items) — dropping SNMP probe for {ipAddress}",
                    LoggingType.LogToAllLoggers);
                return;
            }
            _snmpWorkQueue.Enqueue((ipAddress, detail, skipPing));
        }

        private void StartSnmpWorker()
        {
            _stopSnmpWorker = false;
            // A background thread, so it does not keep the process alive at exit.
            _snmpWorkerThread = new Thread(SnmpWorkerMethod)
            {
                IsBackground = true,
                Name = "PassiveScanner-SnmpWorker"
            };
            _snmpWorkerThread.Start();
        }

        private void StopSnmpWorker()
        {
            _stopSnmpWorker = true;
            if (_snmpWorkerThread == null)
            {
                return;
            }

            // Join waits up to 10 s. A ping or DNS call in progress, plus draining the remaining
            // queue, can take longer; in that case the thread is left running and only the
            // reference is dropped.
            if (!_snmpWorkerThread.Join(TimeSpan.FromSeconds(10)))
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Warning,
                    "[SNMP Worker] Worker thread did not stop within 10 s — it may still be processing a probe",
                    LoggingType.LogToAllLoggers);
            }
            _snmpWorkerThread = null;
        }

        /// <summary>Background thread that processes probes enqueued by the capture thread.</summary>
        private void SnmpWorkerMethod()
        {
            while (!_stopSnmpWorker)
            {
                try
                {
                    // A true flag runs DoSnmpProbeOnDevice, which pings; a false flag runs
                    // AddNetbiosName, which does a reverse DNS lookup. Either way the record is
                    // then marked dirty so its changed fields are picked up.
                    if (_snmpWorkQueue.TryDequeue(out var work))
                    {
                        if (work.skipPing) DoSnmpProbeOnDevice(work.ipAddress, work.detail);
                        else AddNetbiosName(work.ipAddress, work.detail);

                        work.detail.IsDirty = true;
                    }
                    else
                    {
                        // Sleeping 100 ms on an empty queue avoids a busy spin; a new item waits
                        // at most about that long.
                        Thread.Sleep(100);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the loop goes on, so one failing probe does not
                    // stop the worker.
                    Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                        "[SNMP Worker] Unhandled exception processing SNMP probe",
                        LoggingType.LogToAllLoggers);
                }
            }
            // Drain remaining items before exiting
            while (_snmpWorkQueue.TryDequeue(out var work))
            {
                // After the stop flag is set, the remaining items are still processed with their
                // exceptions ignored. This can lengthen the wait in StopSnmpWorker.
                try
                {
                    if (work.skipPing) DoSnmpProbeOnDevice(work.ipAddress, work.detail);
                    else AddNetbiosName(work.ipAddress, work.detail);
                    work.detail.IsDirty = true;
                }
                catch
                {
                    /* best effort drain */
                }
            }
        }

        private void ClearProperties()
        {
            // Resets the per-session state. The plain collections are replaced with new instances
            // and the concurrent maps are cleared. _tunnelDepthWarningLogged is not touched here,
            // and capture statistics are reset separately by StopListening.
            _devicesContainer.Clear();
            _localIpAddresses = new Dictionary<string, string>();
            _hosts = new Dictionary<string, string>();
            _networkAddresses = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            _networkMessagesList = new List<EntryTextColor>();
            _blacklistedMacDropCounts.Clear();
            _blacklistedMacCountOverflowLogged = 0;
            _reportedHpErmSessions.Clear();
            _hpErmFrameRejectedCounts.Clear();
        }

        private void ShowNetworkErrorMessage()
        {
            // Shown in red when LibPcap lists no adapters at all.
            AddNewMessage(Resources.Strings.NoNetworkDevicesFound, Color.Red);
            AddNewMessage(Resources.Strings.MakeSureWinPacpIsEnabled, Color.Red);
            AddNewMessage(Resources.Strings.AndThereIsTheProperPermisonsSetForTheInstallationUser,
                Color.Red);
            AddNewMessage(Resources.Strings.AndThereAreNetworksInterfacesCardsPlugedIn, Color.Red);
        }

        private IEnumerable<LibPcapLiveDevice> GetNetworkDevices(ICollection<string> networkInterfaces)
        {
            // Matches a {"..."} segment in an interface name; used only as a sort key below.
            var networkTagLocationRegex = new Regex("\\{\".*?\"\\}", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            // An adapter is kept when no interface list is given, or when its MAC text
            // (PhysicalAddress.ToString, hex without separators) is in the list, ignoring case.
            // Sorting puts non-Hyper-V adapters first (false sorts before true), then names
            // without the {"..."} segment, then orders by description; OpenCaptureDevices opens
            // adapters in this order.
            return _localDevices
                .Where(device => networkInterfaces == null ||
                                 networkInterfaces.Count == 0 ||
                                 networkInterfaces.Contains(device.Interface.MacAddress.ToString(),
                                     StringComparer.InvariantCultureIgnoreCase))
                .OrderBy(device => device.Description.Contains("Hyper-V", StringComparison.OrdinalIgnoreCase))
                .ThenBy(device => networkTagLocationRegex.IsMatch(device.Interface.Name))
                .ThenBy(device => device.Description);
        }

        /// <summary>
        ///     Collecting all local devices and IpAddresses
        /// </summary>
        private void GetLocalNetworkDevices(PcapAddress address)
        {
            var addressString = address.Addr.ipAddress.ToString();
            // Only IPv4 addresses yield a prefix, because GetSubnet splits on dots; IPv6 addresses
            // are still recorded as local below.
            if (address.Addr.ipAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                string subnet = GetSubnet(addressString);
                AddSubnetRange(subnet);
            }

            AddHostRange(addressString, address);
        }


        private void AddSubnetRange(string subnet)
        {
            if (!_hosts.ContainsKey(subnet))
            {
                _hosts.Add(subnet, string.Empty);
            }
        }

        private static string GetSubnet(string ss)
        {
            string[] sdata = ss.Split('.');
            return sdata[0] + "." + sdata[1] + "." + sdata[2] + ".";
        }

        private void AddHostRange(string hostOrIp, PcapAddress address)
        {
            // Lowercased so that textual forms differing only in case map to one key; the blue
            // message is shown only the first time an address is added.
            hostOrIp = hostOrIp.ToLowerInvariant();
            if (!_networkAddresses.ContainsKey(hostOrIp))
            {
                _networkAddresses.Add(hostOrIp, Resources.Strings.Unknown);
                AddNewMessage(string.Format(Resources.Strings.FoundIpAddress, address.Addr.ipAddress), Color.Blue);
            }
        }

        private void AddRangeToKnownIpAddresses(string macAddress)
        {
            // Receives the lowercased colon form of an adapter MAC, so OnDeviceDataReady can drop
            // frames sent by the scanner's own adapters.
            if (!_networkAddresses.ContainsKey(macAddress))
            {
                _networkAddresses.Add(macAddress, Resources.Strings.Unknown);
            }
        }

        private void ProcessLocalNetworks(LibPcapLiveDevice device)
        {
            AddNewMessage(Resources.Strings.GettingThisNetworkAdaptersIpAddress + device.Description, Color.Blue);
            AddNewMessage(Resources.Strings.AddingMac + device.Interface.MacAddress, Color.Blue);

            // Only PcapAddress entries are read; each one adds its IP address and, for IPv4, its
            // prefix.
            foreach (var address in device.Interface.Addresses.Where(d => d is PcapAddress))
            {
                GetLocalNetworkDevices(address as PcapAddress);
            }
            // For example "001A2B3C4D5E" becomes "00:1a:2b:3c:4d:5e", the same colon shape
            // OnDeviceDataReady builds before it uppercases.
            AddRangeToKnownIpAddresses(FormatPlainMacAddress(device.Interface.MacAddress.ToString()).ToLowerInvariant());
            AddNewMessage(string.Empty, Color.Blue);
        }

        private void ProcessLocalNetworks(List<string> networkInterfaces)
        {
            // ToList fixes the filtered, ordered selection so the same adapters are registered and
            // then opened.
            var localDevices = GetNetworkDevices(networkInterfaces).ToList();
            foreach (var device in localDevices)
            {
                ProcessLocalNetworks(device);
            }

            ShowAllValidatedNetworkAddresses();
            // Adapters are opened only after all local addresses are registered, so the first
            // frames are already checked against the full list of local MACs.
            OpenCaptureDevices(localDevices);
        }

        /// <summary>
        /// Open every capture device independently with fault isolation.
        /// A single adapter that fails to open or start capture logs a warning and
        /// is skipped; the remaining devices still initialise.
        /// </summary>
        internal void OpenCaptureDevices(IEnumerable<ILiveDevice> devices)
        {
            foreach (var device in devices)
            {
                try
                {
                    CaptureDevice(device);
                }
                catch (Exception ex)
                {
                    Logger.LogSection(LogSection.PassiveScanning, LogLevel.Warning, ex,
                        $"[PassiveScanner] device '{device.Description}' ({device.Name}) failed to open or start capture - skipping it.",
                        LoggingType.LogToAllLoggers);
                }
            }
        }

        /// <summary>
        /// Capture device configuration: promiscuous mode with the enlarged kernel buffer.
        /// </summary>
        internal static DeviceConfiguration CreateCaptureDeviceConfiguration()
        {
            return new DeviceConfiguration
            {
                Mode = DeviceModes.Promiscuous,
                KernelBufferSize = KernelBufferSizeInBytes
            };
        }

        private void CaptureDevice(ILiveDevice device)
        {
            // The handler is attached before Open and StartCapture, so the first captured frame is
            // not missed. If a later step throws, OpenCaptureDevices logs the error and moves on
            // to the next device.
            device.OnPacketArrival += OnPacketArrivalMethod;
            OpenCaptureDevice(device);
            // Set on the opened device; only frames matching the BPF expression "ip or arp" reach
            // the callback.
            device.Filter = "ip or arp";
            device.StartCapture();
        }

        private static void OpenCaptureDevice(ILiveDevice device)
        {
            try
            {
                // Size the kernel buffer (see KernelBufferSizeInBytes).
                device.Open(CreateCaptureDeviceConfiguration());
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Warning, ex,
                    $"{device.Description} failed to open at {KernelBufferSizeInBytes / (1024 * 1024)} MB kernel buffer - falling back to SharpPcap default.",
                    LoggingType.LogToAllLoggers);

                // The retry leaves out KernelBufferSize. An exception here propagates to
                // OpenCaptureDevices, which skips the device; the warning above reports the size
                // as 2 MB (2 * 1024 * 1024 / (1024 * 1024)).
                device.Open(new DeviceConfiguration
                {
                    Mode = DeviceModes.Promiscuous
                });
            }
        }

        private void ShowAllValidatedNetworkAddresses()
        {
            AddNewMessage(string.Empty, Color.Red);
            AddNewMessage(Resources.Strings.TheFinalListOfValidNetworkInterfaces, Color.Red);
            foreach (KeyValuePair<string, string> pair in _networkAddresses)
            {
                // Each line shows the stored value (the Unknown text), then the Begin text, then
                // the local address or MAC.
                AddNewMessage(pair.Value + Resources.Strings.Begin + pair.Key, Color.Red);
            }
            AddNewMessage(string.Empty, Color.Red);
        }

        /// <summary>
        /// Initiates listening for available methods.
        /// </summary>
        /// <param name="networkInterfaces">The network interfaces.</param>
        private void CreateLocalDevicesList(List<string> networkInterfaces)
        {
            _localDevices = LibPcapLiveDeviceList.Instance;

            // With no adapters only the error lines are shown; ProcessLocalNetworks does not run
            // and nothing is opened.
            if (_localDevices.Any())
            {
                ProcessLocalNetworks(networkInterfaces);
                return;
            }

            ShowNetworkErrorMessage();
        }

        private void OnPacketArrivalMethod(object sender, PacketCapture packetCapture)
        {
            var deviceName = string.Empty;
            var startTicks = System.Diagnostics.Stopwatch.GetTimestamp();
            // SharpPcap's capture thread is marked as a background thread so it does not keep the
            // process alive.
            Thread.CurrentThread.IsBackground = true;
            try
            {
                if (sender is LibPcapLiveDevice device)
                {
                    deviceName = device.Name;
                    // Marks the device busy so OnCaptureDeviceClosing does not dispose it while
                    // this frame is processed.
                    _deviceCapturing.AddOrUpdate(deviceName, true, (k, v) => true);
                    ProcessCapturedDevice(device, packetCapture.GetPacket());
                }
            }
            catch (Exception ex)
            {
                // A failure on one frame is logged at Debug level and capture continues with the
                // next frame.
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                    Resources.Strings.ErrorOccuredInPassiveScannerOnPacketArrivalMethod + deviceName,
                    LoggingType.LogToAllLoggers);
            }
            finally
            {
                // Elapsed Stopwatch ticks are recorded for every call, including failed frames and
                // senders that are not LibPcap devices. TryUpdate changes the flag only from true
                // to false.
                _captureStatistics.RecordFrame(System.Diagnostics.Stopwatch.GetTimestamp() - startTicks);
                // Mark the device as no longer processing a packet.
                if (!string.IsNullOrEmpty(deviceName))
                    _deviceCapturing.TryUpdate(deviceName, false, true);
            }
        }

        public void LogCaptureStatistics()
        {
            var interfaceCounters = new List<InterfaceCounters>();
            // The field is read once into a local, so StopListening setting it to null during the
            // loop has no effect here; closed devices are skipped.
            var localDevices = _localDevices;
            if (localDevices != null)
            {
                foreach (LibPcapLiveDevice device in localDevices)
                {
                    try
                    {
                        if (!device.Opened)
                        {
                            continue;
                        }

                        ICaptureStatistics statistics = device.Statistics;
                        interfaceCounters.Add(new InterfaceCounters(
                            device.Interface?.FriendlyName ?? device.Name,
                            statistics.ReceivedPackets,
                            statistics.DroppedPackets,
                            statistics.InterfaceDroppedPackets));
                    }
                    catch (Exception ex)
                    {
                        Logger.LogSection(LogSection.PassiveScanningDiagnostics, LogLevel.Debug, ex,
                            "[Capture Statistics] Failed to read the statistics of device " + device.Name,
                            LoggingType.LogToAllLoggers);
                    }
                }
            }

            // Combines the accumulated timing with each open interface's received, dropped and
            // interface-dropped packet counts, using the current UTC time as the report time.
            CaptureStatisticsReport report = _captureStatistics.TakeReport(DateTime.UtcNow, interfaceCounters);
            Logger.LogSection(LogSection.PassiveScanningDiagnostics, LogLevel.Debug, report.ToString(),
                LoggingType.LogToAllLoggers);
        }

        private string GetHardwareAddress(LibPcapLiveDevice device)
        {
            // Returns the adapter's first gateway address as text, or null when any link in the
            // chain is missing; the result becomes NewDeviceData.DefaultGateway.
            return device?.Interface?.GatewayAddresses?.FirstOrDefault()?.ToString();
        }

        private string GetIpAddress(LibPcapLiveDevice device)
        {
            // Sorting by address family puts InterNetwork (IPv4) before InterNetworkV6, so an IPv4
            // address is preferred; the result is stored as NetMask.
            return device?.Interface?.Addresses
                .OrderBy(address => address.Addr?.ipAddress?.AddressFamily)
                .Where(address => address is PcapAddress)
                .Select(address => address.Addr.ipAddress.ToString())
                .FirstOrDefault();
        }

        private void ProcessCapturedDevice(LibPcapLiveDevice device, RawCapture rawCapture)
        {
            var defaultGateway = GetHardwareAddress(device);
            var ipSubnet = GetIpAddress(device);
            // Parsed with the capture's own link-layer type; the adapter's gateway and address are
            // attached before processing starts at tunnel depth 0.
            var packet = Packet.ParsePacket(rawCapture.LinkLayerType, rawCapture.Data);

            var newDeviceData = new NewDeviceData
            {
                DefaultGateway = defaultGateway,
                NetMask = ipSubnet
            };

            ProcessPacket(packet, newDeviceData, tunnelDepth: 0);
        }

        private void ProcessPacketData(ArpPacket arpPacket, NewDeviceData newDeviceData)
        {
            // Identity comes from the ARP payload's sender fields, not from the Ethernet header,
            // and this overload does not check IsForwarded. Missing fields become empty strings,
            // and OnDeviceDataReady drops an empty MAC.
            var ipAddress = arpPacket?.SenderProtocolAddress?.ToString() ?? string.Empty;
            var macAddress = arpPacket?.SenderHardwareAddress?.ToString() ?? string.Empty;
            newDeviceData.MacAddress = macAddress;
            newDeviceData.SetIpAddress(ipAddress);
            newDeviceData.CaptureProtocol = CaptureProtocol.Arp;
            newDeviceData.ProtocolText = Resources.Strings.Arp;
            OnDeviceDataReady(newDeviceData);
        }

        private void ProcessPacketData(EthernetPacket ethernetPacket, TcpPacket tcpPacket, NewDeviceData newDeviceData)
        {
            // ipPacket is null when the segment's parent is not an IP packet; the address setters
            // below then receive null.
            var ipPacket = tcpPacket.ParentPacket as IPPacket;
            // Forwarded frames do not carry a trustworthy L2 source MAC.
            if (!IsEthernetMacTrusted(newDeviceData))
            {
                return;
            }

            // A segment sent to port 139 or 445 comes from the SMB client, so the source MAC and
            // IP identify it. Segments that SmbParser cannot parse are ignored.
            if (tcpPacket.DestinationPort == 139 || tcpPacket.DestinationPort == 445)
            {
                var smbData = SmbParser.Parse(tcpPacket);
                if (smbData != null)
                {
                    newDeviceData.MacAddress = ethernetPacket.SourceHardwareAddress.ToString();
                    newDeviceData.SetIpAddress(ipPacket?.SourceAddress?.ToString());
                    newDeviceData.CaptureProtocol = CaptureProtocol.Smb;
                    newDeviceData.SmbData = smbData;
                    OnDeviceDataReady(newDeviceData);
                }
            }
            else if (tcpPacket.SourcePort == 139 || tcpPacket.SourcePort == 445)
            {
                // A segment sent from port 139 or 445 is the server's reply, so the destination
                // side is recorded; in both branches the recorded device is the client.
                var smbData = SmbParser.Parse(tcpPacket);
                if (smbData != null)
                {
                    newDeviceData.MacAddress = ethernetPacket.DestinationHardwareAddress.ToString();
                    newDeviceData.SetIpAddress(ipPacket?.DestinationAddress?.ToString());
                    newDeviceData.CaptureProtocol = CaptureProtocol.Smb;
                    newDeviceData.SmbData = smbData;
                    OnDeviceDataReady(newDeviceData);
                }
            }
            else if (IsHttpTraffic(tcpPacket, ipPacket))
            {
                // Only plain GET requests reach this branch; the sender is the HTTP client, and a
                // missing User-Agent line leaves UserAgent null.
                var userAgent = GetUserAgent(tcpPacket);
                newDeviceData.MacAddress = ethernetPacket.SourceHardwareAddress.ToString();
                newDeviceData.SetIpAddress(ipPacket?.SourceAddress?.ToString());
                newDeviceData.CaptureProtocol = CaptureProtocol.Http;
                newDeviceData.ProtocolText = Resources.Strings.Http;
                newDeviceData.UserAgent = userAgent;
                OnDeviceDataReady(newDeviceData);
            }
        }

        private static string? GetUserAgent(TcpPacket tcpPacket)
        {
            // Decodes the whole payload as ASCII, splits it on line feeds and takes the first line
            // that contains "User-Agent" with that token removed. Returns null when no such line
            // exists.
            var packetAsString = Encoding.ASCII.GetString(tcpPacket.PayloadData);
            var t = packetAsString.Split('\n');
            var userAgentLine = t.Where(x => x.Contains("User-Agent"))
                .FirstOrDefault();
            return userAgentLine?.Replace("User-Agent", string.Empty);
        }

        private static bool IsHttpTraffic(TcpPacket tcpPacket, IPPacket ipPacket)
        {
            var isHttpTraffic = false;
            // Needs more than four payload bytes, so a payload of exactly "GET " is not counted.
            // The first four bytes are compared with "GET " ignoring case, so other HTTP methods
            // are not recognised.
            if (ipPacket != null &&
                tcpPacket.PayloadData != null &&
                tcpPacket.PayloadData.Length > 4)
            {
                //We need at least 4 bytes to determine something
                if (Encoding.ASCII
                    .GetString(tcpPacket.PayloadData.Take(4).ToArray())
                    .Equals("GET ", StringComparison.InvariantCultureIgnoreCase))
                {
                    isHttpTraffic = true;
                }
            }

            return isHttpTraffic;
        }

        /// <summary>
        /// The TCP and IP overloads of ProcessPacketData call this before they read Ethernet
        /// addresses; the ARP, CDP and LLDP paths take their MAC from the payload and do not.
        /// </summary>
        internal static bool IsEthernetMacTrusted(NewDeviceData data)
        {
            // Forwarded frames carry an L2 source MAC that does not belong to the device itself.
            return !data.IsForwarded;
        }

        private void ProcessPacketData(EthernetPacket? ethernetPacket, IPPacket ipPacket, NewDeviceData newDeviceData)
        {
            // See ProcessPacketData(Tcp).
            if (!IsEthernetMacTrusted(newDeviceData))
            {
                return;
            }

            // Any source that is not IPv4, including a missing one, goes into ipv6Address. Both
            // setters are called, with one argument always empty, so each frame supplies one
            // address family.
            var ipv4Address = string.Empty;
            var ipv6Address = string.Empty;

            if (ipPacket?.SourceAddress?.AddressFamily == AddressFamily.InterNetwork)
            {
                ipv4Address = ipPacket?.SourceAddress?.ToString();
            }
            else
            {
                ipv6Address = ipPacket?.SourceAddress?.ToString() ?? string.Empty;
            }

            // A missing Ethernet layer gives an empty MAC, which OnDeviceDataReady drops.
            newDeviceData.MacAddress = ethernetPacket?.SourceHardwareAddress?.ToString() ?? string.Empty;
            newDeviceData.SetIpAddress(ipv4Address);
            newDeviceData.SetIpAddress(ipv6Address);

            ProcessPacketDataUdp(newDeviceData, ipv6Address);
        }

        private void ProcessPacketDataUdp(NewDeviceData newDeviceData, string ipv6Address)
        {
            // The protocol is UDPv6 whenever the source was not IPv4, otherwise UDP.
            if (!string.IsNullOrEmpty(ipv6Address))
            {
                newDeviceData.CaptureProtocol = CaptureProtocol.UdPv6;
                newDeviceData.ProtocolText = Resources.Strings.UDPv6;
                OnDeviceDataReady(newDeviceData);
            }
            else
            {
                newDeviceData.CaptureProtocol = CaptureProtocol.Udp;
                newDeviceData.ProtocolText = Resources.Strings.UDP;
                OnDeviceDataReady(newDeviceData);
            }
        }

        /// <summary>
        /// Validates the specified MAC address.
        /// </summary>
        /// <param name="mac">The mac.</param>
        /// <returns></returns>
        internal static bool IsValidMacAddress(string? mac)
        {
            // Only the length is checked: 17 characters is the colon form "AA:BB:CC:DD:EE:FF", 12
            // hex digits plus 5 colons.
            return mac is not null && mac.Length == 17;
        }


        private void OnDeviceDataReady(NewDeviceData data)
        {
            if (string.IsNullOrEmpty(data.MacAddress))
            {
                return;
            }

            // The unformatted value is kept for the log line below.
            var mac = data.MacAddress;

            //First get a correct formatted MAC address. Make sure it's always ending up to be uppercase
            data.MacAddress = FormatPlainMacAddress(data.MacAddress).ToUpperInvariant();

            // For example "001122AABBCC" becomes "00:11:22:AA:BB:CC" and passes. A non-hex value
            // formats to an empty string and is logged and dropped here.
            if (!IsValidMacAddress(data.MacAddress))
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                    $"[Invalid MAC] Filtered out packet due to invalid MAC format. Original: {mac}, Formatted: {data.MacAddress}",
                    LoggingType.LogToAllLoggers);
                return;
            }

            //Filter out the addresses of the local network adapters.
            if (_networkAddresses.ContainsKey(data.MacAddress))
            {
                return;
            }

            // Detection runs before the MAC filter, on every MAC that passed the local-adapter
            // check; DhcpData is null for frames that carried no DHCP.
            data.IsAndroidRandomized = AndroidRandomizedMacDetector.IsAndroidRandomizedMac(data.MacAddress, data.DhcpData);

            //IF someone excludes all MAC addresses we would process none of them
            if (_macAddressFilter?.Invoke(data.MacAddress) != true)
            {
                RecordBlacklistedMacDrop(data.MacAddress);
                return;
            }

            // Reaching this point means the MAC is normalised, 17 characters long, not a local
            // adapter's and accepted by the filter.
            CreateOrUpdateDevice(data);
        }

        // macKey is already normalized by FormatPlainMacAddress + ToUpperInvariant in
        // OnDeviceDataReady, so one case shape is consistent across the dictionary.
        private void RecordBlacklistedMacDrop(string macKey)
        {
            // Bound the map against spoofed-MAC flood. Once capacity is hit, log once and
            // stop tracking new MACs; existing tracked entries keep accumulating.
            if (!_blacklistedMacDropCounts.TryGetValue(macKey, out _)
                && _blacklistedMacDropCounts.Count >= MaxTrackedBlacklistedMacs)
            {
                // Once 512 distinct MACs are tracked, a MAC not already present is neither counted
                // nor logged; only the first such overflow writes a message.
                if (Interlocked.CompareExchange(ref _blacklistedMacCountOverflowLogged, 1, 0) == 0)
                {
                    Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                        $"[Blacklisted MAC] Tracking {MaxTrackedBlacklistedMacs} distinct blacklisted MACs; " +
                        "additional MACs will be dropped silently (likely a MAC-spoofed flood).",
                        LoggingType.LogToAllLoggers);
                }
                return;
            }

            // AddOrUpdate increments each key atomically. For example, the 10th drop from one MAC
            // returns 10 and is logged; the 11th returns 11 and is not.
            long count = _blacklistedMacDropCounts.AddOrUpdate(macKey, 1, (_, c) => c + 1);
            // Log only round ten-fold checkpoints: 1, 10, 100, 1000, ...
            if (ShouldLogBlacklistedMacDrop(count))
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                    count == 1
                        ? $"[Blacklisted MAC] Dropping packet from blacklisted MAC: {macKey}"
                        : $"[Blacklisted MAC] Dropping packet from blacklisted MAC: {macKey} (#{count}, rate-limited at powers-of-10)",
                    LoggingType.LogToAllLoggers);
            }
        }

        /// <summary>
        /// Periodic log checkpoint policy for blacklisted MAC drops. Returns <c>true</c>
        /// only when <paramref name="count"/> is exactly a power of ten (1, 10, 100, ...).
        /// </summary>
        internal static bool ShouldLogBlacklistedMacDrop(long count)
        {
            // Divides by ten while the value ends in zero: 1000 goes 100, 10, 1 and returns true;
            // 2000 stops at 2 and returns false. Zero and negative values never enter the loop and
            // return false.
            while (count >= 1 && count % 10 == 0)
            {
                count /= 10;
            }
            return count == 1;
        }

        private bool TryHandleDhcp(UdpPacket udpPacket, EthernetPacket ethernetPacket, IPPacket ipPacket,
            NewDeviceData newDeviceData)
        {
            // Three outcomes are possible. Handled emits the data. NotDhcp returns false, so the
            // caller treats the frame as plain UDP. Any other result returns true, so the frame is
            // consumed without emitting anything.
            var dhcpResult = _dhcpHandler.TryHandle(udpPacket, ethernetPacket, ipPacket, newDeviceData);
            if (dhcpResult == DhcpHandleResult.Handled)
            {
                OnDeviceDataReady(newDeviceData);
            }

            return dhcpResult != DhcpHandleResult.NotDhcp;
        }

        private void ProcessIpv4AndIpv6Packets(EthernetPacket ethernetPacket, Packet packet, NewDeviceData newDeviceData)
        {
            // Reached only after ProcessTransportPacket found a UDP layer, so udpPacket is
            // present; its parent becomes the IP packet used for DHCP and addresses.
            var udpPacket = packet.Extract<UdpPacket>();
            var ipPacket = (IPPacket)udpPacket.ParentPacket;

            if (!TryHandleDhcp(udpPacket, ethernetPacket, ipPacket, newDeviceData))
            {
                ProcessPacketData(ethernetPacket, ipPacket, newDeviceData);
            }
        }

        private void ProcessPacket(
            Packet packet,
            NewDeviceData newDeviceData,
            int tunnelDepth)
        {
            // Checks run in a fixed order and the first match wins: ERSPAN/GRE, HP ERM UDP tunnel,
            // ARP, CDP, LLDP, then TCP or UDP. Any GRE frame returns here, even when no inner
            // frame can be extracted. With MaxTunnelDepth at 4, frames at depths 0 to 3 may be
            // unwrapped, and a frame at depth 4 skips both tunnel branches.
            if (tunnelDepth < MaxTunnelDepth &&
                _packetForwardingSettings.IsErspanEnabled &&
                packet is EthernetPacket &&
                IsErspanIntermediateHeader(packet))
            {
                // Only descend into the ERSPAN branch when the outer Ethernet carries a GRE
                // (IPv4 protocol 47) payload.
                ProcessErspanPacket(packet, newDeviceData, tunnelDepth);
                return;
            }

            // HP ERM UDP tunnel: gated by the depth limit and the configured tunnel port.
            if (tunnelDepth < MaxTunnelDepth &&
                _packetForwardingSettings.IsUdpTunnelEnabled &&
                packet is EthernetPacket)
            {
                // The parser checks the raw frame against the configured tunnel port; NotTunneled
                // falls through to ordinary handling below.
                var frameResult = HpErmTunnelParser.TryExtractInnerFrame(
                    packet.Bytes,
                    _packetForwardingSettings.UdpTunnelPort,
                    out byte[] innerFrame);

                if (frameResult != HpErmFrameResult.NotTunneled)
                {
                    if (frameResult == HpErmFrameResult.Unwrapped)
                    {
                        // The depth passed here is unchanged; the byte[] overload of ProcessPacket
                        // adds one and marks the inner data as forwarded.
                        LogHpErmSessionStart(packet);
                        ProcessPacket(innerFrame, newDeviceData, tunnelDepth,
                            CaptureProtocol.UdpTunneled);
                        return;
                    }

                    // Any other result is a rejected tunnel frame: it is counted, logged at
                    // checkpoints, and not processed further.
                    EmitHpErmHdr3Diagnostic(packet, frameResult);
                    return;
                }
            }

            var arpPacket = packet.Extract<ArpPacket>();
            if (arpPacket != null)
            {
                // An ARP layer without an Ethernet header is dropped, because the else branches
                // are skipped once ARP is found.
                if (packet is EthernetPacket)
                {
                    ProcessPacketData(arpPacket, newDeviceData);
                }
            }
            else if (FeatureTogglesProvider.IsCdpScanningEnabled && packet is EthernetPacket && CdpPacket.IsCdpPacket(packet.Bytes.AsSpan()))
            {
                // CDP detection and parsing work on the raw frame bytes rather than on a parsed
                // layer; both feature toggles are read for each frame.
                ProcessCdpPacket(packet.Bytes.AsSpan(), newDeviceData);
            }
            else if (FeatureTogglesProvider.IsLldpScanningEnabled && packet.Extract<LldpPacket>() is { } lldpPacket)
            {
                ProcessLldpPacket(lldpPacket, newDeviceData);
            }
            else
            {
                // The check comes before normal handling. At depth 4 a frame that could still be
                // unwrapped goes through ProcessTransportPacket like any other frame.
                LogTunnelDepthLimitReached(packet, tunnelDepth);
                ProcessTransportPacket(packet, newDeviceData);
            }
        }

        /// <summary>
        /// Emits a single debug entry per session when a tunnelled frame arrives beyond
        /// <see cref="MaxTunnelDepth"/> and is therefore not unwrapped any further.
        /// </summary>
        private void LogTunnelDepthLimitReached(Packet packet, int tunnelDepth)
        {
            // Cheap exits come before the more costly tunnel parse below.
            if (tunnelDepth < MaxTunnelDepth || _tunnelDepthWarningLogged != 0)
            {
                return;
            }

            if (packet is not EthernetPacket)
            {
                return;
            }

            // Logs only when the frame would otherwise have been unwrapped, meaning it is GRE or
            // the HP ERM parser reports Unwrapped on the configured port. This check does not read
            // the enable flags.
            if (!IsErspanIntermediateHeader(packet) &&
                HpErmTunnelParser.TryExtractInnerFrame(packet.Bytes, _packetForwardingSettings.UdpTunnelPort, out _) !=
                HpErmFrameResult.Unwrapped)
            {
                return;
            }

            // CompareExchange lets only one thread log, even when several passed the plain read
            // above.
            if (Interlocked.CompareExchange(ref _tunnelDepthWarningLogged, 1, 0) != 0)
            {
                return;
            }

            Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                $"[PassiveScanner] HP ERM unwrap depth limit ({MaxTunnelDepth}) reached; " +
                "further nested ERM frames will be dropped.",
                LoggingType.LogToAllLoggers);
        }

        /// <summary>
        /// Unwraps an ERSPAN frame carried in GRE and processes the inner frame.
        /// </summary>
        private void ProcessErspanPacket(Packet packet, NewDeviceData newDeviceData, int tunnelDepth)
        {
            try
            {
                // A null result means the GRE payload held no usable inner frame; the frame is
                // then dropped, because ProcessPacket has already returned for it.
                var innerFrame = GreTunnelParser.TryExtractInnerFrame(packet.Bytes);
                if (innerFrame == null)
                {
                    return;
                }

                // The inner data is tagged GreTunneled and forwarded; parse errors from either
                // step are logged at Debug level.
                ProcessPacket(innerFrame, newDeviceData, tunnelDepth, CaptureProtocol.GreTunneled);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                    "[PassiveScanner] Failed to unwrap ERSPAN packet",
                    LoggingType.LogToAllLoggers);
            }
        }

        /// <summary>
        /// Logs the first frame seen from each HP ERM (sender, source port) pair.
        /// </summary>
        private void LogHpErmSessionStart(Packet packet)
        {
            // Both the IP and the UDP layer are needed to build the session key; without either,
            // nothing is logged.
            var parentPacket = packet.Extract<IPPacket>();
            var childPacket = packet.Extract<UdpPacket>();

            if (parentPacket == null || childPacket == null)
            {
                return;
            }

            var sender = parentPacket.SourceAddress;
            var sourcePort = childPacket.SourcePort;
            // At most MaxReportedHpErmSessions (64) distinct pairs are ever logged between calls
            // to ClearProperties.
            if (!IsFirstFrameOfHpErmSession(sender, sourcePort))
            {
                return;
            }

            Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                $"[PassiveScanner] HP ERM session started from {sender}:{sourcePort}",
                LoggingType.LogToAllLoggers);
        }

        /// <summary>
        /// Emits a Debug diagnostic for an HP ERM UDP frame the unwrap parser rejected.
        /// Counts rejections per reason and logs only at counter checkpoints.
        /// </summary>
        private void EmitHpErmHdr3Diagnostic(Packet packet, HpErmFrameResult result)
        {
            // The counter is kept per rejection reason and reuses the power-of-ten rule, so each
            // reason logs on its 1st, 10th, 100th and later such rejections.
            var count = CountRejectedHpErmFrame(result);
            if (!ShouldLogBlacklistedMacDrop(count))
            {
                return;
            }

            // The layers are extracted only when a message will be written; a missing layer prints
            // as an empty value.
            var ip = packet.Extract<IPPacket>();
            var udp = packet.Extract<UdpPacket>();

            Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug,
                $"[PassiveScanner] HP ERM frame rejected: sender={ip?.SourceAddress}:{udp?.SourcePort} reason={FormatHpErmReasonForLog(result)} count={count}.",
                LoggingType.LogToAllLoggers);
        }

        /// <summary>
        /// Increments the per-reason counter for rejected HP ERM frames and returns the
        /// new count.
        /// </summary>
        /// <param name="reason">The HP ERM unwrap rejection reason.</param>
        /// <returns>The incremented per-reason count, where 1 identifies the first observation.</returns>
        internal long CountRejectedHpErmFrame(HpErmFrameResult reason)
        {
            // Increments atomically per reason; the first rejection of a reason returns 1.
            return _hpErmFrameRejectedCounts.AddOrUpdate(
                reason,
                1L,
                (_, count) => count + 1);
        }

        /// <summary>
        /// Gives fixed names to the four known rejection reasons; any other value uses the enum's
        /// ToString.
        /// </summary>
        private static string FormatHpErmReasonForLog(HpErmFrameResult result) => result switch
        {
            HpErmFrameResult.Fragmented     => "Fragmented",
            HpErmFrameResult.BadLength      => "BadLength",
            HpErmFrameResult.UnknownHeader  => "UnknownHeader",
            HpErmFrameResult.NotAnEthernetFrame => "NotAnEthernetFrame",
            _ => result.ToString(),
        };

        /// <summary>
        /// Returns <c>true</c> exactly once per HP ERM source socket (sender-IP, src-port):
        /// for the first frame arriving on each new pair.
        ///
        /// Bounded at <see cref="MaxReportedHpErmSessions"/> entries to prevent unbounded
        /// accumulation from high source-port churn.
        /// </summary>
        internal bool IsFirstFrameOfHpErmSession(IPAddress sender, ushort sourcePort)
        {
            // The key is a value tuple, and IPAddress.Equals compares address values, so equal
            // addresses held in different objects match.
            var key = (sender, sourcePort);
            if (_reportedHpErmSessions.ContainsKey(key))
            {
                return false;
            }
            // Once 64 pairs are stored, every new pair returns false until ClearProperties, so
            // later sessions are never logged.
            if (_reportedHpErmSessions.Count >= MaxReportedHpErmSessions)
            {
                return false;
            }
            // TryAdd returns false when another thread added the same key after the checks above,
            // so only one caller gets true.
            return _reportedHpErmSessions.TryAdd(key, 0);
        }

        private void ProcessPacket(byte[] buffer, NewDeviceData newDeviceData, int tunnelDepth,
            CaptureProtocol tunnelProtocol)
        {
            try
            {
                // Inner frames are always parsed as Ethernet, whatever the outer link type.
                var innerPacket = Packet.ParsePacket(LinkLayers.Ethernet, buffer);
                // A fresh NewDeviceData: tunnel flags accumulate with OR, so a GRE frame inside an
                // HP ERM frame carries both, and IsForwarded is set. The outer gateway and NetMask
                // are not copied.
                var childData = new NewDeviceData
                {
                    TunnelProtocols = newDeviceData.TunnelProtocols | tunnelProtocol,
                    IsForwarded = true
                };
                ProcessPacket(innerPacket, childData, tunnelDepth + 1);
            }
            catch (Exception ex)
            {
                // A parse failure is logged and the inner frame is dropped; the outer frame is not
                // processed further either.
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                    "[PassiveScanner] Failed to parse inner tunneled packet",
                    LoggingType.LogToAllLoggers);
            }
        }

        /// <summary>
        /// ERSPAN III sits inside IPv4 protocol 47 (GRE). Cheapest possible gate
        /// before the GRE parser runs - rejects any frame that isn't an
        /// IP packet with protocol 47 set.
        /// </summary>
        private static bool IsErspanIntermediateHeader(Packet packet)
        {
            // Extract finds an IPv4 or IPv6 layer; its Protocol is compared with Gre (protocol
            // number 47).
            var ipPacket = packet.Extract<IPPacket>();
            return ipPacket != null && ipPacket.Protocol == ProtocolType.Gre;
        }

        private void ProcessCdpPacket(ReadOnlySpan<byte> bytes, NewDeviceData newDeviceData)
        {
            try
            {
                // Frames that fail the integrity check are dropped without a log entry.
                if (!CdpPacket.VerifyIntegrity(bytes))
                {
                    return;
                }

                var cdpPacket = new CdpPacket(bytes);
                CdpData cdpData = _cdpParser.Parse(cdpPacket);
                // Takes the first advertised address after sorting by family, so IPv4 comes before
                // IPv6; null when none are advertised.
                var ipAddress = cdpData?.Addresses?
                    .OrderBy(address => address.AddressFamily)
                    .Select(address => address.ToString())
                    .FirstOrDefault();

                newDeviceData.CdpData = cdpData;
                // The MAC is the CDP frame's source address.
                newDeviceData.MacAddress = cdpPacket.Source?.ToString() ?? string.Empty;
                newDeviceData.SetIpAddress(ipAddress);
                newDeviceData.CaptureProtocol = CaptureProtocol.Cdp;
                newDeviceData.ProtocolText = "CDP";
                OnDeviceDataReady(newDeviceData);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                    "[PassiveScanner] Failed to process CDP packet",
                    LoggingType.LogToAllLoggers);
            }
        }

        private void ProcessLldpPacket(LldpPacket lldpPacket, NewDeviceData newDeviceData)
        {
            try
            {
                LldpData lldpData = _lldpParser.Parse(lldpPacket);
                // LLDP frames without a MAC in the parsed data are ignored.
                if (lldpData.MacAddress == null)
                {
                    return;
                }

                newDeviceData.LldpData = lldpData;
                newDeviceData.MacAddress = lldpData.MacAddress?.ToString() ?? string.Empty;
                newDeviceData.SetIpAddress(lldpData.NetworkAddress);
                newDeviceData.CaptureProtocol = CaptureProtocol.Lldp;
                newDeviceData.ProtocolText = "LLDP";
                OnDeviceDataReady(newDeviceData);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.PassiveScanning, LogLevel.Debug, ex,
                    "[PassiveScanner] Failed to process LLDP packet",
                    LoggingType.LogToAllLoggers);
            }
        }

        private void ProcessTransportPacket(Packet packet, NewDeviceData newDeviceData)
        {
            // Null when the top-level packet is not Ethernet.
            var ethernetPacket = packet as EthernetPacket;
            var transportPacket = PacketExtensions.GetTransportPacket(packet);

            if (transportPacket is TcpPacket tcpPacket)
            {
                ProcessPacketData(ethernetPacket, tcpPacket, newDeviceData);
                return;
            }

            // Transports other than TCP and UDP are ignored.
            if (transportPacket is UdpPacket)
            {
                ProcessIpv4AndIpv6Packets(ethernetPacket, packet, newDeviceData);
            }
        }

        private void AddNewMessage(string message, System.Drawing.Color? color)
        {
            try
            {
                // With more than 200 entries the oldest 100 are removed first. At 201 entries the
                // next call leaves 101 and adds one, so the list never holds more than 201; any
                // exception is ignored.
                if (_networkMessagesList.Count > 200)
                {
                    _networkMessagesList.RemoveRange(0, 100);
                }

                _networkMessagesList.Add(new EntryTextColor(message, color));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Generates a capture detail object or updates one and then saves it in the Capturer itself.
        /// </summary>
        /// <param name="newDeviceData">the details from a discovered device</param>
        /// <param name="time"></param>
        private void SendDataToCapture(NewDeviceData newDeviceData, CaptureDetails detailsCapture, DateTime time)
        {
            // Runs only for a newly stored record. The IP step comes first so its reverse DNS
            // lookup is queued, then DHCP, user-agent, SMB, CDP and LLDP details, then the
            // counter.
            ProcessIpAddress(newDeviceData, detailsCapture);
            AddDhcpData(newDeviceData, detailsCapture);
            AddKnownUserAgent(newDeviceData.UserAgent, detailsCapture);
            AddSmbData(newDeviceData.SmbData, detailsCapture);
            AddCdpData(newDeviceData.CdpData, detailsCapture);
            AddLldpData(newDeviceData.LldpData, detailsCapture);
            UpdateCaptureCounter(detailsCapture);

            // Merge the capture protocol bits, including the tunnel protocols.
            detailsCapture.CaptureProtocol |= newDeviceData.CaptureProtocol | newDeviceData.TunnelProtocols;
            // Overwritten rather than merged: the flag reflects the latest frame.
            detailsCapture.IsForwarded = newDeviceData.IsForwarded;

            // Runs after the IP fields are set, so the queued probe has an address to target.
            HandleSnmpProbe(detailsCapture);
            // Raised after every detail is attached, so handlers see the complete new record.
            NewDeviceFound?.Invoke(this, new NewDeviceEventArgs(detailsCapture));
        }

        private CaptureDetails CreateCaptureDetailsFromData(NewDeviceData newDeviceData, string manufacturer, DateTime time)
        {
            // A candidate record is built for every frame; TryAddNew decides whether it is stored
            // or the existing record is updated instead.
            return new CaptureDetails(time)
            {
                MacAddress = newDeviceData.MacAddress,
                Manufacturer = manufacturer,
                PassiveScannerName = _passiveScannerName,
                // Forwarded frames have no connection to the local subnet / default gateway.
                IpSubNet = newDeviceData.IsForwarded ? null : newDeviceData.NetMask,
                DefaultGateway = newDeviceData.IsForwarded ? null : newDeviceData.DefaultGateway,
                IsAndroidRandomized = newDeviceData.IsAndroidRandomized
            };
        }

        private static void UpdateCaptureCounter(CaptureDetails detailsCapture)
        {
            // Stops just below int.MaxValue: the last increment happens at int.MaxValue - 101, so
            // Count never overflows.
            if (detailsCapture.Count < (int.MaxValue - 100))
            {
                detailsCapture.Count++;
            }
        }

        private void AddDhcpData(NewDeviceData newDeviceData, CaptureDetails detailsCapture)
        {
            if (newDeviceData.DhcpData != null)
            {
                // Both are called; each returns at once unless DhcpVersion is 4 or 6 respectively.
                CreateCaptureDetailsDataForDhcp(newDeviceData.DhcpData, detailsCapture);
                CreateCaptureDetailsDataForDhcpIpv6(newDeviceData.DhcpData, detailsCapture);
            }
        }

        private void ProcessIpAddress(NewDeviceData newDeviceData, CaptureDetails detailsCapture)
        {
            // An IPv4 address is taken only when it is not the Unknown text, not empty and not
            // external according to Domain.Network.IsExternalIpAddress. It then gets a queued
            // reverse DNS lookup (flag false). IPv6 is stored without a lookup.
            if (newDeviceData.IpV4Address != Resources.Strings.Unknown &&
                !string.IsNullOrEmpty(newDeviceData.IpV4Address) &&
                !Domain.Network.IsExternalIpAddress(newDeviceData.IpV4Address))
            {
                detailsCapture.IpAddress = newDeviceData.IpV4Address;
                EnqueueSnmpProbe(newDeviceData.IpV4Address, detailsCapture, false);
            }

            if (!string.IsNullOrEmpty(newDeviceData.IpV6Address))
            {
                detailsCapture.IpV6 = newDeviceData.IpV6Address;
            }
        }

        private void HandleSnmpProbe(CaptureDetails detailsCapture)
        {
            // && binds tighter than ||, so a probe is queued when PingTtl is blank, or when the
            // last ping got NoReply and fewer than three pings have run. For example NoReply with
            // PingCount 2 queues a ping, while PingCount 3 does not; IPv4 is preferred over IPv6.
            if (string.IsNullOrWhiteSpace(detailsCapture.PingTtl) ||
                detailsCapture.PingCount < 3
                && string.Compare(detailsCapture.PingTtl, Resources.Strings.NoReply,
                    StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                if (!string.IsNullOrEmpty(detailsCapture.IpAddress))
                {
                    EnqueueSnmpProbe(detailsCapture.IpAddress, detailsCapture, skipPing: true);
                }
                else if (!string.IsNullOrEmpty(detailsCapture.IpV6))
                {
                    EnqueueSnmpProbe(detailsCapture.IpV6, detailsCapture, skipPing: true);
                }
            }
        }

        private static void DoSnmpProbeOnDevice(string ipAddress, CaptureDetails detailsCapture)
        {
            // Runs on the worker thread, so a slow ping does not hold up capture.
            var resultPing = Domain.Network.PingOk(ipAddress, 2);
            if (resultPing.Answer)
            {
                detailsCapture.PingTtl = resultPing.TTL.ToString();
                detailsCapture.Rtt = Domain.Network.FormatRTT(resultPing.RoundTripTime);
            }
            else
            {
                detailsCapture.PingTtl = Resources.Strings.NoReply;
            }

            // Counted whether or not the ping was answered; this feeds the three-attempt limit in
            // HandleSnmpProbe.
            detailsCapture.PingCount++;
        }

        private void InvestigateIpInformation(NewDeviceData newDeviceData, CaptureDetails detailsCapture, DateTime time)
        {
            if (newDeviceData.IpV4Address != Resources.Strings.Unknown &&
                !string.IsNullOrEmpty(newDeviceData.IpV4Address) &&
                !Domain.Network.IsExternalIpAddress(newDeviceData.IpV4Address))
            {
                // A changed address flags AssetSyncPending before the new value is stored.
                if (detailsCapture.IpAddress != newDeviceData.IpV4Address)
                {
                    detailsCapture.AssetSyncPending = true;
                }
                detailsCapture.IpAddress = newDeviceData.IpV4Address;

                // Refreshes when the last retrieval is older than the interval. With an interval
                // of 60 and a time of 12:00 the cutoff is 11:00, so a retrieval at 10:30 triggers
                // a refresh. The timestamp is set before the lookup runs, so further frames do not
                // queue duplicates.
                if (detailsCapture.LastHostNameRetrieval < time.AddMinutes(-_dnsRefreshIntervalInMinutes))
                {
                    detailsCapture.LastHostNameRetrieval = time;
                    EnqueueSnmpProbe(newDeviceData.IpV4Address, detailsCapture, skipPing: false);
                }
            }

            if (!string.IsNullOrEmpty(newDeviceData.IpV6Address))
            {
                if (detailsCapture.IpV6 != newDeviceData.IpV6Address)
                {
                    detailsCapture.AssetSyncPending = true;
                }
                detailsCapture.IpV6 = newDeviceData.IpV6Address;
            }
        }

        private bool HasProtocolBasedCommunication(NewDeviceData newDeviceData)
        {
            // Updates apply only when the frame brought DHCP data, any non-null IPv6 value, or an
            // IPv4 address not belonging to this machine; otherwise the existing record, LastSeen
            // included, is left unchanged.
            if (newDeviceData.DhcpData != null)
            {
                return true;
            }

            if (newDeviceData.IpV6Address != null)
            {
                return true;
            }

            return newDeviceData.IpV4Address != null &&
                   !_localIpAddresses.ContainsKey(newDeviceData.IpV4Address);
        }

        private void UpdateAutoDiscoveryProperties(NewDeviceData newDeviceData, string manufacturer, DateTime time,
            CaptureDetails detailsCapture)
        {
            if (!HasProtocolBasedCommunication(newDeviceData))
            {
                return;
            }

            // Nothing is updated when the container returned no existing record.
            if (detailsCapture == null)
            {
                return;
            }

            detailsCapture.LastSeen = time;
            InvestigateIpInformation(newDeviceData, detailsCapture, time);
            detailsCapture.CaptureProtocol |= newDeviceData.CaptureProtocol | newDeviceData.TunnelProtocols;
            detailsCapture.Manufacturer = manufacturer;
            detailsCapture.IsForwarded = newDeviceData.IsForwarded;
            // Gateway and subnet are updated only by direct frames, so values learned earlier
            // survive later tunneled frames for the same device.
            if (!newDeviceData.IsForwarded)
            {
                // Forwarded frames have no connection to the local capture NIC's
                // default gateway / subnet.
                detailsCapture.DefaultGateway = newDeviceData.DefaultGateway;
                detailsCapture.IpSubNet = newDeviceData.NetMask;
            }

            AddDhcpData(newDeviceData, detailsCapture);
            // Promote the Android-randomized flag once detection fires on any frame
            // for this device.
            if (newDeviceData.IsAndroidRandomized && !detailsCapture.IsAndroidRandomized)
            {
                // Once set, the flag is never cleared here; only the first detection flags
                // AssetSyncPending.
                detailsCapture.IsAndroidRandomized = true;
                detailsCapture.AssetSyncPending = true;
            }
            AddKnownUserAgent(newDeviceData.UserAgent, detailsCapture);
            AddSmbData(newDeviceData.SmbData, detailsCapture);
            AddCdpData(newDeviceData.CdpData, detailsCapture);
            AddLldpData(newDeviceData.LldpData, detailsCapture);
            UpdateCaptureCounter(detailsCapture);
            // The record is marked dirty after every accepted update, even when no field changed.
            detailsCapture.IsDirty = true;
        }

        private void CreateOrUpdateDevice(NewDeviceData newDeviceData)
        {
            string manufacturer = string.Empty;
            // The OUI lookup writes the vendor into manufacturer through the ref argument.
            MacOuiLookup.TryGetVendor(newDeviceData.MacAddress, ref manufacturer);
            // Database time is used for the new record and as LastSeen for existing ones.
            DateTime time = _dateTimeService.GetDatabaseDateTime();
            CaptureDetails newDetailsCapture = CreateCaptureDetailsFromData(newDeviceData, manufacturer, time);

            // Either the candidate is stored and isAdded is true, or the existing record is
            // returned for updating and the candidate is discarded.
            var (isAdded, existingDetailsCapture) = _devicesContainer.TryAddNew(newDetailsCapture);
            if (isAdded)
            {
                SendDataToCapture(newDeviceData, newDetailsCapture, time);
                return;
            }

            UpdateAutoDiscoveryProperties(newDeviceData, manufacturer, time, existingDetailsCapture);
        }

        private static void AddKnownUserAgent(string userAgent, CaptureDetails detailsCapture)
        {
            if (string.IsNullOrWhiteSpace(userAgent) ||
                _userAgentExclusionPatterns.Any(pattern => pattern.IsMatch(userAgent)))
            {
                return;
            }

            // The hash serves as the message type, so each distinct user agent gets its own detail
            // entry. An entry with the same hash is left as it is, so two strings with equal
            // hashes would share one entry.
            int messageType = GetStableHashCode(userAgent);
            if (detailsCapture.GetDetailByProtocolAndMessageType(CaptureProtocol.Http, messageType) == null)
            {
                detailsCapture.AddDetail(new CaptureDetailsData(CaptureProtocol.Http, messageType, userAgent, true));
            }
        }

        /// <summary>
        /// FNV-1a hash of the string; stable across processes, unlike <see cref="string.GetHashCode()"/>.
        /// </summary>
        internal static int GetStableHashCode(string str)
        {
            unchecked
            {
                // -2128831035 is the 32-bit FNV offset basis 2166136261 as a signed int, and
                // 16777619 is the FNV prime; unchecked lets the multiplication wrap. Each UTF-16
                // char is XORed whole rather than byte by byte, and an empty string returns the
                // offset basis.
                int hash = -2128831035;
                foreach (char c in str)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        private static void AddSmbData(SmbData smbData, CaptureDetails detailsCapture)
        {
            // Stored only when NativeOs is not blank. Each device has a single SMB entry with
            // message type 0, whose JSON is replaced when it changes.
            if (smbData == null || string.IsNullOrWhiteSpace(smbData.NativeOs))
            {
                return;
            }

            CaptureDetailsData smbDetailData = detailsCapture.GetDetailByProtocolAndMessageType(CaptureProtocol.Smb, 0);
            if (smbDetailData == null)
            {
                detailsCapture.AddDetail(
                    new CaptureDetailsData(CaptureProtocol.Smb, 0, JsonConvert.SerializeObject(smbData), true));
                return;
            }

            SetIfDifferent(smbDetailData, JsonConvert.SerializeObject(smbData));
        }

        private static void AddCdpData(CdpData cdpData, CaptureDetails detailsCapture)
        {
            // Each device has a single CDP entry with message type 0, whose serialized JSON is
            // replaced through SetIfDifferent when it changes.
            if (cdpData == null)
            {
                return;
            }

            CaptureDetailsData cdpDetailData = detailsCapture.GetDetailByProtocolAndMessageType(CaptureProtocol.Cdp, 0);
            if (cdpDetailData == null)
            {
                detailsCapture.AddDetail(
                    new CaptureDetailsData(CaptureProtocol.Cdp, 0, JsonConvert.SerializeObject(cdpData), true));
                return;
            }

            SetIfDifferent(cdpDetailData, JsonConvert.SerializeObject(cdpData));
        }

        private static void AddLldpData(LldpData lldpData, CaptureDetails detailsCapture)
        {
            // Each device has a single LLDP entry with message type 0, updated the same way as the
            // CDP entry.
            if (lldpData == null)
            {
                return;
            }

            CaptureDetailsData lldpDetailData = detailsCapture.GetDetailByProtocolAndMessageType(CaptureProtocol.Lldp, 0);
            if (lldpDetailData == null)
            {
                detailsCapture.AddDetail(
                    new CaptureDetailsData(CaptureProtocol.Lldp, 0, JsonConvert.SerializeObject(lldpData), true));
                return;
            }

            SetIfDifferent(lldpDetailData, JsonConvert.SerializeObject(lldpData));
        }

        private void CreateCaptureDetailsDataForDhcp(DhcpData dhcpData, CaptureDetails detailsCapture)
        {
            // Only DHCPv4 data is handled here; DHCPv6 goes through
            // CreateCaptureDetailsDataForDhcpIpv6.
            if (dhcpData is not { DhcpVersion: 4 })
            {
                return;
            }

            // The host name is applied before the recognition check, so any DHCPv4 message type
            // can name the device.
            AddHostNameAndTryGetManufacturerFromDhcp(detailsCapture, dhcpData.HostName, vendorClass: null);

            // Only message types that DhcpParser.IsSentToRecognition accepts get a detail entry,
            // one entry per message type.
            if (!DhcpParser.IsSentToRecognition(dhcpData.MessageType))
            {
                return;
            }

            CaptureDetailsData captureDetailsData = detailsCapture.GetDetailByProtocolAndMessageType(
                CaptureProtocol.Dhcp,
                (int)dhcpData.MessageType);

            // Merges with whatever is already stored for this message type before the result is
            // serialized back.
            Dhcpv4Info dhcpv4Info = ExtractDhcpv4Info(dhcpData, captureDetailsData);

            // If saving the dhcp request is a new info, we save it otherwise we change it
            if (captureDetailsData == null)
            {
                detailsCapture.AddDetail(
                    new CaptureDetailsData(CaptureProtocol.Dhcp, (int)dhcpData.MessageType,
                        JsonConvert.SerializeObject(dhcpv4Info), true));
                return;
            }

            SetIfDifferent(captureDetailsData, JsonConvert.SerializeObject(dhcpv4Info));
        }

        /// <summary>
        /// Sets the host name and gets the manufacturer and 
        /// additionally overrules it if dhcp information exists.
        /// </summary>
        /// <param name="detailsCapture">The details capture.</param>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="vendorClass">The vendor class a device sends in its DHCP packets.</param>
        private static void AddHostNameAndTryGetManufacturerFromDhcp(CaptureDetails detailsCapture, string hostName, string vendorClass)
        {
            // A name is set only when the record has none yet, so DHCP never overwrites an
            // existing name.
            string normalizedHostName = DeviceNames.Normalize(hostName, detailsCapture.MacAddress);
            if (string.IsNullOrEmpty(detailsCapture.DeviceName) && normalizedHostName is not null)
            {
                detailsCapture.DeviceName = normalizedHostName;
                detailsCapture.AssetSyncPending = true;
            }

            // The current manufacturer is passed to Coalesce first; the DHCPv4 path passes a null
            // vendorClass.
            detailsCapture.Manufacturer = MyStrings.Coalesce(detailsCapture.Manufacturer, vendorClass);
            // Only records with a DeviceId above zero are marked dirty by this method.
            if (detailsCapture.DeviceId > 0)
            {
                detailsCapture.IsDirty = true;
            }
        }

        /// <summary>
        /// Extracts the DHCPv4 info.
        /// </summary>
        /// <remarks>
        /// If a deserialized DCHP object is found, we will coalesce the fields.
        /// </remarks>
        /// <param name="dhcpData">The dhcp data.</param>
        /// <param name="captureDetailsData">The capture details data.</param>
        /// <returns></returns>
        private static Dhcpv4Info ExtractDhcpv4Info(DhcpData dhcpData, CaptureDetailsData? captureDetailsData)
        {
            // A fresh parse is used when nothing is stored or the stored JSON deserializes to
            // null. Otherwise stored values are passed first to Coalesce and the new frame's
            // values second.
            Dhcpv4Info? dhcpv4Info = string.IsNullOrWhiteSpace(captureDetailsData?.Data)
                    ? null
                    : JsonConvert.DeserializeObject<Dhcpv4Info>(captureDetailsData.Data);

            if (dhcpv4Info == null)
            {
                dhcpv4Info = DhcpParser.GetDhcpv4Info(dhcpData);
            }
            else
            {
                dhcpv4Info.DhcpParameters = MyStrings.Coalesce(dhcpv4Info.DhcpParameters, dhcpData.Parameters);
                dhcpv4Info.DhcpVendor = MyStrings.Coalesce(dhcpv4Info.DhcpVendor, dhcpData.Vendor);
                dhcpv4Info.DhcpHostName = MyStrings.Coalesce(dhcpv4Info.DhcpHostName, dhcpData.HostName);
                dhcpv4Info.Mud = MyStrings.Coalesce(dhcpv4Info.Mud, dhcpData.Mud);
            }

            return dhcpv4Info;
        }

        private static void SetIfDifferent(CaptureDetailsData dhcpDetailData, string value)
        {
            if (!string.Equals(dhcpDetailData.Data, value, StringComparison.InvariantCultureIgnoreCase))
            {
                dhcpDetailData.Data = value;
                dhcpDetailData.IsDirty = true;
            }
        }

        private Dhcpv6Info ExtractDhcpv6Info(DhcpData dhcpData, CaptureDetailsData? captureDetailsData)
        {
            // Same approach as ExtractDhcpv4Info: parse fresh when nothing is stored, else merge
            // the new data into the stored object.
            Dhcpv6Info? dhcpv6Info = string.IsNullOrWhiteSpace(captureDetailsData?.Data)
                    ? null
                    : JsonConvert.DeserializeObject<Dhcpv6Info>(captureDetailsData.Data);

            if (dhcpv6Info == null)
            {
                dhcpv6Info = DhcpParser.GetDhcpv6Info(dhcpData);
            }
            else
            {
                CoalesceDhcpv6Info(dhcpv6Info, dhcpData);
            }

            return dhcpv6Info;
        }

        private void CoalesceDhcpv6Info(Dhcpv6Info dhcpv6Info, DhcpData dhcpData)
        {
            dhcpv6Info.DUID = MyStrings.Coalesce(dhcpv6Info.DUID, dhcpData.DUID);
            dhcpv6Info.VendorData = MyStrings.Coalesce(dhcpv6Info.VendorData, dhcpData.VendorData);
            dhcpv6Info.VendorOptionData = MyStrings.Coalesce(dhcpv6Info.VendorOptionData, dhcpData.VendorOptionData);
            dhcpv6Info.Mud = MyStrings.Coalesce(dhcpv6Info.Mud, dhcpData.Mud);

            // The enterprise number and vendor are set together, only while the stored number is
            // blank, so the vendor text follows the first enterprise number seen; without one both
            // stay null.
            if (string.IsNullOrWhiteSpace(dhcpv6Info.EnterpriseNumber))
            {
                dhcpv6Info.EnterpriseNumber = dhcpData.EnterpriseNumber?.ToString();
                dhcpv6Info.Vendor = TryGetEnterpriseNumberDescription(dhcpData);
            }

            CoalesceOptionRequestList(dhcpv6Info, dhcpData);
        }

        private string TryGetEnterpriseNumberDescription(DhcpData dhcpData)
        {
            // Returns null when the frame has no enterprise number or the lookup does not know it.
            string enterpriseNumberDescription = null;
            if (dhcpData.EnterpriseNumber.HasValue)
            {
                if (EnterpriseNumbersLookup.TryGetEnterprise(dhcpData.EnterpriseNumber.Value, out string value))
                {
                    enterpriseNumberDescription = value;
                }
            }
            return enterpriseNumberDescription;
        }

        private static void CoalesceOptionRequestList(Dhcpv6Info dhcpv6Info, DhcpData dhcpData)
        {
            if (string.IsNullOrWhiteSpace(dhcpv6Info.OptionRequestList))
            {
                // For example [1, 23, 24] becomes "1;23;24". A null or empty list gives null, and
                // the field is filled only while it is blank.
                dhcpv6Info.OptionRequestList = dhcpData.OptionRequestList != null && dhcpData.OptionRequestList.Any()
                    ? string.Join(";", dhcpData.OptionRequestList)
                    : null;
            }
        }

        private void CreateCaptureDetailsDataForDhcpIpv6(DhcpData dhcpData, CaptureDetails detailsCapture)
        {
            if (dhcpData is not { DhcpVersion: 6 })
            {
                return;
            }

            // One entry per DHCPv6 message type, which is used directly as the message type.
            CaptureDetailsData dhcpDetailData = detailsCapture.GetDetailByProtocolAndMessageType(
                CaptureProtocol.Dhcpv6,
                dhcpData.MessageType);

            Dhcpv6Info dhcpv6Info = ExtractDhcpv6Info(dhcpData, dhcpDetailData);

            // DHCPv6 contributes no host name, only the vendor text from the enterprise-number
            // lookup.
            AddHostNameAndTryGetManufacturerFromDhcp(detailsCapture, (string)null, dhcpv6Info.Vendor);

            // If saving the dhcp request is a new info, we save it otherwise we change it
            if (dhcpDetailData == null)
            {
                detailsCapture.AddDetail(
                    new CaptureDetailsData(CaptureProtocol.Dhcpv6, dhcpData.MessageType,
                        JsonConvert.SerializeObject(dhcpv6Info), true));
                return;
            }

            SetIfDifferent(dhcpDetailData, JsonConvert.SerializeObject(dhcpv6Info));
        }

        private static void AddNetbiosName(string hostNameOrIp, CaptureDetails detailsCapture)
        {
            try
            {
                // Given an IP address as text, GetHostEntry performs a blocking reverse lookup. It
                // runs on the worker thread, and any failure leaves the record unchanged.
                IPHostEntry ipHostEntry = Dns.GetHostEntry(hostNameOrIp);

                if (ipHostEntry.HostName != null)
                {
                    SetFqdnToDetailsCapture(ipHostEntry.HostName, detailsCapture);
                }
            }
            catch
            {
                /* no DNS resolution, it's ok */
            }
        }

        private static void SetFqdnToDetailsCapture(string fqdn, CaptureDetails detailsCapture)
        {
            // For example "pc01.sales.lan" gives device name "pc01" and domain "sales.lan".
            string computerName = fqdn.Split('.')[0];

            if (!string.IsNullOrWhiteSpace(computerName))
            {
                // A changed name flags AssetSyncPending before it is stored.
                if (detailsCapture.DeviceName != computerName)
                {
                    detailsCapture.AssetSyncPending = true;
                }

                detailsCapture.DeviceName = computerName;
            }

            // With no dot, "pc01" is 4 characters, fewer than the 5 required, so the domain is
            // left as it was; "pc01." gives an empty domain.
            if (fqdn.Length >= computerName.Length + 1)
            {
                detailsCapture.DomainName = fqdn.Substring(computerName.Length + 1);
            }
        }

        /// <summary>
        ///     Format the mac address in the plain format
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        internal static string FormatPlainMacAddress(string mac)
        {
            // Throws on null; OnDeviceDataReady calls it only with non-empty strings.
            if (mac == null) throw new ArgumentNullException(nameof(mac));

            // Preserve addresses that are empty or already colon separated
            if (mac.Length == 0 || mac.Contains(':')) return mac;

            // if not all hex digits, return empty string
            if (!IsHexString(mac)) return string.Empty;

            // fast-path already-plain 12 hex chars -> format as XX:XX:...
            if (mac.Length == 12)
            {
                // For example "001122aabbcc" becomes "00:11:22:aa:bb:cc"; letter case is kept, and
                // callers upper- or lowercase the result.
                return $"{mac[0]}{mac[1]}:{mac[2]}{mac[3]}:{mac[4]}{mac[5]}:{mac[6]}{mac[7]}:{mac[8]}{mac[9]}:{mac[10]}{mac[11]}";
            }

            return _regexMacAddressCleanup.Replace(mac, string.Empty);
        }

        /// <summary>
        /// Returns true if <paramref name="value"/> has length > 0 and every char is a hex digit
        /// (0-9, A-F, a-f).
        /// </summary>
        private static bool IsHexString(string value)
        {
            if (value.Length == 0) return false;
            foreach (char c in value)
            {
                // Any character outside 0-9, A-F and a-f makes the whole string non-hex.
                if (!char.IsAsciiHexDigit(c)) return false;
            }
            return true;
        }
    }
}

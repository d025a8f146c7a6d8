using System.Data;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Queue;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Scanning;

/// <summary>
/// The scan dispatcher: ActiveScanning puts the addresses of the IP ranges that are due in the IP wait queue,
/// AdsiScheduleScanning the computers of the AD paths that are due in the computer wait queue, and
/// ScanProgress takes them from the queues within this server's thread limits, lists each in tsysCurrentScans
/// while its scanner (IpAddressScanner) runs on its own thread, and removes it when done.
/// </summary>
public class ScanProgress : IScanProgress
{
    private static readonly object ProcessLock = new();
    private readonly IScanConfig _scanConfig;
    private readonly IDatabase _db;
    private readonly IIpWaitQueue _ipWaitQueue;
    private readonly IComputerWaitQueue _computerWaitQueue;
    private readonly IThreadListManager _threads;
    private readonly IpAddressScanner _scanner;
    private readonly HashSet<ScannedBy> _busyScanTypes = new();

    public ScanProgress(IScanConfig scanConfig, IDatabase db, IIpWaitQueue ipWaitQueue, IComputerWaitQueue computerWaitQueue, IThreadListManager threads, IpAddressScanner scanner)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException(nameof(ipWaitQueue));
        _computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException(nameof(computerWaitQueue));
        _threads = threads ?? throw new ArgumentNullException(nameof(threads));
        _scanner = scanner ?? throw new ArgumentNullException(nameof(scanner));
        PrineMex.ScanDispatcher.IpWaitQueue = ipWaitQueue;
    }

    public List<string> IpProcessList { get; } = new();

    public string NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
    {
        using var conn = _db.NewDbConnection();
        var id = _db.ExecuteScalar(conn, "INSERT INTO tsysCurrentScans (target, IpAddress, Priority, Scanserver, ScanType) VALUES (@target, @ip, @priority, @server, @type); SELECT SCOPE_IDENTITY()",
            _db.NewDBParameter("@target", target), _db.NewDBParameter("@ip", ipAddress ?? target), _db.NewDBParameter("@priority", priority),
            _db.NewDBParameter("@server", _scanConfig.ThisServer), _db.NewDBParameter("@type", (int)scanType));
        return Convert.ToString(id);
    }

    public void UpdateScan(string target, string scanReference, ScanProgressType scanType)
    {
        using var conn = _db.NewDbConnection();
        _db.ExecuteNonQuery(conn, "UPDATE tsysCurrentScans SET ScanType = @type, target = @target WHERE ScanID = @id",
            _db.NewDBParameter("@type", (int)scanType), _db.NewDBParameter("@target", target), _db.NewDBParameter("@id", long.Parse(scanReference)));
    }

    public void DeleteScan(string scanReference, string target)
    {
        using var conn = _db.NewDbConnection();
        if (long.TryParse(scanReference, out var id))
            _db.ExecuteNonQuery(conn, "DELETE FROM tsysCurrentScans WHERE ScanID = @id", _db.NewDBParameter("@id", id));
        else
            _db.ExecuteNonQuery(conn, "DELETE FROM tsysCurrentScans WHERE target = @target AND Scanserver = @server",
                _db.NewDBParameter("@target", target), _db.NewDBParameter("@server", _scanConfig.ThisServer));
    }

    public void ProcessScanQueue(out bool interrupted)
    {
        lock (ProcessLock)
        {
            interrupted = false;
            if (_ipWaitQueue.Count == 0 && _computerWaitQueue.Count == 0)
                return;
            var server = _scanConfig.TsysAsServersCache?.ThisServer;
            var ipThreads = server?.IPScanThreads > 0 ? server.IPScanThreads : 1;
            var computerThreads = server?.ConcurrentThreads > 0 ? server.ConcurrentThreads : 1;

            while (Running(_threads.IpThreadList, _threads.LockIpThreadList) < ipThreads && _ipWaitQueue.TryDequeue(out var ip))
                Start(_threads.IpThreadList, _threads.LockIpThreadList, ip.IPToPing, ip.IPToPing, ScanProgressType.InIPProcess, () => _scanner.Scan(ip));

            while (Running(_threads.MyThreadList, _threads.LockMyThreadList) < computerThreads && _computerWaitQueue.TryDequeue(out var asset))
            {
                var target = asset.ScanOnIP || string.IsNullOrEmpty(asset.Domain) ? asset.IpAddress ?? asset.AssetName : asset.Domain + "\\" + asset.AssetName;
                Start(_threads.MyThreadList, _threads.LockMyThreadList, target, asset.IpAddress, ScanProgressType.InProcess, () => _scanner.Scan(asset));
            }

            // Work left waiting: every thread of a kind is busy, so the caller waits before trying again.
            interrupted = _ipWaitQueue.Count > 0 || _computerWaitQueue.Count > 0;
        }
    }

    public void ProcessScanQueueDbOnly(ScanProgressType scanType, ScannedBy scanningType, string ipAddress, string scanReference, DbAction dbAction)
    {
        lock (_busyScanTypes)
        {
            if (dbAction is DbAction.Delete or DbAction.Remove)
                _busyScanTypes.Remove(scanningType);
            else
                _busyScanTypes.Add(scanningType);
        }
        using var conn = _db.NewDbConnection();
        if (dbAction is DbAction.Delete or DbAction.Remove)
            _db.ExecuteNonQuery(conn, "DELETE FROM tsysCurrentScans WHERE target = @target AND Scanserver = @server",
                _db.NewDBParameter("@target", scanReference), _db.NewDBParameter("@server", _scanConfig.ThisServer));
        else
            _db.ExecuteNonQuery(conn, "INSERT INTO tsysCurrentScans (target, IpAddress, Priority, Scanserver, ScanType) VALUES (@target, @ip, 0, @server, @type)",
                _db.NewDBParameter("@target", scanReference), _db.NewDBParameter("@ip", ipAddress), _db.NewDBParameter("@server", _scanConfig.ThisServer),
                _db.NewDBParameter("@type", (int)scanType));
    }

    public bool IsScanTypeBusy(ScannedBy scanningType, LogSection logSection)
    {
        lock (_busyScanTypes)
        {
            if (!_busyScanTypes.Contains(scanningType))
                return false;
        }
        Logger.LogSection(logSection, LogLevel.Info, $"A {scanningType} scan is still running on this server.");
        return true;
    }

    private static int Running(List<ScanThread> list, object listLock)
    {
        lock (listLock)
        {
            list.RemoveAll(thread => !thread.TheThread.IsAlive);
            return list.Count;
        }
    }

    private void Start(List<ScanThread> list, object listLock, string target, string ipAddress, ScanProgressType type, Action scan)
    {
        var scanReference = NewScan(target, false, type, ipAddress);
        lock (IpProcessList)
            IpProcessList.Add(target);
        var thread = new Thread(() =>
        {
            try
            {
                scan();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Error, ex, $"Scanning {target} failed");
            }
            finally
            {
                lock (IpProcessList)
                    IpProcessList.Remove(target);
                DeleteScan(scanReference, target);
            }
        }) { IsBackground = true, Name = target };
        lock (listLock)
            list.Add(new ScanThread { TheThread = thread });
        thread.Start();
    }
}

/// <summary>
/// The scanner of a queued target: pings the address (unless the range says not to), reads the SSH server's
/// banner (unless the range says no SSH) and records the answering address in tblAssets (new assets by their
/// IP address, of type Unknown); an address that does not answer only gets its Lasttried set.
/// Computers from AD are scanned on the address their name resolves to.
/// A target that answers SSH is logged in to with the SSH credentials its address has (ICredentialManager: the
/// address's and its IP range's credentials, the global ones) and scanned by the Linux scan (ILinuxScanningManager),
/// whose sections are stored for the asset (ASSETS, added when the scan matched none).
/// </summary>
public class IpAddressScanner(IScanConfig scanConfig, IDatabase db, IDateTimeService dateTimeService,
    Ralvorix.Scanning.ICredentialManager credentialManager = null, IBL.Linux.ILinuxScanningManager linuxScanningManager = null)
{
    public virtual void Scan(IpAddressToScan target)
    {
        var asset = new ScanningAsset { IpAddress = target.IPToPing, AssetName = target.IPToPing, ScanMethod = target.ScanMethod, ScanOnIP = true };
        var alive = target.Dontping || Ping(target.IPToPing, target.PingTimeOut);
        if (alive && !target.NoSsh)
            asset.SSHServer = ReadBanner(target.IPToPing, target.SshPort > 0 ? target.SshPort : 22);
        Save(asset, alive);
        if (asset.SSHServer != null)
            ScanOverSsh(asset, target.SshPort > 0 ? target.SshPort : 22);
    }

    public virtual void Scan(ScanningAsset asset)
    {
        if (string.IsNullOrEmpty(asset.IpAddress))
        {
            try
            {
                asset.IpAddress = Dns.GetHostAddresses(string.IsNullOrEmpty(asset.FQDN) ? asset.AssetName : asset.FQDN)
                    .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (SocketException ex)
            {
                Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info, $"{asset.AssetName} does not resolve: {ex.Message}");
            }
        }
        var alive = asset.IpAddress != null && Ping(asset.IpAddress, 0);
        if (alive)
            asset.SSHServer = ReadBanner(asset.IpAddress, 22);
        Save(asset, alive);
        if (asset.SSHServer != null)
            ScanOverSsh(asset, 22);
    }

    /// <summary>
    /// Logs in over SSH with the first of the address's SSH credentials that the server takes and hands the session
    /// to the Linux scan; its result is saved for the asset. No credential taken: the asset keeps its banner only.
    /// </summary>
    private void ScanOverSsh(ScanningAsset asset, int port)
    {
        if (credentialManager == null || linuxScanningManager == null)
            return;
        var credentials = credentialManager.GetAllCredentialsForIp(asset.IpAddress, LogSection.LinuxScanning)
            .Where(credential => credential.Type is CredentialType.SSH or CredentialType.SSHKey).ToList();
        foreach (var credential in credentials)
        {
            using var ssh = new Rebex.Net.Ssh { Timeout = 30000 };
            try
            {
                ssh.Connect(asset.IpAddress, port);
                var password = credential.Password?.SecureStringToString();
                var key = credential.SSHKey?.SecureStringToString();
                if (!string.IsNullOrEmpty(key))
                    ssh.Login(credential.Username, new Rebex.Net.SshPrivateKey(Encoding.UTF8.GetBytes(key), password));
                else
                    ssh.Login(credential.Username, password);
            }
            catch (Exception ex) when (ex is Rebex.Net.SshException or SocketException or IOException)
            {
                Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, $"{asset.IpAddress}: SSH login as {credential.Username} failed: {ex.Message}");
                continue;
            }

            asset.ScanMethod = asset.ScanMethod == ScanMethod.Unknown ? ScanMethod.IpRange : asset.ScanMethod;
            linuxScanningManager.ProcessLinuxScan(credential.Username == "root" ? "" : "sudo", ssh, asset, scanConfig.ThisServer);
            using var conn = db.NewDbConnection();
            if (asset.AssetIdNumeric == 0)
                asset.AssetID = Convert.ToString(db.ExecuteScalar(conn,
                    "INSERT INTO ASSETS (AssetUnique, AssetName, Domain, FQDN, IPAddress, Mac, Scanserver, Assettype, Firstseen, Lastseen, Lasttried, LocationID, ManualMAC, LastChanged, CreatedBy, ScannedBy) " +
                    "VALUES (@unique, @name, @domain, @fqdn, @ip, @mac, @server, @type, @now, @now, @now, 0, 0, @now, @server, 0); SELECT SCOPE_IDENTITY()",
                    db.NewDBParameter("@unique", asset.AssetUnique ?? asset.AssetName), db.NewDBParameter("@name", asset.AssetName ?? asset.IpAddress),
                    db.NewDBParameter("@domain", asset.Domain), db.NewDBParameter("@fqdn", asset.FQDN), db.NewDBParameter("@ip", asset.IpAddress),
                    db.NewDBParameter("@mac", asset.Mac), db.NewDBParameter("@server", scanConfig.ThisServer ?? Environment.MachineName),
                    db.NewDBParameter("@type", (int)AssetTypes.Linux), db.NewDBParameter("@now", dateTimeService.GetDatabaseDateTime())));
            linuxScanningManager.SaveLinuxInfo(asset, conn);
            Logger.LogSection(LogSection.LinuxScanning, LogLevel.Info, $"{asset.IpAddress}: Linux scan as {credential.Username} stored for asset {asset.AssetID} ({asset.AssetName})");
            return;
        }
    }

    private static bool Ping(string address, int timeout)
    {
        try
        {
            using var ping = new Ping();
            return ping.Send(address, timeout > 0 ? timeout : 1000).Status == IPStatus.Success;
        }
        catch (PingException)
        {
            return false;
        }
    }

    private static string ReadBanner(string address, int port)
    {
        try
        {
            using var client = new TcpClient();
            if (!client.ConnectAsync(address, port).Wait(2000))
                return null;
            client.ReceiveTimeout = 2000;
            var buffer = new byte[256];
            var read = client.GetStream().Read(buffer, 0, buffer.Length);
            return Encoding.ASCII.GetString(buffer, 0, read).Trim();
        }
        catch (Exception ex) when (ex is SocketException or IOException or AggregateException)
        {
            return null;
        }
    }

    private void Save(ScanningAsset asset, bool alive)
    {
        var now = dateTimeService.GetDatabaseDateTime();
        using var conn = db.NewDbConnection();
        var name = asset.AssetName ?? asset.IpAddress;
        var existing = db.ExecuteScalar(conn, "SELECT AssetID FROM tblAssets WHERE (AssetName = @name AND ISNULL(Domain, '') = @domain) OR IPAddress = @ip",
            db.NewDBParameter("@name", name), db.NewDBParameter("@domain", asset.Domain ?? ""), db.NewDBParameter("@ip", asset.IpAddress ?? ""));
        if (existing != null && existing != DBNull.Value)
        {
            db.ExecuteNonQuery(conn, alive
                    ? "UPDATE tblAssets SET Lasttried = @now, Lastseen = @now, IPAddress = @ip WHERE AssetID = @id"
                    : "UPDATE tblAssets SET Lasttried = @now WHERE AssetID = @id",
                db.NewDBParameter("@now", now), db.NewDBParameter("@ip", asset.IpAddress ?? ""), db.NewDBParameter("@id", Convert.ToInt32(existing)));
        }
        else if (alive)
        {
            db.ExecuteNonQuery(conn, "INSERT INTO tblAssets (AssetUnique, AssetName, Domain, IPAddress, Assettype, Firstseen, Lastseen, Lasttried) VALUES (@unique, @name, @domain, @ip, @type, @now, @now, @now)",
                db.NewDBParameter("@unique", string.IsNullOrEmpty(asset.Domain) ? name : asset.Domain + "\\" + name), db.NewDBParameter("@name", name),
                db.NewDBParameter("@domain", asset.Domain), db.NewDBParameter("@ip", asset.IpAddress), db.NewDBParameter("@type", (int)AssetTypes.Unknown),
                db.NewDBParameter("@now", now));
        }
        Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info,
            $"Scanned {asset.LoggingDescription} ({scanConfig.ThisServer}): {(alive ? "answers" : "no answer")}{(asset.SSHServer != null ? ", SSH " + asset.SSHServer : "")}");
    }
}

/// <summary>
/// Queues the addresses of each enabled IP range of this server that is due (its schedule, scan-now flag
/// or recurrence), leaving out excluded addresses, and records the range as scanned.
/// </summary>
public class ActiveScanning(IScanConfig scanConfig, IDatabase db, IIpWaitQueue ipWaitQueue, IDateTimeService dateTimeService) : IActiveScanning
{
    private volatile bool _interrupted;

    public void Interrupt() => _interrupted = true;

    public void Continue() => _interrupted = false;

    public Task ActiveScan()
    {
        using var conn = db.NewDbConnection();
        scanConfig.TsysIpScanRanges.Update(conn);
        scanConfig.TsysIPExclude.Update(conn);
        var now = dateTimeService.GetDatabaseDateTime();
        var excluded = scanConfig.TsysIPExclude.GetData().ToList();
        foreach (var range in scanConfig.TsysIpScanRanges.GetData().Where(range => range.Enabled && IsDue(range, now)).ToList())
        {
            foreach (var address in range.getRange())
            {
                if (_interrupted)
                    return Task.CompletedTask;
                if (excluded.Any(exclude => exclude.InRange(address)))
                    continue;
                ipWaitQueue.Enqueue(new IpAddressToScan
                {
                    IPToPing = address, Dontping = range.DontPing, PingTimeOut = range.PingTimeout, IPIgnoreWindows = range.IgnoreWindows,
                    IPIgnoreKnownWindows = range.IgnoreKnownWindows, NoSsh = range.NoSsh, SshPort = range.SshPort, SipPort = range.SipPort,
                    SavePingedIP = range.SavePingedIP, ScanMethod = ScanMethod.IpRange, ScanMethodDescription = "IP range " + range
                }, range.ScanNow ? 1 : 0);
            }
            db.ExecuteNonQuery(conn, "UPDATE tsysIPScanRange SET ScannedDate = @now, ScanNow = 0 WHERE ID = @id", db.NewDBParameter("@now", now), db.NewDBParameter("@id", range.Id));
            Logger.LogSection(LogSection.AVAILABILITY, LogLevel.Info, $"IP range {range} queued for scanning");
        }
        return Task.CompletedTask;
    }

    private static bool IsDue(TsysIPScanRangesCachedRow range, DateTime now) =>
        range.IsScheduledNow(now) || (range.Recurring && range.RecurringSeconds > 0 && (range.LastScan == null || range.LastScan.Value.AddSeconds(range.RecurringSeconds) <= now));
}

/// <summary>
/// Queues the computers found under each AD path of tsysAdsi that is due (read over LDAP from the domain its
/// dc= parts name) and records the path as scanned.
/// </summary>
public class AdsiScheduleScanning(IScanConfig scanConfig, IDatabase db, IComputerWaitQueue computerWaitQueue, IDateTimeService dateTimeService) : IAdsiScheduleScanning
{
    private volatile bool _interrupted;

    public void Interrupt() => _interrupted = true;

    public void Continue() => _interrupted = false;

    public void ADSISchedule()
    {
        using var conn = db.NewDbConnection();
        scanConfig.TsysAdsiSchedule.Update(conn);
        var now = dateTimeService.GetDatabaseDateTime();
        foreach (var schedule in scanConfig.TsysAdsiSchedule.GetData().Where(schedule => schedule.IsScheduledNow(now)).ToList())
        {
            try
            {
                foreach (var computer in FindComputers(schedule.ScanTarget))
                {
                    if (_interrupted)
                        return;
                    if (computerWaitQueue.AlreadyInQueue(ScanMethod.Scheduled, computer.Name))
                        continue;
                    computerWaitQueue.Enqueue(new ScanningAsset
                    {
                        AssetName = computer.Name, AssetUnique = computer.Name, FQDN = computer.DnsName, Domain = schedule.NetbiosDomain,
                        ScanMethod = ScanMethod.Scheduled, ScanMethodDescription = "AD path " + schedule.ScanTarget, LoggedOn = now
                    }, schedule.ScanNow ? 1 : 0);
                }
            }
            catch (Exception ex) when (ex is LdapException or DirectoryOperationException)
            {
                Logger.LogSection(LogSection.ADSI_SCHEDULE_JOB, LogLevel.Error, ex, $"Reading the computers of {schedule.ScanTarget} failed");
            }
            db.ExecuteNonQuery(conn, "UPDATE tsysAdsi SET LastScanned = @now, ScanNow = 0 WHERE AdsiID = @id", db.NewDBParameter("@now", now), db.NewDBParameter("@id", schedule.Id));
        }
    }

    private static IEnumerable<(string Name, string DnsName)> FindComputers(string adsiPath)
    {
        var domain = string.Join(".", adsiPath.Split(',').Where(part => part.StartsWith("dc=")).Select(part => part[3..]));
        using var connection = new LdapConnection(domain);
        var request = new SearchRequest(adsiPath, "(objectCategory=computer)", SearchScope.Subtree, "cn", "dNSHostName");
        var response = (SearchResponse)connection.SendRequest(request);
        foreach (SearchResultEntry entry in response.Entries)
            yield return (entry.Attributes["cn"]?[0]?.ToString(), entry.Attributes["dNSHostName"]?[0]?.ToString());
    }
}

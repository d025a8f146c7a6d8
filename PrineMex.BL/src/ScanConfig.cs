using System.Collections;
using System.Collections.Concurrent;
using System.Data;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ExtendedDisplay;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AzureAd;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.PerformanceCounters;
using PrineMex.IDL.ScanningTargets;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using Ralvorix.Scanning;

namespace PrineMex.BL;

/// <summary>
/// The scanning service's shared settings and state: this server's identity and options, the cached
/// configuration tables that ConfigRefreshJob reloads, the per-asset scan times and the tables and
/// queues the scan and deployment threads share (each with its lock object).
/// </summary>
public class ScanConfig : IScanConfig
{
    private readonly IServiceProvider _serviceProvider;
    private long _totalProcessed;
    private readonly ConcurrentDictionary<int, DateTime> _lastScannedEvents = new();
    private readonly ConcurrentDictionary<int, DateTime> _lastScannedUptimes = new();
    private Dictionary<int, bool> _preserveStateOnRescan = new();
    private List<string> _tsysOsCodes = new();
    private ICredentialManager _credentialManager;

    public ScanConfig(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        ThisServer = Environment.MachineName;
        CurrentDnsDomain = IPGlobalProperties.GetIPGlobalProperties().DomainName;
        CurrentDomain = Environment.UserDomainName;
        CurrentUser = Environment.UserName;
        IsDomain = !string.IsNullOrEmpty(CurrentDnsDomain);
        ScanServerIsVistaOrLater = !System.OperatingSystem.IsWindows() || Environment.OSVersion.Version.Major >= 6;
        SqlServerEngine = SqlServerEngines.SqlServer;
        StaticKeyEncryption = new PasswordEncoder(new XTeaEncryption(), null);
        LocalIpAddresses = ReadLocalIpAddresses();

        TblAssetGroups = new TblAssetGroupsCache();
        TsysAdsiSchedule = new TsysAdsiScheduleCache(this);
        TsysAsDomainsCache = new TsysAsDomainsCache(this);
        TsysAsOU = new TsysAsOUCache(this);
        TsysAsServersCache = new TsysASServersCache(this);
        TsysAssetGroupScan = new TsysAssetGroupScanCache(this);
        TsysAssetTypeExclude = new TsysAssetTypeExcludeCache(this);
        TsysAsSites = new TsysAsSitesCache(this);
        TsysAsWorkgroups = new TsysAsWorkgroupsCache(this);
        TsysConfig = new TsysConfigCache();
        TsysCredentials = new TsysCredentialsCache(this);
        TsysDomainControllers = new TsysDomainControllersCache(this);
        TsysDomainCredentials = new TsysDomainCredentialsCache();
        TsysDomainExclude = new TsysDomainExcludeCache(this);
        TsysDoNotScan = new TsysDoNotScanCache(this);
        TsysEventAlerts = new TsysEventAlertsCache();
        TsysEventfilter = new TsysEventfilterCache();
        TsysEventIgnore = new TsysEventIgnoreCache();
        TsysFiles = new TsysFilesCache();
        TsysIPExclude = new TsysIPExcludeCache(this);
        TsysIPLocations = new TsysIPLocationsCache();
        TsysIPRangeCredentials = new TsysIPRangeCredentialsCache();
        TsysIpScanRanges = new TsysIPScanRangesCache(this);
        TsysLogSchedule = new TsysLogScheduleCache(this);
        TsysMacBlacklist = new TsysMacBlacklistCache();
        MacAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.GeneralScanning), TsysMacBlacklist);
        TsysMailConfig = new TsysMailConfigCache(this);
        HtblEmailFilters = new HtblEmailFiltersCache();
        HtblEmailTemplates = new HtblEmailTemplateCache();
        HtblAgentOptions = new HtblAgentOptionsCache();
        TsysManufacturerTranslation = new TsysManufacturerTranslationCache();
        TsysModelTranslation = new TsysModelTranslationCache();
        TsysOidLookup = new TsysOidLookupCache();
        TsysRegistry = new TsysRegistryCache();
        TsysSerialsCache = new TsysSerialsCache();
        TsysSerialTranslation = new TsysSerialTranslationCache();
        TsysSystemSkuTranslation = new TsysSystemSkuTranslationCache();
        TsysUniqueIpCredentials = new TsysUniqueIPCredentialsCache();
        TsysUniqueWindowsCredentials = new TsysUniqueWindowsCredentialsCache();
        TsysUserSchedule = new TsysUserScheduleCache(this);
        TsysWaitTime = new TsysWaitTimeCache();
        HtblFooterAttachements = new HtblFooterAttachmentsCache();
        TsysO365ScanningTargetCredentials = new TsysO365ScanningTargetCredentialCache();
        TsysO365V2ScanningTargetCredentials = new TsysO365V2ScanningTargetCredentialCache();
        TsysAzureAdScanningTargetCredentials = new TsysAzureAdScanningTargetCredentialCache();
        TsysAwsScanningRegionCredentials = new TsysAwsScanningRegionCredentialCache();
        TsysAzureScanningTargetCredentials = new TsysAzureScanningTargetCredentialCache();
        TsysIntuneScanningTargetCredentials = new TsysIntuneScanningTargetCredentialCache();
        TsysIntuneV2ScanningTargetCredentials = new TsysIntuneV2ScanningTargetCredentialCache();
        TsysChromeOsScanningTargetCredentials = new TsysChromeOsScanningTargetCredentialCache();
        TsysSccmScanningTargetCredentials = new TsysSccmScanningTargetCredentialCache();
        TsysAirWatchScanningTargetCredentials = new TsysAirWatchScanningTargetCredentialCache();
        RemoteConfigurationCache = new RemoteConfigurationCache();
        CloudConfigurationCache = new CloudConfigurationCache();
        CloudEncryptionCache = new CloudEncryptionCache();
        TsysWarrantyApiKeyCache = new TsysWarrantyApiKeyCache();
        TsysIomtDeduplicationCache = new TsysIomtDeduplicationCache();
    }

    public string ThisServer { get; set; }
    public bool IsDomain { get; set; }
    public bool ScanServerIsVistaOrLater { get; set; }
    public string CurrentDnsDomain { get; set; }
    public string CurrentDomain { get; set; }
    public string CurrentUser { get; set; }
    public string SiteId { get; set; }
    public object LockLocalIpAddresses { get; } = new();
    public List<IPv4AndMask> LocalIpAddresses { get; }
    public string InterfaceName { get; set; }
    public string StartIpRange { get; set; }
    public string EndIpRange { get; set; }
    public long TotalProcessed => Interlocked.Read(ref _totalProcessed);
    public void IncrementTotalProcessed() => Interlocked.Increment(ref _totalProcessed);
    public void ResetTotalProcessed() => Interlocked.Exchange(ref _totalProcessed, 0);
    public bool ModeDebug { get; set; }
    public bool ShowQueueStatus { get; set; }
    public bool AllowBriviVelConfigDownload => TsysAsServersCache.GetData(ThisServer)?.AllowBriviVelConfigDownload ?? false;
    public bool DisableScanQueue { get; set; }
    public bool WWWHeaders { get; set; }
    public bool NoGCCollect { get; set; }
    public bool WaitForPendingFinalizers { get; set; }
    public bool EnableServicePortOnHttp { get; set; }
    public bool UseCustomSSLCertificate { get; set; }
    public string CertificateThumbPrint { get; set; }
    public string CertificateHashAlgorithm { get; set; }
    public int ListenPort { get; set; }
    public int SqlServerVersion { get; set; }
    public string SqlServerVersionFull { get; set; }
    public string ServiceVersion { get; set; }
    public SqlServerEngines SqlServerEngine { get; set; }
    public ISqlRepository SqlRepository => Get<ISqlRepository>();

    public bool AssetIsExcluded(Asset myAsset) =>
        IsExcluded(myAsset.AssetName, myAsset.IPAddress, myAsset.Domain, myAsset.Assettype);

    public bool AssetIsExcluded(IScanningAsset myAsset) =>
        IsExcluded(myAsset.AssetName, myAsset.IpAddress, myAsset.Domain, myAsset.AssetType);

    public bool AssetIsExcludedOnAssetType(AssetTypes assetType, string assetName) =>
        TsysAssetTypeExclude.GetData((int)assetType) != null
        || (!string.IsNullOrEmpty(assetName) && TsysDoNotScan.GetData().Any(row => row.IsMatch(assetName)));

    private bool IsExcluded(string name, string ipAddress, string domain, AssetTypes assetType) =>
        AssetIsExcludedOnAssetType(assetType, name)
        || (!string.IsNullOrEmpty(ipAddress) && TsysIPExclude.GetData().Any(row => row.InRange(ipAddress)))
        || (!string.IsNullOrEmpty(domain) && TsysDomainExclude.GetData(domain.Trim()) != null);

    /// <summary>
    /// The credential manager reads the credential caches, which need the credential encryption set
    /// up first, so it is made on first use.
    /// </summary>
    public ICredentialManager CredentialManager => _credentialManager ??= Get<ICredentialManager>();

    public PasswordEncoder StaticKeyEncryption { get; }
    public PasswordEncoder CredentialEncryption { get; private set; }
    public int? CredentialEncryptionHash { get; private set; }
    public ICredentialEncryptionManager CredentialEncryptionManager { get; private set; }

    public void InitCredentialEncryption(IDbConnection conn, IDatabase db) => SetupCredentialEncryptionManager(conn, db);

    /// <summary>
    /// Takes the credential encryption manager the service registered and the encoder and key hash it
    /// holds, then reloads the caches whose rows it decodes.
    /// </summary>
    public void SetupCredentialEncryptionManager(IDbConnection conn, IDatabase db)
    {
        CredentialEncryptionManager = Get<ICredentialEncryptionManager>();
        CredentialEncryption = CredentialEncryptionManager.CredentialEncryption;
        CredentialEncryptionHash = CredentialEncryption?.KeyHash;
        TsysCredentials.Update(conn);
        HtblEmailAccounts.Update(conn);
    }

    public ILicenseCache LicenseCache { get; set; }

    public bool ShouldStopAssetCreation(IDbConnection connection)
    {
        var license = LicenseCache?.License;
        return license == null || license.IsOverAssetLimit(connection);
    }

    /// <summary>
    /// The license cache is the one the service registered; it is kept in LicenseCache.
    /// </summary>
    public ILicenseCache BuildLicenseCache() => LicenseCache = Get<ILicenseCache>();

    public string ConnectionString { get; set; }
    public DateTime LastDeployment { get; set; }
    public DateTime LastRelayRequestExecution { get; set; }

    public void SetLastScannedEvent(int assetId, DateTime lastEvent) => _lastScannedEvents[assetId] = lastEvent;

    public DateTime? GetLastScannedEvent(int assetId, IDbConnection conn, IDatabase db)
    {
        if (_lastScannedEvents.TryGetValue(assetId, out var cached))
            return cached;
        var value = db.ExecuteScalar(conn, "SELECT MAX(TimeGenerated) FROM tblNtlog WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId));
        if (value == null || value == DBNull.Value)
            return null;
        var lastEvent = Convert.ToDateTime(value);
        _lastScannedEvents[assetId] = lastEvent;
        return lastEvent;
    }

    public void InitLastScannedEvents(IDbConnection conn, IDatabase db)
    {
        using var table = db.ExecuteDataset(conn, "SELECT AssetID, MAX(TimeGenerated) AS LastEvent FROM tblNtlog GROUP BY AssetID");
        _lastScannedEvents.Clear();
        foreach (DataRow row in table.Rows)
            if (row["LastEvent"] != DBNull.Value)
                _lastScannedEvents[Convert.ToInt32(row["AssetID"])] = Convert.ToDateTime(row["LastEvent"]);
    }

    public void SetLastScannedUptime(int assetId, DateTime lastEvent) => _lastScannedUptimes[assetId] = lastEvent;

    public DateTime? GetLastScannedUptime(int assetId, IDbConnection conn, IDatabase db)
    {
        if (_lastScannedUptimes.TryGetValue(assetId, out var cached))
            return cached;
        var value = db.ExecuteScalar(conn, "SELECT MAX(EventTime) FROM tblUptime WHERE AssetID = @AssetID", db.NewDBParameter("@AssetID", assetId));
        if (value == null || value == DBNull.Value)
            return null;
        var lastEvent = Convert.ToDateTime(value);
        _lastScannedUptimes[assetId] = lastEvent;
        return lastEvent;
    }

    public void InitLastScannedUptimes(IDbConnection conn, IDatabase db)
    {
        using var table = db.ExecuteDataset(conn, "SELECT AssetID, MAX(EventTime) AS LastEvent FROM tblUptime GROUP BY AssetID");
        _lastScannedUptimes.Clear();
        foreach (DataRow row in table.Rows)
            if (row["LastEvent"] != DBNull.Value)
                _lastScannedUptimes[Convert.ToInt32(row["AssetID"])] = Convert.ToDateTime(row["LastEvent"]);
    }

    /// <summary>
    /// The server's settings as JSON in a zip archive (entry "config.json").
    /// </summary>
    public MemoryStream GetMemConfigZippedStream()
    {
        var settings = new
        {
            ThisServer, IsDomain, CurrentDnsDomain, CurrentDomain, SiteId, ListenPort, ModeDebug, ShowQueueStatus,
            DisableScanQueue, WWWHeaders, EnableServicePortOnHttp, UseCustomSSLCertificate, ServiceVersion,
            SqlServerVersionFull, ComputerThreads, IpScanThreads, MaxDeploymentThreads
        };
        var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(zip.CreateEntry("config.json").Open(), Encoding.UTF8))
            writer.Write(JsonConvert.SerializeObject(settings, Formatting.Indented));
        stream.Position = 0;
        return stream;
    }

    public TblAssetGroupsCache TblAssetGroups { get; }
    public TsysAdsiScheduleCache TsysAdsiSchedule { get; }
    public TsysAsDomainsCache TsysAsDomainsCache { get; }
    public TsysAsOUCache TsysAsOU { get; }
    public ITsysASServersCache TsysAsServersCache { get; }
    public TsysAssetGroupScanCache TsysAssetGroupScan { get; }
    public ITsysAssetTypeExcludeCache TsysAssetTypeExclude { get; }
    public TsysAsSitesCache TsysAsSites { get; }
    public TsysAsWorkgroupsCache TsysAsWorkgroups { get; }
    public TsysConfigCache TsysConfig { get; }
    public TsysCredentialsCache TsysCredentials { get; }
    public TsysDomainControllersCache TsysDomainControllers { get; }
    public TsysDomainCredentialsCache TsysDomainCredentials { get; }
    public ITsysDomainExcludeCache TsysDomainExclude { get; }
    public ITsysDoNotScanCache TsysDoNotScan { get; }
    public TsysEventAlertsCache TsysEventAlerts { get; }
    public TsysEventfilterCache TsysEventfilter { get; }
    public TsysEventIgnoreCache TsysEventIgnore { get; }
    public TsysFilesCache TsysFiles { get; }
    public ITsysIPExcludeCache TsysIPExclude { get; }
    public TsysIPLocationsCache TsysIPLocations { get; }
    public TsysIPRangeCredentialsCache TsysIPRangeCredentials { get; }
    public TsysIPScanRangesCache TsysIpScanRanges { get; }
    public TsysLogScheduleCache TsysLogSchedule { get; }
    public TsysMacBlacklistCache TsysMacBlacklist { get; }
    /// <summary>
    /// Built over tsysMacBlacklist's patterns, again on each Refresh, since the filter reads them when made.
    /// </summary>
    public IMacAddressBlackListFilter MacAddressBlackListFilter { get; private set; }
    public TsysMailConfigCache TsysMailConfig { get; }
    public HtblEmailAccountsCache HtblEmailAccounts => _htblEmailAccounts ??= new HtblEmailAccountsCache(this, Get<IDatabase>());
    private HtblEmailAccountsCache _htblEmailAccounts;
    public HtblEmailFiltersCache HtblEmailFilters { get; }
    public HtblEmailTemplateCache HtblEmailTemplates { get; }
    public HtblAgentOptionsCache HtblAgentOptions { get; }
    public TsysManufacturerTranslationCache TsysManufacturerTranslation { get; }
    public TsysModelTranslationCache TsysModelTranslation { get; }
    public TsysOidLookupCache TsysOidLookup { get; }
    public TsysRegistryCache TsysRegistry { get; }
    public TsysSerialsCache TsysSerialsCache { get; }
    public TsysSerialTranslationCache TsysSerialTranslation { get; }
    public TsysSystemSkuTranslationCache TsysSystemSkuTranslation { get; }
    public TsysUniqueIPCredentialsCache TsysUniqueIpCredentials { get; }
    public TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials { get; }
    public TsysUserScheduleCache TsysUserSchedule { get; }
    public TsysWaitTimeCache TsysWaitTime { get; }
    public HtblFooterAttachmentsCache HtblFooterAttachements { get; }
    public Office365ScanningTargetCache Office365ScanningTargetCache => _office365ScanningTargetCache ??= new Office365ScanningTargetCache(Get<IOffice365ScanningTargetRepository>(), Get<IDbContextFactory>(), this);
    private Office365ScanningTargetCache _office365ScanningTargetCache;
    public Office365V2ScanningTargetCache Office365V2ScanningTargetCache => _office365V2ScanningTargetCache ??= new Office365V2ScanningTargetCache(Get<IOffice365V2ScanningTargetRepository>(), Get<IDbContextFactory>(), this);
    private Office365V2ScanningTargetCache _office365V2ScanningTargetCache;
    public TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials { get; }
    public TsysO365V2ScanningTargetCredentialCache TsysO365V2ScanningTargetCredentials { get; }
    public TsysAzureAdScanningTargetCredentialCache TsysAzureAdScanningTargetCredentials { get; }
    public AwsScanningRegionCache AwsScanningRegions => _awsScanningRegions ??= new AwsScanningRegionCache(Get<IDbContextFactory>(), Get<IAwsScanningRegionRepository>(), this);
    private AwsScanningRegionCache _awsScanningRegions;
    public TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials { get; }
    public IScanningTargetCache<AzureScanningTarget> AzureScanningTargetCache => _azureScanningTargetCache ??= new AzureScanningTargetCache(Get<IDbContextFactory>(), Get<IAzureScanningTargetRepository>(), this);
    private IScanningTargetCache<AzureScanningTarget> _azureScanningTargetCache;
    public IScanningTargetCache<PerformanceCounterTarget> PerformanceCounterTargetsCache => _performanceCounterTargetsCache ??= new PerformanceCounterTargetsCache(Get<IDbContextFactory>(), Get<IPerformanceCounterTargetRepository>());
    private IScanningTargetCache<PerformanceCounterTarget> _performanceCounterTargetsCache;
    public TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials { get; }
    public IScanningTargetCache<IntuneScanningTarget> IntuneScanningTargetCache => _intuneScanningTargetCache ??= new IntuneScanningTargetCache(Get<IDbContextFactory>(), Get<IIntuneScanningTargetRepository>(), this);
    private IScanningTargetCache<IntuneScanningTarget> _intuneScanningTargetCache;
    public IScanningTargetCache<IntuneV2ScanningTarget> IntuneV2ScanningTargetCache => _intuneV2ScanningTargetCache ??= new IntuneV2ScanningTargetCache(Get<IIntuneV2ScanningTargetRepository>(), Get<IDbContextFactory>(), this);
    private IScanningTargetCache<IntuneV2ScanningTarget> _intuneV2ScanningTargetCache;
    public IScanningTargetCache<AzureAdScanningTarget> AzureAdScanningTargetCache => _azureAdScanningTargetCache ??= new AzureAdScanningTargetCache(Get<IAzureAdScanningTargetRepository>(), Get<IDbContextFactory>(), this);
    private IScanningTargetCache<AzureAdScanningTarget> _azureAdScanningTargetCache;
    public TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials { get; }
    public TsysIntuneV2ScanningTargetCredentialCache TsysIntuneV2ScanningTargetCredentials { get; }
    public IScanningTargetCache<ChromeOsScanningTarget> ChromeOsScanningTargetCache => _chromeOsScanningTargetCache ??= new ChromeOsScanningTargetCache(Get<IDbContextFactory>(), Get<IChromeOsScanningTargetRepository>(), this);
    private IScanningTargetCache<ChromeOsScanningTarget> _chromeOsScanningTargetCache;
    public TsysChromeOsScanningTargetCredentialCache TsysChromeOsScanningTargetCredentials { get; }
    public IScanningTargetCache<SccmScanningTarget> SccmScanningTargetCache => _sccmScanningTargetCache ??= new SccmScanningTargetCache(Get<IDbContextFactory>(), Get<ISccmScanningTargetRepository>(), this);
    private IScanningTargetCache<SccmScanningTarget> _sccmScanningTargetCache;
    public IScanningTargetCache<AirWatchScanningTarget> AirWatchScanningTargetCache => _airWatchScanningTargetCache ??= new AirWatchScanningTargetCache(Get<IDbContextFactory>(), Get<IAirWatchScanningTargetRepository>(), this);
    private IScanningTargetCache<AirWatchScanningTarget> _airWatchScanningTargetCache;
    public TsysSccmScanningTargetCredentialCache TsysSccmScanningTargetCredentials { get; }
    public VMwareWorkspaceOneUemScanningTargetCache VMwareWorkspaceOneUemScanningTargetCache => _vMwareWorkspaceOneUemScanningTargetCache ??= new VMwareWorkspaceOneUemScanningTargetCache(Get<IDbContextFactory>(), Get<IVMwareWorkspaceOneUemScanningTargetRepository>(), this);
    private VMwareWorkspaceOneUemScanningTargetCache _vMwareWorkspaceOneUemScanningTargetCache;
    public TsysAirWatchScanningTargetCredentialCache TsysAirWatchScanningTargetCredentials { get; }

    public void Refresh(IDatabase db, IDateTimeService dateTimeService)
    {
        using var conn = db.NewDbConnection(ConnectionString ?? db.ConnectionString);
        db.OpenConn(conn);
        try
        {
            Refresh(conn, db, dateTimeService);
        }
        finally
        {
            db.CloseConn(conn);
        }
    }

    /// <summary>
    /// Reloads every cached table. The database time is passed as each cache's update stamp, so a
    /// refresh always loads the current rows. A cache that fails to load is logged and keeps its rows;
    /// the others still load.
    /// </summary>
    public void Refresh(IDbConnection sqlConn, IDatabase db, IDateTimeService dateTimeService)
    {
        DateTime? stamp = dateTimeService.GetDatabaseDateTime();
        var dataCaches = new Func<IDbConnection, DateTime?, bool>[]
        {
            TsysConfig.Update, TsysAsServersCache.Update, TblAssetGroups.Update, TsysAdsiSchedule.Update, TsysAsDomainsCache.Update,
            TsysAsOU.Update, TsysAssetGroupScan.Update, TsysAssetTypeExclude.Update, TsysAsSites.Update, TsysAsWorkgroups.Update,
            TsysDomainControllers.Update, TsysDomainCredentials.Update, TsysDomainExclude.Update, TsysDoNotScan.Update,
            TsysEventAlerts.Update, TsysEventfilter.Update, TsysEventIgnore.Update, TsysFiles.Update, TsysIPExclude.Update,
            TsysIPLocations.Update, TsysIPRangeCredentials.Update, TsysIpScanRanges.Update, TsysLogSchedule.Update,
            TsysMacBlacklist.Update, TsysMailConfig.Update, HtblEmailFilters.Update, HtblEmailTemplates.Update, HtblAgentOptions.Update,
            TsysManufacturerTranslation.Update, TsysModelTranslation.Update, TsysOidLookup.Update, TsysRegistry.Update,
            TsysSerialsCache.Update, TsysSerialTranslation.Update, TsysSystemSkuTranslation.Update, TsysUniqueIpCredentials.Update,
            TsysUniqueWindowsCredentials.Update, TsysUserSchedule.Update, TsysWaitTime.Update, HtblFooterAttachements.Update,
            TsysO365ScanningTargetCredentials.Update, TsysO365V2ScanningTargetCredentials.Update,
            TsysAzureAdScanningTargetCredentials.Update, TsysAwsScanningRegionCredentials.Update,
            TsysAzureScanningTargetCredentials.Update, TsysIntuneScanningTargetCredentials.Update,
            TsysIntuneV2ScanningTargetCredentials.Update, TsysChromeOsScanningTargetCredentials.Update,
            TsysSccmScanningTargetCredentials.Update, TsysAirWatchScanningTargetCredentials.Update, RemoteConfigurationCache.Update,
            CloudConfigurationCache.Update, CloudEncryptionCache.Update, TsysWarrantyApiKeyCache.Update, TsysIomtDeduplicationCache.Update
        };
        foreach (var update in dataCaches)
            RefreshOne(() => update(sqlConn, stamp));
        RefreshOne(() => MacAddressBlackListFilter = new MacAddressBlackListFilter(new FileLogger(LogSection.GeneralScanning), TsysMacBlacklist));
        // Stored credentials can only be decoded once the credential encryption is set up.
        if (CredentialEncryptionManager != null)
        {
            RefreshOne(() => TsysCredentials.Update(sqlConn, stamp));
            RefreshOne(() => HtblEmailAccounts.Update(sqlConn, stamp));
        }
        RefreshOne(() => Office365ScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => Office365V2ScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => AwsScanningRegions.Update(stamp, sqlConn));
        RefreshOne(() => AzureScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => PerformanceCounterTargetsCache.Update(stamp, sqlConn));
        RefreshOne(() => IntuneScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => IntuneV2ScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => AzureAdScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => ChromeOsScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => SccmScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => AirWatchScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => VMwareWorkspaceOneUemScanningTargetCache.Update(stamp, sqlConn));
        RefreshOne(() => InitialNetworkInterfacesCache.Update(stamp, sqlConn));
        RefreshOne(() => LdapConfigurationCache.Update(sqlConn, stamp));
        RefreshOne(() => CleanupConfigurationCache.RefreshCache(stamp, sqlConn));
        RefreshOne(() =>
        {
            var states = new Dictionary<int, bool>();
            using (var table = db.ExecuteDataset(sqlConn, "SELECT AssetStateID, PreserveOnRescanBIT FROM dtAssetStatenames"))
                foreach (DataRow row in table.Rows)
                    states[Convert.ToInt32(row["AssetStateID"])] = Convert.ToBoolean(row["PreserveOnRescanBIT"]);
            _preserveStateOnRescan = states;
        });
        // The licence in force, read with the configuration: the cache rebuilds it when the console's licence date moved,
        // else every 15 minutes (no whitelist is configured).
        RefreshOne(() => (LicenseCache ?? BuildLicenseCache()).RefreshLicense(null, sqlConn, (int)TsysConfig.Config.InstallStatus, null));
    }

    private static void RefreshOne(Action refresh)
    {
        try
        {
            refresh();
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.LogCacheUpdate, LogLevel.Error, ex, "Refreshing a configuration cache failed");
        }
    }

    /// <summary>
    /// Each cached alert rule with the event filters that belong to it.
    /// </summary>
    public IEnumerable<EventAlertDefinition> EventAlerts =>
        TsysEventAlerts.GetData().Select(alert => new EventAlertDefinition
        {
            ID = alert.Id,
            Alertname = alert.AlertName,
            MailRecipients = alert.Recipients,
            Filters = TsysEventfilter.GetData().Where(filter => filter.AlertID == alert.Id)
                .Select(filter => new EventAlertFilter { Compare = filter.Compare, TheOperator = filter.Operator, Comparevalue = filter.CompareValue })
                .ToList()
        }).ToList();

    public InitialNetworkInterfacesCache InitialNetworkInterfacesCache => _initialNetworkInterfacesCache ??= new InitialNetworkInterfacesCache(Get<IDbContextFactory>(), Get<ISystemInitialNetworkInterfaceRepository>(), this);
    private InitialNetworkInterfacesCache _initialNetworkInterfacesCache;
    public RemoteConfigurationCache RemoteConfigurationCache { get; }
    public CloudConfigurationCache CloudConfigurationCache { get; set; }
    public LdapConfigurationCache LdapConfigurationCache => _ldapConfigurationCache ??= new LdapConfigurationCache(Get<IDbContextFactory>(), Get<ILdapConfigurationRepository>(), this);
    private LdapConfigurationCache _ldapConfigurationCache;
    public CloudEncryptionCache CloudEncryptionCache { get; set; }
    public IConfigurationCache<CleanupConfiguration> CleanupConfigurationCache => _cleanupConfigurationCache ??= new CleanupConfigurationCache(Get<IDbContextFactory>(), Get<ICleanupConfigurationRepository>(), this);
    private IConfigurationCache<CleanupConfiguration> _cleanupConfigurationCache;
    public TsysWarrantyApiKeyCache TsysWarrantyApiKeyCache { get; }
    public TsysIomtDeduplicationCache TsysIomtDeduplicationCache { get; }

    /// <summary>
    /// The sites configured for the scanned AD domain whose NetBIOS name is given.
    /// </summary>
    public List<string> GetAllowedSites(string netBiosDomainName)
    {
        var domain = TsysAsDomainsCache.GetCachedRows()
            .FirstOrDefault(row => string.Equals(row.NetBiosName, netBiosDomainName, StringComparison.OrdinalIgnoreCase));
        return domain == null
            ? new List<string>()
            : TsysAsSites.GetData(domain.AsDomainId.ToString())?.Relations.ToList() ?? new List<string>();
    }

    public int ComputerThreads { get; set; }
    public int IpScanThreads { get; set; }
    public int MaxDeploymentThreads { get; set; }
    public int DeploymentThreads { get; set; }

    /// <summary>
    /// Loads the OS codes the database knows (tsysOS).
    /// </summary>
    public void InitTsysOsList(IDbConnection conn, IDatabase db)
    {
        using var table = db.ExecuteDataset(conn, "SELECT OScode FROM tsysOS");
        _tsysOsCodes = table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row["OScode"])).ToList();
    }

    public List<ExtendedDisplayUni> ExtendedDisplayUniCache { get; set; } = new();
    public string CachedMonitorFileHash { get; set; }

    public Hashtable ShareUniTable { get; } = new();
    public object LockShareUniTable { get; } = new();
    public Hashtable GroupUniTable { get; } = new();
    public object LockGroupUniTable { get; } = new();
    public Hashtable BootConfigurationUniTable { get; } = new();
    public object LockBootConfigurationUniTable { get; } = new();
    public Hashtable AutorunUniTable { get; } = new();
    public object LockAutorunUniTable { get; } = new();
    public Hashtable AutorunLocTable { get; } = new();
    public object LockAutorunLocTable { get; } = new();
    public Hashtable ServiceUniTable { get; } = new();
    public object LockServiceUniTable { get; } = new();
    public Hashtable NTLogFileTable { get; } = new();
    public object LockNTLogFileTable { get; } = new();
    public Hashtable NTLogMessageTable { get; } = new();
    public object LockNTLogMessageTable { get; } = new();
    public Hashtable NTLogSourceTable { get; } = new();
    public object LockNTLogSourceTable { get; } = new();
    public Hashtable NTLogUserTable { get; } = new();
    public object LockNTLogUserTable { get; } = new();
    public Hashtable QFEinstalledByTable { get; } = new();
    public object LockQFEinstalledByTable { get; } = new();
    public Hashtable QFEtable { get; } = new();
    public object LockQFEtable { get; } = new();
    public Hashtable ReliabilityRecordstable { get; } = new();
    public object LockReliabilityRecordstable { get; } = new();
    public Hashtable FeatureUniTable { get; } = new();
    public object LockFeatureUniTable { get; } = new();

    public Dictionary<string, SsdpDevice> SsdpDevices { get; set; } = new();
    public object LockSsdpDevices { get; } = new();
    public object AdRelationsLock { get; } = new();
    public PackageDeploymentQueues PackageDeploymentQueues { get; } = new();
    public List<KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue { get; set; } = new();
    // The package deployer's lists are the ones DeploymentConfig (and the scanning queue page) read in PackageDeploymentQueues.
    public List<DeploymentPackage> PackageScheduleList { get => PackageDeploymentQueues.PackageScheduleList; set => Refill(PackageDeploymentQueues.PackageScheduleList, value); }
    public List<DeploymentPackage> PackageProcessList { get => PackageDeploymentQueues.PackageProcessList; set => Refill(PackageDeploymentQueues.PackageProcessList, value); }
    private static void Refill(List<DeploymentPackage> list, List<DeploymentPackage> value) { if (!ReferenceEquals(list, value)) { list.Clear(); list.AddRange(value ?? new()); } }
    public List<DeploymentPackage> DeploymentScheduleList { get; set; } = new();
    public List<DeploymentPackage> DeploymentAfterScanList { get; set; } = new();
    public List<DeploymentPackage> DeploymentRunNowList { get; set; } = new();
    public IHeap<long, DeploymentPackage> DeploymentProcessPriorityQueue { get; set; } = new FibonacciHeap<long, DeploymentPackage>();
    public ConcurrentQueue<string> AfterScanDeployQueue { get; set; } = new();

    /// <summary>
    /// Caches the extended display models the database holds, which scanned displays are matched against.
    /// </summary>
    public void CacheExtendedDisplays()
    {
        using var context = Get<IDbContextFactory>().Create();
        ExtendedDisplayUniCache = context.Set<ExtendedDisplayUni>().AsNoTracking().ToList();
    }

    public void CacheExtendedDisplays(PrineMex.Domain.ResourceApi.ExternalResource resource, bool useDatabase = false, bool useResource = true)
    {
        // The resource file's model table is read by the (left out) extended display cache; the models cached are
        // the database's, and a fetched file's hash is what the next fetch asks the resource service to compare.
        if (useResource && !string.IsNullOrEmpty(resource?.ResourceFileHash))
            CachedMonitorFileHash = resource.ResourceFileHash;
        CacheExtendedDisplays();
    }

    public IPrivacyManager PrivacyManager { get; set; }
    public IMetricsCloudCommunicator MetricsCloudCommunicator { get; set; }

    public bool IsCurrentServerTheCloudSyncServer() =>
        string.Equals(CloudConfigurationCache.Config?.ScanningServerName, ThisServer, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// This server's "make active" setting, or defaultActivation while its row is not loaded.
    /// </summary>
    public bool MakeActive(bool defaultActivation = true) =>
        TsysAsServersCache.GetData(ThisServer)?.MAKEACTIVE ?? defaultActivation;

    public bool MakeActiveIndirect(ScannedBy scannedBy, bool defaultActivation = true) =>
        TsysAsServersCache.GetData(ThisServer)?.MAKEACTIVEINDIRECT ?? defaultActivation;

    public bool SetLastSeenForIndirectScans(ScannedBy scannedBy) =>
        TsysAsServersCache.GetData(ThisServer)?.SetLastSeenForIndirectScans?.HasFlag(scannedBy) ?? false;

    /// <summary>
    /// A rescan may change an asset's state unless that state is set to be preserved on rescan.
    /// </summary>
    public bool CanChangeStateOnRescan(int state) =>
        !(_preserveStateOnRescan.TryGetValue(state, out var preserve) && preserve);

    public string TranslateManufacturer(string manufacturer) =>
        Translate(manufacturer, TsysManufacturerTranslation.GetData().Select(row => (row.CompiledRegex, row.Name)));

    public string TranslateModel(string model) =>
        Translate(model, TsysModelTranslation.GetData().Select(row => (row.CompiledRegex, row.Name)));

    public string TranslateSerial(string serial) =>
        Translate(serial, TsysSerialTranslation.GetData().Select(row => (new Regex(row.Regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(500)), row.Name)));

    public string TranslateSystemSku(string systemSku) =>
        Translate(systemSku, TsysSystemSkuTranslation.GetData().Select(row => (new Regex(row.Regex, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(500)), row.Name)));

    /// <summary>
    /// The name of the first translation whose pattern matches, else the value as scanned.
    /// </summary>
    private static string Translate(string value, IEnumerable<(Regex Regex, string Name)> translations)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        foreach (var (regex, name) in translations)
            if (regex.IsMatch(value))
                return name;
        return value;
    }

    /// <summary>
    /// The caches that read through EF repositories, and the services below, come from the service's container
    /// when first used.
    /// </summary>
    private T Get<T>() => _serviceProvider.GetRequiredService<T>();

    /// <summary>
    /// The IPv4 addresses and masks of the machine's network interfaces that are up.
    /// </summary>
    private static List<IPv4AndMask> ReadLocalIpAddresses() =>
        NetworkInterface.GetAllNetworkInterfaces()
            .Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
            .Where(address => address.Address.AddressFamily == AddressFamily.InterNetwork)
            .Select(address => new IPv4AndMask { IPv4Address = address.Address, SubnetMask = address.IPv4Mask })
            .ToList();
}

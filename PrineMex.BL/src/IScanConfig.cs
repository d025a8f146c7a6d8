/*
 * Configuration and shared-state contract for the scanning service, extending IDataTranslator. It
 * exposes server identity and network settings, runtime flags, SQL and credential-encryption
 * settings, dozens of cache objects with two Refresh overloads, and per-asset last scanned times.
 * It also holds lookup Hashtables, each paired with its own lock object, plus deployment lists and
 * queues. Many members take an IDbConnection and IDatabase from the caller. Getter-only members
 * can't be replaced through the interface, while a few setters let callers assign new instances.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Deployment;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Deployment;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ExtendedDisplay;
using PrineMex.Domain.PerformanceCounters;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Privacy;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Collections;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.IpScanning;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Sql;
using Microsoft.Data.SqlClient;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;

namespace PrineMex.BL;

/// <summary>
/// Inherits IDataTranslator, so every implementation must also provide that contract's members
/// alongside the ones below.
/// </summary>
public interface IScanConfig : IDataTranslator
{
    string ThisServer { get; set; }
    bool IsDomain { get; set; }
    bool ScanServerIsVistaOrLater { get; set; }

    string CurrentDnsDomain { get; set; }

    string CurrentDomain { get; set; }

    string CurrentUser { get; set; }

    string SiteId { get; set; }

    /// <summary>
    /// Lock object for LocalIpAddresses: a List&lt;T&gt; isn't safe while one thread writes and
    /// another reads or writes, so callers should hold this lock while enumerating or changing the
    /// list.
    /// </summary>
    object LockLocalIpAddresses { get; }

    List<IPv4AndMask> LocalIpAddresses { get; }

    string InterfaceName { get; set; }

    string StartIpRange { get; set; }

    string EndIpRange { get; set; }

    /// <summary>
    /// Has no setter, so through this interface the count changes only via IncrementTotalProcessed
    /// and ResetTotalProcessed.
    /// </summary>
    long TotalProcessed { get; }

    void IncrementTotalProcessed();

    void ResetTotalProcessed();

    bool ModeDebug { get; set; }

    bool ShowQueueStatus { get; set; }

    /// <summary>
    /// Unlike the flags around it, this one has no setter, so callers of the interface can read it
    /// but not switch it.
    /// </summary>
    bool AllowBriviVelConfigDownload { get; }

    bool DisableScanQueue { get; set; }

    bool WWWHeaders { get; set; }

    bool NoGCCollect { get; set; }

    bool WaitForPendingFinalizers { get; set; }

    bool EnableServicePortOnHttp { get; set; }

    bool UseCustomSSLCertificate { get; set; }

    string CertificateThumbPrint { get; set; }

    string CertificateHashAlgorithm { get; set; }

    int ListenPort { get; set; }

    /// <summary>
    /// The version as an int, with the full version text kept separately in SqlServerVersionFull.
    /// </summary>
    int SqlServerVersion { get; set; }

    string SqlServerVersionFull { get; set; }

    string ServiceVersion { get; set; }

    SqlServerEngines SqlServerEngine { get; set; }

    ISqlRepository SqlRepository { get; }

    /// <summary>
    /// Two overloads, one for Asset and one for IScanningAsset, so either asset model can be
    /// checked without converting it first.
    /// </summary>
    bool AssetIsExcluded(Asset myAsset);

    bool AssetIsExcluded(IScanningAsset myAsset);

    /// <summary>
    /// assetName defaults to null, so callers may check by asset type alone.
    /// </summary>
    bool AssetIsExcludedOnAssetType(AssetTypes assetType, string assetName = null);

    ICredentialManager CredentialManager { get; }

    PasswordEncoder StaticKeyEncryption { get; }

    PasswordEncoder CredentialEncryption { get; }

    /// <summary>
    /// Nullable, so an absent hash stays distinct from a hash of 0.
    /// </summary>
    int? CredentialEncryptionHash { get; }

    ICredentialEncryptionManager CredentialEncryptionManager { get; }

    void InitCredentialEncryption(IDbConnection conn, IDatabase db);

    ILicenseCache LicenseCache { get; set; }

    bool ShouldStopAssetCreation(IDbConnection connection);

    /// <summary>
    /// Returns the same ILicenseCache type that the settable LicenseCache property holds, so a
    /// newly built cache can be assigned to it.
    /// </summary>
    ILicenseCache BuildLicenseCache();

    string ConnectionString { get; set; }

    DateTime LastDeployment { get; set; }

    DateTime LastRelayRequestExecution { get; set; }

    /// <summary>
    /// The setter takes only the asset id and time, while the getter also receives a connection and
    /// IDatabase. Its nullable result lets callers tell a missing time from a real one.
    /// </summary>
    void SetLastScannedEvent(int assetId, DateTime lastEvent);

    DateTime? GetLastScannedEvent(int assetId, IDbConnection conn, IDatabase db);

    void InitLastScannedEvents(IDbConnection conn, IDatabase db);

    /// <summary>
    /// Same set, get and init shape as the last scanned event members, applied to uptime.
    /// </summary>
    void SetLastScannedUptime(int assetId, DateTime lastEvent);

    DateTime? GetLastScannedUptime(int assetId, IDbConnection conn, IDatabase db);

    void InitLastScannedUptimes(IDbConnection conn, IDatabase db);

    MemoryStream GetMemConfigZippedStream();

    /// <summary>
    /// Getter-only cache objects: callers of this interface read through them but can't replace
    /// them.
    /// </summary>
    TblAssetGroupsCache TblAssetGroups { get; }

    TsysAdsiScheduleCache TsysAdsiSchedule { get; }

    TsysAsDomainsCache TsysAsDomainsCache { get; }

    TsysAsOUCache TsysAsOU { get; }

    ITsysASServersCache TsysAsServersCache { get; }

    TsysAssetGroupScanCache TsysAssetGroupScan { get; }

    ITsysAssetTypeExcludeCache TsysAssetTypeExclude { get; }

    TsysAsSitesCache TsysAsSites { get; }

    TsysAsWorkgroupsCache TsysAsWorkgroups { get; }

    TsysConfigCache TsysConfig { get; }

    TsysCredentialsCache TsysCredentials { get; }

    TsysDomainControllersCache TsysDomainControllers { get; }

    TsysDomainCredentialsCache TsysDomainCredentials { get; }

    ITsysDomainExcludeCache TsysDomainExclude { get; }

    ITsysDoNotScanCache TsysDoNotScan { get; }

    TsysEventAlertsCache TsysEventAlerts { get; }

    TsysEventfilterCache TsysEventfilter { get; }

    TsysEventIgnoreCache TsysEventIgnore { get; }

    TsysFilesCache TsysFiles { get; }

    ITsysIPExcludeCache TsysIPExclude { get; }

    TsysIPLocationsCache TsysIPLocations { get; }

    TsysIPRangeCredentialsCache TsysIPRangeCredentials { get; }

    TsysIPScanRangesCache TsysIpScanRanges { get; }

    TsysLogScheduleCache TsysLogSchedule { get; }

    TsysMacBlacklistCache TsysMacBlacklist { get; }

    IMacAddressBlackListFilter MacAddressBlackListFilter { get; }

    TsysMailConfigCache TsysMailConfig { get; }

    HtblEmailAccountsCache HtblEmailAccounts { get; }

    HtblEmailFiltersCache HtblEmailFilters { get; }

    HtblEmailTemplateCache HtblEmailTemplates { get; }

    HtblAgentOptionsCache HtblAgentOptions { get; }

    TsysManufacturerTranslationCache TsysManufacturerTranslation { get; }

    TsysModelTranslationCache TsysModelTranslation { get; }

    TsysOidLookupCache TsysOidLookup { get; }

    TsysRegistryCache TsysRegistry { get; }

    TsysSerialsCache TsysSerialsCache { get; }

    TsysSerialTranslationCache TsysSerialTranslation { get; }

    TsysSystemSkuTranslationCache TsysSystemSkuTranslation { get; }

    TsysUniqueIPCredentialsCache TsysUniqueIpCredentials { get; }

    TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials { get; }

    TsysUserScheduleCache TsysUserSchedule { get; }

    TsysWaitTimeCache TsysWaitTime { get; }

    HtblFooterAttachmentsCache HtblFooterAttachements { get; }

    Office365ScanningTargetCache Office365ScanningTargetCache { get; }

    Office365V2ScanningTargetCache Office365V2ScanningTargetCache { get; }

    TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials { get; }

    TsysO365V2ScanningTargetCredentialCache TsysO365V2ScanningTargetCredentials { get; }

    TsysAzureAdScanningTargetCredentialCache TsysAzureAdScanningTargetCredentials { get; }

    AwsScanningRegionCache AwsScanningRegions { get; }

    TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials { get; }

    IScanningTargetCache<AzureScanningTarget> AzureScanningTargetCache { get; }

    IScanningTargetCache<PerformanceCounterTarget> PerformanceCounterTargetsCache { get; }

    TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials { get; }

    IScanningTargetCache<IntuneScanningTarget> IntuneScanningTargetCache { get; }

    IScanningTargetCache<IntuneV2ScanningTarget> IntuneV2ScanningTargetCache { get; }

    IScanningTargetCache<AzureAdScanningTarget> AzureAdScanningTargetCache { get; }

    TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials { get; }

    TsysIntuneV2ScanningTargetCredentialCache TsysIntuneV2ScanningTargetCredentials { get; }

    IScanningTargetCache<ChromeOsScanningTarget> ChromeOsScanningTargetCache { get; }

    TsysChromeOsScanningTargetCredentialCache TsysChromeOsScanningTargetCredentials { get; }

    IScanningTargetCache<SccmScanningTarget> SccmScanningTargetCache { get; }
    /// <summary>This server's AirWatch scanning targets (the AirWatch scanning job's).</summary>
    IScanningTargetCache<AirWatchScanningTarget> AirWatchScanningTargetCache { get; }

    TsysSccmScanningTargetCredentialCache TsysSccmScanningTargetCredentials { get; }

    VMwareWorkspaceOneUemScanningTargetCache VMwareWorkspaceOneUemScanningTargetCache { get; }
    TsysAirWatchScanningTargetCredentialCache TsysAirWatchScanningTargetCredentials { get; }

    /// <summary>
    /// Two overloads: one receives only the IDatabase and date-time service, the other also an
    /// existing IDbConnection to run against.
    /// </summary>
    void Refresh(IDatabase db, IDateTimeService dateTimeService);

    void Refresh(IDbConnection sqlConn, IDatabase db, IDateTimeService dateTimeService);

    /// <summary>
    /// Exposed as IEnumerable, so through this type callers can only enumerate the alerts, not add
    /// or remove them.
    /// </summary>
    IEnumerable<EventAlertDefinition> EventAlerts { get; }

    InitialNetworkInterfacesCache InitialNetworkInterfacesCache { get; }

    RemoteConfigurationCache RemoteConfigurationCache { get; }

    /// <summary>
    /// Settable, unlike RemoteConfigurationCache and LdapConfigurationCache; CloudEncryptionCache
    /// also has a setter, so both can be replaced at runtime.
    /// </summary>
    CloudConfigurationCache CloudConfigurationCache { get; set; }

    LdapConfigurationCache LdapConfigurationCache { get; }

    CloudEncryptionCache CloudEncryptionCache { get; set; }

    IConfigurationCache<CleanupConfiguration> CleanupConfigurationCache { get; }

    TsysWarrantyApiKeyCache TsysWarrantyApiKeyCache { get; }

    TsysIomtDeduplicationCache TsysIomtDeduplicationCache { get; }

    List<string> GetAllowedSites(string netBiosDomainName);

    int ComputerThreads { get; set; }

    int IpScanThreads { get; set; }

    int MaxDeploymentThreads { get; set; }

    int DeploymentThreads { get; set; }

    void InitTsysOsList(IDbConnection conn, IDatabase db);

    List<ExtendedDisplayUni> ExtendedDisplayUniCache { get; set; }

    string CachedMonitorFileHash { get; set; }

    /// <summary>
    /// Each Hashtable here comes with a matching lock object. Hashtable allows many readers with
    /// one writer, so writers must hold the matching lock, and readers that enumerate should too,
    /// since a concurrent write invalidates the enumerator.
    /// </summary>
    Hashtable ShareUniTable { get; }

    object LockShareUniTable { get; }

    Hashtable GroupUniTable { get; }
    object LockGroupUniTable { get; }

    Hashtable BootConfigurationUniTable { get; }
    object LockBootConfigurationUniTable { get; }

    Hashtable AutorunUniTable { get; }
    object LockAutorunUniTable { get; }

    Hashtable AutorunLocTable { get; }
    object LockAutorunLocTable { get; }

    Hashtable ServiceUniTable { get; }
    object LockServiceUniTable { get; }

    Hashtable NTLogFileTable { get; }
    object LockNTLogFileTable { get; }

    Hashtable NTLogMessageTable { get; }
    object LockNTLogMessageTable { get; }

    Hashtable NTLogSourceTable { get; }
    object LockNTLogSourceTable { get; }

    Hashtable NTLogUserTable { get; }
    object LockNTLogUserTable { get; }

    Hashtable QFEinstalledByTable { get; }
    object LockQFEinstalledByTable { get; }

    Hashtable QFEtable { get; }
    object LockQFEtable { get; }

    Hashtable ReliabilityRecordstable { get; }
    object LockReliabilityRecordstable { get; }

    Hashtable FeatureUniTable { get; }
    object LockFeatureUniTable { get; }

    /// <summary>
    /// Dictionary, unlike Hashtable, isn't safe even for reads during a write, so every access
    /// should go through LockSsdpDevices. Because the property is settable, read it under that lock
    /// as well.
    /// </summary>
    Dictionary<string, SsdpDevice> SsdpDevices { get; set; }
    object LockSsdpDevices { get; }

    /// <summary>
    /// A standalone lock object with no paired collection on this interface.
    /// </summary>
    object AdRelationsLock { get; }
    PackageDeploymentQueues PackageDeploymentQueues { get; }
    /// <summary>
    /// These settable Lists aren't thread-safe. AfterScanDeployQueue, by contrast, is a
    /// ConcurrentQueue, so its enqueue and dequeue can run from several threads without a lock.
    /// </summary>
    List<KeyValuePair<long, DeploymentPackage>> DeployerWaitQueue { get; set; }
    List<DeploymentPackage> PackageScheduleList { get; set; }
    List<DeploymentPackage> PackageProcessList { get; set; }
    List<DeploymentPackage> DeploymentScheduleList { get; set; }
    List<DeploymentPackage> DeploymentAfterScanList { get; set; }
    List<DeploymentPackage> DeploymentRunNowList { get; set; }
    /// <summary>
    /// A heap keyed by long, the same key type as the pairs in DeployerWaitQueue.
    /// </summary>
    IHeap<long,DeploymentPackage> DeploymentProcessPriorityQueue { get; set; }
    ConcurrentQueue<string> AfterScanDeployQueue { get; set; }

    /// <summary>
    /// The parameterless overload; the documented overload below takes an ExternalResource and two
    /// flags.
    /// </summary>
    void CacheExtendedDisplays();

    /// <summary>
    /// Recaches the extended display models after the resource job fetched a resource (useResource: its file hash
    /// becomes CachedMonitorFileHash) or failed to (useDatabase: the models stay those the database holds).
    /// </summary>
    void CacheExtendedDisplays(PrineMex.Domain.ResourceApi.ExternalResource resource, bool useDatabase = false, bool useResource = true);

    /// <summary>
    /// Settable, like MetricsCloudCommunicator, so both can be assigned after the implementer is
    /// constructed.
    /// </summary>
    IPrivacyManager PrivacyManager { get; set; }

    IMetricsCloudCommunicator MetricsCloudCommunicator { get; set; }

    bool IsCurrentServerTheCloudSyncServer();

    /// <summary>
    /// defaultActivation defaults to true in both activation methods; the indirect one also takes a
    /// ScannedBy.
    /// </summary>
    bool MakeActive(bool defaultActivation = true);

    bool MakeActiveIndirect(ScannedBy scannedBy,  bool defaultActivation = true);
    /// <summary>
    /// Takes the same connection and IDatabase pair as InitCredentialEncryption.
    /// </summary>
    void SetupCredentialEncryptionManager(IDbConnection conn, IDatabase db);
    bool SetLastSeenForIndirectScans(ScannedBy scannedBy);
    bool CanChangeStateOnRescan(int state);
}

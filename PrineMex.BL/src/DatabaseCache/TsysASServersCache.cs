/*
 * Reads every row of the TsysASServers table with one SELECT, turns each DataRow into a
 * TsysASServersCachedRow through CreateData, and serves the rows through the case-insensitive base
 * cache's GetData. ThisServer and AllScanServers keep their first result in private fields, and
 * LoadData clears both fields before it queries again, so after a reload the next read looks the
 * rows up afresh instead of returning objects from the earlier load. ThisServer matches a row Id
 * against the scan config's ThisServer name, ignoring case. CreateAsServerFromCache finds a row by
 * name in the same way and copies its values into a new AsServer, or returns null when the name is
 * unknown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

/// <summary>
/// Cache for the TsysASServers table.
/// This table contains the configuration for all scanning servers in the Ralvorix environment.
/// </summary>
public class TsysASServersCache : CaseInsensitiveSimpleDataCache<ITsysASServersCachedRow>, ITsysASServersCache
{
	/// <summary>
    /// Stores the scan config of this server for resolving this server ITsysASServersCachedRow.
    /// </summary>
	private readonly IScanConfig _scanConfig;

    /// <summary>
    /// Caches the ThisServer configuration to avoid multiple lookups.
    /// </summary>
    private ITsysASServersCachedRow _thisServer;

    /// <summary>
    /// Caches the AllScanServers configuration to avoid multiple lookups.
    /// </summary>
    private IEnumerable<ITsysASServersCachedRow> _allScanServers;

    /// <inheritdoc cref="ITsysASServersCache"/>
    public TsysASServersCache(IScanConfig scanConfig)
            : base()
    {
        // Rejecting a null config here means a bad setup fails when the cache is built. Without
        // this check it would fail later inside the ThisServer lookup lambda, as a
        // NullReferenceException that is harder to trace.
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    /// <inheritdoc cref="ITsysASServersCache"/>
    public ITsysASServersCachedRow ThisServer
    {
        // Resolves the row lazily on first read and then reuses it until LoadData clears the
        // field.
        get
        {
            // A non-null field means a lookup has already succeeded since the last LoadData reset,
            // so the list is not scanned again.
            if (_thisServer is not null)
            {
                return _thisServer;
            }

            // The lookup uses an invariant, case-insensitive comparison, so a configured name
            // "scan01" matches a row whose Id is "SCAN01". If several Ids differ only by case,
            // FirstOrDefault takes the first one in GetData order.
            _thisServer = GetData().FirstOrDefault(x => x.Id.Equals(_scanConfig.ThisServer, StringComparison.InvariantCultureIgnoreCase));

            // A failed lookup leaves the field null. Every later read therefore scans and throws
            // again until a reload brings in a matching row.
            if (_thisServer is null)
            {
                // The message is the BackendConstants value, not the missing server name, so the
                // name has to be found from the scan config.
                throw new Exception(BackendConstants.LOCALIZE_BLL_TSYSASSERVERS_NOT_FOUND);
            }

            return _thisServer;
        }
    }

    /// <inheritdoc cref="ITsysASServersCache"/>
    public IEnumerable<ITsysASServersCachedRow> AllScanServers
    {
        // Keeps whatever GetData returns and hands out that same reference on each read until
        // LoadData sets the field back to null.
        get
        {
            // Any non-null value counts as cached, including an empty sequence.
            if (_allScanServers is not null)
            {
                return _allScanServers;
            }

            // This reads the whole cached set with no filtering, so rows for every server in the
            // table are returned, this server included.
            _allScanServers = GetData();

            // The check only catches null. An empty table still yields a non-null, empty sequence,
            // which passes and is cached like any other result.
            if (_allScanServers is null)
            {
                throw new Exception(BackendConstants.LOCALIZE_BLL_TSYSASSERVERS_NOT_FOUND);
            }

            return _allScanServers;
        }
    }

    /// <inheritdoc />
    protected override DataTable LoadData(IDbConnection conn)
    {
        //Reset the special roles.
        _thisServer = null;
        // Both fields point at rows built from the previous load. If they were not reset,
        // ThisServer and AllScanServers would keep returning the old row objects after the table's
        // data was loaded again.
        _allScanServers = null;

        // The columns are listed explicitly rather than selected with *. A new server setting
        // therefore has to be added to this list, to the row type and to the AsServer mapping
        // below. The NOLOCK table hint makes the read take no shared locks on TsysASServers.
        return DB.Instance.ExecuteDataset(conn, @"SELECT   TsysASServers.Servername, TsysASServers.ActiveScanning, TsysASServers.Listenport, TsysASServers.ConcurrentThreads,
                            TsysASServers.RMADCOMP,TsysASServers.NAADCOMP, TsysASServers.RMADUSER, TsysASServers.MAKEACTIVE, TsysASServers.MAKEACTIVEINDIRECT,
                            TsysASServers.DELHIST, TsysASServers.DELHISTDAYS, TsysASServers.DELCOMP, TsysASServers.DELCOMPDAYS, TsysASServers.NACOMP,
                            TsysASServers.NACOMPDAYS, TsysASServers.DELEVENTDAYS, TsysASServers.DELSYSLOGDAYS, TsysASServers.REFRADCOMP, TsysASServers.REFRADUSERS,
                            TsysASServers.SendAlertreports, TsysASServers.SendEventAlerts, TsysASServers.RMDIUSER, TsysASServers.RMDICOMP , TsysASServers.NADICOMP,
                            TsysASServers.EVinfo, TsysASServers.EVsuccess , TsysASServers.DELUptimeDays, TsysASServers.EVwarning, TsysASServers.EVfailure,
                            TsysASServers.DELLOGONINFO, TsysASServers.SMTPUseSSL, TsysASServers.EnableProxy, TsysASServers.ProxyName, TsysASServers.ProxyPort,
                            TsysASServers.EnableProxyAuth,TsysASServers.ProxyLogin, TsysASServers.ProxyPassword, TsysASServers.ProxyDomain, TsysASServers.ProxyPasswordKeyHash, 
                            TsysASServers.enableWarrantyScanning, TsysASServers.renamedComputerDetection, TsysASServers.RenamedComputerDetectionWithoutMac, TsysASServers.LastActiveScan,
                            TsysASServers.DELDEPLOYMENTLOGDAYS, TsysASServers.ScanHistoryDays, TsysASServers.ClearQueue, TsysASServers.MailServer, TsysASServers.DelConfigurationLogDays,
                            TsysASServers.DelLoginLogDays, TsysASServers.ProxyTimeout, TsysASServers.DoFallbackScanning, TsysASServers.AllowBriviVelConfigDownload, TsysASServers.DelWindowsClusterLogsDays,
                            TsysASServers.DelHyperVLogsDays, TsysASServers.IsAssetRadarCompatible, TsysASServers.AssetRadarCompatibleLastScanned, TsysASServers.IsAssetRadarEnabled,
                            TsysASServers.CheckAssetRadarCompatibilityNow, TsysASServers.InstallAssetRadarDriverNow, TsysASServers.EnableAssetRecognition,
                            TsysASServers.NonActiveAssetRadarComp, TsysASServers.NonActiveAssetRadarCompDays, TsysASServers.NonActiveAssetRadarCompUnknownOnly, TsysASServers.NonActiveAssetRadarCompUnknownOnlyDays,
                            TsysASServers.DelAssetRadarComp, TsysASServers.DelAssetRadarDays, TsysASServers.DelAssetRadarCompUnknownOnly, TsysASServers.DelAssetRadarCompUnknownOnlyDays,
                            TsysASServers.DelAssetRadarLogDays, TsysASServers.SupportDhcpRelay, TsysASServers.SupportErspan, TsysASServers.SupportUdpTunnel, TsysASServers.CreateAssetsFromForwardedPackets, TsysASServers.TriggerIpScanForForwardedPackets,
                            TsysASServers.UniTableCleanupDays, TsysASServers.DelLapsDays, TsysASServers.SADDCOMP, TsysASServers.SADDUSER, TsysASServers.ScanLastLogon,
                            TsysASServers.DELSCCMCOMP, TsysASServers.DelSccmDataDays, TsysASServers.DelPerformanceCounterDays,
                            TsysASServers.MaxDeploymentThreads, TsysASServers.IPScanThreads, TsysASServers.Makeactive, TsysASServers.DoFallbackScanning, TsysASServers.Version,
                            TsysASServers.ShouldCleanAssetServiceUnis, TsysASServers.ShouldCleanBootConfigurationUnis, TsysASServers.ShouldCleanExtendedDisplayUnis, TsysASServers.ShouldCleanFeatureUnis,
                            TsysASServers.ShouldCleanGroupUnis, TsysASServers.ShouldCleanQuickFixEngineeringUnis, TsysASServers.ShouldCleanShareUnis, TsysASServers.ShouldCleanSoftwareUnis,
                            TsysASServers.ShouldCleanAutorunUnis, TsysASServers.ShouldCleanDriverUnis, TsysASServers.SkipCrossDomainADRelations, TsysASServers.SkipUnknownDomainADRelations,
                            TsysASServers.IomtCleanup, TsysASServers.IomtCleanupDays, TsysASServers.SetLastSeenForIndirectScans
						 FROM TsysASServers (NOLOCK)");
    }

    /// <inheritdoc />
    protected override ITsysASServersCachedRow CreateData(DataRow data)
    {
        // Each DataRow becomes one row object, and reading the individual column values happens
        // inside TsysASServersCachedRow.
        return new TsysASServersCachedRow(data);
    }

    /// <inheritdoc cref="ITsysASServersCache"/>
    public AsServer CreateAsServerFromCache(string serverName)
    {
        // This uses the same case-insensitive match as ThisServer but keeps no result, so every
        // call scans the cached rows. A null serverName matches nothing, because string.Equals
        // with a null argument returns false, and the method then returns null.
        var asServerCachedData = GetData().FirstOrDefault(x => x.Id.Equals(serverName, StringComparison.InvariantCultureIgnoreCase));
        // An unknown name is reported by returning null rather than throwing, unlike ThisServer.
        if (asServerCachedData is null)
        {
            // Callers must check for null before using the result.
            return null;
        }

        // A new AsServer is built on every call, so assigning its properties never changes the
        // cached row. Some names differ between the two types: Servername takes the row's Id,
        // ProxyPasswordKeyHash takes ProxyPasswordEncryptionKeyHash, and each Clean*Unis property
        // takes the matching ShouldClean*Unis value.
        return new AsServer {
            Servername = asServerCachedData.Id,
            ActiveScanning = asServerCachedData.activescanning,
            Listenport = asServerCachedData.Listenport,
            ConcurrentThreads = asServerCachedData.ConcurrentThreads,
            IpScanThreads = asServerCachedData.IPScanThreads,
            RmadComp = asServerCachedData.RMADCOMP,
            NaadComp = asServerCachedData.NAADCOMP,
            RmadUser = asServerCachedData.RMADUSER,
            Makeactive = asServerCachedData.MAKEACTIVE,
            MakeactiveIndirect = asServerCachedData.MAKEACTIVEINDIRECT,
            DelHist = asServerCachedData.DELHIST,
            DelHistDays = asServerCachedData.DELHISTDAYS,
            DelComp = asServerCachedData.DELCOMP,
            DelCompDays = asServerCachedData.DELCOMPDAYS,
            NaComp = asServerCachedData.NACOMP,
            NaCompDays = asServerCachedData.NACOMPDAYS,
            DelEventDays = asServerCachedData.DELEVENTDAYS,
            DelSysLogDays = asServerCachedData.DELSYSLOGDAYS,
            RefRadComp = asServerCachedData.REFRADCOMP,
            RefRadUsers = asServerCachedData.REFRADUSERS,
            SendAlertreports = asServerCachedData.SendAlertreports,
            SendEventAlerts = asServerCachedData.SendEventAlerts,
            RmdiUser = asServerCachedData.RMDIUSER,
            RmdiComp = asServerCachedData.RMDICOMP,
            NadiComp = asServerCachedData.NADICOMP,
            EvInfo = asServerCachedData.EVinfo,
            EvSuccess = asServerCachedData.EVsuccess,
            DelUptimeDays = asServerCachedData.DELUptimeDays,
            EvWarning = asServerCachedData.EVwarning,
            EvFailure = asServerCachedData.EVfailure,
            DelLogonInfo = asServerCachedData.DELLOGONINFO,
            SmtpUseSsl = asServerCachedData.SMTPUseSSL,
            EnableProxy = asServerCachedData.EnableProxy,
            ProxyName = asServerCachedData.ProxyName,
            ProxyPort = asServerCachedData.ProxyPort,
            EnableProxyAuth = asServerCachedData.EnableProxyAuth,
            ProxyLogin = asServerCachedData.ProxyLogin,
            ProxyPassword = asServerCachedData.ProxyPassword,
            ProxyDomain = asServerCachedData.ProxyDomain,
            ProxyPasswordKeyHash = asServerCachedData.ProxyPasswordEncryptionKeyHash,
            EnableWarrantyScanning = asServerCachedData.enableWarrantyScanning,
            RenamedComputerDetection = asServerCachedData.renamedComputerDetection,
            RenamedComputerDetectionWithoutMac = asServerCachedData.RenamedComputerDetectionWithoutMac,
            LastActiveScan = asServerCachedData.LastActiveScan,
            DelDeploymentLogDays = asServerCachedData.DELDEPLOYMENTLOGDAYS,
            ScanHistoryDays = asServerCachedData.ScanHistoryDays,
            ClearQueue = asServerCachedData.ClearQueue,
            Mailserver = asServerCachedData.MailServer,
            Delconfigurationlogdays = asServerCachedData.DelConfigurationLogDays,
            Delloginlogdays = asServerCachedData.DelLoginLogDays,
            ProxyTimeout = asServerCachedData.ProxyTimeout,
            DoFallbackScanning = asServerCachedData.DoFallbackScanning,
            AllowBriviVelConfigDownload = asServerCachedData.AllowBriviVelConfigDownload,
            DelWindowsClusterLogsDays = asServerCachedData.DelWindowsClusterLogsDays,
            DelHyperVLogsDays = asServerCachedData.DelHyperVLogsDays,
            IsAssetRadarCompatible = asServerCachedData.IsAssetRadarCompatible,
            AssetRadarCompatibleLastScanned = asServerCachedData.AssetRadarCompatibleLastScanned,
            IsAssetRadarEnabled = asServerCachedData.IsAssetRadarEnabled,
            CheckAssetRadarCompatibilityNow = asServerCachedData.CheckAssetRadarCompatibilityNow,
            InstallAssetRadarDriverNow = asServerCachedData.InstallAssetRadarDriverNow,
            EnableAssetRecognition = asServerCachedData.EnableAssetRecognition,
            NonActiveAssetRadarComp = asServerCachedData.NonActiveAssetRadarComp,
            NonActiveAssetRadarCompDays = asServerCachedData.NonActiveAssetRadarCompDays,
            NonActiveAssetRadarCompUnknownOnly = asServerCachedData.NonActiveAssetRadarCompUnknownOnly,
            NonActiveAssetRadarCompUnknownOnlyDays = asServerCachedData.NonActiveAssetRadarCompUnknownOnlyDays,
            DelAssetRadarComp = asServerCachedData.DelAssetRadarComp,
            DelAssetRadarDays = asServerCachedData.DelAssetRadarDays,
            DelAssetRadarCompUnknownOnly = asServerCachedData.DelAssetRadarCompUnknownOnly,
            DelAssetRadarCompUnknownOnlyDays = asServerCachedData.DelAssetRadarCompUnknownOnlyDays,
            DelAssetRadarLogDays = asServerCachedData.DelAssetRadarLogDays,
            SupportDhcpRelay = asServerCachedData.SupportDhcpRelay,
            SupportErspan = asServerCachedData.SupportErspan,
            SupportUdpTunnel = asServerCachedData.SupportUdpTunnel,
            CreateAssetsFromForwardedPackets = asServerCachedData.CreateAssetsFromForwardedPackets,
            TriggerIpScanForForwardedPackets = asServerCachedData.TriggerIpScanForForwardedPackets,
            UniTableCleanupDays = asServerCachedData.UniTableCleanupDays,
            DelLapsDays = asServerCachedData.DelLapsDays,
            SaddComp = asServerCachedData.SADDCOMP,
            SaddUser = asServerCachedData.SADDUSER,
            ScanLastLogon = asServerCachedData.ScanLastLogon,
            DelSccmComp = asServerCachedData.DELSCCMCOMP,
            DelSccmDataDays = asServerCachedData.DelSccmDataDays,
            DelPerformanceCounterDays = asServerCachedData.DelPerformanceCounterDays,
            MaxDeploymentThreads = asServerCachedData.MaxDeploymentThreads,
            Version = asServerCachedData.Version,
            CleanAssetServiceUnis = asServerCachedData.ShouldCleanAssetServiceUnis,
            CleanBootConfigurationUnis = asServerCachedData.ShouldCleanBootConfigurationUnis,
            CleanExtendedDisplayUnis = asServerCachedData.ShouldCleanExtendedDisplayUnis,
            CleanFeatureUnis = asServerCachedData.ShouldCleanFeatureUnis,
            CleanGroupUnis = asServerCachedData.ShouldCleanGroupUnis,
            CleanQuickFixEngineeringUnis = asServerCachedData.ShouldCleanQuickFixEngineeringUnis,
            CleanShareUnis = asServerCachedData.ShouldCleanShareUnis,
            CleanSoftwareUnis = asServerCachedData.ShouldCleanSoftwareUnis,
            CleanAutorunUnis = asServerCachedData.ShouldCleanAutorunUnis,
            CleanDriverUnis = asServerCachedData.ShouldCleanDriverUnis,
            SkipCrossDomainADRelations = asServerCachedData.SkipCrossDomainADRelations,
            SkipUnknownDomainADRelations = asServerCachedData.SkipUnknownDomainADRelations,
            IomtCleanup = asServerCachedData.IomtCleanup,
            IomtCleanupDays = asServerCachedData.IomtCleanupDays,
            SetLastSeenForIndirectScans = asServerCachedData.SetLastSeenForIndirectScans,
        };
    }
}

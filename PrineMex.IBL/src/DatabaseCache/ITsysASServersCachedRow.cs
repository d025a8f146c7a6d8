using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Cached scanning server settings, keyed by the server name string.
    /// </summary>
    public interface ITsysASServersCachedRow : ICachedData<string>
    {
        DateTime LastActiveScan { get; }
        bool activescanning { get; }
        bool RMADCOMP { get; }
        bool REFRADCOMP { get; }
        bool NAADCOMP { get; }
        bool NACOMP { get; }
        /// <summary>
        /// Works together with NACOMP above.
        /// </summary>
        int NACOMPDAYS { get; }
        bool RMADUSER { get; }
        bool RMDIUSER { get; }
        bool RMDICOMP { get; }
        bool NADICOMP { get; }
        bool REFRADUSERS { get; }
        bool DELHIST { get; }
        /// <summary>
        /// Works together with DELHIST above.
        /// </summary>
        int DELHISTDAYS { get; }
        int DELDEPLOYMENTLOGDAYS { get; }
        bool DELCOMP { get; }
        /// <summary>
        /// Works together with DELCOMP above.
        /// </summary>
        int DELCOMPDAYS { get; }
        int DELEVENTDAYS { get; }
        int DELSYSLOGDAYS { get; }
        /// <summary>
        /// An int day count, unlike the bool flags around it.
        /// </summary>
        int DELLOGONINFO { get; }
        int DELUptimeDays { get; }
        int ScanHistoryDays { get; }
        int DelConfigurationLogDays { get; }
        int DelLoginLogDays { get; }
        int DelPerformanceCounterDays { get; }
        int DelWindowsClusterLogsDays { get; }
        int DelHyperVLogsDays { get; }
        int DelSccmDataDays { get; }
        bool DELSCCMCOMP { get; }
        /// <summary>
        /// The ShouldClean flags each turn on the cleanup of one kind of unused uni record.
        /// </summary>
        bool ShouldCleanSoftwareUnis { get; }
        bool ShouldCleanAssetServiceUnis { get; }
        bool ShouldCleanBootConfigurationUnis { get; }
        bool ShouldCleanExtendedDisplayUnis { get; }
        bool ShouldCleanFeatureUnis { get; }
        bool ShouldCleanGroupUnis { get; }
        bool ShouldCleanQuickFixEngineeringUnis { get; }
        bool ShouldCleanShareUnis { get; }
        bool ShouldCleanAutorunUnis { get; }
        bool ShouldCleanDriverUnis { get; }
        bool workgroupscanning { get; }
        bool MAKEACTIVE { get; }
        bool MAKEACTIVEINDIRECT { get; }
        bool renamedComputerDetection { get; }
        bool RenamedComputerDetectionWithoutMac { get; }
        bool ClearQueue { get; }
        bool DoFallbackScanning { get; }
        bool AllowBriviVelConfigDownload { get; }
        bool SADDCOMP { get; }
        bool SADDUSER { get; }
        bool ScanDisabledAzureAdUsers { get; }
        string SMTPserver { get; }
        int SMTPport { get; }
        string SMTPFROM { get; }
        string SMTPFROMDISPLAY { get; }
        string SMTPusername { get; }
        /// <summary>
        /// Stored as a plain string on the row.
        /// </summary>
        string SMTPpassword { get; }
        bool SMTPAuthenticate { get; }
        bool SMTPUseSSL { get; }
        bool SendAlertreports { get; }
        bool SendEventAlerts { get; }
        bool MailServer { get; }
        bool EVinfo { get; }
        bool EVsuccess { get; }
        bool EVwarning { get; }
        bool EVfailure { get; }
        int ConcurrentThreads { get; }
        int IPScanThreads { get; }
        int MaxDeploymentThreads { get; }
        int Listenport { get; }
        bool enableWarrantyScanning { get; }
        bool EnableProxy { get; }
        string ProxyName { get; }
        int ProxyPort { get; }
        int ProxyTimeout { get; }
        bool EnableProxyAuth { get; }
        string ProxyLogin { get; }
        string ProxyPassword { get; }
        /// <summary>
        /// Nullable, so the proxy password may have no key hash.
        /// </summary>
        int? ProxyPasswordEncryptionKeyHash { get; }
        string ProxyDomain { get; }
        DateTime? LastScan { get; }
        /// <summary>
        /// Flag that asks for a scan now, as opposed to the weekly schedule below.
        /// </summary>
        bool ScanNow { get; }
        /// <summary>
        /// Indicates whether SMTP is correctly configured for this server
        /// </summary>
        /// <returns></returns>
        bool MailConfigOK();
        /// <summary>
        /// Nullable result, so a day may have no scheduled time.
        /// </summary>
        TimeSpan? GetSchedule(DayOfWeek day);
        /// <summary>
        /// Takes the current time as a parameter, so callers choose the clock.
        /// </summary>
        bool IsScheduledNow(DateTime now);

        /// <summary>
        /// Indicates whether 64 bit scanning is enabled
        /// </summary>
        bool Is64BitServer { get; set; }
        /// <summary>
        ///     Indicates whether last logon info should be scanned for all assets
        /// </summary>
        bool ScanLastLogon { get; }

        /// <summary>
        /// True if 2.5Gbps or 10Gbps cards present and operational.
        /// </summary>
        bool IsAssetRadarCompatible { get; }

        /// <summary>
        /// Last time Asset Radar compatibility check has been done.
        /// </summary>
        DateTime? AssetRadarCompatibleLastScanned { get; }

        /// <summary>
        /// Set True to trigger check. Will be reset by the scanning server after check.
        /// </summary>
        bool CheckAssetRadarCompatibilityNow { get; }

        /// <summary>
        /// Set True to trigger installing the asset radar driver.
        /// </summary>
        bool InstallAssetRadarDriverNow { get; }

        /// <summary>
        /// Asset Radar enabled or not (/Installed or not)
        /// 1  : Enabled
        /// 0  : No AR installed 
        /// -1 : Disabled
        /// </summary>
        int IsAssetRadarEnabled { get; }

        /// <summary>
        ///     Indicates whether non active AR components have to be deleted
        /// </summary>
        bool NonActiveAssetRadarComp { get; }
        /// <summary>
        ///     Number of days ad components are kept non active in db
        /// </summary>
        int NonActiveAssetRadarCompDays { get; }

        /// <summary>
        ///     Indicates whether non active AR components with "scanned by" "unknown" have to be deleted
        /// </summary>
        bool NonActiveAssetRadarCompUnknownOnly { get; }

        /// <summary>
        ///     Number of days ad unknwon AR components are kept non active in db
        /// </summary>
        int NonActiveAssetRadarCompUnknownOnlyDays { get; }

        /// <summary>
        ///     Indicates whether AR components are deleted after Xth day of LastSeen.
        /// </summary>
        bool DelAssetRadarComp { get; }
        /// <summary>
        ///     Number of days to wait before deleting AR component if no "lasteen"
        /// </summary>
        int DelAssetRadarDays { get; }

        /// <summary>
        ///     Indicates whether AR components with "scanned by" "unknown" are deleted after Xth day of LastSeen.
        /// </summary>
        bool DelAssetRadarCompUnknownOnly { get; }
        /// <summary>
        ///     Number of days to wait before deleting AR component with "scanned by" "unknown" if no "lasteen"
        /// </summary>
        int DelAssetRadarCompUnknownOnlyDays { get; }

        /// <summary>
        ///     Number of days to wait before deleting old AR log data.
        /// </summary>
        int DelAssetRadarLogDays { get; }

        /// <summary>
        ///     Indicates whether DHCP Relay support is enabled
        /// </summary>
        bool SupportDhcpRelay { get; }

        /// <summary>The auto-update state: the server's update type, whether it fetches the updates and a user's update request.</summary>
        /// <summary>The server's name (its Id).</summary>
        string Servername => Id;
        PrineMex.Domain.Enums.AutoUpdateType AutoUpdateType { get; }
        bool IsAutoUpdateFetcher { get; }
        bool IsAutoUpdateTriggeredByUser { get; }
        /// <summary>The fetcher of the updates (IsAutoUpdateFetcher) or a scanning server.</summary>
        PrineMex.Domain.Enums.ASServerType ASServerType { get; }
        PrineMex.Domain.Enums.ASServerDiscoveryType ServerType { get; }
        /// <summary>Its service polled within the last 90 seconds (Servicelastpolled), as the console tells a server that is down.</summary>
        bool OnlineStatus { get; }

        /// <summary>
        ///     Indicates whether ESPAN support is enabled
        /// </summary>
        bool SupportErspan { get; }

        /// <summary>
        ///     Indicates that UDP tunnels need to be supported
        /// </summary>
        bool SupportUdpTunnel { get; }

        /// <summary>
        /// Together with the next member, controls how packets forwarded by relay or tunnel are
        /// handled.
        /// </summary>
        bool CreateAssetsFromForwardedPackets { get; }

        bool TriggerIpScanForForwardedPackets { get; }

        /// <summary>
        /// Number of days used for uni table cleanup.
        /// </summary>
        int UniTableCleanupDays { get; }

        int DelLapsDays { get; }

        bool EnableAssetRecognition { get; }

        /// <summary>
        /// Version string of the scanning server.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Indicates whether disabled azure ad devices should be completely removed from the database
        /// </summary>
        bool RemoveDisabledAzureAdDevices { get; }

        /// <summary>
        /// Indicates whether not found azure ad devices should be completely removed from the database
        /// </summary>
        bool RemoveNotFoundAzureAdDevices { get; }

        /// <summary>
        /// Indicates whether not found azure ad devices should be set to non-active in the database
        /// </summary>
        bool SetNotFoundAzureAdDevicesToNonActive { get; }

        /// <summary>
        /// Indicates whether disabled azure ad devices should be set to non-active in the database
        /// </summary>
        bool SetDisabledAzureAdDevicesToNonActive { get; }

        /// <summary>
        /// Indicates whether disabled azure ad users should be completely removed from the database
        /// </summary>
        bool RemoveDisabledAzureAdUsers { get; }

        /// <summary>
        /// Bool flag for refreshing Azure AD user details.
        /// </summary>
        bool RefreshAzureAdUserDetails { get; }

        /// <summary>
        /// Indicates whether not found azure ad users should be completely removed from the database
        /// </summary>
        bool RemoveNotFoundAzureAdUsers { get; }
        /// <summary>
        /// Indicates whether not found ad groups should be completely removed from the database
        /// </summary>
        bool RemoveNotFoundAdGroups { get; }
        /// <summary>
        /// Indicates whether not found azure ad groups should be completely removed from the database
        /// </summary>
        bool RemoveNotFoundAzureAdGroups { get; }
        /// <summary>
        /// Bool flag about non-Windows assets for computer paths.
        /// </summary>
        bool IgnoreNonWindowsForComputerPaths { get; }
        /// <summary>
        /// Indicates whether security groups should be scanned for AD users and computers
        /// </summary>
        bool ScanSecurityGroups { get; }
        /// <summary>
        /// The next two flags each skip one kind of AD relation while scanning.
        /// </summary>
        bool SkipCrossDomainADRelations { get; }
        bool SkipUnknownDomainADRelations { get; }
        /// <summary>
        ///     Indicates whether (old) Sum want to be cleaned
        /// </summary>
        bool IomtCleanup { get; }
        /// <summary>
        /// Number of days before sums need to be cleaned
        /// </summary>
        int IomtCleanupDays { get; }
        /// <summary>
        /// Nullable ScannedBy value, so it may be unset.
        /// </summary>
        Domain.Enums.ScannedBy? SetLastSeenForIndirectScans { get; }
    }
}

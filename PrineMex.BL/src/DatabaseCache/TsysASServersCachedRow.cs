/*
 * Builds an in-memory snapshot of one scanning server's settings from a single DataRow. All
 * reading happens once, in the constructor. Before the body runs, the base CachedSchedule receives
 * the row, the nullable last-active timestamp and the activescanning flag. The body then copies
 * each remaining column into a property through FixDbNull helpers, turning decimal-typed numeric
 * columns into int. Some columns are read only while a FeatureTogglesProvider toggle is on. After
 * construction, MailConfigOK checks the loaded SMTP values, and the prefix and suffix overrides
 * give CachedSchedule its column-name parts.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
using System.Runtime.CompilerServices;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Holds one row's settings as read-only properties, with two exceptions: Is64BitServer has a
    /// public setter, and ASServerType and ServerType are computed on each read rather than stored.
    /// </summary>
    public class TsysASServersCachedRow : CachedSchedule, ITsysASServersCachedRow, ICachedData<string>
    {
        /// <summary>
        /// Every column named here must exist in the row; the DataRow string indexer throws
        /// ArgumentException for a missing column, and that ends construction. The exception is a
        /// column inside a feature-toggle block whose toggle is off, because that column is never
        /// looked up.
        /// </summary>
        public TsysASServersCachedRow(DataRow data)
            : base(data, data["sysASSCHLastActiveServer"].FixDbNullNullableDateTime(), data["sysASSCHActivescanning"].FixDbNull<bool>())
        {
            // Id is read as a string through the same DBNull helper as the other text columns, so
            // its value for a NULL cell depends on FixDbNull<string>.
            this.Id = data["syssysOUASSSE"].FixDbNull<string>();
            // The same column already went to the base constructor through
            // FixDbNullNullableDateTime, which can carry "no value". LastActiveScan uses the
            // non-nullable FixDbNullDateTime, so here a NULL cell becomes whatever that helper
            // substitutes.
            this.LastActiveScan = data["sysASSCHLastActiveServer"].FixDbNullDateTime();
            this.activescanning = data["sysASSCHActivescanning"].FixDbNull<bool>();
            this.RMADCOMP = data["sysASSCHRmaDComp"].FixDbNull<bool>();
            this.REFRADCOMP = data["sysASSCHRefrAdComp"].FixDbNull<bool>();
            this.NAADCOMP = data["sysASSCHNaAdComp"].FixDbNull<bool>();
            this.NACOMP = data["sysASSCHNaComp"].FixDbNull<bool>();
            // Convert.ToInt32(decimal) rounds to the nearest integer, with ties going to the even
            // number: 6.5m gives 6 and 7.5m gives 8. A value outside the int range throws
            // OverflowException and aborts construction. The other decimal day and thread columns
            // below behave the same way.
            this.NACOMPDAYS = Convert.ToInt32(data["sysASSCHNaCompDays"].FixDbNull<decimal>());
            this.RMADUSER = data["sysASSCHRmaDUser"].FixDbNull<bool>();
            this.RMDIUSER = data["sysASSCHRmaDiUser"].FixDbNull<bool>();
            this.RMDICOMP = data["sysASSCHRmaDiComp"].FixDbNull<bool>();
            this.NADICOMP = data["sysASSCHNaDiComp"].FixDbNull<bool>();
            this.REFRADUSERS = data["sysASSCHRefrAdUsers"].FixDbNull<bool>();
            this.DELHIST = data["sysASSCHDelHist"].FixDbNull<bool>();
            this.DELHISTDAYS = Convert.ToInt32(data["sysASSCHDelHistDays"].FixDbNull<decimal>());
            this.DELDEPLOYMENTLOGDAYS = Convert.ToInt32(data["sysASSCHDelDeploymentLogDays"].FixDbNull<decimal>());
            this.DELCOMP = data["sysASSCHDelComp"].FixDbNull<bool>();
            this.DELCOMPDAYS = Convert.ToInt32(data["sysASSCHDelCompDays"].FixDbNull<decimal>());
            this.DELEVENTDAYS = Convert.ToInt32(data["sysASSCHDelEventDays"].FixDbNull<decimal>());
            this.DELSYSLOGDAYS = Convert.ToInt32(data["sysASSCHDelSysLogDays"].FixDbNull<decimal>());
            // These columns go through FixDbNullInt directly, with no decimal step, so the cell is
            // handed to that helper as it stands.
            this.DELLOGONINFO = data["sysASSCHDelLogonInfo"].FixDbNullInt();
            this.DELUptimeDays = data["sysASSCHDelUptimeDays"].FixDbNullInt();
            this.ScanHistoryDays = data["sysASSCHScanHistoryDays"].FixDbNullInt();
            this.DelConfigurationLogDays = data["sysASSCHDelConfigurationLogDays"].FixDbNullInt();
            this.DelLoginLogDays = data["sysASSCHDelLoginLogDays"].FixDbNullInt();
            this.DelPerformanceCounterDays = data["sysASSCHDelPerformanceCounterDays"].FixDbNullInt();
            this.DelWindowsClusterLogsDays = data["sysASSCHDelWindowsClusterLogsDays"].FixDbNullInt();
            this.DelHyperVLogsDays = data["sysASSCHDelHyperVLogsDays"].FixDbNullInt();
            this.DelSccmDataDays = data["sysASSCHDelSccmDataDays"].FixDbNullInt();
            // FixDbNull<int> already yields an int, so Convert.ToInt32 returns the same number
            // unchanged; for example, 30 stays 30.
            this.UniTableCleanupDays = Convert.ToInt32(data["sysASSCHUniTableCleanupDays"].FixDbNull<int>());
            this.DELSCCMCOMP = data["sysASSCHDelSccmComp"].FixDbNull<bool>();
            this.workgroupscanning = data["sysASSCHWorkgroupScanning"].FixDbNull<bool>();
            this.MAKEACTIVE = data["sysASSCHMakeActive"].FixDbNull<bool>();
            this.MAKEACTIVEINDIRECT = data["sysASSCHMakeActiveIndirect"].FixDbNull<bool>();
            this.renamedComputerDetection = data["sysASSCHRenamedComputerDetection"].FixDbNull<bool>();
            this.RenamedComputerDetectionWithoutMac = data["sysASSCHRenamedComputerDetectionWithoutMac"].FixDbNull<bool>();
            // The SMTP, alert, thread, port and proxy columns are located with keys from
            // StringLookup.bfa rather than written-out column names. Each lookup must resolve to a
            // column present in the row.
            this.SMTPserver = data[StringLookup.bfa(1317018460)].FixDbNull<string>();
            // The port goes through the same decimal rounding as the day counts. Whatever value
            // results is what MailConfigOK later compares against zero.
            this.SMTPport = Convert.ToInt32(data[StringLookup.bfa(1317018447)].FixDbNull<decimal>());
            this.SMTPFROM = data[StringLookup.bfa(1317014463)].FixDbNull<string>();
            this.SMTPFROMDISPLAY = data[StringLookup.bfa(1317014444)].FixDbNull<string>();
            this.SMTPusername = data[StringLookup.bfa(1317014426)].FixDbNull<string>();
            this.SMTPpassword = data[StringLookup.bfa(1317014647)].FixDbNull<string>();
            this.SMTPAuthenticate = data[StringLookup.bfa(1317014624)].FixDbNull<bool>();
            this.SMTPUseSSL = data[StringLookup.bfa(1317014617)].FixDbNull<bool>();
            this.SendAlertreports = data[StringLookup.bfa(1317014600)].FixDbNull<bool>();
            this.SendEventAlerts = data[StringLookup.bfa(1317014561)].FixDbNull<bool>();
            this.EVinfo = data[StringLookup.bfa(1317014559)].FixDbNull<bool>();
            this.EVsuccess = data[StringLookup.bfa(1317014530)].FixDbNull<bool>();
            this.EVwarning = data[StringLookup.bfa(1317014770)].FixDbNull<bool>();
            this.EVfailure = data[StringLookup.bfa(1317014754)].FixDbNull<bool>();
            this.ConcurrentThreads = Convert.ToInt32(data[StringLookup.bfa(1317014738)].FixDbNull<decimal>());
            this.IPScanThreads = Convert.ToInt32(data[StringLookup.bfa(1317014730)].FixDbNull<decimal>());
            this.MaxDeploymentThreads = data[StringLookup.bfa(1317014694)].FixDbNullInt();
            this.Listenport = Convert.ToInt32(data[StringLookup.bfa(1317014683)].FixDbNull<decimal>());
            this.enableWarrantyScanning = data[StringLookup.bfa(1317014666)].FixDbNull<bool>();
            this.EnableProxy = data[StringLookup.bfa(1317014889)].FixDbNull<bool>();
            this.ProxyName = data[StringLookup.bfa(1317014875)].FixDbNull<string>();
            this.ProxyPort = data[StringLookup.bfa(1317014859)].FixDbNullInt();
            this.ProxyTimeout = data[StringLookup.bfa(1317014843)].FixDbNullInt();
            this.EnableProxyAuth = data[StringLookup.bfa(1317014804)].FixDbNull<bool>();
            this.ProxyLogin = data[StringLookup.bfa(1317014786)].FixDbNull<string>();
            this.ProxyPassword = data[StringLookup.bfa(1317015037)].FixDbNull<string>();
            // This field uses the nullable helper, so a NULL cell stays distinct from any stored
            // number. That is unlike ProxyPort and ProxyTimeout above, which are plain int.
            this.ProxyPasswordEncryptionKeyHash = data[StringLookup.bfa(1317015017)].FixDbNullNullableInt();
            this.ProxyDomain = data[StringLookup.bfa(1317014978)].FixDbNull<string>();
            this.ClearQueue = data["sysASSCHClearQueue"].FixDbNull<bool>();
            this.DoFallbackScanning = data["sysASSCHDoFallbackScanning"].FixDbNull<bool>();
            this.AllowBriviVelConfigDownload = data["sysASSCHAllowBriviVelConfigDownload"].FixDbNull<bool>();
            this.SADDCOMP = data["sysASSCHSAddComp"].FixDbNull<bool>();
            this.SADDUSER = data["sysASSCHSAddUser"].FixDbNull<bool>();
            this.MailServer = data[StringLookup.bfa(1317015108)].FixDbNull<bool>();
            this.Is64BitServer = data[StringLookup.bfa(1317015237)].FixDbNull<bool>();
            this.ScanLastLogon = data["sysASSCHScanLastLogon"].FixDbNull<bool>();
            this.IsAssetRadarCompatible = data["sysASSCHIsAssetRadarCompatible"].FixDbNull<bool>();
            // The column is read as DateTime?, so a missing last-scan time stays null rather than
            // becoming a date.
            this.AssetRadarCompatibleLastScanned = data["sysASSCHAssetRadarCompatibleLastScanned"].FixDbNull<DateTime?>();
            this.CheckAssetRadarCompatibilityNow = data["sysASSCHCheckAssetRadarCompatibilityNow"].FixDbNull<bool>();
            this.InstallAssetRadarDriverNow = data["sysASSCHInstallAssetRadarDriverNow"].FixDbNull<bool>();
            // IsAssetRadarEnabled is kept as a number, not a bool, so values other than 0 and 1
            // are preserved as stored.
            this.IsAssetRadarEnabled = Convert.ToInt32(data["sysASSCHIsAssetRadarEnabled"].FixDbNullInt());
            this.NonActiveAssetRadarComp = data["sysASSCHNonActiveAssetRadarComp"].FixDbNull<bool>();
            // The AssetRadar day counts go through the same pass-through int conversion as
            // UniTableCleanupDays; NonActive and Del settings each pair a bool switch with its own
            // day count.
            this.NonActiveAssetRadarCompDays = Convert.ToInt32(data["sysASSCHNonActiveAssetRadarCompDays"].FixDbNull<int>());
            this.NonActiveAssetRadarCompUnknownOnly = data["sysASSCHNonActiveAssetRadarCompUnknownOnly"].FixDbNull<bool>();
            this.NonActiveAssetRadarCompUnknownOnlyDays = Convert.ToInt32(data["sysASSCHNonActiveAssetRadarCompUnknownOnlyDays"].FixDbNull<int>());
            this.DelAssetRadarComp = data["sysASSCHDelAssetRadarComp"].FixDbNull<bool>();
            this.DelAssetRadarDays = Convert.ToInt32(data["sysASSCHDelAssetRadarDays"].FixDbNull<int>());
            this.DelAssetRadarCompUnknownOnly = data["sysASSCHDelAssetRadarCompUnknownOnly"].FixDbNull<bool>();
            this.DelAssetRadarCompUnknownOnlyDays = Convert.ToInt32(data["sysASSCHDelAssetRadarCompUnknownOnlyDays"].FixDbNull<int>());
            this.DelAssetRadarLogDays = Convert.ToInt32(data["sysASSCHDelAssetRadarLogDays"].FixDbNull<int>());
            this.SupportDhcpRelay = data["sysASSCHSupportDhcpRelay"].FixDbNull<bool>();
            this.SupportErspan = data["sysASSCHSupportErspan"].FixDbNull<bool>();
            this.SupportUdpTunnel = data["sysASSCHSupportUdpTunnel"].FixDbNull<bool>();
            this.CreateAssetsFromForwardedPackets = data["sysASSCHCreateAssetsFromForwardedPackets"].FixDbNull<bool>();
            this.TriggerIpScanForForwardedPackets = data["sysASSCHTriggerIpScanForForwardedPackets"].FixDbNull<bool>();
            this.CloudId = data[StringLookup.bfa(1317071041)].FixDbNull<string>();
            this.EnableAssetRecognition = data[StringLookup.bfa(1317011738)].FixDbNull<bool>();
            this.Version = data[StringLookup.bfa(1317046225)].FixDbNull<string>();

            // With the LAPS toggle off, sysASSCHDelLapsDays is never looked up. DelLapsDays then
            // keeps the int default 0, and a row without that column still constructs.
            if (FeatureTogglesProvider.IsLapsEnabled)
                this.DelLapsDays = Convert.ToInt32(data["sysASSCHDelLapsDays"].FixDbNull<int>());

            this.ShouldCleanAutorunUnis = data["sysASSCHShouldCleanAutorunUnis"].FixDbNull<bool>();
            this.ShouldCleanBootConfigurationUnis = data["sysASSCHShouldCleanBootConfigurationUnis"].FixDbNull<bool>();
            this.ShouldCleanDriverUnis = data["sysASSCHShouldCleanDriverUnis"].FixDbNull<bool>();
            this.ShouldCleanExtendedDisplayUnis = data["sysASSCHShouldCleanExtendedDisplayUnis"].FixDbNull<bool>();

            // These eight Azure AD flags are read only while MS Graph Azure AD scanning is
            // enabled. Otherwise every one stays false, and the row need not contain their
            // columns.
            if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
            {
                this.ScanDisabledAzureAdUsers = data["sysASSCHScanDisabledAzureAdUsers"].FixDbNull<bool>();
                this.RemoveDisabledAzureAdDevices = data[StringLookup.bfa(1317012165)].FixDbNull<bool>();
                this.RemoveNotFoundAzureAdDevices = data[StringLookup.bfa(1317012134)].FixDbNull<bool>();
                this.SetNotFoundAzureAdDevicesToNonActive = data[StringLookup.bfa(1317012099)].FixDbNull<bool>();
                this.SetDisabledAzureAdDevicesToNonActive = data[StringLookup.bfa(1317012308)].FixDbNull<bool>();
                this.RemoveDisabledAzureAdUsers = data[StringLookup.bfa(1317012281)].FixDbNull<bool>();
                this.RefreshAzureAdUserDetails = data[StringLookup.bfa(1317012248)].FixDbNull<bool>();
                this.RemoveNotFoundAzureAdUsers = data[StringLookup.bfa(1317012472)].FixDbNull<bool>();
            }

            this.ShouldCleanFeatureUnis = data["sysASSCHShouldCleanFeatureUnis"].FixDbNull<bool>();
            this.ShouldCleanAssetServiceUnis = data["sysASSCHShouldCleanAssetServiceUnis"].FixDbNull<bool>();
            this.ShouldCleanGroupUnis = data["sysASSCHShouldCleanGroupUnis"].FixDbNull<bool>();
            this.ShouldCleanQuickFixEngineeringUnis = data["sysASSCHShouldCleanQuickFixEngineeringUnis"].FixDbNull<bool>();
            this.ShouldCleanShareUnis = data["sysASSCHShouldCleanShareUnis"].FixDbNull<bool>();
            this.ShouldCleanSoftwareUnis = data["sysASSCHShouldCleanSoftwareUnis"].FixDbNull<bool>();
            // RemoveNotFoundAdGroups needs the AD groups cleanup toggle.
            // RemoveNotFoundAzureAdGroups needs that toggle and the MS Graph toggle together; if
            // either is off, it stays false.
            if (FeatureTogglesProvider.IsAdGroupsCleanupEnabled)
            {
                this.RemoveNotFoundAdGroups = data["sysASSCHDelNonPresentAdGroups"].FixDbNull<bool>();
                if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
                {
                    this.RemoveNotFoundAzureAdGroups = data["sysASSCHDelNonPresentAzureAdGroups"].FixDbNull<bool>();
                }
            }

            this.IgnoreNonWindowsForComputerPaths = data["sysASSCHIgnoreNonWindowsForComputerPaths"].FixDbNull<bool>();
            this.ScanSecurityGroups = data["sysASSCHScanSecurityGroups"].FixDbNull<bool>();
            this.SkipCrossDomainADRelations = data["sysASSCHSkipCrossDomainADRelations"].FixDbNull<bool>();
            this.SkipUnknownDomainADRelations = data["sysASSCHSkipUnknownDomainADRelations"].FixDbNull<bool>();
            this.IomtCleanup = data[StringLookup.bfa(1317012484)].FixDbNull<bool>();
            this.IomtCleanupDays = data[StringLookup.bfa(1317012726)].FixDbNullInt();
            // The integer is cast straight to ScannedBy?. The cast does not check that the number
            // is a defined ScannedBy member; for example, 7 yields (ScannedBy)7 even if no member
            // has that value.
            this.SetLastSeenForIndirectScans = (ScannedBy?)(data["sysASSCHSetLastSeenForIndirectScans"].FixDbNullInt());

        }

        /// <summary>
        /// Id, LastActiveScan and the scan-behaviour flags below have private setters, so they
        /// change only inside this class. In the code shown, they are set only by the constructor.
        /// </summary>
        public string Id { get; private set; }
        public DateTime LastActiveScan { get; private set; }
        public bool activescanning { get; private set; }
        public bool RMADCOMP { get; private set; }
        public bool REFRADCOMP { get; private set; }
        public bool NAADCOMP { get; private set; }
        public bool NACOMP { get; private set; }
        /// <summary>
        /// Day-count properties here hold the converted integers from the constructor. A count is
        /// only as reliable as the rounding and DBNull substitution described there.
        /// </summary>
        public int NACOMPDAYS { get; private set; }
        public bool RMADUSER { get; private set; }
        public bool RMDIUSER { get; private set; }
        public bool RMDICOMP { get; private set; }
        public bool NADICOMP { get; private set; }
        public bool REFRADUSERS { get; private set; }
        public bool DELHIST { get; private set; }
        public int DELHISTDAYS { get; private set; }
        public int DELDEPLOYMENTLOGDAYS { get; private set; }
        public bool DELCOMP { get; private set; }
        public int DELCOMPDAYS { get; private set; }
        public int DELEVENTDAYS { get; private set; }
        public int DELSYSLOGDAYS { get; private set; }
        public int DELLOGONINFO { get; private set; }
        public int DELUptimeDays { get; private set; }
        public int ScanHistoryDays { get; private set; }
        public int DelConfigurationLogDays { get; private set; }
        public int DelLoginLogDays { get; private set; }
        public int DelPerformanceCounterDays { get; private set; }
        public int DelWindowsClusterLogsDays { get; private set; }
        public int DelHyperVLogsDays { get; private set; }
        public int DelSccmDataDays { get; private set; }
        public int UniTableCleanupDays { get; private set; }
        public bool DELSCCMCOMP { get; private set; }

        /// <summary>
        /// These Azure AD properties keep their defaults whenever the MS Graph toggle was off
        /// during construction, because the constructor skips them then.
        /// </summary>
        public bool RemoveDisabledAzureAdDevices { get; private set; }
        public bool RemoveNotFoundAzureAdDevices { get; private set; }

        public bool SetNotFoundAzureAdDevicesToNonActive { get; private set; }

        public bool SetDisabledAzureAdDevicesToNonActive { get; private set; }

        public bool RemoveDisabledAzureAdUsers { get; private set; }

        public bool RefreshAzureAdUserDetails { get; private set; }

        public bool RemoveNotFoundAzureAdUsers { get; private set; }

        /// <summary>
        /// The ShouldClean...Unis properties are get-only auto-properties, so only a constructor
        /// can assign them. That makes them fixed for the object's lifetime, even to code inside
        /// this class.
        /// </summary>
        public bool ShouldCleanSoftwareUnis { get; }

        public bool ShouldCleanAssetServiceUnis { get; }

        public bool ShouldCleanBootConfigurationUnis { get; }

        public bool ShouldCleanExtendedDisplayUnis { get; }

        public bool ShouldCleanFeatureUnis { get; }

        public bool ShouldCleanGroupUnis { get; }

        public bool ShouldCleanQuickFixEngineeringUnis { get; }

        public bool ShouldCleanShareUnis { get; }

        public bool ShouldCleanAutorunUnis { get; }

        public bool ShouldCleanDriverUnis { get; }

        public bool workgroupscanning { get; private set; }
        public bool MAKEACTIVE { get; private set; }
        public bool MAKEACTIVEINDIRECT { get; private set; }
        public bool renamedComputerDetection { get; private set; }
        public bool RenamedComputerDetectionWithoutMac { get; private set; }
        public bool ClearQueue { get; private set; }
        public bool DoFallbackScanning { get; private set; }
        public bool AllowBriviVelConfigDownload { get; private set; }
        public bool SADDCOMP { get; private set; }
        public bool SADDUSER { get; private set; }
        public bool ScanDisabledAzureAdUsers { get; private set; }
        public bool ScanLastLogon { get; private set; }
        public bool IsAssetRadarCompatible { get; private set; }
        public DateTime? AssetRadarCompatibleLastScanned { get; private set; }
        public bool CheckAssetRadarCompatibilityNow { get; private set; }
        public bool InstallAssetRadarDriverNow { get; private set; }
        /// <summary>
        /// Consumers get the raw integer here and must interpret it themselves, unlike the bool
        /// AssetRadar switches around it.
        /// </summary>
        public int IsAssetRadarEnabled { get; private set; }
        public bool NonActiveAssetRadarComp { get; private set; }
        public int NonActiveAssetRadarCompDays { get; private set; }
        public bool NonActiveAssetRadarCompUnknownOnly { get; private set; }
        public int NonActiveAssetRadarCompUnknownOnlyDays { get; private set; }
        public bool DelAssetRadarComp { get; private set; }
        public int DelAssetRadarDays { get; private set; }
        public bool DelAssetRadarCompUnknownOnly { get; private set; }
        public int DelAssetRadarCompUnknownOnlyDays { get; private set; }
        public int DelAssetRadarLogDays { get; private set; }
        public bool SupportDhcpRelay { get; private set; }
        public PrineMex.Domain.Enums.AutoUpdateType AutoUpdateType { get; private set; }
        public bool IsAutoUpdateFetcher { get; private set; }
        public bool IsAutoUpdateTriggeredByUser { get; private set; }
        /// <summary>
        /// Derived each time it is read: when IsAutoUpdateFetcher is true the result is
        /// AutoUpdater, otherwise Scanner. Nothing is stored, so it always follows the flag's
        /// current value.
        /// </summary>
        public PrineMex.Domain.Enums.ASServerType ASServerType => IsAutoUpdateFetcher ? PrineMex.Domain.Enums.ASServerType.AutoUpdater : PrineMex.Domain.Enums.ASServerType.Scanner;
        /// <summary>
        /// Always reports Server for this row type, whatever the row contents.
        /// </summary>
        public PrineMex.Domain.Enums.ASServerDiscoveryType ServerType => PrineMex.Domain.Enums.ASServerDiscoveryType.Server;
        public bool OnlineStatus { get; private set; }
        public bool SupportErspan { get; private set; }
        public bool SupportUdpTunnel { get; private set; }
        public bool CreateAssetsFromForwardedPackets { get; private set; }
        public bool TriggerIpScanForForwardedPackets { get; private set; }
        public int DelLapsDays { get; private set; }
        public string SMTPserver { get; private set; }
        public int SMTPport { get; private set; }
        public string SMTPFROM { get; private set; }
        public string SMTPFROMDISPLAY { get; private set; }
        public string SMTPusername { get; private set; }
        public string SMTPpassword { get; private set; }
        public bool SMTPAuthenticate { get; private set; }
        public bool SMTPUseSSL { get; private set; }
        public bool SendAlertreports { get; private set; }
        public bool SendEventAlerts { get; private set; }
        public bool MailServer { get; private set; }
        public bool EVinfo { get; private set; }
        public bool EVsuccess { get; private set; }
        public bool EVwarning { get; private set; }
        public bool EVfailure { get; private set; }
        public int ConcurrentThreads { get; private set; }
        public int IPScanThreads { get; private set; }
        public int MaxDeploymentThreads { get; private set; }
        public int Listenport { get; private set; }
        /// <summary>
        /// Unlike its neighbours, this setter is public, so code holding the object can overwrite
        /// the value loaded from the row after construction.
        /// </summary>
        public bool Is64BitServer { get; set; }
        public bool enableWarrantyScanning { get; private set; }
        public bool EnableProxy { get; private set; }
        public string ProxyName { get; private set; }
        public int ProxyPort { get; private set; }
        public int ProxyTimeout { get; private set; }
        public bool EnableProxyAuth { get; private set; }
        public string ProxyLogin { get; private set; }
        public string ProxyPassword { get; private set; }
        /// <summary>
        /// Null here means the cell was NULL, as opposed to a stored hash value.
        /// </summary>
        public int? ProxyPasswordEncryptionKeyHash { get; private set; }
        public string ProxyDomain { get; private set; }
        public string CloudId { get; private set; }
        public bool EnableAssetRecognition { get; private set; }
        public string Version { get; private set; }
        public bool RemoveNotFoundAdGroups { get; private set; }
        public bool RemoveNotFoundAzureAdGroups { get; private set; }
        public bool IgnoreNonWindowsForComputerPaths { get; private set; }
        public bool ScanSecurityGroups { get; private set; }
        public bool SkipCrossDomainADRelations { get; private set; }
        public bool SkipUnknownDomainADRelations { get; private set; }

        public bool IomtCleanup { get; private set; }

        public int IomtCleanupDays { get; private set; }
        /// <summary>
        /// Nullable, but the constructor's direct cast from the integer helper always produces a
        /// value here, never null.
        /// </summary>
        public ScannedBy? SetLastSeenForIndirectScans { get; private set; }



        /// <summary>
        /// Returns true only when the server, FROM and FROM display texts are non-blank and the
        /// port is non-zero. Checks run in that order, and the first failure logs one Info line and
        /// returns false. For example, server "mail" with FROM set but FROMDISPLAY "  " fails at
        /// the third check, and only that message is logged.
        /// </summary>
        public bool MailConfigOK()
        {
            // IsNullOrWhiteSpace treats null, empty and whitespace-only values alike, so a server
            // name of "   " counts as not configured.
            if (String.IsNullOrWhiteSpace(SMTPserver))
            {
                Logger.Info("MailConfigOK: No SMTP server configured");
                return false;
            }
            // Only the FROM address is checked here. The username, password, SMTPAuthenticate and
            // SMTPUseSSL values do not affect the result.
            if (String.IsNullOrWhiteSpace(SMTPFROM))
            {
                Logger.Info("MailConfigOK: No SMTP FROM configured");
                return false;
            }
            if (String.IsNullOrWhiteSpace(SMTPFROMDISPLAY))
            {
                Logger.Info("MailConfigOK: No SMTP FROMDISPLAY configured");
                return false;
            }
            // Only exactly zero is rejected, so any non-zero port passes this check, including a
            // negative number produced by the decimal conversion.
            if (SMTPport == 0)
            {
                Logger.Info("MailConfigOK: No SMTP port configured");
                return false;
            }
            // Reached only after all four checks pass, and nothing is logged on success.
            return true;
        }

        /// <summary>
        /// Supplies CachedSchedule with "sysASSCH", the same prefix that the literally named
        /// columns in the constructor use, together with the "Enabled" suffix.
        /// </summary>
        protected override string EnabledColumnNamePrefix => "sysASSCH";
        protected override string EnabledColumnNameSuffix => "Enabled";
        /// <summary>
        /// The schedule prefix repeats "sysASSCH", paired with the "Schedule" suffix. Changing any
        /// of these four strings changes which names the base class is handed for this row.
        /// </summary>
        protected override string ScheduleColumnNamePrefix => "sysASSCH";
        protected override string ScheduleColumnNameSuffix => "Schedule";
    }
}

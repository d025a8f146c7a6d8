/*
 * Holds the settings and state of one server as a flat set of auto-implemented properties; the
 * class implements ICloud and is marked not visible to COM. No member has logic, validation or an
 * initializer, so a new instance holds its type's default (false, 0, null or DateTime.MinValue) in
 * every property until a caller assigns it. Related values, such as a flag and its day count or a
 * start and end time, are stored independently, and the class never checks them against each
 * other.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public partial class AsServer : ICloud
    {
        public string Servername { get; set; }

        public bool ActiveScanning { get; set; }

        /// <summary>
        /// Listenport accepts any int; nothing here keeps it inside the 0 to 65535 range of a TCP
        /// or UDP port.
        /// </summary>
        public int Listenport { get; set; }

        /// <summary>
        /// ConcurrentThreads and IpScanThreads have no lower bound here, so 0 or a negative count
        /// is stored as given.
        /// </summary>
        public int ConcurrentThreads { get; set; }

        public int IpScanThreads { get; set; }

        public bool RmadComp { get; set; }

        public bool NaadComp { get; set; }

        public bool RmadUser { get; set; }

        public bool Makeactive { get; set; }

        public bool DelHist { get; set; }

        /// <summary>
        /// Retention in days used together with DelHist.
        /// </summary>
        public int DelHistDays { get; set; }

        public bool DelComp { get; set; }

        /// <summary>
        /// Retention in days used together with DelComp.
        /// </summary>
        public int DelCompDays { get; set; }

        public bool NaComp { get; set; }

        /// <summary>
        /// Days used together with NaComp.
        /// </summary>
        public int NaCompDays { get; set; }

        public int DelEventDays { get; set; }

        public int DelSysLogDays { get; set; }

        public bool RefRadComp { get; set; }

        public bool RefRadUsers { get; set; }

        public bool SendAlertreports { get; set; }

        public bool SendEventAlerts { get; set; }

        public bool Mailnow { get; set; }

        public bool IpScannow { get; set; }

        /// <summary>
        /// The seven DayNrep flags and the seven DayNtimerep times share their numbers but are
        /// independent properties; setting Day3rep leaves Day3timerep as it was, which is
        /// DateTime.MinValue if it was never assigned.
        /// </summary>
        public bool Day1rep { get; set; }

        public bool Day2rep { get; set; }

        public bool Day3rep { get; set; }

        public bool Day4rep { get; set; }

        public bool Day5rep { get; set; }

        public bool Day6rep { get; set; }

        public bool Day7rep { get; set; }

        public DateTime Day1timerep { get; set; }

        public DateTime Day2timerep { get; set; }

        public DateTime Day3timerep { get; set; }

        public DateTime Day4timerep { get; set; }

        public DateTime Day5timerep { get; set; }

        public DateTime Day6timerep { get; set; }

        public DateTime Day7timerep { get; set; }

        public bool RmdiUser { get; set; }

        public bool RmdiComp { get; set; }

        public bool NadiComp { get; set; }

        public bool EvInfo { get; set; }

        public bool EvSuccess { get; set; }

        public bool EvUptime { get; set; }

        public int DelUptimeDays { get; set; }

        public bool EvWarning { get; set; }

        public bool EvFailure { get; set; }

        public int DelLogonInfo { get; set; }

        public bool IsDomain { get; set; }

        public string DNSName { get; set; }

        public bool SmtpUseSsl { get; set; }

        public bool EnableProxy { get; set; }

        public bool EnableProxyAuth { get; set; }

        public bool EnableWarrantyScanning { get; set; }

        public string CurrentUser { get; set; }

        public bool RenamedComputerDetection { get; set; }

        /// <summary>
        /// LastActiveScan is a non-nullable DateTime, so when never assigned it reads
        /// DateTime.MinValue rather than null, unlike AssetRadarCompatibleLastScanned and
        /// LastTimeCheckedForUpdates.
        /// </summary>
        public DateTime LastActiveScan { get; set; }

        public int DelDeploymentLogDays { get; set; }

        public int ScanHistoryDays { get; set; }

        /// <summary>
        /// ActiveScanning timing values are stored as plain integers; their units are not defined
        /// here.
        /// </summary>
        public int ActiveScanningMaxRescanTime { get; set; }

        /// <summary>
        /// Nothing here keeps ActiveScanningMinRescanTime at or below ActiveScanningMaxRescanTime;
        /// a caller can store 60 as the minimum and 30 as the maximum, and both are kept as given.
        /// </summary>
        public int ActiveScanningMinRescanTime { get; set; }

        public int ActiveScanningInterval { get; set; }

        public bool ClearQueue { get; set; }

        public bool Mailserver { get; set; }

        public int Delconfigurationlogdays { get; set; }

        public int Delloginlogdays { get; set; }

        public int ProxyTimeout { get; set; }

        public bool DoFallbackScanning { get; set; }

        public bool IsPerformanceCounterTargetCreated { get; set; }

        /// <summary>
        /// Retention in days for stored Windows cluster logs.
        /// </summary>
        public int DelWindowsClusterLogsDays { get; set; }

        public bool AllowBriviVelConfigDownload { get; set; }
        public DateTime? AssetRadarCompatibleLastScanned { get; set; }
        public bool CheckAssetRadarCompatibilityNow { get; set; }
        public string CloudId { get; set; }
        public bool CreateAssetsFromForwardedPackets { get; set; }
        /// <summary>
        /// DelAssetRadarComp, DelAssetRadarCompUnknownOnly, DelAssetRadarDays and
        /// DelAssetRadarCompUnknownOnlyDays are separate properties, so any combination can be
        /// stored, including DelAssetRadarCompUnknownOnly true while DelAssetRadarComp is false.
        /// </summary>
        public bool DelAssetRadarComp { get; set; }
        public bool DelAssetRadarCompUnknownOnly { get; set; }
        public int DelAssetRadarDays { get; set; }
        public int DelAssetRadarLogDays { get; set; }
        public int DelHyperVLogsDays { get; set; }
        public int DelLapsDays { get; set; }
        public int DelPerformanceCounterDays { get; set; }
        public bool DelSccmComp { get; set; }
        public int DelSccmDataDays { get; set; }
        /// <summary>
        /// EnableAssetRecognition is a bool? with three states: true, false and null; a check such
        /// as == true treats null the same as false.
        /// </summary>
        public bool? EnableAssetRecognition { get; set; }
        public bool HideIndirectlyConnectedDevices { get; set; }
        public bool IgnoreNonWindowsForComputerPaths { get; set; }
        public bool InstallAssetRadarDriverNow { get; set; }
        public bool IomtCleanup { get; set; }
        public int IomtCleanupDays { get; set; }
        public bool IsAssetRadarCompatible { get; set; }
        /// <summary>
        /// The asset radar mode (AssetRadarMode) as stored.
        /// </summary>
        public int IsAssetRadarEnabled { get; set; }
        public bool MakeactiveIndirect { get; set; }
        /// <summary>
        /// MaxDeploymentThreads, NumberOfDevicesToSetInterfaceAsUplink and ProxyPort are int?, so
        /// null is distinct from 0, and reading .Value while one is null throws
        /// InvalidOperationException.
        /// </summary>
        public int? MaxDeploymentThreads { get; set; }
        public int? NumberOfDevicesToSetInterfaceAsUplink { get; set; }
        public string ProxyDomain { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyName { get; set; }
        /// <summary>
        /// ProxyPassword is kept as the string assigned, and ProxyPasswordKeyHash is a separate
        /// nullable int; nothing in this class computes one from the other or keeps them in step.
        /// </summary>
        public string ProxyPassword { get; set; }
        public int? ProxyPasswordKeyHash { get; set; }
        public int? ProxyPort { get; set; }
        public bool? RenamedComputerDetectionWithoutMac { get; set; }
        public bool SaddComp { get; set; }
        public bool SaddUser { get; set; }
        public bool ScanLastLogon { get; set; }
        public bool ScanSecurityGroups { get; set; }
        /// <summary>
        /// The indirect scan sources (ScannedBy) whose scans set the last-seen time.
        /// </summary>
        public Enums.ScannedBy? SetLastSeenForIndirectScans { get; set; }
        public bool SupportDhcpRelay { get; set; }
        public bool SupportErspan { get; set; }
        public bool SupportUdpTunnel { get; set; }
        public bool TriggerIpScanForForwardedPackets { get; set; }
        public int UniTableCleanupDays { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// NonActiveAssetRadarComp and NonActiveAssetRadarCompUnknownOnly each have their own days
        /// property, so the two can hold different counts, for example 30 and 7.
        /// </summary>
        public bool NonActiveAssetRadarComp { get; set; }
        public int NonActiveAssetRadarCompDays { get; set; }
        public bool NonActiveAssetRadarCompUnknownOnly { get; set; }
        public int NonActiveAssetRadarCompUnknownOnlyDays { get; set; }
        public int DelAssetRadarCompUnknownOnlyDays { get; set; }
        /// <summary>
        /// The ten Clean...Unis flags are independent booleans that all start as false.
        /// </summary>
        public bool CleanAssetServiceUnis { get; set; }
        public bool CleanBootConfigurationUnis { get; set; }
        public bool CleanExtendedDisplayUnis { get; set; }
        public bool CleanFeatureUnis { get; set; }
        public bool CleanGroupUnis { get; set; }
        public bool CleanQuickFixEngineeringUnis { get; set; }
        public bool CleanShareUnis { get; set; }
        public bool CleanSoftwareUnis { get; set; }
        public bool CleanAutorunUnis { get; set; }
        public bool CleanDriverUnis { get; set; }
        public bool SkipCrossDomainADRelations { get; set; }
        public bool SkipUnknownDomainADRelations { get; set; }

        // The auto-update state of the server (tsysASServers columns of the same names), as the auto-update jobs read
        // and set it.
        public Enums.AutoUpdateType AutoUpdateType { get; set; }
        /// <summary>
        /// The trigger and in-progress flags below are plain booleans that the class never resets;
        /// a true value stays until a caller assigns false.
        /// </summary>
        public bool IsAutoUpdateFetcher { get; set; }
        public bool IsAutoUpdateTriggeredByUser { get; set; }
        public bool IsCheckForUpdatesTriggeredByUser { get; set; }
        public bool AutoUpdateTriggered { get; set; }
        public bool AutoUpdateCheckTriggered { get; set; }
        public bool TriggerAutoUpdateJobs { get; set; }
        public bool IsFetcherCheckingForUpdates { get; set; }
        public DateTime? LastTimeCheckedForUpdates { get; set; }
        /// <summary>
        /// No check keeps AvailableUpdateInstallationTimeFrameStart before
        /// AvailableUpdateInstallationTimeFrameEnd, and either one may be null while the other
        /// holds a value.
        /// </summary>
        public DateTime? AvailableUpdateInstallationTimeFrameStart { get; set; }
        public DateTime? AvailableUpdateInstallationTimeFrameEnd { get; set; }
        /// <summary>
        /// AutoUpdateFeedbackMessage starts as null when never assigned, so code that displays or
        /// measures it needs a null check first.
        /// </summary>
        public string AutoUpdateFeedbackMessage { get; set; }
    }
}

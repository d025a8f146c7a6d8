using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class CleanupConfiguration
    {
        public int Id { get; set; }
        public string CleanupServer { get; set; }
        public CleanupStatus AzureActiveDirectory { get; set; }
        public CleanupStatus AdUser { get; set; }
        public CleanupStatus AdGroup { get; set; }
        public CleanupStatus DuplicateAdComputers { get; set; }
        public CleanupStatus RemoveMachinesNotInAd { get; set; }
        public CleanupStatus RefreshMachineAdInformation { get; set; }
        public CleanupStatus InactivateMachinesNotInAd { get; set; }
        public CleanupStatus InactivateUnusedMachines { get; set; }
        public CleanupStatus RemoveMachinesDisabledInAd { get; set; }
        public CleanupStatus InactivateMachinesDisabledInAd { get; set; }
        public CleanupStatus DeleteOldHistory { get; set; }
        public CleanupStatus RemoveOldEventLogs { get; set; }
        public CleanupStatus DeleteSccmAssets { get; set; }
        public CleanupStatus RemoveMachinesNotSeenForLong { get; set; }
        public CleanupStatus RemoveOldEvents { get; set; }
        public CleanupStatus RemoveRedundantNtLogMessages { get; set; }
        public CleanupStatus RemoveOldErrors { get; set; }
        public CleanupStatus RemoveUserLogonHistory { get; set; }
        public CleanupStatus RemoveUpTimeHistory { get; set; }
        public CleanupStatus RemoveConfigLogs { get; set; }
        public CleanupStatus RemoveLoginLogs { get; set; }
        public CleanupStatus RemovePerformanceCounters { get; set; }
        public CleanupStatus RemoveWindowsClusterLogs { get; set; }
        public CleanupStatus RemoveHyperVLogs { get; set; }
        public CleanupStatus DeleteAssetRadarLogs { get; set; }
        public CleanupStatus UniTableHistory { get; set; }
        public CleanupStatus AssetRadar { get; set; }
        public CleanupStatus DeleteExpiredLaps { get; set; }
        public CleanupStatus SqlServer { get; set; }
        public CleanupStatus RemoveOldAssetChangeLogs { get; set; }
        public CleanupStatus RemoveOldScanHistory { get; set; }
        public CleanupStatus RemoveCheckedNotifications { get; set; }
        public CleanupStatus RemoveCheckedEvents { get; set; }
        public CleanupStatus RemoveOldNotifications { get; set; }
        public CleanupStatus RemoveOldRecognitionData { get; set; }
        public CleanupStatus RemoveOldLocalInstallationNotifications { get; set; }
        public CleanupStatus RemoveOldCloudReferenceData { get; set; }
        public CleanupStatus ExtendedDisplays { get; set; }
    }
}

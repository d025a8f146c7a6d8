/*
 * Describes a read-only cached row of cleanup settings: a scan server name plus CleanupStatus
 * values. It extends ICachedData<int> from PrineMex.Utilities.Caching. Every member is get-only,
 * so this interface offers no way to change a setting.
 */
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Adding a member here requires every implementing row type to add a matching property too.
    /// </summary>
    public interface ICleanupConfigurationCachedRow : ICachedData<int>
    {
        string ScanServer { get; }
        CleanupStatus AzureActiveDirectoryCleanup { get; }
        CleanupStatus AdUser { get; }
        CleanupStatus AdGroup { get; }
        CleanupStatus DuplicateAdComputers { get; }
        CleanupStatus RemoveMachinesNotInAd { get; }
        CleanupStatus RefreshMachineAdInformation { get; }
        CleanupStatus InactivateMachinesNotInAd { get; }
        CleanupStatus InactivateUnusedMachines { get; }
        CleanupStatus RemoveMachinesDisabledInAd { get; }
        CleanupStatus InactivateMachinesDisabledInAd { get; }
        CleanupStatus DeleteOldHistory { get; }
        CleanupStatus RemoveOldEventLogs { get; }
        CleanupStatus DeleteSccmAssets { get; }
        CleanupStatus RemoveMachinesNotSeenForLong { get; }
        CleanupStatus RemoveOldEvents { get; }
        CleanupStatus RemoveRedundantNtLogMessages { get; }
        CleanupStatus RemoveOldErrors { get; }
        CleanupStatus RemoveUserLogonHistory { get; }
        CleanupStatus RemoveUpTimeHistory { get; }
        CleanupStatus RemoveConfigLogs { get; }
        CleanupStatus RemoveLoginLogs { get; }
        CleanupStatus RemovePerformanceCounters { get; }
        CleanupStatus RemoveWindowsClusterLogs { get; }
        CleanupStatus RemoveHyperVLogs { get; }
        CleanupStatus DeleteAssetRadarLogs { get; }
        CleanupStatus UniTableHistory { get; }
        CleanupStatus AssetRadar { get; }
        CleanupStatus DeleteExpiredLaps { get; }
        CleanupStatus SqlServer { get; }
        CleanupStatus RemoveOldAssetChangeLogs { get; }
        CleanupStatus RemoveOldScanHistory { get; }
        CleanupStatus RemoveCheckedNotifications { get; }
        CleanupStatus RemoveCheckedEvents { get; }
        CleanupStatus RemoveOldNotifications { get; }
        CleanupStatus RemoveOldRecognitionData { get; }
        CleanupStatus RemoveOldLocalInstallationNotifications { get; }
        CleanupStatus RemoveOldCloudReferenceData { get; }
        CleanupStatus ExtendedDisplays { get; }
    }
}

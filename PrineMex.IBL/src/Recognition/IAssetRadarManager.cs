using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using System.Data;

namespace PrineMex.IBL.Recognition
{
    /// <summary>
    /// Asset Radar passive capture control and upkeep.
    /// </summary>
    public interface IAssetRadarManager
    {
        /// <summary>
        /// Checks whether capture can run before listening starts.
        /// </summary>
        AssetRadarPrerequisitesResult PerformPrerequisites();
        /// <summary>
        /// Returns whether the driver install succeeded.
        /// </summary>
        bool InstallPcapDriverSilently();

        /// <summary>
        /// Starts capturing new interfaces
        /// </summary>
        void StartListening(int dnsRefreshIntervalIntMinutes);

        /// <summary>
        /// Stops listening on all interfaces
        /// </summary>
        void StopListening();

        /// <summary>
        /// Restarts the listening service
        /// </summary>
        void RestartListening();

        /// <summary>
        /// Cleans up old devices from the AssetRadar database
        /// </summary>
        /// <param name="numberOfDays">Anything older than this number of days will be cleaned up</param>
        /// <param name="scanServer">Scanserver</param>
        void CleanOlderDevices(int numberOfDays, string scanServer, IDbContext context);

        /// <summary>
        /// Brings already known devices in line with current data.
        /// </summary>
        void SynchronizeExistingDevices();

        /// <summary>
        /// Call this before starting capture.
        /// </summary>
        bool IsAssetRadarEnabled();

        /// <summary>
        /// This method synchronizes the Asset Radar Service Interfaces with the Database.
        /// <para>
        /// - Registers new interfaces to the database.
        /// <br/>
        /// - Removes outdated interfaces to the database.
        /// <br/>
        /// - Enables the interfaces that were processed with scanning at the current AS.
        /// </para>
        /// <para>
        /// NOTE: This method will move the IsProcessedWithScanning to False for all other interfaces.
        /// </para>
        /// </summary>
        /// <param name="starterSqLcon">Starter SQL Connection</param>
        /// <param name="firstRunWizardPassed">True, the AS is active. False, The AS is a standby.</param>
        void SyncInterfaces(IDbConnection starterSqLcon, bool firstRunWizardPassed);

        /// <summary>
        /// Detects if a device is new to Ralvorix based off the mac addresses and forces a rescan if it is.
        /// </summary>
        void RescanDeviceIfDetectedDuringFreshInstall(List<string> macAddresses);
    }
}

using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.IBL
{
    /// <summary>
    /// Core asset data access: lookups by id, name, unique value, MAC and IP, plus single and bulk
    /// creation, update and removal.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IAssetManager
    {
        Asset GetAsset(int assetId, IDbContext context);
        /// <summary>
        /// No-tracking read: changes to the returned asset are not saved unless it goes through
        /// UpdateAndSave.
        /// </summary>
        Asset GetAssetAsNoTracking(int assetId, IDbContext context);
        Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context);
        Asset GetAssetByAssetUnique(string computerUnique, IDbContext context);
        Asset GetAssetByMacAddress(string macAddress, IDbContext context);
        /// <summary>
        /// Keyed by MAC, so each MAC maps to one asset; use GetAllAssetIdsByMacAddress when a MAC
        /// may be shared.
        /// </summary>
        Dictionary<string, Asset> GetAssetsByMacAddresses(List<string> macAddresses, IDbContext context);
        Dictionary<string, Asset> GetAssetsByAssetUniques(List<string> assetUniques, IDbContext context);
        /// <summary>
        /// Retrieves the assets whose IP exists in the given list, keyed by IP address.
        /// </summary>
        /// <param name="ipAddresses">The IP addresses to look up.</param>
        /// <param name="context">The database context.</param>
        /// <returns>Dictionary mapping IP address to all assets that have it.</returns>
        Dictionary<string, List<Asset>> GetAssetsByIpAddresses(List<string> ipAddresses, IDbContext context);

        /// <summary>
        /// Gets the assets by ip address
        /// </summary>
        List<Asset> GetAssetsByIpAddress(string ipAddress, IDbContext context);
        /// <summary>
        /// Ids only, so callers can walk all assets without loading full entities.
        /// </summary>
        IEnumerable<int> GetAllAssetIds(IDbContext dbContext);
        /// <summary>
        /// Adds an asset
        /// </summary>
        /// <param name="dbContext">The db context.</param>
        /// <param name="tempAsset">The asset with the mac address to add and saves the asset</param>
        /// <param name="hyperVGuestManufacturer">The manufacturer of the guest to add</param>
        /// <param name="hyperVGuestModel">The model of the guest to add</param>
        /// <returns>The <see cref="Asset"/>.</returns>
        /// <exception cref="ArgumentException">When the tempAsset doesn't contain a mac address</exception>
        Asset AddAndSaveHyperV(IDbContext dbContext, Asset tempAsset, string hyperVGuestManufacturer, string hyperVGuestModel);

        /// <summary>
        /// Creates and saves at once; assetName is optional and, when null, the caller supplies no
        /// name.
        /// </summary>
        Asset AddAndSaveAsset(string ipAddress, string mac, string manufacturer, ScannedBy scannedBy, IDbContext dbContext, string assetName = null);

        /// <summary>
        /// Builds a list of <see cref="Asset"/> objects from discovery results without saving them to the database.
        /// The returned assets are ready for bulk insertion via <c>BulkInsert()</c>.
        /// </summary>
        /// <param name="arpEntries">The discovered devices (<see cref="ArpTableEntry"/>).</param>
        /// <param name="dbContext">The db context for core table lookups (model, manufacturer, ipRange).</param>
        /// <param name="scannedBy">The discovery method identifier.</param>
        /// <returns>A list of unsaved <see cref="Asset"/> entities.</returns>
        List<Asset> BuildAssetsForBulkInsert(List<ArpTableEntry> arpEntries, IDbContext dbContext, ScannedBy scannedBy);

        /// <summary>
        /// Bulk inserts a list of assets. MAC addresses must already be set via <see cref="Asset.AddMacAddress"/>
        /// but NOT yet saved to the database — use <see cref="IAssetMacAddressManager.CreateMacAddress"/> to save them separately.
        /// </summary>
        /// <param name="assets">The assets to insert.</param>
        /// <param name="dbContext">The db context.</param>
        void BulkInsertAssets(List<Asset> assets, IDbContext dbContext);
        
        /// <summary>
        /// Separate Hyper-V and VMware guest lookups let a MAC match only assets of that guest
        /// kind.
        /// </summary>
        Asset GetHyperVGuestAssetByMac(string mac, IDbContext context);

        Asset GetVmwareGuestAssetByMac(string mac, IDbContext context);
        void UpdateAndSave(Asset asset, IDbContext context);
        /// <summary>
        /// Updates and saves multiple assets in a single bulk operation.
        /// </summary>
        /// <param name="assets">The assets to update.</param>
        /// <param name="context">The db context.</param>
        void UpdateAndSaveBulk(List<Asset> assets, IDbContext context);
        /// <summary>
        /// Inserts multiple asset mac addresses in a single bulk operation.
        /// </summary>
        /// <param name="macAddresses">The mac addresses to insert.</param>
        /// <param name="context">The db context.</param>
        void InsertAssetMacAddressesBulk(List<AssetMacAddress> macAddresses, IDbContext context);
        /// <summary>
        /// Updates an existing asset custom or inserts it when it does not exist.
        /// </summary>
        /// <param name="assetCustoms">The asset customs to update or insert.</param>
        /// <param name="context">The db context.</param>
        void UpdateAssetCustomsBulk(List<AssetCustom> assetCustoms, IDbContext context);

        void RemoveAndSave(Asset asset, IDbContext context);
        void RemoveBy(int assetId, IDbContext context);
        /// <summary>
        /// Radar assets of the given types and scan server that were not seen since
        /// olderThanDateTime; the result drives stale-asset handling.
        /// </summary>
        List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, string scanserver, IDbContext context);
        /// <summary>
        /// Returns an int, such as the number of assets whose last radar scan time was refreshed.
        /// </summary>
        int RefreshLastAssetRadarScanFromDevices(string scanserver, IDbContext context);
        void Remove(List<int> assetIds, IDbContext context);
        /// <summary>
        /// WaitDays is the minimum gap between scans; the logSection routes any messages this check
        /// writes.
        /// </summary>
        bool IsScanNow(int myAssetAssetIdNumeric, int waitDays, ScanItemMode mode, LogSection logSection, IDbContext context);
        IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context);
        Dictionary<int, LastScannedField> GetLastScannedTimes(int assetId, IDbContext context);

        /// <summary>
        /// Like AddAndSaveHyperV, but the model and manufacturer come from CDP or LLDP neighbour
        /// data.
        /// </summary>
        Asset AddAndSaveCdpOrLldpAsset(IDbContext dbContext, Asset tempAsset, string manufacturer, string model);
        /// <summary>
        /// Nullable because there may be no asset with a first-seen time, such as on an empty
        /// database.
        /// </summary>
        DateTime? GetFirstFirstSeen();
        /// <summary>
        /// Overload with deviceName first; note the different order of parameters from the other
        /// AddAndSaveAsset.
        /// </summary>
        Asset AddAndSaveAsset(string deviceName, string ipAddress, string mac, string manufacturer, ScannedBy scannedBy, IDbContext dbContext);
        /// <summary>
        /// Returns whether the MAC vendor changed the asset, so the caller can choose whether to
        /// save it.
        /// </summary>
        bool ApplyMacVendorToAsset(Asset asset, string macAddress);
    }
}

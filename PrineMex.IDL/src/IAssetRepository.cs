using System;
using System.Collections.Generic;
using System.Data;
using System.Net;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IpLocation;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Base;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
    /// <summary>
    /// Provides methods for retrieving assets and modifying existing ones.
    /// </summary>
    [CLSCompliant(false)]
    public interface IAssetRepository : IRepositoryBase<Asset>, IAssetCloudStatusRepository
    {
        /// <summary>
        /// Gets the name of the asset.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        Asset GetAsset(int assetId, IDbContext context);

        /// <summary>
        /// Gets the name of the asset.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        Asset GetAssetAndOs(int assetId, IDbContext context);

        /// <summary>
        /// Gets basic information on asset, includes os and assetCustom
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns>Asset</returns>
        Asset GetAssetWithAssetCustom(int assetId, IDbContext context);

        /// <summary>
        /// Gets the name of the asset as no tracking.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        Asset GetAssetAsNoTracking(int assetId, IDbContext context);

        /// <summary>
        /// Gets all asset ids.
        /// </summary>
        /// <param name="dbContext">The context .</param>
        /// <returns></returns>
        IEnumerable<int> GetAllAssetIds(IDbContext dbContext);

        /// <summary>
        /// Gets all asset ids for scan server
        /// </summary>
        /// <param name="scanserver">Name of the scanserver.</param>
        /// <param name="dbContext">The db context.</param>
        /// <returns>IEnumerable of int</returns>
        IEnumerable<int> GetAllAssetIds(string scanserver, IDbContext dbContext);

        /// <summary>
        /// Gets the asset by ids.
        /// </summary>
        /// <param name="assetIds">The asset ids.</param>
        /// <param name="context">The context.</param>
        /// <param name="includeAssetCustom">True if AssetCustom should be included.</param>
        /// <returns>Returns list of assets with provided asset ids</returns>
        IList<Asset> GetAssetByIds(List<int> assetIds, IDbContext context, bool includeAssetCustom = false);

        /// <summary>
        /// Gets the AssetTypes from a list of assets.
        /// </summary>
        /// <param name="assetIds">The asset ids.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        Dictionary<int, AssetTypes> GetAssetTypesByIds(List<int> assetIds, IDbContext context);

        /// <summary>
        /// Gets the asset by cloud id.
        /// </summary>
        /// <param name="cloudIds">The cloud ids.</param>
        /// <param name="context">The context.</param>
        /// <param name="includeAssetCustom">True if AssetCustom should be included.</param>
        /// <returns></returns>
        IList<Asset> GetAssetByCloudIds(List<string> cloudIds, IDbContext context, bool includeAssetCustom = false);

        /// <summary>
        /// Gets the asset by ids and scanserver (used for results tab)
        /// </summary>
        /// <param name="assetIds">The asset ids.</param>
        /// <param name="scanServer">The scanserver.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<Asset> GetAssetByIdsAndScanServer(IList<int> assetIds, string scanServer, IDbContext context);

        /// <summary>
        /// Get an asset by Asset Unique.
        /// </summary>
        /// <param name="computerUnique">Asset Unique.</param>
        /// <param name="context">The context.</param>
        /// <param name="disableTracking">if true disable tracking please observe that this might result in issues or loss of functionality!</param>
        /// <returns>Asset if found, null if not found.</returns>
        Asset GetAssetByAssetUnique(string computerUnique, IDbContext context, bool disableTracking = false);

        /// <summary>
        /// Gets the assets associated with a static asset group
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        IList<Asset> GetAssetsFromGroup(int groupId, IDbContext context);

        /// <summary>
        /// Get an asset by MAC Address.
        /// </summary>
        /// <param name="macAddress">MAC Address</param>
        /// <param name="context">The context.</param>
        /// <param name="disableTracking">if true disable tracking please observe that this might result in issues or loss of functionality!</param>
        /// <returns>Asset if found, null if not found.</returns>
        Asset GetAssetByMacAddress(string macAddress, IDbContext context, bool disableTracking = false);

        /// <summary>
        /// Get an asset by MAC Address.
        /// We use IList because the MAC address is not unique in the database, so there may be multiple results. For now we are returning the first one.
        /// </summary>
        /// <param name="macAddress">MAC Address</param>
        /// <param name="context">The context.</param>
        /// <returns>IList of Assets</returns>
        IList<Asset> GetAssetsByMacAddress(string macAddress, IDbContext context);
        
        /// <summary>
        /// Determines whether [contains asset by MAC address] [the specified MAC address].
        /// </summary>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        ///   <c>true</c> if [contains asset by MAC address] [the specified MAC address]; otherwise, <c>false</c>.
        /// </returns>
        bool DoesAnyAssetExistsForMacAddress(string macAddress, IDbContext context);
        
        /// <summary>
        /// Check if there is any Asset with the given ip address.
        /// </summary>
        /// <param name="ipAddresses">The IPAddresses to check.</param>
        /// <param name="context">The Context.</param>
        /// <returns>true or false</returns>
        bool DoesAnyAssetExistsForIpAddresses(IDbContext context, params string[] ipAddresses);

        /// <summary>
        /// Removes the specified asset id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="context">The context.</param>
        void Remove(int id, IDbContext context);

        /// <summary>
        /// Removes the specified assets.
        /// </summary>
        /// <param name="assets">The assets.</param>
        /// <param name="context">The context.</param>
        void Remove(List<Asset> assets, IDbContext context);

        /// <summary>
        /// Removes the specified ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="context">The context.</param>
        void Remove(List<int> ids, IDbContext context);

        /// <summary>
        /// Gets the asset by asset unique for vm ware.
        /// </summary>
        /// <param name="assetUniques">The asset uniques.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<Asset> GetAssetByAssetUniqueForVmWare(List<string> assetUniques, IDbContext context);

        /// <summary>
        /// Gets the asset by asset unique.
        /// </summary>
        /// <param name="assetUniques">The asset uniques.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<Asset> GetAssetByAssetUnique(List<string> assetUniques, IDbContext context);

        /// <summary>
        /// Tries to find a single asset using the macAddress, doesn't return duplicates
        /// </summary>
        /// <param name="allMacs"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        Asset GetAssetByMacAddress(List<string> allMacs, IDbContext context);

        /// <summary>
        /// Retrieves a dictionary of assets indexed by their MAC address.
        /// </summary>
        /// <param name="macAddresses">The list of MAC addresses to filter the assets.</param>
        /// <param name="context">The database context used to retrieve the assets.</param>
        /// <returns>
        /// A dictionary where the key is the MAC address and the value is the corresponding asset.
        /// </returns>
        Dictionary<string, Asset> GetAssetsByMacAddresses(List<string> macAddresses, IDbContext context);
        
        /// <summary>
        /// Retrieves a dictionary of assets indexed by their asset unique.
        /// </summary>
        /// <param name="assetUniques">The list of asset unique to filter the assets.</param>
        /// <param name="context">The database context used to retrieve the assets.</param>
        /// <returns>
        /// A dictionary where the key is the asset unique and the value is the corresponding asset.
        /// </returns>
        Dictionary<string, Asset> GetAssetsByAssetUniques(List<string> assetUniques, IDbContext context);

        /// <summary>
        /// Tries to find a single asset using the UUID, doesn't return duplicates
        /// </summary>
        /// <param name="context"></param>
        /// <param name="uuid"></param>
        /// <returns></returns>
        Asset GetAssetByUuid(string uuid, IDbContext context);

        /// <summary>
        /// Sets the last performance scan date of an asset.
        /// </summary>
        /// <param name="assetId">asset id of the asset</param>
        /// <param name="scanDateTime">next scan date and time</param>
        /// <param name="context">The context</param>
        void SetLastPerformanceScanDate(int assetId, DateTime scanDateTime, IDbContext context);

        /// <summary>
        /// Gets the asset by assetName.
        /// </summary>
        /// <param name="assetName">Name of the asset.</param>
        /// <param name="context">The context</param>
        /// <returns></returns>
        Asset GetAssetByName(string assetName, IDbContext context);

        /// <summary>
        /// Gets the asset By assetName. The asset also includes the Os.
        /// </summary>
        /// <param name="assetName">Name of the asset.</param>
        /// <param name="context">The context</param>
        /// <returns></returns>
        Asset GetAssetAndOsByName(string assetName, IDbContext context);

        /// <summary>
        /// Gets the asset by asset name in domain.
        /// </summary>
        /// <param name="assetName">Name of the asset.</param>
        /// <param name="domainName">Domain, if provided</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context);

        /// <summary>
        /// Get assets by Ip Address.
        /// </summary>
        /// <param name="ipAddress">IP Address.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of assets with the specified Ip Address.</returns>
        List<Asset> GetAssetsByIpAddress(string ipAddress, IDbContext context);
        
        /// <summary>
        /// Gets a dictionary of assets by Ip Address.
        /// </summary>
        /// <param name="ipAddresses">IP Addresses.</param>
        /// <param name="context">The context.</param>
        /// <returns>A dictionary with a list of assets with the specified Ip Address.</returns>
        Dictionary<string, List<Asset>> GetAssetsByIpAddresses(List<string> ipAddresses, IDbContext context);

        /// <summary>
        /// Gets all assets with the same mac address and ip address.
        /// </summary>
        /// <param name="ipAddress">The IP address.</param>
        /// <param name="mac">The mac address.</param>
        /// <param name="context">The context.</param>
        /// <returns>A list of assets that have same mac and ip address.</returns>
        IEnumerable<Asset> GetAssetsByIpAndMacAddress(string ipAddress, string mac, IDbContext context);

        /// <summary>
        /// Gets all assets with the same mac address and serial number.
        /// </summary>
        /// <param name="mac">The mac address.</param>
        /// <param name="serial">The serial number.</param>
        /// <param name="context">The context.</param>
        /// <returns>List of Assets</returns>
        IEnumerable<Asset> GetAssetsByMacAddressAndSerial(string mac, string serial, IDbContext context);

        /// <summary>
        /// Gets the assets that have the same serial number.
        /// </summary>
        /// <param name="serial">The serial.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IList<Asset> GetAssetsBySerial(string serial, IDbContext context);

        /// <summary>
        /// Gets the HYPER v guest asset by the guest mac address field.
        /// </summary>
        /// <param name="mac">The mac.</param>
        /// <param name="context">Specify context</param>
        /// <returns>Asset object</returns>
        Asset GetHyperVGuestAssetByMac(string mac, IDbContext context);

        /// <summary>
        /// Gets the VMware guest asset by the guest mac address field.
        /// </summary>
        /// <param name="mac">The mac.</param>
        /// <param name="context">Specify context</param>
        /// <returns>Asset object</returns>
        Asset GetVmwareGuestAssetByMac(string mac, IDbContext context);

        /// <summary>
        /// Gets the asset radar assets not last seen in X amount of days.
        /// </summary>
        /// <param name="olderThanDateTime">The older than date and time.(DateTime.UtcNow.Date.AddDays(-_radarLocationDaysToAllowChange)).</param>
        /// <param name="assetTypes">The asset types that are affected</param>
        /// <param name="scanserver">The name of the current scanserver</param>
        /// <param name="context">The context.</param>
        /// <returns>List of Assets</returns>
        List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, string scanserver, IDbContext context);

        /// <summary>
        /// Computes a new Last Asset Radar Scan based on all associated devices.
        /// </summary>
        /// <param name="scanserver">The name of the current scanserver</param>
        /// <param name="context">The context.</param>
        /// <returns>The amount of rows affected/updated</returns>
        int RefreshLastAssetRadarScanFromDevices(string scanserver, IDbContext context);

        /// <summary>
        /// Gets the last seen datetimes onpremdata and azuredata of multiple mac addresses
        /// </summary>
        /// <param name="macAddresses">MAC Addresses.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        /// A list of asset ids paired to datetimes
        /// </returns>
        IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context);

        /// <summary>
        /// Gets the asset recognition info, asset id, description and manufacturer
        /// </summary>
        /// <param name="assetIds">The asset ids.</param>
        /// <param name="context">The context.</param>
        /// <returns>List of asset recognition identifiers.</returns>
        IList<AssetRecognitionIdentifier> GetAssetRecognitionInfo(List<int> assetIds, IDbContext context);

        /// <summary>
        /// Gets all Asset IDs with AssetCustom State 1
        /// </summary>        
        /// <param name="context">The DBContext.</param>
        /// <param name="serverName">The server name.</param>
        /// <returns>A list of AssetIDs with AssetCustom State 1</returns>
        Dictionary<int, string> GetAllAssetIdsWithAssetCustomState1(string serverName, IDbContext context);

        /// <summary>
        /// Gets the asset Ids with AssetCustom state 1 from a list of AssetIds passed.
        /// </summary>        
        /// <param name="context">Specify context.</param>
        /// <param name="assetIds">AssetIds.</param>
        /// <param name="serverName">The server name.</param>
        /// <returns>List of assets . </returns>
        Dictionary<int, string> GetAssetIdsWithAssetCustomState1(List<int> assetIds, string serverName, IDbContext context);

        /// <summary>
        /// Get a list of assets that have not yet been added to the device recognition queue
        /// </summary>
        /// <param name="context">Specify Context.</param>
        /// <returns>List of Assets.</returns>
        IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context);

        /// <summary>
        /// Get the asset that have or have had device recognition.
        /// </summary>
        /// <param name="context">The db context.</param>
        /// <returns>List of Assets.</returns>
        List<Asset> GetAssetsWithDeviceRecognition(IDbContext context);

        /// <summary>
        /// Get an asset by MAC Address and Serial Number.
        /// </summary>
        /// <param name="macAddress">The MAC Address.</param>
        /// <param name="serialNumber">The Serial number.</param>
        /// <param name="context">The context.</param>
        /// <param name="disableTracking">if true, disable tracking please observe that this might result in issues or loss of functionality!</param>
        /// <returns>Asset if found, null if not found.</returns>
        Asset GetAssetByMacAddressAndSerialNumber(string macAddress, string serialNumber, IDbContext context, bool disableTracking = false);

        /// <summary>
        /// Updates all the assets belonging in a specified location.
        /// </summary>
        /// <param name="oldLocationId">The old ip location id</param>
        /// <param name="newLocationId">The new ip location id</param>
        /// <param name="context">The context</param>
        /// <returns>Number of affected assets</returns>
        int UpdateAssetLocation(int oldLocationId, int newLocationId, IDbContext context);

        /// <summary>
        /// Updates all assets whose location were decommissioned.
        /// </summary>
        /// <param name="ipLocation">The IpLocation entity that was decommissioned.</param>
        /// <param name="context">The Database context.</param>
        /// <returns>Number of updated assets.</returns>
        int UpdateAssetLocation(Domain.IpLocation.IpLocation ipLocation, IDbContext context);
        
        /// <summary>
        /// Re-Evaluates asset location based on the ip address. This will be required every time the ip ranges are changed.
        /// </summary>
        /// <param name="context">The Database context.</param>
        /// <returns>Number of updated assets.</returns>
        int ReevaluateAssetLocations(IDbContext context);

        /// <summary>
        /// Get assets that need to be monitored
        /// </summary>
        /// <param name="context">The Database context</param>
        /// <returns>List of monitoring assets</returns>
        List<Asset> GetMonitorAssets(IDbContext context);

        /// <summary>
        /// Updates the last tried.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="lastTried">The last tried.</param>
        /// <param name="dbConnection">The database connection.</param>
        void UpdateLastTriedforAsset(int assetId, DateTime lastTried, IDbConnection dbConnection);

        /// <summary>
        /// Gets the monitors without extended display after.
        /// </summary>
        /// <param name="lastAssetId">The last asset identifier.</param>
        /// <param name="context">The context.</param>
        /// <param name="take">Limit the amount of rows returned</param>
        /// <returns>Returns monitor assets the CX module should receive in the next update. Relio monitors do not have extended display information and do not need to be included.</returns>
        List<Asset> GetMonitorsWithoutExtendedDisplayAfter(int lastAssetId, IDbContext context, int take);

        /// <summary>
        /// Checks whether or not a firstseen has already been set 
        /// </summary>
        /// <param name="context">The context</param>
        /// <returns></returns>
        DateTime? GetFirstFirstseen(IDbContext context);
        
        /// <summary>
        /// Checks if or not an assets this is of type DalteLorWindows is present
        ///  </summary>
        /// <param name="context">The context</param>
        /// <returns></returns>
        bool DoAnyDalteLorWindowsAssetsExist(IDbContext context);

        /// <summary>
        /// Gets every assets that has an IP within the ipRange specified.
        /// </summary>
        /// <param name="ipStart">The starting IP Address of the ip range</param>
        /// <param name="ipEnd">The ending IP Address of the ip range.</param>
        /// <param name="context">The Database context</param>
        /// <returns>An IEnumerable of IP addresses of the assets.</returns>
        IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(string ipStart, string ipEnd, IDbContext context);

        /// <summary>
        /// Gets every assets that has an IP within the ipRange specified.
        /// </summary>
        /// <param name="ipStart">The starting IP Address of the ip range</param>
        /// <param name="ipEnd">The ending IP Address of the ip range.</param>
        /// <param name="context">The Database context</param>
        /// <returns>An IEnumerable of IP addresses of the assets.</returns>
        IEnumerable<string> GetIpAddressOfAssetsWithinIpRange(IPAddress ipStart, IPAddress ipEnd, IDbContext context);
    }

    /// <summary>
    /// The asset cloud-status write that only the cloud link's asset handler (071 AssetMessageHandler) calls, on its
    /// IAssetRepository; AssetRepository keeps the status in tblAssetCloudStatus.
    /// </summary>
    public interface IAssetCloudStatusRepository
    {
        /// <summary>
        /// Upserts the cloud status
        /// </summary>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="assetId">The assetId</param>
        /// <param name="cloudStatus">The cloud status</param>
        void UpsertCloudStatus(IDbConnection dbConnection, int assetId, CloudStatus cloudStatus);
    }
}

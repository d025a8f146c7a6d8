using System;
using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
	/// <summary>
	/// Interface for asset mac address
	/// </summary>
    [CLSCompliant(false)]
    public interface IAssetMacAddressRepository : IRepositoryBase<AssetMacAddress>
    {
        /// <summary>
        /// Gets all macAddresses by asset id.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<AssetMacAddress> GetAllMacAddressesByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Gets all mac addresses by asset id.
        /// </summary>
        /// <param name="assetIds">The asset ids.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        IEnumerable<AssetMacAddress> GetAllMacAddressesByAssetIds(IEnumerable<int> assetIds, IDbContext context);

        /// <summary>
        /// Determines whether [is mac in use] [the specified mac address].
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        ///   <c>true</c> if [is mac in use] [the specified mac address]; otherwise, <c>false</c>.
        /// </returns>
        bool IsMacInUse(string macAddress, IDbContext context);

        /// <summary>
        /// Filter on macs in use string[].
        /// </summary>
        /// <param name="macAddresses">The mac addresses.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        string[] FilterOnMacsInUse(string[] macAddresses, IDbContext context);

        /// <summary>
        /// Gets all asset ids by mac address.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context);

        /// <summary>
        /// Gets the asset ids by mac address.
        /// </summary>
        /// <param name="macAddresses"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        Dictionary<string, List<int>> GetAssetIdsByMacAddresses(IEnumerable<string> macAddresses, IDbContext context);

        /// <summary>
        /// Creates the mac address.
        /// </summary>
        /// <param name="assetMacAddress">The asset mac address.</param>
        /// <param name="scannedBy">The scanned by.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, ScannedBy scannedBy, IDbContext context);

        /// <summary>
        /// Gets the first asset id based on mac addresses
        /// </summary>
        /// <param name="allMacs">The list of mac addresses.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        int GetFirstAssetIdBasedOnMacAddresses(List<string> allMacs, IDbContext context);

        /// <summary>
        /// Marks all the asset mac address for provided macaddresses as last seen based on the scanned by type
        /// </summary>
        /// <param name="macAddresses">Macaddresses of assets to update.</param>
        /// <param name="scannedBy">The scanned by.</param>
        /// <param name="wasFound">Whether it was found.</param>
        /// <param name="dbContext">The DB Context.</param>
        void MarkLastSeenByScanType(IEnumerable<string> macAddresses, ScannedBy scannedBy, bool wasFound, IDbContext dbContext);
    }
}

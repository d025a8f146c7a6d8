using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.MacAddresses;

namespace PrineMex.IBL
{
    /// <summary>
    /// MAC address lookups and storage that link network addresses to asset ids.
    /// </summary>
    public interface IAssetMacAddressManager
    {
        /// <summary>
        /// Returns a list because one MAC address can belong to more than one asset.
        /// </summary>
        List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context);

        /// <summary>
        /// Gets all the AssetIds based on the provided Mac Address collection
        /// </summary>
        /// <param name="macAddresses">A <see cref="IMacAddressCollection"/>.</param>
        /// <param name="context">The <see cref="IDbContext"/> data context instance holding the database connection</param>
        /// <param name="tsysMacBlacklist">The <see cref="ITsysMacBlacklistCache"/></param>
        /// <returns>The AssetIds dictionary with the assetId and found mac address</returns>
        List<int> GetAllAssetIdsByMacAddresses(IMacAddressCollection macAddresses, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null);

        /// <summary>
        /// Gets all Asset ids except the provided asset id based on the provided Mac Address collection
        /// </summary>
        /// <param name="macAddresses">a <see cref="IMacAddressCollection"/>.</param>
        /// <param name="myAssetId">The <See cref="IScanningAsset"/> asset that should be excluded from the result</param>
        /// <param name="context">The <see cref="IDbContext"/> data context instance holding the database connection</param>
        /// <param name="tsysMacBlacklist">The <see cref="ITsysMacBlacklistCache"/></param>
        /// <returns>the Asset ids with the mac addresses</returns>
        List<int> GetOtherAssetIdsByMacAddresses(IMacAddressCollection macAddresses, int myAssetId, IDbContext context, ITsysMacBlacklistCache tsysMacBlacklist = null);

        /// <summary>
        /// Stores the MAC under the given scan type, so last-seen data can be kept per discovery
        /// method.
        /// </summary>
        AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, ScannedBy scannedBy, IDbContext context);
        /// <summary>
        /// Takes a single MAC string and returns a list of entries built from it.
        /// </summary>
        List<AssetMacAddress> FillMacAddressesWithNewMacAddress(string mac, IDbContext dbContext);
        /// <summary>
        /// Bulk counterpart of CreateMacAddress; BulkInsertAssets expects MACs to be saved through
        /// this path or CreateMacAddress, not with the asset.
        /// </summary>
        void BulkInsertAssetMacAddresses(List<AssetMacAddress> macAddresses, IDbContext context);
        /// <summary>
        /// Removes every MAC row of one asset, such as before the asset itself is deleted or its
        /// MACs are rewritten.
        /// </summary>
        void RemoveMacAddressesForAssetId(int assetId, IDbContext context);
        /// <summary>
        /// WasFound chooses whether each MAC is marked seen or not seen for that scan type; all
        /// MACs in the list get the same flag.
        /// </summary>
        void MarkLastSeenByScanType(List<string> macAddresses, ScannedBy scannedBy, bool wasFound, IDbContext dbContext);
    }
}

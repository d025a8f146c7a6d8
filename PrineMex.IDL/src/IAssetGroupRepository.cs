using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for asset gorups
    /// </summary>
    public interface IAssetGroupRepository : IRepositoryBase<AssetGroup>
    {
        /// <summary>
        /// Gets the asset group by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        AssetGroup GetAssetGroupById(int id, IDbContext context);

        /// <summary>
        /// Adds the asset group link.
        /// </summary>
        /// <param name="assetGroupId">The asset group id.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        long AddAssetGroupLink(int assetGroupId, int assetId, IDbContext context);

        /// <summary>
        /// Deletes the asset group link.
        /// </summary>
        /// <param name="assetGroupId">The asset group id.</param>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        void DeleteAssetGroupLink(int assetGroupId, int assetId, IDbContext context);

        /// <summary>
        /// Gets the asset group link id
        /// </summary>
        /// <param name="assetGroupId">Asset group Id.</param>
        /// <param name="assetId">Asset Id.</param>
        /// <param name="context">Specify Context</param>
        /// <returns>Asset group link id</returns>
        long GetAssetGroupLinkId(int assetGroupId, int assetId, IDbContext context);

        /// <summary>
        /// Adds the assets to default group
        /// </summary>
        /// <param name="assetGroupLinksToCreate">The asset group links to create.</param>
        /// <param name="context">The context.</param>
        void AddAssetsToDefaultGroup(IEnumerable<int> assetGroupLinksToCreate, IDbContext context);

        /// <summary>
        /// Gets all asset groups
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="assetId">The asset id.</param>
        /// <returns>Returns a list of asset groups linked to the asset.</returns>
        IEnumerable<AssetGroup> GetAllAssetGroups(int assetId, IDbContext context);
    }
}

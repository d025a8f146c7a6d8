using System.Collections.Generic;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for asset custom
    /// </summary>
    public interface IAssetCustomRepository : IRepositoryBase<AssetCustom>
    {
        /// <summary>
        /// Gets the asset custom.
        /// </summary>
        /// <param name="id">The custom id.</param>
        /// <param name="context">Specify context.</param>
        /// <returns></returns>
        AssetCustom GetByAssetCustomId(int id, IDbContext context);

        /// <summary>
        /// Gets the asset custom by the asset id
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context</param>
        /// <returns>AssetCustom</returns>
        AssetCustom GetByAssetId(int assetId, IDbContext context);

        /// <summary>
        /// Gets the asset custom by the asset id as no tracking by the context
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context</param>
        /// <returns>AssetCustom</returns>
        AssetCustom GetByAssetIdAsNoTracking(int assetId, IDbContext context);

        /// <summary>
        /// Create asset custom
        /// </summary>
        /// <param name="assetCustom">The assetCustom that has been asigned</param>
        /// <param name="context">The context</param>
        /// <returns>AssetCustom that was created</returns>
        AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context);

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="assetCustomState">The state.</param>
        /// <param name="context">The context</param>
        void SetAssetCustomState(int assetId, AssetCustomStateEnum assetCustomState, IDbContext context);

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="assetsIds">The asset ids.</param>
        /// <param name="assetCustomState">The state.</param>
        /// <param name="context">The context</param>
        void SetAssetCustomState(List<int> assetsIds, AssetCustomStateEnum assetCustomState, IDbContext context);

        /// <summary>
        /// Gets all distinct extended display uni ids.
        /// </summary>
        /// <param name="context">The database context.</param>
        /// <returns>List of unique Ids</returns>
        IEnumerable<int> GetAllDistinctExtendedDisplayUniIds(IDbContext context);
    }
}

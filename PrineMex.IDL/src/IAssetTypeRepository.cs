using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for asset type
    /// </summary>
    public interface IAssetTypeRepository : IRepositoryBase<AssetType>
    {
        /// <summary>
        /// Gets the asset type by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        AssetType GetAssetTypeById(int id, IDbContext context);

        /// <summary>
        /// Gets the maximum Id in the database.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>the Id of the entry.</returns>
        int GetMaxId(IDbContext context);
    }
}

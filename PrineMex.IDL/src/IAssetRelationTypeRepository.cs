using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
    /// <summary>
    /// Interface for asset relation types.
    /// </summary>
    public interface IAssetRelationTypeRepository : IRepositoryBase<AssetRelationType>
    {
        /// <summary>
        /// Gets the maximum Id in the database.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>the Id of the entry.</returns>
        int GetMaxId(IDbContext context);
    }
}

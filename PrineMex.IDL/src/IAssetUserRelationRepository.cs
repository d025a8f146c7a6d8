using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Base;

namespace PrineMex.IDL
{
	/// <summary>
	/// Interface for asset user relations
	/// </summary>
	public interface IAssetUserRelationRepository : IRepositoryBase<AssetUserRelation>
	{
        /// <summary>
        /// Removes the by.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="userdomain">The userdomain.</param>
        /// <param name="context">The context.</param>
        void RemoveBy(string username, string userdomain, IDbContext context);
	}
}

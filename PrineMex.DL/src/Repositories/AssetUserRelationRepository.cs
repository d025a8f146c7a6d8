#nullable disable

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The relations of assets and users (AssetUserRelationMap): removing by user removes that user's relations to
    /// every asset.
    /// </summary>
    public class AssetUserRelationRepository : RepositoryBase<AssetUserRelation>, IAssetUserRelationRepository
    {
        public AssetUserRelationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void RemoveBy(string username, string userdomain, IDbContext context)
        {
            RemoveBy(relation => relation.Username == username && relation.Userdomain == userdomain, context);
        }
    }
}

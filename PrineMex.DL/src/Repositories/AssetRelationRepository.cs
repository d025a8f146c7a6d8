/*
 * Exposes the inherited repository operations for asset relation rows and adds no members of its
 * own.
 */
#nullable disable

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class AssetRelationRepository : RepositoryBase<AssetRelation>, IAssetRelationRepository
    {
        public AssetRelationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

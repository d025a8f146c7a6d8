/*
 * Repository for AssetType rows that adds a lookup by Id and a lookup of the highest Id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetTypeRepository : RepositoryBase<AssetType>, IAssetTypeRepository
    {
        public AssetTypeRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public AssetType GetAssetTypeById(int id, IDbContext context)
        {
            // Gives null when no asset type has this id.
            return this.FirstOrDefault(a => a.Id == id, context);
        }

        public int GetMaxId(IDbContext context)
        {
            AssetType assetType = this.GetDbSet(context).OrderByDescending(x => x.Id).FirstOrDefault();
            // An empty table gives 0 rather than null.
            return assetType?.Id ?? 0;
        }

    }
}

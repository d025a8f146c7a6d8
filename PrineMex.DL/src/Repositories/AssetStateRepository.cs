/*
 * Repository for AssetState rows that adds a lookup of the highest Id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetStateRepository : RepositoryBase<AssetState>, IAssetStateRepository
    {
        public AssetStateRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        { }

        public int GetMaxId(IDbContext context)
        {
            AssetState assetState = this.GetDbSet(context).OrderByDescending(x => x.Id).FirstOrDefault();

            // Ids 3 and 7 give 7, and an empty table gives 0.
            return assetState?.Id ?? 0;
        }
    }
}

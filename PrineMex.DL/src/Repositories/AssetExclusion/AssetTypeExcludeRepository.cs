/*
 * Gives data access to asset type exclusion records through the shared repository base, plus a
 * lookup of one exclusion by its id.
 */
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class AssetTypeExcludeRepository : RepositoryBase<Domain.AssetExclusion.AssetTypeExclude>, IAssetTypeExcludeRepository
    {
        public AssetTypeExcludeRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }

        public AssetTypeExclude GetAssetTypeExclude(int assetTypeExclusionId, IDbContext context)
        {
            // Returns the first exclusion whose Id matches, or null when none does, querying the
            // set from the caller's context.
            return GetDbSet(context).FirstOrDefault(e => e.Id == assetTypeExclusionId);
        }
    }
}

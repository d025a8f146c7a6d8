/*
 * Gives data access to asset exclusion reason records through the shared repository base, adding
 * nothing beyond passing the context factory down.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class AssetExclusionReasonRepository : RepositoryBase<Domain.AssetExclusion.AssetExclusionReason>, IAssetExclusionReasonRepository
    {
        public AssetExclusionReasonRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}

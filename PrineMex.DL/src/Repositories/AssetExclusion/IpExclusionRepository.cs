/*
 * Gives data access to IP exclusion records through the shared repository base, adding nothing
 * beyond passing the context factory down.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class IpExclusionRepository : RepositoryBase<Domain.AssetExclusion.IpExclusion>, IIpExclusionRepository
    {
        public IpExclusionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}

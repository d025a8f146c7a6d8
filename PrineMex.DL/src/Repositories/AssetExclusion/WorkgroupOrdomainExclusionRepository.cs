/*
 * Gives data access to workgroup or domain exclusion records through the shared repository base,
 * adding nothing beyond passing the context factory down.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class WorkgroupOrdomainExclusionRepository : RepositoryBase<Domain.AssetExclusion.WorkgroupOrDomainExclusion>, IWorkgroupOrDomainExclusionRepository
    {
        public WorkgroupOrdomainExclusionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}

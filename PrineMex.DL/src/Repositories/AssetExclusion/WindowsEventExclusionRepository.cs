/*
 * Gives data access to Windows event exclusion records through the shared repository base, adding
 * nothing beyond passing the context factory down.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AssetExclusion;
using PrineMex.IDL.AssetExclusion;

namespace PrineMex.DL.Repositories.AssetExclusion
{
    public class WindowsEventExclusionRepository : RepositoryBase<Domain.AssetExclusion.WindowsEventExclusion>, IWindowsEventExclusionRepository
    {
        public WindowsEventExclusionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}

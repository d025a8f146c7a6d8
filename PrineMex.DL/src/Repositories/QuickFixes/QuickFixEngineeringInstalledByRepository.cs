/*
 * Repository for QuickFixEngineeringInstalledBy entities that adds no members; all its data access
 * comes from RepositoryBase, built on the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.QuickFixes;

namespace PrineMex.DL.Repositories.QuickFixes
{
    public class QuickFixEngineeringInstalledByRepository : RepositoryBase<QuickFixEngineeringInstalledBy>, IQuickFixEngineeringInstalledByRepository
    {
        public QuickFixEngineeringInstalledByRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

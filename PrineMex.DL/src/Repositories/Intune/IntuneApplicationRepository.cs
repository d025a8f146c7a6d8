/*
 * Exposes IntuneApplication entities through the generic repository base, adding no members and
 * handing the context factory to the base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Intune;
using PrineMex.IDL;
using PrineMex.IDL.Intune;

namespace PrineMex.DL.Repositories.Intune
{
    public class IntuneApplicationRepository : RepositoryBase<IntuneApplication>, IIntuneApplicationRepository
    {
        public IntuneApplicationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {

        }
    }
}

/*
 * Data access for Office365ServicePlan entities, relying entirely on the generic RepositoryBase
 * members built from the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365ServicePlanRepository : RepositoryBase<Office365ServicePlan>, IOffice365ServicePlanRepository
{
    public Office365ServicePlanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}

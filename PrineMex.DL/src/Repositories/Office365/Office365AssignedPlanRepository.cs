/*
 * Repository for Office365AssignedPlan records that adds no members; all its operations are
 * inherited from RepositoryBase, which is built from the injected context factory.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365AssignedPlanRepository : RepositoryBase<Office365AssignedPlan>, IOffice365AssignedPlanRepository
{
    public Office365AssignedPlanRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }
}

/*
 * Reads PackageStepCondition rows by primary key through the repository base's FindById, using the
 * context passed by the caller; the constructor only hands the context factory to the base.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Deployment;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Deployment;

namespace PrineMex.DL.Repositories.Deployment
{
    public class PackageStepConditionRepository : RepositoryBase<PackageStepCondition>, IPackageStepConditionRepository
    {
        public PackageStepConditionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public PackageStepCondition GetPackageStepCondition(int conditionId, IDbContext context)
        {
            return FindById(conditionId, context);
        }
    }
}

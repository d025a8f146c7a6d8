/*
 * Declares reading one package step condition by id and updating a list of them, both through a
 * caller-supplied IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Deployment;

namespace PrineMex.IBL.Deployment
{
    public interface IPackageStepConditionManager
    {
        PackageStepCondition GetPackageStepCondition(int conditionId, IDbContext context);

        void UpdatePackageStepConditions(List<PackageStepCondition> packageStepConditions, IDbContext context);
    }
}

/*
 * Adds a lookup of a single package step condition by its integer condition id.
 */
using PrineMex.Domain.Deployment;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Deployment
{
	public interface IPackageStepConditionRepository : IRepositoryBase<PackageStepCondition>
	{
		PackageStepCondition GetPackageStepCondition(int conditionId, EF.Toolkit.IDbContext context);
	}
}

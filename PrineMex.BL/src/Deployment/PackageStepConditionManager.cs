/*
 * Package step condition reads and batch updates go straight through to the injected repository,
 * using whichever database context the caller supplies; the class keeps no state of its own beyond
 * that repository.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Deployment;
using PrineMex.IBL.Deployment;
using PrineMex.IDL.Deployment;
using System;
using System.Collections.Generic;

namespace PrineMex.BL.Deployment
{
    public class PackageStepConditionManager : IPackageStepConditionManager
    {
        private readonly IPackageStepConditionRepository packageStepConditionRepository;

        public PackageStepConditionManager(IPackageStepConditionRepository packageStepConditionRepository)
        {
            // A missing repository fails here at construction instead of on the first read or
            // update.
            this.packageStepConditionRepository = packageStepConditionRepository ?? throw new ArgumentNullException(nameof(packageStepConditionRepository));
        }

        public PackageStepCondition GetPackageStepCondition(int conditionId, IDbContext context)
        {
            return packageStepConditionRepository.GetPackageStepCondition(conditionId, context);
        }

        public void UpdatePackageStepConditions(List<PackageStepCondition> packageStepConditions, IDbContext context)
        {
            // The whole list is handed over in one repository call, with no per-item checks here.
            packageStepConditionRepository.UpdateAndSaveMultiple(packageStepConditions, context);
        }
    }
}

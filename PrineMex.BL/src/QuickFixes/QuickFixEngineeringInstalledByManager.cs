/*
 * Passes removal of QuickFixEngineeringInstalledBy records straight through to its repository,
 * using the database context the caller supplies and adding no logic of its own.
 */
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.QuickFixes;
using PrineMex.IBL.QuickFixes;
using Ralvorix.EF.Toolkit;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BL.QuickFixes {
    public class QuickFixEngineeringInstalledByManager : IQuickFixEngineeringInstalledByManager {
        private readonly IQuickFixEngineeringInstalledByRepository _quickFixEngineeringInstalledByRepository;

        public QuickFixEngineeringInstalledByManager(IQuickFixEngineeringInstalledByRepository quickFixEngineeringInstalledByRepository) {
            // A null repository is rejected at construction, so RemoveAndSaveMultiple never has to
            // check for one.
            _quickFixEngineeringInstalledByRepository = quickFixEngineeringInstalledByRepository ?? throw new ArgumentNullException("quickFixEngineeringinstalledByRepository");
        }
        
        /// <summary>
        /// Both the removal and the save happen inside the repository, within the caller's context.
        /// </summary>
        public void RemoveAndSaveMultiple(IEnumerable<QuickFixEngineeringInstalledBy> quickFixEngineeringInstalledBys, IDbContext dbContext) {
            _quickFixEngineeringInstalledByRepository.RemoveAndSaveMultiple(quickFixEngineeringInstalledBys, dbContext);
        }

    }
}

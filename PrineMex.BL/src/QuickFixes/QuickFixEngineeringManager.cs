/*
 * Forwards two read queries to the quick-fix engineering repository, using the caller's database
 * context, and returns their results unchanged.
 */
using PrineMex.Domain.QuickFixes;
using PrineMex.IDL.QuickFixes;
using PrineMex.IBL.QuickFixes;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BL.QuickFixes {
    [SuppressMessage("Microsoft.Practices.ObjectBuilder", "CS1591", Justification = "Grandfathered.")]
    [CLSCompliant(false)]
    public class QuickFixEngineeringManager : IQuickFixEngineeringManager {

        private readonly IQuickFixEngineeringRepository _quickFixEngineeringRepository;

        public QuickFixEngineeringManager(IQuickFixEngineeringRepository quickFixEngineeringRepository) {
            // A null repository is rejected here, so the query methods can call it without checks.
            _quickFixEngineeringRepository = quickFixEngineeringRepository ?? throw new ArgumentNullException("quickFixEngineeringRepository");
        }

        /// <summary>
        /// The sequence comes straight from the repository; whether it is evaluated lazily is
        /// decided there.
        /// </summary>
        public IEnumerable<int> GetAllDistinctQuickFixEngineeringUniIds(IDbContext dbContext) {
            return _quickFixEngineeringRepository.GetAllDistinctQuickFixEngineeringUniIds(dbContext);
        }

        /// <summary>
        /// assetId is passed on unchecked, so validating it, or handling an unknown ID, is left to
        /// the repository.
        /// </summary>
        public IEnumerable<string> GetHotFixIdsByAssetId(int assetId, IDbContext dbContext) {
            return _quickFixEngineeringRepository.GetHotFixIdsByAssetId(assetId, dbContext);
        }

    }
}

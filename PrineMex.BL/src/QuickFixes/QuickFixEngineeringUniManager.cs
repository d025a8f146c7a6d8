/*
 * Handles cleanup of QuickFixEngineeringUni records by forwarding queries and removals to its
 * repository. Age-based removal is gated by a flag on the current server's row in the scan
 * configuration, and it does nothing unless that flag is set. The other two methods run
 * unconditionally.
 */
using PrineMex.Domain.QuickFixes;
using PrineMex.IBL.QuickFixes;
using PrineMex.IBL.UniTables;
using PrineMex.IDL.QuickFixes;
using PrineMex.Utilities;
using System;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using System.Diagnostics.CodeAnalysis;

namespace PrineMex.BL.QuickFixes {
    [SuppressMessage("Microsoft.Practices.ObjectBuilder", "CS1591", Justification = "Grandfathered.")]
    [CLSCompliant(false)]
    public class QuickFixEngineeringUniManager : IQuickFixEngineeringUniManager, IUniCleanupManager {
        private readonly IQuickFixEngineeringUniRepository _quickFixEngineeringUniRepository;
        /// <summary>
        /// Used only to read the cleanup flag in RemoveAndSaveMultipleOlderThanDays.
        /// </summary>
        private readonly IScanConfig _scanConfig;

        public QuickFixEngineeringUniManager(IQuickFixEngineeringUniRepository quickFixEngineeringUniRepository, IScanConfig scanConfig) {
            _quickFixEngineeringUniRepository = quickFixEngineeringUniRepository ?? throw new ArgumentNullException("quickFixEngineeringUniRepository");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        }

        public IEnumerable<QuickFixEngineeringUni> GetAllUnusedQuickFixEngineeringUnis(IDbContext dbContext) {
            return _quickFixEngineeringUniRepository.GetAllUnusedQuickFixEngineeringUnis(dbContext);
        }
        
        /// <summary>
        /// Removes exactly the records passed in, with no flag check, unlike the age-based method
        /// below.
        /// </summary>
        public void RemoveAndSaveMultiple(IEnumerable<QuickFixEngineeringUni> unusedQuickFixEngineeringUnis, IDbContext dbContext) {
            _quickFixEngineeringUniRepository.RemoveAndSaveMultiple(unusedQuickFixEngineeringUnis, dbContext);
        }

        /// <summary>
        /// numberOfDays is passed through unchanged, so computing the cutoff date is left to the
        /// repository.
        /// </summary>
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext) {
            // The flag is read through the server cache on each call rather than stored in this
            // class.
            if (!_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanQuickFixEngineeringUnis)
                return;

            _quickFixEngineeringUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}

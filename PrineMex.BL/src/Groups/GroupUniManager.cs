namespace PrineMex.BL.Groups
{
    using System;
    using System.Collections.Generic;
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain.Groups;
    using PrineMex.IBL.Groups;
    using PrineMex.IBL.UniTables;
    using PrineMex.IDL.Groups;

    /// <summary>
    /// Business logic on group uni's.
    /// </summary>
    [System.CLSCompliant(false)]
    public class GroupUniManager : IGroupUniManager, IUniCleanupManager
    {
        private readonly IGroupUniRepository _groupUniRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupUniManager"/> class.
        /// </summary>
        /// <param name="groupUniRepository">The group repository.</param>
        /// <param name="scanConfig">The scanconfig.</param>
        public GroupUniManager(IGroupUniRepository groupUniRepository, IScanConfig scanConfig)
        {
            _groupUniRepository = groupUniRepository ?? throw new ArgumentNullException(nameof(groupUniRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>Gets all unused group unis.</summary>
        /// <param name="dbContext">The database context.</param>
        /// <returns>A <see cref="IEnumerable{T}" /> containing all unused group unis.</returns>
        public IEnumerable<GroupUni> GetAllUnusedGroupUnis(IDbContext dbContext)
            => _groupUniRepository.GetAllUnusedGroupUnis(dbContext);

        /// <summary>Removes the and save multiple.</summary>
        /// <param name="unusedGroupUnis">The unused group unis.</param>
        /// <param name="dbContext">The database context.</param>
        public void RemoveAndSaveMultiple(IEnumerable<GroupUni> unusedGroupUnis, IDbContext dbContext)
            => _groupUniRepository.BulkDeleteAndSave(unusedGroupUnis, dbContext);

        /// <inheritdoc />
        public void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext)
        {
            // When this server is not allowed to clean group catalogue entries, the method returns
            // without touching the database.
            if (_scanConfig.TsysAsServersCache.ThisServer.ShouldCleanGroupUnis == false)
            {
                return;
            }

            _groupUniRepository.RemoveAndSaveMultipleOlderThanDays(numberOfDays, dbContext);
        }
    }
}

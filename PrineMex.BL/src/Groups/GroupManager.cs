namespace PrineMex.BL.Groups
{
    using System;
    using System.Collections.Generic;
    using Ralvorix.EF.Toolkit;
    using PrineMex.Domain.Groups;
    using PrineMex.IBL.Groups;
    using PrineMex.IDL.Groups;

    /// <summary>
    /// Business logic on group uni's.
    /// </summary>
    public class GroupManager : IGroupManager
    {
        private readonly IGroupRepository _groupRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupManager"/> class.
        /// </summary>
        /// <param name="groupRepository">The group repository.</param>
        /// <exception cref="ArgumentNullException">If a parameter is <see langword="null" />.</exception>
        public GroupManager(IGroupRepository groupRepository)
        {
            _groupRepository = groupRepository ?? throw new ArgumentNullException(nameof(groupRepository));
        }

        /// <summary>Gets the all distinct group uni ids.</summary>
        /// <param name="dbContext">The database context.</param>
        /// <returns>A <see cref="IEnumerable{T}" /> containing all the distinct group uni ids.</returns>
        public IEnumerable<int> GetAllDistinctGroupUniIds(IDbContext dbContext)
            => _groupRepository.GetAllDistinctGroupUniIds(dbContext);
    }
}

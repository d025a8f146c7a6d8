using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Groups;
using PrineMex.IDL.Groups;

namespace PrineMex.DL.Repositories.Groups
{
    /// <summary>
    /// Repository for groups; exposes the catalogue ids that groups currently use.
    /// </summary>
    public class GroupRepository : RepositoryBase<Group>, IGroupRepository
    {
        public GroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Get all unique group uni ids, based on existing data
        /// </summary> 
        public IEnumerable<int> GetAllDistinctGroupUniIds(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // Distinct runs in the database and the result is materialised before the
                // context manager is disposed.
                return this.GetDbSet(contextManager.Context).Select(group => group.GroupUniId).Distinct().ToList();
            }
        }
    }
}

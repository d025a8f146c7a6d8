/*
 * Declares fetching unused GroupUni items and removing a given set of them, both through an
 * IDbContext.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Groups;

namespace PrineMex.IBL.Groups
{
    public interface IGroupUniManager
    {
        IEnumerable<GroupUni> GetAllUnusedGroupUnis(IDbContext dbContext);
        void RemoveAndSaveMultiple(IEnumerable<GroupUni> unusedGroupUnis, IDbContext dbContext);
    }
}

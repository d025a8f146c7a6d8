/*
 * Declares reading all distinct GroupUni ids through an IDbContext.
 */
using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Groups
{
    public interface IGroupManager
    {
        IEnumerable<int> GetAllDistinctGroupUniIds(IDbContext dbContext);
    }
}

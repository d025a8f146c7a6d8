/*
 * Data access for Office365User rows that maps Azure object ids to internal integer user ids. It
 * does this either for a given set of object ids or for a whole organization.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;

namespace PrineMex.DL.Repositories.Office365;

public class Office365UserRepository : RepositoryBase<Office365User>, IOffice365UserRepository
{
    public Office365UserRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Returns the Id of every user whose ObjectId is in userGuids; unknown guids are skipped, and
    /// an empty input gives an empty list.
    /// </summary>
    public IList<int> GetUserIdsByObjectId(IEnumerable<Guid> userGuids, IDbContext dbContext)
    {
        return GetQueryableAsNoTracking(dbContext)
            .Where(user => userGuids.Contains(user.ObjectId))
            .Select(user => user.Id)
            .ToList();
    }

    public Dictionary<Guid, int> GetObjectIdToUserIdDictionary(int organizationId, IDbContext dbContext)
    {
        var users = FindByAsNoTracking(user => user.OrganizationId == organizationId, dbContext);

        // ToDictionary throws if two users in the organization share an ObjectId.
        return users.ToDictionary(user => user.ObjectId, user => user.Id);
    }
}

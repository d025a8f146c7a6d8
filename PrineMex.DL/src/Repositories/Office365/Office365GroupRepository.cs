/*
 * Repository for Office365Group records that adds one lookup, from a group's ObjectId Guid to its
 * integer Id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Office365;
using System;
using System.Linq;

namespace PrineMex.DL.Repositories.Office365;

public class Office365GroupRepository : RepositoryBase<Office365Group>, IOffice365GroupRepository
{
    public Office365GroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
    {
    }

    /// <summary>
    /// Runs on the context the caller passes in and returns 0 when no group matches, because
    /// FirstOrDefault on an int sequence returns the int default.
    /// </summary>
    public int GetGroupIdByObjectId(Guid groupGuid, IDbContext dbContext)
    {
        return GetQueryableAsNoTracking(dbContext)
           .Where(g => g.ObjectId == groupGuid)
           .Select(g => g.Id).FirstOrDefault();
    }
}

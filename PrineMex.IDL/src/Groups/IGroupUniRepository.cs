/*
 * Extends the shared repository base for GroupUni with a query for unused records and a removal
 * keyed on a number of days.
 */
using PrineMex.Domain.Groups;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Groups;

public interface IGroupUniRepository : IRepositoryBase<GroupUni>
{
    IEnumerable<GroupUni> GetAllUnusedGroupUnis(IDbContext dbContext);

    void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, IDbContext dbContext);
}

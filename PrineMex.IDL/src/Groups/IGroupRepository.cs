/*
 * Adds one query to the shared Group repository base: the distinct group uni ids referenced by
 * groups.
 */
using PrineMex.Domain.Groups;
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Groups;

public interface IGroupRepository : IRepositoryBase<Group>
{
    IEnumerable<int> GetAllDistinctGroupUniIds(IDbContext dbContext);
}

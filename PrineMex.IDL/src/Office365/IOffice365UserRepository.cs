/*
 * Adds to the generic Office 365 user repository two mappings from Guid to int: a list of ids for
 * many Guids, and a dictionary keyed by Guid for one organization id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Base;
using System;
using System.Collections.Generic;

namespace PrineMex.IDL.Office365;

public interface IOffice365UserRepository : IRepositoryBase<Office365User>
{
	IList<int> GetUserIdsByObjectId(IEnumerable<Guid> userGuids, IDbContext dbContext);
	Dictionary<Guid, int> GetObjectIdToUserIdDictionary(int organizationId, IDbContext dbContext);
}

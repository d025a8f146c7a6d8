/*
 * Adds to the generic Office 365 group repository a lookup that maps a group Guid to an int id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Office365;

public interface IOffice365GroupRepository : IRepositoryBase<Office365Group>
{
	int GetGroupIdByObjectId(Guid groupGuid, IDbContext dbContext);
}

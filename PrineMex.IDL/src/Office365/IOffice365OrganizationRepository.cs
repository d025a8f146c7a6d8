/*
 * Adds to the generic Office 365 organization repository a lookup by tenant Guid, whose
 * includeChildRelations flag defaults to true, and a combined remove-and-save.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Office365;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Office365;

public interface IOffice365OrganizationRepository : IRepositoryBase<Office365Organization>
{
	Office365Organization GetByTenantId(Guid tenantId, IDbContext context, bool includeChildRelations = true);
	void RemoveAndSave(Office365Organization organization, IDbContext context);
}

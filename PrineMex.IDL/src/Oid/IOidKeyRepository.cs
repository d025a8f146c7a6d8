/*
 * Adds to the generic Oid key repository a list lookup by target id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Oid;
using PrineMex.IDL.Base;
using System.Collections.Generic;

namespace PrineMex.IDL.Oid;

public interface IOidKeyRepository : IRepositoryBase<OidKey>
{
	IList<OidKey> GetOidKeys(int targetId, IDbContext context);
}

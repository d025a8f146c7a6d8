/*
 * Adds to the generic module repository two single-result lookups, one by module Guid and one by
 * integer asset id.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.OT;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.OT;

public interface IOTModuleRepository : IRepositoryBase<Module>
{
	Module GetByModuleId(Guid id, IDbContext context);
	Module GetByAssetId(int assetId, IDbContext context);
}

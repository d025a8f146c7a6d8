/*
 * Adds to the generic main module repository a single lookup by Guid; the interface is marked as
 * not CLS-compliant.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.OT;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.OT;

[CLSCompliant(false)]
public interface IOTMainModuleRepository : IRepositoryBase<MainModule>
{
	MainModule GetByMainModuleId(Guid id, IDbContext context);
}

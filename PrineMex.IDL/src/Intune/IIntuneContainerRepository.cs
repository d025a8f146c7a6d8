/*
 * Declares IntuneContainer lookups by app id or tenant id; the tenant lookup can skip tracking
 * when the flag is set.
 */
using System;
using PrineMex.Domain.Intune;
using Ralvorix.EF.Toolkit;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Intune;

public interface IIntuneContainerRepository : IRepositoryBase<IntuneContainer>
{
    IntuneContainer GetByAppId(Guid appId, IDbContext dbContext);

    IntuneContainer GetByTenantId(Guid tenantId, IDbContext context, bool disableTracking = false);
}

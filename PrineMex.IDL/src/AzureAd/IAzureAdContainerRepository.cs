/*
 * Extends the AzureAdContainer repository base with a nullable container id lookup by tenant GUID
 * and a query for empty containers.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.Base;
using Ralvorix.EF.Toolkit;

namespace PrineMex.IDL.AzureAd
{
    public interface IAzureAdContainerRepository : IRepositoryBase<AzureAdContainer>
    {
        int? GetContainerIdForTenantIdNoTracking(Guid tenantId, IDbContext dbContext);

        List<AzureAdContainer> GetEmptyAzureAdContainers(IDbContext context);
    }
}

/*
 * Reads Azure AD container rows through the base repository's DbSet, wrapping the caller's context
 * in a ContextManager that each method disposes on return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.AzureAd;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.AzureAd
{
    public class AzureAdContainerRepository : RepositoryBase<AzureAdContainer>, IAzureAdContainerRepository
    {
        public AzureAdContainerRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Yields null when no container has the tenant id; the matched row is read without
        /// tracking, and only its Id is kept.
        /// </summary>
        public int? GetContainerIdForTenantIdNoTracking(Guid tenantId, IDbContext dbContext)
        {
            using var contextManager = new ContextManager(DbContextFactory, dbContext);
            return GetDbSet(contextManager.Context).AsNoTracking().FirstOrDefault(x => x.TenantId == tenantId)?.Id;
        }

        public List<AzureAdContainer> GetEmptyAzureAdContainers(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // Results stay tracked, unlike those of the tenant lookup.
            return GetDbSet(contextManager.Context).AsSingleQuery().Include(p => p.AzureAdObjects).Where(x => !x.AzureAdObjects.Any()).ToList();
        }
    }
}

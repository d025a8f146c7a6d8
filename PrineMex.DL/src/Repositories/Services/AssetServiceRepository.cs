/*
 * Reads asset-service links: started services on an asset whose caption matches some text, the
 * newest change time for an asset, and the unified service ids in use. Each method wraps the given
 * context in a ContextManager and calls ToList inside the using block, so the query runs before
 * disposal.
 */
namespace PrineMex.DL.Repositories.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain;
    using PrineMex.Domain.Services;
    using PrineMex.IDL.Services;

    using Microsoft.EntityFrameworkCore;

    public class AssetServiceRepository : RepositoryBase<AssetService>, IAssetServiceRepository
    {
        public AssetServiceRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<AssetService> GetStartedByAssetIdAndServiceName(int assetId, string serviceName, IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // The caption test is a case-insensitive substring match and also requires
                // Started. A null serviceName throws on ToLowerInvariant.
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(asu => asu.ServiceUni)
                    .Where(asu => asu.AssetId == assetId && asu.ServiceUni.Caption.ToLower().Contains(serviceName.ToLowerInvariant()) && asu.Started)
                    .ToList();
            }
        }

        public DateTime GetLastScannedByAssetId(int assetId, IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                var db = this.GetDbSet(contextManager.Context);
                var lstAssetServices = db.Where(asu => asu.AssetId == assetId).ToList();
                // Every row for the asset is loaded before Max is taken. DateTime.MinValue is
                // returned when there are none, because Max throws on an empty sequence.
                return lstAssetServices.Count > 0 ? lstAssetServices.Max(a => a.LastChanged) : DateTime.MinValue;
            }
        }

        public IEnumerable<int> GetAllDistinctAssetServiceUniIds(IDbContext dbContext)
        {
            using (var contextManager = new ContextManager(DbContextFactory, dbContext))
            {
                // Distinct is part of the query, so each id appears once in the list.
                return this.GetDbSet(contextManager.Context)
                    .Select(asu => asu.ServiceUniqueId)
                    .Distinct()
                    .ToList();
            }
        }
    }
}

/*
 * Reads Asset records for callers that pass in a database context. Multi-step methods wrap that
 * context in a ContextManager built from the stored factory and run every query through
 * cm.Context. Long id or cloud-id lists are cut into slices, and each slice becomes one Contains
 * filter whose results are merged into a single list or dictionary. Related Os or Assetcustom data
 * is loaded by navigation name, with AsSingleQuery so each include runs as one joined query.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories
{
    [CLSCompliant(false)]
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        /// <summary>
        /// Keeps the factory in the base class, where the ContextManager calls below read it as
        /// DbContextFactory.
        /// </summary>
        public AssetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public Asset GetAsset(int assetId, IDbContext context)
        {
            return FirstOrDefault(al => al.Id == assetId, context);
        }
        public Asset GetAssetAndOs(int assetId, IDbContext context)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                // The "Os" include string must match the navigation name, or EF Core throws when
                // the query runs.
                return GetDbSet(cm.Context).AsSingleQuery().Include("Os").FirstOrDefault(al => al.Id == assetId);
            }
        }

        public Asset GetAssetWithAssetCustom(int assetId, IDbContext context)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                return GetDbSet(cm.Context).AsSingleQuery().Include("Assetcustom").FirstOrDefault(al => al.Id == assetId);
            }
        }

        public Asset GetAssetAsNoTracking(int assetId, IDbContext context)
        {
            return GetQueryableAsNoTracking(context).FirstOrDefault(al => al.Id == assetId);
        }

        public IEnumerable<int> GetAllAssetIds(IDbContext dbContext)
        {
            // AsEnumerable keeps execution deferred, so the ids are read only when enumerated, and
            // dbContext must still be usable then.
            return GetDbSet(dbContext).Select(al => al.Id).AsEnumerable();
        }

        public IEnumerable<int> GetAllAssetIds(string scanserver, IDbContext dbContext)
        {
            return GetDbSet(dbContext).Where(al => al.Scanserver == scanserver).Select(al => al.Id).AsEnumerable();
        }

        public IList<Asset> GetAssetByIds(List<int> assetIds, IDbContext context, bool includeAssetCustom = false)
        {
            List<Asset> assets = new List<Asset>();
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                // Each slice of up to 500 ids becomes one Contains filter, which keeps the size of
                // each SQL IN list bounded.
                foreach (var idsSlice in assetIds.Slice(500))
                {
                    var query = GetDbSet(cm.Context).AsSingleQuery().Where(a => idsSlice.Contains(a.Id));
                    if (includeAssetCustom)
                    {
                        query = query.Include("Assetcustom");
                    }
                    // An id that appears in two different slices returns its asset once per slice,
                    // so the result can hold duplicates.
                    assets.AddRange(query.ToList());
                }
            }
            return assets;
        }

        public Dictionary<int, AssetTypes> GetAssetTypesByIds(List<int> assetIds, IDbContext context)
        {
            var assetTypes = new Dictionary<int, AssetTypes>();
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var idsSlice in assetIds.Slice(1000))
                {
                    // Only Id and Assettype are projected, and AsNoTracking leaves the context's
                    // change tracker untouched.
                    var query = GetDbSet(cm.Context).AsNoTracking().Where(a => idsSlice.Contains(a.Id));
                    foreach (var item in query.Select(a => new { a.Id, a.Assettype }).ToList())
                    {
                        // The indexer assignment, unlike Add, does not throw when the input
                        // repeats an id; the last value read wins.
                        assetTypes[item.Id] = item.Assettype;
                    }
                }
            }
            return assetTypes;
        }

        public IList<Asset> GetAssetByCloudIds(List<string> cloudIds, IDbContext context, bool includeAssetCustom = false)
        {
            List<Asset> assets = new List<Asset>();
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var cloudIdsSlice in cloudIds.Slice(500))
                {
                    var query = GetDbSet(cm.Context).AsSingleQuery().Where(a => cloudIdsSlice.Contains(a.CloudId));
                    if (includeAssetCustom)
                    {
                        query = query.Include("Assetcustom");
                    }
                    assets.AddRange(query.ToList());
                }
                return assets;
            }
        }

        public IList<Asset> GetAssetByIdsAndScanServer(IList<int> assetIds, string scanServer, IDbContext context)
        {
            List<Asset> assets = new List<Asset>();
            // Both sides are lowered so the match ignores case, for example "ScanA" matches
            // "scana". A null scanServer throws here before any query runs.
            string scanServerLowerCase = scanServer.ToLowerInvariant();
            using (ContextManager cm = new ContextManager(DbContextFactory, context, null))
            {
                foreach (var idsSlice in assetIds.Slice(500))
                {
                    // FindBy gets cm.Context, so every slice uses the same context.
                    assets.AddRange(FindBy(a => idsSlice.Contains(a.Id) && a.Scanserver.ToLower() == scanServerLowerCase, cm.Context));
                }
            }

            return assets;
        }
    }
}

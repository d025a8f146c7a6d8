/*
 * Reads, creates and updates AssetCustom rows keyed by AssetID on a caller-supplied context.
 * Lookups go through the base repository, tracked or untracked, while state changes run as bulk
 * updates straight in the database; the last method collects distinct extended display ids inside
 * a ContextManager.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetCustomRepository(IDbContextFactory dbContextFactory) : RepositoryBase<AssetCustom>(dbContextFactory), IAssetCustomRepository
    {
        public AssetCustom GetByAssetCustomId(int id, IDbContext context)
        {
            return FirstOrDefault(asset => asset.AssetID == id, context);
        }

        public AssetCustom GetByAssetId(int assetId, IDbContext context)
        {
            return FirstOrDefault(asset => asset.AssetID == assetId, context);
        }

        public AssetCustom GetByAssetIdAsNoTracking(int assetId, IDbContext context)
        {
            // Untracked, so edits to the returned object are not saved by a later SaveChanges on
            // this context; null when no row matches.
            return GetQueryableAsNoTracking(context).FirstOrDefault(asset => asset.AssetID == assetId);
        }

        public AssetCustom CreateAssetCustom(AssetCustom assetCustom, IDbContext context)
        {
            return AddAndSave(assetCustom, context);
        }

        public void SetAssetCustomState(int assetId, AssetCustomStateEnum assetCustomState, IDbContext context)
        {
            // ExecuteUpdate issues one SQL UPDATE right away without loading rows or calling
            // SaveChanges, so entities already tracked by the context keep their old State value.
            context.Set<AssetCustom>()
                .Where(x => x.AssetID == assetId)
                .ExecuteUpdate(setter =>
                     setter.SetProperty(p => p.State, (int)assetCustomState));
        }

        public void SetAssetCustomState(List<int> assetsIds, AssetCustomStateEnum assetCustomState, IDbContext context)
        {
            // Contains becomes an SQL IN over the ids; an empty list matches no rows and updates
            // nothing.
            context.Set<AssetCustom>()
                .Where(x => assetsIds.Contains(x.AssetID))
                .ExecuteUpdate(setter =>
                     setter.SetProperty(p => p.State, (int)assetCustomState));
        }

        public IEnumerable<int> GetAllDistinctExtendedDisplayUniIds(IDbContext context)
        {
            using ContextManager contextManager = new ContextManager(DbContextFactory, context, null);
            // The query is executed before the ContextManager is disposed on return, so
            // enumerating the result does not depend on the context afterwards.
            return GetDbSet(contextManager.Context)
                .Where(x => x.ExtendedDisplayUniId.HasValue)
                .Select(x => x.ExtendedDisplayUniId.Value)
                .Distinct()
                .ToList();
        }
    }
}

/*
 * Reads and writes asset groups and the links between groups and assets. Group lookups go through
 * the base class's entity set. The AssetGroupLink join table is changed with raw SQL, run on the
 * database of the context that a ContextManager supplies for each call. AddAssetGroupLink inserts
 * a link and then reads back its LinkID through GetAssetGroupLinkId on that same context.
 * AddAssetsToDefaultGroup puts many inserts into one statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories
{
    [CLSCompliant(false)]
    public class AssetGroupRepository: RepositoryBase<Domain.AssetGroup>, IAssetGroupRepository
    {
        public AssetGroupRepository(IDbContextFactory dbContextFactory): base(dbContextFactory)
        {
        }

        public Domain.AssetGroup GetAssetGroupById(int id, IDbContext context)
        {
            // Returns null when no group has that id.
            return FirstOrDefault(ag => ag.AssetGroupId == id, context);
        }

        public void DeleteAssetGroupLink(int assetGroupId, int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                const string sql = "DELETE FROM [AssetGroupLink] WHERE [AssetGroupId] = @assetGroupId and [AssetID] = @assetId";
                ((DbContext)contextManager.Context).Database.ExecuteSqlRaw(sql, new SqlParameter("assetId", assetId), new SqlParameter("assetGroupId", assetGroupId));
            }
        }

        public long AddAssetGroupLink(int assetGroupId, int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                const string sql = "INSERT INTO [AssetGroupLink] ([AssetGroupId], [AssetID]) VALUES (@assetGroupId, @assetId)";
                ((DbContext)contextManager.Context).Database.ExecuteSqlRaw(sql, new SqlParameter("assetId", assetId), new SqlParameter("assetGroupId", assetGroupId));

                // Reads the LinkID on the same context, so the lookup can see the row just
                // inserted; the int result is widened to long.
                return GetAssetGroupLinkId(assetGroupId, assetId, contextManager.Context);
            }
        }

        public long GetAssetGroupLinkId(int assetGroupId, int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // EF Core's SqlQueryRaw for a scalar type reads a column named Value, hence the
                // alias; when more than one row matches, TOP (1) without ORDER BY may return any
                // of them.
                const string sql = "SELECT TOP (1) [LinkID] AS [Value] FROM [AssetGroupLink] where [AssetGroupId] = @assetGroupId and [AssetID] = @assetId";
                // With no matching row, FirstOrDefault gives 0.
                return ((DbContext)contextManager.Context).Database.SqlQueryRaw<int>(sql, new SqlParameter("assetId", assetId), new SqlParameter("assetGroupId", assetGroupId)).FirstOrDefault();
            }
        }

        public void AddAssetsToDefaultGroup(IEnumerable<int> assetGroupLinksToCreate, IDbContext context)
        {
            // One row of the default group (0, the built-in group AssetGroupManager adds to) per id,
            // e.g. 3, 7 gives "(0,3),(0,7)"; the trailing comma is trimmed.
            var linkIds = assetGroupLinksToCreate.Aggregate(string.Empty, (current, i) => current + ("(0," + i + "),")).TrimEnd(new[] { ',' });
            // An empty input leaves an empty string, so no statement is sent.
            if (string.IsNullOrWhiteSpace(linkIds))
                return;

            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                const string sql = "INSERT INTO [AssetGroupLink] ([AssetGroupId], [AssetID]) VALUES ";
                // For ids 3 and 7 this builds INSERT INTO [AssetGroupLink] ([AssetGroupId],
                // [AssetID]) VALUES (0,3),(0,7) and a trailing space.
                var connection = string.Concat(sql, linkIds, " ");
                ExecuteNonQuery(connection);
            }
        }

        /// <summary>
        /// Get all the asset groups where the asset with the given asset id is in.
        /// </summary>
        /// <param name="assetId">The asset id.</param>
        /// <param name="context">The context.</param>
        /// <returns>All the asset groups where the asset with the given asset id is in.</returns>
        public IEnumerable<Domain.AssetGroup> GetAllAssetGroups(int assetId, IDbContext context)
        {
            // The groups are not tracked, so changes made to them are not saved through this
            // context; ToList runs the query here, and an asset that is in no group gives an empty
            // list.
            return GetDbSet(context).AsNoTracking().Where(ag => ag.Assets.Any(agl => agl.Id == assetId)).ToList();
        }
    }
}

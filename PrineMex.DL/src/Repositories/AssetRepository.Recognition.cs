/*
 * Serves the asset repository's device-recognition queries: last-seen times by MAC address,
 * recognition identifiers for chosen assets, assets whose first AssetCustom row has state 1 on a
 * scan server, assets joined to recognition records, and a last-tried timestamp update. Three
 * public methods wrap the optional context in a ContextManager built from DbContextFactory. The
 * recognition-info path leaves LINQ for a raw ADO.NET command that runs on the context's own
 * connection and transaction. The AssetCustom state methods share one deferred query that runs
 * only when they build their dictionary.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;
using PrineMex.IDL;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        public IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context = null)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // MAC values are compared after lowering both sides, so differences in letter case
                // do not stop a match.
                return GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Where(a => macAddresses.Any(m => m.ToLower() == a.Mac.ToLower())
                        && (a.Lastseen != default))
                    .Select(a => new MacAddressLastSeen
                    {
                        MacAddress = a.Mac,
                        LastSeen = a.Lastseen ?? SqlDateTime.MinValue.Value,
                    }).ToList();
            }
        }

        public IList<AssetRecognitionIdentifier> GetAssetRecognitionInfo(List<int> assetIds, IDbContext context = null)
        {
            // A null or empty id list returns an empty list without creating a context or touching
            // the database.
            if (assetIds == null || assetIds.Count == 0)
            {
                return new List<AssetRecognitionIdentifier>();
            }
            using (var contextManager = 
                new ContextManager(DbContextFactory, context))
            {
                return GetAssetRecognitionInfoInternal((DbContext)contextManager.Context, assetIds);
            }
        }

        private static IList<AssetRecognitionIdentifier> GetAssetRecognitionInfoInternal(DbContext dbContext, List<int> assetIds)
        {
            var results = new List<AssetRecognitionIdentifier>();
            
            var connection = dbContext.Database.GetDbConnection();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = Queries.Asset.GetDeviceRecRecognitionInfo;
                command.Parameters.Add(
                    TvpHelper.CreateIntListParameter("AssetIdList", assetIds));
                // Uses the timeout configured on the context when there is one, otherwise keeps
                // the command's own default.
                command.CommandTimeout = dbContext.Database.GetCommandTimeout() ?? command.CommandTimeout;
                // Attaches the context's active transaction, if any, so the raw command runs
                // inside the same unit of work as EF instead of outside it.
                command.Transaction = dbContext.Database.CurrentTransaction?.GetDbTransaction();

                // Remembers whether this method opened the connection, so the finally block closes
                // only a connection it opened and leaves one opened by the caller or EF as it
                // found it.
                var openConnection = connection.State == ConnectionState.Closed;

                if (openConnection) 
                    connection.Open();
                try
                {
                    using (var reader = command.ExecuteReader())
                    {
                        // Column ordinals are looked up once before the loop; a result set missing
                        // any of these columns throws here.
                        int assetIdOrdinal = reader.GetOrdinal("AssetId");
                        int deviceIdOrdinal = reader.GetOrdinal("DeviceID");
                        int lastSeenOrdinal = reader.GetOrdinal("LastSeen");
                        while (reader.Read())
                        {
                            // A database null LastSeen becomes SqlDateTime.MinValue, while
                            // DeviceID is read as a Guid and must not be null.
                            results.Add(new AssetRecognitionIdentifier
                            {
                                AssetId = reader.GetInt32(assetIdOrdinal),
                                RecognitionDeviceId = reader.GetGuid(deviceIdOrdinal),
                                LastSeen = reader.IsDBNull(lastSeenOrdinal) ? SqlDateTime.MinValue.Value : reader.GetDateTime(lastSeenOrdinal),
                            });
                        }
                    }
                }
                finally
                {
                    if (openConnection) 
                        connection.Close();
                }
            }

            return results;
        }

        /// <summary>
        /// Returns the ID of all assets that have AssetCustom 1 set for the given server.
        /// Specially suited for cases where we want to check this differently for a lot of assets (but still as few queries as possible).
        /// </summary>
        public Dictionary<int, string> GetAllAssetIdsWithAssetCustomState1(string serverName, IDbContext context = null)
        {
            // Each value is the state of the asset's first AssetCustom row as text, for example
            // "1", keyed by asset id.
            return GetAssetIdsWithAssetCustomState1(serverName, context).ToDictionary(x => x.Id, x => x.AssetCustom.First().State.ToString());
        }

        /// <summary>
        /// Returns the ID of all selected assets that have AssetCustom 1 set for the given server.
        /// Specially suited for cases where we want to check this differently for a lot of assets (but still as few queries as possible).
        /// </summary>
        public Dictionary<int, string> GetAssetIdsWithAssetCustomState1(List<int> assetIds, string serverName, IDbContext context = null)
        {
            // The id filter is added to the shared query before it runs, so only the listed assets
            // are fetched.
            return GetAssetIdsWithAssetCustomState1(serverName, context).Where(a => assetIds.Contains(a.Id)).ToDictionary(x => x.Id, x => x.AssetCustom.First().State.ToString());
        }

        /// <summary>
        /// Returns a deferred query on the given context with no ContextManager; it matches assets
        /// on serverName whose first AssetCustom row has State 1, and it runs when the caller
        /// enumerates it.
        /// </summary>
        private IQueryable<Asset> GetAssetIdsWithAssetCustomState1(string serverName, IDbContext context = null)
        {           
            return GetDbSet(context).AsSingleQuery().Include(a => a.AssetCustom).Where(
                a => a.Scanserver == serverName && a.AssetCustom.FirstOrDefault().State == 1
            );
        }

        public List<Asset> GetAssetsWithDeviceRecognition(IDbContext context = null)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Both joins are inner joins, so an asset with no AssetCustom row or no
                // recognition record for its MAC is left out, and an asset with several matches
                // appears once per matching pair; results are not tracked.
                return contextManager.Context.Set<Asset>().AsNoTracking()
                    .Join(contextManager.Context.Set<AssetCustom>(),
                        a => a.Id,
                        ac => ac.AssetID,
                        (a, ac) => new { asset = a, assetCustom = ac })
                    .Join(contextManager.Context.Set<DeviceRecognition>(),
                        ac => ac.asset.Mac,
                        d => d.MacAddress,
                        (ac, d) => ac.asset)
                    .AsSingleQuery()
                    .Include(a => a.AssetCustom)
                    .ToList();
            }
        }

        public void UpdateLastTriedforAsset(int assetId, DateTime lastTried, IDbConnection dbConnection = null)
        {
            // Runs the UpdateLastTriedForAsset SQL through DB.Instance on the given connection,
            // binding the asset id and last-tried time as parameters.
            DB.Instance.ExecuteNonQuery(dbConnection,
                                        Queries.Asset.UpdateLastTriedForAsset,
                                        DB.Instance.NewDBParameter("@assetId", assetId),DB.Instance.NewDBParameter("@lastTried", lastTried));
        }
    }
}

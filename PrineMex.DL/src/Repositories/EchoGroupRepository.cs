/*
 * Reads and updates echo groups through Entity Framework Core, loading their schedule, URLs and
 * scan servers, and answering whether an asset, matched by unique identifier, IP address or MAC
 * address, belongs to an exclusive group or to one that blocks performance scanning. Each public
 * method takes an optional caller context and wraps it in a ContextManager built from the factory
 * held by RepositoryBase, so all database work happens inside that using block. The two
 * LastChanged reset methods take their timestamp from the injected date-time service rather than
 * the local clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Echo;
using PrineMex.Utilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Repository for echo groups; every query starts from the EchoGroup set returned by
    /// base.GetDbSet for the managed context.
    /// </summary>
    [CLSCompliant(false)]
    public class EchoGroupRepository : RepositoryBase<EchoGroup>, IEchoGroupRepository
    {
        /// <summary>
        /// Source of the timestamp written into LastChanged by both reset methods.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        public EchoGroupRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService)
            : base(dbContextFactory)
        {
            // A missing service fails at construction rather than later, when a reset method needs
            // the timestamp.
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public EchoGroup GetGroupWithConfig(Guid groupId, IDbContext context)
        {
            // The query has already been materialized, so FirstOrDefault runs in memory and
            // returns null when no group has this id.
            return this.GetGroupWithConfigQuery(groupId, context)
                .FirstOrDefault();
        }

        public Guid GetDefaultGroupId(IDbContext context)
        {
            // Returns Guid.Empty when no group is marked Default; with several defaults, there is
            // no ordering, so which id comes back is not fixed.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .Where(echoGroup => echoGroup.Default)
                    .Select(echoGroup => echoGroup.Id)
                    .FirstOrDefault();
        }

        public List<EchoGroup> GetUpdatedGroups(DateTime lastSynced, IDbContext context)
        {
            // The comparison is strict, so a group whose LastChanged equals lastSynced exactly is
            // not returned; AsSingleQuery loads the three includes in one joined SQL statement.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Where(echoGroup => echoGroup.LastChanged > lastSynced)
                    .Include(echoGroup => echoGroup.Schedule)
                    .Include(echoGroup => echoGroup.EchoGroupUrls)
                    .ThenInclude(echoGroupUrl => echoGroupUrl.ScanServer)
                    .ToList();
        }

        private IQueryable<EchoGroup> GetGroupWithConfigQuery(Guid groupId, IDbContext context)
        {
            // ToList runs the query while the ContextManager is still open; AsQueryable only wraps
            // the in-memory list, so nothing queried later reaches the database.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Where(echoGroup => echoGroup.Id == groupId)
                    .Include(echoGroup => echoGroup.Schedule)
                    .Include(echoGroup => echoGroup.EchoGroupUrls)
                    .ThenInclude(echoGroupUrl => echoGroupUrl.ScanServer)
                    .ToList()
                    .AsQueryable();
        }

        public void ResetLastChangedForGroupId(Guid groupId, IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // First throws InvalidOperationException when no group has this id; otherwise it
                // changes the tracked entity, which SaveChanges then writes.
                base.GetDbSet(contextManager.Context)
                    .First(echoGroup => echoGroup.Id == groupId)
                    .LastChanged = this.dateTimeService.GetDatabaseDateTime();
                contextManager.SaveChanges();
            }
        }

        public void ResetLastChangedForAllGroups(IDbContext context)
        {
            // ExecuteUpdate sends one bulk UPDATE for every group straight to the database,
            // bypassing the change tracker, so no SaveChanges call is needed.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                base.GetDbSet(contextManager.Context)
                    .ExecuteUpdate(this.SetLastChangedToDatabaseTime);
        }

        public List<EchoGroup> GetAllGroups(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsSingleQuery()
                    .Include(echoGroup => echoGroup.Schedule)
                    .Include(echoGroup => echoGroup.EchoGroupUrls)
                    .ThenInclude(echoGroupUrl => echoGroupUrl.ScanServer)
                    .ToList();
        }

        public bool GetIsExclusive(string assetUnique, string ipAddress, string macAddress, IDbContext context)
        {
            // An empty or null parameter drops that condition, so with all three empty the result
            // is true as soon as any exclusive group has any asset; IsExclusive null counts as not
            // exclusive.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(echoGroup => echoGroup.IsExclusive ?? false)
                    .Any(echoGroup => echoGroup.EchoAssets.Any(echoAsset =>
                        (string.IsNullOrEmpty(assetUnique) || string.Equals(echoAsset.Asset.AssetUnique, assetUnique)) &&
                        (string.IsNullOrEmpty(ipAddress) || string.Equals(echoAsset.Asset.IPAddress, ipAddress)) &&
                        (string.IsNullOrEmpty(macAddress) || string.Equals(echoAsset.Asset.Mac, macAddress))));
        }

        public bool AnyExclusiveGroupExists(IDbContext context)
        {
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Any(echoGroup => echoGroup.IsExclusive ?? false);
        }

        /// <summary>
        /// Unlike GetIsExclusive, the fields are ORed, and the result is a flag set of the fields
        /// that matched some asset in an exclusive group.
        /// </summary>
        public DalteLorExclusiveMatchField GetExclusiveMatches(string assetUnique, string ipAddress, string macAddress,
            IDbContext context, out int? matchedAssetId)
        {
            bool hasAssetUnique = !string.IsNullOrEmpty(assetUnique);
            bool hasIpAddress = !string.IsNullOrEmpty(ipAddress);
            bool hasMac = !string.IsNullOrEmpty(macAddress);

            matchedAssetId = null;

            // With no field to match on, returns None and leaves matchedAssetId null without
            // touching the database.
            if (!hasAssetUnique && !hasIpAddress && !hasMac)
            {
                return DalteLorExclusiveMatchField.None;
            }

            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
            {
                // The has-flags are captured locals, so an empty argument never compares against
                // stored values; each row records which fields matched for that asset.
                var matches = base.GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(echoGroup => echoGroup.IsExclusive ?? false)
                    .SelectMany(echoGroup => echoGroup.EchoAssets)
                    .Where(echoAsset =>
                        echoAsset.Asset != null &&
                        (hasAssetUnique && echoAsset.Asset.AssetUnique == assetUnique ||
                         hasIpAddress && echoAsset.Asset.IPAddress == ipAddress ||
                         hasMac && echoAsset.Asset.Mac == macAddress))
                    .Select(echoAsset => new
                    {
                        echoAsset.AssetID,
                        MatchedAssetUnique = hasAssetUnique && echoAsset.Asset.AssetUnique == assetUnique,
                        MatchedIpAddress = hasIpAddress && echoAsset.Asset.IPAddress == ipAddress,
                        MatchedMac = hasMac && echoAsset.Asset.Mac == macAddress
                    })
                    .ToList();

                // Each field's flag is set if any matching row matched on it; for example,
                // AssetUnique matching asset 12 and the IP matching assets 7 and 9 gives
                // AssetUnique | IpAddress.
                var matchField = DalteLorExclusiveMatchField.None;

                if (matches.Any(m => m.MatchedAssetUnique))
                {
                    matchField |= DalteLorExclusiveMatchField.AssetUnique;
                }

                if (matches.Any(m => m.MatchedIpAddress))
                {
                    matchField |= DalteLorExclusiveMatchField.IpAddress;
                }

                if (matches.Any(m => m.MatchedMac))
                {
                    matchField |= DalteLorExclusiveMatchField.MacAddress;
                }

                // The matched id prefers the lowest AssetID among unique-identifier matches and
                // falls back to IP matches; MAC matches set a flag but never the id, so in the
                // example above the id is 12.
                int? preferredAssetId = GetEarliestMatchingAssetId(matches.Where(m => m.MatchedAssetUnique).Select(m => m.AssetID));
                matchedAssetId = preferredAssetId ?? GetEarliestMatchingAssetId(matches.Where(m => m.MatchedIpAddress).Select(m => m.AssetID));

                return matchField;
            }
        }

        private static int? GetEarliestMatchingAssetId(IEnumerable<int?> assetIds)
        {
            // Min over nullable ints returns null for an empty sequence, which is how the fallback
            // in GetExclusiveMatches is triggered.
            return assetIds.Where(assetId => assetId.HasValue).Min();
        }

        /// <summary>
        /// Determines whether performance scanning is not allowed for an asset identified by unique identifier,
        /// IP address, or MAC address.
        /// </summary>
        /// <param name="assetUnique">The unique identifier of the asset. If null or empty, this parameter is ignored.</param>
        /// <param name="ipAddress">The IP address of the asset. If null or empty, this parameter is ignored.</param>
        /// <param name="macAddress">The MAC address of the asset. If null or empty, this parameter is ignored.</param>
        /// <param name="context">The database context used to perform the query.</param>
        /// <returns>True if performance scanning is not allowed for the specified asset; otherwise, false.</returns>
        public bool IsPerformanceScanningNotAllowed(string assetUnique, string ipAddress, string macAddress, IDbContext context)
        {
            // The parameters are matched with AND, and an empty one is ignored, as in
            // GetIsExclusive.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(echoGroup => !(echoGroup.AllowPerformanceScanning ?? true))
                    .Any(echoGroup => echoGroup.EchoAssets.Any(echoAsset =>
                        (string.IsNullOrEmpty(assetUnique) || string.Equals(echoAsset.Asset.AssetUnique, assetUnique)) &&
                        (string.IsNullOrEmpty(ipAddress) || string.Equals(echoAsset.Asset.IPAddress, ipAddress)) &&
                        (string.IsNullOrEmpty(macAddress) || string.Equals(echoAsset.Asset.Mac, macAddress))));
        }

        public bool IsUpdateScanserverEnabled(Guid groupId, IDbContext context)
        {
            // Returns false both when the group does not exist and when ScanserverUpdate is null.
            using (ContextManager contextManager = new ContextManager(DbContextFactory, context))
                return base.GetDbSet(contextManager.Context)
                    .Any(echoGroup => echoGroup.Id == groupId && (echoGroup.ScanserverUpdate ?? false));
        }

        private void SetLastChangedToDatabaseTime(UpdateSettersBuilder<EchoGroup> builder)
        {
            // The timestamp is read once, when the setter builder is run, and the same value is
            // written to every row of the bulk update.
            builder.SetProperty(echoGroup => echoGroup.LastChanged, this.dateTimeService.GetDatabaseDateTime());
        }
    }
}

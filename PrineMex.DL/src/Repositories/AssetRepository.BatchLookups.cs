/*
 * Batch and single lookups of assets, used to match incoming identifiers against stored assets.
 * The batch methods turn a list of MAC addresses or unique names into one query, then build a
 * case-insensitive dictionary from the loaded rows. The single lookups return one asset or null,
 * and one method writes a scan date straight to the database. Each method opens a ContextManager
 * from DbContextFactory and the given context and disposes it on return.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        /// <summary>
        /// Gets a dictionary of MAC addresses to assets.
        /// </summary>
        public Dictionary<string, Asset> GetAssetsByMacAddresses(List<string> macAddresses, IDbContext context)
        {
            // A null or empty list returns an empty case-insensitive dictionary without touching
            // the database.
            if (macAddresses is null || macAddresses.Count == 0)
                return new Dictionary<string, Asset>(StringComparer.OrdinalIgnoreCase);

            using var mgr = new ContextManager(DbContextFactory, context);

            // A plain copy of the input, with no normalizing. The query uses this list to match
            // both the primary Mac column and the related AssetMacAddresses rows.
            var normalizedMacs = macAddresses.Select(m => m).ToList();
            // The loaded assets are checked again against this case-insensitive set, so only MACs
            // that were asked for become keys.
            var normalizedMacSet = new HashSet<string>(macAddresses, StringComparer.OrdinalIgnoreCase);

            var assets = GetDbSet(mgr.Context)
                .AsNoTracking()
                .Include(a => a.AssetMacAddresses)
                .Include(a => a.AssetCustom)
                .Where(a => normalizedMacs.Contains(a.Mac) || a.AssetMacAddresses.Any(m => normalizedMacs.Contains(m.Mac)))
                .ToList();

            var resultDict = new Dictionary<string, Asset>(StringComparer.OrdinalIgnoreCase);
            
            // One asset can fill several keys. If "AA" and "BB" are both requested, with "AA" as
            // its primary Mac and "BB" in its collection, both keys point to it.
            foreach (var asset in assets)
            {
                // Check primary MAC
                if (!string.IsNullOrEmpty(asset.Mac) && normalizedMacSet.Contains(asset.Mac))
                {
                    // TryAdd keeps the first asset seen for a MAC, and any later asset with the
                    // same MAC is ignored.
                    resultDict.TryAdd(asset.Mac, asset);
                }
                
                // Check MAC addresses in the collection
                if (asset.AssetMacAddresses != null)
                {
                    foreach (var mac in asset.AssetMacAddresses)
                    {
                        if (normalizedMacSet.Contains(mac.Mac))
                        {
                            resultDict.TryAdd(mac.Mac, asset);
                        }
                    }
                }
            }

            return resultDict;
        }

        /// <summary>
        /// Gets a dictionary of asset unique names to assets.
        /// </summary>
        public Dictionary<string, Asset> GetAssetsByAssetUniques(List<string> assetUniques, IDbContext context)
        {
            // Created first so that every early return hands back the same kind of
            // case-insensitive dictionary.
            var resultDict = new Dictionary<string, Asset>(StringComparer.OrdinalIgnoreCase);

            if (assetUniques is null || assetUniques.Count == 0)
                return resultDict;

            // normalize input and dedupe
            var normalized = assetUniques
                .Where(u => !string.IsNullOrWhiteSpace(u))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

            // A list holding only blank strings ends here with no query.
            if (normalized.Count == 0)
                return resultDict;

            using var mgr = new ContextManager(DbContextFactory, context);

            var assets = GetDbSet(mgr.Context)
                .AsNoTracking()
                .Include(a => a.AssetMacAddresses)
                .Include(a => a.SnmpInfos)
                .Include(a => a.AssetCustom)
                .Include(a => a.Operatingsystems)
                .Where(a => normalized.Contains(a.AssetUnique))
                .ToList();

            foreach (var asset in assets)
            {
                if (!string.IsNullOrEmpty(asset.AssetUnique))
                {
                    // Names that differ only in case collide in this dictionary, and the first
                    // loaded asset keeps the key.
                    resultDict.TryAdd(asset.AssetUnique, asset);
                }
            }

            return resultDict;
        }

        /// <summary>
        /// Gets an asset by UUID.
        /// </summary>
        public Asset GetAssetByUuid(string uuid, IDbContext context)
        {
            if (string.IsNullOrEmpty(uuid))
                return null;

            using var mgr = new ContextManager(DbContextFactory, context);
            
            // Both sides are lowered, so "ABC-1" matches a stored "abc-1"; the first match is
            // returned.
            var normalizedUuid = uuid.ToLowerInvariant();
            
            var asset = GetDbSet(mgr.Context)
                .Include(a => a.AssetMacAddresses)
                .Include(a => a.AssetCustom)
                .FirstOrDefault(a => a.AssetUnique.ToLower() == normalizedUuid);
            
            // Ensure AssetMacAddresses is always initialized (empty list if not found)
            if (asset != null && asset.AssetMacAddresses == null)
            {
                // Callers can enumerate AssetMacAddresses without a null check.
                asset.AssetMacAddresses = [];
            }
            
            return asset;
        }

        /// <summary>
        /// Sets the last performance scan date for an asset.
        /// </summary>
        public void SetLastPerformanceScanDate(int assetId, DateTime scanDateTime, IDbContext context)
        {
            using var mgr = new ContextManager(DbContextFactory, context);

            // ExecuteUpdate sends one UPDATE without loading the entity. An unknown id changes no
            // rows and raises no error.
            GetDbSet(mgr.Context)
                .Where(a => a.Id == assetId)
                .ExecuteUpdate(setters => setters
                    .SetProperty(ap => ap.PerformanceLastScanDate, scanDateTime));
        }

        /// <summary>
        /// Gets an asset by name.
        /// </summary>
        public Asset GetAssetByName(string assetName, IDbContext context)
        {
            // Null or empty input returns null before any database access.
            if (string.IsNullOrEmpty(assetName))
                return null;

            using var mgr = new ContextManager(DbContextFactory, context);
            
            var normalizedName = assetName.ToLowerInvariant();
            
            var asset = GetDbSet(mgr.Context)
                .Include(a => a.AssetMacAddresses)
                .Include(a => a.AssetCustom)
                .FirstOrDefault(a => a.AssetName.ToLower() == normalizedName);
            
            // Null when no asset name matches, ignoring case.
            return asset;
        }
    }
}

/*
 * Reads and writes asset MAC address rows through the inherited repository helpers, and every
 * query runs against the IDbContext the caller passes in. Lookups go from assets to their MACs,
 * from MACs to assets, or check which MACs are already stored. The bulk lookup splits its input
 * into chunks and merges the results case-insensitively. Writes stamp the scan source before
 * adding a row, or hand last-seen marking to the base class.
 */
#nullable disable

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.Utilities.ELinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    [System.CLSCompliant(false)]
    public partial class AssetMacAddressRepository : RepositoryBase<AssetMacAddress>, IAssetMacAddressRepository
    {
        private readonly Utilities.Data.IDB db;

        public AssetMacAddressRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
            db = Infrastructure.DB.Instance;
        }

        public List<AssetMacAddress> GetAllMacAddressesByAssetId(int assetId, IDbContext context)
            => FindBy(id => id.AssetID == assetId, context).ToList();

        public IEnumerable<AssetMacAddress> GetAllMacAddressesByAssetIds(IEnumerable<int> assetIds, IDbContext context)
            => FindBy(id => assetIds.Contains(id.AssetID), context);

        public bool IsMacInUse(string macAddress, IDbContext context) => Any(a => a.Mac == macAddress, context);

        public string[] FilterOnMacsInUse(string[] macAddresses, IDbContext context)
        {
            // Both sides are upper-cased, so the match ignores case, but the stored spelling is
            // returned: input "aa:bb" matching a stored "AA:BB" yields "AA:BB".
            var macs = GetDbSet(context).Where(a
                    => macAddresses.Select(m => m.ToUpper()).Contains(a.Mac.ToUpper()))
                .Select(a => a.Mac).Distinct();
            return [.. macs];
        }

        public List<int> GetAllAssetIdsByMacAddress(string macAddress, IDbContext context)
        {
            // Null or blank input returns an empty list without querying.
            if (string.IsNullOrWhiteSpace(macAddress))
            {
                return [];
            }

            return [.. GetDbSet(context)
                .Where(a => a.Mac == macAddress)
                .Select(a => a.AssetID)
                .Distinct()];
        }

        public Dictionary<string, List<int>> GetAssetIdsByMacAddresses(
            IEnumerable<string> macAddresses, IDbContext context)
        {
            // A null input becomes an empty list, blanks are dropped, and MACs that differ only in
            // case collapse to one.
            var allMacs = macAddresses?.Where(n => !string.IsNullOrWhiteSpace(n))
                .Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            allMacs ??= [];

            if (allMacs.Count == 0)
            {
                return new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            }

            var rows = new List<(string Mac, int AssetId)>();
            // There is one query per chunk from Slice(1000), so each query's Contains list holds
            // one chunk rather than every MAC.
            foreach (var chunk in allMacs.Slice(1000))
            {
                rows.AddRange(GetDbSet(context)
                    .Where(e => chunk.Contains(e.Mac))
                    .Select(e => new { e.Mac, e.AssetID })
                    .ToList()
                    .Select(e => (e.Mac, e.AssetID)));
            }

            // Rows whose Mac values differ only in case land in one group, keyed by the first
            // row's spelling.
            return rows
                .GroupBy(r => r.Mac, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.Select(v => v.AssetId).ToList(), StringComparer.OrdinalIgnoreCase);
        }

        public AssetMacAddress CreateMacAddress(AssetMacAddress assetMacAddress, ScannedBy scannedBy, IDbContext context)
        {
            // This overwrites any bitmask already set on the passed entity before saving.
            assetMacAddress.FoundByLastScanTypeBitmask = scannedBy;
            return AddAndSave(assetMacAddress, context);
        }

        public int GetFirstAssetIdBasedOnMacAddresses(List<string> allMacs, IDbContext context)
        {
            // With no ordering, any matching asset may come back, and 0 is returned when nothing
            // matches.
            int result = GetDbSet(context)
            .Where(e => allMacs.Contains(e.Mac))
            .Select(e => e.AssetID)
            .FirstOrDefault();

            return result;
        }

        public void MarkLastSeenByScanType(IEnumerable<string> macAddresses, ScannedBy scannedBy, bool wasFound, IDbContext dbContext)
        {
            // Arguments pass through unchanged, so null or blank MACs reach the helper as given.
            MarkLastSeenAndCountWrites(macAddresses, scannedBy, wasFound, dbContext);
        }
    }
}

/*
 * Looks up assets by name, IP address, MAC address and serial number. Each method opens a
 * ContextManager scope over the caller's context or one from DbContextFactory, and materializes
 * its results inside that scope. Name, MAC and serial matches compare lowercased values, while IP
 * matches use plain equality. The batch IP lookup groups its results into a dictionary keyed by
 * address.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.DL.Repositories.Base;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories
{
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        public Asset GetAssetAndOsByName(string assetName, IDbContext context = null)
        {
            // A null or empty name returns null without touching the database.
            if (string.IsNullOrEmpty(assetName))
            {
                return null;
            }

            // The search name is lowercased once here and the column is lowercased in the query,
            // so "Server01" matches a stored "SERVER01".
            var lowerCaseAssetName = assetName.ToLowerInvariant();
            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                // The query has no ordering, so if several names differ only by case, which one is
                // returned is not defined.
                return base.GetDbSet(scope.Context)
                    .Include(a => a.AssetMacAddresses)
                    .Include(a => a.AssetCustom)
                    .Include(a => a.Operatingsystems)
                    .FirstOrDefault(x => x.AssetName.ToLower() == lowerCaseAssetName);
            }
        }

        public List<Asset> GetAssetsByIpAddress(string ipAddress, IDbContext context = null)
        {
            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                return base.GetDbSet(scope.Context).Where(a => a.IPAddress == ipAddress).ToList();
            }
        }

        public Dictionary<string, List<Asset>> GetAssetsByIpAddresses(List<string> ipAddresses, IDbContext context = null)
        {
            // A null or empty list returns an empty dictionary with the same comparer, so callers
            // get the same lookup behaviour either way.
            if (ipAddresses == null || ipAddresses.Count == 0)
            {
                return new Dictionary<string, List<Asset>>(StringComparer.OrdinalIgnoreCase);
            }

            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                // The Contains call filters on the whole address list in one query, and the loaded
                // entities are not tracked by the context.
                var assets = base.GetDbSet(scope.Context)
                    .AsNoTracking()
                    .AsSingleQuery()
                    .Include(a => a.AssetCustom)
                    .Where(a => ipAddresses.Contains(a.IPAddress))
                    .ToList();

                // Keys ignore case, so the IPv6 forms "fe80::A" and "fe80::a" share one entry.
                var result = new Dictionary<string, List<Asset>>(StringComparer.OrdinalIgnoreCase);

                foreach (var asset in assets)
                {
                    // An asset is only added when its IP is non-empty, so a null or empty address
                    // never becomes a key.
                    if (!string.IsNullOrEmpty(asset.IPAddress))
                    {
                        if (result.TryGetValue(asset.IPAddress, out var list))
                        {
                            list.Add(asset);
                        }
                        else
                        {
                            result[asset.IPAddress] = new List<Asset> { asset };
                        }
                    }
                }

                return result;
            }
        }

        public IEnumerable<Asset> GetAssetsByIpAndMacAddress(string ipAddress, string mac, IDbContext context = null)
        {
            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                return base.GetDbSet(scope.Context)
                    .Where(a => (a.IPAddress == ipAddress) && (a.Mac.ToLower() == mac.ToLower()))
                    .ToList();
            }
        }

        public IEnumerable<Asset> GetAssetsByMacAddressAndSerial(string mac, string serial, IDbContext context = null)
        {
            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                // An asset matches only if its MAC matches and at least one AssetCustom row has
                // the serial, and Include then loads all of its AssetCustom rows, not just the
                // matching one.
                return base.GetDbSet(scope.Context)
                    .AsSingleQuery()
                    .Include(x => x.AssetCustom)
                    .Where(x => x.AssetCustom.Any(c => c.Serialnumber.ToLower() == serial.ToLower())
                                && (x.Mac.ToLower() == mac.ToLower()))
                    .ToList();
            }
        }

        public IList<Asset> GetAssetsBySerial(string serial, IDbContext context = null)
        {
            // An empty serial returns an empty list rather than querying.
            if (string.IsNullOrEmpty(serial)) return new List<Asset>();

            using (var scope = new ContextManager(base.DbContextFactory, context))
            {
                // A match on either the recorded or the scanned serial number is enough.
                return base.GetDbSet(scope.Context)
                    .AsSingleQuery()
                    .Include(x => x.AssetCustom)
                    .Where(x => x.AssetCustom.Any(c => c.Serialnumber.ToLower() == serial.ToLower()
                                || c.SerialNumberScanned.ToLower() == serial.ToLower()))
                    .ToList();
            }
        }

    }
}

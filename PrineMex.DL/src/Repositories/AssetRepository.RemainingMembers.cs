using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.vCenter;
using PrineMex.IDL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using Microsoft.EntityFrameworkCore;
using IpLocationEntity = PrineMex.Domain.IpLocation.IpLocation;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// The members of IAssetRepository that no other piece of AssetRepository holds.
    /// </summary>
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {
        // The location of assets whose address is in no ip location.
        private const int DefaultLocationId = -1;

        public Asset GetAssetByAssetNameInDomain(string assetName, string domainName, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var query = GetDbSet(contextManager.Context).Where(a => a.AssetName == assetName);
            // The domain narrows the match only when one is given.
            if (!string.IsNullOrEmpty(domainName))
                query = query.Where(a => a.Domain == domainName);
            return query.FirstOrDefault();
        }

        public IList<Asset> GetAssetByAssetUnique(List<string> assetUniques, IDbContext context)
        {
            var assets = new List<Asset>();
            using var contextManager = new ContextManager(DbContextFactory, context);
            foreach (var slice in assetUniques.Slice(500))
            {
                assets.AddRange(GetDbSet(contextManager.Context).Where(a => slice.Contains(a.AssetUnique)));
            }
            return assets;
        }

        public IList<Asset> GetAssetByAssetUniqueForVmWare(List<string> assetUniques, IDbContext context)
        {
            return GetAssetByAssetUnique(assetUniques, context);
        }

        public Asset GetAssetByMacAddress(List<string> allMacs, IDbContext context)
        {
            if (allMacs == null || allMacs.Count == 0)
                return null;

            using var contextManager = new ContextManager(DbContextFactory, context);
            var assets = GetDbSet(contextManager.Context)
                .Where(a => allMacs.Contains(a.Mac) || a.AssetMacAddresses.Any(m => allMacs.Contains(m.Mac)))
                .Take(2)
                .ToList();
            // Addresses shared by more than one asset identify none of them.
            return assets.Count == 1 ? assets[0] : null;
        }

        public void Remove(int id, IDbContext context)
        {
            RemoveBy(a => a.Id == id, context);
        }

        public void Remove(List<Asset> assets, IDbContext context)
        {
            Remove(assets.Select(a => a.Id).ToList(), context);
        }

        public void Remove(List<int> ids, IDbContext context)
        {
            foreach (var slice in ids.Slice(500))
            {
                RemoveBy(a => slice.Contains(a.Id), context);
            }
        }

        public Asset GetHyperVGuestAssetByMac(string mac, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var guests = contextManager.Context.Set<HyperVGuest>();
            return GetDbSet(contextManager.Context)
                .FirstOrDefault(a => a.Mac == mac && guests.Any(g => g.GuestAssetId == a.Id));
        }

        public Asset GetVmwareGuestAssetByMac(string mac, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var guests = contextManager.Context.Set<VirtualMachine>();
            return GetDbSet(contextManager.Context)
                .FirstOrDefault(a => guests.Any(g => g.AssetId == a.Id && g.MacAddress == mac));
        }

        public List<Asset> GetAssetRadarAssetsNotLastSeen(DateTime olderThanDateTime, List<AssetTypes> assetTypes, string scanserver, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(a => a.Scanserver == scanserver
                            && assetTypes.Contains(a.Assettype)
                            && a.LastAssetRadarScan < olderThanDateTime)
                .ToList();
        }

        public int RefreshLastAssetRadarScanFromDevices(string scanserver, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            // The devices this server captured, matched to an asset by any of its MAC addresses.
            var devices = contextManager.Context.Set<AssetRadarDevice>().Where(d => d.ScanServer == scanserver);
            return GetDbSet(contextManager.Context)
                .Where(a => a.Scanserver == scanserver
                            && devices.Any(d => d.MacAddress == a.Mac || a.AssetMacAddresses.Any(m => m.Mac == d.MacAddress)))
                .ExecuteUpdate(s => s.SetProperty(
                    a => a.LastAssetRadarScan,
                    a => devices.Where(d => d.MacAddress == a.Mac || a.AssetMacAddresses.Any(m => m.Mac == d.MacAddress))
                                .Max(d => (DateTime?)d.LastSeen)));
        }

        public IList<Asset> GetAssetsNotYetAddedToRecognition(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var queue = contextManager.Context.Set<SystemRecognitionQueue>();
            return GetDbSet(contextManager.Context)
                .Where(a => !queue.Any(q => q.AssetId == a.Id))
                .ToList();
        }

        public int UpdateAssetLocation(int oldLocationId, int newLocationId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(a => a.LocationID == oldLocationId)
                .ExecuteUpdate(s => s.SetProperty(a => a.LocationID, newLocationId));
        }

        public int UpdateAssetLocation(IpLocationEntity ipLocation, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(a => a.IPNumeric >= ipLocation.StartIp && a.IPNumeric <= ipLocation.EndIp && a.LocationID != ipLocation.Id)
                .ExecuteUpdate(s => s.SetProperty(a => a.LocationID, ipLocation.Id));
        }

        public int ReevaluateAssetLocations(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            var locations = contextManager.Context.Set<IpLocationEntity>();
            // Each asset gets the location whose range holds its address, or the default one.
            return GetDbSet(contextManager.Context)
                .Where(a => a.LocationID != (locations.Where(l => a.IPNumeric >= l.StartIp && a.IPNumeric <= l.EndIp)
                                                      .Select(l => (int?)l.Id).FirstOrDefault() ?? DefaultLocationId))
                .ExecuteUpdate(s => s.SetProperty(
                    a => a.LocationID,
                    a => locations.Where(l => a.IPNumeric >= l.StartIp && a.IPNumeric <= l.EndIp)
                                  .Select(l => (int?)l.Id).FirstOrDefault() ?? DefaultLocationId));
        }

        public List<Asset> GetMonitorAssets(IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return GetDbSet(contextManager.Context)
                .Where(a => a.Assettype == AssetTypes.Monitor)
                .ToList();
        }
    }
}

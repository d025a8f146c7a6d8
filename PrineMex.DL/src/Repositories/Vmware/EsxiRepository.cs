/*
 * Looks up ESXi host records through Entity Framework Core by asset id, host id or hardware
 * identifiers (physical MAC, UUID, serial), and removes them. Each public method wraps the
 * caller's context in a ContextManager that is disposed when the call ends, then runs a private
 * query builder and takes FirstOrDefault. Every query builder goes through IncludeAll, so a
 * returned host comes with its datastores and disks, product info, network devices, and virtual
 * machines with their snapshots and network devices already loaded.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;
using PrineMex.Logging;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Vmware
{
    public partial class EsxiRepository : RepositoryBase<Esxi>, IEsxiRepository
    {
        public EsxiRepository(IDbContextFactory dbContextFactory)
        : base(dbContextFactory)
        {
        }


        /// <summary>
        /// Either identifier is enough to match, so the host found by MAC can differ from the one
        /// found by serial; the first row the database returns wins.
        /// </summary>
        public Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context)
        {
            // Returns null only when both are blank; a blank serial matches no host.
            if (string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(serial))
            {
                return null;
            }
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiByMacAddressAndSerialQuery(macAddress, serial, contextManager.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// MAC, UUID and serial are alternatives, and any one matching selects the host; the result
        /// also has its Asset loaded with custom data and MAC addresses.
        /// </summary>
        public Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial, IDbContext context)
        {
            try
            {
                // Only all three blank returns null; a whitespace but non-null value is still
                // lowercased and compared.
                if (string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(serial) && string.IsNullOrWhiteSpace(uuid))
                {
                    return null;
                }
                using (var contextManager = new ContextManager(DbContextFactory, context))
                {
                    return GetEsxiWithEsxiAssetByMacAddressAndUuidAndSerialQuery(macAddress, uuid, serial, contextManager.Context).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.ESXI_PROCESSING, LogLevel.ERROR,
                             $"GetEsxiByMacAddressAndUuidAndSerial: MacAddress: {macAddress}, Uuid: {uuid}, Serial: {serial} - Exception message: {ex.Message}\r\n\r\n - Exception stacktrace: {ex.StackTrace}");
                // The bare throw rethrows the original exception with its stack trace after
                // logging, so callers still see the failure.
                throw;
            }
        }

        public Esxi GetEsxiByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiByAssetIdQuery(assetId, contextManager.Context).FirstOrDefault();
            }
        }

        public Esxi GetEsxiByEsxiId(int esxiId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiByEsxiIdQuery(esxiId, contextManager.Context).FirstOrDefault();
            }
        }

        public Esxi GetEsxiIncludingAssetsById(int esxiId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiIncludingAssetsByIdQuery(esxiId, contextManager.Context).FirstOrDefault();
            }
        }

        public Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, IDbContext context)
        {
            if (assetId == 0 && esxiId == 0)
            {
                return null;
            }

            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Each single-id branch passes contextManager.Context on, so the nested lookup
                // runs on this same context.
                if (assetId == 0)
                {
                    return GetEsxiByEsxiId(esxiId, contextManager.Context);
                }

                if (esxiId == 0)
                {
                    return GetEsxiByAssetId(assetId, contextManager.Context);
                }

                // With both ids set, a host matching either qualifies; for assetId 5 and esxiId 9,
                // a host with AssetId 5 or one with Id 9 may come back, whichever the database
                // yields first.
                return GetEsxiByAssetIdOrEsxiIdQuery(assetId, esxiId, contextManager.Context).FirstOrDefault();
            }
        }

        public void RemoveEsxi(int esxiId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The cast requires the context to be an EF Core DbContext; any other IDbContext
                // implementation throws InvalidCastException here.
                RemoveEsxi(esxiId, (DbContext)contextManager.Context, false);
            }
        }

        public void RemoveEsxi(Esxi esxi, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Only esxi.Id is passed on; a null esxi throws NullReferenceException here.
                RemoveEsxi(esxi.Id, (DbContext)contextManager.Context, false);
            }
        }

        public void RemoveEsxiIncludingAssets(int esxiId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Same as RemoveEsxi except that the final argument is true.
                RemoveEsxi(esxiId, (DbContext)contextManager.Context, true);
            }
        }

        private IQueryable<Esxi> GetEsxiByAssetIdQuery(int assetId, IDbContext dbContext)
        {
            return IncludeAll(GetDbSet(dbContext).Where(esxi => esxi.AssetId == assetId));
        }

        private IQueryable<Esxi> GetEsxiByEsxiIdQuery(int esxiId, IDbContext dbContext)
        {
            return IncludeAll(GetDbSet(dbContext).Where(esxi => esxi.Id == esxiId));
        }

        private IQueryable<Esxi> GetEsxiIncludingAssetsByIdQuery(int esxiId, IDbContext dbContext)
        {
            // The true flag makes IncludeAll also load the host's Asset and each virtual machine's
            // Asset.
            return IncludeAll(GetDbSet(dbContext).Where(esxi => esxi.Id == esxiId), true);
        }

        private IQueryable<Esxi> GetEsxiByMacAddressAndSerialQuery(string macAddress, string serial, IDbContext dbContext)
        {
            // Only adapters of type Physical count for the MAC match, so a virtual adapter with
            // the same MAC does not select the host.
            return IncludeAll(GetDbSet(dbContext).Where(esxi => esxi.NetworkDevices.Any(net => net.NetworkType == NetworkType.Physical && net.Mac == macAddress) || (!string.IsNullOrWhiteSpace(serial) && esxi.Serial == serial)));
        }

        private IQueryable<Esxi> GetEsxiByAssetIdOrEsxiIdQuery(int assetId, int esxiId, IDbContext dbContext)
        {
            return IncludeAll(GetDbSet(dbContext).Where(esxi => esxi.AssetId == assetId || esxi.Id == esxiId));
        }

        private IQueryable<Esxi> GetEsxiWithEsxiAssetByMacAddressAndUuidAndSerialQuery(string macAddress, string uuid, string serial, IDbContext dbContext)
        {
            // Lowercased here and compared against ToLower() on the columns, so MAC, UUID and
            // serial match regardless of case; a null argument matches no stored value (not even
            // a null one).
            macAddress = macAddress?.ToLowerInvariant();
            uuid = uuid?.ToLowerInvariant();
            serial = serial?.ToLowerInvariant();

            return
                IncludeAll(GetDbSet(dbContext)
                    .Where(esxi => (macAddress != null && esxi.NetworkDevices.Any(net => net.NetworkType == NetworkType.Physical && net.Mac.ToLower() == macAddress))
                        || (uuid != null && esxi.Uuid.ToLower() == uuid) || (serial != null && esxi.Serial.ToLower() == serial)))
                    .Include(e => e.Asset)
                    .ThenInclude(a => a.AssetCustom)
                    .Include(e => e.Asset)
                    .ThenInclude(a => a.AssetMacAddresses);
        }

        /// <summary>
        /// Adds includes to the given query without running it, so callers can still add filters or
        /// further includes before enumerating.
        /// </summary>
        internal static IQueryable<Esxi> IncludeAll(IQueryable<Esxi> query, bool includeAssets = false)
        {
            // VirtualMachines appears twice for the same reason: one path loads Snapshots, the
            // other each virtual machine's NetworkDevices.
            IQueryable<Esxi> result = query
                .Include(e => e.Datastores)
                .ThenInclude(d => d.Disks)
                .Include(e => e.ProductInfo)
                .Include(e => e.NetworkDevices)
                .Include(e => e.VirtualMachines)
                .ThenInclude(v => v.Snapshots)
                .Include(e => e.VirtualMachines)
                .ThenInclude(e => e.NetworkDevices);

            if (includeAssets)
            {
                // By default these Asset navigations stay unloaded; here they are added for the
                // host and for every virtual machine.
                result = result
                        .Include(e => e.Asset)
                        .Include(e => e.VirtualMachines)
                        .ThenInclude(v => v.Asset);
            }

            return result;
        }
    }
}

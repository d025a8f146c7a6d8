using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;
using System.Linq;
using System.Collections.Generic;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.vCenter
{
    public class EsxiRepository : RepositoryBase<Esxi>, IEsxiRepository
    {
        public EsxiRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public Esxi GetEsxiByMacAddressAndSerial(string macAddress, string serial, IDbContext context)
        {
            // The lookup only short-circuits when both macAddress and serial are empty or
            // whitespace. If either one has text, the query runs and matches on either field.
            if (string.IsNullOrEmpty(macAddress) || string.IsNullOrWhiteSpace(macAddress))
            {
                if (string.IsNullOrEmpty(serial) || string.IsNullOrWhiteSpace(serial))
                {
                    return null;
                }
            }

            // ContextManager reuses the passed context when there is one, so the lookup takes part
            // in the caller's transaction.
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetEsxisWithMacAndSerial(macAddress, serial, cm.Context).FirstOrDefault();
            }
        }

        public Esxi GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(string macAddress, string uuid, string serial, IDbContext context)
        {
            // This returns null only when all three identifiers are blank. A single non-blank
            // identifier is enough to run the query.
            if (string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(serial) && string.IsNullOrWhiteSpace(uuid))
            {
                return null;
            }
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerialQuery(macAddress, uuid, serial, cm.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Find an Esxi instance by its assetId (no support for includes)
        /// </summary>
        /// <param name="assetId">The assetId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        public Esxi GetEsxiByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetEsxiByAssetIdQuery(assetId, cm.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Find an Esxi instance by its esxiId (no support for includes)
        /// </summary>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        public Esxi GetEsxiByEsxiId(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetEsxisById(esxiId, cm.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Find an Esxi instance by its esxiId including assets (no support for other includes)
        /// </summary>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        public Esxi GetEsxiIncludingAssetsById(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return GetEsxisIncludingAssetsById(esxiId, cm.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Find an Esxi instance by its assetId and/or esxiId (if assetId = 0, esxiId will be used, if esxiId = 0, assetId will be used, if both are filled in, assetId will be used) (no support for includes)
        /// </summary>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        public Esxi GetEsxiByAssetIdOrEsxiId(int assetId, int esxiId, IDbContext context)
        {
            // Zero means "not given" for both ids. With neither given there is nothing to match,
            // so null is returned without touching the database.
            if (assetId == 0 && esxiId == 0)
            {
                return null;
            }

            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // With only esxiId given, the call goes through GetEsxiByEsxiId so the result
                // matches a direct id lookup.
                if (assetId == 0) //Only esxiId was given, so work with this both in query and if statement
                {
                    return GetEsxiByEsxiId(esxiId, cm.Context); //Use GetEsxiByEsxiId to return the same result
                }
                else if (esxiId == 0) //Only the assetId was given, so work with the both in query and if statement
                {
                    // With only assetId given, the call goes through GetEsxiByAssetId so the
                    // result matches a direct asset lookup.
                    return GetEsxiByAssetId(assetId, cm.Context); //Use GetEsxiByAssetId to return the same result
                }
                // When both ids are given, a row matching either the assetId or the esxiId
                // qualifies. For example, assetId 5 and esxiId 9 can return the host with Id 9
                // even if its AssetId is not 5.
                return GetEsxisByAssetIdOrId(assetId, esxiId, cm.Context).FirstOrDefault(); //Both assetId and esxiId are given
            }
        }

        public void RemoveEsxi(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The full schema include loads the collections that RemoveAllConnectedItemsByEsxi
                // walks.
                var esxi = GetEsxisById(esxiId, cm.Context).FirstOrDefault();
                // An unknown esxiId makes removal a silent no-op.
                if (esxi == null)
                    return;

                RemoveAllConnectedItemsByEsxi(esxi, cm.Context);
            }
        }

        public void RemoveEsxi(Esxi esxi, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The caller's esxi is used as given. Only collections already loaded on it are
                // removed.
                RemoveAllConnectedItemsByEsxi(esxi, cm.Context);
            }
        }

        public void RemoveEsxiIncludingAssets(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The assets are included here because the asset removal that follows reads
                // esxi.Asset and virtualMachine.Asset.
                var esxi = GetEsxisIncludingAssetsById(esxiId, cm.Context).FirstOrDefault();
                // An unknown esxiId makes removal a silent no-op, and no assets are touched.
                if (esxi == null)
                    return;

                RemoveAllConnectedItemsAndAssetsByEsxi(esxi, cm.Context);
            }
        }

        #region Query getters

        /// <summary>
        /// Get an Esxi instance by its assetId (no support for includes).
        /// </summary>
        /// <param name="assetId">The assetId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxiByAssetIdQuery(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return IncludeFullVmwareSchemaToEsxi(GetDbSet(cm.Context).Where(x => x.AssetId == assetId), false);
            }
        }

        /// <summary>
        /// Get an Esxi instance by its esxiId (no support for includes).
        /// </summary>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxisById(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return IncludeFullVmwareSchemaToEsxi(GetDbSet(cm.Context).Where(x => x.Id == esxiId), false);
            }
        }

        /// <summary>
        /// Get an Esxi instance by its esxiId, include all properties that are necessary for the device information page, including the asset.
        /// </summary>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxisIncludingAssetsById(int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return IncludeFullVmwareSchemaToEsxi(GetDbSet(cm.Context).Where(x => x.Id == esxiId), true);
            }
        }

        /// <summary>
        /// Get an Esxi instance by its assetId and/or esxiId (no support for includes)
        /// </summary>
        /// <param name="assetId">The assetId to match in the query.</param>
        /// <param name="esxiId">The esxiId to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxisByAssetIdOrId(int assetId, int esxiId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                return IncludeFullVmwareSchemaToEsxi(GetDbSet(cm.Context).Where(x => x.AssetId == assetId || x.Id == esxiId), false);
            }
        }

        /// <summary>
        /// Get an Esxi instance by it's Mac adress and Serial, include all properties that are necessary for the device information page. 
        /// This query only includes properties on the first layer, not deeper than that and is therefore not used on the device information page because of performance.
        /// </summary>
        /// <param name="macAddress">The macAddress to match in the query.</param>
        /// <param name="serial">The serial to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxisWithMacAndSerial(string macAddress, string serial, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // This matches a host that has an Esxi-type network device with the given MAC, or
                // a host with the given serial. Several hosts can match, and callers take only the
                // first.
                var hasSerial = !string.IsNullOrWhiteSpace(serial);
                var query = GetDbSet(cm.Context).Where(x => (x.NetworkDevices.Any(m => m.NetworkType == VmwareNetworkType.Esxi && m.Mac == macAddress))
                    || (hasSerial && x.Serial == serial));
                return IncludeFullVmwareSchemaToEsxi(query, false);
            }
        }

        /// <summary>
        /// Get an Esxi instance by it's Mac adress, uuid and Serial, include all properties that are necessary for the device information page and the asset.
        /// </summary>
        /// <param name="macAddress">The macAddress to match in the query.</param>
        /// <param name="uuid">The uuid to match in the query.</param>
        /// <param name="serial">The serial to match in the query.</param>
        /// <param name="context">Pass the current dbContext to keep working in the same transaction.</param>
        private IQueryable<Esxi> GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerialQuery(string macAddress, string uuid, string serial, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // A host qualifies if any one of MAC (on an Esxi-type network device), UUID or
                // serial matches. It is an OR, so one matching identifier is enough.
                var hasUuid = !string.IsNullOrWhiteSpace(uuid);
                var hasSerial = !string.IsNullOrWhiteSpace(serial);
                var query = GetDbSet(cm.Context)
                    .Where(x => (x.NetworkDevices.Any(m => m.NetworkType == VmwareNetworkType.Esxi && m.Mac == macAddress)) || (hasUuid && x.Uuid == uuid)
                    || (hasSerial && x.Serial == serial));
                // The asset is included on top of the base schema, which was built with
                // includeAsset false, so only "Asset" itself is added here.
                return IncludeFullVmwareSchemaToEsxi(query, false).IncludeOptimizedByPath("Asset");
            }
        }

        /// <summary>
        /// Map all Includes that are necessary for the device information page of an Esxi.
        /// </summary>
        /// <param name="query">The IQueryable querry to continue working on this common type.</param>
        /// <param name="includeAsset">Set true if the asset needs to be included, set to false to only include the first layer of properties, not deeper.</param>
        private static IQueryable<Esxi> IncludeFullVmwareSchemaToEsxi(IQueryable<Esxi> query, bool includeAsset)
        {
            // Paths are listed parent first. Datastores.Disks.Datastore.Esxi also loads the back
            // references from disks to their datastore and host.
            var esxiQuery = query.IncludeOptimizedByPath("ProductInfo")
                    .IncludeOptimizedByPath("Datastores")
                    .IncludeOptimizedByPath("Datastores.Disks")
                    .IncludeOptimizedByPath("Datastores.Disks.Datastore")
                    .IncludeOptimizedByPath("Datastores.Disks.Datastore.Esxi")
                    .IncludeOptimizedByPath("NetworkDevices")
                    .IncludeOptimizedByPath("VirtualMachines.NetworkDevices")
                    .IncludeOptimizedByPath("VirtualMachines.Snapshots");

            if (includeAsset)
            {
                // The host's asset and the asset of each of its virtual machines.
                esxiQuery = esxiQuery.IncludeOptimizedByPath("Asset").IncludeOptimizedByPath("VirtualMachines.Asset");
            }

            return esxiQuery;
        }

        #endregion

        #region Query actions

        /// <summary>
        /// Deletion walks the host's loaded navigation collections. The host must come from a query
        /// with the full schema included, otherwise unloaded children are not added to the list.
        /// </summary>
        private void RemoveAllConnectedItemsByEsxi(Esxi esxi, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                List<object> itemsToRemove = new List<object>();

                // Items are listed children first: snapshots and guest network devices before
                // their virtual machine, and disks before their datastore. The host itself goes
                // last, so dependent rows precede the rows they reference.
                foreach (var virtualMachine in esxi.VirtualMachines)
                {
                    foreach (var snapshot in virtualMachine.Snapshots)
                    {
                        itemsToRemove.Add(snapshot);
                    }
                    foreach (var vmGuestNetwork in virtualMachine.NetworkDevices)
                    {
                        itemsToRemove.Add(vmGuestNetwork);
                    }

                    itemsToRemove.Add(virtualMachine);
                }
                foreach (var vmInterface in esxi.NetworkDevices)
                {
                    itemsToRemove.Add(vmInterface);
                }

                foreach (var vmDatastore in esxi.Datastores)
                {
                    foreach (var vmDisk in vmDatastore.Disks)
                    {
                        itemsToRemove.Add(vmDisk);
                    }

                    itemsToRemove.Add(vmDatastore);
                }

                // ProductInfo is optional on a host, so it is only queued when present.
                if (esxi.ProductInfo != null)
                {
                    itemsToRemove.Add(esxi.ProductInfo);
                }

                // The host is queued after everything that hangs off it.
                itemsToRemove.Add(esxi);

                //Remove all mapped properties except the asset and asset.virtual machine
                foreach (var item in itemsToRemove)
                {
                    // Each queued item is handed to the context in list order. Nothing is written
                    // until SaveChanges below.
                    cm.Context.Delete(item);
                }

                // A single SaveChanges commits all queued deletes together. The asset and any
                // virtual machine assets are left in place.
                cm.Context.SaveChanges();
            }
            
        }

        /// <summary>
        /// This removes the host with its connected items, then the host's asset and the assets of
        /// its virtual machines.
        /// </summary>
        private void RemoveAllConnectedItemsAndAssetsByEsxi(Esxi esxi, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                List<object> assetsToRemove = new List<object>();

                // Asset references are captured before the connected items are deleted, so they
                // are read while the virtual machines and host are still in memory.
                foreach (var virtualMachine in esxi.VirtualMachines)
                {
                    assetsToRemove.Add(virtualMachine.Asset);
                }
                assetsToRemove.Add(esxi.Asset);

                //Remove all mapped properties
                RemoveAllConnectedItemsByEsxi(esxi, context);

                //Remove the assets if any
                foreach (var asset in assetsToRemove)
                {
                    // Hosts or virtual machines without an asset leave null entries in the list,
                    // and those entries are skipped.
                    if (asset != null)
                    {
                        cm.Context.Delete(asset);
                    }
                }

                // Assets are saved in a second SaveChanges, after the connected items were saved
                // by the call above.
                cm.Context.SaveChanges();
            }
        }

        #endregion

    }
}

/*
 * Deletes stored virtual machines and looks up the assets of stored machines that match a scan,
 * using the DbSet from RepositoryBase. Each public method does its database work inside a
 * ContextManager built from the factory and the caller's context, and reads cm.Context within it.
 * Removal loads one machine together with its asset, snapshots and network devices, then deletes
 * them all in a single SaveChanges.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PrineMex.DL.Repositories.vCenter
{
    public class VirtualMachineRepository : RepositoryBase<VirtualMachine>, IVirtualMachineRepository
    {
        public VirtualMachineRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void RemoveVirtualMachine(int vmId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // If no machine has this Id, the method returns without deleting anything.
                var vm = GetQueryForVm(vmId, cm.Context).FirstOrDefault();
                if (vm == null)
                {
                    return;
                }

                DeleteVirtualMachine(vm, cm.Context);
            }
        }

        public List<Asset> GetVmAssetsByEsxiIdAndVmUniques(int esxiId, List<VirtualMachine> scannedVms, IDbContext context)
        {
            var vms = new List<VirtualMachine>();

            var uniques = scannedVms.Select(v => v.Unique).ToList();
            uniques.RemoveAll(string.IsNullOrWhiteSpace);

            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // An esxiId of 0 means no host filter, so every machine in the table is loaded.
                if (esxiId != 0)
                {
                    vms = GetDbSet(cm.Context)
                        .Where(v => v.HostId == esxiId)
                        .Include(v => v.Asset)
                        .Include(v => v.NetworkDevices)
                        .ToList();
                }
                else
                {
                    vms = GetDbSet(cm.Context)
                        .Include(v => v.Asset)
                        .Include(v => v.NetworkDevices)
                        .ToList();
                }
            }


            var assets = new List<Asset>();

            // If no machines are loaded, the returned list is empty.
            if (vms.Count > 0)
            {
                // Machines with no host contribute their assets regardless of what was scanned.
                var foundStanAlone = vms.Where(v => v.HostId == null).Select(v => v.Asset).ToList();
                assets.AddRange(foundStanAlone);

                /// Vind Assets via ESXI
                if (vms.Count > assets.Count)
                {
                    // This step runs only when some loaded machine has a host. For example, with 3
                    // machines of which 2 have no host, assets holds 2 and 3 > 2. Each scanned
                    // machine is then matched by Unique, and assets already in the list are
                    // skipped.
                    foreach (var s in scannedVms)
                    {
                        var asset = vms.Where(v => v.Unique == s.Unique).Select(v => v.Asset).FirstOrDefault();
                        if (!assets.Contains(asset))
                        {
                            assets.Add(asset);
                        }
                    }
                }
            }

            return assets;
        }

        /// <summary>
        /// Child rows are queued before the asset and the machine, and null entries are skipped.
        /// Snapshots and NetworkDevices must already be loaded, which GetQueryForVm does.
        /// </summary>
        private static void DeleteVirtualMachine(VirtualMachine vm, IDbContext context)
        {
            var items = new List<object>();
            foreach (var snapshot in vm.Snapshots)
            {
                items.Add(snapshot);
            }

            foreach (var nic in vm.NetworkDevices)
            {
                items.Add(nic);
            }

            items.Add(vm.Asset);
            items.Add(vm);

            foreach (var i in items)
            {
                if (i == null) continue;
                context.Delete(i);
            }

            // All queued deletions are committed together in one save.
            context.SaveChanges();
        }

        /// <summary>
        /// Filters by Id and eagerly loads the asset, snapshots and network devices that
        /// DeleteVirtualMachine walks.
        /// </summary>
        private IQueryable<VirtualMachine> GetQueryForVm(int id, IDbContext context)
        {
            return GetDbSet(context)
                .Where(v => v.Id == id)
                .IncludeOptimized(v => v.Asset)
                .IncludeOptimized(v => v.Snapshots)
                .IncludeOptimized(v => v.NetworkDevices);
        }
    }
}

/*
 * Loads VCenter graphs from Entity Framework with many eager include paths and deletes them by
 * walking the loaded graph. Each public method wraps the caller's context in a ContextManager
 * built from the factory, runs a private query builder, and takes FirstOrDefault. Every query
 * builder filters by Id and/or AssetId, then passes the query through OptimizeVCenter to add the
 * include paths. The delete walks read navigation collections such as Datacenters, Hosts and
 * Disks, so they need a VCenter loaded with those paths. A pair of helpers also writes a VCenter
 * to an XML file in the user's Personal folder and reads one back.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.AssetExplorer;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;
using System.Collections.Generic;
using System;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.vCenter
{
    /// <summary>
    /// Repository for VCenter aggregates; the factory is handed to RepositoryBase and read back
    /// through DbContextFactory whenever a ContextManager is created.
    /// </summary>
    public class VcenterRepository : RepositoryBase<VCenter>, IVcenterRepository
    {
        public VcenterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public VCenter GetVCenterByAssetId(int assetId, IDbContext context)
        {
            // The ContextManager is disposed at the end of the using block, so the returned entity
            // is detached from this scope afterwards.
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // Returns null when no VCenter has this AssetId; if several match, the first row
                // the database yields is returned, since no ordering is applied.
                return VCenterByAssetId(assetId, ctx.Context).FirstOrDefault();
            }
        }

        public VCenter GetVCenterById(int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return VcenterWithAllPaths(vCenterId, ctx.Context).FirstOrDefault();
            }
        }

        public VCenter GetVCenterIncludingAssetsById(int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return VCenterIncludingAssets(vCenterId, ctx.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// A row qualifies if either value matches. With assetId 5 belonging to the VCenter with Id
        /// 9 and vCenterId 3, two rows match, and the one returned depends on database order.
        /// </summary>
        public VCenter GetVCenterByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return VcenterWithAllPaths(assetId, vCenterId, ctx.Context).FirstOrDefault();
            }
        }

        /// <summary>
        /// Adds host Asset navigations under both host paths, but not VM assets or the VCenter's
        /// own Asset.
        /// </summary>
        public VCenter GetVCenterWithEsxiAssetsByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                return VCenterAssetsTimeStampByIdOrAssetId(assetId, vCenterId, ctx.Context).FirstOrDefault();
            }
        }

        public void RemoveVCenterIncludingAssets(int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // Loads with removeAssets true, so the Asset navigations read by
                // RemoveVCenterWithAssets are included.
                var vc = VCenterIncludingAssets(vCenterId, ctx.Context).FirstOrDefault();
                // A missing id is not an error; nothing is deleted.
                if (vc == null) return;
                RemoveVCenterWithAssets(vc, ctx.Context);
            }
        }

        public void RemoveVCenter(int vCenterId, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // Loaded without asset includes, so DeleteVCenter removes the inventory rows but
                // adds no Asset entities to its delete list.
                var vc = VcenterWithAllPaths(vCenterId, ctx.Context).FirstOrDefault();
                if (vc == null) return;
                DeleteVCenter(vc, ctx.Context);
            }
        }

        /// <summary>
        /// The caller's entity must already have its navigation collections loaded; a null
        /// collection such as Datacenters makes the foreach in DeleteVCenter throw
        /// NullReferenceException.
        /// </summary>
        public void RemoveVCenter(VCenter vCenter, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                DeleteVCenter(vCenter, ctx.Context);
            }
        }


        public void WriteDataToTextFile(VCenter vCenter)
        {
            // Ensures a "TestFolder54" subfolder exists under the Personal folder; the file below
            // is created in Personal itself.
            Directory.CreateDirectory(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "TestFolder54"));
            // A new GUID forms the file name, so every call creates a new file. The path is joined
            // with a literal backslash.
            using (var fs = File.Create(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + Guid.NewGuid() + ".xml"))
            {
                // The serializer is built from the runtime type of the instance.
                var writer = new XmlSerializer(vCenter.GetType());
                writer.Serialize(fs, vCenter);
                fs.Close();
            }
        }

        /// <summary>
        /// fileName is combined with the Personal folder path, so it must include the ".xml"
        /// extension that WriteDataToTextFile adds. File.OpenRead throws FileNotFoundException if
        /// the file is absent.
        /// </summary>
        public VCenter ReadDataFromTextFile(string fileName)
        {
            using (var fs = File.OpenRead(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\" + fileName))
            {
                var serializer = new XmlSerializer(typeof(VCenter));
                var vCenter = serializer.Deserialize(fs);
                fs.Close();
                // Deserialize returns object; the cast throws InvalidCastException if the XML
                // holds another type.
                return (VCenter) vCenter;
            }
        }

        private IQueryable<VCenter> VCenterByAssetId(int assetId, IDbContext context)
        {
            return OptimizeVCenter(GetDbSet(context).Where(m => m.AssetId == assetId));
        }

        private IQueryable<VCenter> VcenterWithAllPaths(int assetId, int vCenterId, IDbContext context)
        {
            // Same OR predicate as GetVCenterByIdOrAssetId; the pair of ids does not identify a
            // single row by itself.
            return OptimizeVCenter(GetDbSet(context).Where(m => m.AssetId == assetId || m.Id == vCenterId));

        }

        private IQueryable<VCenter> VCenterAssetsTimeStampByIdOrAssetId(int assetId, int vCenterId, IDbContext context)
        {
            // Applies the standard include set first, then appends the host asset paths.
            return OptimizeVCenter(GetDbSet(context).Where(m => m.AssetId == assetId || m.Id == vCenterId))
                .IncludeOptimizedByPath("Datacenters.Hosts.Asset")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Asset");

        }

        private IQueryable<VCenter> VCenterIncludingAssets(int vCenterId, IDbContext context)
        {
            // Passing true adds the Asset paths needed for deletion with assets.
            return OptimizeVCenter(GetDbSet(context).Where(m => m.Id == vCenterId), true);
        }

        private IQueryable<VCenter> VcenterWithAllPaths(int vCenterId, IDbContext context)
        {
            return OptimizeVCenter(GetDbSet(context).Where(m => m.Id == vCenterId));
        }

        /// <summary>
        /// IncludeOptimizedByPath is a Z.EntityFramework.Plus extension that eager-loads each
        /// dotted navigation path. Hosts appear under Datacenters.Hosts and
        /// Datacenters.HostClusters.Hosts, so both branches are listed.
        /// </summary>
        private static IQueryable<VCenter> OptimizeVCenter(IQueryable<VCenter> queryable, bool removeAssets = false)
        {
            IQueryable<VCenter> query = queryable.IncludeOptimizedByPath("Datacenters")
                .IncludeOptimizedByPath("Datacenters.Hosts")
                .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines")
                .IncludeOptimizedByPath("Datacenters.Hosts.NetworkDevices")
                .IncludeOptimizedByPath("Datacenters.Hosts.Datastores")
                .IncludeOptimizedByPath("Datacenters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.HostClusters")
                .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts")
                .IncludeOptimizedByPath(
                    "Datacenters.HostClusters.Hosts.VirtualMachines")
                .IncludeOptimizedByPath(
                    "Datacenters.HostClusters.Hosts.NetworkDevices")
                .IncludeOptimizedByPath(
                    "Datacenters.HostClusters.Hosts.Datastores")
                .IncludeOptimizedByPath(
                    "Datacenters.HostClusters.Hosts.ProductInfo")
                .IncludeOptimizedByPath("Datacenters.Datastores")
                .IncludeOptimizedByPath("Datacenters.Datastores.Disks")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters")
                .IncludeOptimizedByPath("Datacenters.DatastoreClusters.Datastores")
                .IncludeOptimizedByPath(
                    "Datacenters.DatastoreClusters.Datastores.Disks")
                .IncludeOptimizedByPath(
                    "Datacenters.DatastoreClusters.DatastoreClusterStorageDrs.PodStorageDrsEntries")
                .IncludeOptimizedByPath(
                    "Datacenters.DatastoreClusters.DatastoreClusterDrsPodConfigRules")
                .IncludeOptimizedByPath(
                    "Datacenters.DatastoreClusters.DatastoreClusterDrsVmOverrides")
                .IncludeOptimizedByPath(
                    "Datacenters.DatastoreClusters.DatastoreClusterDrsVmOverrides.VirtualMachines")
                .IncludeOptimizedByPath("ProductInfo");

            // Asset navigations are loaded only for the delete-with-assets path. Host and VM assets
            // are included under both Datacenters.Hosts and HostClusters.Hosts.
            if (removeAssets)
            {
                query = query.IncludeOptimizedByPath("Asset")
                    .IncludeOptimizedByPath("Datacenters.Hosts.Asset")
                    .IncludeOptimizedByPath("Datacenters.Hosts.VirtualMachines.Asset")
                    .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.Asset")
                    .IncludeOptimizedByPath("Datacenters.HostClusters.Hosts.VirtualMachines.Asset");

            }

            // The query is returned unexecuted; the caller's FirstOrDefault runs it.
            return query;

        }


        /// <summary>
        /// Builds a flat list of entities to delete, always adding children before their parent.
        /// For each datacenter the order is: clustered hosts with their VMs, NICs and datastores,
        /// then the host cluster; standalone hosts; datastore clusters with their rules, VM
        /// overrides, host-less datastores, Storage DRS entry and the cluster itself; remaining
        /// datacenter datastores; then the datacenter. ProductInfo and the VCenter come last.
        /// </summary>
        private void DeleteVCenter(VCenter vCenter, IDbContext context)
        {

            var objectList = new List<object> {};
            
            foreach (var datacenter in vCenter.Datacenters)
            {
                foreach (var cluster in datacenter.HostClusters)
                {
                    // FindEsxi appends to the same list and returns it, so reassigning keeps the
                    // same instance.
                    objectList = FindEsxi(cluster.Hosts, objectList);
                    objectList.Add(cluster);
                }

                objectList = FindEsxi(datacenter.Hosts, objectList);
                foreach (var cluster in datacenter.DatastoreClusters)
                {
                    foreach (var rule in cluster.DatastoreClusterDrsPodConfigRules)
                    {
                        objectList.Add(rule);
                    }
                    foreach (var vm in cluster.DatastoreClusterDrsVmOverrides)
                    {
                        foreach (var m in vm.VirtualMachines)
                        {
                            // Each VM's foreign key to the override is cleared on the tracked
                            // entity before the override is queued for deletion.
                            m.DatastoreClusterDrsVmOverrideId = null;
                        }
                        objectList.Add(vm);
                    }
                    foreach (var ds in cluster.Datastores)
                    {
                        // Only datastores with no Host are collected here. Datastores reached
                        // through a host are collected in FindEsxi, and datacenter.Datastores
                        // below is added regardless of Host, so one datastore can be reached by
                        // more than one path.
                        if (ds.Host == null) objectList = FindDatastore(ds, objectList);
                    }
                    objectList.Add(cluster.DatastoreClusterStorageDrs);
                    objectList.Add(cluster);
                }
                objectList = FindDatastore(datacenter.Datastores, objectList);
                objectList.Add(datacenter);
            }
            objectList.Add(vCenter.ProductInfo);
            objectList.Add(vCenter);
            // Wraps the context passed in; from the RemoveVCenter overloads this is the same
            // context the graph was loaded on.
            using (var ctxMgr = new ContextManager(DbContextFactory, context))
            {
                foreach (var o in objectList)
                {
                    // Optional references such as ProductInfo, DatastoreClusterStorageDrs and
                    // Asset may be null and are skipped.
                    if (o == null) continue;
                    ctxMgr.Context.Delete(o);
                }

                // All queued deletes are written in one SaveChanges call, after the whole list has
                // been passed to Delete.
                ctxMgr.Context.SaveChanges();
            }
        }

        /// <summary>
        /// Same walk and order as DeleteVCenter, but also queues the Asset of every VM and host,
        /// and of the VCenter itself. This needs the Asset includes that VCenterIncludingAssets
        /// adds.
        /// </summary>
        private void RemoveVCenterWithAssets(VCenter vCenter, IDbContext context)
        {

            var objectList = new List<object>() { };

            foreach (var datacenter in vCenter.Datacenters)
            {
                foreach (var cluster in datacenter.HostClusters)
                {
                    objectList = FindEsxiWithAssets(cluster.Hosts, objectList);
                    objectList.Add(cluster);
                }

                objectList = FindEsxiWithAssets(datacenter.Hosts, objectList);
                foreach (var cluster in datacenter.DatastoreClusters)
                {
                    foreach (var rule in cluster.DatastoreClusterDrsPodConfigRules)
                    {
                        objectList.Add(rule);
                    }
                    foreach (var vm in cluster.DatastoreClusterDrsVmOverrides)
                    {
                        foreach (var m in vm.VirtualMachines)
                        {
                            m.DatastoreClusterDrsVmOverrideId = null;
                        }
                        objectList.Add(vm);
                    }
                    foreach (var ds in cluster.Datastores)
                    {
                        if (ds.Host == null) objectList = FindDatastore(ds, objectList);
                    }
                    objectList.Add(cluster.DatastoreClusterStorageDrs);
                    objectList.Add(cluster);
                }
                objectList = FindDatastore(datacenter.Datastores, objectList);
                objectList.Add(datacenter);
            }
            objectList.Add(vCenter.ProductInfo);
            // Queued after ProductInfo and before the VCenter entity itself.
            objectList.Add(vCenter.Asset);
            objectList.Add(vCenter);
            using (var ctxMgr = new ContextManager(DbContextFactory, context))
            {
                foreach (var o in objectList)
                {
                    if (o == null) continue;
                    ctxMgr.Context.Delete(o);
                }

                ctxMgr.Context.SaveChanges();
            }
        }

        /// <summary>
        /// For each host, queues its VMs (with snapshots and NICs), then its network devices, its
        /// datastores with their disks, its ProductInfo, and finally the host.
        /// </summary>
        private static List<object> FindEsxi(List<Esxi> esxiList, List<object> objectList)
        {
            foreach (var esxi in esxiList)
            {
                objectList = FindVirtualMachine(esxi.VirtualMachines, objectList);
                foreach (var d in esxi.NetworkDevices)
                {
                    objectList.Add(d);
                }
                objectList = FindDatastore(esxi.Datastores, objectList);
                objectList.Add(esxi.ProductInfo);
                objectList.Add(esxi);
            }

            return objectList;
        }

        /// <summary>
        /// Same order as FindEsxi, with the host's Asset queued just before the host.
        /// </summary>
        private static List<object> FindEsxiWithAssets(List<Esxi> esxiList, List<object> objectList)
        {
            foreach (var esxi in esxiList)
            {
                objectList = FindVirtualMachineWithAssets(esxi.VirtualMachines, objectList);
                foreach (var d in esxi.NetworkDevices)
                {
                    objectList.Add(d);
                }
                objectList = FindDatastore(esxi.Datastores, objectList);
                objectList.Add(esxi.ProductInfo);
                objectList.Add(esxi.Asset);
                objectList.Add(esxi);
            }

            return objectList;
        }

        /// <summary>
        /// Queues each datastore's disks before the datastore; an empty list leaves objectList
        /// unchanged.
        /// </summary>
        private static List<object> FindDatastore(List<Datastore> datastores, List<object> objectList)
        {
            foreach (var ds in datastores)
            {
                foreach (var d in ds.Disks)
                {
                    objectList.Add(d);
                }
                objectList.Add(ds);
            }
            return objectList;
        }

        /// <summary>
        /// Single-datastore overload used for the host-less datastores of a datastore cluster.
        /// </summary>
        private static List<object> FindDatastore(Datastore datastore, List<object> objectList)
        {
            foreach (var d in datastore.Disks)
            {
                objectList.Add(d);
            }
            objectList.Add(datastore);

            return objectList;
        }


        /// <summary>
        /// For each VM, queues its snapshots and network devices before the VM itself.
        /// </summary>
        private static List<object> FindVirtualMachine(List<VirtualMachine> virtualMachines, List<object> objectList)
        {
            foreach (var esxiVm in virtualMachines)
            {

                foreach (var shot in esxiVm.Snapshots)
                {
                    objectList.Add(shot);
                }

                foreach (var n in esxiVm.NetworkDevices)
                {
                    objectList.Add(n);
                }

                objectList.Add(esxiVm);
            }

            return objectList;
        }

        /// <summary>
        /// Same as FindVirtualMachine, with the VM's Asset queued just before the VM.
        /// </summary>
        private static List<object> FindVirtualMachineWithAssets(List<VirtualMachine> virtualMachines, List<object> objectList)
        {
            foreach (var esxiVm in virtualMachines)
            {

                foreach (var shot in esxiVm.Snapshots)
                {
                    objectList.Add(shot);
                }

                foreach (var n in esxiVm.NetworkDevices)
                {
                    objectList.Add(n);
                }
                objectList.Add(esxiVm.Asset);
                objectList.Add(esxiVm);
            }

            return objectList;
        }
    }
}

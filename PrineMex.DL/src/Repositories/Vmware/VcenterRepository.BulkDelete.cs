using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Vmware
{
    public partial class VcenterRepository : RepositoryBase<VCenter>, IVcenterRepository
    {
        /// <summary>
        /// Deletes the vCenter and everything under it in the database at once, children first,
        /// then takes those rows out of the context; with includingAssets the vCenter's, hosts' and
        /// guests' assets go too. Virtual machines left elsewhere lose their link to a deleted DRS
        /// override.
        /// </summary>
        private static void RemoveVCenterHierarchy(int vCenterId, DbContext context, bool includingAssets)
        {
            var datacenterIds = context.Set<DataCenter>().Where(d => d.VcenterId == vCenterId).Select(d => d.Id).ToList();
            var esxiClusterIds = context.Set<EsxiCluster>().Where(c => datacenterIds.Contains(c.DatacenterId)).Select(c => c.Id).ToList();
            var esxiIds = context.Set<Esxi>()
                .Where(e => (e.DatacenterId.HasValue && datacenterIds.Contains(e.DatacenterId.Value))
                            || (e.EsxiClusterId.HasValue && esxiClusterIds.Contains(e.EsxiClusterId.Value)))
                .Select(e => e.Id).ToList();
            var datastoreClusterIds = context.Set<DatastoreCluster>().Where(c => datacenterIds.Contains(c.DatacenterId)).Select(c => c.Id).ToList();
            var overrideIds = context.Set<DatastoreClusterDrsVmOverride>().Where(o => datastoreClusterIds.Contains(o.DatastoreClusterId)).Select(o => o.Id).ToList();

            var assetIds = new List<int>();
            if (includingAssets)
            {
                assetIds = EsxiRepository.AssetIdsOfHosts(esxiIds, context);
                assetIds.AddRange(context.Set<VCenter>().Where(v => v.Id == vCenterId).Select(v => v.AssetId));
            }

            var (vmIds, datastoreIds) = EsxiRepository.DeleteEsxiSubtree(esxiIds, context);
            // Datastores of the datacenters that hang under no host.
            var datacenterDatastoreIds = context.Set<Datastore>()
                .Where(d => d.DatacenterId.HasValue && datacenterIds.Contains(d.DatacenterId.Value)).Select(d => d.Id).ToList();
            context.Set<VmwareDisk>().Where(d => datacenterDatastoreIds.Contains(d.DatastoreId)).ExecuteDelete();
            context.Set<Datastore>().Where(d => datacenterDatastoreIds.Contains(d.Id)).ExecuteDelete();
            datastoreIds.AddRange(datacenterDatastoreIds);

            context.Set<VirtualMachine>()
                .Where(v => v.DatastoreClusterDrsVmOverrideId.HasValue && overrideIds.Contains(v.DatastoreClusterDrsVmOverrideId.Value))
                .ExecuteUpdate(s => s.SetProperty(v => v.DatastoreClusterDrsVmOverrideId, (int?)null));
            context.Set<DatastoreClusterDrsVmOverride>().Where(o => overrideIds.Contains(o.Id)).ExecuteDelete();
            context.Set<DatastoreClusterDrsPodConfigRule>().Where(r => datastoreClusterIds.Contains(r.DatastoreClusterId)).ExecuteDelete();
            if (datastoreClusterIds.Count > 0)
            {
                // A cluster and its storage DRS settings share one row (DatastoreClusterStorageDrsMap splits the table),
                // which EF can't delete in bulk: they are removed through the context.
                context.Set<DatastoreClusterStorageDrs>().RemoveRange(context.Set<DatastoreClusterStorageDrs>().Where(s => datastoreClusterIds.Contains(s.Id)).ToList());
                context.Set<DatastoreCluster>().RemoveRange(context.Set<DatastoreCluster>().Where(c => datastoreClusterIds.Contains(c.Id)).ToList());
                context.SaveChanges();
            }
            context.Set<EsxiCluster>().Where(c => esxiClusterIds.Contains(c.Id)).ExecuteDelete();
            context.Set<DataCenter>().Where(d => datacenterIds.Contains(d.Id)).ExecuteDelete();
            context.Set<VmwareProductInfo>().Where(p => p.VCenter.Id == vCenterId).ExecuteDelete();
            context.Set<VCenter>().Where(v => v.Id == vCenterId).ExecuteDelete();
            EsxiRepository.DeleteAssets(assetIds, context);

            DetachVCenterHierarchy(context, new DeletedVCenterIds
            {
                VCenterId = vCenterId,
                DatacenterIds = datacenterIds,
                EsxiClusterIds = esxiClusterIds,
                EsxiIds = esxiIds,
                VmIds = vmIds,
                DatastoreIds = datastoreIds,
                DatastoreClusterIds = datastoreClusterIds,
                ClearedDrsVmOverrideIds = overrideIds,
                AssetIds = assetIds
            });
        }
    }
}

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.IDL.Vmware;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Vmware
{
    public partial class EsxiRepository : RepositoryBase<Esxi>, IEsxiRepository
    {
        /// <summary>
        /// Deletes the host and everything under it in the database at once, then takes those rows
        /// out of the context; with includeAssets the host's and its guests' assets go too.
        /// </summary>
        private static void RemoveEsxi(int esxiId, DbContext context, bool includeAssets)
        {
            var esxiIds = new List<int> { esxiId };
            var assetIds = includeAssets ? AssetIdsOfHosts(esxiIds, context) : new List<int>();
            var (vmIds, datastoreIds) = DeleteEsxiSubtree(esxiIds, context);
            DeleteAssets(assetIds, context);
            VmwareTrackerCleanup.DetachEsxiHierarchy(context, esxiId, vmIds, datastoreIds, assetIds);
        }

        /// <summary>
        /// The assets of the hosts and of the virtual machines on them.
        /// </summary>
        internal static List<int> AssetIdsOfHosts(List<int> esxiIds, DbContext context)
        {
            return context.Set<Esxi>().Where(e => esxiIds.Contains(e.Id)).Select(e => e.AssetId)
                .Concat(context.Set<VirtualMachine>().Where(v => v.HostId.HasValue && esxiIds.Contains(v.HostId.Value)).Select(v => v.AssetId))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Deletes the hosts with their virtual machines (snapshots, network cards), datastores
        /// (disks), networks and product info, children first; returns the ids of the machines and datastores.
        /// </summary>
        internal static (List<int> VmIds, List<int> DatastoreIds) DeleteEsxiSubtree(List<int> esxiIds, DbContext context)
        {
            var vmIds = context.Set<VirtualMachine>().Where(v => v.HostId.HasValue && esxiIds.Contains(v.HostId.Value)).Select(v => v.Id).ToList();
            var datastoreIds = context.Set<Datastore>().Where(d => d.HostId.HasValue && esxiIds.Contains(d.HostId.Value)).Select(d => d.Id).ToList();

            context.Set<Snapshot>().Where(s => vmIds.Contains(s.GuestId)).ExecuteDelete();
            context.Set<VmwareGuestNetwork>().Where(n => vmIds.Contains(n.VirtualMachineId)).ExecuteDelete();
            context.Set<VirtualMachine>().Where(v => vmIds.Contains(v.Id)).ExecuteDelete();
            context.Set<VmwareDisk>().Where(d => datastoreIds.Contains(d.DatastoreId)).ExecuteDelete();
            context.Set<Datastore>().Where(d => datastoreIds.Contains(d.Id)).ExecuteDelete();
            context.Set<VmwareNetwork>().Where(n => esxiIds.Contains(n.HostId)).ExecuteDelete();
            context.Set<VmwareProductInfo>().Where(p => esxiIds.Contains(p.Esxi.Id)).ExecuteDelete();
            context.Set<Esxi>().Where(e => esxiIds.Contains(e.Id)).ExecuteDelete();
            return (vmIds, datastoreIds);
        }

        internal static void DeleteAssets(List<int> assetIds, DbContext context)
        {
            if (assetIds.Count > 0)
                context.Set<Asset>().Where(a => assetIds.Contains(a.Id)).ExecuteDelete();
        }
    }
}

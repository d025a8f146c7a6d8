/*
 * Builds the vCenter infrastructure tree for the VMware widget. It loads every vCenter from one
 * shared VmwareRepository, then walks each one's data centers, host clusters, datastore clusters
 * and standalone hosts, filling each level through the three sub-controllers or the repository
 * itself. Four flags decide which branches are queried, and a branch that is switched off gets an
 * empty list instead of a query, so consumers always meet a collection at that level. The
 * remaining methods pass vCenter-level lookups straight to the repository.
 */
using LS.DAL;
using LS.Models.vCenter;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.Controllers.vCenter
{
    public class VCenterController
    {
        private readonly VCenterDataCenterController _vCenterDataCenterController;
        private readonly VCenterHostClusterController _vCenterHostClusterController;
        private readonly VCenterHostController _vCenterHostController;
        private readonly VmwareRepository _vmwareRepository;

        public VCenterController(VmwareRepository vmwareRepository)
        {
            // A null repository fails here with ArgumentException naming the parameter, before any
            // sub-controller is built.
            _vmwareRepository = vmwareRepository ?? throw new System.ArgumentException("vmwareRepository");
            // Every sub-controller receives the same repository instance, so all tree queries go
            // through one data access object.
            _vCenterDataCenterController = new VCenterDataCenterController(vmwareRepository);
            _vCenterHostClusterController = new VCenterHostClusterController(vmwareRepository);
            _vCenterHostController = new VCenterHostController(vmwareRepository);
        }

        /// <summary>
        /// Returns a list of vcenters with infrastructure tree for vmware widget.
        /// </summary>
        public List<VCenter> GetVCentersForWidget(bool showhosts, bool showguests, bool shownetworks, bool showstorages)
        {
            // Each returned vCenter object is filled in place. Its product info and data centers
            // are loaded once per vCenter, whatever the flags say.
            var assets = _vmwareRepository.GetAllVcenters();

            foreach (var asset in assets)
            {
                asset.ProductInfo = _vmwareRepository.GetCenterProductInfoByVCenterId(asset.Id);
                // Called with full left at false.
                asset.Datacenters = GetDataCentersByVCenterId(asset.Id);

                foreach (var datacenter in asset.Datacenters)
                {
                    //Hosts clusters
                    datacenter.HostClusters = _vCenterDataCenterController.GetHostClustersByDataCenterId(datacenter.DatacenterID);
                    // Cluster hosts are queried only when showhosts is set. Each host's networks,
                    // guests and datastores then follow their own flags, so with showhosts false
                    // the other three flags have no effect on clusters.
                    foreach (var cluster in datacenter.HostClusters)
                    {
                        if (showhosts)
                        {
                            cluster.Hosts = _vCenterHostClusterController.GetHostsByHostClusterId(cluster.EsxiClusterID);
                            // This per-host block is repeated for standalone hosts below; a change
                            // to one copy must be made in the other.
                            foreach (var host in cluster.Hosts)
                            {
                                if (shownetworks)
                                {
                                    host.Networks = _vCenterHostController.GetNetworksByHostId(host.Id);
                                }
                                else
                                {
                                    host.Networks = new List<VmwareNetwork>();
                                }
                                if (showguests)
                                {
                                    host.VirtualMachines = _vCenterHostController.GetGuestsByHostId(host.Id);
                                }
                                else
                                {
                                    host.VirtualMachines = new List<VirtualMachine>();
                                }
                                if (showstorages)
                                {
                                    host.Datastores = _vCenterHostController.GetDatastoresByHostId(host.Id);
                                }
                                else
                                {
                                    host.Datastores = new List<Datastore>();
                                }

                            }
                        }
                        else
                        {
                            cluster.Hosts = new List<Esxi>();
                        }
                    }
                    //Datastore clusters
                    datacenter.DatastoreClusters = _vmwareRepository.GetDatastoreClustersByDataCenterId(datacenter.DatacenterID);
                    // Datastore clusters are always loaded. Only their member datastores depend on
                    // showstorages.
                    foreach (var cluster in datacenter.DatastoreClusters)
                    {
                        if (showstorages)
                        {
                            cluster.Datastores = _vmwareRepository.GetDatastoresByDatastoreClusterId(cluster.DatastoreClusterID);
                        }
                        else
                        {
                            cluster.Datastores = new List<Datastore>();
                        }
                    }
                    //Hosts
                    if (showhosts)
                    {
                        // Called with includeClusterHosts left at false.
                        datacenter.Hosts = _vCenterDataCenterController.GetHostsByDataCenterId(datacenter.DatacenterID);
                        foreach (var host in datacenter.Hosts)
                        {
                            if (shownetworks)
                            {
                                host.Networks = _vCenterHostController.GetNetworksByHostId(host.Id);
                            }
                            else
                            {
                                host.Networks = new List<VmwareNetwork>();
                            }
                            if (showguests)
                            {
                                host.VirtualMachines = _vCenterHostController.GetGuestsByHostId(host.Id);
                            }
                            else
                            {
                                host.VirtualMachines = new List<VirtualMachine>();
                            }
                            if (showstorages)
                            {
                                host.Datastores = _vCenterHostController.GetDatastoresByHostId(host.Id);
                            }
                            else
                            {
                                host.Datastores = new List<Datastore>();
                            }

                        }
                    }
                    else
                    {
                        datacenter.Hosts = new List<Esxi>();
                    }
                    //Datastores
                    if (showstorages)
                    {
                        // Called with includeClusterStores left at false.
                        datacenter.Datastores = _vCenterDataCenterController.GetDatastoresByDataCenterId(datacenter.DatacenterID);
                    }
                    else
                    {
                        datacenter.Datastores = new List<Datastore>();
                    }
                }
            }
            // Sorts by product name. A vCenter with no product info sorts by a null key, which the
            // default string ordering puts first: names "B", null and "A" come out as null, "A",
            // "B". OrderBy is stable, so equal names keep repository order.
            return assets.OrderBy(x => x.ProductInfo?.Name).ToList();
        }

        public VmwareProductInfo GetCenterProductInfoByAssetId(int assetId)
        {
            return _vmwareRepository.GetCenterProductInfoByAssetId(assetId);
        }

        public List<DataCenter> GetDataCentersByVCenterId(int vcenterId, bool full = false)
        {
            return _vmwareRepository.GetDataCentersByVCenterId(vcenterId, full);
        }

        public List<EsxiCluster> GetHostClustersByVCenterId(int vcenterId)
        {
            return _vmwareRepository.GetHostClustersByVCenterId(vcenterId);
        }

        public List<DatastoreCluster> GetDatastoreClustersByVCenterId(int vcenterId)
        {
            return _vmwareRepository.GetDatastoreClustersByVCenterId(vcenterId);
        }

        public List<Esxi> GetHostsByVCenterId(int vcenterId)
        {
            return _vmwareRepository.GetHostsByVCenterId(vcenterId);
        }

        public List<Datastore> GetDatastoresByVCenterId(int vcenterId)
        {
            return _vmwareRepository.GetDatastoresByVCenterId(vcenterId);
        }
        
        /// <summary>
        /// Unlike the typed list lookups, this one returns a raw DataTable from the repository.
        /// </summary>
        public DataTable GetNetworksByVCentertId(int vcenterId)
        {
            return _vmwareRepository.GetNetworksByVCentertId(vcenterId);
        }

        /// <summary>
        /// The same repository query is also exposed by VCenterHostController.
        /// </summary>
        public DataTable GetDuplicateDataStoreIdAssetIdCombination()
        {
            return _vmwareRepository.GetDuplicateDataStoreIdAssetIdCombination();
        }

    }
}

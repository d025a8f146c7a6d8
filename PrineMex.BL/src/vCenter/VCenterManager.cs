/*
 * Synchronises a scanned vCenter inventory with the database. Scan only forwards to the vCenter
 * client. SaveOrUpdateData takes the scanned tree of datacenters, hosts and VMs, plus a
 * caller-owned context. It snapshots assets and network devices from the stored vCenter, deletes
 * that record, and rebuilds every host's asset through AddOrUpdateEsxiData, which passes each VM
 * to the VM manager. Hosts that are skipped there are pruned from the tree before it is saved. The
 * manager itself holds only injected services, repositories and a logging flag set once at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.DL;
using PrineMex.IBL.vCenter;
using PrineMex.IDL;
using PrineMex.IDl;
using PrineMex.IDL.Toolkit;
using PrineMex.IDL.vCenter;
using PrineMex.ISA;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using log4net;

namespace PrineMex.BL.vCenter
{
    public class VCenterManager : IVCenterManager
    {
        private readonly IScanConfig scanConfig;
        private readonly ITsysIpLocations tsysIpLocations;
        private readonly IDbContextFactory dbContextFactory;
        private readonly IVCenterClient vCenterClient;
        private readonly IVcenterRepository vCenterRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IEsxiRepository esxiRepository;
        private readonly IAssetGroupRepository assetGroupRepository;
        private readonly IDatacenterRepository datacenterRepository;
        private readonly IVirtualMachineManager vmManager;
        private readonly IAssetMacAddressRepository assetMacAddressRepository;
        private readonly IAssetErrorRepository assetErrorRepository;
        private readonly IAssetCustomRepository assetCustomRepository;
        private readonly ILog _logger;
        private readonly bool _shouldBeLogged;

        /// <summary>
        /// Each injected dependency is null-checked and throws ArgumentNullException at once. The
        /// repositories are not injected; they come from RepositoryBuilder, so tests cannot replace
        /// them through this constructor.
        /// </summary>
        public VCenterManager(IScanConfig scanConfig, ITsysIpLocations tsysIpLocations, IDbContextFactory dbContextFactory, IVirtualMachineManager vmManager, IVCenterClient vCenterClient)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            this.tsysIpLocations = tsysIpLocations ?? throw new ArgumentNullException("tsysIpLocations");
            this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException("dbContextFactory");
            this.vmManager = vmManager ?? throw new ArgumentNullException("vmManager");
            this.vCenterClient = vCenterClient ?? throw new ArgumentNullException("vCenterClient");

            _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // The flag is read once here, so a logging setting changed later has no effect on an
            // existing instance. Every debug call made through LogDebug checks it.
            _shouldBeLogged = Logging.ShouldBeLogged(LogSection.ESXiClient, LogLevel.DATA);

            vCenterRepository = RepositoryBuilder.GetRepository<IVcenterRepository>();
            assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
            esxiRepository = RepositoryBuilder.GetRepository<IEsxiRepository>();
            assetGroupRepository = RepositoryBuilder.GetRepository<IAssetGroupRepository>();
            datacenterRepository = RepositoryBuilder.GetRepository<IDatacenterRepository>();
            assetMacAddressRepository = RepositoryBuilder.GetRepository<IAssetMacAddressRepository>();
            assetErrorRepository = RepositoryBuilder.GetRepository<IAssetErrorRepository>();
            assetCustomRepository = RepositoryBuilder.GetRepository<IAssetCustomRepository>();
        }

        /// <summary>
        /// Scans the VMware vCenter server using the provided credentials and IP address. 
        /// </summary>
        /// <param name="username">The username for authentication.</param>
        /// <param name="password">The password for authentication.</param>
        /// <param name="ipAddress">The IP address of the VMware vCenter host.</param>
        /// <returns>The scanned <see cref="VCenter"/> object.</returns>
        public VCenter Scan(string username, string password, string ipAddress)
        {
            LogDebug($"Start to scan {username} vcenter host.");
            // Pure pass-through: no context or repository is touched, and the result is not stored
            // until SaveOrUpdateData is called with it.
            return vCenterClient.ScanVCenter(username, password, ipAddress);
        }

        /// <summary>
        /// Needs an open context from the caller and returns the Id of the saved vCenter. Order
        /// matters: the stored record is read and deleted before the hosts are processed, and the
        /// tree is pruned before the two saves at the end.
        /// </summary>
        public int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext)
        {
            // Builds a log suffix only. For example, a FullName of "X" gives " [X]", and a missing
            // ProductInfo or a blank name gives an empty string.
            string vCenterVersion = vCenter.ProductInfo is not null && !string.IsNullOrWhiteSpace(vCenter.ProductInfo.FullName)
                ? $" [{vCenter.ProductInfo.FullName}]"
                : string.Empty;

            this.LogDebug($"Retrieving current date, ESXi assets, and creating asset group{vCenterVersion}.");

            var dbDate = esxiRepository.GetDbDate(dbContext);
            // Every asset created during this run, for hosts and VMs, is attached to the asset
            // group with id 0.
            var group = assetGroupRepository.GetAssetGroupById(0, dbContext);

            // A vCenter with null Datacenters yields an empty host list, so the loop below does
            // nothing and only the vCenter itself is saved.
            List<Esxi> esxis = vCenter.Datacenters?.SelectMany(d => d.Hosts)?.ToList() ?? new List<Esxi>();

            List<VirtualMachine> virtualMachines = esxis.SelectMany(esxi => esxi.VirtualMachines).ToList();

            if (vCenter.Asset is null)
            {
                this.LogDebug($"Set/get asset for vCenter{vCenterVersion}.");
                // The vCenter's own asset is loaded when the scan did not attach one; the next
                // line dereferences it without a null check.
                vCenter.Asset = assetRepository.GetAsset(vCenter.AssetId, dbContext);
            }

            string ip = vCenter.Asset.AssetUnique;
            var uuids = esxis.Select(esxi => esxi.Uuid).ToList();

            // The VM MACs and the MACs of their network devices are merged and deduplicated. For
            // example, [A, B] plus [B, C] gives [A, B, C]. Together with the host UUIDs and the
            // vCenter's AssetUnique, this preloads the candidate assets in one lookup.
            var macAdresses = virtualMachines.Select(vm => vm.Mac).ToList();
            var macAdressesFromNetworkDevices = virtualMachines.SelectMany(vm => vm.NetworkDevices).Select(n => n.Mac).ToList();
            macAdresses.AddRange(macAdressesFromNetworkDevices);
            macAdresses = macAdresses.Distinct().ToList();

            var esxiAssets = assetRepository.GetAssetByAssetUnique(uuids, macAdresses, ip, dbContext);

            // The description is replaced only when the lock is null or false. A locked
            // description keeps its stored value.
            if (vCenter.Asset.Descriptionlock is null or false)
            {
                vCenter.Asset.Description = vCenter.ProductInfo?.FullName;
            }

            vCenter.Asset.Mac = vCenter.Asset.Mac?.ToUpperInvariant();

            //Find if there is already virtualCenterDataBase
            VCenter vCenterDb = vCenterRepository.GetVCenterWithEsxiAssetsByIdOrAssetId(vCenter.AssetId, vCenter.Id, dbContext);

            // vCenterDataBase.Datacenters available at this point
            Dictionary<Esxi, List<object>> dictEsxiDevices = null;

            // Hosts stored earlier but missing from this scan's UUIDs are pruned from the stored
            // tree first, so the snapshot built next covers only hosts that are still reported.
            // The whole stored vCenter is then deleted, and the scanned one is saved as a new
            // graph.
            if (vCenterDb is not null && !vCenterDb.Datacenters.IsNullOrEmpty())
            {
                this.LogDebug($"Removing outdated data of vCenter database entity{vCenterVersion}.");
                var removedHosts = vCenterDb.Datacenters.SelectMany(dc => dc.Hosts).Where(esxi => !uuids.Contains(esxi.Uuid)).ToList();
                if (removedHosts.Count > 0)
                {
                    RemoveHostsOutvCenterParentOfVMs(vCenterDb, removedHosts);
                }
                // Preserve host/cluster, esxiAsset, networkdevices in predecessor's memory
                dictEsxiDevices = DictEsxiDevices(vCenterDb);
                vCenterRepository.RemoveVCenter(vCenterDb, dbContext);
            }

            // This must run before the host loop, because every host has to own distinct Datastore
            // instances by the time the graph is saved.
            AddDsRelations(vCenter, esxis, vCenterVersion);
            
            List<Esxi> vCenterEsxiAssets = new();
            this.LogDebug($"Iterating over {esxis.Count} ESXi hosts{vCenterVersion}.");

            // Each host gets its own try/catch, so a failure on one host is only logged and the
            // rest are still processed. The failed host stays in the tree, because only non-null
            // results are collected.
            foreach (var esxi in esxis)
            {
                try
                {
                    var result = AddOrUpdateEsxiData(esxi, esxiAssets, dbDate, group, dictEsxiDevices, dbContext);
                    if (result is not null)
                    {
                        // A non-null result is a host that was skipped as disconnected or
                        // excluded. These hosts are collected so they can be cut out of the
                        // scanned tree before it is saved.
                        vCenterEsxiAssets.Add(result);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug($"Error adding or updating VMware ESXi with IP {esxi.IpAddress}, Mac {esxi.GetMacAddress} and Assetid {esxi.AssetId}", ex);
                }
            }

            if (vCenterEsxiAssets.Count > 0)
            {
                try
                {
                    // This reuses the pruning helper, this time on the scanned vCenter. The
                    // skipped hosts and their datastores are not written as part of this vCenter.
                    RemoveHostsOutvCenterParentOfVMs(vCenter, vCenterEsxiAssets);
                }
                catch (Exception ex)
                {
                    _logger.Debug("Error adding or removing VMs from vCenter", ex);
                }
            }

            this.LogDebug($"Running removing vCenter task{vCenterVersion}.");

            // The first save gives the graph its database state. UpdateDatacenterIds then works on
            // that saved result, and a second save persists those changes; its Id is the return
            // value.
            var vCenter2 = vCenterRepository.AddOrUpdateAndSave(vCenter, dbContext);

            this.LogDebug($"Finished removing vCenter.");
            var updatedVCenter = datacenterRepository.UpdateDatacenterIds(vCenter2);

            this.LogDebug($"Save or update vCenter{vCenterVersion}.");
            return vCenterRepository.AddOrUpdateAndSave(updatedVCenter, dbContext).Id;
        }

        /// <summary>
        /// Handles a Datastore that is reported by more than one host. The first host in scan order
        /// keeps the original. Every later host gets its own copy, and that copy is also registered
        /// under a datacenter or a datastore cluster.
        /// </summary>
        private void AddDsRelations(VCenter vmwareData, List<Esxi> esxis, string vCenterVersion)
        {
            List<Tuple<Esxi, Datastore>> tupleEsxisDatastores = new();
            foreach (var esxi in esxis)
            {
                foreach (var ds in esxi.Datastores)
                {
                    tupleEsxisDatastores.Add(new(esxi, ds));
                }
            }

            // Grouping uses the Datastore type's own equality, and Skip(1).Any() keeps only the
            // groups with two or more entries. For example, D shared by H1, H2 and H3 makes one
            // group: H1 keeps D, while H2 and H3 each receive a new copy.
            var duplicateGroups = tupleEsxisDatastores.GroupBy(t => t.Item2).Where(g => g.Skip(1).Any()).ToList();
            if (duplicateGroups.Any())
            {
                this.LogDebug($"Processing duplicate datastore{vCenterVersion}.");
            }

            foreach (var group in duplicateGroups)
            {
                foreach (var tuple in group.Skip(1))
                {
                    tuple.Item1.Datastores.Remove(tuple.Item2);
                    // The copy comes from the Datastore copy constructor and replaces the shared
                    // instance in this host's list only.
                    var newDs = new Datastore(tuple.Item2);
                    tuple.Item1.Datastores.Add(newDs);

                    // The copy goes to the datacenter whose VCenterMobId equals its
                    // DatacenterMobId. Failing that, it goes to the first datastore cluster whose
                    // VCenterMobId equals that same DatacenterMobId. If neither matches, the copy
                    // is held only by the host.
                    var dc = vmwareData.Datacenters?.FirstOrDefault(dc => dc.VCenterMobId == newDs.DatacenterMobId);
                    if (dc is null)
                    {
                        var dsc = vmwareData.Datacenters?.SelectMany(dc => dc.DatastoreClusters)?.FirstOrDefault(ds => ds.VCenterMobId == newDs.DatacenterMobId);
                        dsc?.Datastores.Add(newDs);
                    }
                    else
                    {
                        dc.Datastores.Add(newDs);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the repository using the caller's context. Nothing is saved or disposed
        /// here.
        /// </summary>
        public void RemoveVCenter(int vCenterId, IDbContext dbContext)
        {
            vCenterRepository.RemoveVCenter(vCenterId, dbContext);
        }

        public void RemoveVCenterIncludingAssets(int vCenterId, IDbContext dbContext)
        {
            vCenterRepository.RemoveVCenterIncludingAssets(vCenterId, dbContext);
        }

        public VCenter GetVCenter(int vCenterId)
        {
            // Opens its own context and disposes it when the method returns, unlike the methods
            // that take a caller's context.
            using var dbContext = dbContextFactory.Create();
            return vCenterRepository.GetVCenterById(vCenterId, dbContext);
        }

        public VCenter GetVCenterIncludingAssets(int vCenterId)
        {
            using var dbContext = dbContextFactory.Create();
            return vCenterRepository.GetVCenterIncludingAssetsById(vCenterId, dbContext);
        }

        /// <summary>
        /// Adds or updates the data for an ESXi host (as esxi) in the Ralvorix system based on the provided parameters.
        /// The method performs various tasks such as asset creation, data retrieval, hostname formatting, virtual machine handling,
        /// and database updates. It handles existing ESXi assets, removes outdated data, and ensures proper linking between objects.
        /// </summary>
        /// <param name="esxi">The Esxi object representing the ESXi host to be added or updated.</param>
        /// <param name="esxiAssets">List of Asset objects representing existing ESXi assets. If no match found an asset will be created.</param>
        /// <param name="dbDate">The current date nad time to record updates and creations.</param>
        /// <param name="assetGroup">The AssetGroup object representing the asset group to which the ESXi host belongs.</param>
        /// <param name="dictEsxiDevices">Dictionary containing associations of Esxi objects with other devices.</param>
        /// <param name="dbContext">The database context used for data management.</param>
        /// <returns>The Esxi object if it was excluded or not connected; otherwise, null.</returns>
        private Esxi AddOrUpdateEsxiData(Esxi esxi, IList<Asset> esxiAssets, DateTime dbDate, AssetGroup assetGroup, Dictionary<Esxi, List<object>> dictEsxiDevices, IDbContext dbContext)
        {
            // Finds the stored host first, then falls back to the stored-vCenter snapshot. It
            // resolves the asset, stops early for disconnected or excluded hosts, refreshes and
            // saves the asset, then hands every VM to the VM manager. A return of null means the
            // host stays in the vCenter tree.
            if (_shouldBeLogged)
            {
                _logger.Debug($"Processing {esxi.FullHostName} host");
            }

            Asset esxiAsset = null;
            // The MAC is upper-cased for the lookup. A host without a MAC passes null, and the
            // repository then matches on UUID and serial.
            string macAddress = esxi.GetMacAddress?.ToUpperInvariant();
            var esxiDevice = esxiRepository.GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(macAddress, esxi.Uuid, esxi.Serial, dbContext);

            // The snapshot from DictEsxiDevices is consulted only when no stored host matched. On
            // the first scan, with no stored vCenter, the dictionary is null and this step is
            // skipped.
            if (esxiDevice is null && !dictEsxiDevices.IsNullOrEmpty())
            {
                var item = dictEsxiDevices.FirstOrDefault(kvp => kvp.Value.Contains(esxi));

                // FirstOrDefault returns a default pair when nothing matches, so comparing against
                // the default value is the not-found test.
                if (!item.Equals(default(KeyValuePair<Esxi, List<object>>)))
                {
                    esxiDevice = item.Key;
                    // From the snapshot list, the first Asset becomes the device's asset, and all
                    // VmwareNetwork copies are appended to its network devices.
                    esxiDevice.Asset = item.Value.OfType<Asset>().Select(a => a).FirstOrDefault();
                    esxiDevice.NetworkDevices.AddRange(item.Value.OfType<VmwareNetwork>());
                }
            }

            if (esxiDevice != null)
            {
                // Check if connection state is online to prevent overwriting last seen data
                if (!string.Equals(esxi.ConnectionState, ConnectionState.CONNECTED.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    // Nothing about this host is written in this branch, and the stored host is
                    // not deleted. The returned host is later pruned from the scanned tree along
                    // with its VMs and networks.
                    esxi.VirtualMachines.Clear();
                    esxi.NetworkDevices.Clear();
                    return esxi;
                }

                esxiAsset = esxiDevice.Asset;

                if (scanConfig.AssetIsExcluded(esxiAsset)) return esxi;

                if (esxi.Hostname == null
                    && !string.Equals(esxiDevice.Hostname, esxi.IpAddress, StringComparison.InvariantCultureIgnoreCase))
                {
                    esxi.Hostname = esxiDevice.Hostname;
                    esxi.DnsAddresses = esxiDevice.DnsAddresses;
                    esxi.DefaultGateway = esxiDevice.DefaultGateway;
                    esxi.DomainName = esxiDevice.DomainName;
                    esxi.Dhcp = esxiDevice.Dhcp;
                    esxi.ConnectionState = esxiDevice.ConnectionState;
                    esxi.PowerState = esxiDevice.PowerState;
                    esxi.HostMaxVirtualDiskCapacity = esxiDevice.HostMaxVirtualDiskCapacity;
                    esxi.NetworkDevices = esxiDevice.NetworkDevices;
                }

                // A non-blank stored IP always overrides the scanned IP, and it is what
                // AssetUpdateLogic later writes to the asset.
                if (!string.IsNullOrWhiteSpace(esxiDevice.IpAddress))
                {
                    esxi.IpAddress = esxiDevice.IpAddress;
                }

                this.LogDebug($"Removing {esxiDevice.FullHostName} host.");
                // Remove old details
                esxiDevice.Asset = null;
                esxiRepository.RemoveEsxi(esxiDevice.Id, dbContext);
            }

            // Asset resolution falls through three sources in order. First the stored host's
            // asset, then a preloaded VMServer asset whose AssetUnique equals the UUID (ignoring
            // case), then the asset id found by MAC address.
            if (esxiAsset == null)
            {
                esxiAsset = esxiAssets.Where(a => a.Assettype == AssetTypes.VMServer).FirstOrDefault(a => string.Equals(a.AssetUnique, esxi.Uuid, StringComparison.InvariantCultureIgnoreCase));
            }

            if (esxiAsset == null)
            {
                var assetId = assetMacAddressRepository.GetAssetIdByMacAddress(esxi.GetMacAddress, dbContext);
                esxiAsset = assetRepository.GetAsset(assetId, dbContext);
            }

            if (esxiAsset == null)
            {
                // When VMServer assets are excluded by type, no asset is created and the host is
                // returned so that it gets pruned.
                if (scanConfig.AssetIsExcludedOnAssetType(AssetTypes.VMServer))
                {
                    return esxi;
                }

                var esxiIp = esxi.FullHostName ?? esxi.IpAddress;
                this.LogDebug($"Creating new asset {esxiIp}.");
                esxiAsset = AddNewEsxiAsset(esxi, dbDate, assetGroup);
                assetGroup.Assets.Add(esxiAsset);

                // A host with a blank UUID takes the new AssetUnique when that parses as a GUID.
                // Otherwise it gets a freshly generated GUID, so a UUID value is always set from
                // here on.
                if (string.IsNullOrWhiteSpace(esxi.Uuid))
                {
                    esxi.Uuid = Guid.TryParse(esxiAsset.AssetUnique, out var parsedGuid) ? parsedGuid.ToString() : Guid.NewGuid().ToString();
                }
            }
            else
            {
                // This exclusion check also covers assets found through the preload or the MAC
                // lookup, not only the stored device's asset.
                if (scanConfig.AssetIsExcluded(esxiAsset)) return esxi;

                //Set the correct asset id for update
                esxi.AssetId = esxiAsset.Id;

                // Remove possible errors
                assetErrorRepository.RemoveCredentialAndConnectionAndVmwareErrors(esxiAsset.Id, dbContext);
            }

            esxi.Asset = esxiAsset;
            AssetUpdateLogic(esxi, dbDate, dbContext);

            if (esxi.Asset.AssetCustom == null)
            {
                // An AssetId of 0 means the host has no persisted asset id, so no custom row is
                // looked up and an empty list is used instead.
                var assetCustomData = esxi.AssetId == 0 ? null : assetCustomRepository.GetByAssetId(esxi.AssetId, dbContext);
                esxi.Asset.AssetCustom = assetCustomData is null ? new List<AssetCustom>() : new List<AssetCustom>() { assetCustomData };
            }

            if (!esxi.Asset.AssetCustom.IsNullOrEmpty())
            {
                var cus = esxi.Asset.AssetCustom.First();
                // Only the first custom entry is checked against the scanned version, model,
                // serial and vendor.
                vmManager.CheckAssetCustomLocks(cus, esxi.Version, esxi.Model, esxi.Serial, esxi.Vendor);
            }

            // The host asset and the group are saved before the VMs, so the VM manager works
            // against a host whose asset is already persisted.
            assetRepository.AddOrUpdateAndSave(esxi.Asset, dbContext);
            assetGroupRepository.UpdateAndSave(assetGroup, dbContext);

            List<VirtualMachine> vmsToRemove = new(0);

            // Each VM gets its own try/catch, so one failure does not stop the rest. A VM that
            // fails keeps its place in the list without being saved here.
            foreach (var vm in esxi.VirtualMachines)
            {
                try
                {
                    if (_shouldBeLogged)
                    {
                        string machineName = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
                        _logger.Debug($"Processing {machineName} virtual machine.");
                    }

                    vmManager.CreateOrUpdateVmAssetData(vm, esxi, esxiAssets, dbDate, assetGroup, dbContext);

                    if (vm.IsExcluded)
                    {
                        // A VM marked excluded by the VM manager is neither saved nor kept. It is
                        // collected and detached after the loop.
                        vmsToRemove.Add(vm);
                        continue;
                    }

                    assetRepository.AddOrUpdateAndSave(vm.Asset, dbContext);
                    assetGroupRepository.UpdateAndSave(assetGroup, dbContext);
                }
                catch (Exception ex)
                {
                    _logger.Debug($"Error creating/updating asset data for vmware device with IP {vm.GetIpAddress}, Mac {vm.GetMacAddress} and Assetid {vm.AssetId}", ex);
                }
            }

            //Cannot remove inside list in loop above. List changed during iterating, will cause error.
            foreach (var item in vmsToRemove)
            {
                esxi.VirtualMachines.Remove(item);
            }

            // Null tells SaveOrUpdateData that this host was fully processed and stays part of the
            // saved vCenter.
            return null;
        }

        /// <summary>
        /// Removes the outdated host (ESXi host) from the provided VMware data object. 
        /// The method removes hosts from datastore, hosts, host clusters and datastore clusters.
        /// </summary>
        /// <param name="vmwareData">VMware data object containing datacenters with hosts to process.</param>
        /// <param name="hosts">List of hosts to be removed from the processing context.</param>
        private static void RemoveHostsOutvCenterParentOfVMs(VCenter vmwareData, List<Esxi> hosts)
        {
            // Works in two passes over the given hosts. It first detaches their datastores, then
            // the hosts themselves, from the first datacenter list or cluster that holds each one.
            // A vCenter or Datacenters that is null makes this a no-op.
            if (vmwareData?.Datacenters is not null)
            {
                // These flattened lists are taken before any removal and serve only as membership
                // checks. Each one tells whether an item sits directly under a datacenter or
                // inside a cluster.
                var removeDatastores = vmwareData.Datacenters.SelectMany(dc => dc.Datastores).ToList();
                var removeDatastoreClusters = vmwareData.Datacenters.SelectMany(dc => dc.DatastoreClusters.SelectMany(dsc => dsc.Datastores)).ToList();

                foreach (var ds in hosts.SelectMany(esxi => esxi.Datastores).ToList())
                {
                    // A datastore held directly by a datacenter is removed from there only, and
                    // its cluster membership is left alone. Only one datacenter is changed per
                    // datastore, because the loop breaks after the first match.
                    if (removeDatastores.Count > 0 && removeDatastores.Contains(ds))
                    {
                        foreach (var dc in vmwareData.Datacenters)
                        {
                            if (dc.Datastores.Contains(ds))
                            {
                                dc.Datastores.Remove(ds);
                                break;
                            }
                        }
                    }
                    else if (removeDatastoreClusters.Count > 0 && removeDatastoreClusters.Contains(ds))
                    {
                        foreach (var dc in vmwareData.Datacenters)
                        {
                            // The flag lets the outer datacenter loop stop as soon as one cluster
                            // in any datacenter has given up the datastore.
                            bool removed = false;
                            foreach (var dsc in dc.DatastoreClusters)
                            {
                                if (dsc.Datastores.Contains(ds))
                                {
                                    dsc.Datastores.Remove(ds);
                                    removed = true;
                                    break;
                                }
                            }
                            if (removed)
                            {
                                break;
                            }
                        }
                    }
                }

                // The same pattern is applied to hosts: direct datacenter membership wins over
                // host-cluster membership, and one removal per host at most.
                var removeHosts = vmwareData.Datacenters.SelectMany(dc => dc.Hosts).ToList();
                var removeHostClusters = vmwareData.Datacenters.SelectMany(dc => dc.HostClusters.SelectMany(hc => hc.Hosts)).ToList();

                foreach (var esxi in hosts)
                {
                    if (removeHosts.Count > 0 && removeHosts.Contains(esxi))
                    {
                        foreach (var dc in vmwareData.Datacenters)
                        {
                            if (dc.Hosts.Contains(esxi))
                            {
                                dc.Hosts.Remove(esxi);
                                break;
                            }
                        }
                    }
                    else if (removeHostClusters.Count > 0 && removeHostClusters.Contains(esxi))
                    {
                        foreach (var dc in vmwareData.Datacenters)
                        {
                            bool removed = false;
                            foreach (var hc in dc.HostClusters)
                            {
                                if (hc.Hosts.Contains(esxi))
                                {
                                    hc.Hosts.Remove(esxi);
                                    removed = true;
                                    break;
                                }
                            }

                            if (removed)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a dictionary of Esxi objects and their associated objects including:
        /// - Host (Asset)
        /// - Network devices (copies)
        /// </summary>
        /// <param name="vCenterData">The vCenter containing the information.</param>
        /// <returns>A dictionary of Esxi objects and their associated objects including: host (Asset) and copies of its network devices.</returns>
        private Dictionary<Esxi, List<object>> DictEsxiDevices(VCenter vCenterData)
        {
            // Every host across all datacenters must be a distinct key, because ToDictionary
            // throws ArgumentException on a repeated key. The host's Asset is stored as an object,
            // so it can share one list with the network copies.
            var hostsAssets = vCenterData.Datacenters.SelectMany(dc => dc.Hosts).ToDictionary(esxi => esxi, esxi => (object)esxi.Asset);
            var hostsNetworks = vCenterData.Datacenters.SelectMany(dc => dc.Hosts).ToDictionary(esxi => esxi, esxi => esxi.NetworkDevices);
            
            var result = new Dictionary<Esxi, List<object>>();
            foreach (var esxiAsset in hostsAssets)
            {
                // Each value list starts with the asset, which may be null, and is followed by
                // copies of that host's networks. AddOrUpdateEsxiData reads them back by type with
                // OfType.
                List<object> host = new() { esxiAsset.Value };
                
                foreach (var esxiRelations in hostsNetworks)
                {
                    // The same key set underlies both dictionaries, so exactly one entry matches
                    // each host and the loop breaks there.
                    if (esxiRelations.Key == esxiAsset.Key) // same esxi
                    {
                        List<object> genericList = new();
                        foreach (var network in esxiRelations.Value)
                        {
                            // Network devices are copied through the VmwareNetwork constructor, so
                            // the snapshot does not share instances with the stored vCenter that
                            // is deleted next.
                            genericList.Add(new VmwareNetwork(network));
                        }

                        host.AddRange(genericList);
                        break;
                    }
                }

                result.Add(esxiAsset.Key, host);
            }

            return result;
        }

        /// <summary>
        /// Creates a new Esxi asset with the specified details and adds it to the provided asset group.
        /// </summary>
        /// <param name="esxi">The ESXi object representing the asset to be created.</param>
        /// <param name="dbDate">The first seen date for the asset.</param>
        /// <param name="ag">The <see cref="AssetGroup"/> to which the asset will be added.</param>
        /// <returns>The newly created asset.</returns>
        private Asset AddNewEsxiAsset(Esxi esxi, DateTime dbDate, AssetGroup ag)
        {
            // AssetUnique is built from the MAC and the UUID with the EsxiHost type, while the
            // asset is stored as VMServer with an unlocked type. The custom entry is seeded from
            // the scanned vendor and model.
            Asset esxiAsset = new()
            {
                AssetUnique = Asset.CreateAssetUnique(AssetTypes.EsxiHost, string.Empty, string.Empty, esxi.GetMacAddress, string.Empty, string.Empty, string.Empty, esxi.Uuid),
                Firstseen = dbDate,
                Assettype = AssetTypes.VMServer,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>()
                {
                    new AssetCustom()
                    {
                        Manufacturer = esxi.Vendor,
                        Model = esxi.Model
                    }
                },
                ManualMAC = false
            };

            // The group receives the new asset here. It is persisted later, when the caller saves
            // the asset and the group.
            ag.Assets.Add(esxiAsset);

            return esxiAsset;
        }

        /// <summary>
        /// Update the asset data based on information retrieved from a VMware ESXi server.
        /// </summary>
        /// <param name="esxi">The ESXi object containing information from the VMware ESXi server.</param>
        /// <param name="dbDate">The date and time when the data was retrieved from the database.</param>
        /// <param name="dbContext">The database context used for data management.</param>
        private void AssetUpdateLogic(Esxi esxi, DateTime dbDate, IDbContext dbContext)
        {
            // A host with no hostname takes its IP, and the asset name below then becomes the IP.
            if (esxi.Hostname is null)
            {
                esxi.Hostname = esxi.IpAddress;
            }

            // Two divisions by 1024 scale the reported size. For example, 8589934592 gives 8192.
            esxi.Asset.Memory = esxi.MemorySize / 1024 / 1024;
            esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
            // The processor count is the number of comma-separated entries: "a,b" gives 2, and a
            // null description gives null.
            esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
            esxi.Asset.IPAddress = esxi.IpAddress;
            esxi.Asset.IPNumeric = IpTools.IPtoIPnumeric(esxi.IpAddress);
            esxi.Asset.Domain = esxi.DomainName;
            esxi.Asset.Scanserver = this.scanConfig.ThisServer;
            esxi.Asset.ServiceVersion = scanConfig.ServiceVersion;
            esxi.Asset.Lastseen = dbDate;
            esxi.Asset.Lasttried = dbDate;

            var locationId = this.tsysIpLocations?.GetLocationIdForIp(esxi.IpAddress);
            // Both a missing location and a location id of 0 are stored as -1.
            esxi.Asset.LocationID = locationId.HasValue && locationId != 0
                ? locationId.Value
                : -1;

            // An uppercase MAC from the host is preferred. Otherwise the asset's AssetUnique is
            // reused only when it is exactly 17 characters long, and in all other cases the Mac
            // becomes null.
            esxi.Asset.Mac = esxi.GetMacAddress?.ToUpperInvariant() != null ? esxi.GetMacAddress?.ToUpperInvariant() : esxi.Asset.AssetUnique.Length == 17 ? esxi.Asset.AssetUnique : null;
            esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
            esxi.Asset.Version = esxi.ProductInfo?.Version;
            esxi.Asset.Uptime = esxi.UpTime;
            // Each of the next three fields is overwritten only when its lock is not true, so both
            // a null lock and a false lock allow the update.
            if (esxi.Asset.Descriptionlock is not true)
            {
                esxi.Asset.Description = esxi.Model;
            }

            if (esxi.Asset.AssetNameLock is not true)
            {
                // The name is the IP when the hostname equals the IP, as after the fallback above;
                // otherwise it is FullHostName.
                esxi.Asset.AssetName = esxi.Hostname == esxi.IpAddress ? esxi.IpAddress : esxi.FullHostName;
            }

            if (esxi.Asset.AssetTypeLock is not true)
            {
                esxi.Asset.Assettype = AssetTypes.VMServer;
            }

            // This runs last, so the MAC rows are built from the network devices that are current
            // after any copy from the stored host.
            FillMacAddresses(esxi, dbContext);
        }

        /// <summary>
        /// Processes the MAC addresses associated with a VMware ESXi host.
        /// </summary>
        /// <param name="esxi">The Esxi object representing the ESXi host.</param>
        /// <param name="dbContext">The database context used for data management.</param>
        private void FillMacAddresses(Esxi esxi, IDbContext dbContext)
        {
            // Every copy of a repeated MAC is removed, not just the extras, together with all null
            // entries. For example, [A, A, B, null] removes both A rows and the null row, and
            // keeps B. The deletions are saved at once.
            var duplicates = esxi.Asset.AssetMacAddresses.Where(x => x.Mac is null || esxi.Asset.AssetMacAddresses.Count(y => y.Mac == x.Mac) > 1).ToList();
            if (duplicates.Count > 0)
            {
                foreach (var macAddress in duplicates)
                {
                    assetMacAddressRepository.Remove(macAddress, dbContext);
                }

                dbContext.SaveChanges();
            }

            // However the repository handles the removals, the in-memory list must hold no
            // null-MAC entries before the comparisons below.
            esxi.Asset.AssetMacAddresses.RemoveAll(x => x.Mac is null);

            // A network MAC is added only when it is on neither this asset nor any row in the MAC
            // address table. This keeps one MAC from being attached to two assets.
            var allMacAddresses = assetMacAddressRepository.GetAllMacAddresses(dbContext).ToList();
            foreach (var device in esxi.NetworkDevices)
            {
                if (!esxi.Asset.AssetMacAddresses.Any(existingMac => existingMac.Mac == device.Mac)
                    && !allMacAddresses.Any(existingMac => existingMac.Mac == device.Mac))
                {
                    AssetMacAddress item = new AssetMacAddress() { Mac = device.Mac };

                    esxi.Asset.AssetMacAddresses.Add(item);
                }
            }
        }

        /// <summary>
        /// All debug messages pass through this one check of the flag set in the constructor. The
        /// calls that log exceptions use the logger directly and are not gated by it.
        /// </summary>
        private void LogDebug(string message)
        {
            if (_shouldBeLogged)
            {
                _logger.Debug(message);
            }
        }
    }
}

/*
 * Persists a vCenter scan result. Scan fetches the inventory through the client. SaveOrUpdateData
 * then replaces the stored vCenter with the new graph: it snapshots the previously stored
 * clustered hosts with their assets and copied network devices, removes the old vCenter, and gives
 * each host that shares a datastore its own datastore copy. Each clustered host is then processed
 * in its own ContextManager, where it is matched to an existing host or asset and its asset
 * fields, MAC addresses, custom data and guest VMs are refreshed. Hosts whose processing returns
 * false are pruned from the graph. The vCenter is saved, datacenter IDs are stamped on clustered
 * hosts and datastores, and it is saved again. Most steps change the passed VCenter and Esxi
 * objects in place, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Dependency;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;
using AssetTypes = PrineMex.Utilities.BaseClasses.AssetTypes;

namespace PrineMex.BL.Vmware
{
    /// <summary>
    /// Holds only readonly injected services. All per-scan state lives in the VCenter graph passed
    /// in and in the ContextManager instances each method creates and disposes.
    /// </summary>
    public class VCenterV2Manager : IVCenterV2Manager
    {
        #region Fields

        /// <summary>
        /// Supplies the local addresses used when scanning, the server name and service version
        /// stamped on assets, and the exclusion checks that can stop a host or asset from being
        /// saved.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        /// <summary>
        /// Maps an IP address to a location ID. A null or zero result is stored on the asset as -1.
        /// </summary>
        private readonly ITsysIpLocations _tsysIpLocations;
        private readonly IVCenterV2Client _vCenterClient;
        /// <summary>
        /// Combined with the caller's IDbContext whenever a ContextManager is created in this
        /// class.
        /// </summary>
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IVcenterRepository _vCenterRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IEsxiRepository _esxiRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        /// <summary>
        /// Builds or updates the asset data of guest VMs and applies lock-aware updates to custom
        /// hardware fields. This class only saves what that manager prepares.
        /// </summary>
        private readonly IVmwareGuestManager _vmManager;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IAssetErrorRepository _assetErrorRepository;
        private readonly IAssetCustomRepository _assetCustomRepository;

        #endregion

        #region Ctor
        /// <summary>
        /// Every dependency is required. Any null argument throws ArgumentNullException at
        /// construction, so the methods below can use the fields directly.
        /// </summary>
        public VCenterV2Manager(IScanConfig scanConfig,
                                ITsysIpLocations tsysIpLocations,
                                IVmwareGuestManager vmManager,
                                IVCenterV2Client vCenterClient,
                                IDbContextFactory dbContextFactory,
                                IDateTimeService dateTimeService,
                                IVcenterRepository vCenterRepository,
                                IAssetRepository assetRepository,
                                IEsxiRepository esxiRepository,
                                IAssetGroupRepository assetGroupRepository,
                                IAssetMacAddressRepository assetMacAddressRepository,
                                IAssetErrorRepository assetErrorRepository,
                                IAssetCustomRepository assetCustomRepository)
        {
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _tsysIpLocations = tsysIpLocations ?? throw new ArgumentNullException(nameof(tsysIpLocations));
            _vmManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
            _vCenterClient = vCenterClient ?? throw new ArgumentNullException(nameof(vCenterClient));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _vCenterRepository = vCenterRepository ?? throw new ArgumentNullException(nameof(vCenterRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _esxiRepository = esxiRepository ?? throw new ArgumentNullException(nameof(esxiRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            _assetErrorRepository = assetErrorRepository ?? throw new ArgumentNullException(nameof(assetErrorRepository));
            _assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
        }
        #endregion

        #region AssetScan

        /// <summary>
        /// Scan a Vcenter Server.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="ipAddress">The IP address.</param>
        /// <returns>vCenter.</returns>
        public VCenter Scan(string username, string password, string ipAddress)
        {
            // Only the username is logged. The password goes straight to the client, together with
            // the configured local IP addresses.
            EventLog($@"Attempting to connect using username: {username}");
            return _vCenterClient.ScanVCenter(username, password, ipAddress, _scanConfig.LocalIpAddresses);
        }
        #endregion

        #region SaveScanData

        /// <summary>
        /// Save or update all asset data from a scan result to the database.
        /// </summary>
        /// <param name="vCenter">The vCenter.</param>
        /// <param name="dbContext">The database context.</param>
        /// <returns>ID of the saved vCenter.</returns>
        public int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext)
        {
            // All repository calls in this method use this manager's Context. It is disposed in
            // the finally block even when a step throws, so no partial state leaks out of a failed
            // run.
            var context = new ContextManager(_dbContextFactory, dbContext);

            try
            {
                // Stays empty when there is no product name, so the log lines then show nothing
                // after the label. Otherwise the name is wrapped in double quotes; a full name ABC
                // is logged as "ABC" with the quotes.
                var assetDescription = string.Empty;

                if (vCenter.ProductInfo != null && !string.IsNullOrWhiteSpace(vCenter.ProductInfo.FullName))
                {
                    assetDescription = $@"""{vCenter.ProductInfo.FullName}""";
                }

                EventLog($@"Starting saving of scan result for vCenter: {assetDescription}");

                // One timestamp read from the database is shared by every host and VM saved in
                // this run, so their first-seen and last-seen values match exactly.
                var databaseDateTime = _dateTimeService.GetDatabaseDateTime();
                // The group with ID 0 receives every newly created host asset. It is saved again
                // after each host and each VM.
                var assetGroup = _assetGroupRepository.GetAssetGroupById(0, context.Context);
                // Only hosts inside host clusters are collected; hosts listed directly on a
                // datacenter are not processed or pruned by the host loop. A vCenter whose
                // Datacenters is null yields an empty list, and nothing is processed.
                var esxisInConnectedDatacenters = vCenter.Datacenters?.SelectMany(p => p.HostClusters.Select(c => c.Hosts)).SelectMany(p => p).ToList() ?? new List<Esxi>();

                // A scan result may carry only AssetId. The asset must be loaded before the lock
                // check and the field updates below dereference it.
                if (vCenter.Asset == null)
                {
                    EventLog($@"Fetching vCenter asset: {assetDescription}");
                    vCenter.Asset = _assetRepository.GetAsset(vCenter.AssetId, context.Context);
                }

                // A null lock counts as unlocked. Only an explicit true keeps the stored
                // description.
                if (vCenter.Asset.Descriptionlock is null || !vCenter.Asset.Descriptionlock.Value)
                {
                    vCenter.Asset.Description = vCenter.ProductInfo?.FullName;
                }

                // MACs are stored in upper case, the same form UpdateMacIfEsxiMacIsntNull uses for
                // host assets.
                vCenter.Asset.Mac = vCenter.Asset.Mac?.ToUpperInvariant();
                // A bit flag, so VMware is added to whatever scanners already marked this asset.
                vCenter.Asset.ScannedBy |= ScannedBy.VMware;

                // Must run before the host loop. It captures the old hosts' assets and network
                // devices, which GetEsxiExistingInDatacenter falls back on, and it removes the
                // stored vCenter so the new graph can replace it.
                var esxisInDatacenter = UpdateVCenterAsset(vCenter, context, assetDescription);
                // Runs before the hosts are saved one by one in separate ContextManagers, so that
                // no two hosts hold the same datastore instance when they are attached.
                SwapMissingDatastoreReferences(vCenter, esxisInConnectedDatacenters, assetDescription);

                // Returns only the hosts whose preparation returned false. Hosts whose preparation
                // threw are logged and stay in the graph.
                var esxisOutsideDatacenter = UpdateAndDeleteOrDisconnectEsxis(esxisInConnectedDatacenters,
                                                                              assetDescription, databaseDateTime, assetGroup,
                                                                              esxisInDatacenter, context);

                // Takes the skipped hosts and their datastores out of the datacenters and
                // clusters, so the vCenter save below does not write them.
                RemoveMissingEsxisInDatacentersFromContext(vCenter, esxisOutsideDatacenter);
                EventLog($@"Saving vcenter: {assetDescription}");
                // The returned saved graph, not the scan object, is what the reference step below
                // reads datacenter IDs from.
                var savedVcenter = _vCenterRepository.AddOrUpdateAndSave(vCenter, context.Context);
                EventLog($@"Saved and detached vcenter from context");

                // Copies each datacenter's ID onto its clustered datastores and hosts. This
                // depends on the graph already having gone through the first save.
                var updatedVCenter = SetReferencesClusterDatacentersAndVirtualMachines(savedVcenter);

                EventLog($@"Saving and detaching vcenter ""{assetDescription}"" into context");
                // The second save writes the DatacenterId values. The final SaveChanges flushes
                // anything still pending in this manager's context.
                var vCenterId = _vCenterRepository.AddOrUpdateAndSave(updatedVCenter, context.Context).Id;
                context.SaveChanges();

                return vCenterId;
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Removes the stored vCenter and collects the Esxis, with their assets and network devices, that were in its datacenters.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <param name="context"></param>
        /// <param name="assetDescription"></param>
        /// <returns></returns>
        private Dictionary<Esxi, List<object>> UpdateVCenterAsset(VCenter vCenter, ContextManager context, string assetDescription)
        {
            // Matches the stored vCenter by its asset ID or its own ID, loaded together with its
            // host assets so the snapshot below can read them.
            var currentVCenter = _vCenterRepository.GetVCenterWithEsxiAssetsByIdOrAssetId(vCenter.AssetId, vCenter.Id,
                                                                                         context.Context);

            var esxisInDatacenters = new Dictionary<Esxi, List<object>>();

            // On the first scan of this vCenter there is nothing to snapshot or remove. Hosts are
            // then matched only through database lookups.
            if (currentVCenter == null)
            {
                return esxisInDatacenters;
            }

            //If the current vCenter isn't null and the datacenters are not null nor empty, we remove the missing esxi's.
            if (currentVCenter != null && !currentVCenter.Datacenters.IsNullOrEmpty())
            {
                EventLog($@"Fetching all esxis in datacenters of vCenter with ID: ""{assetDescription}""");

                // Only clustered hosts are collected, and null entries are dropped.
                var missingEsxisInDatacenters = currentVCenter
                                               .Datacenters
                                               .SelectMany(p =>
                                                               p.HostClusters
                                                                .SelectMany(c => c.Hosts))
                                               .Where(p => p != null)
                                               .ToList();

                // Snapshot of each old host with its asset and copies of its network devices. It
                // is taken before the hosts are detached and before RemoveVCenter, while these
                // references are still reachable.
                esxisInDatacenters = GetEsxisAndNetworkDevices(currentVCenter);

                // Detaches the old hosts and their datastores from the stored graph before the
                // stored vCenter itself is removed.
                if (missingEsxisInDatacenters.Count > 0)
                {
                    RemoveEsxiInDatacenteresFromContext(currentVCenter, missingEsxisInDatacenters);
                }
                // The stored vCenter is removed here. The new one is written later by
                // SaveOrUpdateData.
                _vCenterRepository.RemoveVCenter(currentVCenter, context.Context);
            }

            // Keyed by the old Esxi objects. Each list holds the host's asset followed by
            // VmwareNetwork copies of its network devices. The dictionary is empty when no stored
            // vCenter or no datacenters existed.
            return esxisInDatacenters;
        }

        /// <summary>
        /// Removes a list of Esxis and their datastores from the vCenter.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <param name="esxiList"></param>
        private void RemoveMissingEsxisInDatacentersFromContext(VCenter vCenter, List<Esxi> esxiList)
        {
            // An empty list does nothing. A failure while pruning is logged and swallowed, so the
            // vCenter is still saved with whatever was removed before the exception.
            if (esxiList.Count > 0)
            {
                try
                {
                    RemoveEsxiInDatacenteresFromContext(vCenter, esxiList);
                }
                catch (Exception e)
                {
                    EventLog($@"Error in saving assets of ESXIs in Datacenters", e);
                }
            }
        }


        /// <summary>
        /// Updates all esxis that are in the DataCenters with the current database context.
        /// </summary>
        /// <param name="esxiList"></param>
        /// <param name="assetDescription"></param>
        /// <param name="databaseDateTime"></param>
        /// <param name="assetGroup"></param>
        /// <param name="esxisInDatacenter"></param>
        /// <param name="context"></param>
        /// <returns>The Esxis that could not be saved.</returns>
        private List<Esxi> UpdateAndDeleteOrDisconnectEsxis(List<Esxi> esxiList, string assetDescription, DateTime databaseDateTime, AssetGroup assetGroup,
                                                            Dictionary<Esxi, List<object>> esxisInDatacenter, ContextManager context)
        {
            EventLog($@"Removing {esxiList.Count} esxis collected from VCenter ""{assetDescription}""");
            // Collects the hosts that were skipped: disconnected, with an excluded existing asset,
            // or with the host asset type excluded when a new asset would be created.
            var esxisOutsideDatacenter = new List<Esxi>();

            // Each host is handled independently. An exception for one host is logged and the loop
            // continues, leaving that host in the vCenter graph.
            foreach (var esxi in esxiList)
            {
                try
                {
                    if (!PrepareEsxiForCreationOrUpdateInCurrentContext(esxi, databaseDateTime, assetGroup, esxisInDatacenter, context.Context))
                    {
                        esxisOutsideDatacenter.Add(esxi);
                    }
                }
                catch (Exception exception)
                {
                    EventLog(
                        $@"An error occured while preparing Esxi: ""{esxi.IpAddress}"" with Mac address: ""{esxi.GetMacAddress}""  for creation or update with asset ID: ""{esxi.AssetId}""",
                        exception);
                }
            }

            return esxisOutsideDatacenter;
        }

        /// <summary>
        /// Removes each listed host from the vCenter: from the first datacenter that lists it
        /// directly, otherwise from the first host cluster that holds it. Both lookup lists are
        /// built before any removal, so removals during the loop do not change which branch a later
        /// host takes. For example, a host found only in a cluster of the first datacenter skips
        /// the direct branch, and the datacenter loop stops there once the helper reports it
        /// removed.
        /// </summary>
        private static void CheckForMissingEsxis(VCenter vCenter, List<Esxi> esxiList)
        {
            // Hosts attached directly to datacenters, as opposed to those inside clusters.
            var esxisInDatacenters = vCenter.Datacenters.SelectMany(p => p.Hosts).ToList();
            var esxisInHostClusters = vCenter.Datacenters.SelectMany(p => p.HostClusters.SelectMany(c => c.Hosts)).ToList();

            foreach (var esxi in esxiList)
            {
                // Esxis directly in a datacenter are removed there, otherwise they are looked up in the host clusters.
                if (esxisInDatacenters.Count > 0 && esxisInDatacenters.Contains(esxi))
                {
                    RemoveEsxiFromVCenter(vCenter, esxi);
                }
                else if (esxisInHostClusters.Count > 0 && esxisInHostClusters.Contains(esxi))
                {
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        // Reset for each datacenter. The helper returns true only after it has
                        // actually removed the host.
                        var isDone = false;
                        isDone = CheckAndRemoveEsxiFoundInHostClusters(datacenter, esxi, isDone);

                        if (isDone)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the host from the first host cluster in this datacenter that contains it and
        /// returns true. Otherwise it returns the passed flag unchanged.
        /// </summary>
        private static bool CheckAndRemoveEsxiFoundInHostClusters(DataCenter dataCenter, Esxi esxi, bool isDone)
        {
            foreach (var hostClusterList in dataCenter.HostClusters.Select(p => p.Hosts))
            {
                if (hostClusterList.Contains(esxi))
                {
                    hostClusterList.Remove(esxi);
                    isDone = true;
                    break;
                }
            }

            return isDone;
        }

        /// <summary>
        /// Removes the host from the first datacenter whose direct host list contains it. Other
        /// datacenters are left alone.
        /// </summary>
        private static void RemoveEsxiFromVCenter(VCenter vCenter, Esxi esxi)
        {
            foreach (var hosts in vCenter.Datacenters.Select(p => p.Hosts))
            {
                if (hosts.Contains(esxi))
                {
                    hosts.Remove(esxi);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the Esxis and their datastores from the datacenters and clusters of the vCenter.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <param name="esxiList"></param>
        private static void RemoveEsxiInDatacenteresFromContext(VCenter vCenter, List<Esxi> esxiList)
        {
            // A null vCenter or a null Datacenters collection makes this a no-op.
            if (vCenter?.Datacenters == null)
            {
                return;
            }

            // Datastores are removed first; they are read from each host's own Datastores list.
            // The host removal that follows changes only the datacenter and cluster host lists,
            // not those datastore lists.
            CheckForMissingDatastores(vCenter, esxiList);
            CheckForMissingEsxis(vCenter, esxiList);
        }

        /// <summary>
        /// Replace all datastores with new references.
        /// Otherwise, EF will give an error for tracking a reference in multiple contexts.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <param name="esxiList"></param>
        /// <param name="assetDescription"></param>
        private void SwapMissingDatastoreReferences(VCenter vCenter, List<Esxi> esxiList, string assetDescription)
        {
            // Flattens every host–datastore pairing so that shared datastores can be found by
            // grouping.
            var list = new List<Tuple<Esxi, Datastore>>();

            foreach (var esxi in esxiList)
            {
                foreach (var datastore in esxi.Datastores)
                {
                    list.Add(new Tuple<Esxi, Datastore>(esxi, datastore));
                }
            }

            // Groups pairings by datastore equality and keeps the groups with at least two
            // entries, which means the datastore is attached to more than one host. For example,
            // datastore D on hosts H1, H2 and H3 forms one group of three.
            var pairs = list.GroupBy(p => p.Item2)
                            .Where(s => s.Skip(1).Any()).ToList();

            if (pairs.Count > 0)
            {
                EventLog($@"Replacing shared datastore references for vCenter: {assetDescription}");
            }

            foreach (var keyValuePair in pairs)
            {
                // The first host in a group keeps the original; every later host gets its own
                // copy. With D on H1, H2 and H3, H2 and H3 each receive a new Datastore built from
                // D, and two copies are added to the datacenter or datastore cluster that lists
                // D's name.
                foreach (var tuple in keyValuePair.Skip(1))
                {
                    tuple.Item1.Datastores.Remove(tuple.Item2);
                    // Built from the original through the Datastore copy constructor. The same new
                    // instance goes to the host and to the container chosen below.
                    var newDatastore = new Datastore(tuple.Item2);
                    tuple.Item1.Datastores.Add(newDatastore);
                    // Matched by name rather than by reference. The first datacenter holding a
                    // datastore with that name receives the copy.
                    var datastoreDatacenter =
                        vCenter.Datacenters?.FirstOrDefault(p => p.Datastores.Any(c => c.Name == tuple.Item2.Name));

                    // if the datastore isn't found in the datacenters, then it's most likely in the datastore cluster.
                    if (datastoreDatacenter is null)
                    {
                        var datastore = vCenter.Datacenters
                                               ?.SelectMany(p => p.DatastoreClusters).FirstOrDefault(p => p.Datastores.Any(c => c.Name == tuple.Item2.Name));

                        // When no datacenter or datastore cluster holds a datastore with that
                        // name, the copy stays only on the host.
                        if (datastore is null)
                        {
                            continue;
                        }

                        datastore.Datastores.Add(newDatastore);
                    }
                    else
                    {
                        datastoreDatacenter.Datastores.Add(newDatastore);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the datastore from the first datastore cluster in this datacenter that contains
        /// it and returns true. Otherwise it returns the passed flag unchanged.
        /// </summary>
        private static bool CheckAndRemoveDatastoreFoundInDatastoreClusters(DataCenter dataCenter, Datastore datastore, bool isDone)
        {
            foreach (var datastoreList in dataCenter.DatastoreClusters.Select(p => p.Datastores))
            {
                if (datastoreList.Contains(datastore))
                {
                    datastoreList.Remove(datastore);
                    isDone = true;
                    break;
                }
            }

            return isDone;
        }

        /// <summary>
        /// Removes every datastore of the listed hosts from the vCenter: from the first datacenter
        /// listing it directly, otherwise from the first datastore cluster holding it. Both lookup
        /// lists are built before the loop. A datastore shared by two listed hosts is visited
        /// twice. The second time it still appears in the prebuilt lookup list, but the removal
        /// helpers find nothing left and change nothing.
        /// </summary>
        private static void CheckForMissingDatastores(VCenter vCenter, List<Esxi> esxiList)
        {
            var datastoresInDatacenters = vCenter.Datacenters.SelectMany(p => p.Datastores).ToList();
            var datastoresInDatastoreClusters = vCenter.Datacenters.SelectMany(p => p.DatastoreClusters.SelectMany(c => c.Datastores))
                                                       .ToList();

            foreach (var datastore in esxiList.SelectMany(p => p.Datastores).ToList())
            {
                // Datastores directly in a datacenter are removed there, otherwise they are looked up in the datastore clusters.
                if (datastoresInDatacenters.Count > 0 && datastoresInDatacenters.Contains(datastore))
                {
                    RemoveDatastoreFromVCenter(vCenter, datastore);
                }
                else if (datastoresInDatastoreClusters.Count > 0 && datastoresInDatastoreClusters.Contains(datastore))
                {
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        var isDone = false;
                        isDone = CheckAndRemoveDatastoreFoundInDatastoreClusters(datacenter, datastore, isDone);

                        if (isDone)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the datastore only from the first datacenter whose direct list contains it.
        /// </summary>
        private static void RemoveDatastoreFromVCenter(VCenter vCenter, Datastore datastore)
        {
            foreach (var datastores in vCenter.Datacenters.Select(p => p.Datastores))
            {
                if (datastores.Contains(datastore))
                {
                    datastores.Remove(datastore);
                    break;
                }
            }
        }

        /// <summary>
        /// Retrieves a dictionary which retrieves the clusters, NetworkDevices and Assets of all the Hosts in a vCenter.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <returns></returns>
        private static Dictionary<Esxi, List<object>> GetEsxisAndNetworkDevices(VCenter vCenter)
        {
            // Maps each clustered host to its asset. ToDictionary throws if the same host key
            // occurs twice or if a host entry is null.
            var dictionary1 = vCenter.Datacenters.SelectMany(p => p.HostClusters.Select(c => c.Hosts)).SelectMany(p => p)
                                     .ToDictionary(p => p, p => (object)p.Asset);

            // Maps the same set of hosts to their current NetworkDevices lists, which are read for
            // copying below.
            var dictionary2 = vCenter.Datacenters.SelectMany(p => p.HostClusters.Select(c => c.Hosts)).SelectMany(p => p)
                                     .ToDictionary(p => p, p => p.NetworkDevices);

            Dictionary<Esxi, List<object>> esxiDictNetworkAssetToList = new Dictionary<Esxi, List<object>>();
            foreach (var asset in dictionary1)
            {
                // Element 0 is always the asset, possibly null. Readers use OfType<Asset>, which
                // skips a null entry.
                var list = new List<object> { asset.Value };

                foreach (var networkDevice in dictionary2)
                {
                    if (networkDevice.Key == asset.Key)
                    {
                        var networkdevices = new List<object>();

                        foreach (var network in networkDevice.Value)
                        {
                            // Each device is wrapped in a new VmwareNetwork built from it, so the
                            // snapshot holds objects separate from the stored host's list.
                            networkdevices.Add(new VmwareNetwork(network));
                        }

                        list.AddRange(networkdevices);
                        break;
                    }
                }

                //We add the values to the dictionary.
                esxiDictNetworkAssetToList.Add(asset.Key, list);
            }

            return esxiDictNetworkAssetToList;
        }

        /// <summary>
        /// Reuses a provided asset. Otherwise it searches in a fixed order and takes the first hit:
        /// asset unique key equal to the host MAC, then the MAC itself, then the UUID, then the
        /// full host name. A renamed host with an unchanged MAC therefore still matches its old
        /// asset.
        /// </summary>
        private Asset GetExistingVmwareVmAsset(Esxi esxi, Asset asset, ContextManager context)
        {
            if (asset is null)
            {
                var hostMacAddress = esxi.GetMacAddress;
                asset = _assetRepository.GetAssetByAssetUnique(hostMacAddress, context.Context)
                     ?? _assetRepository.GetAssetByMacAddress(hostMacAddress, context.Context)
                     ?? _assetRepository.GetAssetByUuid(esxi.Uuid, context.Context)
                     ?? _assetRepository.GetAssetByName(esxi.FullHostName, context.Context);
            }

            return asset;
        }

        /// <summary>
        /// Returns true when the host asset and its VMs were prepared and saved, and false when the
        /// host is skipped with none of its data written. It wraps the passed context in its own
        /// ContextManager, disposed in finally. The steps run in a fixed order: match the old host,
        /// choose the asset, update fields, sync MACs and custom data, save the asset, then handle
        /// the VMs.
        /// </summary>
        private bool PrepareEsxiForCreationOrUpdateInCurrentContext(Esxi esxi, DateTime databaseDateTime, AssetGroup assetGroup, Dictionary<Esxi, List<object>> esxisInDatacenter
                                                                  , IDbContext dbContext)
        {
            EventLog($@"Processing esxi: {esxi.FullHostName} for saving to database");

            var context = new ContextManager(_dbContextFactory, dbContext);

            try
            {
                // Set by reference, either by CheckIfEsxiCanBeSaved from the existing host or by
                // PrepareAssetForCheck through lookup or creation.
                Asset asset = null;
                var macAddress = esxi.GetMacAddress;
                // Searches the database first, then the snapshot taken from the removed vCenter.
                var existingEsxi = GetEsxiExistingInDatacenter(esxi, esxisInDatacenter, macAddress, context.Context);

                // Check to see if hostname changed in vmware
                if (existingEsxi != null
                    && !CheckIfEsxiCanBeSaved(esxi, existingEsxi, context, ref asset))
                {
                    // A matched host is skipped here when it is not connected or its existing
                    // asset is excluded.
                    return false;
                }

                // Runs even after an existing host was matched. With the asset already set, the
                // lookup chain is skipped, but the exclusion check and error cleanup still apply.
                if (!PrepareAssetForCheck(esxi, databaseDateTime, assetGroup, context, ref asset))
                {
                    return false;
                }

                if (asset != null)
                {
                    asset.ScannedBy |= ScannedBy.VMware;
                }

                // Every following step dereferences esxi.Asset, which is non-null on the path
                // where PrepareAssetForCheck returned true.
                esxi.Asset = asset;

                UpdateAssetData(esxi, databaseDateTime);
                AddMacAddressIfItDoesntExist(esxi, context.Context);
                // Must come before UpdateEsxiAssetCustomWithLocks, which acts only when
                // AssetCustom has an entry.
                AddAssetCustomToEsxiAssetIfNotExisting(esxi, context);
                UpdateEsxiAssetCustomWithLocks(esxi, databaseDateTime);

                // Save Esxi Asset
                _assetRepository.AddOrUpdateAndSave(esxi.Asset, context.Context);

                // Saves the group, which holds any new asset added by AddNewEsxiAssetToAssetGroup.
                _assetGroupRepository.UpdateAndSave(assetGroup, context.Context);

                // Filled during the VM loop and applied afterwards, so esxi.VirtualMachines is not
                // changed while it is being enumerated.
                var excludedVmFromVmList = new List<VirtualMachine>(0);
                PrepareVirtualMachinesForSaving(esxi, databaseDateTime, assetGroup, context, excludedVmFromVmList);

                RemoveExcludedVmsFromEsxiListAndContext(esxi, excludedVmFromVmList);

                // Flushes whatever is still pending for this host before its ContextManager is
                // disposed.
                context.SaveChanges();

                return true;
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// Removes all Excluded Vm's from the esxi's Virtualmachine list.
        /// </summary>
        /// <param name="esxi"></param>
        /// <param name="excludedVmFromVmList"></param>
        private static void RemoveExcludedVmsFromEsxiListAndContext(Esxi esxi, List<VirtualMachine> excludedVmFromVmList)
        {
            // Only the in-memory list changes, so excluded VMs are no longer part of the host when
            // the vCenter graph is saved.
            foreach (var virtualMachine in excludedVmFromVmList)
            {
                esxi.VirtualMachines.Remove(virtualMachine);
            }
        }

        /// <summary>
        /// Retrieves the existing Esxi from the database, or else the matching Esxi of the Datacenter
        /// with the Asset and network devices it was attached to.
        /// </summary>
        /// <param name="esxi"></param>
        /// <param name="esxisInDatacenter"></param>
        /// <param name="mac"></param>
        /// <param name="dbContext"></param>
        /// <returns></returns>
        private Esxi GetEsxiExistingInDatacenter(Esxi esxi, Dictionary<Esxi, List<object>> esxisInDatacenter, string mac, IDbContext dbContext)
        {
            // The database match uses the MAC, UUID and serial of the scanned host together.
            Esxi existingEsxi = _esxiRepository.GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(mac, esxi.Uuid, esxi.Serial, dbContext);

            //If the existing esxi is null, we look up in the datacenters if we can find it by Uuid and Mac address.
            if (existingEsxi == null && !esxisInDatacenter.IsNullOrEmpty())
            {
                // A snapshot entry matches only when both UUID and MAC are equal. The first hit
                // wins.
                var result = esxisInDatacenter.FirstOrDefault(p => p.Key.Uuid == esxi.Uuid && p.Key.GetMacAddress == mac);

                // FirstOrDefault on a dictionary yields a default pair with a null key when
                // nothing matches, and this comparison detects that case.
                if (!result.Equals(default(KeyValuePair<Esxi, List<object>>)))
                {
                    existingEsxi = result.Key;
                    // Reattaches the snapshot asset and appends the copied network devices to the
                    // old host object, so CheckIfEsxiCanBeSaved can carry them over to the new
                    // host.
                    existingEsxi.Asset = result.Value.OfType<Asset>().Select(p => p).FirstOrDefault();
                    existingEsxi.NetworkDevices.AddRange(result.Value.OfType<VmwareNetwork>());
                }
            }

            return existingEsxi;
        }

        /// <summary>
        /// Reached only when no asset matched. It returns false and creates nothing when VMware
        /// hosts are excluded by asset type.
        /// </summary>
        private bool AddNewEsxiAssetToAssetGroup(Esxi esxi, DateTime databaseDateTime, AssetGroup assetGroup, ref Asset asset)
        {
            if (_scanConfig.AssetIsExcludedOnAssetType(AssetTypes.VmwareHost, null))
            {
                return false;
            }

            // Names fall back in this order: FullHostName, then IP address; if the result is null
            // or empty, Hostname, then UUID. An empty FullHostName is not null, so ?? keeps it and
            // skips the IP, and Hostname is used next.
            var assetName = esxi.FullHostName ?? esxi.IpAddress;

            if (string.IsNullOrEmpty(assetName))
            {
                assetName = esxi.Hostname ?? esxi.Uuid;
            }

            EventLog($@"Saving Esxi ""{assetName}"" not found in database");

            asset = PrepareNewVmwareEsxiAssetForSaving(esxi, databaseDateTime);
            asset.AssetName = assetName;
            // The new asset is linked through the group and only gains an ID when it is saved
            // later.
            assetGroup.Assets.Add(asset);

            if (string.IsNullOrWhiteSpace(esxi.Uuid))
            {
                // A host without a UUID gets one: the asset unique key when it parses as a GUID,
                // otherwise a fresh random GUID. UpdateAssetAssetNameIfLockIsDisabled can then
                // fall back on it.
                esxi.Uuid = Guid.TryParse(asset.AssetUnique, out var uuid) ? uuid.ToString() : Guid.NewGuid().ToString();
            }

            return true;
        }

        /// <summary>
        /// Builds an unsaved asset whose unique key Asset.CreateAssetUnique derives from the host
        /// MAC and UUID. The type lock and manual MAC flag start false, and one AssetCustom carries
        /// the vendor and model.
        /// </summary>
        private static Asset PrepareNewVmwareEsxiAssetForSaving(Esxi esxi, DateTime databaseDateTime)
        {
            var asset = new Asset
                        {
                            AssetUnique = Asset.CreateAssetUnique(AssetTypes.VmwareEsxi, string.Empty, string.Empty, esxi.GetMacAddress,
                                                                  string.Empty, string.Empty, string.Empty, esxi.Uuid, string.Empty,
                                                                  default(HostType), default(Guid)),
                            Firstseen = databaseDateTime,
                            Assettype = AssetTypes.VmwareHost,
                            AssetTypeLock = false,
                            AssetCustom = new List<AssetCustom>
                                          {
                                              new AssetCustom
                                              {
                                                  Manufacturer = esxi.Vendor,
                                                  Model = esxi.Model
                                              }
                                          },
                            ManualMAC = false
                        };
            return asset;
        }

        /// <summary>
        /// Ensures AssetCustom is not null. It keeps an existing list; otherwise it loads the
        /// stored record when esxi.AssetId is nonzero; otherwise it starts an empty list.
        /// </summary>
        private void AddAssetCustomToEsxiAssetIfNotExisting(Esxi esxi, ContextManager context)
        {
            if (esxi.Asset.AssetCustom == null)
            {
                var assetCustom = esxi.AssetId == 0
                                      ? null
                                      : _assetCustomRepository.GetByAssetId(esxi.AssetId, context.Context);

                esxi.Asset.AssetCustom = assetCustom != null ? new List<AssetCustom>
                                                                   { assetCustom } : new List<AssetCustom>();
            }
        }

        /// <summary>
        /// Only the first AssetCustom is updated. The guest manager applies the scanned version,
        /// model, serial and vendor with respect to locks. SerialNumberScanned is set regardless of
        /// locks.
        /// </summary>
        private void UpdateEsxiAssetCustomWithLocks(Esxi esxi, DateTime databaseDateTime)
        {
            if (!esxi.Asset.AssetCustom.IsNullOrEmpty())
            {
                var assetCust = esxi.Asset.AssetCustom.First();

                _vmManager.CheckAssetCustomLocks(assetCust, databaseDateTime, esxi.Version, esxi.Model,
                                                 esxi.Serial, esxi.Vendor);

                assetCust.SerialNumberScanned = esxi.Serial;
            }
        }

        /// <summary>
        /// Called only for a host that matched an existing one. A scanned host not reporting
        /// Connected loses its VMs and network devices and is skipped. Otherwise it inherits the
        /// existing asset and is skipped if that asset is excluded. If it continues, it takes over
        /// missing network details, and the old host row is deleted and saved immediately.
        /// </summary>
        private bool CheckIfEsxiCanBeSaved(Esxi esxi, Esxi existingEsxi, ContextManager context, ref Asset asset)
        {
            // Compared with the enum name ignoring case, so "connected" and "CONNECTED" both pass.
            if (!string.Equals(esxi.ConnectionState, ConnectionState.Connected.ToString(), StringComparison.InvariantCultureIgnoreCase))
            {
                esxi.VirtualMachines.Clear();
                esxi.NetworkDevices.Clear();
                return false;
            }

            asset = existingEsxi.Asset;

            if (_scanConfig.AssetIsExcluded(existingEsxi.Asset))
            {
                return false;
            }

            // Copies only when the scan gave no hostname and the old hostname differs from the
            // scanned IP. The old network devices then replace the scanned ones as well.
            if (esxi.Hostname == null &&
                !string.Equals(existingEsxi.Hostname, esxi.IpAddress, StringComparison.InvariantCultureIgnoreCase))
            {
                esxi.Hostname = existingEsxi.Hostname;
                esxi.DnsAddresses = existingEsxi.DnsAddresses;
                esxi.DefaultGateway = existingEsxi.DefaultGateway;
                esxi.DomainName = existingEsxi.DomainName;
                esxi.Dhcp = existingEsxi.Dhcp;
                esxi.ConnectionState = existingEsxi.ConnectionState;
                esxi.PowerState = existingEsxi.PowerState;
                esxi.HostMaxVirtualDiskCapacity = existingEsxi.HostMaxVirtualDiskCapacity;
                esxi.NetworkDevices = existingEsxi.NetworkDevices;
            }

            if (string.IsNullOrWhiteSpace(esxi.IpAddress) && !string.IsNullOrWhiteSpace(existingEsxi.IpAddress))
            {
                esxi.IpAddress = existingEsxi.IpAddress;
            }

            EventLog($@"Esxi Mac was updated, deleting Esxi with ID: ""{existingEsxi.FullHostName}""");

            // The asset is detached from the old host before that host is deleted. The new host
            // keeps using the same asset through the ref parameter.
            existingEsxi.Asset = null;
            _esxiRepository.RemoveEsxi(existingEsxi.Id, context.Context);

            // Saved at once, before the new host's asset is prepared and saved.
            context.SaveChanges();

            return true;
        }

        /// <summary>
        /// Picks or creates the host asset. An existing asset that is excluded stops the host.
        /// Otherwise its ID is copied to the host, and its credential, connection and VMware errors
        /// are cleared.
        /// </summary>
        private bool PrepareAssetForCheck(Esxi esxi, DateTime databaseDateTime, AssetGroup assetGroup, ContextManager context
                                        , ref Asset asset)
        {
            asset = GetExistingVmwareVmAsset(esxi, asset, context);

            if (asset == null)
            {
                if (!AddNewEsxiAssetToAssetGroup(esxi, databaseDateTime, assetGroup, ref asset))
                {
                    return false;
                }
            }
            else
            {
                if (_scanConfig.AssetIsExcluded(asset))
                {
                    return false;
                }

                esxi.AssetId = asset.Id;

                _assetErrorRepository.RemoveCredentialAndConnectionAndVmwareErrors(asset.Id, context.Context);
            }

            return true;
        }

        /// <summary>
        /// For each VM, the guest manager fills in the asset data. Excluded VMs are collected and
        /// not saved; the others are saved along with the group. Any exception is logged and
        /// pending changes are reverted, so a failing VM's changes are not written by the next VM's
        /// save.
        /// </summary>
        private void PrepareVirtualMachinesForSaving(Esxi esxi, DateTime databaseDateTime, AssetGroup assetGroup, ContextManager context
                                                   , List<VirtualMachine> excludedVmFromVmList)
        {
            foreach (var virtualMachine in esxi.VirtualMachines)
            {
                try
                {
                    // The log label uses HostName, or ConfigName when HostName is null or empty.
                    var machineDescription =
                        string.IsNullOrEmpty(virtualMachine.HostName) ? virtualMachine.ConfigName : virtualMachine.HostName;

                    EventLog($@"Starting saving of virtual machine: {machineDescription}");

                    _vmManager.CreateOrUpdateVmAssetData(virtualMachine, esxi, databaseDateTime, assetGroup, context.Context,
                                                         ScannedBy.VMware);
                    // Read after CreateOrUpdateVmAssetData has processed the VM.
                    if (virtualMachine.IsExcluded)
                    {
                        excludedVmFromVmList.Add(virtualMachine);
                        continue;
                    }

                    _assetRepository.AddOrUpdateAndSave(virtualMachine.Asset, context.Context);
                    _assetGroupRepository.UpdateAndSave(assetGroup, context.Context);
                }
                catch (Exception e)
                {
                    EventLog($@"An error occured while saving VirtualMachine: ""{virtualMachine.GetIpAddress}"" with Mac address: ""{virtualMachine.GetMacAddress}"" for creation or update with asset ID: ""{virtualMachine.AssetId}""", e);
                    context.RevertPendingChanges();
                }
            }
        }

        /// <summary>
        /// The hostname default runs first because the name update compares Hostname with
        /// IpAddress. The MAC and name updates read the asset unique key and UUID that were set
        /// earlier.
        /// </summary>
        private void UpdateAssetData(Esxi esxi, DateTime databaseDateTime)
        {
            SetHostnameToIpAddressIfNull(esxi);
            UpdateAssetMemory(esxi);
            UpdateAssetProcessors(esxi);
            UpdateAssetIpInformation(esxi);
            UpdateAssetDomain(esxi);
            UpdateAssetScanInformation(esxi, databaseDateTime);
            UpdateAssetLocationID(esxi);
            UpdateMacIfEsxiMacIsntNull(esxi);
            UpdateAssetBuildAndVersionNumber(esxi);
            UpdateScannedByBasedOnScanResult(esxi);
            UpdateDescription(esxi);
            UpdateAssetAssetNameIfLockIsDisabled(esxi);
            UpdateType(esxi);
        }

        private static void SetHostnameToIpAddressIfNull(Esxi esxi)
        {
            if (esxi.Hostname == null)
            {
                esxi.Hostname = esxi.IpAddress;
            }
        }

        /// <summary>
        /// A type lock that is null or false lets the scan set the type. Only true keeps the stored
        /// one.
        /// </summary>
        private static void UpdateType(Esxi esxi)
        {
            if (esxi.Asset.AssetTypeLock != true)
            {
                esxi.Asset.Assettype = AssetTypes.VmwareHost;
            }
        }

        /// <summary>
        /// When Hostname equals IpAddress the name is the IP; otherwise it is FullHostName. An
        /// empty result falls back to the UUID.
        /// </summary>
        private static void UpdateAssetAssetNameIfLockIsDisabled(Esxi esxi)
        {
            if (!esxi.Asset.AssetNameLock.HasValue || !esxi.Asset.AssetNameLock.Value)
            {
                esxi.Asset.AssetName = esxi.Hostname == esxi.IpAddress ? esxi.IpAddress : esxi.FullHostName;
                if (string.IsNullOrEmpty(esxi.Asset.AssetName))
                {
                    esxi.Asset.AssetName = esxi.Uuid;
                }
            }
        }

        /// <summary>
        /// With no host MAC, the asset unique key is used when it is exactly 17 characters long,
        /// the length of a colon-separated MAC such as AA:BB:CC:DD:EE:FF. Otherwise the MAC is
        /// cleared.
        /// </summary>
        private static void UpdateMacIfEsxiMacIsntNull(Esxi esxi)
        {
            esxi.Asset.Mac = esxi.GetMacAddress == null
                                           ? (esxi.Asset.AssetUnique.Length == 17 ? esxi.Asset.AssetUnique : null)
                                           : esxi.GetMacAddress.ToUpperInvariant();
        }

        /// <summary>
        /// An unlocked description becomes the host model.
        /// </summary>
        private static void UpdateDescription(Esxi esxi)
        {
            if (!esxi.Asset.Descriptionlock.HasValue || !esxi.Asset.Descriptionlock.Value)
            {
                esxi.Asset.Description = esxi.Model;
            }
        }

        /// <summary>
        /// Divides by 1024 twice, so 17179869184 becomes 16384.
        /// </summary>
        private static void UpdateAssetMemory(Esxi esxi)
        {
            esxi.Asset.Memory = esxi.MemorySize / 1024 / 1024;
        }

        /// <summary>
        /// A null result from RemoveJunk leaves Processor null. NrProcessors counts comma-separated
        /// entries: "a,b" gives 2, an empty string gives 1, and null gives null.
        /// </summary>
        private static void UpdateAssetProcessors(Esxi esxi)
        {
            esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();

            // Number of (physical) CPU packages described for the host.
            esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
        }

        /// <summary>
        /// IPNumeric is derived by IpTools from the same address, so both fields describe the same
        /// IP.
        /// </summary>
        private void UpdateAssetIpInformation(Esxi esxi)
        {
            esxi.Asset.IPAddress = esxi.IpAddress;
            esxi.Asset.IPNumeric = IpTools.IPtoIPnumeric(esxi.IpAddress);
        }

        private static void UpdateAssetDomain(Esxi esxi)
        {
            esxi.Asset.Domain = esxi.DomainName;
        }

        /// <summary>
        /// Lastseen and Lasttried both get the single database time used for the whole run.
        /// </summary>
        private void UpdateAssetScanInformation(Esxi esxi, DateTime databaseDateTime)
        {
            esxi.Asset.Scanserver = _scanConfig.ThisServer;
            esxi.Asset.ServiceVersion = _scanConfig.ServiceVersion;
            esxi.Asset.Lastseen = databaseDateTime;
            esxi.Asset.Lasttried = databaseDateTime;
        }

        /// <summary>
        /// A missing location service, a null result or 0 all become -1. A lookup returning 5
        /// stores 5.
        /// </summary>
        private void UpdateAssetLocationID(Esxi esxi)
        {
            var locationId = _tsysIpLocations?.GetLocationIdForIp(esxi.IpAddress);
            esxi.Asset.LocationID = locationId.HasValue && locationId != 0 ? locationId.Value : -1;
        }

        /// <summary>
        /// A null ProductInfo leaves the build and version null. Uptime is copied as scanned.
        /// </summary>
        private static void UpdateAssetBuildAndVersionNumber(Esxi esxi)
        {
            esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
            esxi.Asset.Version = esxi.ProductInfo?.Version;
            esxi.Asset.Uptime = esxi.UpTime;
        }

        /// <summary>
        /// OR-ing keeps the flags other scanners have set.
        /// </summary>
        private void UpdateScannedByBasedOnScanResult(Esxi esxi)
        {
            esxi.Asset.ScannedBy |= ScannedBy.VMware;
        }
        /// <summary>
        /// Syncs the asset's MAC list with the host's network devices. It first removes stored MACs
        /// that no device reports, both through the repository and from the collection. It then
        /// adds each non-empty device MAC that the asset lacks and that FilterOnMacsInUse did not
        /// return. Comparisons are exact string matches, so MACs differing only in case count as
        /// distinct.
        /// </summary>
        private void AddMacAddressIfItDoesntExist(Esxi esxi, IDbContext dbContext)
        {
            var context = new ContextManager(_dbContextFactory, dbContext);

            try
            {
                // Materialized with ToList because the collection is modified by the removals
                // below.
                var macsToRemove = esxi.Asset.AssetMacAddresses.Where(p => !esxi.NetworkDevices.Any(c => c.Mac == p.Mac)).ToList();
                if (macsToRemove.Count > 0)
                {
                    _assetMacAddressRepository.RemoveMultiple(macsToRemove, context.Context);
                    foreach (var macAddress in macsToRemove)
                    {
                        esxi.Asset.AssetMacAddresses.Remove(macAddress);
                    }
                }

                // Any MAC in this result is never added to this asset.
                var filteredMacs = _assetMacAddressRepository.FilterOnMacsInUse(esxi.NetworkDevices.Select(p => p.Mac).ToArray(),
                                                                                context.Context);
                foreach (var item in esxi.NetworkDevices.Select(p => p.Mac))
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        // Checked against the growing list, so a MAC reported by two devices is
                        // added only once.
                        if (!IsMacAddressInAssetMacAddresses(esxi, item) && !filteredMacs.Any(p => p == item))
                        {
                            esxi.Asset.AssetMacAddresses.Add(new Domain.AssetMacAddress
                            {
                                Mac = item
                            });
                        }
                    }
                }

                context.SaveChanges();
            }
            finally
            {
                context.Dispose();
            }
        }

        /// <summary>
        /// An exact, case-sensitive match against the asset's current MAC entries.
        /// </summary>
        private static bool IsMacAddressInAssetMacAddresses(Esxi esxi, string mac)
        {
            return esxi.Asset.AssetMacAddresses.Any(p => p.Mac == mac);
        }

        #endregion

        #region Other

        /// <summary>
        /// Sets the datacenter ID on all datastores in datastore clusters and all hosts in host clusters.
        /// </summary>
        /// <param name="vCenter"></param>
        /// <returns></returns>
        private static VCenter SetReferencesClusterDatacentersAndVirtualMachines(VCenter vCenter)
        {
            // Only datastores inside datastore clusters and hosts inside host clusters get a
            // DatacenterId; directly attached ones are left as they are. The passed graph is
            // changed in place and returned.
            foreach (var datacenter in vCenter.Datacenters)
            {
                foreach (var datastore in datacenter.DatastoreClusters
                                                    .SelectMany(p => p.Datastores))
                {
                    datastore.DatacenterId = datacenter.Id;
                }

                foreach (var esxi in datacenter.HostClusters
                                               .SelectMany(p => p.Hosts))
                {
                    esxi.DatacenterId = datacenter.Id;
                }
            }

            return vCenter;
        }

        private void EventLog(string message, Exception e = null, LogLevel level = LogLevel.Information)
        {
            // All messages go to the VMware section with local logging. The level defaults to
            // Information even when an exception is passed.
            Logger.LogSection(LogSection.VMware, level, e, message, LoggingType.Local);
        }
        #endregion
    }
}

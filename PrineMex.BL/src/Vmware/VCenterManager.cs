/*
 * Saves a scanned vCenter into the database by reconciling its tree of datacenters, host clusters,
 * ESXi hosts, datastores and virtual machines with what is already stored, and creating or
 * updating an asset for each host and VM. SaveOrUpdateData drives the flow. It loads the vCenter's
 * asset, snapshots each stored host's asset and network copies, and deletes the stored vCenter. It
 * then splits shared datastore objects, runs ProcessEsxi per host and prunes hosts and VMs that
 * were rejected or excluded. Finally it saves the vCenter twice and deletes other vCenters stored
 * for the same asset. Methods taking an IDbContext wrap it in a ContextManager built from the
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using Microsoft.Extensions.DependencyInjection;

#pragma warning disable 1591
namespace PrineMex.BL.Vmware
{
    [CLSCompliant(false)]

    /// <summary>
    /// Business logic Manager for Vcenter
    /// </summary>
    public class VCenterManager : IVCenterManager
    {

        private readonly IScanConfig scanConfig;

        private readonly IVCenterClient vCenterClient;

        private readonly IDbContextFactory dbContextFactory;

        private readonly IDateTimeService dateTimeService;

        private readonly IVcenterRepository vCenterRepository;

        private readonly IAssetRepository assetRepository;

        private readonly IEsxiRepository esxiRepository;

        private readonly IAssetGroupRepository assetGroupRepository;

        private readonly IVmwareGuestManager vmwareGuestManager;

        private readonly IAssetMacAddressRepository assetMacAddressRepository;

        private readonly IAssetErrorRepository assetErrorRepository;

        private readonly IAssetCustomRepository assetCustomRepository;

        private readonly IIndirectScanRepository indirectScanRepository;

        private readonly IEchoGroupManager echoGroupManager;

        /// <summary>
        /// Constructor
        /// </summary>
        public VCenterManager(IServiceProvider serviceProvider)
        {
            // The null check runs before any resolution, so a missing provider fails with
            // ArgumentNullException rather than a NullReferenceException on the first
            // GetRequiredService.
            if (serviceProvider == null) throw new ArgumentNullException(nameof(serviceProvider));

            // GetRequiredService throws if a service is not registered, so construction fails
            // immediately instead of leaving a field null.
            scanConfig = serviceProvider.GetRequiredService<IScanConfig>();
            vmwareGuestManager = serviceProvider.GetRequiredService<IVmwareGuestManager>();
            vCenterClient = serviceProvider.GetRequiredService<IVCenterClient>();
            dbContextFactory = serviceProvider.GetRequiredService<IDbContextFactory>();
            dateTimeService = serviceProvider.GetRequiredService<IDateTimeService>();
            vCenterRepository = serviceProvider.GetRequiredService<IVcenterRepository>();
            assetRepository = serviceProvider.GetRequiredService<IAssetRepository>();
            esxiRepository = serviceProvider.GetRequiredService<IEsxiRepository>();
            assetGroupRepository = serviceProvider.GetRequiredService<IAssetGroupRepository>();
            assetMacAddressRepository = serviceProvider.GetRequiredService<IAssetMacAddressRepository>();
            assetErrorRepository = serviceProvider.GetRequiredService<IAssetErrorRepository>();
            assetCustomRepository = serviceProvider.GetRequiredService<IAssetCustomRepository>();
            indirectScanRepository = serviceProvider.GetRequiredService<IIndirectScanRepository>();
            echoGroupManager = serviceProvider.GetRequiredService<IEchoGroupManager>();
        }

        /// <inheritdoc />
        public VCenter Scan(string username, string password, string ipAddress)
        {
            // Blocks synchronously on the async client call; GetAwaiter().GetResult() surfaces the
            // client's exception directly rather than wrapped in an AggregateException. The scan
            // config's local IP addresses are passed along with the credentials.
            var vCenter = vCenterClient.ScanVCenter(username, password, ipAddress, scanConfig.LocalIpAddresses).GetAwaiter().GetResult();
            // Every member access is null-conditional, so a null scan result is logged with empty
            // parts and returned to the caller as null.
            Log($"Scanned vCenter on IP address {ipAddress}: {vCenter?.FullHostName}. [{vCenter?.ProductInfo?.OsType} {vCenter?.ProductInfo?.Build}]");
            return vCenter;
        }

        /// <summary>
        /// Saves a vCenter's scan file (FileImportManager's call) as a scan's, in a context of its own.
        /// </summary>
        public void HandleScanResult(VCenter vCenter)
        {
            // A null context is handed down, so the ContextManager in SaveOrUpdateData is built
            // from the factory alone; the returned vCenter id is discarded.
            SaveOrUpdateData(vCenter, null);
        }

        /// <inheritdoc />
        public int SaveOrUpdateData(VCenter vCenter, IDbContext dbContext)
        {
            // Disposed when the method returns, including on the early return when no asset is
            // found.
            using var context = new ContextManager(dbContextFactory, dbContext);

            // The leading space and quotes let the value be appended straight after the word
            // vCenter: a FullName of "Lab" logs as "vCenter 'Lab'.", while a missing name logs as
            // "vCenter.".
            var vcName = vCenter.ProductInfo != null && !string.IsNullOrWhiteSpace(vCenter.ProductInfo.FullName)
                ? $" '{vCenter.ProductInfo.FullName}'"
                : string.Empty;

            Log($"Started saving data for vCenter{vcName}.");

            // Taken once and used as the modification time for every host and VM processed in this
            // call.
            var start = dateTimeService.GetDatabaseDateTime();
            // New ESXi assets created in ProcessEsxi are added to this group, and it is passed on
            // to the VM processing.
            var assetGroup = assetGroupRepository.GetAssetGroupById(0, context.Context);
            // Flattens standalone hosts and cluster hosts of every datacenter; null Datacenters
            // gives an empty list. The list holds the same Esxi instances as the graph, so later
            // removals from the graph do not shorten it and every host is still visited.
            var esxiFromVCenter = vCenter.Datacenters?.SelectMany(d => d.Hosts.Concat(d.HostClusters.SelectMany(hc => hc.Hosts))).ToList() ?? new List<Esxi>();
            if (vCenter.Asset == null)
            {
                Log($"Loading asset data for vCenter{vcName}.");
                vCenter.Asset = assetRepository.GetAsset(vCenter.AssetId, context.Context);
            }

            // If the asset cannot be loaded, nothing is written and 0 is returned in place of a
            // vCenter id.
            if (vCenter.Asset == null)
            {
                Log($"Could not load asset data for vCenter{vcName} with AssetId: {vCenter.AssetId}.", null, LogLevel.Warning);
                return 0;
            }

            // A null lock counts as unlocked; only an explicit true keeps the stored description.
            if (vCenter.Asset.Descriptionlock == null || vCenter.Asset.Descriptionlock.Value == false)
            {
                vCenter.Asset.Description = vCenter.ProductInfo?.FullName;
            }

            vCenter.Asset.Mac = vCenter.Asset.Mac?.ToUpperInvariant();
            // The VMware flag is OR-ed in, so flags from other scan types stay set.
            vCenter.Asset.ScannedBy |= ScannedBy.VMware;

            // Looks up by asset id or by vCenter id, so a re-scan finds the stored copy even if
            // one of the two changed.
            var storedVCenter = vCenterRepository.GetVCenterWithEsxiAssetsByIdOrAssetId(vCenter.AssetId, vCenter.Id, context.Context);
            // Stays null for a vCenter not yet stored; ProcessEsxi then skips the in-memory
            // fallback lookup.
            Dictionary<Esxi, List<object>> vAppsPerEsxi = null;

            if (storedVCenter != null && !storedVCenter.Datacenters.IsNullOrEmpty())
            {
                Log($"Found existing vCenter{vcName} in database.");

                // Stored hosts without an asset are detached first, together with their
                // datastores, so the snapshot built below contains only hosts that have an asset.
                var esxiWithoutAsset = storedVCenter.Datacenters
                    .SelectMany(d => d.Hosts.Concat(d.HostClusters.SelectMany(hc => hc.Hosts)))
                    .Where(h => h.Asset == null)
                    .ToList();
                if (esxiWithoutAsset.Count > 0)
                {
                    RemoveEsxiFromVCenter(storedVCenter, esxiWithoutAsset);
                }

                //save vapps in memory, remove vCenter from db because we will be adding it ourselves later,
                //if we don't remove it we might get an exception cause of reentrancy in cascaded deletes
                vAppsPerEsxi = GetVirtualMachinesPerEsxi(storedVCenter);
                vCenterRepository.RemoveVCenter(storedVCenter, context.Context);
            }

            // Runs before the per-host loop so no two hosts hold the same datastore object; later
            // removals of one host's datastores then leave the other hosts' entries in place.
            AddDatastoreAndDataceterSameObjects(vCenter, esxiFromVCenter, vcName);

            Log($"Found {esxiFromVCenter.Count} hosts for vCenter{vcName}.");
            var removedEsxi = new List<Esxi>();
            // Each host is processed on its own: an exception is logged and the loop continues,
            // and a host that throws is not added to removedEsxi. A false return (host not
            // connected, asset excluded, or no usable asset id) marks the host for removal.
            foreach (var esxi in esxiFromVCenter)
            {
                try
                {
                    if (!ProcessEsxi(esxi, start, assetGroup, vAppsPerEsxi, context.Context))
                    {
                        removedEsxi.Add(esxi);
                    }
                }
                catch (Exception ex)
                {
                    Log($"Failed processing esxi host '{esxi.IpAddress}' '{esxi.GetMacAddress}' assetId '{esxi.AssetId}'", ex, LogLevel.Error);
                }
            }

            if (removedEsxi.Count > 0)
            {
                try
                {
                    // Removal is from the incoming graph only; a failure here is logged as a
                    // warning and saving continues.
                    RemoveEsxiFromVCenter(vCenter, removedEsxi);
                }
                catch (Exception ex)
                {
                    Log($"Failed removing excluded esxi hosts from vCenter", ex, LogLevel.Warning);
                }
            }

            // Runs after ProcessEsxi because that is where AssetId is set; a new host whose
            // processing threw before its asset was saved still has AssetId 0 and is dropped here.
            RemoveExcludedEsxi(vCenter, vcName);

            Log($"Started updating vCenter{vcName}.");

            // The first save returns the instance that is stored. ClearHostReferencesInDatacenter
            // reads datacenter and cluster Ids from it, so it must run after this save; the second
            // save writes the values it assigned.
            var toBeInsertedVCenter = vCenterRepository.AddOrUpdateAndSave(vCenter, context.Context);

            Log("Successfully processed vCenter, now inserting it in the database.");

            ClearHostReferencesInDatacenter(toBeInsertedVCenter);

            Log($"Inserting{vcName} in the database.");
            var vCenterId = vCenterRepository.AddOrUpdateAndSave(toBeInsertedVCenter, context.Context).Id;
            // Runs only after the kept id is known, so the vCenter just saved is never among those
            // removed.
            RemoveOtherVCentersForAsset(toBeInsertedVCenter.AssetId, vCenterId, vcName, context.Context);
            // Final flush for pending changes, including removals made by
            // RemoveOtherVCentersForAsset.
            context.SaveChanges();
            Log($"Inserted{vcName} in the database with virtualmachines, vCenter.Id: {vCenterId}.");

            return vCenterId;
        }

        /// <summary>
        /// Removes the other vCenters that are stored for the same asset.
        /// </summary>
        /// <param name="assetId">The asset ID of the vCenter.</param>
        /// <param name="vCenterId">The ID of the vCenter instance that is kept.</param>
        /// <param name="vCenterName">The name of the vCenter instance.</param>
        /// <param name="dbContext">The database context.</param>
        private void RemoveOtherVCentersForAsset(int assetId, int vCenterId, string vCenterName, IDbContext dbContext)
        {
            // The kept id is filtered out; for stored ids 3, 7 and 9 with kept id 7, vCenters 3
            // and 9 are removed.
            List<int> vCenterIds = vCenterRepository.GetVCenterIdsByAssetId(assetId, dbContext)
                .Where(id => id != vCenterId)
                .ToList();

            if (vCenterIds.Count == 0)
            {
                return;
            }

            Log($"Removing vCenters {string.Join(", ", vCenterIds)} with asset ID {assetId}" +
                $" that were replaced by vCenter{vCenterName}.");

            // Each removal is attempted on its own, so one failure is logged as a warning and the
            // remaining ids are still removed.
            foreach (var id in vCenterIds)
            {
                try
                {
                    vCenterRepository.RemoveVCenter(id, dbContext);
                }
                catch (Exception ex)
                {
                    Log($"Failed to remove vCenter '{id}' with asset ID {assetId}" +
                        $" replaced by vCenter{vCenterName}.", ex, LogLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Pairs each host with each of its datastores and groups the pairs by datastore equality.
        /// For a datastore held by more than one host, the first host keeps the original and every
        /// other host gets its own copy. The copy is also added to the datacenter, or else the
        /// datastore cluster, that lists the original. Example: DS1 on hosts A, B and C leaves A
        /// with DS1, gives B and C one copy each, and the datacenter then lists DS1 plus two
        /// copies.
        /// </summary>
        private static void AddDatastoreAndDataceterSameObjects(VCenter vCenter, List<Esxi> esxiFromVCenter, string vcName)
        {
            var esxiDatastores = new List<Tuple<Esxi, Datastore>>();
            foreach (var esxi in esxiFromVCenter)
            {
                foreach (var datastore in esxi.Datastores)
                {
                    esxiDatastores.Add(new Tuple<Esxi, Datastore>(esxi, datastore));
                }
            }

            // Groups with a single pair are dropped, so unshared datastores are never copied.
            var sharedDatastores = esxiDatastores
                .GroupBy(pair => pair.Item2)
                .Where(group => group.Count() > 1)
                .ToList();

            if (sharedDatastores.Any())
            {
                Log("Creating separate datastore objects for datastores shared by multiple esxi hosts in vCenter" + vcName);
            }

            foreach (var group in sharedDatastores)
            {
                // Skip(1) leaves the first host in each group with the original object.
                foreach (var pair in group.Skip(1))
                {
                    // The original is removed and the copy appended, so the copy ends up last in
                    // that host's datastore list.
                    pair.Item1.Datastores.Remove(pair.Item2);
                    var datastoreCopy = new Datastore(pair.Item2);
                    pair.Item1.Datastores.Add(datastoreCopy);

                    // The container is found through the original datastore; the datacenter is
                    // searched first, then the datastore clusters. If neither lists it, the copy
                    // exists only in the host's list.
                    var datacenter = vCenter.Datacenters?.FirstOrDefault(d => d.Datastores.Any(ds => Equals(ds, pair.Item2)));
                    if (datacenter == null)
                    {
                        var datastoreCluster = vCenter.Datacenters?
                            .SelectMany(d => d.DatastoreClusters)
                            .FirstOrDefault(c => c.Datastores.Any(ds => Equals(ds, pair.Item2)));
                        datastoreCluster?.Datastores.Add(datastoreCopy);
                    }
                    else
                    {
                        datacenter.Datastores.Add(datastoreCopy);
                    }
                }
            }
        }

        /// <summary>
        /// Drops hosts whose AssetId is still 0 after processing, then strips VMs flagged
        /// IsExcluded from the remaining hosts and logs each removal.
        /// </summary>
        private static void RemoveExcludedEsxi(VCenter vCenter, string vcName)
        {
            // Taken before any removal, so Except below works against the full host list.
            var allEsxi = vCenter.Datacenters?.SelectMany(d => d.Hosts.Concat(d.HostClusters.SelectMany(hc => hc.Hosts))).ToList()
                ?? new List<Esxi>();

            var excludedEsxis = allEsxi.Where(esxi => esxi.AssetId == 0).ToList();

            foreach (var excluded in excludedEsxis)
            {
                Log($"Excluding esxi host {excluded.FullHostName} '{excluded.IpAddress}' from vCenter{vcName}.", null, LogLevel.Warning);
            }

            if (excludedEsxis.Count > 0)
            {
                RemoveEsxiFromVCenter(vCenter, excludedEsxis);
            }

            foreach (var esxi in allEsxi.Except(excludedEsxis))
            {
                // The excluded VMs are collected before RemoveAll so they can still be logged
                // afterwards.
                var vmsFromHost = esxi.VirtualMachines.Where(vm => vm.IsExcluded).ToList();
                if (vmsFromHost.Count == 0)
                {
                    continue;
                }

                esxi.VirtualMachines.RemoveAll(vm => vm.IsExcluded);
                foreach (var virtualMachine in vmsFromHost)
                {
                    //for logging
                    var name = string.IsNullOrEmpty(virtualMachine.HostName)
                        ? virtualMachine.ConfigName
                        : virtualMachine.HostName;
                    Log($"Excluding VirtualMachine: '{name}' " +
                        $"InternalId: '{virtualMachine.InternalKey}' " +
                        $"IP: '{virtualMachine.GetIpAddress}' " +
                        $"Esxi host: '{esxi.FullHostName}' in vCenter{vcName}.", null, LogLevel.Warning);
                }
            }
        }

        /// <summary>
        /// This is just the initial start for esxi hosts, can still be excluded later on.
        /// </summary>
        private static void SetPropertiesForEsxi(Esxi esxi)
        {
            // A host with a blank full host name keeps its blank IP. If name resolution yields
            // null, IpAddress becomes null.
            if (!string.IsNullOrWhiteSpace(esxi.FullHostName))
            {
                esxi.IpAddress = esxi.FullHostName.GetIpAddressFromHostName()?.ToString();
            }
        }

        /// <summary>
        /// Works in two passes. First, each datastore of a removed host is taken out of the first
        /// datacenter (standalone hosts) or datastore cluster (cluster hosts) that lists it. Then
        /// each host is taken out of the first datacenter host list or host cluster that contains
        /// it. A null vCenter or null Datacenters is a no-op.
        /// </summary>
        private static void RemoveEsxiFromVCenter(VCenter vCenter, List<Esxi> esxiToRemove)
        {
            if (vCenter?.Datacenters == null)
            {
                return;
            }

            // Both lists are built before anything is removed; whether a datastore belongs to a
            // standalone or a cluster host decides which containers are searched for it.
            var hostDatastores = vCenter.Datacenters.SelectMany(d => d.Hosts.SelectMany(h => h.Datastores)).ToList();
            var clusterHostDatastores = vCenter.Datacenters.SelectMany(d => d.HostClusters.SelectMany(hc => hc.Hosts.SelectMany(h => h.Datastores))).ToList();

            foreach (var datastore in esxiToRemove.SelectMany(esxi => esxi.Datastores).ToList())
            {
                // A datastore found among standalone hosts is removed from only the first
                // datacenter that lists it, because of the break.
                if (hostDatastores.Count > 0 && hostDatastores.Contains(datastore))
                {
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        if (datacenter.Datastores.Contains(datastore))
                        {
                            datacenter.Datastores.Remove(datastore);
                            break;
                        }
                    }
                }
                else if (clusterHostDatastores.Count > 0 && clusterHostDatastores.Contains(datastore))
                {
                    // The removed flag ends the outer datacenter loop once one cluster has dropped
                    // the datastore.
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        bool removed = false;
                        foreach (var clstr in datacenter.DatastoreClusters)
                        {
                            if (clstr.Datastores.Contains(datastore))
                            {
                                clstr.Datastores.Remove(datastore);
                                removed = true;
                                break;
                            }
                        }

                        if (removed) break;
                    }
                }
            }

            // Snapshot of where each host sits, taken after the datastore pass and before any host
            // is removed.
            var allHostsFromVCenter = vCenter.Datacenters.SelectMany(d => d.Hosts).ToList();
            var allEsxiClusterHostsFromVCenter = vCenter.Datacenters.SelectMany(d => d.HostClusters.SelectMany(x => x.Hosts)).ToList();

            foreach (var esxi in esxiToRemove)
            {
                if (allHostsFromVCenter.Count > 0 && allHostsFromVCenter.Contains(esxi))
                {
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        if (datacenter.Hosts.Contains(esxi))
                        {
                            datacenter.Hosts.Remove(esxi);

                            break;
                        }
                    }
                }
                else if (allEsxiClusterHostsFromVCenter.Count > 0 && allEsxiClusterHostsFromVCenter.Contains(esxi))
                {
                    foreach (var datacenter in vCenter.Datacenters)
                    {
                        bool removed = false;
                        foreach (var esxiClstr in datacenter.HostClusters)
                        {
                            if (esxiClstr.Hosts.Contains(esxi))
                            {
                                esxiClstr.Hosts.Remove(esxi);
                                removed = true;
                                break;
                            }
                        }

                        if (removed) break;
                    }
                }
            }
        }

        /// <summary>
        /// Drops the last dot-separated label together with its dot. For "corp.example.local" the
        /// last label has length 5, so Remove(18 - 1 - 5 = 12) returns "corp.example". A value
        /// without a dot is returned unchanged; a null host or a blank domain gives an empty
        /// string.
        /// </summary>
        private static string RemoveHostNameDomainFromDomainName(Esxi esxi)
        {
            if (string.IsNullOrWhiteSpace(esxi?.DomainName))
            {
                return string.Empty;
            }

            if (esxi.DomainName.Contains("."))
            {
                return esxi.DomainName.Remove(esxi.DomainName.Length - 1 -
                   esxi.DomainName.Split('.').Last().Length);
            }

            return esxi.DomainName;
        }

        /// <summary>
        /// Per host, collect its asset and copies of its network devices.
        /// </summary>
        private static Dictionary<Esxi, List<object>> GetVirtualMachinesPerEsxi(VCenter vCenter)
        {
            var hostsVmApps = vCenter.Datacenters
                .SelectMany(d => d.Hosts.Concat(d.HostClusters.SelectMany(hc => hc.Hosts)))
                .ToDictionary(h => h, h => (object)h.Asset);

            var networks = vCenter.Datacenters
                .SelectMany(d => d.Hosts.Concat(d.HostClusters.SelectMany(hc => hc.Hosts)))
                .ToDictionary(h => h, h => h.NetworkDevices);

            var hostVMs = new Dictionary<Esxi, List<object>>();

            foreach (var vm in hostsVmApps)
            {
                var existingVMs = new List<object> { vm.Value };
                foreach (var network in networks)
                {

                    // Both dictionaries come from the same host sequence, so the matching key is
                    // the same instance and reference equality finds it.
                    if (ReferenceEquals(network.Key, vm.Key))
                    {
                        var copyNetworks = new List<object>();
                        foreach (var net in network.Value)
                        {
                            // Copies are taken because the stored vCenter is removed right after
                            // this snapshot is made.
                            copyNetworks.Add(new VmwareNetwork(net));
                        }

                        existingVMs.AddRange(copyNetworks);
                        break;
                    }
                }
                hostVMs.Add(vm.Key, existingVMs);
            }

            return hostVMs;
        }

        /// <summary>
        /// AssetUnique is derived from the ESXi type, empty domain and name, the host's MAC and its
        /// UUID. AssetName is left for the caller to set; vendor and model go into a new
        /// AssetCustom entry.
        /// </summary>
        private static Asset CreateAsset(Esxi esxi, DateTime createTime)
        {
            var assetCustom = new Asset.CreateAssetUniqueModel
            {
                AssetType = AssetTypes.VMwareESXi,
                Domain = string.Empty,
                AssetName = string.Empty,
                Mac = esxi.GetMacAddress,
                Uuid = esxi.Uuid
            };

            return new Asset()
            {
                AssetUnique = Asset.CreateAssetUnique(assetCustom),
                Firstseen = createTime,
                Assettype = AssetTypes.VMwareESXi,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>() { new AssetCustom
                {
                    Manufacturer = esxi.Vendor,
                    Model = esxi.Model,
                } },
                ManualMAC = false,
            };
        }

        /// <summary>
        /// Requires esxi.Asset; a null host or asset throws ArgumentException. It copies hardware,
        /// network, version and scan-server data onto the asset, then applies the lock rules.
        /// </summary>
        private void VmwareAssetToBeGenerated(Esxi esxi)
        {
            Log("Processing asset data for IP " + esxi?.IpAddress);
            if (esxi?.Asset == null)
            {
                throw new ArgumentException(nameof(esxi));
            }

            // Hostname falls back to the IP; ApplyEsxiLocks later uses Hostname equal to IpAddress
            // to pick the IP as the asset name.
            esxi.Hostname ??= esxi.IpAddress;
            // Two integer divisions by 1024, for example 17179869184 becomes 16384; remainders are
            // discarded.
            esxi.Asset.Memory = (esxi.MemorySize / 1024) / 1024;
            esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
            // Counts comma-separated entries, so "a,b" gives 2; a null description leaves
            // NrProcessors null.
            esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
            esxi.Asset.IPAddress = esxi.IpAddress;
            esxi.Asset.IPNumeric = esxi.IpAddress.IPtoIPnumeric();
            esxi.Asset.Domain = RemoveHostNameDomainFromDomainName(esxi);
            esxi.Asset.Scanserver = scanConfig.ThisServer;
            esxi.Asset.ServiceVersion = scanConfig.ServiceVersion;
            // Last-seen and last-tried are set only when the scan config allows it for VMware
            // indirect scans; both get the same timestamp.
            if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.VMware))
            {
                DateTime now = dateTimeService.GetDatabaseDateTime();
                esxi.Asset.Lastseen = now;
                esxi.Asset.Lasttried = now;
            }
            var locationId = scanConfig.TsysIPLocations.GetLocationIdForIp(esxi.IpAddress);
            Log($"Location ID recieved from TsysIPLocation is {locationId} for IP address {esxi.IpAddress}");
            // A location id of 0 from the lookup is stored as -1; any other id is kept as is.
            esxi.Asset.LocationID = locationId == 0 ? -1 : locationId;

            esxi.Asset.Mac = esxi.GetMacAddress?.ToUpperInvariant();
            // 17 is the length of a MAC written as six colon-separated hex pairs, so an
            // AssetUnique of that length is used as the MAC when the host reports none.
            if (esxi.Asset.Mac == null && esxi.Asset.AssetUnique?.Length == 17)
            {
                //some vmware esxi servers don't return a mac, but return it in uuid
                esxi.Asset.Mac = esxi.Asset.AssetUnique;
            }

            esxi.Asset.BuildNumber = Utils.CleanBuildNumber(esxi.ProductInfo?.Build);
            esxi.Asset.Version = esxi.ProductInfo?.Version;
            esxi.Asset.Uptime = esxi.UpTime;

            esxi.Asset.ScannedBy |= ScannedBy.VMware;

            // Runs last, so the lock checks see the Hostname and Model values already set above.
            ApplyEsxiLocks(esxi);
        }

        /// <summary>
        /// Description, asset name and asset type are each overwritten only when their lock is not
        /// true. The name is the IP when Hostname equals the IP (the fallback set earlier) and the
        /// full host name otherwise; an empty result falls back to the UUID.
        /// </summary>
        private void ApplyEsxiLocks(Esxi esxi)
        {
            if (esxi.Asset.Descriptionlock == null || esxi.Asset.Descriptionlock.Value == false)
            {
                esxi.Asset.Description = esxi.Model;
            }

            if (esxi.Asset.AssetNameLock == null || esxi.Asset.AssetNameLock.Value == false)
            {
                esxi.Asset.AssetName = esxi.Hostname == esxi.IpAddress ? esxi.IpAddress : esxi.FullHostName;

                if (string.IsNullOrEmpty(esxi.Asset.AssetName))
                {
                    esxi.Asset.AssetName = esxi.Uuid;
                }
            }

            if (esxi.Asset.AssetTypeLock != true)
            {
                esxi.Asset.Assettype = AssetTypes.VMwareESXi;
            }
            Log("Processing done for asset data via the VMware API for IP address " + esxi.IpAddress);
        }

        /// <summary>
        /// First deletes stored MACs that no host network device reports anymore, both in the
        /// repository and on the asset's collection. It then adds each device MAC that is non-empty
        /// and non-zero, is not already on the asset, and is not returned by FilterOnMacsInUse.
        /// Each added MAC is tagged as found by VMware. Finally it saves and marks the device MACs
        /// as last seen by VMware.
        /// </summary>
        private void AddMacAddressesToAsset(Esxi esxi, IDbContext dbContext)
        {
            using var context = new ContextManager(dbContextFactory, dbContext);

            // MACs are compared as exact strings, so a stored MAC that differs only in letter case
            // counts as no longer present.
            var nonHostMacs = esxi.Asset.AssetMacAddresses.Where(m => !esxi.NetworkDevices.Any(n => n.Mac == m.Mac)).ToList();
            if (nonHostMacs.Count > 0)
            {
                assetMacAddressRepository.RemoveMultiple(nonHostMacs, context.Context);

                foreach (var nonHostMac in nonHostMacs)
                {
                    esxi.Asset.AssetMacAddresses.Remove(nonHostMac);
                }
            }

            //filter on macs in use
            var filteredMacs = assetMacAddressRepository.FilterOnMacsInUse(esxi.NetworkDevices.Select(n => n.Mac).ToArray(), context.Context);

            foreach (var networkDevice in esxi.NetworkDevices)
            {
                if (!string.IsNullOrEmpty(networkDevice.Mac) && !MacAddressHelper.IsZeroMac(networkDevice.Mac) &&
                    !AddExchangeServerMacToHost(esxi, networkDevice.Mac) && !filteredMacs.Any(m => m == networkDevice.Mac))
                {
                    esxi.Asset.AssetMacAddresses.Add(new AssetMacAddress
                    { Mac = networkDevice.Mac, FoundByLastScanTypeBitmask = ScannedBy.VMware });
                }
            }
            context.SaveChanges();

            assetMacAddressRepository.MarkLastSeenByScanType(esxi.NetworkDevices?.Where(n => !string.IsNullOrEmpty(n.Mac)).Select(n => n.Mac).ToList(), ScannedBy.VMware, true, context.Context);
        }

        /// <summary>
        /// True when the asset already holds this MAC; the caller uses it to avoid adding a
        /// duplicate address row.
        /// </summary>
        private static bool AddExchangeServerMacToHost(Esxi esxi, string mac)
        {
            return esxi.Asset.AssetMacAddresses.Any(am => am.Mac == mac);
        }

        /// <summary>
        /// Runs on the instance returned by the first save and copies each datacenter's Id onto its
        /// datastore-cluster datastores and hosts, and each host cluster's Id onto its hosts. It
        /// also logs hosts without VMs and calls ClearVmsFromFile on the others. A null vCenter or
        /// null Datacenters is a no-op.
        /// </summary>
        private static void ClearHostReferencesInDatacenter(VCenter vCenter)
        {
            if (vCenter?.Datacenters == null)
            {
                return;
            }

            foreach (var dataCenter in vCenter.Datacenters)
            {
                foreach (var dsc in dataCenter.DatastoreClusters)
                {
                    foreach (var ds in dsc.Datastores)
                    {
                        ds.DatacenterId = dataCenter.Id;
                    }
                }

                foreach (var esxi in dataCenter.Hosts)
                {
                    esxi.DatacenterId = dataCenter.Id;
                    LogNoVmsForEsxi(esxi);
                }

                foreach (var esxiClstr in dataCenter.HostClusters)
                {
                    foreach (var esxi in esxiClstr.Hosts)
                    {
                        esxi.DatacenterId = dataCenter.Id;
                        esxi.EsxiClusterId = esxiClstr.Id;
                        LogNoVmsForEsxi(esxi);
                    }
                }
            }
        }

        private static void LogNoVmsForEsxi(Esxi esxi)
        {
            // A host without VMs is only logged as skipped; ClearVmsFromFile is called only for
            // hosts that have VMs.
            if (esxi.DoesntHaveVms())
            {
                Log($"Skipping esxi host: {esxi.FullHostName} '{esxi.IpAddress}', virtual machine count: {esxi.VirtualMachines.Count} (even after all exclusion checks).", null, LogLevel.Warning);
            }
            else
            {
                esxi.ClearVmsFromFile();
            }
        }

        private static void Log(string message, Exception exception = null, LogLevel loggerLevel = LogLevel.Info)
        {
            // Every message goes to the VcenterManager log section; the level defaults to Info and
            // the exception to null.
            Logger.LogSection(LogSection.VcenterManager, loggerLevel, exception, message);
        }

        /// <summary>
        /// Matches the incoming host to a stored host (by MAC, UUID and serial, else through the
        /// snapshot) and to an asset. It then updates or creates that asset, or only references it
        /// when the exclusivity check applies, and finally saves each VM asset. It returns false
        /// when the host should be dropped from the vCenter: a matched stored host that is not
        /// connected, an excluded asset or asset type, or an exclusive asset with no id.
        /// </summary>
        private bool ProcessEsxi(Esxi esxi, DateTime modificationTime, AssetGroup parentGroup, Dictionary<Esxi, List<object>> vmAppsPerEsxi, IDbContext dbContext)
        {
            Log("Starting processing of Esxi host " + esxi.FullHostName + ".");

            using var context = new ContextManager(dbContextFactory, dbContext);

            Asset existingAsset = null;
            var macAddress = esxi.GetMacAddress;
            var existingEsxi = esxiRepository.GetEsxiIncludingEsxiAssetByMacAddressAndUuidAndSerial(macAddress, esxi.Uuid, esxi.Serial, context.Context);
            // The fallback matches the snapshot by MAC and UUID only. A default KeyValuePair has a
            // null key, so comparing against it detects that no entry matched.
            if (existingEsxi == null && !vmAppsPerEsxi.IsNullOrEmpty())
            {
                var kvpMatch = vmAppsPerEsxi.FirstOrDefault(kvp => kvp.Key.GetMacAddress == macAddress && kvp.Key.Uuid == esxi.Uuid);
                if (!kvpMatch.Equals(default(KeyValuePair<Esxi, List<object>>)))
                {
                    // If the esxi is not allowed to run LS, but can be found in vcenter, get the asset data for the esxi
                    existingEsxi = kvpMatch.Key;
                    // The snapshot list holds the asset first and the network copies after it;
                    // OfType separates them again.
                    existingEsxi.Asset = kvpMatch.Value.OfType<Asset>().Select(a => a).FirstOrDefault();
                    existingEsxi.NetworkDevices = kvpMatch.Value.OfType<VmwareNetwork>().ToList();
                }
            }

            // Resolves the IP from the host name only when no IP was reported, before it is
            // compared with the stored host below.
            if (string.IsNullOrWhiteSpace(esxi.IpAddress))
            {
                SetPropertiesForEsxi(esxi);
            }

            if (existingEsxi != null)
            {
                var esxiConnectionState = esxi.ConnectionState;
                var connected = ConnectionState.Connected.ToString();
                // Compared case-insensitively with the enum name. A matched host in any other
                // state loses its VMs and network devices and returns false, so the caller removes
                // it. Hosts with no stored match skip this check.
                if (!string.Equals(esxiConnectionState, connected, StringComparison.InvariantCultureIgnoreCase))
                {
                    esxi.VirtualMachines.Clear();
                    esxi.NetworkDevices.Clear();
                    return false;
                }

                existingAsset = existingEsxi.Asset;
                if (scanConfig.AssetIsExcluded(existingAsset))
                {
                    return false;
                }

                // When the scan gave no host name and the stored host name is not just its IP, the
                // stored network details and states are carried over. The network device list is
                // copied into a new list holding the same elements.
                if (esxi.Hostname == null && !string.Equals(existingEsxi.Hostname, esxi.IpAddress,
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    esxi.Hostname = existingEsxi.Hostname;
                    esxi.DnsAddresses = existingEsxi.DnsAddresses;
                    esxi.DefaultGateway = existingEsxi.DefaultGateway;
                    esxi.DomainName = existingEsxi.DomainName;
                    esxi.Dhcp = existingEsxi.Dhcp;
                    esxi.ConnectionState = existingEsxi.ConnectionState;
                    esxi.PowerState = existingEsxi.PowerState;
                    esxi.HostMaxVirtualDiskCapacity = existingEsxi.HostMaxVirtualDiskCapacity;
                    esxi.NetworkDevices = existingEsxi.NetworkDevices.Select(a => a).ToList();
                }

                if (string.IsNullOrWhiteSpace(esxi.IpAddress) && !string.IsNullOrWhiteSpace(existingEsxi.IpAddress))
                {
                    esxi.IpAddress = existingEsxi.IpAddress;
                }

                Log("Removing old Esxi host " + existingEsxi.FullHostName + ".");
                //Added adding asset to null because it seems to break things but still keep the process chain ongoing like vms being deleted
                existingEsxi.Asset = null;
                // The stored host row is deleted and saved right away, before the asset lookup and
                // save that follow.
                esxiRepository.RemoveEsxi(existingEsxi.Id, context.Context);
                context.SaveChanges();
            }

            if (existingAsset == null)
            {
                var mac = esxi.GetMacAddress;
                // Lookups go from most to least specific: asset-unique, then MAC, then UUID, then
                // host name.
                existingAsset = assetRepository.GetAssetByAssetUnique(mac, context.Context)
                    ?? assetRepository.GetAssetByMacAddress(mac, context.Context)
                    ?? assetRepository.GetAssetByUuid(esxi.Uuid, context.Context)
                    ?? assetRepository.GetAssetByName(esxi.FullHostName, context.Context);
            }

            if (existingAsset == null)
            {
                if (scanConfig.AssetIsExcludedOnAssetType(AssetTypes.VMwareESXi))
                {
                    return false;
                }

                //set the asset name early, so that the logging makes sense
                var assetName = esxi.FullHostName ?? esxi.IpAddress;
                if (string.IsNullOrEmpty(assetName))
                {
                    assetName = esxi.Hostname ?? esxi.Uuid;
                }

                Log("Creating new VMware Esxi asset with asset name: " + assetName + ".");

                existingAsset = CreateAsset(esxi, modificationTime);
                existingAsset.AssetName = assetName;
                parentGroup.Assets.Add(existingAsset);

                //if we have no uuid, just copy the assetunique, which is a unique string based on mac or something else uniqueish
                //(used to be based on ip, so some situations are stayed the same when first added)
                if (string.IsNullOrWhiteSpace(esxi.Uuid))
                {
                    // A UUID is taken from AssetUnique when it parses as a GUID; otherwise a
                    // random one is generated, so the value is not stable across runs.
                    esxi.Uuid = Guid.TryParse(existingAsset.AssetUnique, out var guid) ? guid.ToString()
                        : Guid.NewGuid().ToString(); //potential new uuid generated
                }
            }
            else if (scanConfig.AssetIsExcluded(existingAsset))
            {
                return false;
            }

            // Uses the asset's unique value, IP and MAC; when the asset is exclusive, the out
            // parameters give a computer name and possibly a stored asset id.
            var isExclusiveToLs = echoGroupManager.IsExclusiveToDalteLor(existingAsset.AssetUnique, existingAsset.IPAddress, existingAsset.Mac, context.Context, out var computerName, out var assetId);
            // Decided once per host and reused for every VM on it below.
            var makeActiveIndirect = scanConfig.MakeActiveIndirect(ScannedBy.VMware, true);

            if (isExclusiveToLs)
            {
                //Use the assetId of the existing asset or the number we just got from the database, whichever is found first
                var exclusiveAssetId = existingAsset.Id != 0 ? existingAsset.Id : assetId ?? 0;
                if (exclusiveAssetId == 0)
                {
                    Log($"Asset {existingAsset.AssetName} with computerName: {computerName} should be {nameof(ScannedBy.Echo)} exclusive but existing Asset couldn't be found, skipping.");
                    return false;
                }

                if (existingAsset.Id == 0)
                {
                    // A new, unsaved asset is withdrawn from the group so it is not inserted.
                    parentGroup.Assets.Remove(existingAsset);
                }

                existingAsset.ScannedBy |= ScannedBy.VMware;
                //Remove VM so later on we don't add a virtual machine for this exclusive echo asset.
                esxi.Asset = null;
                esxi.AssetId = exclusiveAssetId;

                Log($"Esxi host {existingAsset.AssetName} from VM: {computerName} will not be inserted or used to create a virtualmachine because of the exclusion, but a reference is made to it.");
                //Make sure the asset gets into the database, while not complementing and inserting the rest.
                //If existingAsset has no id, we try to make it active for later complementing and insertion of the rest of the data.
                indirectScanRepository.AddOrUpdateAndSave(exclusiveAssetId, ScannedBy.IndirectChild, context.Context, modificationTime);
            }
            else
            {
                // Only an asset that already has an id gets its id copied to the host and its
                // credential, connection and VMware errors cleared; new assets get their id after
                // the save below.
                if (existingAsset.Id != 0)
                {
                    esxi.AssetId = existingAsset.Id;
                    assetErrorRepository.RemoveCredentialAndConnectionAndVmwareErrors(existingAsset.Id, context.Context);
                }

                existingAsset.ScannedBy |= ScannedBy.VMware;
                esxi.Asset = existingAsset;
                VmwareAssetToBeGenerated(esxi);
                AddMacAddressesToAsset(esxi, context.Context);
                if (esxi.Asset.AssetCustom == null)
                {
                    //AssetCustom will only be loaded by the database if an asset already exists.
                    //We have to get these fields, because the lock are on there, to find out if a lock was applied
                    //If we don't do this the assetcustom entity will be overwritten with the new vmware entity
                    //causing newly created vmware assets not having any not null fields in the assetcustom table.
                    AssetCustom assetCustomFromDatabase = esxi.AssetId == 0 ? null :
                        assetCustomRepository.GetByAssetId(esxi.AssetId, context.Context);
                    esxi.Asset.AssetCustom = assetCustomFromDatabase != null ? new List<AssetCustom>() {

                        assetCustomFromDatabase } : new List<AssetCustom>();
                }

                // Lock checks and the scanned serial apply only to the first AssetCustom entry; an
                // empty list skips both.
                if (!esxi.Asset.AssetCustom.IsNullOrEmpty())
                {
                    var existingAssetCustom = esxi.Asset.AssetCustom.First();
                    vmwareGuestManager.CheckAssetCustomLocks(existingAssetCustom, modificationTime, esxi.Version, esxi.Model, esxi.Serial, esxi.Vendor);
                    existingAssetCustom.SerialNumberScanned = esxi.Serial;
                }

                assetRepository.AddOrUpdateAndSave(esxi.Asset, context.Context);
                // Copies the id back after the save so a new host no longer has AssetId 0, which
                // RemoveExcludedEsxi would otherwise drop.
                esxi.AssetId = esxi.Asset.Id;
                assetGroupRepository.UpdateAndSave(parentGroup, context.Context);
                indirectScanRepository.AddOrUpdateAndSave(esxi.Asset.Id, ScannedBy.IndirectChild, context.Context, modificationTime);
                if (makeActiveIndirect)
                {
                    //If we don't have assetCustom yet for the esxi host it is the same as unknown,
                    //which is also can be found in CanChangeStateOnRescan as a valid state to change
                    int assetCustomState = esxi.Asset.AssetCustom.FirstOrDefault()?.State ?? 0;

                    if (scanConfig.CanChangeStateOnRescan(assetCustomState))
                    {
                        Log("Setting state to active.");
                        assetCustomRepository.SetAssetCustomState(esxi.Asset.Id, AssetCustomStateEnum.Active, context.Context);
                    }
                }
            }

            // Collects VMs to drop from the host: those flagged excluded and those whose
            // processing threw.
            var virtualMachines = new List<VirtualMachine>();
            foreach (var virtualMachine in esxi.VirtualMachines)
            {
                try
                {
                    string name = string.IsNullOrEmpty(virtualMachine.HostName) ? virtualMachine.ConfigName : virtualMachine.HostName;
                    vmwareGuestManager.TranslateToolsFields(virtualMachine);
                    Log("Processing VirtualMachine " + name + ".");

                    // Creates or updates the VM's asset and may flag it excluded or exclusive;
                    // excluded VMs are dropped, while exclusive ones stay on the host but their
                    // asset is not saved here.
                    vmwareGuestManager.CreateOrUpdateVmAssetData(virtualMachine, esxi, modificationTime, parentGroup, context.Context, ScannedBy.VMware);
                    if (virtualMachine.IsExcluded)
                    {
                        //Virtual machine will be removed from vapp and esxi host
                        virtualMachines.Add(virtualMachine);
                        continue;
                    }

                    if (virtualMachine.IsDalteLorExclusive)
                    {
                        continue;
                    }

                    assetRepository.AddOrUpdateAndSave(virtualMachine.Asset, context.Context);
                    assetGroupRepository.UpdateAndSave(parentGroup, context.Context);
                    indirectScanRepository.AddOrUpdateAndSave(virtualMachine.Asset.Id, ScannedBy.IndirectChild, context.Context, modificationTime);

                    if (makeActiveIndirect)
                    {
                        //If we don't have assetCustom yet for the esxi host it is the same as unknown,
                        //which is also can be found in CanChangeStateOnRescan as a valid state to change
                        int assetCustomState = virtualMachine.Asset.AssetCustom.FirstOrDefault()?.State ?? 0;

                        if (scanConfig.CanChangeStateOnRescan(assetCustomState))
                        {
                            Log("Setting state to active.");
                            assetCustomRepository.SetAssetCustomState(virtualMachine.Asset.Id, AssetCustomStateEnum.Active, context.Context);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log($"Failed to process virtual machine '{virtualMachine.GetIpAddress}' " +
                        $"'{virtualMachine.GetMacAddress}' asset id '{virtualMachine.AssetId}'.", ex, LogLevel.Error);
                    virtualMachines.Add(virtualMachine);
                    // Pending context changes are reverted so a failed VM's partial changes are
                    // not saved along with the next VM.
                    context.RevertPendingChanges();
                }
            }

            //Virtual machine is excluded
            foreach (var virtualMachine in virtualMachines)
            {
                // Removed after the loop, because removing from the list while enumerating it with
                // foreach would throw.
                esxi.VirtualMachines.Remove(virtualMachine);
            }

            // Saves whatever is still pending for this host and its VMs before returning true.
            context.SaveChanges();

            return true;
        }
    }
}

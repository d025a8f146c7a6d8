/*
 * Scans a vCenter or ESXi endpoint through the VMware vSphere API and turns its managed objects
 * into domain inventory objects. A scan connects the shared VimClient, then builds datastores,
 * virtual machines, hosts and folders, and finally datastore clusters, host clusters and
 * datacenters. Each stage yields a dictionary keyed by managed object reference value, and later
 * stages resolve references by looking keys up in earlier dictionaries, so the stage order
 * matters. The same Datastore, VirtualMachine or Esxi instance is shared by every parent that
 * refers to it. Any failure after connecting is rethrown as a VCenterScanException, and the
 * connection is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Security;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using VMware.Vim;
using Datacenter = VMware.Vim.Datacenter;
using Datastore = PrineMex.Domain.vCenter.Datastore;
using Folder = PrineMex.Domain.vCenter.Folder;
using HostSystem = VMware.Vim.HostSystem;
using VirtualMachine = PrineMex.Domain.vCenter.VirtualMachine;

namespace PrineMex.SA.Vmware
{
    public partial class VCenterV2Client : IVCenterV2Client
    {
        /// <summary>
        /// Supplies the reference time used to turn a host's boot time into an uptime in seconds.
        /// </summary>
        private readonly IDateTimeService dateTimeService;

        /// <summary>
        /// Backing field for VimClient. It is created lazily and reused, so every scan on one
        /// instance connects, logs in and disconnects the same client object.
        /// </summary>
        private VimClient vimClient;
        /// <summary>
        /// Rejects a null date time service at construction, because SetRuntimeInfo dereferences it
        /// without a check.
        /// </summary>
        public VCenterV2Client(IDateTimeService dateTimeService)
        {
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        /// <summary>
        /// Exposes the client for injection. Assigning a value before a scan replaces the default
        /// VimClientImpl that the getter would otherwise create on first use.
        /// </summary>
        public VimClient VimClient
        {
            get
            {
                return vimClient ?? (vimClient = new VimClientImpl());
            }

            set
            {
                vimClient = value;
            }
        }

        /// <summary>
        /// Runs a full inventory scan and returns one VCenter holding every datacenter with its
        /// hosts, clusters and datastores. The optional interface list is used when choosing which
        /// guest IP to report for each VM.
        /// </summary>
        public VCenter ScanVCenter(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null)
        {
            // Called outside the try, so a connect or login failure surfaces as FailedToConnect
            // rather than FailedToScan, and CloseConnection is not called for it.
            VimClient client = OpenConnectionAndGetClient(username, password, ipAddress);

            try
            {
                // Built once and passed down so each VM can fall back to a MAC or IP match from
                // this table.
                List<IPInfo> ipInfos = GetIpInfo();

                // Datastores come first because hosts, datastore clusters and datacenters all
                // resolve their datastore references against this dictionary.
                Dictionary<string, Datastore> datastores = GetDatastores(client);

                // VMs are built before hosts so that GetHosts can attach the VM objects listed on
                // each host.
                Dictionary<string, VirtualMachine> dicVirtualMachine = GetVirtualMachines(client, ipInfos, ipv4AndMasksOfScanServerInterfaces);

                // Hosts must exist before GetDatacenters, because building host clusters looks
                // them up here and sets their Cluster property.
                Dictionary<string, Esxi> dicEsxi = GetHosts(client, datastores, dicVirtualMachine);

                Dictionary<string, List<Folder>> folders = GetFolders(client);

                // Besides the datacenters, this returns the product info of the connected endpoint
                // through the out parameter.
                Dictionary<string, DataCenter> dataCenters = GetDatacenters(client, datastores, dicEsxi, folders, out var productInfo);

                return new VCenter { ProductInfo = productInfo, Datacenters = dataCenters.Select(dctr => dctr.Value).ToList() };
            }
            catch (Exception e)
            {
                // Only the message of the inner exception is carried into the new exception.
                throw VCenterScanException.FailedToScan(e.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so the session is released even when
                // mapping throws.
                CloseConnection(client);
            }
        }

        /// <summary>
        /// Builds datastore clusters and host clusters first, because GetDatacenter distributes
        /// those already-built objects among datacenters. Each FindEntities result that is null
        /// becomes an empty dictionary.
        /// </summary>
        private Dictionary<string, DataCenter> GetDatacenters(VimClient client, Dictionary<string, Datastore> datastores, Dictionary<string, Esxi> hosts,
           Dictionary<string, List<Folder>> dictionaryInternalKeyByFolders, out VmwareProductInfo productInfo)
        {
            const string METHODNAME = nameof(GetDatacenters);

            LogDebug($"{METHODNAME}: GetDatastoreClusters");
            // OfType inside FindEntities never yields null, so GetDatastoreCluster always gets a
            // non-null pod on this path.
            IEnumerable<StoragePod> storagePods = FindEntities<StoragePod>(client);
            // DistinctBy drops repeated InternalKey values before ToDictionary, which would
            // otherwise throw on a duplicate key. The resulting lookups ignore case.
            Dictionary<string, DatastoreCluster> datastoreClusters = storagePods?.Select(storagePod => GetDatastoreCluster(storagePod, datastores))?
                .DistinctBy(storagePod => storagePod.InternalKey)
                .ToDictionary(storagePod => storagePod.InternalKey, storagePod => storagePod, StringComparer.InvariantCultureIgnoreCase);
            if (datastoreClusters == null)
            {
                datastoreClusters = new Dictionary<string, DatastoreCluster>(0);
            }


            LogDebug($"{METHODNAME}: GetComputeClusterResources");
            IEnumerable<ClusterComputeResource> computeResources = FindEntities<ClusterComputeResource>(client);
            // GetHostCluster also writes the Cluster back-reference into each matching Esxi held
            // in the hosts dictionary.
            Dictionary<string, EsxiCluster> dicEsxiCluster = computeResources?.Select(computeResource => GetHostCluster(computeResource, hosts))
                .DistinctBy(cluster => cluster.InternalKey)
                .ToDictionary(cluster => cluster.InternalKey, cluster => cluster, StringComparer.InvariantCultureIgnoreCase);
            if (dicEsxiCluster == null)
            {
                dicEsxiCluster = new Dictionary<string, EsxiCluster>(0);
            }


            LogDebug($"{METHODNAME}: GetDatacenters");
            IEnumerable<Datacenter> dataCenters = FindEntities<Datacenter>(client);
            // Each datacenter takes its hosts, clusters and datastores from the shared
            // dictionaries, so one object can appear under a datacenter and inside a cluster at
            // the same time.
            Dictionary<string, DataCenter> dicDataCenters = dataCenters?.Select(dataCenter => GetDatacenter(dataCenter, datastores, datastoreClusters, dictionaryInternalKeyByFolders, hosts, dicEsxiCluster))
                .DistinctBy(dctr => dctr.InternalKey)
                .ToDictionary(dctr => dctr.InternalKey, dctr => dctr, StringComparer.InvariantCultureIgnoreCase);
            if (dicDataCenters == null)
            {
                dicDataCenters = new Dictionary<string, DataCenter>(0);
            }


            LogDebug($"{METHODNAME}: AboutInfo");
            // Reads the About data of the service that was connected to, not of any single host.
            productInfo = GetProductInfo(client.ServiceContent.About);

            return dicDataCenters;
        }

        /// <summary>
        /// Runs the host part of a scan only, without folders, clusters or datacenters, and returns
        /// the first host found, or null when there is none.
        /// </summary>
        public Esxi ScanEsxi(string username, string password, string ipAddress, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces = null)
        {
            VimClient client = OpenConnectionAndGetClient(username, password, ipAddress);

            try
            {
                List<IPInfo> ipInfos = GetIpInfo();
                Dictionary<string, Datastore> datastores = GetDatastores(client);

                Dictionary<string, VirtualMachine> dicVirtualMachine = GetVirtualMachines(client, ipInfos, ipv4AndMasksOfScanServerInterfaces);
                Dictionary<string, Esxi> dicEsxi = GetHosts(client, datastores, dicVirtualMachine);
                // Dictionary order decides which host counts as first when the endpoint reports
                // more than one.
                return dicEsxi?.Select(host => host.Value)?.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw VCenterScanException.FailedToScan(e.Message);
            }
            finally
            {
                CloseConnection(client);
            }
        }

        /// <summary>
        /// Connects to the SDK endpoint at the given address, logs in, and returns the shared
        /// client, ready for FindEntityViews calls.
        /// </summary>
        public VimClient OpenConnectionAndGetClient(string username, string password, string ipAddress)
        {
            // Takes the name of the calling method from the stack, one frame up, only to label the
            // log lines.
            string callerMethod = new StackTrace().GetFrame(1).GetMethod().Name;
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => true);
            // ORs TLS 1.1 and 1.2 into the process-wide protocol setting, so protocols that were
            // already enabled stay on.
            ServicePointManager.SecurityProtocol = ServicePointManager.SecurityProtocol | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var client = VimClient;
            try
            {
                // The address is inserted as given, so a host name works too. An IPv6 literal
                // would need its own brackets.
                string url = $"https://{ipAddress}/sdk/webService";
                LogDebug($"{callerMethod}, connect to {url}");
                client.Connect(url);
                LogDebug($"Connected");
                LogDebug($"{callerMethod}, log in as {username}");
                client.Login(username, password);
                LogDebug($"Logged on");
                return client;
            }
            catch (Exception e)
            {
                // Wraps any connect or login failure, keeping only the original message.
                throw VCenterScanException.FailedToConnect($"{e.Message}");
            }
        }

        /// <summary>
        /// Disconnects the client that OpenConnectionAndGetClient returned. Both scan methods call
        /// it from their finally blocks.
        /// </summary>
        public void CloseConnection(VimClient client)
        {
            string callerMethod = new StackTrace().GetFrame(1).GetMethod().Name;
            client.Disconnect();
            LogDebug($"{callerMethod}, disconnected");
        }

        /// <summary>
        /// Returns the IPInfo table, or an empty list when that call gives null. GetVirtualMachine
        /// relies on the list never being null.
        /// </summary>
        private List<IPInfo> GetIpInfo()
        {
            LogDebug("GetIpInfo");
            return IPInfo.GetIpInfo() ?? new List<IPInfo>(0);
        }

        /// <summary>
        /// Maps every folder, drops repeated keys, and then regroups the folders by parent key for
        /// the datacenter and host folder lookups.
        /// </summary>
        private Dictionary<string, List<Folder>> GetFolders(VimClient client)
        {
            LogDebug("GetFolders");
            IEnumerable<VMware.Vim.Folder> folders = FindEntities<VMware.Vim.Folder>(client);
            Dictionary<string, Folder> dictionary = folders?.Select(GetFolder).DistinctBy(folder => folder.InternalKey)
                .ToDictionary(folder => folder.InternalKey, folder => folder, StringComparer.InvariantCultureIgnoreCase);
            if (dictionary == null)
            {
                dictionary = new Dictionary<string, Folder>(0);
            }

            LogDebug("Organizing folders");
            return GenerateFoldersDictionary(dictionary);
        }

        /// <summary>
        /// Builds one domain VM per vSphere VM, keyed by its managed object value with case
        /// ignored. A null entity list gives an empty dictionary.
        /// </summary>
        private Dictionary<string, VirtualMachine> GetVirtualMachines(VimClient client, List<IPInfo> ipInfos, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces)
        {
            LogDebug("GetVirtualMachines");
            IEnumerable<VMware.Vim.VirtualMachine> foundVirtualMachine = FindEntities<VMware.Vim.VirtualMachine>(client);
            Dictionary<string, VirtualMachine> result = foundVirtualMachine?.Select(virtualMachine => GetVirtualMachine(virtualMachine, ipInfos, ipv4AndMasksOfScanServerInterfaces))
                .DistinctBy(virtualMachine => virtualMachine.InternalKey)
                .ToDictionary(virtualMachine => virtualMachine.InternalKey, virtualMachine => virtualMachine, StringComparer.InvariantCultureIgnoreCase);

            if (result == null)
            {
                result = new Dictionary<string, VirtualMachine>(0);
            }

            return result;
        }

        /// <summary>
        /// Maps each vSphere datastore to a domain Datastore keyed by its summary reference. These
        /// instances are shared later with hosts, datastore clusters and datacenters.
        /// </summary>
        private Dictionary<string, Datastore> GetDatastores(VimClient client)
        {
            LogDebug("GetDatastores");
            IEnumerable<VMware.Vim.Datastore> datastoresList = FindEntities<VMware.Vim.Datastore>(client);
            Dictionary<string, Datastore> result = datastoresList?.Select(GetDatastore)
                .DistinctBy(datastore => datastore.InternalKey)
                .ToDictionary(datastore => datastore.InternalKey, datastore => datastore, StringComparer.InvariantCultureIgnoreCase);
            if (result == null)
            {
                result = new Dictionary<string, Datastore>(0);
            }

            return result;
        }

        /// <summary>
        /// Builds each host and attaches the datastores and VMs found in the dictionaries passed
        /// in. References missing from those dictionaries are dropped silently.
        /// </summary>
        private Dictionary<string, Esxi> GetHosts(VimClient client, Dictionary<string, Datastore> datastores, Dictionary<string, VirtualMachine> dicVirtualMachine)
        {
            LogDebug("GetHosts");
            IEnumerable<HostSystem> hosts = FindEntities<HostSystem>(client);
            Dictionary<string, Esxi> result = hosts?.Select(hostSystem => GetHost(hostSystem, datastores, dicVirtualMachine))
                .DistinctBy(host => host.InternalKey)
                .ToDictionary(host => host.InternalKey, host => host, StringComparer.InvariantCultureIgnoreCase);
            if (result == null)
            {
                result = new Dictionary<string, Esxi>(0);
            }
            return result;
        }

        /// <summary>
        /// Fetches every entity view of type T, with no starting entity, filter or property list,
        /// and keeps only those that are T. Returns null when the client returns null, and callers
        /// treat that as empty.
        /// </summary>
        protected virtual IEnumerable<T> FindEntities<T>(VimClient client)
        {
            List<EntityViewBase> entityViewBases = client.FindEntityViews(typeof(T), null, null, null);
            return entityViewBases?.OfType<T>();
        }

        /// <summary>
        /// Assembles a datacenter from the shared dictionaries. Datastores come from its Datastore
        /// references. Hosts and host clusters come from the ids listed as children of its host
        /// folder and of every folder nested under it.
        /// </summary>
        private static DataCenter GetDatacenter(Datacenter dataCenter, IReadOnlyDictionary<string, Datastore> datastores, Dictionary<string, DatastoreCluster> datastoreClusters,
            Dictionary<string, List<Folder>> folders, Dictionary<string, Esxi> hosts, Dictionary<string, EsxiCluster> hostClusters)
        {
            if (dataCenter == null)
            {
                return null;
            }

            List<Datastore> ds = new List<Datastore>();
            List<DatastoreCluster> dscls = new List<DatastoreCluster>();
            GetDatastoreAndDatastoreClusterForDataCenter(dataCenter, datastores, datastoreClusters, ds, dscls);
            Folder folder = null;
            // The folders map is keyed by parent key, so this entry lists the folders whose parent
            // is this datacenter. The one whose key equals HostFolder is kept.
            if (dataCenter.MoRef != null && folders.ContainsKey(dataCenter.MoRef.Value))
            {
                foreach (Folder f in folders[dataCenter.MoRef.Value])
                {
                    if (string.Equals(f.InternalKey, dataCenter.HostFolder?.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        folder = f;
                        break;
                    }
                }
            }
            List<Esxi> esxiServers = new List<Esxi>();
            List<EsxiCluster> hostClustersList = new List<EsxiCluster>();
            if (folder != null)
            {
                // Holds the host folder plus all of its descendants. Hosts are matched by
                // ParentFolder and clusters by InternalKey against the child entity ids of these
                // folders.
                List<Folder> folderList = GetInnerFolders(folder, folders).ToList();
                List<string> hostParentKeys = folderList.SelectMany(folderItem => folderItem.ChildEntities.SelectMany(childEntity => childEntity.Value)).ToList();
                // Hosts whose ParentFolder is not among those child ids are left out, including
                // hosts that have no parent reference.
                esxiServers.AddRange(hosts.Values.Where(host => hostParentKeys.Contains(host.ParentFolder, StringComparer.InvariantCultureIgnoreCase)));
                IEnumerable<string> clusterKeys = folderList.SelectMany(folderItem => folderItem.ChildEntities.SelectMany(childEntity => childEntity.Value));
                hostClustersList.AddRange(hostClusters.Values.Where(hostCluster => clusterKeys.Contains(hostCluster.InternalKey, StringComparer.InvariantCultureIgnoreCase)));
            }

            // A datacenter without a MoRef gets a random GUID key. Such a key matches nothing in
            // the folder map.
            DataCenter result = new DataCenter
            {
                InternalKey = dataCenter.MoRef?.Value ?? Guid.NewGuid().ToString(),
                Name = dataCenter.Name,
                Datastores = ds,
                DatastoreClusters = dscls,
                Hosts = esxiServers,
                HostClusters = hostClustersList
            };
            return result;
        }

        /// <summary>
        /// Fills the two output lists. dscls gets every datastore cluster holding at least one of
        /// this datacenter's datastores. ds gets this datacenter's datastores that belong to no
        /// cluster. Example: the datacenter has ds1 and ds2 and cluster C holds ds1, which gives
        /// dscls [C] and ds [ds2].
        /// </summary>
        private static void GetDatastoreAndDatastoreClusterForDataCenter(
            Datacenter dataCenter,
            IReadOnlyDictionary<string, Datastore> datastores,
            Dictionary<string, DatastoreCluster> datastoreClusters,
            List<Datastore> ds,
            List<DatastoreCluster> dscls
            )
        {
            if (datastores != null)
            {
                // With no cluster map, every known datastore of the datacenter goes straight into
                // ds.
                if (datastoreClusters == null)
                {
                    SetDataStores(dataCenter, datastores, ds);
                    return;
                }

                // Collects the keys of every datastore in every cluster, from any datacenter, to
                // exclude clustered datastores from ds.
                string[] datastoresIds = datastoreClusters.Values.SelectMany(datastoreCluster => datastoreCluster.Datastores).Select(datastore => datastore.InternalKey).ToArray();
                List<Datastore> dataCenterDatastores = dataCenter.Datastore?.Where(datastore => datastores.ContainsKey(datastore.Value))
                    .Select(datastore => datastores[datastore.Value]).ToList() ?? new List<Datastore>(0);
                GetDatastoreClustersWithDataStores(datastoreClusters, dscls, dataCenterDatastores);

                // Aliases the output list ds, so the AddRange below fills the caller's list.
                List<Datastore> remainingDatastores = ds;

                remainingDatastores.AddRange(dataCenter.Datastore?.Where(datastore => datastores.ContainsKey(datastore.Value) && !datastoresIds.Contains(datastore.Value, StringComparer.InvariantCultureIgnoreCase))
                    .Select(datastore => datastores[datastore.Value]) ?? new Datastore[0]);
            }
        }

        /// <summary>
        /// Adds each cluster that shares a datastore with the given list. The Contains check keeps
        /// a cluster from being added once per shared datastore. Matching works on the instances
        /// taken from the shared datastores dictionary.
        /// </summary>
        private static void GetDatastoreClustersWithDataStores(Dictionary<string, DatastoreCluster> datastoreClusters, List<DatastoreCluster> dscls, List<Datastore> remainingDatastores)
        {
            foreach (DatastoreCluster datastoreCluster in datastoreClusters.Values)
            {
                foreach (Datastore d in datastoreCluster.Datastores.Where(d => remainingDatastores.Contains(d)))
                {
                    if (!dscls.Contains(datastoreCluster))
                    {
                        dscls.Add(datastoreCluster);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every datastore referenced by the datacenter that exists in the dictionary. Unknown
        /// references are skipped, and a null reference array adds nothing.
        /// </summary>
        private static void SetDataStores(Datacenter dataCenter, IReadOnlyDictionary<string, Datastore> datastores, List<Datastore> ds)
        {
            if (datastores != null)
            {
                ds.AddRange(dataCenter.Datastore?.Where(datastore => datastores.ContainsKey(datastore.Value))
                    .Select(datastore => datastores[datastore.Value]) ?? new Datastore[0]);
            }
        }

        /// <summary>
        /// Returns the folder and all of its descendants, depth first, with each folder after its
        /// children. Example: host folder H contains F1, and F1 contains F2, which gives F2, F1, H.
        /// Every folder reached must be a key in the map, otherwise the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private static IEnumerable<Folder> GetInnerFolders(Folder folder, Dictionary<string, List<Folder>> dictionaryInternalKeyByFolders)
        {
            return dictionaryInternalKeyByFolders[folder.InternalKey].SelectMany(innerFolder => GetInnerFolders(innerFolder, dictionaryInternalKeyByFolders)).Append(folder);
        }

        /// <summary>
        /// Copies summary and info fields into a domain datastore. The capacity figures go into a
        /// single VmwareDisk. When Summary is null, InternalKey and Disks are left unset.
        /// </summary>
        private static Datastore GetDatastore(VMware.Vim.Datastore datastore)
        {
            if (datastore == null)
            {
                return null;
            }

            Datastore dataStore = new Datastore();
            List<VmwareDisk> disks = new List<VmwareDisk>();

            DatastoreSummary summary = datastore.Summary;
            DatastoreInfo info = datastore.Info;

            if (summary != null)
            {
                // Falls back to a random GUID, which no host, cluster or datacenter reference can
                // then match.
                dataStore.InternalKey = summary.Datastore?.Value ?? Guid.NewGuid().ToString();
                dataStore.Uncommitted = summary.Uncommitted;
                dataStore.Accessible = summary.Accessible;
                dataStore.MultipleHostAccess = summary.MultipleHostAccess;
                dataStore.Type = summary.Type;
                dataStore.MaintenanceMode = summary.MaintenanceMode;
                VmwareDisk disk = new VmwareDisk
                {
                    Name = summary.Name,
                    Url = summary.Url,
                    TotalSpace = summary.Capacity,
                    FreeSpace = summary.FreeSpace,
                };
                disks.Add(disk);
                dataStore.Disks = disks;
            }

            if (info != null)
            {
                dataStore.MaxFileSize = info.MaxFileSize;
                dataStore.MaxVirtualDiskCapacity = info.MaxVirtualDiskCapacity;
                dataStore.Timestamp = info.Timestamp;
            }

            return dataStore;
        }

        /// <summary>
        /// Builds a domain VM in a fixed order. Summary data sets the key and sizes, then guest
        /// info sets the host name, IP and network devices, then config info fills device MACs, and
        /// last, when no IPv4 is known but a MAC is, the IPInfo table is searched by MAC.
        /// </summary>
        private static VirtualMachine GetVirtualMachine(VMware.Vim.VirtualMachine virtualMachine, List<IPInfo> ipInfos, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces)
        {
            if (virtualMachine == null)
            {
                return null;
            }
            VirtualMachineSummary summary = virtualMachine.Summary;
            VirtualMachineConfigInfo config = virtualMachine.Config;
            GuestInfo guest = virtualMachine.Guest;
            VirtualMachine result = new VirtualMachine
            {
                Snapshots = virtualMachine.Snapshot?.RootSnapshotList?.Select(VMHardwareController.GetSnapshot).ToList() ?? new List<PrineMex.Domain.vCenter.Snapshot>(0),
                EsxiKey = virtualMachine.Runtime?.Host?.Value,
                AssetType = AssetTypes.VmwareGuest
            };
            result.IsRunning = virtualMachine.Runtime?.PowerState.ToString();

            GetSummaryDataForVirtualMachine(summary, result, config);
            GetGuestInfo(ipInfos, ipv4AndMasksOfScanServerInterfaces, guest, result);
            GetDeviceInfo(config, result, guest);
            // The fallback only fills the IP when guest data left it blank. Then it sets HostName
            // only if that is still empty as well.
            if (ipInfos.Count > 0 && string.IsNullOrWhiteSpace(result.Ipv4Address) && !string.IsNullOrWhiteSpace(result.GetMacAddress))
            {
                IPInfo ipInfo = IPInfo.GetIpInfo(ipInfos, result.GetMacAddress);
                if (ipInfo != null)
                {
                    result.Ipv4Address = ipInfo.IpAddress ?? string.Empty;
                    if (string.IsNullOrWhiteSpace(result.HostName))
                    {
                        result.HostName = ipInfo.HostName;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Copies config data. Guest-reported GuestId and GuestFullName win whenever a guest object
        /// exists, even when its values are null. MACs are read from the virtual devices only when
        /// guest data produced no network devices.
        /// </summary>
        private static void GetDeviceInfo(VirtualMachineConfigInfo config, VirtualMachine result, GuestInfo guest)
        {
            if (config != null)
            {
                result.GuestId = guest != null ? guest.GuestId : config.GuestId;
                result.GuestFullName = guest != null ? guest.GuestFullName : config.GuestFullName;
                result.Version = config.Version;
                // Gives VMs without a configured name a fixed label.
                result.ConfigName = config.Name ?? "Vmware virtual machine";
                result.NumCpu = config.Hardware?.NumCPU;
                result.Uuid = config.Uuid;
                result.InstanceUuid = config.InstanceUuid;
                if (result.NetworkDevices.Count == 0)
                {
                    VirtualDevice[] devices = config.Hardware?.Device;
                    SetMacAddressAndNetworkDevices(result, devices);
                }
            }
        }

        /// <summary>
        /// Collects the upper-cased MAC of every Ethernet card and makes the first one the VM's
        /// MacAddress. Devices that are not Ethernet cards, and cards without a MAC, are skipped.
        /// </summary>
        private static void SetMacAddressAndNetworkDevices(VirtualMachine result, VirtualDevice[] devices)
        {
            if (devices != null)
            {
                List<AssetMacAddress> macAddresses = new List<AssetMacAddress>();
                foreach (VirtualDevice device in devices)
                {
                    VirtualEthernetCard virtualEthernetCard = device as VirtualEthernetCard;
                    {
                        string macAddress = virtualEthernetCard?.MacAddress?.ToUpperInvariant();
                        if (!string.IsNullOrWhiteSpace(macAddress))
                        {
                            macAddresses.Add(new AssetMacAddress { Mac = macAddress });
                        }
                    }
                }

                result.AssetMacAddresses = macAddresses;
                result.MacAddress = macAddresses.Select(mac => mac.Mac).FirstOrDefault();
            }
        }

        /// <summary>
        /// Derives host name, domain and FQDN, copies the VMware Tools state, and then picks the
        /// MAC and IPv4 to report. When the chosen IP is outside the scan server's subnets, it
        /// falls back to a DNS lookup matched against the IPInfo table.
        /// </summary>
        private static void GetGuestInfo(List<IPInfo> ipInfos, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces, GuestInfo guest, VirtualMachine result)
        {
            if (guest != null)
            {
                // Uses the guest host name when present, otherwise the DNS host name of the first
                // IP stack that has a DNS config.
                string hostName = guest.HostName ?? guest.IpStack?.Where(ipStack => ipStack.DnsConfig != null).Select(ipStack => ipStack.DnsConfig.HostName).FirstOrDefault();

                result.Ipv4Address = guest.IpAddress;
                SetHostName(result, hostName);
                SetDomainNameAndFqdn(result, hostName);

                result.ToolsVersion = guest.ToolsVersion;
                // ToolsStatus goes through its string form into the mapper, while the raw text is
                // kept separately in ToolsStatusText.
                result.ToolsStatus = StatusMapper.SetToolsStatus(guest.ToolsStatus.ToString());
                result.ToolsRunningStatus = StatusMapper.SetToolsRunningStatus(guest.ToolsRunningStatus);
                result.ToolsVersionStatus = StatusMapper.SetToolsVersionStatus(guest.ToolsVersionStatus);
                result.ToolsStatusText = guest.ToolsStatus?.ToString();
                result.ToolsRunningStatusText = guest.ToolsRunningStatus;
                result.ToolsVersionStatusText = guest.ToolsVersionStatus;

                List<VmwareGuestNetwork> networks = GetVMGuestNetworks(guest);
                SetMacAndIPForVirtualMachine(ipv4AndMasksOfScanServerInterfaces, result, networks);
                TrySetMissingIpFromIpInfo(ipInfos, ipv4AndMasksOfScanServerInterfaces, result);
            }
        }

        /// <summary>
        /// Runs only when the current IPv4 lies in none of the scan server subnets. It resolves the
        /// FQDN or host name and, if that address appears in the IPInfo table, takes MAC and IP
        /// from the first matching entry.
        /// </summary>
        private static void TrySetMissingIpFromIpInfo(List<IPInfo> ipInfos, List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces, VirtualMachine virtualMachine)
        {
            if (virtualMachine.Ipv4Address.FindIpAddressInSubnetOfIpAddresses(ipv4AndMasksOfScanServerInterfaces) == null)
            {
                string ipAddressForFqdnOrHostName = IpTools.GetIpAddressForFqdnOrHostName(virtualMachine.Fqdn, virtualMachine.HostName);
                if (!string.IsNullOrWhiteSpace(ipAddressForFqdnOrHostName))
                {
                    List<IPInfo> IPInfos = ipInfos.Where(info => info.IpAddress == ipAddressForFqdnOrHostName).Distinct().ToList();
                    if (IPInfos.Count > 0)
                    {
                        virtualMachine.MacAddress = IPInfos[0].MacAddress;
                        virtualMachine.Ipv4Address = IPInfos[0].IpAddress;
                    }
                }
            }
        }

        /// <summary>
        /// Skips names that parse as IP addresses. Otherwise everything after the first dot becomes
        /// DomainName: "web01.corp.local" gives DomainName "corp.local" and Fqdn
        /// "web01.corp.local", while "web01" gives DomainName "" and a null Fqdn.
        /// </summary>
        private static void SetDomainNameAndFqdn(VirtualMachine result, string hostName)
        {
            if (!string.IsNullOrWhiteSpace(hostName) && !IPAddress.TryParse(hostName, out var _))
            {
                result.DomainName = hostName.Contains(".") ? hostName.Split(new[] { '.' }, 2)[1] : string.Empty;
                result.Fqdn = !string.IsNullOrWhiteSpace(result.DomainName) ? hostName : null;
            }
        }

        /// <summary>
        /// Keeps only the part before the first dot: "web01.corp.local" becomes "web01". An empty
        /// or blank name leaves HostName as it was.
        /// </summary>
        private static void SetHostName(VirtualMachine result, string hostName)
        {
            if (!string.IsNullOrWhiteSpace(hostName))
            {
                result.HostName = hostName.Contains('.') ? hostName.Split('.')[0] : hostName;
            }

            if (result.HostName?.ToLowerInvariant() == "localhost.localdomain")
            {
                result.HostName = null;
            }
        }

        private static List<VmwareGuestNetwork> GetVMGuestNetworks(GuestInfo guest)
        {
            List<VmwareGuestNetwork> result = new List<VmwareGuestNetwork>();
            if (guest.Net != null)
            {
                result.AddRange(guest.Net.Select(guestNetworkInfo => new VmwareGuestNetwork()).ToList());
            }

            return result;
        }

        /// <summary>
        /// Sets the VM key from the summary reference, or a random GUID, and copies runtime,
        /// storage and config figures. Memory falls back to the hardware config when the summary
        /// lacks it.
        /// </summary>
        private static void GetSummaryDataForVirtualMachine(VirtualMachineSummary summary, VirtualMachine result, VirtualMachineConfigInfo config)
        {
            if (summary != null)
            {
                result.InternalKey = summary.Vm?.Value ?? Guid.NewGuid().ToString();
                result.BootTime = summary.Runtime?.BootTime;
                result.UnsharedStorage = summary.Storage?.Unshared;
                result.MemorySizeMb = summary.Config?.MemorySizeMB ?? config?.Hardware?.MemoryMB;
                result.NumEthernetCards = summary.Config?.NumEthernetCards;
                result.NumVirtualDisks = summary.Config?.NumVirtualDisks;
            }
        }


        /// <summary>
        /// Builds a host from its summary, config, hardware and runtime data. It resolves
        /// datastores and VMs from the shared dictionaries, and Version is taken from the product
        /// full name once config info has set ProductInfo.
        /// </summary>
        private Esxi GetHost(HostSystem host, IReadOnlyDictionary<string, Datastore> datastores, IReadOnlyDictionary<string, VirtualMachine> virtualMachines)
        {
            if (host == null)
            {
                return null;
            }

            HostHardwareInfo hardwareInfo = host.Hardware;
            HostHardwareSummary hardwareSummary = host.Summary?.Hardware;
            HostConfigInfo configInfo = host.Config;
            HostConfigSummary configSummary = host.Summary?.Config;
            HostRuntimeInfo runtimeInfo = host.Runtime;

            Esxi esxi = new Esxi
            {
                InternalKey = host.Summary?.Host?.Value ?? Guid.NewGuid().ToString(),
                ManagementServerIp = host.Summary?.ManagementServerIp,
                ParentFolder = host.Parent?.Value,
                Datastores = host.Datastore?.Where(d => datastores.ContainsKey(d.Value))?.Select(d => datastores[d.Value])?.ToList() ?? new List<Datastore>(0)
            };

            SetConfigInfos(configInfo, esxi, configSummary);
            SetHardwareInfo(hardwareInfo, hardwareSummary, esxi);
            SetRuntimeInfo(runtimeInfo, esxi);
            SetConfigSummary(configSummary, esxi);
            SetVirtualMachines(host, virtualMachines, esxi);

            if (esxi.ProductInfo != null)
            {
                esxi.Version = esxi.ProductInfo.FullName;
            }

            return esxi;
        }

        /// <summary>
        /// Attaches the VM objects from the shared dictionary that this host lists. A null Vm array
        /// leaves VirtualMachines unset.
        /// </summary>
        private static void SetVirtualMachines(HostSystem host, IReadOnlyDictionary<string, VirtualMachine> virtualMachines, Esxi esxi)
        {
            if (host.Vm != null)
            {
                esxi.VirtualMachines = host.Vm.Where(v => virtualMachines.ContainsKey(v.Value))
                    .Select(v => virtualMachines[v.Value])
                    .ToList();
            }
        }

        /// <summary>
        /// Sets IpAddress only when the configured name parses as an address, written back in
        /// normalized form. A DNS name leaves IpAddress unset.
        /// </summary>
        private static void SetConfigSummary(HostConfigSummary configSummary, Esxi esxi)
        {
            if (configSummary != null)
            {
                if (IPAddress.TryParse(configSummary.Name, out IPAddress ipAddress))
                {
                    esxi.IpAddress = ipAddress.ToString();
                }
                esxi.Port = configSummary.Port;
                esxi.SslThumbprint = configSummary.SslThumbprint;
            }
        }

        /// <summary>
        /// Also computes uptime as whole seconds between the service time and boot time. Example:
        /// boot at 08:00 and service time 10:30 gives 9000.
        /// </summary>
        private void SetRuntimeInfo(HostRuntimeInfo runtimeInfo, Esxi esxi)
        {
            if (runtimeInfo != null)
            {
                esxi.ConnectionState = runtimeInfo.ConnectionState.ToString();
                esxi.PowerState = runtimeInfo.PowerState.ToString();
                esxi.BootTime = runtimeInfo.BootTime;
                esxi.HostMaxVirtualDiskCapacity = runtimeInfo.HostMaxVirtualDiskCapacity;

                if (esxi.BootTime.HasValue && runtimeInfo.BootTime.HasValue)
                {
                    var serviceDateTime = dateTimeService.GetServiceDateTime();
                    esxi.UpTime = Convert.ToInt64(serviceDateTime.Subtract(runtimeInfo.BootTime.Value).TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Product info comes from Config when present. Only when Config is null is it taken from
        /// the summary's config product, and network data is read only in the Config branch.
        /// </summary>
        private static void SetConfigInfos(HostConfigInfo configInfo, Esxi esxi, HostConfigSummary summaryConfig)
        {
            if (configInfo != null)
            { 
                esxi.ProductInfo = GetProductInfo(configInfo.Product);
                esxi.AdminDisabled = configInfo.AdminDisabled;

                HostNetworkInfo network = configInfo.Network;
                if (network != null)
                {
                    esxi.DefaultGateway = network.IpRouteConfig?.DefaultGateway;
                    SetNetWorkInfo(esxi, network);

                    List<VmwareNetwork> vmwareNetworks = new List<VmwareNetwork>();
                    SetPhysicalNetworks(network, vmwareNetworks);
                    SetVirtualNetworks(network, vmwareNetworks);
                    SetConsoleNetworks(network, vmwareNetworks);

                    SetNetworkDevices(esxi, vmwareNetworks);
                }
            }
            else if (summaryConfig != null)
            {
                esxi.ProductInfo = GetProductInfo(summaryConfig.Product);
            }

        }

        private static void SetNetWorkInfo(Esxi esxi, HostNetworkInfo network)
        {
            if (network.DnsConfig != null)
            {
                esxi.DnsAddresses = string.Join(",", network.DnsConfig.Address?.Select(address => address)?.ToArray() ?? new string[0]);
                esxi.DomainName = network.DnsConfig.DomainName;
                esxi.Dhcp = network.DnsConfig.Dhcp;
                esxi.Hostname = network.DnsConfig.HostName;
            }
        }

        /// <summary>
        /// An empty list leaves NetworkDevices as it was, so a host without NICs keeps its default
        /// value.
        /// </summary>
        private static void SetNetworkDevices(Esxi esxi, List<VmwareNetwork> vmwareNetworks)
        {
            if (vmwareNetworks.Count > 0)
            {
                esxi.NetworkDevices = vmwareNetworks;
            }
        }

        /// <summary>
        /// Defaults the MAC to the first network's. Then the first network whose IP lies in a scan
        /// server subnet, or any IP-bearing network when the current IPv4 is link-local, supplies
        /// both MAC and IPv4. IPAddress.Parse throws FormatException on a malformed address, and
        /// that ends the scan as FailedToScan.
        /// </summary>
        private static void SetMacAndIPForVirtualMachine(List<IPv4AndMask> ipv4AndMasksOfScanServerInterfaces, VirtualMachine result, List<VmwareGuestNetwork> networks)
        {
            if (networks.Count > 0)
            {
                result.NetworkDevices = networks;
                result.AssetMacAddresses = networks.Where(network => network != null)
                    .Select(network => new AssetMacAddress { Mac = network.Mac }).ToList();
                result.MacAddress = networks.Select(network => network.Mac).FirstOrDefault();
                foreach (var network in networks)
                {
                    if (!string.IsNullOrEmpty(network.IpAddress))
                    {
                        var ipAddress = network.IpAddress;
                        if (IPAddress.Parse(ipAddress).FindIpAddressInSubnetOfIpAddresses(ipv4AndMasksOfScanServerInterfaces) != null || IpTools.IsLinkLocal(result.Ipv4Address))
                        {
                            result.MacAddress = network.Mac;
                            result.Ipv4Address = ipAddress;
                            break;
                        }
                    }
                }
            }
        }

        private static void SetConsoleNetworks(HostNetworkInfo e, List<VmwareNetwork> vmwareNetworks)
        {
            if (e.ConsoleVnic != null)
            {
                vmwareNetworks.AddRange(e.ConsoleVnic.Select(network => new VmwareNetwork()).ToList());
            }
        }

        private static void SetVirtualNetworks(HostNetworkInfo e, List<VmwareNetwork> vmwareNetworks)
        {
            if (e.Vnic != null)
            {
                vmwareNetworks.AddRange(e.Vnic.Select(network => new VmwareNetwork()).ToList());
            }
        }

        private static void SetPhysicalNetworks(HostNetworkInfo e, List<VmwareNetwork> vmwareNetworks)
        {
            if (e.Pnic != null)
            {
                vmwareNetworks.AddRange(e.Pnic.Select(network => new VmwareNetwork()).ToList());
            }
        }

        /// <summary>
        /// Copies hardware summary fields only when the summary exists. CPU package descriptions
        /// are joined with "." and BIOS data is taken from hardware info inside the same branch.
        /// </summary>
        private static void SetHardwareInfo(HostHardwareInfo hardwareInfo, HostHardwareSummary hardwareSummary, Esxi esxi)
        {
            if (hardwareInfo != null)
            {
                var cpuPkg = hardwareInfo.CpuPkg;
                string cpuDescriptions = string.Empty;
                if (cpuPkg != null)
                {
                    cpuDescriptions = string.Join(".", cpuPkg.Select(cp => cp.Description).ToArray());
                }

                if (hardwareSummary != null)
                {
                    esxi.Vendor = hardwareSummary.Vendor;
                    esxi.Model = hardwareSummary.Model;
                    esxi.Uuid = hardwareSummary.Uuid;
                    esxi.MemorySize = hardwareSummary.MemorySize;
                    esxi.CpuModel = hardwareSummary.CpuModel;
                    esxi.CpuMhz = hardwareSummary.CpuMhz;
                    esxi.NumCpuPackages = hardwareSummary.NumCpuPkgs;
                    esxi.CpuPackagesDescriptions = cpuDescriptions;
                    esxi.NumCpuCores = hardwareSummary.NumCpuCores;
                    esxi.NumCpuThreads = hardwareSummary.NumCpuThreads;
                    esxi.NumNics = hardwareSummary.NumNics;
                    esxi.NumHbas = hardwareSummary.NumHBAs;
                    esxi.BiosVersion = hardwareInfo.BiosInfo?.BiosVersion;
                    esxi.BiosDate = hardwareInfo.BiosInfo?.ReleaseDate;
                }

                // Scans the extra identifiers and stores the value of any whose type key contains
                // "serial" or "service", ignoring case. When several match, the last one wins.
                if (hardwareInfo.SystemInfo?.OtherIdentifyingInfo != null)
                {
                    foreach (HostSystemIdentificationInfo identificationInfo in hardwareInfo.SystemInfo.OtherIdentifyingInfo)
                    {
                        if (identificationInfo.IdentifierType.Key.ToLowerInvariant().Contains("serial") ||
                            identificationInfo.IdentifierType.Key.ToLowerInvariant().Contains("service"))
                        {
                            esxi.Serial = identificationInfo.IdentifierValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies cluster capacity figures and resolves member hosts from the hosts dictionary. It
        /// sets each member's Cluster to this cluster, so it must run after GetHosts and changes
        /// those shared Esxi objects.
        /// </summary>
        private static EsxiCluster GetHostCluster(ClusterComputeResource cluster, IReadOnlyDictionary<string, Esxi> hotsts)
        {
            if (cluster == null)
            {
                return null;
            }
            EsxiCluster eCluster = new EsxiCluster();
            ComputeResourceSummary summary = cluster.Summary;
            if (summary != null)
            {
                eCluster.TotalCpu = summary.TotalCpu;
                eCluster.TotalMemory = summary.TotalMemory;
                eCluster.NumCpuCores = summary.NumCpuCores;
                eCluster.NumCpuThreads = summary.NumCpuThreads;
                eCluster.EffectiveCpu = summary.EffectiveCpu;
                eCluster.EffectiveMemory = summary.EffectiveMemory * 1024 * 1024; // converted to bytes.
                eCluster.NumHosts = summary.NumHosts;
                eCluster.NumEffectiveHosts = summary.NumEffectiveHosts;
                eCluster.OverallStatus = summary.OverallStatus.ToString();
            }

            eCluster.Name = cluster.Name;
            eCluster.ParentFolder = cluster.Parent?.Value;

            if (cluster.Host != null)
            {
                List<Esxi> esxis = cluster.Host.Where(host => hotsts.ContainsKey(host.Value))
                    .Select(host => hotsts[host.Value]).ToList();
                esxis.ForEach(esxiItem => esxiItem.Cluster = eCluster);
                eCluster.Hosts = esxis;
            }

            // Falls back to a random GUID. Datacenters match clusters by this key, so a GUID-keyed
            // cluster is never attached to a datacenter.
            eCluster.InternalKey = cluster.MoRef?.Value ?? Guid.NewGuid().ToString();
            return eCluster;
        }

        /// <summary>
        /// Copies the About fields one to one. A null input gives null, which leaves
        /// esxi.ProductInfo and Version unset.
        /// </summary>
        private static VmwareProductInfo GetProductInfo(AboutInfo aboutInfo)
        {
            if (aboutInfo == null)
            {
                return null;
            }
            return new VmwareProductInfo
            {
                ApiType = aboutInfo.ApiType,
                ApiVersion = aboutInfo.ApiVersion,
                Build = aboutInfo.Build,
                FullName = aboutInfo.FullName,
                InstanceUuid = aboutInfo.InstanceUuid,
                LicenseProductName = aboutInfo.LicenseProductName,
                LicenseProductVersion = aboutInfo.LicenseProductVersion,
                LocaleBuild = aboutInfo.LocaleBuild,
                LocaleVersion = aboutInfo.LocaleVersion,
                Name = aboutInfo.Name,
                OsType = aboutInfo.OsType,
                ProductLineId = aboutInfo.ProductLineId,
                Vendor = aboutInfo.Vendor,
                Version = aboutInfo.Version,
            };
        }

        /// <summary>
        /// Builds a datastore cluster whose datastores are the shared instances for its child
        /// entities, dropping unknown children. Without a Storage DRS config it returns before any
        /// DRS data is attached.
        /// </summary>
        private static DatastoreCluster GetDatastoreCluster(StoragePod storagePod, IReadOnlyDictionary<string, Datastore> datastores)
        {
            if (storagePod == null)
            {
                return null;
            }

            DatastoreCluster dataStoreCluster = new DatastoreCluster
            {
                Name = storagePod.Name,
                InternalKey = storagePod.MoRef?.Value ?? Guid.NewGuid().ToString(),
                Datastores = storagePod.ChildEntity?.Where(childEntity => datastores.ContainsKey(childEntity.Value))?.Select(childEntity => datastores[childEntity.Value])?.ToList() ?? new List<Datastore>(0)
            };

            StoragePodSummary summary = storagePod.Summary;
            if (summary != null)
            {
                dataStoreCluster.Capacity = summary.Capacity;
                dataStoreCluster.FreeSpace = summary.FreeSpace;
            }

            StorageDrsConfigInfo storageDrsConfig = storagePod.PodStorageDrsEntry?.StorageDrsConfig;
            if (storageDrsConfig == null)
            {
                return dataStoreCluster;
            }

            DatastoreClusterStorageDrs storageDrs = new DatastoreClusterStorageDrs();
            StorageDrsPodConfigInfo storagePodConfigInfo = storageDrsConfig.PodConfig;
            if (storagePodConfigInfo != null)
            {
                storageDrs.Enabled = storagePodConfigInfo.Enabled;
                storageDrs.IoLoadBalanceEnabled = storagePodConfigInfo.IoLoadBalanceEnabled;
                storageDrs.DefaultVmBehaviour = storagePodConfigInfo.DefaultVmBehavior;
                storageDrs.LoadBalanceInterval = storagePodConfigInfo.LoadBalanceInterval;
                storageDrs.DefaultIntraVmAffinity = storagePodConfigInfo.DefaultIntraVmAffinity;
                StorageDrsSpaceLoadBalanceConfig loadBalanceConfig = storagePodConfigInfo.SpaceLoadBalanceConfig;
                if (loadBalanceConfig != null)
                {
                    storageDrs.SpaceUtilizationThreshold = loadBalanceConfig.SpaceUtilizationThreshold;
                    storageDrs.MinSpaceUtilizationDifference = loadBalanceConfig.MinSpaceUtilizationDifference;
                }

                StorageDrsIoLoadBalanceConfig configIoLoadBalanceConfig = storagePodConfigInfo.IoLoadBalanceConfig;
                if (configIoLoadBalanceConfig != null)
                {
                    storageDrs.IoLatencyThreshold = configIoLoadBalanceConfig.IoLatencyThreshold;
                    storageDrs.IoLoadImbalanceThreshold = configIoLoadBalanceConfig.IoLoadImbalanceThreshold;
                }

                ClusterRuleInfo[] rules = storagePodConfigInfo.Rule;
                if (rules != null)
                {
                    List<DatastoreClusterDrsPodConfigRule> podConfigRules = rules.Select(rule => new DatastoreClusterDrsPodConfigRule()).ToList();
                    dataStoreCluster.DatastoreClusterDrsPodConfigRules = podConfigRules;
                }
            }

            StorageDrsVmConfigInfo[] vmConfig = storageDrsConfig.VmConfig;
            if (vmConfig != null)
            {
                List<DatastoreClusterDrsVmOverride> vmOverrides = vmConfig.Select(overrides => new DatastoreClusterDrsVmOverride()).ToList();
                dataStoreCluster.DatastoreClusterDrsVmOverrides = vmOverrides;
            }

            dataStoreCluster.DatastoreClusterStorageDrs = storageDrs;
            return dataStoreCluster;
        }

        /// <summary>
        /// Maps a folder and groups its child entity ids by managed object type, for example
        /// "HostSystem" to a list of host ids. GetDatacenter flattens these lists when it collects
        /// host and cluster ids.
        /// </summary>
        private static Folder GetFolder(VMware.Vim.Folder folder)
        {
            if (folder == null)
            {
                return null;
            }
            List<string> childTypes = new List<string>();
            if (folder.ChildType != null)
            {
                childTypes.AddRange(folder.ChildType);
            }

            Dictionary<string, List<string>> dicChildEntities = new Dictionary<string, List<string>>();
            if (folder.ChildEntity != null)
            {
                foreach (ManagedObjectReference childEntity in folder.ChildEntity)
                {
                    if (dicChildEntities.ContainsKey(childEntity.Type))
                    {
                        dicChildEntities[childEntity.Type].Add(childEntity.Value);
                    }
                    else
                    {
                        List<string> newChildEntityList = new List<string> { childEntity.Value };
                        dicChildEntities.Add(childEntity.Type, newChildEntityList);
                    }
                }
            }

            return new Folder
            {
                InternalKey = folder.MoRef?.Value ?? Guid.NewGuid().ToString(),
                ChildType = childTypes,
                ChildEntities = dicChildEntities,
                Name = folder.Name,
                ParentId = folder.Parent?.Value,
            };
        }

        /// <summary>
        /// Builds a map from parent key to child folders. For a folder without a parent, each child
        /// entity id becomes a key. For every other folder, its own key becomes one. Keys here are
        /// compared with case. An empty input gives an empty map.
        /// </summary>
        private Dictionary<string, List<Folder>> GenerateFoldersDictionary(Dictionary<string, Folder> dictionary)
        {
            if (dictionary.IsNullOrEmpty())
            {
                return new Dictionary<string, List<Folder>>(0);
            }

            Dictionary<string, List<Folder>> dictionaryInternalKeyByFolders = new Dictionary<string, List<Folder>>();

            foreach (Folder folder in dictionary.Select(item => item.Value))
            {
                if (folder.ParentId == null)
                {
                    foreach (KeyValuePair<string, List<string>> childEntity in folder.ChildEntities)
                    {
                        foreach (string entityParentId in childEntity.Value)
                        {
                            AddListOfFoldersByParentIdToDictionary(dictionary, dictionaryInternalKeyByFolders, entityParentId);
                        }
                    }
                }
                else
                {
                    AddListOfFoldersByParentIdToDictionary(dictionary, dictionaryInternalKeyByFolders, folder.InternalKey);
                }
            }

            return dictionaryInternalKeyByFolders;
        }

        /// <summary>
        /// The first call for a key stores its child folders. A repeat call is only logged, which
        /// leaves the stored list unchanged.
        /// </summary>
        private void AddListOfFoldersByParentIdToDictionary(Dictionary<string, Folder> foldersDictionary, Dictionary<string, List<Folder>> dictionaryInternalKeyByFolders, string parentKey)
        {
            if (!dictionaryInternalKeyByFolders.ContainsKey(parentKey))
            {
                List<Folder> listOfChildrenFolders = GetFolderListByParentIdFrom(parentKey, foldersDictionary);
                dictionaryInternalKeyByFolders.Add(parentKey, listOfChildrenFolders);
            }
            else
            {
                LogDebug($"The folder {parentKey} is already in its dictionary collection");
            }
        }

        /// <summary>
        /// Scans all folders for the ones whose ParentId equals the key, ignoring case. It runs
        /// once per key, so the whole grouping is quadratic in the folder count.
        /// </summary>
        private static List<Folder> GetFolderListByParentIdFrom(string parentKey, Dictionary<string, Folder> fullFolderDictionary)
        {
            List<Folder> listOfChildrenFolders = new List<Folder>();

            foreach (KeyValuePair<string, Folder> dictionaryItem in fullFolderDictionary.Where(pair => string.Equals(pair.Value.ParentId, parentKey, StringComparison.InvariantCultureIgnoreCase)))
            {
                listOfChildrenFolders.Add(dictionaryItem.Value);
            }

            return listOfChildrenFolders;
        }

        /// <summary>
        /// Writes debug messages to the console under the vCenter log section.
        /// </summary>
        private void LogDebug(string message)
        {
            Logger.LogSection(LogSection.Vcenter, LogLevel.Debug, null, message, LoggingType.Console);
        }
    }
}

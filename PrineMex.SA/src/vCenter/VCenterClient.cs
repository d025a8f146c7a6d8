/*
 * Scans a vCenter or ESXi endpoint through the VMware.Vim SDK and turns its inventory into domain
 * objects. Each public scan connects and logs in first, then loads datastores, virtual machines
 * and hosts, each keyed by managed-object value in a case-insensitive dictionary. A full vCenter
 * scan goes on to datastore clusters, host clusters, folders and datacenters, and each later step
 * looks items up in the dictionaries built before it. Host objects are shared and changed along
 * the way: cluster building sets their Cluster, and datacenter building clears EsxiClusterId on
 * standalone hosts, so the build order in ScanVCenter matters. Connection errors and scan errors
 * are rethrown as separate VCenterScanException kinds.
 */
namespace PrineMex.SA.vCenter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using Domain;
	using Domain.Enums;
	using Domain.vCenter;
	using ISA;
	using log4net;
	using Utilities;
	using Utilities.ELinq;
	using Utilities.IpAddresses;
	using Utilities.Logging;
	using VMware.Vim;
	using Datastore = Domain.vCenter.Datastore;
	using EsxiCluster = Domain.vCenter.EsxiCluster;
	using Folder = Domain.vCenter.Folder;
	using VirtualMachine = Domain.vCenter.VirtualMachine;

	public partial class VCenterClient : IVCenterClient
	{
		/// <summary>
		/// Fixed once in the constructor, so a later change to the logging configuration does not
		/// turn trace output on or off for an existing client.
		/// </summary>
		readonly bool _traceEnabled;
		/// <summary>
		/// Logger named after this class; LogTrace only writes through it when _traceEnabled is
		/// true.
		/// </summary>
		readonly ILog Log;

		public VCenterClient()
		{
			Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			// Debug output for the SA section decides whether LogTrace writes anything.
			_traceEnabled = Logging.ShouldBeLogged(LogSection.SA, LogLevel.Debug);
		}

		/// <summary>
		/// Connects, logs in, builds the whole inventory and disconnects, returning a VCenter with
		/// its product info and datacenters. Any exception while connecting or logging in becomes
		/// FailedToConnect. Any exception during the scan first disconnects and then becomes
		/// FailedToScan.
		/// </summary>
		public VCenter ScanVCenter(string username, string password, string ipAddress)
		{
			VCenter vCenter = null;

			VimClientImpl vimClient = new VimClientImpl();

			// Connection and login have their own try block, so their errors can be reported apart
			// from scan errors.
			try
			{
				var serverURL = "https://" + ipAddress + "/sdk";
				LogTrace("Scanning asset at location " + serverURL);

				vimClient.Connect(serverURL);
				LogTrace("Connected to asset");

				LogTrace("Logging in using username " + username);
				vimClient.Login(username, password);
				LogTrace("Successfully logged in");
			}
			catch (Exception ex)
			{
				throw VCenterScanException.FailedToConnect(ex.Message);
			}

			try
			{
				// Datastores and virtual machines are loaded before hosts because GetEsxis
				// resolves each host's datastore and VM references against these two dictionaries.
				var ipInfos = GetIpInfos();

				var datastores = GetDatastores(vimClient);
				var virtualMachines = GetVirtualMachines(vimClient, ipInfos);
				var esxis = GetEsxis(vimClient, datastores, virtualMachines);
				// Folders are needed only by BuildDataCenters, to find each datacenter's host
				// folder.
				var folders = GetFofolders(vimClient);

				LogTrace("Retrieving datastore clusters");
				// Storage pods become datastore clusters whose member datastores come from the
				// dictionary built above. Because OfType drops nulls, no null cluster reaches
				// DistinctBy, and ToDictionary needs keys that are still unique after DistinctBy.
				var datastoreClusters = GetEntities<StoragePod>(vimClient)
						?.Select(x => GetDatastoreCluster(x, datastores)).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
					?? new Dictionary<string, DatastoreCluster>(0);

				LogTrace("Retrieving esxi clusters");
				// Clusters are built after hosts because GetEsxiCluster looks up its member hosts
				// in the hosts dictionary and sets their Cluster.
				var esxiClusters = GetEntities<ClusterComputeResource>(vimClient)
						?.Select(x => GetEsxiCluster(x, esxis)).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
					?? new Dictionary<string, EsxiCluster>(0);

				LogTrace("Retrieving datacenters");
				// Datacenters come last because they pull together datastores, datastore clusters,
				// folders, hosts and host clusters; the result is keyed by datacenter MoRef.
				var dataCenters = GetEntities<Datacenter>(vimClient)
						?.Select(x => BuildDataCenters(x, datastores, datastoreClusters, folders, esxis, esxiClusters)).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
					?? new Dictionary<string, DataCenter>(0);

				LogTrace("Retrieving product info");
				// Version data of the endpoint itself, taken from the service content rather than
				// from any host.
				var productInfo = GetProductInfo(vimClient.ServiceContent.About);

				vimClient.Disconnect();
				LogTrace("Successfully disconnected from vCenter");

				// Only datacenters are returned at the top level; hosts, clusters and datastores
				// are reachable only through the datacenter that holds them.
				vCenter = new VCenter
				{
					ProductInfo = productInfo,
					Datacenters = dataCenters.Select(x => x.Value).ToList()
				};
			}
			catch (Exception ex)
			{
				// The session is closed before the wrapped exception is thrown, so a failed scan
				// does not leave the login open.
				vimClient.Disconnect();
				LogTrace("Successfully disconnected from vCenter");

				throw VCenterScanException.FailedToScan(ex.Message);
			}

			return vCenter;
		}

		/// <summary>
		/// Runs only the host part of the scan, with no clusters, folders or datacenters, and
		/// returns the first host found. Returns null when the endpoint reports no hosts. Errors
		/// are wrapped the same way as in ScanVCenter.
		/// </summary>
		public Esxi ScanEsxi(string username, string password, string ipAddress)
		{
			VimClientImpl vimClient = new VimClientImpl();

			try
			{
				var serverURL = "https://" + ipAddress + "/sdk";
				LogTrace("Scanning asset at location " + serverURL);

				vimClient.Connect(serverURL);
				LogTrace("Connected to asset");

				LogTrace("Logging in using username " + username);
				vimClient.Login(username, password);
				LogTrace("Successfully logged in");
			}
			catch (Exception ex)
			{
				throw VCenterScanException.FailedToConnect(ex.Message);
			}

			Dictionary<string, Esxi> esxis = null;
			try
			{
				var ipInfos = GetIpInfos();

				var datastores = GetDatastores(vimClient);
				var virtualMachines = GetVirtualMachines(vimClient, ipInfos);
				esxis = GetEsxis(vimClient, datastores, virtualMachines);

				vimClient.Disconnect();
				LogTrace("Successfully disconnected from vCenter");
			}
			catch (Exception ex)
			{
				vimClient.Disconnect();
				LogTrace("Successfully disconnected from vCenter");

				throw VCenterScanException.FailedToScan(ex.Message);
			}

			// esxis stays null only if GetEsxis threw, and then the catch has already rethrown, so
			// the null-conditional is only a guard.
			return esxis?.Select(x => x.Value).FirstOrDefault();
		}

		#region Get datatatatatatas

		/// <summary>
		/// The fallback to an empty list means GetVirtualMachine can read ipInfos.Count without a
		/// null check.
		/// </summary>
		List<IPInfo> GetIpInfos()
		{
			LogTrace("Retrieving IP info from asset");
			return IPInfo.GetIpInfo() ?? new List<IPInfo>(0);
		}

		/// <summary>
		/// Loads every folder keyed by MoRef, then regroups them through BuildFolders into a map
		/// from a parent key to that parent's direct subfolders.
		/// </summary>
		Dictionary<string, List<Folder>> GetFofolders(VimClient vimClient)
		{
			LogTrace("Retrieving fofolders");

			Dictionary<string, Folder> folders = GetEntities<VMware.Vim.Folder>(vimClient)
					?.Select(answer => GetFolder(answer)).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
				?? new Dictionary<string, Folder>(0);

			LogTrace("Retrieved fofolders");

			return BuildFolders(folders);
		}

		/// <summary>
		/// Each VM is built with the shared IP info list, so a VM without a guest IPv4 address can
		/// still get one by MAC lookup.
		/// </summary>
		Dictionary<string, VirtualMachine> GetVirtualMachines(VimClient vimClient, List<IPInfo> ipInfos)
		{
			LogTrace("Retrieving virtual machines");

			var virtualMachines = GetEntities<VMware.Vim.VirtualMachine>(vimClient)
					?.Select(answer => GetVirtualMachine(answer, ipInfos)).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
				?? new Dictionary<string, VirtualMachine>(0);

			return virtualMachines;
		}

		Dictionary<string, Datastore> GetDatastores(VimClient vimClient)
		{
			LogTrace("Retrieving datastores");

			var datastores = GetEntities<VMware.Vim.Datastore>(vimClient)
					?.Select(GetDatastore).DistinctBy(y => y.InternalKey).ToDictionary(y => y.InternalKey, y => y, StringComparer.InvariantCultureIgnoreCase)
				?? new Dictionary<string, Datastore>(0);

			return datastores;
		}

		/// <summary>
		/// Each host is resolved against the datastore and VM dictionaries; references missing from
		/// either dictionary are dropped rather than causing an error.
		/// </summary>
		Dictionary<string, Esxi> GetEsxis(VimClient vimClient, Dictionary<string, Datastore> datastores, Dictionary<string, VirtualMachine> virtualMachines)
		{
			LogTrace("Retrieving esxis");

			var esxis = GetEntities<HostSystem>(vimClient)
					?.Select(answer => GetEsxi(answer, datastores, virtualMachines))
					.DistinctBy(y => y.InternalKey)
					.ToDictionary(x => x.InternalKey, x => x, StringComparer.InvariantCultureIgnoreCase)
				?? new Dictionary<string, Esxi>(0);

			return esxis;
		}

		/// <summary>
		/// Fetches every managed object of type T from the connected client. OfType&lt;T&gt; casts
		/// the returned views and drops null entries. A null result is passed on as null, and every
		/// caller turns it into an empty dictionary with ??.
		/// </summary>
		static IEnumerable<T> GetEntities<T>(VimClient vimClient)
		{
			var entities = vimClient.FindEntityViews(typeof(T), null, null, null);
			return entities?.OfType<T>();
		}

		#endregion

		#region Builders

		/// <summary>
		/// Assembles one datacenter: its datastores split into plain ones and datastore clusters,
		/// and its hosts split into standalone hosts and host clusters found under its host folder.
		/// Returns null for a null datacenter.
		/// </summary>
		static DataCenter BuildDataCenters(
			Datacenter dataCenter
			, IReadOnlyDictionary<string, Datastore> availableDatastores
			, Dictionary<string, DatastoreCluster> datastoreClusters
			, Dictionary<string, List<Folder>> folders
			, Dictionary<string, Esxi> esxis
			, Dictionary<string, EsxiCluster> esxiClusters
			)
		{
			if (dataCenter == null)
				return null;

			var datastoreRef = new List<Datastore>();
			var datastoreClusterRef = new List<DatastoreCluster>();
			// With no cluster map, every datastore of the datacenter that was also scanned is
			// listed as a plain datastore.
			if (datastoreClusters == null)
			{
				if (availableDatastores != null)
					datastoreRef.AddRange(dataCenter.Datastore?.Where(x => availableDatastores.ContainsKey(x.Value)).Select(x => availableDatastores[x.Value]) ?? new Datastore[0]);
			}
			else
			{
				if (availableDatastores != null)
				{
					// Keys of every datastore that belongs to any datastore cluster, across all
					// datacenters; they are excluded from the plain datastore list below.
					var unassignedDatastoreClustersInternalKeys = datastoreClusters.Values.SelectMany(x => x.Datastores.Select(y => y.InternalKey)).ToArray();

					var dataStores = dataCenter.Datastore?.Where(x => availableDatastores.ContainsKey(x.Value))
						.Select(x => availableDatastores[x.Value]).ToList() ?? new List<Datastore>(0);
					// A datastore cluster is attached once, on the first of its datastores that
					// this datacenter holds; the break stops it being added again. Both lists hold
					// objects taken from availableDatastores, so Contains matches the same
					// instances.
					foreach (var datastoreCluster in datastoreClusters.Values)
						foreach (var datastore in datastoreCluster.Datastores)
							if (dataStores.Contains(datastore))
							{
								datastoreClusterRef.Add(datastoreCluster);
								break;
							}

					// For example, a datacenter with ds-1, ds-2 and ds-3, where a cluster holds
					// ds-2, ends with DatastoreClusters = [that cluster] and Datastores = [ds-1,
					// ds-3].
					datastoreRef.AddRange(dataCenter.Datastore?.Where(x => !unassignedDatastoreClustersInternalKeys.Contains(x.Value) && availableDatastores.ContainsKey(x.Value)).Select(x => availableDatastores[x.Value]) ?? new Datastore[0]);
				}
			}

			Folder folder = null;
			if (dataCenter.MoRef != null)
			{
				// The datacenter's MoRef must be a key of folders; BuildFolders adds it when the
				// datacenter is a child entity of a root folder, mapping it to the folders whose
				// parent is the datacenter. Of those, only the one matching HostFolder is kept.
				foreach (var temp in folders[dataCenter.MoRef.Value])
				{
					if (string.Equals(temp.InternalKey, dataCenter.HostFolder?.Value, StringComparison.InvariantCultureIgnoreCase))
					{
						folder = temp;
						break;
					}
				}
			}

			var esxiRef = new List<Esxi>();
			var esxiClusterRef = new List<EsxiCluster>();
			if (folder != null)
			{
				// Only direct children of the host folder are examined, so hosts or clusters
				// placed in nested subfolders are not attached to this datacenter.
				if (!folder.ChildEntities.IsNullOrEmpty())
				{
					foreach (var childEntity in folder.ChildEntities)
					{
						if (string.Equals(childEntity.Key, "computeResource", StringComparison.InvariantCultureIgnoreCase))
						{
							// A host's ParentFolder is its parent compute resource; when that
							// resource sits directly in the host folder, the host is standalone,
							// so any cluster id is cleared before the host is listed.
							var entities = childEntity.Value;
								foreach (var temp in esxis)
									if (entities.Contains(temp.Value.ParentFolder))
									{
										temp.Value.EsxiClusterId = null;
										esxiRef.Add(temp.Value);
									}
						}
					}
				}

				if (esxiClusters != null)
				{
					// Clusters are matched by parent key against the host folder,
					// case-insensitively.
					foreach (var cluster in esxiClusters.Values)
						if (string.Equals(cluster.ParentFolder, folder.InternalKey, StringComparison.InvariantCultureIgnoreCase))
							esxiClusterRef.Add(cluster);
				}
			}

			return new DataCenter
			{
				InternalKey = dataCenter.MoRef?.Value ?? Guid.NewGuid().ToString(),
				Name = dataCenter.Name
				, Datastores = datastoreRef
				, DatastoreClusters = datastoreClusterRef
				, Hosts = esxiRef
				, HostClusters = esxiClusterRef
			};
		}

		/// <summary>
		/// Maps a datastore's summary and info into the domain object, with its name, URL, capacity
		/// and free space in a single VmwareDisk. InternalKey and Disks are set only when the
		/// summary is present.
		/// </summary>
		static Datastore GetDatastore(VMware.Vim.Datastore datastore)
		{
			if (datastore == null)
				return null;

			var details = new Datastore();
			var disks = new List<VmwareDisk> { };

			var summary = datastore.Summary;

			var info = datastore.Info;

			if (summary != null)
			{
				details.InternalKey = summary.Datastore?.Value ?? Guid.NewGuid().ToString();
				details.Uncommitted = summary.Uncommitted;
				details.Accessible = summary.Accessible;
				details.MultipleHostAccess = summary.MultipleHostAccess;
				details.Type = summary.Type;
				details.MaintenanceMode = summary.MaintenanceMode;

				var disk = new VmwareDisk
				{
					Name = summary.Name,
					Url = summary.Url,
					TotalSpace = summary.Capacity,
					FreeSpace = summary.FreeSpace
				};
				disks.Add(disk);
				details.Disks = disks;
			}

			if (info != null)
			{
				details.MaxFileSize = info.MaxFileSize;
				details.MaxVirtualDiskCapacity = info.MaxVirtualDiskCapacity;
				details.Timestamp = info.Timestamp;
			}

			return details;
		}

		/// <summary>
		/// Builds a domain VM from the summary, guest info and config, in that order. Guest data
		/// wins over config for the guest OS fields, and IP info is used only as a last resort for
		/// the address and hostname.
		/// </summary>
		static VirtualMachine GetVirtualMachine(VMware.Vim.VirtualMachine virtualMachine, List<IPInfo> ipInfos)
		{
			if (virtualMachine == null)
				return null;

			var virtualMachineSummary = virtualMachine.Summary;
			var guestInfo = virtualMachine.Guest;
			var configInfo = virtualMachine.Config;

			var vm = new VirtualMachine
			{
				Snapshots = virtualMachine.Snapshot?.RootSnapshotList?.Select(BuildSnapshots).ToList() ?? new List<Snapshot>(0),
				EsxiKey = virtualMachine.Runtime?.Host?.Value,
				AssetType = AssetTypes.VMWareVM
			};

			if (virtualMachineSummary != null)
			{
				vm.InternalKey = virtualMachineSummary.Vm?.Value ?? Guid.NewGuid().ToString();

				vm.BootTime = virtualMachineSummary.Runtime?.BootTime;
				vm.UnsharedStorage = virtualMachineSummary.Storage?.Unshared;
				// Memory comes from the summary, falling back to the hardware config.
				vm.MemorySizeMb = virtualMachineSummary.Config?.MemorySizeMB ?? configInfo?.Hardware?.MemoryMB;
				vm.NumEthernetCards = virtualMachineSummary.Config?.NumEthernetCards;
				vm.NumVirtualDisks = virtualMachineSummary.Config?.NumVirtualDisks;
			}

			if (guestInfo != null)
			{
				// Uses the guest hostname if reported; otherwise it takes the DNS hostname of the
				// first IP stack whose first DNS server address is also the gateway of one of its
				// routes.
				var hostname = guestInfo.HostName ??
					guestInfo.IpStack?
					.Where(x => x.DnsConfig?.IpAddress?.Length > 0 && x.IpRouteConfig?.IpRoute?.FirstOrDefault(y => y.Gateway?.IpAddress == x.DnsConfig.IpAddress[0]) != null)
					.Select(x => x.DnsConfig?.HostName)
					.FirstOrDefault();

				if (!string.IsNullOrWhiteSpace(hostname))
				{
					// Only the first label is kept: "web01.corp.local" gives HostName "web01".
					vm.HostName = hostname.Contains(".") ? hostname.Split(new char[] { '.' })[0] : hostname;
				}
					

				// A bare localhost name is dropped; "localhost.localdomain" is trimmed to
				// "localhost" and also dropped, though its DomainName and Fqdn are still set
				// below.
				if (vm.HostName?.ToLowerInvariant() == "localhost")
					vm.HostName = null;

				if (!string.IsNullOrWhiteSpace(hostname))
				{
					// A hostname that parses as an IP address leaves DomainName and Fqdn unset.
					if (!IPAddress.TryParse(hostname, out IPAddress _))
					{
						// Everything after the first dot is the domain: "web01.corp.local" gives
						// DomainName "corp.local" and Fqdn "web01.corp.local", while "web01" gives
						// an empty DomainName and a null Fqdn.
						vm.DomainName = hostname.Contains(".") ? hostname.Split(new char[] { '.' }, 2)[1] : string.Empty;
						vm.Fqdn = !string.IsNullOrWhiteSpace(vm.DomainName) ? hostname : null;
					}	
				}

				vm.Ipv4Address = guestInfo.IpAddress;
				vm.ToolsVersion = guestInfo.ToolsVersion;
				// The tools status enum is passed as its name, while the two other statuses are
				// passed as the SDK gives them.
				vm.ToolsStatus = StatusMapper.SetToolsStatus(guestInfo.ToolsStatus.ToString());
				vm.ToolsRunningStatus = StatusMapper.SetToolsRunningStatus(guestInfo.ToolsRunningStatus);
				vm.ToolsVersionStatus = StatusMapper.SetToolsVersionStatus(guestInfo.ToolsVersionStatus);

				var networks = new List<VmwareGuestNetwork>();

				if (guestInfo.Net != null)
				{
					networks.AddRange(guestInfo.Net.Select(BuildVmwareNetwork).ToList());
					vm.AssetMacAddresses = networks.Select(x => x.Assetmacaddress).ToList();

					// The first guest NIC's MAC becomes the primary MAC address.
					vm.MacAddress = networks.Select(x => x.MacAddress).FirstOrDefault();
				}

				if (networks.Count != 0)
					vm.NetworkDevices = networks;
			}

			if (configInfo != null)
			{
				// When guest info exists, its values are used even if they are null, and config
				// values are ignored.
				vm.GuestId = guestInfo != null ? guestInfo.GuestId : configInfo.GuestId;
				vm.GuestFullName = guestInfo != null ? guestInfo.GuestFullName : configInfo.GuestFullName;

				vm.Version = configInfo.Version;
				// A VM with no config name gets the fixed placeholder "AssetConfigName".
				vm.ConfigName = configInfo.Name ?? "AssetConfigName";
				vm.NumCpu = configInfo.Hardware?.NumCPU;
				vm.Uuid = configInfo.Uuid;
				vm.InstanceUuid = configInfo.InstanceUuid;

				// When guest networking gave no devices, MAC addresses are read from the virtual
				// Ethernet cards in the hardware config instead, uppercased, with blank ones
				// skipped.
				if (vm.NetworkDevices.Count == 0)
				{
					var vmDevices = configInfo.Hardware?.Device;
					if (vmDevices != null)
					{
						var assetMacAddresses = new List<AssetMacAddress>();
						foreach (var vmDevice in vmDevices)
						{
							if (vmDevice is VirtualEthernetCard)
							{
								var mac = ((VirtualEthernetCard)vmDevice)?.MacAddress?.ToUpperInvariant();
								if (!string.IsNullOrWhiteSpace(mac))
									assetMacAddresses.Add(new AssetMacAddress { Mac = mac });
							}
						}

						vm.AssetMacAddresses = assetMacAddresses;
						vm.MacAddress = assetMacAddresses.Select(x => x.Mac).FirstOrDefault();
					}
				}
			}

			vm.IsRunning = virtualMachine.Runtime?.PowerState.ToString();

			// The IP info list is searched only when guest info gave no IPv4 address but a MAC is
			// known; a match fills the address and, if still empty, the hostname.
			if (ipInfos.Count > 0 && string.IsNullOrWhiteSpace(vm.Ipv4Address) && !string.IsNullOrWhiteSpace(vm.GetMacAddress))
			{
				var ipInfo = IPInfo.GetIpInfo(ipInfos, vm.GetMacAddress);
				if (ipInfo != null)
				{
					vm.Ipv4Address = ipInfo.IpAddress ?? string.Empty;
					if (string.IsNullOrWhiteSpace(vm.HostName))
						vm.HostName = ipInfo.HostName;
				}
			}

			return vm;
		}

		/// <summary>
		/// Builds a domain host from its config, hardware, runtime and summary. Datastore and VM
		/// references are resolved against the given dictionaries, and references not found there
		/// are left out.
		/// </summary>
		static Esxi GetEsxi(HostSystem hostSystem, IReadOnlyDictionary<string, Datastore> availableDatastores, IReadOnlyDictionary<string, VirtualMachine> virtualMachines)
		{
			if (hostSystem == null)
				return null;

			var hardwareInfo = hostSystem.Hardware;
			var hardwareInfoSummary = hostSystem.Summary?.Hardware;

			var configSummary = hostSystem.Summary?.Config;
			var configInfo = hostSystem.Config;

			var runtimeInfo = hostSystem.Runtime;

			var esxi = new Esxi
			{
				ManagementServerIp = hostSystem.Summary?.ManagementServerIp,

				InternalKey = hostSystem.Summary?.Host?.Value ?? Guid.NewGuid().ToString(),
				ParentFolder = hostSystem.Parent?.Value,

				Datastores = hostSystem.Datastore?.Where(x => availableDatastores.ContainsKey(x.Value)).Select(x => availableDatastores[x.Value]).ToList() ?? new List<Datastore>(0)
			};

#pragma warning disable StyleCop.CSharp.NamingRules // Elements should be correctly formatted
			if (configInfo != null)
			{
				// Product info comes from the full config; the summary config is used only when
				// the full config is missing.
				esxi.ProductInfo = GetProductInfo(configInfo.Product);

				esxi.AdminDisabled = configInfo.AdminDisabled;

				var network = configInfo.Network;
				if (network != null)
				{
					esxi.DefaultGateway = network.IpRouteConfig?.DefaultGateway;

					if (network.DnsConfig != null)
					{
						esxi.DnsAddresses = string.Join(",", network.DnsConfig.Address?.Select(x => x).ToArray() ?? new string[0]);
						esxi.DomainName = network.DnsConfig.DomainName;
						esxi.Dhcp = network.DnsConfig.Dhcp;
						esxi.Hostname = network.DnsConfig.HostName;
					}

					// Physical NICs, VMkernel NICs and service-console NICs are merged into one
					// list, which is set only when it has at least one entry.
					var vmwareNetworks = new List<VmwareNetwork>();
					if (network.Pnic != null)
						vmwareNetworks.AddRange(network.Pnic.Select(BuildVmwareNetwork).ToList());

					if (network.Vnic != null)
						vmwareNetworks.AddRange(network.Vnic.Select(BuildVmwareNetwork).ToList());

					if (network.ConsoleVnic != null)
						vmwareNetworks.AddRange(network.ConsoleVnic.Select(BuildVmwareNetwork).ToList());

					if (vmwareNetworks.Count != 0)
						esxi.NetworkDevices = vmwareNetworks;
				}
			}
			else if (configSummary != null)
				esxi.ProductInfo = GetProductInfo(configSummary.Product);
#pragma warning restore StyleCop.CSharp.NamingRules // Elements should be correctly formatted

			if (hardwareInfo != null)
			{
				var cpuModels = string.Empty;
				if (hardwareInfo.CpuPkg != null)
					cpuModels = string.Join(",", hardwareInfo.CpuPkg.Select(x => x.Description).ToArray());

				// Summary hardware fields are copied only when the full hardware info also exists,
				// because the CPU package descriptions come from the full info.
				if (hardwareInfoSummary != null)
				{
					esxi.Vendor = hardwareInfoSummary.Vendor;
					esxi.Model = hardwareInfoSummary.Model;
					esxi.Uuid = hardwareInfoSummary.Uuid;
					esxi.MemorySize = hardwareInfoSummary.MemorySize;
					esxi.CpuModel = hardwareInfoSummary.CpuModel;
					esxi.CpuMhz = hardwareInfoSummary.CpuMhz;
					esxi.NumCpuPackages = hardwareInfoSummary.NumCpuPkgs;
					esxi.CpuPackagesDescriptions = cpuModels;
					esxi.NumCpuCores = hardwareInfoSummary.NumCpuCores;
					esxi.NumCpuThreads = hardwareInfoSummary.NumCpuThreads;
					esxi.NumNics = hardwareInfoSummary.NumNics;
					esxi.NumHbas = hardwareInfoSummary.NumHBAs;
					esxi.BiosVersion = hardwareInfo.BiosInfo?.BiosVersion;
					esxi.BiosDate = hardwareInfo.BiosInfo?.ReleaseDate;
				}

				if (hardwareInfo.SystemInfo?.OtherIdentifyingInfo != null)
				{
					// The serial is taken from any identifier whose type key contains
					// "servicetag", ignoring case; if several match, the last one wins.
					foreach (var temp in hardwareInfo.SystemInfo.OtherIdentifyingInfo)
					{
						if (temp.IdentifierType.Key.ToLowerInvariant().Contains("servicetag")
							|| temp.IdentifierType.Key.ToLowerInvariant().Contains("servicetag"))
						{
							esxi.Serial = temp.IdentifierValue;
						}
					}
				}
			}

			if (runtimeInfo != null)
			{
				esxi.ConnectionState = runtimeInfo.ConnectionState.ToString();
				esxi.PowerState = runtimeInfo.PowerState.ToString();
				esxi.BootTime = runtimeInfo.BootTime;
				esxi.HostMaxVirtualDiskCapacity = runtimeInfo.HostMaxVirtualDiskCapacity;

				// Uptime is the whole number of seconds from boot to now; a host booted two hours
				// ago gives 7200.
				if (esxi.BootTime != null && runtimeInfo.BootTime != null)
					esxi.UpTime = Convert.ToInt64((DateTime.Now - runtimeInfo.BootTime.Value).TotalSeconds);
			}

			if (configSummary != null)
			{
				// The summary name is used as the IP address only when it parses as one; a DNS
				// name leaves IpAddress unset.
				if (IPAddress.TryParse(configSummary.Name, out IPAddress result))
				{
					esxi.IpAddress = result.ToString();
				}

				esxi.Port = configSummary.Port;
				esxi.SslThumbprint = configSummary.SslThumbprint;
			}

			if (hostSystem.Vm != null)
				esxi.VirtualMachines = hostSystem.Vm.Where(x => virtualMachines.ContainsKey(x.Value)).Select(x => virtualMachines[x.Value]).ToList();

			if (esxi.ProductInfo != null)
				esxi.Version = esxi.ProductInfo.FullName;

			return esxi;
		}

		/// <summary>
		/// Builds a host cluster and links it to its member hosts. The Esxi objects taken from the
		/// shared dictionary get their Cluster set here, so the same host objects reached through a
		/// datacenter carry their cluster.
		/// </summary>
		static EsxiCluster GetEsxiCluster(ClusterComputeResource clusterComputeRsource, IReadOnlyDictionary<string, Esxi> esxis)
		{
			if (clusterComputeRsource == null)
				return null;

			var esxiCluster = new EsxiCluster();
			var resourceSummary = clusterComputeRsource.Summary;

			if (resourceSummary != null)
			{
				esxiCluster.TotalCpu = resourceSummary.TotalCpu;
				esxiCluster.TotalMemory = resourceSummary.TotalMemory;
				// Core and thread counts are narrowed to int for the domain model.
				esxiCluster.NumCpuCores = (int)resourceSummary.NumCpuCores;
				esxiCluster.NumCpuThreads = (int)resourceSummary.NumCpuThreads;
				esxiCluster.EffectiveCpu = resourceSummary.EffectiveCpu;
				// The SDK reports effective memory in MB while total memory is in bytes, so this
				// converts to bytes: 4096 MB becomes 4,294,967,296.
				esxiCluster.EffectiveMemory = resourceSummary.EffectiveMemory * 1024 * 1024;
				esxiCluster.NumHosts = resourceSummary.NumHosts;
				esxiCluster.NumEffectiveHosts = resourceSummary.NumEffectiveHosts;
				esxiCluster.OverallStatus = resourceSummary.OverallStatus.ToString();
			}

			esxiCluster.Name = clusterComputeRsource.Name;
			esxiCluster.ParentFolder = clusterComputeRsource.Parent?.Value;
			esxiCluster.InternalKey = clusterComputeRsource.MoRef?.Value ?? Guid.NewGuid().ToString();

			if (clusterComputeRsource.Host != null)
			{
				// Member hosts missing from the host dictionary are skipped.
				var hosts = clusterComputeRsource.Host.Where(x => esxis.ContainsKey(x.Value)).Select(x => esxis[x.Value]).ToList();
				hosts.ForEach(x => x.Cluster = esxiCluster);
				esxiCluster.Hosts = hosts;
			}

			return esxiCluster;
		}

		/// <summary>
		/// Copies the SDK about-info field by field; returns null when none is given.
		/// </summary>
		static VmwareProductInfo GetProductInfo(AboutInfo about)
		{
			if (about == null)
				return null;

			return new VmwareProductInfo
			{
				ApiType = about.ApiType,
				ApiVersion = about.ApiVersion,
				Build = about.Build,
				FullName = about.FullName,
				InstanceUuid = about.InstanceUuid,
				LicenseProductName = about.LicenseProductName,
				LicenseProductVersion = about.LicenseProductVersion,
				LocaleBuild = about.LocaleBuild,
				LocaleVersion = about.LocaleVersion,
				Name = about.Name,
				OsType = about.OsType,
				ProductLineId = about.ProductLineId,
				Vendor = about.Vendor,
				Version = about.Version
			};
		}

		/// <summary>
		/// Builds a datastore cluster from a storage pod: member datastores, capacity and Storage
		/// DRS settings. The DRS object is attached whenever a DRS config exists, even if it has no
		/// pod config and stays empty.
		/// </summary>
		static DatastoreCluster GetDatastoreCluster(StoragePod storagePod, IReadOnlyDictionary<string, Datastore> availableDatastores)
		{
			if (storagePod == null)
				return null;

			var datastoreCluster = new DatastoreCluster
			{
				Name = storagePod.Name,
				InternalKey = storagePod.MoRef?.Value ?? Guid.NewGuid().ToString(),
				Datastores = storagePod.ChildEntity?.Where(x => availableDatastores.ContainsKey(x.Value)).Select(x => availableDatastores[x.Value]).ToList() ?? new List<Datastore>(0)
			};

			var storagePodSummary = storagePod.Summary;
			if (storagePodSummary != null)
			{
				datastoreCluster.Capacity = storagePodSummary.Capacity;
				datastoreCluster.FreeSpace = storagePodSummary.FreeSpace;
			}

			var storageDrsConfig = storagePod.PodStorageDrsEntry?.StorageDrsConfig;
			if (storageDrsConfig == null)
				return datastoreCluster;

			var datastoreClusterStorageDrs = new DatastoreClusterStorageDrs();
			var storageDrsPodConfigInfo = storageDrsConfig.PodConfig;
			if (storageDrsPodConfigInfo != null)
			{
				datastoreClusterStorageDrs.Enabled = storageDrsPodConfigInfo.Enabled;
				datastoreClusterStorageDrs.IoLoadBalanceEnabled = storageDrsPodConfigInfo.IoLoadBalanceEnabled;
				datastoreClusterStorageDrs.DefaultVmBehaviour = storageDrsPodConfigInfo.DefaultVmBehavior;
				datastoreClusterStorageDrs.LoadBalanceInterval = storageDrsPodConfigInfo.LoadBalanceInterval;
				datastoreClusterStorageDrs.DefaultIntraVmAffinity = storageDrsPodConfigInfo.DefaultIntraVmAffinity;

				var spaceLoadBalanceConfig = storageDrsPodConfigInfo.SpaceLoadBalanceConfig;
				if (spaceLoadBalanceConfig != null)
				{
					datastoreClusterStorageDrs.SpaceUtilizationThreshold = spaceLoadBalanceConfig.SpaceUtilizationThreshold;
					datastoreClusterStorageDrs.MinSpaceUtilizationDifference = spaceLoadBalanceConfig.MinSpaceUtilizationDifference;
				}

				var ioLoadBalanceConfig = storageDrsPodConfigInfo.IoLoadBalanceConfig;
				if (ioLoadBalanceConfig != null)
				{
					datastoreClusterStorageDrs.IoLatencyThreshold = ioLoadBalanceConfig.IoLatencyThreshold;
					datastoreClusterStorageDrs.IoLoadImbalanceThreshold = ioLoadBalanceConfig.IoLoadImbalanceThreshold;
				}

				var rules = storageDrsPodConfigInfo.Rule;
				if (rules != null)
				{
					// Rules and VM overrides are turned into domain types through explicit casts.
					var datastoreClusterDrsPodConfigRules = rules.Select(x => (DatastoreClusterDrsPodConfigRule)x).ToList();
					datastoreCluster.DatastoreClusterDrsPodConfigRules = datastoreClusterDrsPodConfigRules;
				}
			}

			var vmConfig = storageDrsConfig.VmConfig;
			if (vmConfig != null)
			{
				var datastoreClusterDrsVmOverrides = vmConfig.Select(x => (DatastoreClusterDrsVmOverride)x).ToList();
				datastoreCluster.DatastoreClusterDrsVmOverrides = datastoreClusterDrsVmOverrides;
			}

			datastoreCluster.DatastoreClusterStorageDrs = datastoreClusterStorageDrs;

			return datastoreCluster;
		}

		/// <summary>
		/// Turns an SDK folder into a domain folder whose child references are grouped by
		/// managed-object type. For example, two VMs and a subfolder give {"VirtualMachine": [vm-1,
		/// vm-2], "Folder": [group-v3]}.
		/// </summary>
		static Folder GetFolder(VMware.Vim.Folder folder)
		{
			if (folder == null)
				return null;

			var childType = new List<string>();
			if (folder.ChildType != null)
				childType.AddRange(folder.ChildType);

			var childEntities = new Dictionary<string, List<string>>();
			if (folder.ChildEntity != null)
			{
				foreach (var temp in folder.ChildEntity)
				{
					// Type keys are compared case-sensitively here, since the dictionary uses the
					// default comparer.
					if (childEntities.ContainsKey(temp.Type))
					{
						childEntities[temp.Type].Add(temp.Value);
					}
					else
					{
						var managedObjectReferences = new List<string> { temp.Value };
						childEntities.Add(temp.Type, managedObjectReferences);
					}
				}
			}

			var folderDetails = new Folder
			{
				ChildType = childType,
				ChildEntities = childEntities,
				InternalKey = folder.MoRef?.Value ?? Guid.NewGuid().ToString(),
				Name = folder.Name,
				ParentId = folder.Parent?.Value
			};

			return folderDetails;
		}

		#endregion

		#region Support

		/// <summary>
		/// Maps parent keys to their direct subfolders. A root folder, with no parent, is not a key
		/// itself; each of its child entities becomes a key instead, which is how datacenters end
		/// up in the map. Every other folder is keyed by its own MoRef. The first entry for a key
		/// wins, and repeats are only logged.
		/// </summary>
		Dictionary<string, List<Folder>> BuildFolders(Dictionary<string, Folder> availableFolders)
		{
			if (availableFolders.IsNullOrEmpty())
				return new Dictionary<string, List<Folder>>(0);

			var folders = new Dictionary<string, List<Folder>>();
			foreach (var folder in availableFolders)
			{
				if (folder.Value.ParentId == null)
				{
					foreach (var childEntity in folder.Value.ChildEntities)
					{
						foreach (var item in childEntity.Value)
						{
							if (!folders.ContainsKey(item))
							{
								// For example, a root folder with child datacenter-2 and a folder
								// group-h4 whose parent is datacenter-2 give
								// folders["datacenter-2"] = [group-h4]. A child with no subfolders
								// maps to an empty list.
								var list1 = GetFolderSubfolders(item, availableFolders);
								folders.Add(item, list1);
							}
							else
							{
								LogTrace("Folder already exists, key: " + item);
							}
						}
					}
				}
				else
				{
					if (!folders.ContainsKey(folder.Value.InternalKey))
					{
						var list1 = GetFolderSubfolders(folder.Value.InternalKey, availableFolders);
						folders.Add(folder.Value.InternalKey, list1);
					}
					else
					{
						LogTrace("Folder already exists, key: " + folder.Value.InternalKey);
					}
				}
			}

			return folders;
		}

		/// <summary>
		/// Linear scan over all folders with a case-insensitive parent match; BuildFolders calls it
		/// once per key, so the total work grows with the square of the folder count.
		/// </summary>
		static List<Folder> GetFolderSubfolders(string key, Dictionary<string, Folder> folders)
		{
			var list = new List<Folder>();

			foreach (var folder in folders)
				if (string.Equals(folder.Value.ParentId, key, StringComparison.InvariantCultureIgnoreCase))
					list.Add(folder.Value);

			return list;
		}

		/// <summary>
		/// Writes at Debug level only when tracing was enabled at construction.
		/// </summary>
		void LogTrace(string message)
		{
			if (_traceEnabled)
				Log.Debug(message);
		}

		#endregion
	}
}

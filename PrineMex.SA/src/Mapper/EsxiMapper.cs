/*
 * Converts an ESXi host record from the Ralvorix.VCenterScanning.Domain model into the
 * PrineMex.Domain.vCenter model by building a new target object and copying its properties one by
 * one. EsxiToEsxi is the only public entry point. It passes each nested object to a private
 * single-item helper, and each collection to a list helper that loops over it and calls the
 * matching single-item helper. Data flows down a tree in one pass: the host's virtual machines
 * carry guest networks, snapshots and MAC addresses, and its datastores carry disks. The class
 * holds no fields, so one instance can be reused, and calls need no particular order.
 */
using System.Runtime.CompilerServices;

namespace PrineMex.SA.Mapper
{
	public class EsxiMapper
	{
		/// <summary>
		/// The constructor is empty because the mapper has nothing to set up; creating it is enough
		/// before calling EsxiToEsxi.
		/// </summary>
		public EsxiMapper()
		{
		}

		/// <summary>
		/// Creates an instance of <see cref="global::PrineMex.Domain.vCenter.Esxi"/> from an instance of <see cref="global::Ralvorix.VCenterScanning.Domain.Esxi"/>.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		public global::PrineMex.Domain.vCenter.Esxi EsxiToEsxi(global::Ralvorix.VCenterScanning.Domain.Esxi esxi)
		{
			// A new target is built on every call, and the nested objects and lists produced by
			// the helpers below are new instances as well.
			var target = new global::PrineMex.Domain.vCenter.Esxi();
			// Plain properties are assigned straight from the source with no conversion or
			// validation, so a null or empty source value carries over as it is.
			target.Hostname = esxi.Hostname;
			target.Version = esxi.Version;
			target.DatacenterId = esxi.DatacenterId;
			target.InternalKey = esxi.InternalKey;
			target.ParentFolder = esxi.ParentFolder;
			// ProductInfo is the only nested value checked for null here, so a host without
			// product info maps to a null ProductInfo. Without the check, MapToVmwareProductInfo
			// would fail, because it reads source members unchecked.
			if (esxi.ProductInfo != null)
			{
				target.ProductInfo = MapToVmwareProductInfo(esxi.ProductInfo);
			}
			else
			{
				target.ProductInfo = null;
			}

			target.AdminDisabled = esxi.AdminDisabled;
			// The three collections reach their list helpers with no null check. Each helper reads
			// source.Count first, so a null VirtualMachines, NetworkDevices or Datastores throws a
			// NullReferenceException before any item is mapped.
			target.VirtualMachines = MapToVirtualMachineList(esxi.VirtualMachines);
			target.NetworkDevices = MapToVmwareNetworkList(esxi.NetworkDevices);
			target.Datastores = MapToDatastoreList(esxi.Datastores);
			// Unlike the three collections above, DnsAddresses is assigned directly rather than
			// passed through a list helper, so the target receives the value the source holds.
			target.DnsAddresses = esxi.DnsAddresses;
			target.DefaultGateway = esxi.DefaultGateway;
			target.DomainName = esxi.DomainName;
			target.Dhcp = esxi.Dhcp;
			target.ConnectionState = esxi.ConnectionState;
			target.PowerState = esxi.PowerState;
			target.BootTime = esxi.BootTime;
			target.UpTime = esxi.UpTime;
			target.HostMaxVirtualDiskCapacity = esxi.HostMaxVirtualDiskCapacity;
			target.IpAddress = esxi.IpAddress;
			target.Port = esxi.Port;
			target.SslThumbprint = esxi.SslThumbprint;
			target.ManagementServerIp = esxi.ManagementServerIp;
			target.Vendor = esxi.Vendor;
			target.Model = esxi.Model;
			target.Uuid = esxi.Uuid;
			target.MemorySize = esxi.MemorySize;
			target.CpuModel = esxi.CpuModel;
			target.CpuMhz = esxi.CpuMhz;
			target.NumCpuPackages = esxi.NumCpuPackages;
			// CpuPackagesDescriptions is also assigned directly, without any element-by-element
			// helper.
			target.CpuPackagesDescriptions = esxi.CpuPackagesDescriptions;
			target.NumCpuCores = esxi.NumCpuCores;
			target.NumCpuThreads = esxi.NumCpuThreads;
			target.NumNics = esxi.NumNics;
			target.NumHbas = esxi.NumHbas;
			target.BiosVersion = esxi.BiosVersion;
			target.BiosDate = esxi.BiosDate;
			target.Serial = esxi.Serial;
			target.HTActive = esxi.HTActive;
			target.HTAvailable = esxi.HTAvailable;
			target.NumCpu = esxi.NumCpu;
			target.NumCoresPerSocket = esxi.NumCoresPerSocket;
			return target;
		}

		/// <summary>
		/// Copies all product info fields one to one. The only call is behind the null check in
		/// EsxiToEsxi, so its source is never null there.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::PrineMex.Domain.vCenter.VmwareProductInfo MapToVmwareProductInfo(global::Ralvorix.VCenterScanning.Domain.VmwareProductInfo source)
		{
			var target = new global::PrineMex.Domain.vCenter.VmwareProductInfo();
			target.Name = source.Name;
			target.ApiType = source.ApiType;
			target.ApiVersion = source.ApiVersion;
			target.Build = source.Build;
			target.FullName = source.FullName;
			target.InstanceUuid = source.InstanceUuid;
			target.LicenseProductName = source.LicenseProductName;
			target.LicenseProductVersion = source.LicenseProductVersion;
			target.LocaleBuild = source.LocaleBuild;
			target.LocaleVersion = source.LocaleVersion;
			target.OsType = source.OsType;
			target.ProductLineId = source.ProductLineId;
			target.Vendor = source.Vendor;
			target.Version = source.Version;
			return target;
		}

		/// <summary>
		/// Maps one virtual machine, including its three nested lists. The NotNullIfNotNull
		/// attribute only informs nullable analysis, and the body reads source members at once, so
		/// callers must pass a non-null element.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.VirtualMachine MapToVirtualMachine(global::Ralvorix.VCenterScanning.Domain.VirtualMachine source)
		{
			var target = new global::PrineMex.Domain.vCenter.VirtualMachine();
			target.InternalKey = source.InternalKey;
			target.EsxiKey = source.EsxiKey;
			target.BootTime = source.BootTime;
			// Guest networks, snapshots and MAC addresses each go through a list helper, so all
			// three source lists must be non-null for the VM to map.
			target.NetworkDevices = MapToVmwareGuestNetworkList(source.NetworkDevices);
			target.GuestId = source.GuestId;
			target.GuestFullName = source.GuestFullName;
			target.HostName = source.HostName;
			target.DomainName = source.DomainName;
			target.Fqdn = source.Fqdn;
			target.Version = source.Version;
			target.Ipv4Address = source.Ipv4Address;
			target.ConfigName = source.ConfigName;
			target.MemorySizeMb = source.MemorySizeMb;
			target.NumCpu = source.NumCpu;
			target.NumEthernetCards = source.NumEthernetCards;
			target.NumVirtualDisks = source.NumVirtualDisks;
			target.Uuid = source.Uuid;
			target.InstanceUuid = source.InstanceUuid;
			target.UnsharedStorage = source.UnsharedStorage;
			target.IsRunning = source.IsRunning;
			target.Snapshots = MapToSnapshotList(source.Snapshots);
			target.ToolsVersion = source.ToolsVersion;
			target.ToolsStatus = source.ToolsStatus;
			target.ToolsVersionStatus = source.ToolsVersionStatus;
			target.ToolsRunningStatus = source.ToolsRunningStatus;
			target.MacAddress = source.MacAddress;
			target.AssetMacAddresses = MapToAssetMacAddressList(source.AssetMacAddresses);
			return target;
		}

		/// <summary>
		/// Creates a list pre-sized to source.Count, then adds the mapped items in enumeration
		/// order. For example, three source VMs yield a list with capacity 3 and Count 3, holding
		/// the mapped VMs in the same order. An empty source gives an empty list, not null.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VirtualMachine> MapToVirtualMachineList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VirtualMachine> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VirtualMachine>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToVirtualMachine(item));
			}

			return target;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.VmwareNetwork MapToVmwareNetwork(global::Ralvorix.VCenterScanning.Domain.VmwareNetwork source)
		{
			var target = new global::PrineMex.Domain.vCenter.VmwareNetwork();
			target.AssetId = source.AssetId;
			target.Name = source.Name;
			// The explicit cast converts by underlying numeric value, not by member name. For
			// example, a source value whose number is 2 becomes the target member with value 2, or
			// an unnamed value 2 if no target member has it.
			target.NetworkType = (global::PrineMex.Domain.vCenter.NetworkType?)source.NetworkType;
			// Ipv6Addresses is assigned directly rather than mapped item by item.
			target.Ipv6Addresses = source.Ipv6Addresses;
			target.Speed = source.Speed;
			target.Mtu = source.Mtu;
			target.Mac = source.Mac;
			target.IpAddress = source.IpAddress;
			target.SubnetMask = source.SubnetMask;
			return target;
		}

		/// <summary>
		/// Follows the same pattern as the VM list helper: the list is pre-sized, order is kept,
		/// and an empty input gives an empty output. A null element reaches MapToVmwareNetwork and
		/// throws there.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareNetwork> MapToVmwareNetworkList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareNetwork> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareNetwork>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToVmwareNetwork(item));
			}

			return target;
		}

		/// <summary>
		/// Maps one datastore and, through MapToVmwareDiskList, its disks. Like the other
		/// single-item helpers, it expects a non-null source.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.Datastore MapToDatastore(global::Ralvorix.VCenterScanning.Domain.Datastore source)
		{
			var target = new global::PrineMex.Domain.vCenter.Datastore();
			target.InternalKey = source.InternalKey;
			target.DatacenterId = source.DatacenterId;
			target.DatastoreClusterId = source.DatastoreClusterId;
			// Disks is the only nested list in a datastore and must be non-null, because the disk
			// list helper reads its Count first.
			target.Disks = MapToVmwareDiskList(source.Disks);
			target.Uncommitted = source.Uncommitted;
			target.Accessible = source.Accessible;
			target.MultipleHostAccess = source.MultipleHostAccess;
			target.Type = source.Type;
			target.MaintenanceMode = source.MaintenanceMode;
			target.MaxPhysicalRdmFileSize = source.MaxPhysicalRdmFileSize;
			target.MaxVirtualRdmFileSize = source.MaxVirtualRdmFileSize;
			target.MaxFileSize = source.MaxFileSize;
			target.MaxVirtualDiskCapacity = source.MaxVirtualDiskCapacity;
			target.MaxMemoryFileSize = source.MaxMemoryFileSize;
			target.Timestamp = source.Timestamp;
			return target;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Datastore> MapToDatastoreList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.Datastore> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Datastore>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToDatastore(item));
			}

			return target;
		}

		/// <summary>
		/// Copies the DHCP flags for IPv4 and IPv6 separately. DnsAddresses and Ipv6Addresses are
		/// assigned directly rather than mapped item by item.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.VmwareGuestNetwork MapToVmwareGuestNetwork(global::Ralvorix.VCenterScanning.Domain.VmwareGuestNetwork source)
		{
			var target = new global::PrineMex.Domain.vCenter.VmwareGuestNetwork();
			target.Name = source.Name;
			target.DnsAddresses = source.DnsAddresses;
			target.DomainName = source.DomainName;
			target.Ipv4DhcpEnabled = source.Ipv4DhcpEnabled;
			target.Ipv6DhcpEnabled = source.Ipv6DhcpEnabled;
			target.Ipv6Addresses = source.Ipv6Addresses;
			target.IsConnected = source.IsConnected;
			target.Mac = source.Mac;
			target.IpAddress = source.IpAddress;
			target.SubnetMask = source.SubnetMask;
			return target;
		}

		/// <summary>
		/// Called only from MapToVirtualMachine, once per virtual machine, so the total work grows
		/// with the number of VMs times the number of guest networks per VM.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareGuestNetwork> MapToVmwareGuestNetworkList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareGuestNetwork> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareGuestNetwork>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToVmwareGuestNetwork(item));
			}

			return target;
		}

		/// <summary>
		/// Snapshots keep only their key, name and creation time; nothing else is read from the
		/// source snapshot.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.Snapshot MapToSnapshot(global::Ralvorix.VCenterScanning.Domain.Snapshot source)
		{
			var target = new global::PrineMex.Domain.vCenter.Snapshot();
			target.InternalKey = source.InternalKey;
			target.Name = source.Name;
			target.CreateTime = source.CreateTime;
			return target;
		}

		/// <summary>
		/// Keeps the snapshot order in which the source collection enumerates them, and maps an
		/// empty source to an empty list.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Snapshot> MapToSnapshotList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.Snapshot> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.Snapshot>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToSnapshot(item));
			}

			return target;
		}

		/// <summary>
		/// Carries over only the Mac value. The target type lives in PrineMex.Domain rather than in
		/// the vCenter sub-namespace used by the other targets.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.AssetMacAddress MapToAssetMacAddress(global::Ralvorix.VCenterScanning.Domain.AssetMacAddress source)
		{
			var target = new global::PrineMex.Domain.AssetMacAddress();
			target.Mac = source.Mac;
			return target;
		}

		/// <summary>
		/// Reached from MapToVirtualMachine for each VM's AssetMacAddresses. Duplicates in the
		/// source stay duplicates, since no filtering happens.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.AssetMacAddress> MapToAssetMacAddressList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.AssetMacAddress> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.AssetMacAddress>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToAssetMacAddress(item));
			}

			return target;
		}

		/// <summary>
		/// Copies the disk name, URL and the two space figures unchanged. No unit conversion is
		/// applied, so TotalSpace and FreeSpace keep whatever unit the source uses.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		[return: global::System.Diagnostics.CodeAnalysis.NotNullIfNotNull("source")]
		private global::PrineMex.Domain.vCenter.VmwareDisk MapToVmwareDisk(global::Ralvorix.VCenterScanning.Domain.VmwareDisk source)
		{
			var target = new global::PrineMex.Domain.vCenter.VmwareDisk();
			target.Name = source.Name;
			target.Url = source.Url;
			target.TotalSpace = source.TotalSpace;
			target.FreeSpace = source.FreeSpace;
			return target;
		}

		/// <summary>
		/// Last step of the host, datastore and disk chain, mapping each disk of one datastore in
		/// source order.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Riok.Mapperly", "4.3.1.0")]
		private global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareDisk> MapToVmwareDiskList(global::System.Collections.Generic.IReadOnlyCollection<global::Ralvorix.VCenterScanning.Domain.VmwareDisk> source)
		{
			var target = new global::System.Collections.Generic.List<global::PrineMex.Domain.vCenter.VmwareDisk>(source.Count);
			foreach (var item in source)
			{
				target.Add(MapToVmwareDisk(item));
			}

			return target;
		}
	}
}

// Stand-in for VMware.Vim: the members the service's vCenter/ESXi scan (PrineMex.SA.Vmware.VCenterV2Client) reads.
// No vCenter server (which commands other machines) runs here: these types only carry what the client reads;
// the local "host" of Views.cs fills the few it knows (its datastores, machines and the folder they sit in), the rest
// stays unset as on a host that doesn't report it.
using System;
using System.Linq;

namespace VMware.Vim
{
    /// <summary>
    /// A client session with a vSphere endpoint.
    /// </summary>
    public interface VimClient
    {
        ServiceContent ServiceContent { get; }
        void Connect(string serviceUrl);
        void Login(string userName, string password);
        void Disconnect();
        System.Collections.Generic.List<EntityViewBase> FindEntityViews(Type viewType, ManagedObjectReference beginEntity, System.Collections.Specialized.NameValueCollection filter, string[] properties);
    }

    public partial class VimClientImpl : VimClient
    {
        /// <summary>
        /// Connects to the SDK endpoint a URL names (e.g. https://host/sdk/webService).
        /// </summary>
        public void Connect(string serviceUrl)
        {
            var uri = new Uri(serviceUrl);
            Connect(uri.Host, uri.Scheme == "http" ? CommunicationProtocol.HTTP : CommunicationProtocol.HTTPS, (ushort)uri.Port);
        }
    }

    public partial class ServiceContent
    {
        public AboutInfo About { get; set; }
    }

    public class AboutInfo
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string LocaleVersion { get; set; }
        public string LocaleBuild { get; set; }
        public string OsType { get; set; }
        public string ProductLineId { get; set; }
        public string ApiType { get; set; }
        public string ApiVersion { get; set; }
        public string InstanceUuid { get; set; }
        public string LicenseProductName { get; set; }
        public string LicenseProductVersion { get; set; }
    }

    public partial class EntityViewBase
    {
        public ManagedObjectReference Parent { get; set; }
    }

    public partial class Folder
    {
        public string[] ChildType { get; set; }
        public ManagedObjectReference[] ChildEntity { get; set; }
    }

    public partial class Datacenter
    {
        public ManagedObjectReference HostFolder { get; set; }
    }

    public partial class Datastore
    {
        public DatastoreInfo Info { get; set; }
    }

    public partial class DatastoreSummary
    {
        public ManagedObjectReference Datastore { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
        public long? Uncommitted { get; set; }
        public bool? MultipleHostAccess { get; set; }
        public string Type { get; set; }
        public string MaintenanceMode { get; set; }
    }

    public class DatastoreInfo
    {
        public long MaxFileSize { get; set; }
        public long? MaxVirtualDiskCapacity { get; set; }
        public DateTime? Timestamp { get; set; }
    }

    public enum ManagedEntityStatus { gray, green, yellow, red }

    public class StoragePod : Folder
    {
        internal StoragePod(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public StoragePodSummary Summary { get; set; }
        public PodStorageDrsEntry PodStorageDrsEntry { get; set; }
    }

    public class StoragePodSummary
    {
        public string Name { get; set; }
        public long Capacity { get; set; }
        public long FreeSpace { get; set; }
    }

    public class PodStorageDrsEntry
    {
        public StorageDrsConfigInfo StorageDrsConfig { get; set; }
    }

    public class StorageDrsConfigInfo
    {
        public StorageDrsPodConfigInfo PodConfig { get; set; }
        public StorageDrsVmConfigInfo[] VmConfig { get; set; }
    }

    public class StorageDrsPodConfigInfo
    {
        public bool Enabled { get; set; }
        public bool IoLoadBalanceEnabled { get; set; }
        public string DefaultVmBehavior { get; set; }
        public int? LoadBalanceInterval { get; set; }
        public bool? DefaultIntraVmAffinity { get; set; }
        public StorageDrsSpaceLoadBalanceConfig SpaceLoadBalanceConfig { get; set; }
        public StorageDrsIoLoadBalanceConfig IoLoadBalanceConfig { get; set; }
        public ClusterRuleInfo[] Rule { get; set; }
    }

    public class StorageDrsSpaceLoadBalanceConfig
    {
        public int? SpaceUtilizationThreshold { get; set; }
        public int? MinSpaceUtilizationDifference { get; set; }
    }

    public class StorageDrsIoLoadBalanceConfig
    {
        public int? IoLatencyThreshold { get; set; }
        public int? IoLoadImbalanceThreshold { get; set; }
    }

    public class ClusterRuleInfo
    {
        public string Name { get; set; }
    }

    public class StorageDrsVmConfigInfo
    {
        public ManagedObjectReference Vm { get; set; }
    }

    public class ClusterComputeResource : EntityViewBase
    {
        internal ClusterComputeResource(VimClientImpl client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }

        public ComputeResourceSummary Summary { get; set; }
        public ManagedObjectReference[] Host { get; set; }
    }

    public class ComputeResourceSummary
    {
        public int TotalCpu { get; set; }
        public long TotalMemory { get; set; }
        public short NumCpuCores { get; set; }
        public short NumCpuThreads { get; set; }
        public int EffectiveCpu { get; set; }
        public long EffectiveMemory { get; set; }
        public int NumHosts { get; set; }
        public int NumEffectiveHosts { get; set; }
        public ManagedEntityStatus OverallStatus { get; set; }
    }

    public partial class VirtualMachine
    {
        public VirtualMachineSummary Summary => new VirtualMachineSummary { Vm = MoRef };
    }

    public class VirtualMachineSummary
    {
        public ManagedObjectReference Vm { get; set; }
        public VirtualMachineRuntimeInfo Runtime { get; set; }
        public VirtualMachineStorageSummary Storage { get; set; }
        public VirtualMachineConfigSummary Config { get; set; }
    }

    public class VirtualMachineStorageSummary
    {
        public long Unshared { get; set; }
    }

    public class VirtualMachineConfigSummary
    {
        public int? MemorySizeMB { get; set; }
        public int? NumEthernetCards { get; set; }
        public int? NumVirtualDisks { get; set; }
    }

    public partial class VirtualMachineRuntimeInfo
    {
        public DateTime? BootTime { get; set; }
    }

    public partial class VirtualMachineConfigInfo
    {
        public string Name { get; set; }
        public string Uuid { get; set; }
    }

    public partial class VirtualMachineSnapshotTree
    {
        public DateTime CreateTime { get; set; }
    }

    public class VirtualEthernetCard : VirtualDevice
    {
        public string MacAddress { get; set; }
    }

    public partial class GuestInfo
    {
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public string HostName { get; set; }
        public string IpAddress { get; set; }
        public string ToolsVersion { get; set; }
        public string ToolsRunningStatus { get; set; }
        public string ToolsVersionStatus { get; set; }
        public GuestStackInfo[] IpStack { get; set; }
        public GuestNicInfo[] Net { get; set; }
    }

    public class GuestStackInfo
    {
        public NetDnsConfigInfo DnsConfig { get; set; }
    }

    public class NetDnsConfigInfo
    {
        public string HostName { get; set; }
        public string DomainName { get; set; }
    }

    public class GuestNicInfo
    {
        public string MacAddress { get; set; }
        public string[] IpAddress { get; set; }
    }

    public partial class HostSystem
    {
        public HostHardwareInfo Hardware { get; set; }
        public HostConfigInfo Config { get; set; }
        public HostRuntimeInfo Runtime { get; set; }

        /// <summary>
        /// The datastores and machines of this host's inventory.
        /// </summary>
        public ManagedObjectReference[] Datastore => Client.Session().Entities().OfType<Datastore>().Select(d => d.MoRef).ToArray();
        public ManagedObjectReference[] Vm => Client.Session().Entities().OfType<VirtualMachine>().Select(v => v.MoRef).ToArray();
    }

    public partial class HostListSummary
    {
        public ManagedObjectReference Host { get; set; }
        public HostHardwareSummary Hardware { get; set; }
        public HostConfigSummary Config { get; set; }
    }

    public class HostHardwareSummary
    {
        public string Vendor { get; set; }
        public string Model { get; set; }
        public string Uuid { get; set; }
        public long MemorySize { get; set; }
        public string CpuModel { get; set; }
        public int CpuMhz { get; set; }
        public short NumCpuPkgs { get; set; }
        public short NumCpuCores { get; set; }
        public short NumCpuThreads { get; set; }
        public int NumNics { get; set; }
        public int NumHBAs { get; set; }
    }

    public class HostConfigSummary
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public string SslThumbprint { get; set; }
        public AboutInfo Product { get; set; }
    }

    public class HostHardwareInfo
    {
        public HostCpuPackage[] CpuPkg { get; set; }
        public HostBIOSInfo BiosInfo { get; set; }
        public HostSystemInfo SystemInfo { get; set; }
    }

    public class HostCpuPackage
    {
        public string Description { get; set; }
    }

    public class HostBIOSInfo
    {
        public string BiosVersion { get; set; }
        public DateTime? ReleaseDate { get; set; }
    }

    public class HostSystemInfo
    {
        public HostSystemIdentificationInfo[] OtherIdentifyingInfo { get; set; }
    }

    public class HostSystemIdentificationInfo
    {
        public string IdentifierValue { get; set; }
        public ElementDescription IdentifierType { get; set; }
    }

    public class ElementDescription
    {
        public string Key { get; set; }
        public string Label { get; set; }
    }

    public class HostConfigInfo
    {
        public AboutInfo Product { get; set; }
        public bool? AdminDisabled { get; set; }
        public HostNetworkInfo Network { get; set; }
    }

    public class HostNetworkInfo
    {
        public HostIpRouteConfig IpRouteConfig { get; set; }
        public HostDnsConfig DnsConfig { get; set; }
        public HostVirtualNic[] ConsoleVnic { get; set; }
        public HostVirtualNic[] Vnic { get; set; }
        public PhysicalNic[] Pnic { get; set; }
    }

    public class HostIpRouteConfig
    {
        public string DefaultGateway { get; set; }
    }

    public class HostDnsConfig
    {
        public string[] Address { get; set; }
        public string DomainName { get; set; }
        public bool Dhcp { get; set; }
        public string HostName { get; set; }
    }

    public class HostVirtualNic
    {
        public string Device { get; set; }
    }

    public class PhysicalNic
    {
        public string Device { get; set; }
    }

    public enum HostSystemConnectionState { connected, notResponding, disconnected }

    public enum HostSystemPowerState { poweredOn, poweredOff, standBy, unknown }

    public class HostRuntimeInfo
    {
        public HostSystemConnectionState ConnectionState { get; set; }
        public HostSystemPowerState PowerState { get; set; }
        public DateTime? BootTime { get; set; }
        public long? HostMaxVirtualDiskCapacity { get; set; }
    }
}

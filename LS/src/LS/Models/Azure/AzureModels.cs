/*
 * Plain data models for an Azure inventory. A ResourceGroup holds lists of virtual machines, scale
 * sets, disks, networks, network security groups and SQL servers, and child records point back to
 * their owner through integer id properties such as ResourceGroupId, AzureVirtualMachineId,
 * NetworkId or VirtualMachineScaleSetId. Constructors start the child record lists empty so
 * callers can add to them at once. Disk, NetworkInterfaceBase and VirtualMachineScaleSet store
 * some values in two forms, a list and a comma-separated string, and each setter recomputes the
 * other form through Utils. AzureVirtualMachine and VirtualMachineScaleSet walk their network
 * interfaces to find the primary MAC and public IP address.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LS.Models.Azure
{
    /// <summary>
    /// A single virtual machine. ResourceGroupId is the id of its owning group and ResourceGroup is
    /// the owning group as an object, when one is set; AssetId is a further integer link kept
    /// alongside them.
    /// </summary>
    public class AzureVirtualMachine : AzureBaseType, IHasResourceGroup
    {
        /// <summary>
        /// Every child list starts empty and DiskImage starts as a blank object, so GetIpAddress,
        /// GetMacAddress and GetMacAddresses can query NetworkInterfaces without a null check
        /// unless a caller later assigns null to it.
        /// </summary>
        public AzureVirtualMachine()
        {
            DataDisks = new List<DataDisk>();
            Extensions = new List<VirtualMachineExtension>();
            NetworkInterfaces = new List<NetworkInterface>();
            DiskImage = new DiskImage();
        }

        public int ResourceGroupId { get; set; }
        public ResourceGroup ResourceGroup { get; set; }
        public int AssetId { get; set; }

        public string BootDiagnosticsStorageUri { get; set; }

        public bool IsBootDiagnosticsEnabled { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public bool IsManagedServiceIdentityEnabled { get; set; }

        public string LicenseType { get; set; }

        public string PowerState { get; set; }

        public string Size { get; set; }

        public List<DataDisk> DataDisks { get; set; }

        public DiskImage DiskImage { get; set; }

        public string ManagedServiceIdentityType { get; set; }

        public List<NetworkInterface> NetworkInterfaces { get; set; }

        public string OsName { get; set; }

        public string OsVersion { get; set; }

        public List<VirtualMachineExtension> Extensions { get; set; }

        public int MaxDataDiskCount { get; set; }

        public int MemoryInMb { get; set; }

        public int NumberOfCores { get; set; }

        public int OsDiskSizeInMb { get; set; }

        public int ResourceDiskSizeInMb { get; set; }

        public Subnet Subnet { get; set; }

        /// <summary>
        /// Takes the first interface flagged IsPrimaryNetworkInterface, then the first of its IP
        /// configurations flagged IsPrimary, and returns that configuration's public address; with
        /// no primary interface, a null configuration list or no primary configuration the result
        /// is null. For example, interfaces [A not primary, B primary] where B has configurations
        /// [c1 not primary, c2 primary] give c2.PublicIpAddress, which may itself be null.
        /// </summary>
        public string GetIpAddress()
        {
            var n = NetworkInterfaces.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            if (n == null) return null;
            if (n.IpConfigurations == null) return null;
            var c = n.IpConfigurations.FirstOrDefault(x => x.IsPrimary);
            return c?.PublicIpAddress;
        }

        /// <summary>
        /// Returns the MAC of the first interface flagged primary, or null when none is flagged; if
        /// several are flagged, the earliest in list order wins.
        /// </summary>
        public string GetMacAddress()
        {
            var n = NetworkInterfaces.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            return n?.MacAddress;
        }

        /// <summary>
        /// One entry per interface in list order, primary or not, and entries are null where an
        /// interface has no MAC; an empty list gives an empty result.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            return NetworkInterfaces.Select(x => x.MacAddress).ToList();
        }
    }

    /// <summary>
    /// Attachment of a disk to a virtual machine: AzureVirtualMachineId names the machine, Lun and
    /// CachingType describe the slot, and Disk is the disk record itself when it has been loaded.
    /// </summary>
    public class DataDisk
    {
        public DataDisk()
        {
        }

        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public int? DiskId { get; set; }

        public string DiskType { get; set; }

        public int? Lun { get; set; }

        public string VhdUri { get; set; }

        public string ImageUri { get; set; }

        public string CachingType { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public bool IsDiskEncryptionEnabled { get; set; }

        public int AzureDiskId { get; set; }

        public Disk Disk { get; set; }

        /// <summary>
        /// Shows the linked disk's name; when Disk or its Name is null it falls back to object's
        /// default, the full type name.
        /// </summary>
        public override string ToString()
        {
            return Disk?.Name ?? base.ToString();
        }
    }

    /// <summary>
    /// A disk resource owned by a resource group, whether or not a virtual machine attaches it
    /// through DataDisk.
    /// </summary>
    public class Disk : AzureBaseType, IHasResourceGroup
    {
        public Disk()
        {
        }

        public int ResourceGroupId { get; set; }

        public string CreationMethod { get; set; }

        public int? DiskSizeGb { get; set; }

        public string StorageAccountType { get; set; }

        public string OsType { get; set; }

        public string CreationSourceType { get; set; }

        public DateTime? TimeCreated { get; set; }

        private IList<string> _zonesCollection;

        /// <summary>
        /// Assigning the list also rebuilds the comma-separated Zones string. The string is only
        /// rebuilt on assignment, so adding to or removing from the returned list in place leaves
        /// Zones unchanged until the list is assigned again.
        /// </summary>
        public IList<string> ZonesCollection
        {
            get { return _zonesCollection; }
            set
            {
                _zonesCollection = value;
                _zones = Utils.GetStringFromList(_zonesCollection, ",");
            }
        }

        private string _zones;

        /// <summary>
        /// The string form of the zones; assigning it re-splits it on commas into ZonesCollection,
        /// so either form can be set and both read back in step.
        /// </summary>
        public string Zones
        {
            get { return _zones; }
            set
            {
                _zones = value;
                _zonesCollection = Utils.GetListFromString(_zones, ",");
            }
        }
    }

    /// <summary>
    /// Image reference shared in shape by virtual machines and scale sets; all four parts are free
    /// strings.
    /// </summary>
    public class DiskImage
    {
        public string Offer { get; set; }
        public string Sku { get; set; }
        public string Publisher { get; set; }
        public string Version { get; set; }
    }

    /// <summary>
    /// Shared IP configuration fields; NetworkInterfaceIpConfiguration, SubnetIpConfiguration and
    /// VmssNetworkInterfaceIpConfiguration extend it with the id of their owner.
    /// </summary>
    public class IpConfiguration : AzureBaseType
    {
        public IpConfiguration() { }

        /// <summary>
        /// Field-by-field copy used by the derived classes to build one configuration from another,
        /// including one of a different derived type. Inherited Id-style keys other than AzureId
        /// are not copied, so the new object does not take over the source's database identity.
        /// </summary>
        protected IpConfiguration(IpConfiguration ipconfig)
        {
            AzureId = ipconfig.AzureId;
            Region = ipconfig.Region;
            Name = ipconfig.Name;
            ProvisioningState = ipconfig.ProvisioningState;
            // ToDictionary builds a new dictionary, so later tag changes on either object do not
            // affect the other; a null source leaves null here.
            TagsCollection = ipconfig.TagsCollection?.ToDictionary(x => x.Key, x => x.Value);
            PrivateIpAddress = ipconfig.PrivateIpAddress;
            PrivateIpAddressVersion = ipconfig.PrivateIpAddressVersion;
            PrivateIpAllocationMethod = ipconfig.PrivateIpAllocationMethod;
            PublicIpAddress = ipconfig.PublicIpAddress;
            PublicIpAddressVersion = ipconfig.PublicIpAddressVersion;
            PublicIpAllocationMethod = ipconfig.PublicIpAllocationMethod;
            Fqdn = ipconfig.Fqdn;
            ReverseFqdn = ipconfig.ReverseFqdn;
            LeafDomainLabel = ipconfig.LeafDomainLabel;
            IsPrimary = ipconfig.IsPrimary;
            IdleTimeoutInMinutes = ipconfig.IdleTimeoutInMinutes;
            HasAssignedLoadBalancer = ipconfig.HasAssignedLoadBalancer;
        }


        public string PrivateIpAddress { get; set; }

        public string PrivateIpAddressVersion { get; set; }

        public string PrivateIpAllocationMethod { get; set; }

        public string PublicIpAddress { get; set; }

        public string PublicIpAddressVersion { get; set; }

        public string PublicIpAllocationMethod { get; set; }

        public string Fqdn { get; set; }

        public string ReverseFqdn { get; set; }

        public string LeafDomainLabel { get; set; }

        public bool IsPrimary { get; set; }

        public int IdleTimeoutInMinutes { get; set; }

        public bool HasAssignedLoadBalancer { get; set; }
    }

    /// <summary>
    /// A virtual network with its subnets; each Subnet points back through NetworkId and its
    /// Network property.
    /// </summary>
    public class Network : AzureBaseType, IHasResourceGroup
    {
        public Network()
        {
            Subnets = new List<Subnet>();
        }

        public int ResourceGroupId { get; set; }
        public List<Subnet> Subnets { get; set; }
        public bool IsDdosProtectionEnabled { get; set; }
        public bool IsVmProtectionEnabled { get; set; }
    }

    /// <summary>
    /// A virtual machine's interface; AzureVirtualMachineId names the machine and IpConfigurations
    /// starts empty.
    /// </summary>
    public class NetworkInterface : NetworkInterfaceBase
    {
        public NetworkInterface()
        {
            IpConfigurations = new List<NetworkInterfaceIpConfiguration>();
        }

        public int AzureVirtualMachineId { get; set; }

        public List<NetworkInterfaceIpConfiguration> IpConfigurations { get; set; }
    }

    /// <summary>
    /// Interface fields shared by virtual machine and scale set interfaces; the concrete classes
    /// add the owner id and their own IP configuration list type.
    /// </summary>
    public abstract class NetworkInterfaceBase : AzureBaseType
    {
        /// <summary>
        /// Assigns through the collection setters rather than the fields, so the matching string
        /// forms are also derived from the empty lists at construction.
        /// </summary>
        protected NetworkInterfaceBase()
        {
            DnsServersCollection = new List<string>();
            AppliedDnsServersCollection = new List<string>();
        }
        public string MacAddress { get; set; }
        public bool IsPrimaryNetworkInterface { get; set; }
        public bool IsAcceleratedNetworkingEnabled { get; set; }
        public bool IsIpForwardingEnabled { get; set; }
        public string InternalDnsNameLabel { get; set; }
        public string InternalFqdn { get; set; }
        public string InternalDomainNameSuffix { get; set; }
        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }
        public int? NetworkSecurityGroupId { get; set; }

        private List<string> _dnsServersCollection;

        /// <summary>
        /// Assigning the list rebuilds DnsServers as a comma-joined string; changing the list in
        /// place does not.
        /// </summary>
        public List<string> DnsServersCollection
        {
            get { return _dnsServersCollection; }
            set
            {
                _dnsServersCollection = value;
                _dnsServers = Utils.GetStringFromList(_dnsServersCollection, ",");
            }
        }

        private string _dnsServers;

        /// <summary>
        /// Assigning the string splits it on commas into DnsServersCollection.
        /// </summary>
        public string DnsServers
        {
            get { return _dnsServers; }
            set
            {
                _dnsServers = value;
                _dnsServersCollection = Utils.GetListFromString(_dnsServers, ",");
            }
        }

        private string _AppliedDnsServers;

        private List<string> _appliedDnsServersCollection;

        /// <summary>
        /// Same pairing as the DNS servers: assigning the list rebuilds AppliedDnsServers, and
        /// in-place edits to the list are not reflected in the string.
        /// </summary>
        public List<string> AppliedDnsServersCollection
        {
            get { return _appliedDnsServersCollection; }
            set
            {
                _appliedDnsServersCollection = value;
                _AppliedDnsServers = Utils.GetStringFromList(_appliedDnsServersCollection, ",");
            }
        }

        /// <summary>
        /// Assigning the string re-splits it on commas into AppliedDnsServersCollection.
        /// </summary>
        public string AppliedDnsServers
        {
            get { return _AppliedDnsServers; }
            set
            {
                _AppliedDnsServers = value;
                _appliedDnsServersCollection = Utils.GetListFromString(_AppliedDnsServers, ",");
            }
        }
    }

    /// <summary>
    /// IP configuration attached to a virtual machine interface through NetworkInterfaceId.
    /// </summary>
    public class NetworkInterfaceIpConfiguration : IpConfiguration
    {
        public NetworkInterfaceIpConfiguration() { }

        /// <summary>
        /// Converts any IP configuration by copying only the base fields, so NetworkInterfaceId
        /// stays 0.
        /// </summary>
        public NetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration) { }

        /// <summary>
        /// Chosen over the overload above when the argument's static type is
        /// NetworkInterfaceIpConfiguration, and also carries NetworkInterfaceId across; an object
        /// typed as IpConfiguration goes to the other overload even if it is this subclass at run
        /// time.
        /// </summary>
        public NetworkInterfaceIpConfiguration(NetworkInterfaceIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            NetworkInterfaceId = ipConfiguration.NetworkInterfaceId;
        }
        public int NetworkInterfaceId { get; set; }
        public Subnet Subnet { get; set; }
    }

    /// <summary>
    /// Network security group owned by a resource group, listing the interfaces it is applied to
    /// and its rules.
    /// </summary>
    public class NetworkSecurityGroup : AzureBaseType, IHasResourceGroup
    {
        public NetworkSecurityGroup()
        {
            NetworkInterfaces = new List<NetworkInterface>();
            SecurityRules = new List<SecurityRule>();
        }

        public int ResourceGroupId { get; set; }
        public List<NetworkInterface> NetworkInterfaces { get; set; }
        public List<SecurityRule> SecurityRules { get; set; }
    }

    /// <summary>
    /// Top of the model tree: holds each kind of resource found in one group, plus the
    /// SubscriptionId it belongs to and an AssetId link.
    /// </summary>
    public class ResourceGroup : AzureBaseType
    {
        public ResourceGroup()
        {
            VirtualMachines = new List<AzureVirtualMachine>();
            NetworkSecurityGroups = new List<NetworkSecurityGroup>();
            Networks = new List<Network>();
            Disks = new List<Disk>();
            VirtualMachineScaleSets = new List<VirtualMachineScaleSet>();
            SqlServers = new List<AzureSqlServer>();
        }


        public int AssetId { get; set; }
        public List<AzureVirtualMachine> VirtualMachines { get; set; }
        public string SubscriptionId { get; set; }
        public List<NetworkSecurityGroup> NetworkSecurityGroups { get; set; }

        public List<Network> Networks { get; set; }

        public List<Disk> Disks { get; set; }

        public List<VirtualMachineScaleSet> VirtualMachineScaleSets { get; set; }

        public List<AzureSqlServer> SqlServers { get; set; }
    }

    /// <summary>
    /// One rule in a network security group; NetworkSecurityGroupId names the group, and Access,
    /// Direction, Protocol and the port and prefix fields are kept as free strings.
    /// </summary>
    public class SecurityRule : AzureBaseType
    {
        public SecurityRule()
        {
        }

        public int NetworkSecurityGroupId { get; set; }
        public string RuleType { get; set; }
        public string Access { get; set; }
        public string Description { get; set; }
        public string Direction { get; set; }
        public string Protocol { get; set; }
        public int Priority { get; set; }
        public string DestinationPortRange { get; set; }
        public string SourcePortRange { get; set; }
        public string DestinationAddressPrefix { get; set; }
        public string SourceAddressPrefix { get; set; }
    }

    /// <summary>
    /// Subnet of a Network; NetworkSecurityGroupId and NetworkSecurityGroup link an optional group,
    /// and SubnetIpConfigurations starts empty.
    /// </summary>
    public class Subnet : AzureBaseType
    {
        public Subnet()
        {
            SubnetIpConfigurations = new List<SubnetIpConfiguration>();
        }
        public int NetworkId { get; set; }
        public string AddressPrefix { get; set; }
        public List<SubnetIpConfiguration> SubnetIpConfigurations { get; set; }
        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }
        public int? NetworkSecurityGroupId { get; set; }

        public Network Network { get; set; }
    }

    public class SubnetIpConfiguration : IpConfiguration
    {
        public SubnetIpConfiguration() { }
        /// <summary>
        /// Copies base fields only, leaving SubnetId at 0.
        /// </summary>
        public SubnetIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration) { }
        /// <summary>
        /// Selected when the argument is statically a SubnetIpConfiguration, so SubnetId is copied
        /// as well.
        /// </summary>
        public SubnetIpConfiguration(SubnetIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            SubnetId = ipConfiguration.SubnetId;
        }
        public int SubnetId { get; set; }
    }

    /// <summary>
    /// Extension installed on a virtual machine, linked by AzureVirtualMachineId.
    /// </summary>
    public class VirtualMachineExtension
    {
        public VirtualMachineExtension()
        {
        }

        public int Id { get; set; }

        public int AzureVirtualMachineId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }
    }

    /// <summary>
    /// A scale set, owned by a resource group, with its instances, data disks, extensions and
    /// interfaces held as separate lists.
    /// </summary>
    public class VirtualMachineScaleSet : AzureBaseType, IHasResourceGroup
    {
        public VirtualMachineScaleSet()
        {
            DataDisks = new List<VmssDataDisk>();
            Extensions = new List<VmssExtension>();
            Instances = new List<VmssInstance>();
            NetworkInterfaces = new List<VmssNetworkInterface>();
            DiskImage = new DiskImage();
        }

        public int ResourceGroupId { get; set; }
        public int AssetId { get; set; }
        public string OsType { get; set; }

        public string UpgradeModel { get; set; }

        public string BootDiagnosticsStorageUri { get; set; }

        public DiskImage DiskImage { get; set; }

        public int Capacity { get; set; }

        public string ComputerNamePrefix { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public bool OverProvisionEnabled { get; set; }

        public bool IsAcceleratedNetworkingEnabled { get; set; }

        public bool IsBootDiagnosticsEnabled { get; set; }

        public bool IsIpForwardingEnabled { get; set; }

        public bool IsManagedServiceIdentityEnabled { get; set; }

        public bool IsSinglePlacementGroupEnabled { get; set; }

        public List<VmssDataDisk> DataDisks { get; set; }

        public List<VmssExtension> Extensions { get; set; }

        public List<VmssInstance> Instances { get; set; }

        public List<VmssNetworkInterface> NetworkInterfaces { get; set; }

        private IList<string> _zones;
        /// <summary>
        /// Assigning the list rebuilds the comma-joined string kept in the private field Zones;
        /// in-place list edits do not.
        /// </summary>
        public IList<string> ZonesCollection
        {
            get { return _zones; }
            set
            {
                _zones = value;
                Zones = Utils.GetStringFromList(_zones, ",");
            }
        }

        private string Zones;

        /// <summary>
        /// Public string form of the zones; assigning it splits on commas into ZonesCollection.
        /// </summary>
        public string ZonesString
        {
            get { return Zones; }
            set
            {
                Zones = value;
                _zones = Utils.GetListFromString(Zones, ",");
            }
        }

        public string Sku { get; set; }

        /// <summary>
        /// Same walk as AzureVirtualMachine.GetIpAddress, over scale set interfaces: the first
        /// primary interface, then its first primary IP configuration, else null.
        /// </summary>
        public string GetIpAddress()
        {
            var n = NetworkInterfaces.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            if (n == null) return null;
            if (n.IpConfigurations == null) return null;
            var c = n.IpConfigurations.FirstOrDefault(x => x.IsPrimary);
            return c?.PublicIpAddress;
        }

        public string GetMacAddress()
        {
            var n = NetworkInterfaces.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            return n?.MacAddress;
        }

        public List<string> GetMacAddresses()
        {
            return NetworkInterfaces.Select(x => x.MacAddress).ToList();
        }
    }

    /// <summary>
    /// Data disk in a scale set's model, linked by VirtualMachineScaleSetId and carrying its own
    /// Name, CreateOption and size instead of a Disk record.
    /// </summary>
    public class VmssDataDisk
    {
        public VmssDataDisk()
        {
        }

        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string DiskType { get; set; }

        public int? Lun { get; set; }

        public string ImageUri { get; set; }

        public string CachingType { get; set; }

        public bool IsWriteAcceleratorEnabled { get; set; }

        public string Name { get; set; }

        public string CreateOption { get; set; }

        public int? DiskSizeGB { get; set; }
    }

    /// <summary>
    /// Extension defined on a scale set, linked by VirtualMachineScaleSetId.
    /// </summary>
    public class VmssExtension
    {
        public VmssExtension()
        {
        }

        public int Id { get; set; }

        public int VirtualMachineScaleSetId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string TypeHandlerVersion { get; set; }

        public bool IsAutoUpgradeMinorVersionEnabled { get; set; }

        public string PublisherName { get; set; }

        public string ProvisioningState { get; set; }
    }

    /// <summary>
    /// One machine running in a scale set, identified by its InstanceId string within the set.
    /// </summary>
    public class VmssInstance : AzureBaseType
    {
        public VmssInstance()
        {
        }

        public int VirtualMachineScaleSetId { get; set; }

        public string InstanceId { get; set; }
        public string PowerState { get; set; }

        public bool IsLatestScaleSetUpdateApplied { get; set; }

        public bool IsBootDiagnosticEnabled { get; set; }

        public bool IsManagedDiskEnabled { get; set; }

        public string Size { get; set; }
    }

    /// <summary>
    /// Scale set interface; IpConfigurations starts empty and VirtualMachineScaleSetId names the
    /// owner.
    /// </summary>
    public class VmssNetworkInterface : NetworkInterfaceBase
    {
        public VmssNetworkInterface()
        {
            IpConfigurations = new List<VmssNetworkInterfaceIpConfiguration>();
        }

        public int VirtualMachineScaleSetId { get; set; }

        public List<VmssNetworkInterfaceIpConfiguration> IpConfigurations { get; set; }
    }

    public class VmssNetworkInterfaceIpConfiguration : IpConfiguration
    {
        public VmssNetworkInterfaceIpConfiguration() { }
        /// <summary>
        /// Copies base fields only, leaving VmssNetworkInterfaceId at 0.
        /// </summary>
        public VmssNetworkInterfaceIpConfiguration(IpConfiguration ipConfiguration) : base(ipConfiguration) { }
        /// <summary>
        /// Selected for a statically typed VmssNetworkInterfaceIpConfiguration argument and also
        /// copies VmssNetworkInterfaceId.
        /// </summary>
        public VmssNetworkInterfaceIpConfiguration(VmssNetworkInterfaceIpConfiguration ipConfiguration) : base(ipConfiguration)
        {
            VmssNetworkInterfaceId = ipConfiguration.VmssNetworkInterfaceId;
        }
        public int VmssNetworkInterfaceId { get; set; }
    }
}

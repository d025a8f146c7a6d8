/*
 * Describes an ESXi host: identity, versions, network settings, power and connection state,
 * hardware and CPU details, and its VMs, network devices and datastores. GetUniqueIdentifier takes
 * an identity from the first physical NIC's MAC through GetMacAddress and falls back to Uuid,
 * while FullHostName joins the host and domain names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public partial class Esxi : IEntity
    {
        /// <summary>
        /// Starts the three child lists empty, so on a fresh host GetMacAddress finds no NIC and
        /// GetUniqueIdentifier returns Uuid.
        /// </summary>
        public Esxi()
        {
            VirtualMachines = new List<VirtualMachine>();
            NetworkDevices = new List<VmwareNetwork>();
            Datastores = new List<Datastore>();
        }

        public int Id { get; set; }
        
        public int AssetId { get; set; }

        public string Hostname { get; set; }
        
        public string Version { get; set; }
        
        public int? DatacenterId { get; set; }
        
        public int? EsxiClusterId { get; set; }

        public EsxiCluster Cluster { get; set; }
        
        public string InternalKey { get; set; }
        
        public string ParentFolder { get; set; }
        
        public VmwareProductInfo ProductInfo { get; set; }
        
        public bool? AdminDisabled { get; set; }

        public List<VirtualMachine> VirtualMachines { get; set; }

        public List<VmwareNetwork> NetworkDevices { get; set; }

        public List<Datastore> Datastores { get; set; }

        public string DnsAddresses { get; set; }
        
        public string DefaultGateway { get; set; }
        
        public string DomainName { get; set; }
        
        public bool? Dhcp { get; set; }

        public string ConnectionState { get; set; }

        public string PowerState { get; set; }
        
        public DateTime? BootTime { get; set; }
        
        public long? UpTime { get; set; }
        
        public long? HostMaxVirtualDiskCapacity { get; set; }
        
        public string IpAddress { get; set; }
        
        public int? Port { get; set; }
        
        public string SslThumbprint { get; set; }

        public string ManagementServerIp { get; set; }

        public Asset Asset { get; set; }
        
        public string Vendor { get; set; }
        
        public string Model { get; set; }
        
        public string Uuid { get; set; }
        
        public long? MemorySize { get; set; }
        
        public string CpuModel { get; set; }
        
        public int? CpuMhz { get; set; }
        
        public int? NumCpuPackages { get; set; }
        
        public string CpuPackagesDescriptions { get; set; }
        
        public int? NumCpuCores { get; set; }
        
        public int? NumCpuThreads { get; set; }
        
        public int? NumNics { get; set; }
        
        public int? NumHbas { get; set; }
        
        public string BiosVersion { get; set; }
        
        public DateTime? BiosDate { get; set; }
        
        public string Serial { get; set; }

        /// <summary>
        /// Prefers the MAC, upper-cased with the invariant culture so the same NIC gives the same
        /// key whatever its case: 00:50:56:ab:cd:ef becomes 00:50:56:AB:CD:EF. With no usable MAC
        /// it returns Uuid unchanged, which may itself be null. GetMacAddress is evaluated twice,
        /// and the list is scanned on each evaluation.
        /// </summary>
        public string GetUniqueIdentifier()
        {
            return !string.IsNullOrWhiteSpace(GetMacAddress) ? GetMacAddress.ToUpperInvariant() : Uuid;
        }

        /// <summary>
        /// Takes the first network device, in list order, that has a non-blank Mac and
        /// NetworkType.Physical; yields null when NetworkDevices is null or nothing matches.
        /// </summary>
        public string GetMacAddress => NetworkDevices?.FirstOrDefault(x =>
            !string.IsNullOrWhiteSpace(x.Mac) && x.NetworkType == NetworkType.Physical)?.Mac;

        /// <summary>
        /// Appends DomainName after a dot only when it is not blank: esx01 with lab.local gives
        /// esx01.lab.local, and with an empty domain just esx01.
        /// </summary>
        public string FullHostName
        {
            get
            {
                return !string.IsNullOrWhiteSpace(DomainName)
                    ? Hostname + "." + DomainName
                    : Hostname;
            }
        }

        public bool? HTActive { get; set; }
        public string HTAvailable { get; set; }
        public string NumCoresPerSocket { get; set; }
        public string NumCpu { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>An ESXi host (tblVmwareInfo) with its hardware, state and guests. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class Esxi
    {
        public int Id { get; set; }
        /// <summary>The host's key in tblVmwareInfo (VmwareID), which its product info and guests refer to.</summary>
        public int VmwareId { get; set; }
        public int AssetId { get; set; }
        public string Hostname { get; set; }
        public string Version { get; set; }
        public int? DatacenterId { get; set; }
        public int? EsxiClusterId { get; set; }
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
        public bool? HTActive { get; set; }
        public string HTAvailable { get; set; }
        public string NumCoresPerSocket { get; set; }
        public string NumCpu { get; set; }
        public string DatacenterName { get; set; }
        public string EsxiClusterName { get; set; }
        public string Icon { get; set; }
        public DateTime? lastchanged { get; set; }
        public DateTime? Lastseen { get; set; }
        public DateTime? Lasttried { get; set; }
        public int? NumGuests { get; set; }
        public List<VmwareNetwork> Networks { get; set; }
    }
}

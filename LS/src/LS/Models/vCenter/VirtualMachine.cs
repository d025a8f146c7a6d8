using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A VMware guest (tblVmwareGuest) as the host pages list it; Show tells whether its row is shown. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class VirtualMachine
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public int? HostId { get; set; }
        public Esxi Host { get; set; }
        public string InternalKey { get; set; }
        public string EsxiKey { get; set; }
        public DateTime? BootTime { get; set; }
        public List<VmwareGuestNetwork> NetworkDevices { get; set; }
        public string GuestId { get; set; }
        public string GuestFullName { get; set; }
        public string HostName { get; set; }
        public string DomainName { get; set; }
        public string Fqdn { get; set; }
        public string Version { get; set; }
        public string Ipv4Address { get; set; }
        public string ConfigName { get; set; }
        public decimal? MemorySizeMb { get; set; }
        public int? NumCpu { get; set; }
        public int? NumEthernetCards { get; set; }
        public int? NumVirtualDisks { get; set; }
        public string Uuid { get; set; }
        public string InstanceUuid { get; set; }
        public long? UnsharedStorage { get; set; }
        public string IsRunning { get; set; }
        public List<Snapshot> Snapshots { get; set; }
        public string ToolsVersion { get; set; }
        public byte ToolsStatus { get; set; }
        public byte ToolsVersionStatus { get; set; }
        public byte ToolsRunningStatus { get; set; }
        public int? DatastoreClusterDrsVmOverrideId { get; set; }
        public string MacAddress { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsDalteLorExclusive { get; set; }
        public bool? ToolsRunningStatusAsByte { get; set; }
        public bool? ToolsStatusAsByte { get; set; }
        public bool? ToolsVersionStatusAsByte { get; set; }
        public int? CpuCount { get; set; }
        public string Domain { get; set; }
        public string Icon { get; set; }
        public DateTime? lastchanged { get; set; }
        public DateTime? Lastseen { get; set; }
        public DateTime? lasttried { get; set; }
        public long? Memory { get; set; }
        public string Name { get; set; }
        public int Show { get; set; }
    }
}

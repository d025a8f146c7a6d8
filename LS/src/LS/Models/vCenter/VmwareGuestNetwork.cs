using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A network adapter of a VMware guest. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class VmwareGuestNetwork
    {
        public int Id { get; set; }
        public int VirtualMachineId { get; set; }
        public string Name { get; set; }
        public string DnsAddresses { get; set; }
        public string DomainName { get; set; }
        public bool? Ipv4DhcpEnabled { get; set; }
        public bool? Ipv6DhcpEnabled { get; set; }
        public string Ipv6Addresses { get; set; }
        public bool? IsConnected { get; set; }
        public string Mac { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
        public int GuestNetworkID { get; set; }
    }
}

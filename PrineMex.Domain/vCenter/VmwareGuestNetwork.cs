/*
 * Describes one network adapter inside a virtual machine: MAC, IPv4 address and mask, IPv6
 * addresses, DNS and domain settings, DHCP flags and connection state, linked to its machine by
 * VirtualMachineId. Addresses and DNS servers are held as plain strings.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public partial class VmwareGuestNetwork : IEntity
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
    }
}

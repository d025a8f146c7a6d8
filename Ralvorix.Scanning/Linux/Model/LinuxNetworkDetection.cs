/*
 * Holds one network interface as plain strings: name, link encapsulation, MAC, IPv4 address,
 * broadcast, mask, IPv6 address, scope and gateway.
 */
namespace Ralvorix.Scanning.Linux.Model
{
    public class LinuxNetworkDetection
    {
        public string Name { get; set; }
        public string LinkEncap { get; set; }
        public string Mac { get; set; }
        public string Ip4 { get; set; }
        public string Broadcast { get; set; }
        public string Mask { get; set; }
        public string Ip6 { get; set; }
        public string Scope { get; set; }
        public string Gateway { get; set; }
    }
}

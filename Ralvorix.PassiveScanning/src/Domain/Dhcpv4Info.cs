/*
 * Plain container for DHCPv4 values: an integer message type and text for parameters, vendor, host
 * name and Mud.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    public class Dhcpv4Info
    {
        public Dhcpv4Info()
        { }

        public int MessageType { get; set; }
        public string DhcpParameters { get; set; }
        public string DhcpVendor { get; set; }
        public string DhcpHostName { get; set; }
        public string Mud { get; set; }
    }
}

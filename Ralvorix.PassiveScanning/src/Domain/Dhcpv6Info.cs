/*
 * Plain container for DHCPv6 values: an integer message type plus text for DUID, enterprise
 * number, option request list, vendor, vendor data, vendor option data and Mud.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    public class Dhcpv6Info
    {
        public Dhcpv6Info()
        { }

        public int MessageType { get; set; }
        public string DUID { get; set; }
        public string EnterpriseNumber { get; set; }
        public string OptionRequestList { get; set; }
        public string Vendor { get; set; }
        public string VendorData { get; set; }
        public string VendorOptionData { get; set; }
        public string Mud { get; set; }
    }
}

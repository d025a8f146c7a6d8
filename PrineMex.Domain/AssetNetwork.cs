using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class AssetNetwork
    {
        public int Id { get; set; }
        public int AssetID { get; set; }
        public string Databasepath { get; set; }
        public string DefaultIPGateway { get; set; }
        public string Description { get; set; }
        public string DHCPenabled { get; set; }
        public string DHCPserver { get; set; }
        public string DNSDomain { get; set; }
        public string DNSDomainSuffixSearchOrder { get; set; }
        public string DNSEnabledForWinsResolution { get; set; }
        public string DNSHostname { get; set; }
        public string DNSServerSearchOrder { get; set; }
        public bool DomainDNSRegistrationEnabled { get; set; }
        public bool FullDNSRegistrationEnabled { get; set; }
        public string GatewayCostMetric { get; set; }
        public string IPAddress { get; set; }
        public int IPConnectionMetric { get; set; }
        public bool IPEnabled { get; set; }
        public bool IPFiltersecurityEnabled { get; set; }
        public bool IPPortSecurityEnabled { get; set; }
        public string IPSecPermitIPProtocols { get; set; }
        public string IPSecPermitTCPPorts { get; set; }
        public string IPSubnet { get; set; }
        public string MACaddress { get; set; }
        public string ServiceName { get; set; }
        public string TcpipNetbiosOptions { get; set; }
        public string WINSEnableLMHostsLookup { get; set; }
        public string WINSPrimaryserver { get; set; }
        public string WINSScopeID { get; set; }
        public string WINSSecondaryserver { get; set; }
        public string Lastchanged { get; set; }
        public int Index { get; set; }
    }
}

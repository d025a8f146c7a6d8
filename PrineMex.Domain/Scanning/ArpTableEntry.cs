namespace PrineMex.Domain.Scanning
{
    /// <summary>
    /// A device found in an ARP table: its IP address, MAC address and, when resolved, its host name.
    /// </summary>
    public class ArpTableEntry
    {
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public string HostName { get; set; }
    }
}

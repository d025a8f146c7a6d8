/*
 * Per-address scan settings: the IP to ping, ping timeout and skip flags, Windows-ignore options,
 * SSH and SIP ports, the scan method with its description, and a MAC address.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class IpAddressToScan
    {
        public bool Dontping;
        public bool IPIgnoreWindows;
        public bool IPIgnoreKnownWindows;
        public string IPToPing;
        public int PingTimeOut;
        public bool NoSsh;
        public int SshPort;
        public int SipPort;
        public bool SavePingedIP;
        public ScanMethod ScanMethod;
        public string ScanMethodDescription;
        public string MacAddress;
    }
}

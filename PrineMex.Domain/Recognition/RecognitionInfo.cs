namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// What is sent to the recognition service for one device or asset: its MAC address, its
    /// fingerprints, the device id the service knows it by and its last-seen state.
    /// </summary>
    public class RecognitionInfo
    {
        public string MacAddress { get; set; }
        public int? AssetId { get; set; }
        public Guid DeviceId { get; set; }
        public string State { get; set; }
        public List<IFingerPrint> DeviceFingerPrints { get; set; } = new List<IFingerPrint>();
    }

    /// <summary>
    /// The NetBIOS names of a device, stored as a fingerprint's JSON data.
    /// </summary>
    public class NetbiosData
    {
        public string HostName { get; set; }
        public string NameInDomain { get; set; }

        public bool IsEmpty() => string.IsNullOrEmpty(HostName) && string.IsNullOrEmpty(NameInDomain);
    }

    /// <summary>
    /// The kind of data a fingerprint holds: the capture protocol it was stored under
    /// (Ralvorix.PassiveScanning.Domain.CaptureProtocol, the same numbers); a credentialed ESXi
    /// scan counts as vCenter data.
    /// </summary>
    public enum FingerprintCategory : long
    {
        DHCPv4 = 1 << 0,
        DHCPv6 = 1 << 4,
        HttpUserAgent = 1 << 5,
        SMB = 1 << 6,
        Lldp = 1 << 7,
        Cdp = 1 << 8,
        Bonjour = 1 << 10,
        Upnp = 1 << 11,
        SNMP = 1 << 12,
        Netbios = 1 << 13,
        HTTP = 1 << 14,
        OpenTCPPorts = 1 << 15,
        FTP = 1 << 16,
        SSH = 1 << 17,
        TELNET = 1 << 18,
        CSWSLV1And2 = 1 << 22,
        CSCCMV1And2 = 1 << 23,
        CSWindowsIntune = 1 << 24,
        CSMac = 1 << 25,
        CSLinux = 1 << 26,
        CSVCenter = 1 << 28
    }

    /// <summary>
    /// The credentialed (agentless) VMware scans, by their capture protocol numbers.
    /// </summary>
    public enum AgentlessType : long
    {
        Esxi = 1 << 27,
        VCenter = 1 << 28
    }
}

/*
 * Gathers everything known about one device into a single object that Newtonsoft.Json serializes
 * under short fixed keys. It holds identity strings (ip, mac, hostname, nuid, state), one nested
 * DTO per discovery protocol or service, lists of HTTP servers, user agents, UPnP entries and open
 * TCP ports, and seven cs-* slots. Those slots hold recognition data built from
 * SystemRecognitionData through the InputData types. httpServers is the only field given an
 * initial value; every other reference field starts null, and DeviceId is a value type.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using PrineMex.SA.Recognition.Dtos.CDP;
    using PrineMex.SA.Recognition.Dtos.Lldp;
    using Newtonsoft.Json;
    
    
    public class InputDevice {
        
        /// <summary>
        /// Ip, Mac and Hostname accept any text. No address or name format is checked here, so
        /// whatever is assigned is written out as-is.
        /// </summary>
        private string ip;
        
        private Snmp snmp;
        
        /// <summary>
        /// Upnp, HttpUserAgents and OpenTcpPorts start null, so code that adds items must create
        /// the list first. An instance where they were never assigned holds null there, not an
        /// empty array.
        /// </summary>
        private System.Collections.Generic.List<Upnp> upnp;
        
        private string mac;
        
        private Bonjour bonjour;
        
        private string nuid;
        
        private string hostname;
        
        private Dhcp6 dhcp6;
        
        private System.Collections.Generic.List<HttpUserAgent> httpUserAgents;
        
        private string state;
        
        private Dhcp dhcp;
        
        private UserCustom userCustom;
        
        private Netbios netbios;
        
        /// <summary>
        /// Unlike the other lists, this one starts as an empty list, so code that builds a device
        /// can call HttpServers.Add at once. Under Newtonsoft's default object creation handling,
        /// deserialization adds into this existing list instead of replacing it. Because the list
        /// starts empty, the result still matches the JSON.
        /// </summary>
        private System.Collections.Generic.List<HttpServer> httpServers = new System.Collections.Generic.List<HttpServer>();
        
        private Ssh ssh;
        
        private Ftp ftp;
        
        private Telnet telnet;
        
        private Smb smb;
        
        private System.Collections.Generic.List<int> openTcpPorts;
        
        /// <summary>
        /// The seven cs-* slots hold separate recognition results from SystemRecognitionData. Three
        /// are declared as the base InputData: cs-sccm, cs-intune, cs-esxi and cs-vcenter. When
        /// deserializing, Newtonsoft creates the declared type, so subclass keys such as
        /// win-domain-role or os-kernel-release under those slots are ignored.
        /// </summary>
        private InputData csSccm;
        
        /// <summary>
        /// cs-wmi is the only slot typed InputDataWindows, so only it reads and writes
        /// win-domain-role.
        /// </summary>
        private InputDataWindows csWmi;
        
        private InputData csIntune;
        
        /// <summary>
        /// cs-mac and cs-linux share InputDataOther, so both carry os-kernel-release alongside the
        /// base fields.
        /// </summary>
        private InputDataOther csMac;
        
        private InputDataOther csLinux;
        
        private InputData csEsxi;
        
        private InputData csVcenter;
        
        /// <summary>
        /// The type is written fully qualified because, inside this namespace, the bare name Lldp
        /// would resolve to the child namespace PrineMex.SA.Recognition.Dtos.Lldp rather than to
        /// the type.
        /// </summary>
        private PrineMex.SA.Recognition.Dtos.Lldp.Lldp lldp;
        
        private PrineMex.SA.Recognition.Dtos.CDP.Cdp cdp;
        
        private DicomInput dicom;
        
        private Hl7Input hl7;
        
        private PoctInput poct;
        
        /// <summary>
        /// DeviceId is a Guid, a value type, so it is never null. An instance whose id was never
        /// assigned still writes a device-id value.
        /// </summary>
        private System.Guid deviceId;
        
        public InputDevice() {
        }
        
        [JsonPropertyAttribute("ip")]
        public string Ip {
            get {
                return this.ip;
            }
            set {
                this.ip = value;
            }
        }
        
        [JsonPropertyAttribute("snmp")]
        public Snmp Snmp {
            get {
                return this.snmp;
            }
            set {
                this.snmp = value;
            }
        }
        
        [JsonPropertyAttribute("upnp")]
        public System.Collections.Generic.List<Upnp> Upnp {
            get {
                return this.upnp;
            }
            set {
                this.upnp = value;
            }
        }
        
        [JsonPropertyAttribute("mac")]
        public string Mac {
            get {
                return this.mac;
            }
            set {
                this.mac = value;
            }
        }
        
        [JsonPropertyAttribute("bonjour")]
        public Bonjour Bonjour {
            get {
                return this.bonjour;
            }
            set {
                this.bonjour = value;
            }
        }
        
        /// <summary>
        /// InputNetwork uses the same nuid key; the two values live in separate objects.
        /// </summary>
        [JsonPropertyAttribute("nuid")]
        public string NUID {
            get {
                return this.nuid;
            }
            set {
                this.nuid = value;
            }
        }
        
        [JsonPropertyAttribute("hostname")]
        public string Hostname {
            get {
                return this.hostname;
            }
            set {
                this.hostname = value;
            }
        }
        
        [JsonPropertyAttribute("dhcp6")]
        public Dhcp6 Dhcp6 {
            get {
                return this.dhcp6;
            }
            set {
                this.dhcp6 = value;
            }
        }
        
        /// <summary>
        /// The user agents are written under the short key hua; the name HttpUserAgents does not
        /// appear in the JSON.
        /// </summary>
        [JsonPropertyAttribute("hua")]
        public System.Collections.Generic.List<HttpUserAgent> HttpUserAgents {
            get {
                return this.httpUserAgents;
            }
            set {
                this.httpUserAgents = value;
            }
        }
        
        [JsonPropertyAttribute("state")]
        public string State {
            get {
                return this.state;
            }
            set {
                this.state = value;
            }
        }
        
        [JsonPropertyAttribute("dhcp")]
        public Dhcp Dhcp {
            get {
                return this.dhcp;
            }
            set {
                this.dhcp = value;
            }
        }
        
        /// <summary>
        /// The property is spelled Usercustom while the field is userCustom; only the key
        /// usercustom is used in JSON.
        /// </summary>
        [JsonPropertyAttribute("usercustom")]
        public UserCustom Usercustom {
            get {
                return this.userCustom;
            }
            set {
                this.userCustom = value;
            }
        }
        
        [JsonPropertyAttribute("netbios")]
        public Netbios Netbios {
            get {
                return this.netbios;
            }
            set {
                this.netbios = value;
            }
        }
        
        /// <summary>
        /// Assigning null here, directly or from a null JSON value, replaces the initial empty
        /// list. Readers of HttpServers therefore cannot assume it is non-null.
        /// </summary>
        [JsonPropertyAttribute("httpserver")]
        public System.Collections.Generic.List<HttpServer> HttpServers {
            get {
                return this.httpServers;
            }
            set {
                this.httpServers = value;
            }
        }
        
        [JsonPropertyAttribute("ssh")]
        public Ssh Ssh {
            get {
                return this.ssh;
            }
            set {
                this.ssh = value;
            }
        }
        
        [JsonPropertyAttribute("ftp")]
        public Ftp Ftp {
            get {
                return this.ftp;
            }
            set {
                this.ftp = value;
            }
        }
        
        [JsonPropertyAttribute("telnet")]
        public Telnet Telnet {
            get {
                return this.telnet;
            }
            set {
                this.telnet = value;
            }
        }
        
        [JsonPropertyAttribute("smb")]
        public Smb Smb {
            get {
                return this.smb;
            }
            set {
                this.smb = value;
            }
        }
        
        /// <summary>
        /// Ports are stored as ints in whatever order they are added. Nothing here sorts the list
        /// or removes duplicates.
        /// </summary>
        [JsonPropertyAttribute("tcpports")]
        public System.Collections.Generic.List<int> OpenTcpPorts {
            get {
                return this.openTcpPorts;
            }
            set {
                this.openTcpPorts = value;
            }
        }
        
        [JsonPropertyAttribute("cs-sccm")]
        public InputData CsSccm {
            get {
                return this.csSccm;
            }
            set {
                this.csSccm = value;
            }
        }
        
        [JsonPropertyAttribute("cs-wmi")]
        public InputDataWindows CsWmi {
            get {
                return this.csWmi;
            }
            set {
                this.csWmi = value;
            }
        }
        
        [JsonPropertyAttribute("cs-intune")]
        public InputData CsIntune {
            get {
                return this.csIntune;
            }
            set {
                this.csIntune = value;
            }
        }
        
        [JsonPropertyAttribute("cs-mac")]
        public InputDataOther CsMac {
            get {
                return this.csMac;
            }
            set {
                this.csMac = value;
            }
        }
        
        [JsonPropertyAttribute("cs-linux")]
        public InputDataOther CsLinux {
            get {
                return this.csLinux;
            }
            set {
                this.csLinux = value;
            }
        }
        
        [JsonPropertyAttribute("cs-esxi")]
        public InputData CsEsxi {
            get {
                return this.csEsxi;
            }
            set {
                this.csEsxi = value;
            }
        }
        
        [JsonPropertyAttribute("cs-vcenter")]
        public InputData CsVcenter {
            get {
                return this.csVcenter;
            }
            set {
                this.csVcenter = value;
            }
        }
        
        [JsonPropertyAttribute("lldp-info")]
        public PrineMex.SA.Recognition.Dtos.Lldp.Lldp Lldp {
            get {
                return this.lldp;
            }
            set {
                this.lldp = value;
            }
        }
        
        [JsonPropertyAttribute("cdp-info")]
        public PrineMex.SA.Recognition.Dtos.CDP.Cdp Cdp {
            get {
                return this.cdp;
            }
            set {
                this.cdp = value;
            }
        }
        
        [JsonPropertyAttribute("dicom")]
        public DicomInput Dicom {
            get {
                return this.dicom;
            }
            set {
                this.dicom = value;
            }
        }
        
        [JsonPropertyAttribute("hl7")]
        public Hl7Input Hl7 {
            get {
                return this.hl7;
            }
            set {
                this.hl7 = value;
            }
        }
        
        [JsonPropertyAttribute("poct")]
        public PoctInput Poct {
            get {
                return this.poct;
            }
            set {
                this.poct = value;
            }
        }
        
        /// <summary>
        /// Serialized under device-id; the setter accepts any Guid without checking it against
        /// other devices.
        /// </summary>
        [JsonPropertyAttribute("device-id")]
        public System.Guid DeviceId {
            get {
                return this.deviceId;
            }
            set {
                this.deviceId = value;
            }
        }
    }
}

/*
 * Describes a network as plain strings plus a list of BSS identifiers, each mapped to a lowercase
 * JSON key by a Newtonsoft.Json attribute. It shares the nuid key name with InputDevice, though
 * nothing in this class links the two. No property checks, parses or normalizes the addresses it
 * holds.
 */
namespace PrineMex.SA.Recognition.Dtos {
    using Newtonsoft.Json;
    
    
    public class InputNetwork {
        
        private string nuid;
        
        private string internetIp;
        
        private string gatewayMac;
        
        /// <summary>
        /// BssIds is the only collection here and starts null. Callers must assign a list before
        /// adding identifiers, and an unset value is null rather than empty.
        /// </summary>
        private System.Collections.Generic.List<string> bssIds;
        
        private string dnsIp;
        
        private string netType;
        
        private string netAddress;
        
        private string gatewayIp;
        
        /// <summary>
        /// The parameterless constructor leaves every field null, so Newtonsoft.Json fills only the
        /// keys present in the input and leaves the rest null.
        /// </summary>
        public InputNetwork() {
        }
        
        [JsonPropertyAttribute("nuid")]
        public string NUID {
            get {
                return this.nuid;
            }
            set {
                this.nuid = value;
            }
        }
        
        [JsonPropertyAttribute("internetip")]
        public string InternetIp {
            get {
                return this.internetIp;
            }
            set {
                this.internetIp = value;
            }
        }
        
        /// <summary>
        /// GatewayMac, GatewayIp, DnsIp, InternetIp and NetAddress are kept as text in whatever
        /// form was assigned. Nothing here converts them to address types or fixes their case or
        /// format.
        /// </summary>
        [JsonPropertyAttribute("gatewaymac")]
        public string GatewayMac {
            get {
                return this.gatewayMac;
            }
            set {
                this.gatewayMac = value;
            }
        }
        
        [JsonPropertyAttribute("bssids")]
        public System.Collections.Generic.List<string> BssIds {
            get {
                return this.bssIds;
            }
            set {
                this.bssIds = value;
            }
        }
        
        [JsonPropertyAttribute("dnsip")]
        public string DnsIp {
            get {
                return this.dnsIp;
            }
            set {
                this.dnsIp = value;
            }
        }
        
        /// <summary>
        /// NetType is a free string; no set of allowed values is enforced here.
        /// </summary>
        [JsonPropertyAttribute("nettype")]
        public string NetType {
            get {
                return this.netType;
            }
            set {
                this.netType = value;
            }
        }
        
        [JsonPropertyAttribute("netaddress")]
        public string NetAddress {
            get {
                return this.netAddress;
            }
            set {
                this.netAddress = value;
            }
        }
        
        [JsonPropertyAttribute("gatewayip")]
        public string GatewayIp {
            get {
                return this.gatewayIp;
            }
            set {
                this.gatewayIp = value;
            }
        }
    }
}

/*
 * Holds one network interface row read over SNMP for an asset, keyed by SnmpInfoID and linked by
 * AssetID; Asset.SnmpInfos holds a list of these. The interface index, type, MTU, speed and status
 * fields are nullable, so a missing value is stored as null rather than zero.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class SnmpInfo {
        public long SnmpInfoID { get; set; }
        public int AssetID { get; set; }
        public int? IfIndex { get; set; }
        public string IfDescription { get; set; }
        public decimal? IfType { get; set; }
        public decimal? IfMtu { get; set; }
        public decimal? IfSpeed { get; set; }
        public string IfIpAddress { get; set; }
        public string IfMask { get; set; }
        public string IfMacaddress { get; set; }
        public int? IfAdminstatus { get; set; }
        public int? IfOperstatus { get; set; }
        public DateTime Lastchanged { get; set; }
        public bool Uplink { get; set; }
        public string Portname { get; set; }
        public string Vlan { get; set; }
        public string IfName { get; set; }
        public string IfAlias { get; set; }
        public string DefaultGateway { get; set; }
    }
}

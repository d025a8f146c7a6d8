using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A network (adapter or switch) of an ESXi host. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class VmwareNetwork
    {
        public int Id { get; set; }
        public int HostId { get; set; }
        public int? AssetId { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public LS.Enums.VCenterNetworkType NetworkType { get; set; }
        public string Ipv6Addresses { get; set; }
        public int? Speed { get; set; }
        public int? Mtu { get; set; }
        public string Mac { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
    }
}

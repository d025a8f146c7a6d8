/*
 * Network settings for one VMware network on a host, optionally linked to an asset.
 */
using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class VmwareNetwork : IEntity
    {
        public VmwareNetwork()
        {
        }

        /// <summary>
        /// Copies all twelve properties from the given network. Since they are value types or
        /// strings, the copy shares no mutable state. A null argument throws
        /// NullReferenceException. A property added to this class must also be added here, or
        /// copies will lose it.
        /// </summary>
        public VmwareNetwork(VmwareNetwork network)
        {
            Id = network.Id;
            HostId = network.HostId;
            AssetId = network.AssetId;
            InternalKey = network.InternalKey;
            Name = network.Name;
            NetworkType = network.NetworkType;
            Ipv6Addresses = network.Ipv6Addresses;
            Speed = network.Speed;
            Mtu = network.Mtu;
            Mac = network.Mac;
            IpAddress = network.IpAddress;
            SubnetMask = network.SubnetMask;
        }

        public int Id { get; set; }
        public int HostId { get; set; }
        public int? AssetId { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public NetworkType? NetworkType { get; set; }
        public string Ipv6Addresses { get; set; }
        public int? Speed { get; set; }
        public int? Mtu { get; set; }
        public string Mac { get; set; }
        public string IpAddress { get; set; }
        public string SubnetMask { get; set; }
    }
}

/*
 * Builds a gRPC LinuxNetworkDetection message from a dynamic entity, as one private helper of the
 * partial AssetMapper class. Every field follows one pattern: TypesMapper.CheckFieldExists is
 * asked whether the key is present, and only then is TypesMapper.GetStringProperty read and
 * wrapped in a NullableString; otherwise the message field is left null, so an absent key stays
 * distinct from a present but empty value.
 */
using Ralvorix.Stream.GRPC;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, the TypesMapper calls are bound at run time, so a missing
        /// overload or an argument type mismatch fails only when this method runs, not at compile
        /// time.
        /// </summary>
        private static LinuxNetworkDetection DynamicToLinuxNetworkDetection(dynamic entity)
	    {
		    // Each lookup key must match the entity's spelling exactly, for example "qdisc" feeds
		    // QDisc and "broadCast" feeds BroadCast. Values that look numeric, such as mtu, still
		    // go through GetStringProperty and are carried as NullableString.
		    return new LinuxNetworkDetection
		    {
			    LinuxNetworkDetectionId = TypesMapper.CheckFieldExists(entity, "linuxNetworkDetectionId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "linuxNetworkDetectionId") } : null,
			    Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "name") } : null,
			    LinkEncap = TypesMapper.CheckFieldExists(entity, "linkEncap") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "linkEncap") } : null,
			    Mac = TypesMapper.CheckFieldExists(entity, "mac") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "mac") } : null,
			    Ipv4 = TypesMapper.CheckFieldExists(entity, "ipv4") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "ipv4") } : null,
			    Ipv6 = TypesMapper.CheckFieldExists(entity, "ipv6") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "ipv6") } : null,
			    BroadCast = TypesMapper.CheckFieldExists(entity, "broadCast") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "broadCast") } : null,
			    SubnetMask = TypesMapper.CheckFieldExists(entity, "subnetMask") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "subnetMask") } : null,
			    Scope = TypesMapper.CheckFieldExists(entity, "scope") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "scope") } : null,
			    LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "lastChanged") } : null,
			    Gateway = TypesMapper.CheckFieldExists(entity, "gateway") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "gateway") } : null,
			    QDisc = TypesMapper.CheckFieldExists(entity, "qdisc") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "qdisc") } : null,
			    Master = TypesMapper.CheckFieldExists(entity, "master") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "master") } : null,
			    Mtu = TypesMapper.CheckFieldExists(entity, "mtu") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "mtu") } : null,
			    Group = TypesMapper.CheckFieldExists(entity, "group") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "group") } : null,
			    State = TypesMapper.CheckFieldExists(entity, "state") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "state") } : null,
		    };
	    }
    }
}

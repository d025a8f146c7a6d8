/*
 * Converts a dynamically typed entity into a gRPC CitrixNetworkVirtualInterface message. It copies
 * three id fields as nullable strings, then derives keys for the record and for its linked network
 * and virtual interface from those ids plus an install key. As a private member of the partial
 * AssetMapper class, it uses TypesMapper for field checks and string reads and KeyMapper for
 * building keys.
 */
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface DynamicToDeprecatedCitrixNetworkVirtualInterface(dynamic entity, string installKey)
    {
        // A field missing from the entity leaves its wrapper null rather than holding an empty
        // string, so the later null checks can tell missing ids apart.
        Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface citrixNetworkVirtualInterface = new Ralvorix.Asset.GRPC.CitrixNetworkVirtualInterface
        {
            CitrixNetworkVirtualInterfaceId = ((bool)TypesMapper.CheckFieldExists(entity, "citrixNetworkVirtualInterfaceId")) ? new Ralvorix.Stream.GRPC.NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.citrixNetworkVirtualInterfaceId, "citrixNetworkVirtualInterfaceId")
            } : null,
            CitrixVirtualInterfaceId = ((bool)TypesMapper.CheckFieldExists(entity, "citrixVirtualInterfaceId")) ? new Ralvorix.Stream.GRPC.NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.citrixVirtualInterfaceId, "citrixVirtualInterfaceId")
            } : null,
            CitrixNetworkId = ((bool)TypesMapper.CheckFieldExists(entity, "citrixNetworkId")) ? new Ralvorix.Stream.GRPC.NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.citrixNetworkId, "citrixNetworkId")
            } : null
        };
        // Each key combines an id with an entity-type label and the install key.
        citrixNetworkVirtualInterface.CitrixNetworkVirtualInterfaceKey = new Ralvorix.Stream.GRPC.NullableString
        {
            Data = KeyMapper.BuildKey(citrixNetworkVirtualInterface.CitrixNetworkVirtualInterfaceId.Data, "CitrixNetworkVirtualInterface", installKey)
        };
        // Related keys are built only for ids that were present; otherwise those key fields stay
        // unset.
        if (citrixNetworkVirtualInterface.CitrixNetworkId != null)
        {
            citrixNetworkVirtualInterface.CitrixNetworkKey = new Ralvorix.Stream.GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(citrixNetworkVirtualInterface.CitrixNetworkId.Data, "CitrixNetwork", installKey)
            };
        }
        if (citrixNetworkVirtualInterface.CitrixVirtualInterfaceId != null)
        {
            citrixNetworkVirtualInterface.CitrixVirtualInterfaceKey = new Ralvorix.Stream.GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(citrixNetworkVirtualInterface.CitrixVirtualInterfaceId.Data, "CitrixVirtualInterface", installKey)
            };
        }
        return citrixNetworkVirtualInterface;
    }
}

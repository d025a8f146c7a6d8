/*
 * Builds a Citrix appliance gRPC asset from a dynamic entity by copying its name and description
 * into wrapper messages that carry the text in their Data field.
 */
using Google.Protobuf.WellKnownTypes;
using CitrixApplianceAsset = Ralvorix.Asset.GRPC.CitrixAppliance;
using IntNullableStream = Ralvorix.Stream.GRPC.NullableInt32;
using StringNullableStream = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        private static CitrixApplianceAsset DynamicToCitrixAppliance(dynamic entity)
        {
            // Each wrapper is created only when the entity has that field; otherwise it is null,
            // which keeps a missing field apart from one whose text is empty.
            CitrixApplianceAsset asset = new CitrixApplianceAsset
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity, "name")
                } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity, "description")
                } : null,
            };
            return asset;
        }

    }
}

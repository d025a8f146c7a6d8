/*
 * Maps a dynamic entity to a gRPC CitrixHostPhysicalInterface message by copying two id fields and
 * deriving a physical-interface key from one of them.
 */
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using static PrineMex.Syncer.EntityMappers.TypesMapper;
using CitrixHostPhysicalInterface = Ralvorix.Asset.GRPC.CitrixHostPhysicalInterface;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static CitrixHostPhysicalInterface DynamicToDeprecatedCitrixHostPhysicalInterface(dynamic entity, string installKey) {
        // Each id is set only when the entity has that field; a missing field leaves the message
        // property null instead of an empty NullableString.
        var result = new CitrixHostPhysicalInterface {
            CitrixHostPhysicalInterfaceId = TypesMapper.CheckFieldExists(entity, "citrixHostPhysicalInterfaceId") ? new NullableString {Data = TypesMapper.GetStringProperty(entity.citrixHostPhysicalInterfaceId, "citrixHostPhysicalInterfaceId")} : null,
            CitrixPhysicalInterfaceId = TypesMapper.CheckFieldExists(entity, "citrixPhysicalInterfaceId") ? new NullableString {Data = TypesMapper.GetStringProperty(entity.citrixPhysicalInterfaceId, "citrixPhysicalInterfaceId")} : null
        };
        // The key is built only when the physical interface id exists, since reading Data from a
        // null NullableString would throw; installKey is used only here.
        if (result.CitrixPhysicalInterfaceId != null) {
            result.CitrixPhysicalInterfaceKey = new NullableString {Data = KeyMapper.BuildKey(result.CitrixPhysicalInterfaceId.Data, "CitrixPhysicalInterface", installKey)};
        }
        return result;
    }
}

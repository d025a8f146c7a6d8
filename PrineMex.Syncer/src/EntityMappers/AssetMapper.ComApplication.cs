/*
 * Builds an asset ComApplication gRPC message from a dynamic entity, reading three string fields
 * through TypesMapper helpers.
 */
using Google.Protobuf.WellKnownTypes;
using AssetGrpc = Ralvorix.Asset.GRPC;
using StreamGrpc = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// Provides methods for mapping arbitrary objects to GRPC types related to assets
/// </summary>
public static partial class AssetMapper
{
    /// <summary>
    /// Each field is checked with CheckFieldExists before it is read, so a missing key leaves that
    /// field null and the entity member is never touched.
    /// </summary>
    private static AssetGrpc.ComApplication DynamicToComApplication(dynamic entity)
    {
        // A present key is wrapped in a NullableString whose Data holds the GetStringProperty
        // result cast to string, with the key name also passed to that helper.
        return new()
        {
            ComApplicationId = TypesMapper.CheckFieldExists(entity, "comApplicationId") ? new StreamGrpc.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.comApplicationId, "comApplicationId") } : null,
            Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new StreamGrpc.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new StreamGrpc.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
        };
    }
}

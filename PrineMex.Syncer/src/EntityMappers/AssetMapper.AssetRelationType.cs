/*
 * Converts a dynamic entity into an AssetRelationType gRPC message. Each field present on the
 * entity is wrapped in a nullable wrapper, and absent fields stay null. The relation type key is
 * then replaced by one built from the id, the install key and the client key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Stream.GRPC;
using Google.Protobuf.WellKnownTypes;
using static PrineMex.Syncer.EntityMappers.KeyMapper;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static AssetRelationType DynamicToAssetRelationType(dynamic entity, string installKey, string clientKey)
    {
        // A cloudId that is missing or empty marks the record as on-prem; any other value marks it
        // as cloud.
        string cloudId = CheckFieldExists(entity, "cloudId") ? entity.cloudId : null;

        var assetRelationType = new AssetRelationType
        {
            AssetRelationTypeId = CheckFieldExists(entity, "assetRelationTypeId") ? new NullableString { Data = GetStringProperty(entity, "assetRelationTypeId") } : null,
            Name = CheckFieldExists(entity, "name") ? new NullableString { Data = GetStringProperty(entity, "name") } : null,
            Standard = CheckFieldExists(entity, "standard") ? new NullableBool { Data = GetDefaultProperty(entity, "standard", false) } : null,
            ReverseName = CheckFieldExists(entity, "reverseName") ? new NullableString { Data = GetStringProperty(entity, "reverseName") } : null,
            AssetRelationTypeKey = CheckFieldExists(entity, "assetRelationTypeKey") ? new NullableString { Data = GetStringProperty(entity, "assetRelationTypeKey") } : null,
            Origin = string.IsNullOrEmpty(cloudId) ? Origin.Onprem : Origin.Cloud
        };

        // The entity must carry assetRelationTypeId, because its wrapper is dereferenced here. The
        // built key also receives the cloudId.
        assetRelationType.AssetRelationTypeKey = new NullableString
        {
            Data = KeyMapper.BuildKey(assetRelationType.AssetRelationTypeId.Data, "AssetRelationType", installKey, clientKey, cloudId: cloudId)
        };

        return assetRelationType;
    }
}

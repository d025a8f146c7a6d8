/*
 * Converts one loosely typed source record into the gRPC AssetRelation message and derives the
 * keys that link it to other synced entities. Each optional field is copied as a wrapped value
 * when the record carries it and left null otherwise. After the wrapped fields are set, the
 * relation's own key and the parent, child and type keys are built from those ids through
 * KeyMapper.BuildKey, each paired with an optional cloud id read from the record.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The installKey scopes every key built here, while clientKey only enters the relation type
    /// key.
    /// </summary>
    private static AssetRelation DynamicToAssetRelation(dynamic entity, string installKey, string clientKey)
    {
        // Wrapping each value keeps "field absent" (null wrapper) distinct from a present value;
        // posX and posY go through GetDefaultProperty into Int64 wrappers instead of strings.
        var assetRelation = new AssetRelation
        {
            AssetRelationId = TypesMapper.CheckFieldExists(entity, "assetRelationId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.assetRelationId, "assetRelationId") }
                : null,
            EndDate = TypesMapper.CheckFieldExists(entity, "endDate")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.endDate, nameof(entity.endDate)) }
                : null!,
            ParentAssetId = TypesMapper.CheckFieldExists(entity, "parentAssetId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.parentAssetId, nameof(entity.parentAssetId)) }
                : null!,
            ChildAssetId = TypesMapper.CheckFieldExists(entity, "childAssetId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.childAssetId, nameof(entity.childAssetId)) }
                : null!,
            TypeId = TypesMapper.CheckFieldExists(entity, "typeId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.typeId, nameof(entity.typeId)) }
                : null!,
            Comment = TypesMapper.CheckFieldExists(entity, "comment")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.comment, nameof(entity.comment)) }
                : null!,
            LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged))
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, nameof(entity.lastChanged)) }
                : null!,
            StartDate = TypesMapper.CheckFieldExists(entity, "startDate")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.startDate, nameof(entity.startDate)) }
                : null!,
            PosX = TypesMapper.CheckFieldExists(entity, "posX")
                ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.posX, nameof(entity.posX)) }
                : null!,
            PosY = TypesMapper.CheckFieldExists(entity, "posY")
                ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.posY, nameof(entity.posY)) }
                : null!
        };
        // The cloud id is optional and passed as null when missing, letting BuildKey work from the
        // local id alone.
        dynamic cloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? entity.cloudId : null;
        // AssetRelationId.Data is read without a null check, so the record must contain
        // assetRelationId for this step to succeed.
        assetRelation.AssetRelationKey = new NullableString
        {
            Data = KeyMapper.BuildKey(assetRelation.AssetRelationId.Data, "AssetRelation", installKey,
                cloudId: cloudId)
        };
        // Parent and child keys use the "Asset" entity name, so they follow the same key form as
        // asset keys built from these ids, each with its own cloud id field.
        if (assetRelation.ParentAssetId != null)
        {
            dynamic? parentAssetCloudId =
                TypesMapper.CheckFieldExists(entity, "parentAssetCloudId") ? entity.parentAssetCloudId : null;
            assetRelation.ParentAssetKey = new NullableString
            {
                Data = KeyMapper.BuildKey(assetRelation.ParentAssetId.Data, "Asset", installKey,
                    cloudId: parentAssetCloudId)
            };
        }

        if (assetRelation.ChildAssetId != null)
        {
            dynamic? childAssetCloudId =
                TypesMapper.CheckFieldExists(entity, "childAssetCloudId") ? entity.childAssetCloudId : null;
            assetRelation.ChildAssetKey = new NullableString
            {
                Data = KeyMapper.BuildKey(assetRelation.ChildAssetId.Data, "Asset", installKey,
                    cloudId: childAssetCloudId)
            };
        }

        // The type key is the only one here that includes clientKey, so relation type keys also
        // depend on the client.
        if (assetRelation.TypeId != null)
        {
            dynamic? typeCloudId = TypesMapper.CheckFieldExists(entity, "typeCloudId") ? entity.typeCloudId : null;
            assetRelation.TypeKey = new NullableString
            {
                Data = KeyMapper.BuildKey(assetRelation.TypeId.Data, "AssetRelationType", installKey, clientKey,
                    cloudId: typeCloudId)
            };
        }

        // Keys for absent parent, child or type ids stay unset rather than being built from empty
        // values.
        return assetRelation;
    }
}

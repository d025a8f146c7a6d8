/*
 * Converts a dynamic entity into a gRPC SccmSite message. Each scalar field present on the entity
 * is wrapped in a nullable message. When the entity comes from an SCCM asset, it also gets a
 * server asset key. Every referenced asset is turned into a key through KeyMapper, using the same
 * install key.
 */
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Ralvorix.Asset.GRPC.SccmSite DynamicToSccmSite(dynamic entity, string installKey,
        bool fromSccmAsset)
    {
        // A field missing from the entity leaves its wrapper null instead of wrapping a default
        // value.
        var sccmSite = new Ralvorix.Asset.GRPC.SccmSite
        {
            Code = TypesMapper.CheckFieldExists(entity, "code")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.code, "code") }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") }
                : null,
            Version = TypesMapper.CheckFieldExists(entity, "version")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.version, "version") }
                : null,
            BuildNumber = TypesMapper.CheckFieldExists(entity, "buildNumber")
                ? new Ralvorix.Asset.GRPC.NullableInt64
                    { Data = TypesMapper.GetDefaultProperty(entity.buildNumber, "buildNumber") }
                : null,
            Status = TypesMapper.CheckFieldExists(entity, "status")
                ? new Ralvorix.Stream.GRPC.NullableString
                    { Data = (string)TypesMapper.GetStringProperty(entity.status, "status") }
                : null
        };
        // The server key is set only when both conditions hold; otherwise ServerAssetKey stays
        // unset.
        if (TypesMapper.CheckFieldExists(entity, "assetId") && fromSccmAsset)
        {
            var assetId = TypesMapper.GetStringProperty(entity.assetId, "assetId");
            // The cloud id is passed through as the raw dynamic value, not read through
            // GetStringProperty, and is null when the field is absent.
            var assetCloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;
            sccmSite.ServerAssetKey = new Ralvorix.Stream.GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(assetId, "Asset", installKey, cloudId: assetCloudId)
            };
        }

        if (TypesMapper.CheckFieldExists(entity, "sccmAssetRef"))
            foreach (var sccmAssetRef in entity.sccmAssetRef)
                if (TypesMapper.CheckFieldExists(sccmAssetRef, "assetId"))
                {
                    // Entries without assetId are skipped. The cloud id is passed only when the
                    // field exists and is non-null.
                    sccmSite.SccmAssetRefs.Add(KeyMapper.BuildKey(TypesMapper.GetStringProperty(sccmAssetRef.assetId, "assetId"), "Asset", installKey, cloudId: TypesMapper.CheckFieldExists(sccmAssetRef, "cloudId") && sccmAssetRef.cloudId != null ? TypesMapper.GetStringProperty(sccmAssetRef.cloudId, "cloudId") : null));
                }

        return sccmSite;
    }
}

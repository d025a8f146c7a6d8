/*
 * Builds a gRPC HyperVServer asset from a dynamic collection of guest entries, adding one "Asset"
 * key per entry that has a guestAssetId, scoped by the install key.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.MasterData;
using model = Ralvorix.Model.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Ralvorix.Asset.GRPC.HyperVServer DynamicToHyperVServer(dynamic? entity, string installKey)
    {
        Ralvorix.Asset.GRPC.HyperVServer asset = new Ralvorix.Asset.GRPC.HyperVServer();

        foreach (var item in entity)
        {
            // Entries without guestAssetId are skipped; a null guestCloudId leaves the key's
            // cloudId null.
            if (TypesMapper.CheckFieldExists(item, "guestAssetId"))
            {
                asset.GuestAssetRefs.Add(KeyMapper.BuildKey(TypesMapper.GetStringProperty(item.guestAssetId, "guestAssetId"), "Asset", installKey, cloudId: item.guestCloudId != null ? TypesMapper.GetStringProperty(item.guestCloudId, "guestCloudId") : null));
            }
        }

        return asset;
    }
}

/*
 * Builds a gRPC VmwareDataCenter message from a dynamic entity by copying each optional field when
 * it is present. Nested datastore, cluster and datastore-cluster lists go to their own converters,
 * and ESXi host references become keys tied to the install key.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static Ralvorix.Asset.GRPC.VmwareDataCenter DynamicToVmwareDataCenter(dynamic entity, string installKey)
        {
            var vmwareDataCenter = new Ralvorix.Asset.GRPC.VmwareDataCenter();
            // A missing field leaves the property null, while a present field is wrapped in a
            // Nullable message, so receivers can tell "absent" apart from an empty value.
            vmwareDataCenter.InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") }
                : null;
            vmwareDataCenter.Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;
            vmwareDataCenter.Datastores = TypesMapper.CheckFieldExists(entity, "datastores")
                ? new NullableVmwareDatastoreList { Data = DynamicToVmwareDatastoreList(entity.datastores) }
                : null;
            // Of the three nested lists, only the ESXi clusters receive installKey.
            vmwareDataCenter.EsxiClusters = TypesMapper.CheckFieldExists(entity, "esxiClusters")
                ? new NullableVmwareEsxiClusterList
                {
                    Data = DynamicToVmwareEsxiClusterList(entity.esxiClusters, installKey)
                }
                : null;
            vmwareDataCenter.DatastoreClusters = TypesMapper.CheckFieldExists(entity, "datastoreClusters")
                ? new NullableVmwareDatastoreClusterList
                {
                    Data = DynamicToVmwareDatastoreClusterList(entity.datastoreClusters)
                }
                : null;
            if (TypesMapper.CheckFieldExists(entity, "esxiHostAssetRefs"))
            {
                foreach (var assetKey in entity.esxiHostAssetRefs)
                {
                    // Each host reference becomes an "Asset" key scoped to installKey; cloudId is
                    // passed only when the reference carries one, otherwise null.
                    vmwareDataCenter.EsxiAssetRefs.Add(KeyMapper.BuildKey(
                        TypesMapper.GetStringProperty(assetKey.assetId, "assetId"),
                        "Asset",
                        installKey,
                        cloudId: assetKey.cloudId != null
                            ? TypesMapper.GetStringProperty(assetKey.cloudId, "cloudId")
                            : null));
                }
            }
            return vmwareDataCenter;
        }
    }
}

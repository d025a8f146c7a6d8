// using Ralvorix.Asset.Constants; (no file holds this name)
using Ralvorix.Asset.GRPC;
// using Ralvorix.Model.Asset.Constants; (no file holds this name)
// using Ralvorix.Model.Asset.General.Datacenter.Vmware; (no file holds this name)
// using Ralvorix.Model.Asset.Network.Network.Host; (no file holds this name)
// using Ralvorix.Model.Asset.Network.Network.Virtual; (no file holds this name)
// using Ralvorix.Model.Asset.Storage.File; (no file holds this name)
// using Ralvorix.Model.Asset.Storage.Storage.San; (no file holds this name)
// using RdrField = Ralvorix.Asset.GRPC.RdrField; (no file holds this name)
// using RdrNetworkHostVirtual = Ralvorix.Asset.GRPC.RdrNetworkHostVirtual; (no file holds this name)
// using RdrNetworkVirtual = Ralvorix.Asset.GRPC.RdrNetworkVirtual; (no file holds this name)
// using RdrNullableNetworkHostVirtualList = Ralvorix.Asset.GRPC.RdrNullableNetworkHostVirtualList; (no file holds this name)
// using RdrNullableNetworkHostVirtualPortGroupList = Ralvorix.Asset.GRPC.RdrNullableNetworkHostVirtualPortGroupList; (no file holds this name)
// using RdrNullableVmwareDatastoreList = Ralvorix.Asset.GRPC.RdrNullableVmwareDatastoreList; (no file holds this name)
// using RdrNullableVmwareEsxiClusterList = Ralvorix.Asset.GRPC.RdrNullableVmwareEsxiClusterList; (no file holds this name)
// using RdrNullableVmwareEsxiHomeSourceList = Ralvorix.Asset.GRPC.RdrNullableVmwareEsxiHomeSourceList; (no file holds this name)
// using RdrVmwareCpu = Ralvorix.Asset.GRPC.RdrVmwareCpu; (no file holds this name)
// using RdrVmwareDataCenter = Ralvorix.Asset.GRPC.RdrVmwareDataCenter; (no file holds this name)
// using RdrVmwareDatastoreCluster = Ralvorix.Asset.GRPC.RdrVmwareDatastoreCluster; (no file holds this name)
// using RdrVmwareDatastoreClusterList = Ralvorix.Asset.GRPC.RdrVmwareDatastoreClusterList; (no file holds this name)
// using RdrVmwareEsxiAdvancedOption = Ralvorix.Asset.GRPC.RdrVmwareEsxiAdvancedOption; (no file holds this name)
// using RdrVmwareEsxiCluster = Ralvorix.Asset.GRPC.RdrVmwareEsxiCluster; (no file holds this name)
// using RdrVmwareEsxiClusterList = Ralvorix.Asset.GRPC.RdrVmwareEsxiClusterList; (no file holds this name)
// using RdrVmwareEsxiHardwareInfo = Ralvorix.Asset.GRPC.RdrVmwareEsxiHardwareInfo; (no file holds this name)
// using RdrVmwareEsxiHomeSource = Ralvorix.Asset.GRPC.RdrVmwareEsxiHomeSource; (no file holds this name)
// using RdrVmwareEsxiNetwork = Ralvorix.Asset.GRPC.RdrVmwareEsxiNetwork; (no file holds this name)
// using RdrVmwareEsxiService = Ralvorix.Asset.GRPC.RdrVmwareEsxiService; (no file holds this name)
// using RdrVmwareEsxiServiceList = Ralvorix.Asset.GRPC.RdrVmwareEsxiServiceList; (no file holds this name)
// using RdrVmwareEsxiSwitch = Ralvorix.Asset.GRPC.RdrVmwareEsxiSwitch; (no file holds this name)
// using RdrVmwareEsxiVmknic = Ralvorix.Asset.GRPC.RdrVmwareEsxiVmknic; (no file holds this name)
// using RdrVmwareEsxiVmknicList = Ralvorix.Asset.GRPC.RdrVmwareEsxiVmknicList; (no file holds this name)
// using RdrVmwareMemory = Ralvorix.Asset.GRPC.RdrVmwareMemory; (no file holds this name)
// using RdrVmwareModule = Ralvorix.Asset.GRPC.RdrVmwareModule; (no file holds this name)
// using RdrVmwareModuleList = Ralvorix.Asset.GRPC.RdrVmwareModuleList; (no file holds this name)
// using RdrVmwareOpaqueNetwork = Ralvorix.Asset.GRPC.RdrVmwareOpaqueNetwork; (no file holds this name)
// using RdrVmwareOpaqueNetworkList = Ralvorix.Asset.GRPC.RdrVmwareOpaqueNetworkList; (no file holds this name)
// using RdrVmwareStorage = Ralvorix.Asset.GRPC.RdrVmwareStorage; (no file holds this name)
// using RdrVmwareStoragePath = Ralvorix.Asset.GRPC.RdrVmwareStoragePath; (no file holds this name)
// using RdrVmwareStoragePathList = Ralvorix.Asset.GRPC.RdrVmwareStoragePathList; (no file holds this name)
// using RdrVmwareUplink = Ralvorix.Asset.GRPC.RdrVmwareUplink; (no file holds this name)
// using RdrVmwareVm = Ralvorix.Asset.GRPC.RdrVmwareVm; (no file holds this name)
// using RdrVmwareVmList = Ralvorix.Asset.GRPC.RdrVmwareVmList; (no file holds this name)
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds a VmwareDataCenter from a loosely typed scan entity. Each field is filled only
        /// when the entity carries it, so a field missing from the input stays null instead of
        /// holding an empty value.
        /// </summary>
        private static Ralvorix.Asset.GRPC.VmwareDataCenter DynamicToVmwareDataCenter(dynamic entity, string installKey)
        {
            var vmwareDataCenter = new Ralvorix.Asset.GRPC.VmwareDataCenter();
            // The Nullable wrapper lets the receiver tell a field that was absent (null wrapper)
            // apart from one that was present.
            vmwareDataCenter.InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.internalKey, "internalKey") }
                : null;
            vmwareDataCenter.Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;
            // Datastores and datastore clusters are mapped without the installKey, unlike the ESXi
            // clusters.
            vmwareDataCenter.Datastores = TypesMapper.CheckFieldExists(entity, "datastores")
                ? new NullableVmwareDatastoreList { Data = DynamicToVmwareDatastoreList(entity.datastores) }
                : null;
            // The installKey is passed down to the ESXi cluster mapping, so any keys built there
            // use the same installation scope as the host refs below.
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
            // A missing esxiHostAssetRefs field adds nothing and leaves EsxiAssetRefs as it was
            // when constructed. Each entry present becomes one key, and duplicates are not
            // removed.
            if (TypesMapper.CheckFieldExists(entity, "esxiHostAssetRefs"))
            {
                foreach (var assetKey in entity.esxiHostAssetRefs)
                {
                    // Every reference is built with the "Asset" kind and the caller's installKey,
                    // so all host refs are scoped to the same installation. The cloudId is passed
                    // only when the entry has one and is null otherwise.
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

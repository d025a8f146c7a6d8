using Ralvorix.Asset.Constants;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset.Constants;
using Ralvorix.Model.Asset.General.Datacenter.Vmware;
using Ralvorix.Model.Asset.Network.Network.Host;
using Ralvorix.Model.Asset.Network.Network.Virtual;
using Ralvorix.Model.Asset.Storage.File;
using Ralvorix.Model.Asset.Storage.Storage.San;
using RdrField = Ralvorix.Asset.GRPC.RdrField;
using RdrNetworkHostVirtual = Ralvorix.Asset.GRPC.RdrNetworkHostVirtual;
using RdrNetworkVirtual = Ralvorix.Asset.GRPC.RdrNetworkVirtual;
using RdrNullableNetworkHostVirtualList = Ralvorix.Asset.GRPC.RdrNullableNetworkHostVirtualList;
using RdrNullableNetworkHostVirtualPortGroupList = Ralvorix.Asset.GRPC.RdrNullableNetworkHostVirtualPortGroupList;
using RdrNullableVmwareDatastoreList = Ralvorix.Asset.GRPC.RdrNullableVmwareDatastoreList;
using RdrNullableVmwareEsxiClusterList = Ralvorix.Asset.GRPC.RdrNullableVmwareEsxiClusterList;
using RdrNullableVmwareEsxiHomeSourceList = Ralvorix.Asset.GRPC.RdrNullableVmwareEsxiHomeSourceList;
using RdrVmwareCpu = Ralvorix.Asset.GRPC.RdrVmwareCpu;
using RdrVmwareDataCenter = Ralvorix.Asset.GRPC.RdrVmwareDataCenter;
using RdrVmwareDatastoreCluster = Ralvorix.Asset.GRPC.RdrVmwareDatastoreCluster;
using RdrVmwareDatastoreClusterList = Ralvorix.Asset.GRPC.RdrVmwareDatastoreClusterList;
using RdrVmwareEsxiAdvancedOption = Ralvorix.Asset.GRPC.RdrVmwareEsxiAdvancedOption;
using RdrVmwareEsxiCluster = Ralvorix.Asset.GRPC.RdrVmwareEsxiCluster;
using RdrVmwareEsxiClusterList = Ralvorix.Asset.GRPC.RdrVmwareEsxiClusterList;
using RdrVmwareEsxiHardwareInfo = Ralvorix.Asset.GRPC.RdrVmwareEsxiHardwareInfo;
using RdrVmwareEsxiHomeSource = Ralvorix.Asset.GRPC.RdrVmwareEsxiHomeSource;
using RdrVmwareEsxiNetwork = Ralvorix.Asset.GRPC.RdrVmwareEsxiNetwork;
using RdrVmwareEsxiService = Ralvorix.Asset.GRPC.RdrVmwareEsxiService;
using RdrVmwareEsxiServiceList = Ralvorix.Asset.GRPC.RdrVmwareEsxiServiceList;
using RdrVmwareEsxiSwitch = Ralvorix.Asset.GRPC.RdrVmwareEsxiSwitch;
using RdrVmwareEsxiVmknic = Ralvorix.Asset.GRPC.RdrVmwareEsxiVmknic;
using RdrVmwareEsxiVmknicList = Ralvorix.Asset.GRPC.RdrVmwareEsxiVmknicList;
using RdrVmwareMemory = Ralvorix.Asset.GRPC.RdrVmwareMemory;
using RdrVmwareModule = Ralvorix.Asset.GRPC.RdrVmwareModule;
using RdrVmwareModuleList = Ralvorix.Asset.GRPC.RdrVmwareModuleList;
using RdrVmwareOpaqueNetwork = Ralvorix.Asset.GRPC.RdrVmwareOpaqueNetwork;
using RdrVmwareOpaqueNetworkList = Ralvorix.Asset.GRPC.RdrVmwareOpaqueNetworkList;
using RdrVmwareStorage = Ralvorix.Asset.GRPC.RdrVmwareStorage;
using RdrVmwareStoragePath = Ralvorix.Asset.GRPC.RdrVmwareStoragePath;
using RdrVmwareStoragePathList = Ralvorix.Asset.GRPC.RdrVmwareStoragePathList;
using RdrVmwareUplink = Ralvorix.Asset.GRPC.RdrVmwareUplink;
using RdrVmwareVm = Ralvorix.Asset.GRPC.RdrVmwareVm;
using RdrVmwareVmList = Ralvorix.Asset.GRPC.RdrVmwareVmList;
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

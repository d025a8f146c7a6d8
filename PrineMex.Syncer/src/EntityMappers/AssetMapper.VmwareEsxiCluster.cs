/*
 * Builds a VmwareEsxiCluster message from a dynamically typed cluster record. Each scalar field is
 * copied only when TypesMapper.CheckFieldExists reports it, inside a nullable wrapper. Each entry
 * of the record's esxiHostAssetRefs list is turned into an asset key scoped by installKey.
 */
using Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {


        #region VmwareEsxiCluster

        private static VmwareEsxiCluster DynamicToVmwareEsxiCluster(dynamic entity, string installKey)
        {
            var row = new VmwareEsxiCluster();

            // A field that is absent is left null rather than wrapped. This lets a missing field
            // be told apart from an empty or zero value.
            row.Name = TypesMapper.CheckFieldExists(entity, "name") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null;
            row.TotalCpu = TypesMapper.CheckFieldExists(entity, "totalCpu") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.totalCpu, "totalCpu") } : null;
            // Memory figures (here and EffectiveMemory) are read as strings into string wrappers.
            // CPU, core, thread and host counts go through GetDefaultProperty into Int64 wrappers.
            row.TotalMemory = TypesMapper.CheckFieldExists(entity, "totalMemory") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.totalMemory, "totalMemory") } : null;
            row.NumCpuCores = TypesMapper.CheckFieldExists(entity, "numCpuCores") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.numCpuCores, "numCpuCores") } : null;
            row.NumCpuThreads = TypesMapper.CheckFieldExists(entity, "numCpuThreads") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.numCpuThreads, "numCpuThreads") } : null;
            row.EffectiveCpu = TypesMapper.CheckFieldExists(entity, "effectiveCpu") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.effectiveCpu, "effectiveCpu") } : null;
            row.EffectiveMemory = TypesMapper.CheckFieldExists(entity, "effectiveMemory") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.effectiveMemory, "effectiveMemory") } : null;
            row.NumHosts = TypesMapper.CheckFieldExists(entity, "numHosts") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.numHosts, "numHosts") } : null;
            row.NumEffectiveHosts = TypesMapper.CheckFieldExists(entity, "numEffectiveHosts") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.numEffectiveHosts, "numEffectiveHosts") } : null;
            row.OverallStatus = TypesMapper.CheckFieldExists(entity, "overallStatus") ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.overallStatus, "overallStatus") } : null;

            if (TypesMapper.CheckFieldExists(entity, "esxiHostAssetRefs"))
            {
                // Each ref is keyed by its assetId with the "Asset" type and installKey. Its
                // cloudId is passed only when the ref carries a non-null one. Refs are appended in
                // source order with no de-duplication.
                foreach (var esxiHostAssetRef in entity.esxiHostAssetRefs)
                    row.EsxiAssetRefs.Add(KeyMapper.BuildKey(TypesMapper.GetStringProperty(esxiHostAssetRef.assetId, "assetId"), "Asset", installKey, cloudId: esxiHostAssetRef.cloudId != null ? TypesMapper.GetStringProperty(esxiHostAssetRef.cloudId, "cloudId") : null));

            }

            return row;
        }

        #endregion

    }
}

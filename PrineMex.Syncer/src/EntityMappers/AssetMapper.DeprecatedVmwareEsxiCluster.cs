/*
 * Converts one loosely typed ESXi cluster record into the gRPC VmwareEsxiCluster message, part of
 * the partial AssetMapper. Each known field is copied only when TypesMapper.CheckFieldExists finds
 * it on the record; otherwise the message field stays null. The cluster key and the data center
 * key are then derived from their ids and the caller's installKey through KeyMapper.BuildKey.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is passed to every KeyMapper.BuildKey call, so the same cluster id gives
    /// different keys under different install keys.
    /// </summary>
    private static VmwareEsxiCluster DynamicToDeprecatedVmwareEsxiCluster(dynamic entity, string installKey)
    {
        // Absent fields become null wrappers rather than wrappers holding a default, so a missing
        // totalCpu stays distinct from a totalCpu of 0. Counts are cast to long from the dynamic
        // value. TotalMemory and EffectiveMemory are kept as strings.
        VmwareEsxiCluster entityToReturn = new()
        {
            VmwareEsxiClusterId = TypesMapper.CheckFieldExists(entity, "vmwareEsxiClusterId") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.vmwareEsxiClusterId, "vmwareEsxiClusterId")
                }
                : null,
            VmwareDataCenterId = TypesMapper.CheckFieldExists(entity, "vmwareDataCenterId") ? new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.vmwareDataCenterId, "vmwareDataCenterId")
            }: null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                }
                : null,
            TotalCpu = TypesMapper.CheckFieldExists(entity, "totalCpu") ? new NullableInt64()
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.totalCpu, "totalCpu")
            }
                : null,
            TotalMemory = TypesMapper.CheckFieldExists(entity, "totalMemory") ? new NullableString()
            {
                Data = TypesMapper.GetStringProperty(entity.totalMemory, "totalMemory")
            } : null,
            NumCpuCores = TypesMapper.CheckFieldExists(entity, "numCpuCores") ? new NullableInt64()
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.numCpuCores, "numCpuCores")
            } : null,
            NumCpuThreads = TypesMapper.CheckFieldExists(entity, "numCpuThreads") ? new NullableInt64()
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.numCpuThreads, "numCpuThreads")
            } : null,
            EffectiveCpu = TypesMapper.CheckFieldExists(entity, "effectiveCpu") ? new NullableInt64
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.effectiveCpu, "effectiveCpu")
            }
            : null, 
            EffectiveMemory = TypesMapper.CheckFieldExists(entity, "effectiveMemory") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.effectiveMemory, "effectiveMemory")
            }
            : null, 
            NumHosts = TypesMapper.CheckFieldExists(entity, "numHosts") ? new NullableInt64
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.numHosts, "numHosts")
            }
            : null, 
            NumEffectiveHosts = TypesMapper.CheckFieldExists(entity, "numEffectiveHosts") ? new NullableInt64
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.numEffectiveHosts, "numEffectiveHosts")
            }
            : null,
            OverallStatus = TypesMapper.CheckFieldExists(entity, "overallStatus") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.overallStatus, "overallStatus")
            }
            : null,
            VmwareEsxiClusterKey = TypesMapper.CheckFieldExists(entity, "vmwareEsxiClusterKey") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.vmwareEsxiClusterKey, "vmwareEsxiClusterKey")
            }
            : null
        };
        // Any vmwareEsxiClusterKey read from the record is replaced here by a key built from the
        // cluster id. VmwareEsxiClusterId.Data is read without a null check, so the record needs
        // vmwareEsxiClusterId for this line to run.
        entityToReturn.VmwareEsxiClusterKey = new NullableString
        {
            Data = KeyMapper.BuildKey(entityToReturn.VmwareEsxiClusterId.Data, "VmwareEsxiCluster", installKey)
        };
        // The data center key is only built when a data center id was mapped. Otherwise
        // VmwareDataCenterKey is never assigned.
        if (entityToReturn.VmwareDataCenterId != null)
            entityToReturn.VmwareDataCenterKey = new NullableString
            {
                Data = KeyMapper.BuildKey(entityToReturn.VmwareDataCenterId.Data, "VmwareDataCenter", installKey)
            };
        return entityToReturn;
    }

}

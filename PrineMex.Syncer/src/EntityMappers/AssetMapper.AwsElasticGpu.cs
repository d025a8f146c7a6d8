/*
 * Builds an AwsElasticGpu protobuf message from a dynamic asset entity as one part of the partial
 * AssetMapper class. It relies on CheckFieldExists, GetStringProperty and GetDateTimeProperty from
 * the statically imported TypesMapper.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// Static class responsible for mapping dynamic entities containing asset's fields to proper protobuf class
/// </summary>
public static partial class AssetMapper
{
    /// <summary>
    /// Each of the seven fields is filled only when CheckFieldExists finds its key on the entity;
    /// otherwise that field stays null. A present key is read through a helper with its property
    /// name and wrapped in a NullableString. LastChanged differs only in reading its value through
    /// GetDateTimeProperty, and the result still goes into a NullableString's Data.
    /// </summary>
    private static AwsElasticGpu DynamicToAwsElasticGpu(dynamic entity) => new AwsElasticGpu
    {
        AwsElasticGpuId = CheckFieldExists(entity, "awsElasticGpuId")
            ? new NullableString { Data = GetStringProperty(entity.awsElasticGpuId, "awsElasticGpuId") }
            : null,
        ElasticGpuId = CheckFieldExists(entity, "elasticGpuId")
            ? new NullableString { Data = GetStringProperty(entity.elasticGpuId, "elasticGpuId") }
            : null,
        Health = CheckFieldExists(entity, "health")
            ? new NullableString { Data = GetStringProperty(entity.health, "health") }
            : null,
        State = CheckFieldExists(entity, "state")
            ? new NullableString { Data = GetStringProperty(entity.state, "state") }
            : null,
        Type = CheckFieldExists(entity, "type")
            ? new NullableString { Data = GetStringProperty(entity.type, "type") }
            : null,
        AvailabilityZone = CheckFieldExists(entity, "availabilityZone")
            ? new NullableString { Data = GetStringProperty(entity.availabilityZone, "availabilityZone") }
            : null,
        LastChanged = CheckFieldExists(entity, "lastChanged")
            ? new NullableString { Data = GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            : null
    };
}

/*
 * Converts a loosely typed dynamic record into an AwsContainer message, one field at a time. Each
 * key is first checked with TypesMapper.CheckFieldExists. Only a key that is present gets a
 * wrapper built from its converted value, so a missing key leaves that field null rather than
 * empty or defaulted.
 */
using System;
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region AWS Specific Mappers

    /// <summary>
    /// Member access on entity is bound at run time, so property names here are not checked by the
    /// compiler and must match the record's keys exactly.
    /// </summary>
    private static AwsContainer DynamicToAwsContainer(dynamic entity)
    {
        // Most keys use GetStringProperty. isDefault goes through GetDefaultProperty into a
        // NullableBool, and lastChanged goes through GetDateTimeProperty but is still placed in a
        // NullableString.
        var awsContainer = new AwsContainer
        {
            AwsContainerId = TypesMapper.CheckFieldExists(entity, "awsContainerId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsContainerId, "awsContainerId") }
                : null,
            Type = TypesMapper.CheckFieldExists(entity, "type")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") }
                : null,
            IsDefault = TypesMapper.CheckFieldExists(entity, "isDefault")
                ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isDefault, "isDefault") }
                : null,
            State = TypesMapper.CheckFieldExists(entity, "state")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") }
                : null,
            VpcId = TypesMapper.CheckFieldExists(entity, "vpcId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.vpcId, "vpcId") }
                : null,
            Region = TypesMapper.CheckFieldExists(entity, "region")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.region, "region") }
                : null,
            RegionCode = TypesMapper.CheckFieldExists(entity, "regionCode")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.regionCode, "regionCode") }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                : null,
            InstanceTenancy = TypesMapper.CheckFieldExists(entity, "instanceTenancy")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.instanceTenancy, "instanceTenancy")
                }
                : null
        };

        // A record with none of these keys yields a message whose nine wrapper fields are all
        // null.
        return awsContainer;
    }
    #endregion
}

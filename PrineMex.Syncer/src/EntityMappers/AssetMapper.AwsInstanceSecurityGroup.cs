/*
 * Converts a dynamically typed entity into a gRPC AwsInstanceSecurityGroup message, then derives
 * the security group key from the security group id and the install key, so the reference follows
 * the id instead of any key the entity supplied.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static Ralvorix.Asset.GRPC.AwsInstanceSecurityGroup DynamicToAwsInstanceSecurityGroup(dynamic entity, string installKey)
    {
        // Each field is wrapped in a NullableString only when the entity has that member; a
        // missing member leaves the field null rather than empty.
        Ralvorix.Asset.GRPC.AwsInstanceSecurityGroup result = new()
        {
            AwsInstanceSecurityGroupId = TypesMapper.CheckFieldExists(entity, "awsInstanceSecurityGroupId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsInstanceSecurityGroupId, "awsInstanceSecurityGroupId") }
                : null,
            AwsSecurityGroupId = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupId, "awsSecurityGroupId") }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                : null,
            AwsSecurityGroupKey = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupKey")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupKey, "awsSecurityGroupKey") }
                : null,
        };

        // When an id exists, the built key overwrites any awsSecurityGroupKey read above; without
        // an id, the entity's own key, or null, is kept.
        if(result.AwsSecurityGroupId != null)
        {
            result.AwsSecurityGroupKey = new NullableString
            {
                Data = KeyMapper.BuildKey(result.AwsSecurityGroupId.Data, "AwsSecurityGroup", installKey, null, null)
            };
        }

        return result;
    }
}

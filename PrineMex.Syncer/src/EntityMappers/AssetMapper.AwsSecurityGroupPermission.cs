/*
 * Converts a dynamically typed entity into an AwsSecurityGroupPermission message, copying each
 * known field only when the entity has it, then builds the record's key from its id and the
 * install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using PrineMex.Logging;
using Ralvorix.Stream.GRPC;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Security.Cryptography;
using AssetService = Ralvorix.Asset.GRPC.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// installKey is used only by KeyMapper.BuildKey to form the generated key.
    /// </summary>
    private static AwsSecurityGroupPermission DynamicToAwsSecurityGroupPermission(dynamic entity, string installKey)
    {
        var returnValue = new AwsSecurityGroupPermission();

        // A missing field yields null rather than a wrapper holding a default, so an absent value
        // stays distinct from false, zero or an empty string.
        returnValue.AwsSecurityGroupPermissionId = TypesMapper.CheckFieldExists(entity, "awsSecurityGroupPermissionId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupPermissionId, "awsSecurityGroupPermissionId") } : null;
        returnValue.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
        returnValue.IsInbound = TypesMapper.CheckFieldExists(entity, "isInbound") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isInbound, "isInbound") } : null;
        returnValue.FromPort = TypesMapper.CheckFieldExists(entity, "fromPort") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.fromPort, "fromPort") } : null;
        returnValue.ToPort = TypesMapper.CheckFieldExists(entity, "toPort") ? new NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.toPort, "toPort") } : null;
        returnValue.IpProtocol = TypesMapper.CheckFieldExists(entity, "ipProtocol") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ipProtocol, "ipProtocol") } : null;

        // Must follow the id assignment because it reads that id's Data; the literal type name is
        // passed to BuildKey along with the id and installKey.
        returnValue.AwsSecurityGroupPermissionKey = new NullableString { Data = KeyMapper.BuildKey(returnValue.AwsSecurityGroupPermissionId.Data, "AwsSecurityGroupPermission", installKey) };

        return returnValue;
    }
}

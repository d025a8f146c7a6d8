/*
 * Builds a gRPC AwsSubnetIpv6CidrBlock message from a dynamic entity by copying four named fields
 * one at a time.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    
    /// <summary>
    /// Each property is set only when the entity reports that field as present. Otherwise it stays
    /// null, so a missing field stays distinct from a present but empty one.
    /// </summary>
    private static AwsSubnetIpv6CidrBlock DynamicToAwsSubnetIpv6CidrBlock(dynamic entity)
    {
        var res = new AwsSubnetIpv6CidrBlock();
        res.AwsSubnetIpv6CidrBlockId = TypesMapper.CheckFieldExists(entity, "awsSubnetIpv6CidrBlockId")
            ? new NullableString() {Data = TypesMapper.GetStringProperty(entity, "awsSubnetIpv6CidrBlockId")}
            : null;
        // Read through the date-time getter rather than the string getter, yet still stored in a
        // NullableString's Data.
        res.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new NullableString() {Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged")}
            : null;
        res.Ipv6CidrBlock = TypesMapper.CheckFieldExists(entity, "ipv6CidrBlock")
            ? new NullableString() {Data = TypesMapper.GetStringProperty(entity, "ipv6CidrBlock")}
            : null;
        res.State = TypesMapper.CheckFieldExists(entity, "state")
            ? new NullableString() {Data = TypesMapper.GetStringProperty(entity, "state")}
            : null;
        return res;
    }
}

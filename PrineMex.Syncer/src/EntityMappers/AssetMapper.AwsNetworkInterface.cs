using Ralvorix.Asset.GRPC;
using Google.Protobuf.WellKnownTypes;
using static PrineMex.Syncer.EntityMappers.TypesMapper;
using Ralvorix.Stream.GRPC;
using Ralvorix.AsServer.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Builds a typed network-interface message from a dynamic record. Each property is set only
    /// when CheckFieldExists finds the key, so a missing key leaves that wrapper null rather than
    /// holding an empty or default value. A record with no matching keys yields a message with
    /// every field null.
    /// </summary>
    private static AwsNetworkInterface DynamicToAwsNetworkInterface(dynamic entity)
    {
        // Each key string is given twice, once to CheckFieldExists and once to the getter, and the
        // dynamic member access must match it exactly. Renaming one without the others either
        // skips the field or fails at run time on the dynamic lookup. Note that "subnetid" is
        // lower-case throughout.
        var dynObj = new AwsNetworkInterface
        {
            // Part of table and could be null
            AwsNetworkInterfaceId = TypesMapper.CheckFieldExists(entity, "awsNetworkInterfaceId") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.awsNetworkInterfaceId, "awsNetworkInterfaceId")
            } : null,
            // Part of table and could be null
            MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress")
            } : null,
            // Part of table and could be null
            PrivateDnsName = TypesMapper.CheckFieldExists(entity, "privateDnsName") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.privateDnsName, "privateDnsName")
            } : null,
            // Part of table and could be null
            PrivateIpAddress = TypesMapper.CheckFieldExists(entity, "privateIpAddress") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.privateIpAddress, "privateIpAddress")
            } : null,
            // Part of table and could be null
            OwnerId = TypesMapper.CheckFieldExists(entity, "ownerId") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.ownerId, "ownerId")
            } : null,
            // Part of table and could be null
            Subnetid = TypesMapper.CheckFieldExists(entity, "subnetid") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.subnetid, "subnetid")
            } : null,
            // Part of table and could be null
            SourceDestCheck = TypesMapper.CheckFieldExists(entity, "sourceDestCheck") ? new()
            {
                Data = TypesMapper.GetDefaultProperty(entity.sourceDestCheck, "sourceDestCheck")
            } : null,
            // Part of table and could be null
            Status = TypesMapper.CheckFieldExists(entity, "status") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.status, "status")
            } : null,
            // Part of table and could be null
            AttachTime = TypesMapper.CheckFieldExists(entity, "attachTime") ? new()
            {
                Data = TypesMapper.GetDateTimeProperty(entity.attachTime, "attachTime")
            } : null,
            // Part of table and could be null
            DeleteOnTermination = TypesMapper.CheckFieldExists(entity, "deleteOnTermination") ? new()
            {
                Data = TypesMapper.GetDefaultProperty(entity.deleteOnTermination, "deleteOnTermination")
            } : null,
            // Part of table and could be null
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new()
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
            } : null,
            // Part of table and could be null
            NetworkInterfaceId = TypesMapper.CheckFieldExists(entity, "networkInterfaceId") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.networkInterfaceId, "networkInterfaceId")
            } : null,
            // Part of table and could be null
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.description, "description")
            } : null,
            // Part of table and could be null
            InterfaceType = TypesMapper.CheckFieldExists(entity, "interfaceType") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.interfaceType, "interfaceType")
            } : null,
            // Part of table and could be null
            RequesterId = TypesMapper.CheckFieldExists(entity, "requesterId") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.requesterId, "requesterId")
            } : null,
            // Part of table and could be null
            RequesterManaged = TypesMapper.CheckFieldExists(entity, "requesterManaged") ? new()
            {
                Data = TypesMapper.GetDefaultProperty(entity.requesterManaged, "requesterManaged")
            } : null,
            // Part of table and could be null
            AvailabilityZone = TypesMapper.CheckFieldExists(entity, "availabilityZone") ? new()
            {
                Data = TypesMapper.GetStringProperty(entity.availabilityZone, "availabilityZone")
            } : null,
            // Sub classes could be null
            AwsIpAddresses = TypesMapper.CheckFieldExists(entity, "awsIpAddresses") ? new()
            {
                Data = AssetMapper.DynamicToAwsIpAddressList(entity.awsIpAddresses)
            } : null
        };
        // Nested IP addresses go through DynamicToAwsIpAddressList, so that helper decides how
        // null or empty lists are handled. This method only skips the list when the key is absent.
        return dynObj;
    }
}

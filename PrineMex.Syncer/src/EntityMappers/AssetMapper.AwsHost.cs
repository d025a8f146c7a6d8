namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds an AwsHost gRPC message from a loosely typed entity by copying each known field
        /// when the entity has it, then replacing the host key with one derived from the host id
        /// and installKey.
        /// </summary>
        private static Ralvorix.Asset.GRPC.AwsHost DynamicToAwsHost(dynamic entity, string installKey)
        {
            // Each field gets a wrapper object only when CheckFieldExists finds the field on the
            // entity, so a missing field stays null rather than becoming an empty or zero value.
            // String fields go through GetStringProperty into NullableString. Counts, capacities
            // and autoPlacement go through GetDefaultProperty into NullableInt64 or NullableBool.
            // The field name is passed along with each value. Any awsHostKey read here is
            // discarded two steps later.
            var awsHost = new Ralvorix.Asset.GRPC.AwsHost()
            {
                AwsHostId = TypesMapper.CheckFieldExists(entity, "awsHostId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.awsHostId, "awsHostId") } : null,
                HostId = TypesMapper.CheckFieldExists(entity, "hostId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.hostId, "hostId") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
                AutoPlacement = TypesMapper.CheckFieldExists(entity, "autoPlacement") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity.autoPlacement, "autoPlacement") } : null,
                AvailabilityZone = TypesMapper.CheckFieldExists(entity, "availabilityZone") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.availabilityZone, "availabilityZone") } : null,
                AvailableVCpus = TypesMapper.CheckFieldExists(entity, "availableVCpus") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.availableVCpus, "availableVCpus") } : null,
                Cores = TypesMapper.CheckFieldExists(entity, "cores") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.cores, "cores") } : null,
                InstanceType = TypesMapper.CheckFieldExists(entity, "instanceType") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.instanceType, "instanceType") } : null,
                Sockets = TypesMapper.CheckFieldExists(entity, "sockets") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.sockets, "sockets") } : null,
                TotalVCpus = TypesMapper.CheckFieldExists(entity, "totalVCpus") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.totalVCpus, "totalVCpus") } : null,
                ReleaseTime = TypesMapper.CheckFieldExists(entity, "releaseTime") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.releaseTime, "releaseTime") } : null,
                AvailableCapacity = TypesMapper.CheckFieldExists(entity, "availableCapacity") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.availableCapacity, "availableCapacity") } : null,
                TotalCapacity = TypesMapper.CheckFieldExists(entity, "totalCapacity") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.totalCapacity, "totalCapacity") } : null,
                State = TypesMapper.CheckFieldExists(entity, "state") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.state, "state") } : null,
                AwsHostKey = TypesMapper.CheckFieldExists(entity, "awsHostKey") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.awsHostKey, "awsHostKey") } : null
            };
            // The key always comes from BuildKey with the host id, the fixed type name "AwsHost"
            // and installKey, so it overwrites any awsHostKey the entity supplied. AwsHostId is
            // dereferenced here, so the entity must carry awsHostId; otherwise the wrapper is null
            // and this line throws.
            awsHost.AwsHostKey = new Ralvorix.Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(awsHost.AwsHostId.Data, "AwsHost", installKey, null, null) };
            // The returned message always has AwsHostKey set, while every other field may be null.
            return awsHost;
        }
    }
}

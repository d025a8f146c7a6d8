/*
 * Converts a dynamically typed entity into an AwsSubnet message by copying each known field only
 * when the entity has it. Each copied value is wrapped in a nullable wrapper type, so a missing
 * field is left unassigned rather than given a default. Scalars are read through TypesMapper
 * getters chosen by kind, and the IPv6 CIDR block list is handed to another AssetMapper method.
 * After the fields are copied, KeyMapper.BuildKey derives the subnet key and, when there is a
 * container id, the container key. The key steps must come last because they read ids set earlier
 * in the method.
 */
using Ralvorix.Stream.GRPC;

using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is used only for key building, where it is passed unchanged to each BuildKey
        /// call.
        /// </summary>
        private static AwsSubnet DynamicToAwsSubnet(dynamic entity, string installKey)
        {
            AwsSubnet result = new AwsSubnet();
            // Every field follows the same pattern: check presence by name, then build a wrapper
            // whose Data comes from a typed getter that also receives the field name.
            if (TypesMapper.CheckFieldExists(entity, "awsSubnetId"))
            {
                result.AwsSubnetId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.awsSubnetId, "awsSubnetId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "awsContainerId"))
            {
                result.AwsContainerId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.awsContainerId, "awsContainerId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "subnetId"))
            {
                result.SubnetId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.subnetId, "subnetId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "availabilityZone"))
            {
                result.AvailabilityZone = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.availabilityZone, "availabilityZone")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "availableIpAddressCount"))
            {
                // Counts and flags use GetDefaultProperty, and its result is assigned directly to
                // the Int64 or bool wrapper's Data.
                result.AvailableIpAddressCount = new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty(entity.availableIpAddressCount, "availableIpAddressCount")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "cidrBlock"))
            {
                result.CidrBlock = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cidrBlock, "cidrBlock")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "defaultForaz"))
            {
                result.DefaultForaz = new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.defaultForaz, "defaultForaz")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "mapPublicIpOnLaunch"))
            {
                result.MapPublicIpOnLaunch = new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.mapPublicIpOnLaunch, "mapPublicIpOnLaunch")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "state"))
            {
                result.State = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.state, "state")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                // lastChanged is read with the date-time getter, but the result goes into a string
                // wrapper.
                result.LastChanged = new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "vpcId"))
            {
                result.VpcId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.vpcId, "vpcId")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "awsSubnetIpv6CidrBlocks"))
            {
                // The nested list is converted by a separate mapper, without the field-name
                // argument the scalar getters take.
                result.AwsSubnetIpv6CidrBlocks = new NullableAwsSubnetIpv6CidrBlockList
                {
                    Data = AssetMapper.DynamicToAwsSubnetIpv6CidrBlockList(entity.awsSubnetIpv6CidrBlocks)
                };
            }
            // entityKey refers to the same object as result, so the key assignments below change
            // the returned object.
            var entityKey = result;
            var entityKey2 = new NullableString();

            // Unlike the container key, this step reads AwsSubnetId.Data without a null check, so
            // it relies on awsSubnetId having been mapped above; the last two BuildKey arguments
            // are null.
            entityKey2.Data = KeyMapper.BuildKey(entityKey.AwsSubnetId.Data, "AwsSubnet", installKey, null, null);
            entityKey.AwsSubnetKey = entityKey2;

            // The container key is set only when awsContainerId was present, so AwsContainerKey is
            // otherwise left unassigned.
            if (entityKey.AwsContainerId != null)
            {
                var entityKey3 = entityKey;
                var entityKey4 = new NullableString();

                entityKey4.Data = KeyMapper.BuildKey(entityKey.AwsContainerId.Data, "AwsContainer", installKey, null, null);
                entityKey3.AwsContainerKey = entityKey4;
            }
            return result;
        }
    }
}

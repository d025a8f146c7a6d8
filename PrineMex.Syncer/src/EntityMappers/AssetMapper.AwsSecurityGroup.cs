/*
 * Maps a dynamic entity onto an AwsSecurityGroup message, one field at a time. A field the entity
 * carries is wrapped in a NullableString, or for permissions a
 * NullableAwsSecurityGroupPermissionList, and a field it lacks stays null, so absent and
 * present-but-empty values stay distinct. After the copy, the group key is rebuilt from the group
 * id and installKey, and the container key is rebuilt from the container id when there is one,
 * replacing any keys read from the entity.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey feeds both the key building at the end and the nested permission mapping, so
        /// every key produced for one entity shares the same install scope.
        /// </summary>
        private static AwsSecurityGroup DynamicToAwsSecurityGroup(dynamic entity, string installKey)
        {
            var mapping = new AwsSecurityGroup() { };
            // The same check-then-wrap pattern repeats for every field; null! only silences the
            // nullable warning, and the property really is left null when the field is missing.
            if (!TypesMapper.CheckFieldExists(entity, "awsSecurityGroupId"))
            {
                mapping.AwsSecurityGroupId = null!;
            }
            else
            {
                mapping.AwsSecurityGroupId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupId, "awsSecurityGroupId")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "awsContainerId"))
            {
                mapping.AwsContainerId = null!;
            }
            else
            {
                mapping.AwsContainerId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.awsContainerId, "awsContainerId")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "groupId"))
            {
                mapping.GroupId = null!;
            }
            else
            {
                mapping.GroupId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.groupId, "groupId")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "name"))
            {
                mapping.Name = null!;
            }
            else
            {
                mapping.Name = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                mapping.LastChanged = null!;
            }
            else
            {
                // The timestamp is read through the date-time helper but stored in a
                // NullableString, so its value is carried as a string.
                mapping.LastChanged = new NullableString()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "ownerId"))
            {
                mapping.OwnerId = null!;
            }
            else
            {
                mapping.OwnerId = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.ownerId, "ownerId")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "description"))
            {
                mapping.Description = null!;
            }
            else
            {
                mapping.Description = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.description, "description")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "awsSecurityGroupKey"))
            {
                // Whatever lands here is always overwritten by the rebuilt key below.
                mapping.AwsSecurityGroupKey = null!;
            }
            else
            {
                mapping.AwsSecurityGroupKey = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.awsSecurityGroupKey, "awsSecurityGroupKey")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "awsContainerKey"))
            {
                mapping.AwsContainerKey = null!;
            }
            else
            {
                mapping.AwsContainerKey = new NullableString()
                {
                    Data = TypesMapper.GetStringProperty(entity.awsContainerKey, "awsContainerKey")
                };
            }
            if (!TypesMapper.CheckFieldExists(entity, "awsSecurityGroupPermissions"))
            {
                mapping.AwsSecurityGroupPermissions = null!;
            }
            else
            {
                // Permissions are converted by the list mapper, which receives the same
                // installKey.
                mapping.AwsSecurityGroupPermissions = new NullableAwsSecurityGroupPermissionList()
                {
                    Data = DynamicToAwsSecurityGroupPermissionList(entity.awsSecurityGroupPermissions, installKey)
                };
            }
            // Precondition: the entity must carry awsSecurityGroupId, because
            // AwsSecurityGroupId.Data is read here without a null check. The group key is derived
            // from that id, the "AwsSecurityGroup" label and installKey.
            mapping.AwsSecurityGroupKey = new NullableString { Data = KeyMapper.BuildKey(mapping.AwsSecurityGroupId.Data, "AwsSecurityGroup", installKey, null, null) };
            // If awsContainerId was absent, this is skipped, and AwsContainerKey keeps the value
            // read from the entity, or null if that field was missing too.
            if (mapping.AwsContainerId != null)
                mapping.AwsContainerKey = new NullableString { Data = KeyMapper.BuildKey(mapping.AwsContainerId.Data, "AwsContainer", installKey, null, null) };
            return mapping;
        }
    }
}

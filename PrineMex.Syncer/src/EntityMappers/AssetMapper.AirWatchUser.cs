/*
 * Turns one dynamic entity into an AirWatchUser gRPC message for a given install. Each camelCase
 * field found on the entity is read through TypesMapper and wrapped in a Nullable wrapper, and any
 * field the entity lacks is left null. Once the message is built, the user key, and the
 * organization group key when a group id is present, are rebuilt with KeyMapper from the ids and
 * the install key. These rebuilt keys replace whatever key values the entity carried.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        #region ToEntity
        #region Dynamic methods

        /// <summary>
        /// The entity must carry airWatchUserId. The user key step reads AirWatchUserId.Data
        /// without a null check, so if that field is missing the method throws instead of returning
        /// a partial message. installKey is passed unchanged into every KeyMapper.BuildKey call, so
        /// the same id under different installs gives different keys.
        /// </summary>
        private static AirWatchUser DynamicToAirWatchUser(dynamic entity, string installKey)
        {
            // Every property follows one pattern: CheckFieldExists gates the read, and a missing
            // field leaves the property null rather than an empty wrapper. Most values go through
            // GetStringProperty. DeviceStagingEnabled and EnrolledDevicesCount use
            // GetDefaultProperty with a cast to bool or long, and that cast is resolved at
            // runtime, so a value that cannot convert throws. LastChanged goes through
            // GetDateTimeProperty but is still stored in a NullableString. The copied
            // AirWatchUserKey is always overwritten below, and AirWatchOrganizationGroupKey is
            // overwritten whenever a group id exists.
            var grpc = new AirWatchUser
            {
                AirWatchUserId = TypesMapper.CheckFieldExists(entity, "airWatchUserId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.airWatchUserId, "airWatchUserId")} : null,
                AirWatchOrganizationGroupId = TypesMapper.CheckFieldExists(entity, "airWatchOrganizationGroupId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.airWatchOrganizationGroupId, "airWatchOrganizationGroupId")} : null,
                UserName = TypesMapper.CheckFieldExists(entity, "userName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.userName, "userName")} : null,
                FirstName = TypesMapper.CheckFieldExists(entity, "firstName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.firstName, "firstName")} : null,
                LastName = TypesMapper.CheckFieldExists(entity, "lastName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.lastName, "lastName")} : null,
                Status = TypesMapper.CheckFieldExists(entity, "status") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.status, "status")} : null,
                Email = TypesMapper.CheckFieldExists(entity, "email") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.email, "email")} : null,
                SecurityType = TypesMapper.CheckFieldExists(entity, "securityType") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.securityType, "securityType")} : null,
                ContactNumber = TypesMapper.CheckFieldExists(entity, "contactNumber") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.contactNumber, "contactNumber")} : null,
                MobileNumber = TypesMapper.CheckFieldExists(entity, "mobileNumber") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.mobileNumber, "mobileNumber")} : null,
                EmailUserName = TypesMapper.CheckFieldExists(entity, "emailUserName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.emailUserName, "emailUserName")} : null,
                Group = TypesMapper.CheckFieldExists(entity, "group") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.group, "group")} : null,
                CustomAttribute1 = TypesMapper.CheckFieldExists(entity, "customAttribute1") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.customAttribute1, "customAttribute1")} : null,
                CustomAttribute2 = TypesMapper.CheckFieldExists(entity, "customAttribute2") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.customAttribute2, "customAttribute2")} : null,
                CustomAttribute3 = TypesMapper.CheckFieldExists(entity, "customAttribute3") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.customAttribute3, "customAttribute3")} : null,
                CustomAttribute4 = TypesMapper.CheckFieldExists(entity, "customAttribute4") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.customAttribute4, "customAttribute4")} : null,
                CustomAttribute5 = TypesMapper.CheckFieldExists(entity, "customAttribute5") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.customAttribute5, "customAttribute5")} : null,
                ExternalId = TypesMapper.CheckFieldExists(entity, "externalId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.externalId, "externalId")} : null,
                StagingMode = TypesMapper.CheckFieldExists(entity, "stagingMode") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.stagingMode, "stagingMode")} : null,
                DeviceStagingEnabled = TypesMapper.CheckFieldExists(entity, "deviceStagingEnabled") ? new NullableBool() { Data = (bool)TypesMapper.GetDefaultProperty(entity.deviceStagingEnabled, "deviceStagingEnabled")} : null,
                Uuid = TypesMapper.CheckFieldExists(entity, "uuid") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid")} : null,
                MessageType = TypesMapper.CheckFieldExists(entity, "messageType") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.messageType, "messageType")} : null,
                EnrolledDevicesCount = TypesMapper.CheckFieldExists(entity, "enrolledDevicesCount") ? new NullableInt64() { Data = (long)TypesMapper.GetDefaultProperty(entity.enrolledDevicesCount, "enrolledDevicesCount")} : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")} : null,
                AirWatchUserKey = TypesMapper.CheckFieldExists(entity, "airWatchUserKey") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.airWatchUserKey, "airWatchUserKey")} : null,
                AirWatchOrganizationGroupKey = TypesMapper.CheckFieldExists(entity, "airWatchOrganizationGroupKey") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.airWatchOrganizationGroupKey, "airWatchOrganizationGroupKey")} : null,

            };

            //Key Builders
            grpc.AirWatchUserKey = new NullableString() { Data = KeyMapper.BuildKey(grpc.AirWatchUserId.Data, "AirWatchUser", installKey) };
            // The group key is rebuilt only when the group id was present. For example, an entity
            // with airWatchOrganizationGroupKey but no airWatchOrganizationGroupId keeps the
            // copied key value exactly as it arrived. When neither field is present, the key stays
            // null.
            if (grpc.AirWatchOrganizationGroupId is not null)
                grpc.AirWatchOrganizationGroupKey = new NullableString() { Data = KeyMapper.BuildKey(grpc.AirWatchOrganizationGroupId.Data, "AirWatchOrganizationGroup", installKey) };


            // Fields the entity lacked are still null here, so a consumer of the message can treat
            // a null wrapper as "not supplied". An empty wrapper is a different case: it means the
            // source did supply the field.
            return grpc;
        }

        #endregion
        #endregion
    }
}

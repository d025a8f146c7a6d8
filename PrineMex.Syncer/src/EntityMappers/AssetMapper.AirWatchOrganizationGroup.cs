/*
 * Converts a dynamically typed source record into the gRPC AirWatchOrganizationGroup message for
 * the AssetMapper partial class. Each known field is looked up by its camelCase name. Fields that
 * exist are read as strings through TypesMapper and wrapped in NullableString, while absent fields
 * stay null, so a receiver can tell a missing value from an empty one. After the fields are
 * copied, the group key is rebuilt from the group id, the entity type name and the install key via
 * KeyMapper, so the returned message carries a key derived for that install.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is used only to build the key. The entity must expose properties under the
        /// exact names checked below, because dynamic member access is resolved at run time.
        /// </summary>
        private static AirWatchOrganizationGroup DynamicToAirWatchOrganizationGroup(dynamic entity, string installKey)
        {
            // Every field is carried as a string. A field that exists yields a NullableString
            // whatever its value, and only a field that does not exist yields null.
            var airWatchOrganizationGroup = new AirWatchOrganizationGroup
            {
                AirWatchOrganizationGroupId = TypesMapper.CheckFieldExists(entity, "airWatchOrganizationGroupId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.airWatchOrganizationGroupId, "airWatchOrganizationGroupId") }
                    : null,
                Name = TypesMapper.CheckFieldExists(entity, "name")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                    : null,
                OrganizationGroupId = TypesMapper.CheckFieldExists(entity, "organizationGroupId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.organizationGroupId, "organizationGroupId") }
                    : null,
                LocationGroupType = TypesMapper.CheckFieldExists(entity, "locationGroupType")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.locationGroupType, "locationGroupType") }
                    : null,
                Country = TypesMapper.CheckFieldExists(entity, "country")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.country, "country") }
                    : null,
                Locale = TypesMapper.CheckFieldExists(entity, "locale")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.locale, "locale") }
                    : null,
                CreatedOn = TypesMapper.CheckFieldExists(entity, "createdOn")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.createdOn, "createdOn") }
                    : null,
                Users = TypesMapper.CheckFieldExists(entity, "users")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.users, "users") }
                    : null,
                Admins = TypesMapper.CheckFieldExists(entity, "admins")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.admins, "admins") }
                    : null,
                Devices = TypesMapper.CheckFieldExists(entity, "devices")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.devices, "devices") }
                    : null,
                LgLevel = TypesMapper.CheckFieldExists(entity, "lgLevel")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lgLevel, "lgLevel") }
                    : null,
                Uuid = TypesMapper.CheckFieldExists(entity, "uuid")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid") }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null,
                AirWatchOrganizationGroupKey = TypesMapper.CheckFieldExists(entity, "airWatchOrganizationGroupKey")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.airWatchOrganizationGroupKey, "airWatchOrganizationGroupKey") }
                    : null
            };
            // This replaces any key copied from the entity above. The id must be present: if
            // airWatchOrganizationGroupId was missing, the property is null and reading .Data
            // throws a NullReferenceException.
            airWatchOrganizationGroup.AirWatchOrganizationGroupKey = new NullableString { Data = KeyMapper.BuildKey(airWatchOrganizationGroup.AirWatchOrganizationGroupId.Data, "AirWatchOrganizationGroup", installKey) };
            return airWatchOrganizationGroup;
        }
    }
}

/*
 * Converts a dynamic entity into a CitrixPhysicalBlockDevice message for one installation. Each
 * field is copied only when the entity carries it, and the value is wrapped in a nullable wrapper
 * so absent fields stay unset instead of taking a default. After the fields are read, keys are
 * derived by passing the mapped identifiers, a type name and the install key to
 * KeyMapper.BuildKey.
 */
#region Using Directives


using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

#endregion

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// AssetMapper
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// Fields are checked and copied one at a time, and the key steps at the end read
        /// identifier values set here, so they must run after the mapping.
        /// </summary>
        static CitrixPhysicalBlockDevice DynamicToDeprecatedCitrixPhysicalBlockDevice(dynamic entity, string installKey)
        {
            // Map the field
            var item = new CitrixPhysicalBlockDevice();

            if (TypesMapper.CheckFieldExists(entity, "citrixPhysicalBlockDeviceId"))
            {
                item.CitrixPhysicalBlockDeviceId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.citrixPhysicalBlockDeviceId, "citrixPhysicalBlockDeviceId")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "currentlyAttached"))
            {
                // Unlike the string fields, this value is read through GetDefaultProperty and
                // stored in a NullableBool.
                item.CurrentlyAttached = new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached")
                };
            }

            if (TypesMapper.CheckFieldExists(entity, "location"))
            {
                item.Location = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.location, "location")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "userName"))
            {
                item.UserName = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.userName, "userName")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "type"))
            {
                item.Type = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.type, "type")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "version"))
            {
                item.Version = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.version, "version")
                };
            }
            if (TypesMapper.CheckFieldExists(entity, "citrixStorageId"))
            {
                item.CitrixStorageId = new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.citrixStorageId, "citrixStorageId")
                };
            }
            var result = item;

            // The device key is made by passing the mapped device id, the
            // CitrixPhysicalBlockDevice type name and installKey to KeyMapper.BuildKey.
            result.CitrixPhysicalBlockDeviceKey = new NullableString { Data = KeyMapper.BuildKey(result.CitrixPhysicalBlockDeviceId.Data, nameof(CitrixPhysicalBlockDevice), installKey) };

            // CitrixStorageId stays null when the entity has no citrixStorageId field, and in that
            // case no storage key is set.
            if (result.CitrixStorageId != null)
            {
                result.CitrixStorageKey = new NullableString { Data = KeyMapper.BuildKey(result.CitrixStorageId.Data, nameof(CitrixStorage), installKey) };
            }

            return result;
        }
    }
}

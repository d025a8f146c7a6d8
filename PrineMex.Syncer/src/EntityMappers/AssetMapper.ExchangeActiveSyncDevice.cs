/*
 * Turns one loosely typed device record into an ExchangeActiveSyncDevice message, then gives it
 * key fields built from its own id and its server id. Every field is copied in the same way: if
 * the record has the field, its value is wrapped in a nullable holder, and if not, the message
 * field stays null. This keeps "field absent" apart from "field present with some value". The keys
 * are built only after the object initializer has run, because they read the id wrappers it sets.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access such as entity.deviceId, and the TypesMapper
        /// calls that take it, are bound at run time. A misspelled field name here is not a compile
        /// error. The installKey is not read while copying the fields and is only passed on to
        /// KeyMapper.BuildKey.
        /// </summary>
        private static ExchangeActiveSyncDevice DynamicToExchangeActiveSyncDevice(dynamic entity, string installKey)
        {
            // In each entry, CheckFieldExists is tested before the member is read, so an absent
            // field gives a null wrapper and not a property access on a missing member. Every
            // field is read as a string except NumberOfFoldersSynced.
            var exchangeActiveSyncDevice = new ExchangeActiveSyncDevice()
            {
                ExchangeActiveSyncDeviceId = TypesMapper.CheckFieldExists(entity, "exchangeActiveSyncDeviceId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeActiveSyncDeviceId, "exchangeActiveSyncDeviceId") } : null,
                ServerId = TypesMapper.CheckFieldExists(entity, "serverId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.serverId, "serverId") } : null,
                ClientType = TypesMapper.CheckFieldExists(entity, "clientType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.clientType, "clientType") } : null,
                DeviceAccessControlRule = TypesMapper.CheckFieldExists(entity, "deviceAccessControlRule") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceAccessControlRule, "deviceAccessControlRule") } : null,
                DeviceAccessState = TypesMapper.CheckFieldExists(entity, "deviceAccessState") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceAccessState, "deviceAccessState") } : null,
                DeviceAccessStateReason = TypesMapper.CheckFieldExists(entity, "deviceAccessStateReason") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceAccessStateReason, "deviceAccessStateReason") } : null,
                DeviceActiveSyncVersion = TypesMapper.CheckFieldExists(entity, "deviceActiveSyncVersion") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceActiveSyncVersion, "deviceActiveSyncVersion") } : null,
                DeviceFriendlyName = TypesMapper.CheckFieldExists(entity, "deviceFriendlyName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceFriendlyName, "deviceFriendlyName") } : null,
                DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") } : null,
                DeviceModel = TypesMapper.CheckFieldExists(entity, "deviceModel") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceModel, "deviceModel") } : null,
                DeviceOs = TypesMapper.CheckFieldExists(entity, "deviceOs") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceOs, "deviceOs") } : null,
                DevicePolicyApplicationStatus = TypesMapper.CheckFieldExists(entity, "devicePolicyApplicationStatus") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.devicePolicyApplicationStatus, "devicePolicyApplicationStatus") } : null,
                DeviceType = TypesMapper.CheckFieldExists(entity, "deviceType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceType, "deviceType") } : null,
                DeviceUserAgent = TypesMapper.CheckFieldExists(entity, "deviceUserAgent") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceUserAgent, "deviceUserAgent") } : null,
                DeviceWipeRequestTime = TypesMapper.CheckFieldExists(entity, "deviceWipeRequestTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceWipeRequestTime, "deviceWipeRequestTime") } : null,
                DeviceWipeSentTime = TypesMapper.CheckFieldExists(entity, "deviceWipeSentTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceWipeSentTime, "deviceWipeSentTime") } : null,
                DeviceWipeAckTime = TypesMapper.CheckFieldExists(entity, "deviceWipeAckTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceWipeAckTime, "deviceWipeAckTime") } : null,
                FirstSyncTime = TypesMapper.CheckFieldExists(entity, "firstSyncTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.firstSyncTime, "firstSyncTime") } : null,
                Guid = TypesMapper.CheckFieldExists(entity, "guid") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.guid, "guid") } : null,
                Identity = TypesMapper.CheckFieldExists(entity, "identity") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.identity, "identity") } : null,
                LastPolicyUpdateTime = TypesMapper.CheckFieldExists(entity, "lastPolicyUpdateTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastPolicyUpdateTime, "lastPolicyUpdateTime") } : null,
                LastSyncAttemptTime = TypesMapper.CheckFieldExists(entity, "lastSyncAttemptTime") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastSyncAttemptTime, "lastSyncAttemptTime") } : null,
                LastSuccessSync = TypesMapper.CheckFieldExists(entity, "lastSuccessSync") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastSuccessSync, "lastSuccessSync") } : null,
                LastDeviceWipeRequestor = TypesMapper.CheckFieldExists(entity, "lastDeviceWipeRequestor") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastDeviceWipeRequestor, "lastDeviceWipeRequestor") } : null,
                Mailbox = TypesMapper.CheckFieldExists(entity, "mailbox") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mailbox, "mailbox") } : null,
                DeviceImei = TypesMapper.CheckFieldExists(entity, "deviceImei") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceImei, "deviceImei") } : null,
                DeviceOSLanguage = TypesMapper.CheckFieldExists(entity, "deviceOSLanguage") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceOSLanguage, "deviceOSLanguage") } : null,
                DevicePhoneNumber = TypesMapper.CheckFieldExists(entity, "devicePhoneNumber") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.devicePhoneNumber, "devicePhoneNumber") } : null,
                DeviceMobileOperator = TypesMapper.CheckFieldExists(entity, "deviceMobileOperator") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.deviceMobileOperator, "deviceMobileOperator") } : null,
                NumberOfFoldersSynced = TypesMapper.CheckFieldExists(entity, "numberOfFoldersSynced") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.numberOfFoldersSynced, "numberOfFoldersSynced") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null
            };

            // The test is on the wrapper, not on its Data. A record that has
            // exchangeActiveSyncDeviceId still gets a key, whatever GetStringProperty returned for
            // it. A record without that field gets no key, and ExchangeActiveSyncDeviceKey is left
            // unset.
            if (exchangeActiveSyncDevice.ExchangeActiveSyncDeviceId != null)
            {
                // The key combines three inputs: the raw id, the type tag
                // "ExchangeActiveSyncDevice" and the installKey. The same id under a different tag
                // or installKey is passed to BuildKey as a different set of inputs.
                exchangeActiveSyncDevice.ExchangeActiveSyncDeviceKey = new NullableString { Data = KeyMapper.BuildKey(exchangeActiveSyncDevice.ExchangeActiveSyncDeviceId.Data, "ExchangeActiveSyncDevice", installKey) };
            }

            // This has the same shape as the device key above. It runs only when serverId was
            // present in the record, so a device with no server field carries no ServerKey.
            if (exchangeActiveSyncDevice.ServerId != null)
            {
                // The id is the server's, and the type tag is "ExchangeServer" rather than this
                // record's own tag. This key therefore comes from the server id and that tag
                // together with the installKey, and not from the device's identity.
                exchangeActiveSyncDevice.ServerKey = new NullableString { Data = KeyMapper.BuildKey(exchangeActiveSyncDevice.ServerId.Data, "ExchangeServer", installKey) };
            }

            // Either key field may still be unset here, depending on which ids the record had.
            // Every other field is either a wrapper or null, depending on whether the record had
            // it. NumberOfFoldersSynced is converted with a cast that is bound at run time,
            // because its value comes from a dynamic call. A numeric value such as 12 stored as an
            // int becomes 12L, while a value the binder cannot convert to long throws before this
            // method returns.
            return exchangeActiveSyncDevice;
        }
    }
}

/*
 * Converts a dynamically typed source record into an O365ActiveSyncDevice message as one part of
 * the partial AssetMapper class. Each expected camelCase field is probed with
 * TypesMapper.CheckFieldExists, read through TypesMapper.GetStringProperty or GetDefaultProperty,
 * and wrapped in a NullableString or NullableInt64, while fields the record lacks are set to null.
 * After every field is copied, KeyMapper.BuildKey turns the device id and, when present, the
 * organization id into key strings built with the caller's installKey. The field copies must run
 * before the key step, because both keys are built from the wrappers those copies fill.
 */
using Ralvorix.Asset.GRPC;
using Google.Protobuf;
using PrineMex.Syncer.EntityMappers;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Returns a new O365ActiveSyncDevice whose fields mirror whichever expected properties entity
    /// has, and uses installKey only in the two BuildKey calls at the end. Because entity is
    /// dynamic, every TypesMapper call and member access below is bound at run time, so a type
    /// mismatch in any of the casts shows up as a runtime binder exception while this method runs
    /// rather than as a compile error.
    /// </summary>
    private static O365ActiveSyncDevice DynamicToO365ActiveSyncDevice(dynamic entity, string installKey)
    {
        // All fields are set on this one instance, which is later referred to as key and returned.
        var result = new O365ActiveSyncDevice();
        
        // O365ActiveSyncDeviceId - non-key field
        if (TypesMapper.CheckFieldExists(entity, "o365ActiveSyncDeviceId"))
        {
            // Wrapping the string instead of assigning it directly lets a present field, even one
            // whose value is empty, be told apart from a missing field, which gets no wrapper at
            // all.
            var o365ActiveSyncDeviceIdValue = new NullableString();
            // entity.o365ActiveSyncDeviceId is read only inside this branch, after the existence
            // check, so the dynamic member access is not attempted for a record that lacks the
            // field; the string cast converts the runtime-typed return value.
            o365ActiveSyncDeviceIdValue.Data = (string)TypesMapper.GetStringProperty(entity.o365ActiveSyncDeviceId, "o365ActiveSyncDeviceId");
            result.O365ActiveSyncDeviceId = o365ActiveSyncDeviceIdValue;
        }
        else
        {
            // The device key step at the end reads O365ActiveSyncDeviceId.Data without a null
            // check, so that step relies on this field having been found in the record.
            result.O365ActiveSyncDeviceId = null;
        }
        
        // OrganizationId - non-key field
        if (TypesMapper.CheckFieldExists(entity, "organizationId"))
        {
            var organizationIdValue = new NullableString();
            // This wrapper is read again at the end to build OrganizationKey, so it feeds both the
            // plain id and the derived reference key.
            organizationIdValue.Data = (string)TypesMapper.GetStringProperty(entity.organizationId, "organizationId");
            result.OrganizationId = organizationIdValue;
        }
        else
        {
            // When organizationId is absent this stays null, and that null is what makes the
            // OrganizationKey step skip.
            result.OrganizationId = null;
        }
        
        // ClientType - non-key field
        if (TypesMapper.CheckFieldExists(entity, "clientType"))
        {
            var clientTypeValue = new NullableString();
            // Every string field repeats the same probe, read, cast and wrap steps, and in each
            // one the camelCase name appears three times, in CheckFieldExists, as the dynamic
            // member and as the second argument to GetStringProperty; all three are identical for
            // every field, so edit them together.
            clientTypeValue.Data = (string)TypesMapper.GetStringProperty(entity.clientType, "clientType");
            result.ClientType = clientTypeValue;
        }
        else
        {
            result.ClientType = null;
        }
        
        // DeviceAccessControlRule - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceAccessControlRule"))
        {
            var deviceAccessControlRuleValue = new NullableString();
            deviceAccessControlRuleValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceAccessControlRule, "deviceAccessControlRule");
            result.DeviceAccessControlRule = deviceAccessControlRuleValue;
        }
        else
        {
            result.DeviceAccessControlRule = null;
        }
        
        // DeviceAccessState - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceAccessState"))
        {
            var deviceAccessStateValue = new NullableString();
            deviceAccessStateValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceAccessState, "deviceAccessState");
            result.DeviceAccessState = deviceAccessStateValue;
        }
        else
        {
            result.DeviceAccessState = null;
        }
        
        // DeviceAccessStateReason - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceAccessStateReason"))
        {
            var deviceAccessStateReasonValue = new NullableString();
            deviceAccessStateReasonValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceAccessStateReason, "deviceAccessStateReason");
            result.DeviceAccessStateReason = deviceAccessStateReasonValue;
        }
        else
        {
            result.DeviceAccessStateReason = null;
        }
        
        // DeviceActiveSyncVersion - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceActiveSyncVersion"))
        {
            var deviceActiveSyncVersionValue = new NullableString();
            deviceActiveSyncVersionValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceActiveSyncVersion, "deviceActiveSyncVersion");
            result.DeviceActiveSyncVersion = deviceActiveSyncVersionValue;
        }
        else
        {
            result.DeviceActiveSyncVersion = null;
        }
        
        // DeviceFriendlyName - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceFriendlyName"))
        {
            var deviceFriendlyNameValue = new NullableString();
            deviceFriendlyNameValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceFriendlyName, "deviceFriendlyName");
            result.DeviceFriendlyName = deviceFriendlyNameValue;
        }
        else
        {
            result.DeviceFriendlyName = null;
        }
        
        // DeviceId - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceId"))
        {
            var deviceIdValue = new NullableString();
            deviceIdValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceId, "deviceId");
            result.DeviceId = deviceIdValue;
        }
        else
        {
            result.DeviceId = null;
        }
        
        // DeviceModel - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceModel"))
        {
            var deviceModelValue = new NullableString();
            deviceModelValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceModel, "deviceModel");
            result.DeviceModel = deviceModelValue;
        }
        else
        {
            result.DeviceModel = null;
        }
        
        // DeviceOs - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceOs"))
        {
            var deviceOsValue = new NullableString();
            deviceOsValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceOs, "deviceOs");
            result.DeviceOs = deviceOsValue;
        }
        else
        {
            result.DeviceOs = null;
        }
        
        // DevicePolicyApplicationStatus - non-key field
        if (TypesMapper.CheckFieldExists(entity, "devicePolicyApplicationStatus"))
        {
            var devicePolicyApplicationStatusValue = new NullableString();
            devicePolicyApplicationStatusValue.Data = (string)TypesMapper.GetStringProperty(entity.devicePolicyApplicationStatus, "devicePolicyApplicationStatus");
            result.DevicePolicyApplicationStatus = devicePolicyApplicationStatusValue;
        }
        else
        {
            result.DevicePolicyApplicationStatus = null;
        }
        
        // DeviceType - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceType"))
        {
            var deviceTypeValue = new NullableString();
            deviceTypeValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceType, "deviceType");
            result.DeviceType = deviceTypeValue;
        }
        else
        {
            result.DeviceType = null;
        }
        
        // DeviceUserAgent - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceUserAgent"))
        {
            var deviceUserAgentValue = new NullableString();
            deviceUserAgentValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceUserAgent, "deviceUserAgent");
            result.DeviceUserAgent = deviceUserAgentValue;
        }
        else
        {
            result.DeviceUserAgent = null;
        }
        
        // DeviceWipeRequestTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceWipeRequestTime"))
        {
            var deviceWipeRequestTimeValue = new NullableString();
            // Time values such as this one are carried as strings, and no date parsing happens in
            // this method, so their text form is whatever GetStringProperty returns.
            deviceWipeRequestTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceWipeRequestTime, "deviceWipeRequestTime");
            result.DeviceWipeRequestTime = deviceWipeRequestTimeValue;
        }
        else
        {
            result.DeviceWipeRequestTime = null;
        }
        
        // DeviceWipeSentTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceWipeSentTime"))
        {
            var deviceWipeSentTimeValue = new NullableString();
            deviceWipeSentTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceWipeSentTime, "deviceWipeSentTime");
            result.DeviceWipeSentTime = deviceWipeSentTimeValue;
        }
        else
        {
            result.DeviceWipeSentTime = null;
        }
        
        // DeviceWipeAckTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceWipeAckTime"))
        {
            var deviceWipeAckTimeValue = new NullableString();
            deviceWipeAckTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceWipeAckTime, "deviceWipeAckTime");
            result.DeviceWipeAckTime = deviceWipeAckTimeValue;
        }
        else
        {
            result.DeviceWipeAckTime = null;
        }
        
        // FirstSyncTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "firstSyncTime"))
        {
            var firstSyncTimeValue = new NullableString();
            firstSyncTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.firstSyncTime, "firstSyncTime");
            result.FirstSyncTime = firstSyncTimeValue;
        }
        else
        {
            result.FirstSyncTime = null;
        }
        
        // Guid - non-key field
        if (TypesMapper.CheckFieldExists(entity, "guid"))
        {
            var guidValue = new NullableString();
            // Guid is also held as a string rather than a System.Guid, and it is separate from
            // O365ActiveSyncDeviceId, which alone feeds the device key.
            guidValue.Data = (string)TypesMapper.GetStringProperty(entity.guid, "guid");
            result.Guid = guidValue;
        }
        else
        {
            result.Guid = null;
        }
        
        // Identity - non-key field
        if (TypesMapper.CheckFieldExists(entity, "identity"))
        {
            var identityValue = new NullableString();
            identityValue.Data = (string)TypesMapper.GetStringProperty(entity.identity, "identity");
            result.Identity = identityValue;
        }
        else
        {
            result.Identity = null;
        }
        
        // LastPolicyUpdateTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "lastPolicyUpdateTime"))
        {
            var lastPolicyUpdateTimeValue = new NullableString();
            lastPolicyUpdateTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.lastPolicyUpdateTime, "lastPolicyUpdateTime");
            result.LastPolicyUpdateTime = lastPolicyUpdateTimeValue;
        }
        else
        {
            result.LastPolicyUpdateTime = null;
        }
        
        // LastSyncAttemptTime - non-key field
        if (TypesMapper.CheckFieldExists(entity, "lastSyncAttemptTime"))
        {
            var lastSyncAttemptTimeValue = new NullableString();
            lastSyncAttemptTimeValue.Data = (string)TypesMapper.GetStringProperty(entity.lastSyncAttemptTime, "lastSyncAttemptTime");
            result.LastSyncAttemptTime = lastSyncAttemptTimeValue;
        }
        else
        {
            result.LastSyncAttemptTime = null;
        }
        
        // LastSuccessSync - non-key field
        if (TypesMapper.CheckFieldExists(entity, "lastSuccessSync"))
        {
            var lastSuccessSyncValue = new NullableString();
            lastSuccessSyncValue.Data = (string)TypesMapper.GetStringProperty(entity.lastSuccessSync, "lastSuccessSync");
            result.LastSuccessSync = lastSuccessSyncValue;
        }
        else
        {
            result.LastSuccessSync = null;
        }
        
        // LastDeviceWipeRequestor - non-key field
        if (TypesMapper.CheckFieldExists(entity, "lastDeviceWipeRequestor"))
        {
            var lastDeviceWipeRequestorValue = new NullableString();
            lastDeviceWipeRequestorValue.Data = (string)TypesMapper.GetStringProperty(entity.lastDeviceWipeRequestor, "lastDeviceWipeRequestor");
            result.LastDeviceWipeRequestor = lastDeviceWipeRequestorValue;
        }
        else
        {
            result.LastDeviceWipeRequestor = null;
        }
        
        // Mailbox - non-key field
        if (TypesMapper.CheckFieldExists(entity, "mailbox"))
        {
            var mailboxValue = new NullableString();
            mailboxValue.Data = (string)TypesMapper.GetStringProperty(entity.mailbox, "mailbox");
            result.Mailbox = mailboxValue;
        }
        else
        {
            result.Mailbox = null;
        }
        
        // DeviceImei - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceImei"))
        {
            var deviceImeiValue = new NullableString();
            deviceImeiValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceImei, "deviceImei");
            result.DeviceImei = deviceImeiValue;
        }
        else
        {
            result.DeviceImei = null;
        }
        
        // DeviceOSLanguage - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceOSLanguage"))
        {
            var deviceOSLanguageValue = new NullableString();
            deviceOSLanguageValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceOSLanguage, "deviceOSLanguage");
            result.DeviceOSLanguage = deviceOSLanguageValue;
        }
        else
        {
            result.DeviceOSLanguage = null;
        }
        
        // DevicePhoneNumber - non-key field
        if (TypesMapper.CheckFieldExists(entity, "devicePhoneNumber"))
        {
            var devicePhoneNumberValue = new NullableString();
            devicePhoneNumberValue.Data = (string)TypesMapper.GetStringProperty(entity.devicePhoneNumber, "devicePhoneNumber");
            result.DevicePhoneNumber = devicePhoneNumberValue;
        }
        else
        {
            result.DevicePhoneNumber = null;
        }
        
        // DeviceMobileOperator - non-key field
        if (TypesMapper.CheckFieldExists(entity, "deviceMobileOperator"))
        {
            var deviceMobileOperatorValue = new NullableString();
            deviceMobileOperatorValue.Data = (string)TypesMapper.GetStringProperty(entity.deviceMobileOperator, "deviceMobileOperator");
            result.DeviceMobileOperator = deviceMobileOperatorValue;
        }
        else
        {
            result.DeviceMobileOperator = null;
        }
        
        // NumberOfFoldersSynced - non-key field
        if (TypesMapper.CheckFieldExists(entity, "numberOfFoldersSynced"))
        {
            // NumberOfFoldersSynced is the only numeric field in this method, so it uses
            // NullableInt64 and GetDefaultProperty instead of the string wrapper and string
            // helper.
            var numberOfFoldersSyncedValue = new NullableInt64();
            // The (long) cast applies to a dynamically typed result and is resolved at run time; a
            // boxed long 12 gives Data = 12, while a value with no conversion to long, such as a
            // string, throws here.
            numberOfFoldersSyncedValue.Data = (long)TypesMapper.GetDefaultProperty(entity.numberOfFoldersSynced, "numberOfFoldersSynced");
            result.NumberOfFoldersSynced = numberOfFoldersSyncedValue;
        }
        else
        {
            // Absence leaves the count null rather than zero, so a missing count and a reported
            // count of 0 stay distinct in the message.
            result.NumberOfFoldersSynced = null;
        }
        
        // Name - non-key field
        if (TypesMapper.CheckFieldExists(entity, "name"))
        {
            var nameValue = new NullableString();
            nameValue.Data = (string)TypesMapper.GetStringProperty(entity.name, "name");
            result.Name = nameValue;
        }
        else
        {
            result.Name = null;
        }
        
        // For direct Id fields, we can set the keys that will be used to create the actual IDs
        var key = result;
        // The device key is derived from the copied id, the fixed type name O365ActiveSyncDevice
        // and installKey, with the last two BuildKey arguments passed as null; for an id of abc
        // the call is BuildKey(abc, O365ActiveSyncDevice, installKey, null, null). Unlike
        // OrganizationKey, this key is built for every record.
        key.O365ActiveSyncDeviceKey = new NullableString
        {
            Data = KeyMapper.BuildKey(
                key.O365ActiveSyncDeviceId.Data,
                "O365ActiveSyncDevice",
                installKey,
                null,
                null)
        };
        
        // Set the reference key for OrganizationId
        if (key.OrganizationId != null)
        {
            // OrganizationKey is built with the type name O365Organization instead of
            // O365ActiveSyncDevice and with the same installKey as the device key; for a record
            // whose organizationId is org1 the call is BuildKey(org1, O365Organization,
            // installKey, null, null), and without organizationId this property is not assigned
            // here.
            key.OrganizationKey = new NullableString
            {
                Data = KeyMapper.BuildKey(
                key.OrganizationId.Data,
                    "O365Organization",
                    installKey,
                    null,
                    null)
            };
        }
        
        // key holds the instance created at the start, so the returned message carries every
        // copied field plus the one or two derived keys.
        return key;
    }
}

/*
 * Converts a dynamically typed entity into the gRPC ChromeOs asset message, one field at a time.
 * For each field, TypesMapper.CheckFieldExists first decides whether the source carries that
 * field. If it does, the value is read through a TypesMapper getter and wrapped in a nullable
 * message type; if not, the message field is left null. Text fields use GetStringProperty, three
 * timestamp fields use GetDateTimeProperty, and the float and bool fields use GetDefaultProperty.
 * The four nested collections are handed to the DynamicToChromeOs...List converters. The
 * NullableString alias takes that wrapper from the Stream gRPC namespace, while the other wrappers
 * resolve through the Asset gRPC using.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because the parameter is dynamic, every entity.member access below is bound at runtime, so
    /// the compiler cannot catch a misspelled member name. The string literal passed to
    /// CheckFieldExists and to the getter is separate from the member being read and must match it.
    /// Each field therefore repeats the same name three times, and a new field should copy that
    /// pattern exactly. An entity for which CheckFieldExists is false on every name still maps,
    /// giving a ChromeOs whose wrappers are all null.
    /// </summary>
    private static Ralvorix.Asset.GRPC.ChromeOs DynamicToChromeOs(dynamic entity)
    {
        // Null versus a wrapper carries meaning here. A missing field gives a null wrapper, while
        // a present field gives a wrapper holding whatever the getter returns, so a receiver can
        // tell absent from present. lastEnrollmentTime, lastSync and lastChanged pass through
        // GetDateTimeProperty yet still land in NullableString. supportEndDate is read with
        // GetStringProperty like the plain text fields. systemRamTotal goes to NullableFloat and
        // willAutoRenew to NullableBool, both via GetDefaultProperty, so the getter's result must
        // be convertible to float and bool when Data is assigned at runtime.
        var asset = new Asset.GRPC.ChromeOs
        {
            ChromeOsId = TypesMapper.CheckFieldExists(entity, "chromeOsId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.chromeOsId, "chromeOsId") }
                : null,
            AnnotatedAssetId = TypesMapper.CheckFieldExists(entity, "annotatedAssetId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(
                        entity.annotatedAssetId,
                        "annotatedAssetId")
                }
                : null,


            AnnotatedLocation = TypesMapper.CheckFieldExists(entity, "annotatedLocation")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.annotatedLocation,
                        "annotatedLocation")
                }
                : null,

            AnnotatedUser = TypesMapper.CheckFieldExists(entity, "annotatedUser")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.annotatedUser, "annotatedUser") }
                : null,

            BootMode = TypesMapper.CheckFieldExists(entity, "bootMode")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.bootMode, "bootMode") }
                : null,

            DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") }
                : null,

            EthernetMacAddress = TypesMapper.CheckFieldExists(entity, "ethernetMacAddress")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.ethernetMacAddress, "ethernetMacAddress") }
                : null,

            FirmwareVersion = TypesMapper.CheckFieldExists(entity, "firmwareVersion")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.firmwareVersion, "firmwareVersion") }
                : null,

            LastEnrollmentTime = TypesMapper.CheckFieldExists(entity, "lastEnrollmentTime")
                ? new NullableString
                    { Data = TypesMapper.GetDateTimeProperty(entity.lastEnrollmentTime, "lastEnrollmentTime") }
                : null,

            LastSync = TypesMapper.CheckFieldExists(entity, "lastSync")
                ? new NullableString
                    { Data = TypesMapper.GetDateTimeProperty(entity.lastSync, "lastSync") }
                : null,

            MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.macAddress, "macAddress") }
                : null,

            Meid = TypesMapper.CheckFieldExists(entity, "meid")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.meid, "meid") }
                : null,

            Model = TypesMapper.CheckFieldExists(entity, "model")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.model, "model") }
                : null,

            Notes = TypesMapper.CheckFieldExists(entity, "notes")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.notes, "notes") }
                : null,

            OrderNumber = TypesMapper.CheckFieldExists(entity, "orderNumber")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.orderNumber, "orderNumber") }
                : null,

            OrgUnitPath = TypesMapper.CheckFieldExists(entity, "orgUnitPath")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.orgUnitPath, "orgUnitPath") }
                : null,

            OsVersion = TypesMapper.CheckFieldExists(entity, "osVersion")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.osVersion, "osVersion") }
                : null,

            PlatformVersion = TypesMapper.CheckFieldExists(entity, "platformVersion")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.platformVersion, "platformVersion") }
                : null,

            SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber") }
                : null,

            Status = TypesMapper.CheckFieldExists(entity, "status")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }
                : null,

            SupportEndDate = TypesMapper.CheckFieldExists(entity, "supportEndDate")
                ? new NullableString
                    { Data = TypesMapper.GetStringProperty(entity.supportEndDate, "supportEndDate") }
                : null,

            SystemRamTotal = TypesMapper.CheckFieldExists(entity, "systemRamTotal")
                ? new NullableFloat
                    { Data = TypesMapper.GetDefaultProperty(entity.systemRamTotal, "systemRamTotal") }
                : null,

            WillAutoRenew = TypesMapper.CheckFieldExists(entity, "willAutoRenew")
                ? new NullableBool
                    { Data = TypesMapper.GetDefaultProperty(entity.willAutoRenew, "willAutoRenew") }
                : null,

            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                    { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                : null,

            ChromeOsActiveTimeRanges = TypesMapper.CheckFieldExists(
                entity,
                "chromeOsActiveTimeRanges")
                ? new NullableChromeOsActiveTimeRangeList
                {
                    Data = DynamicToChromeOsActiveTimeRangeList(entity.chromeOsActiveTimeRanges)
                }
                : null,

            ChromeOsRecentUsers = TypesMapper.CheckFieldExists(
                entity,
                "chromeOsRecentUsers")
                ? new NullableChromeOsRecentUserList
                {
                    Data = DynamicToChromeOsRecentUserList(entity.chromeOsRecentUsers)
                }
                : null,

            ChromeOsTpms = TypesMapper.CheckFieldExists(
                entity,
                "chromeOsTpms")
                ? new NullableChromeOsTpmList
                    { Data = DynamicToChromeOsTpmList(entity.chromeOsTpms) }
                : null,

            ChromeOsVolumes = TypesMapper.CheckFieldExists(entity, "chromeOsVolumes")
                ? new NullableChromeOsVolumeList
                    { Data = DynamicToChromeOsVolumeList(entity.chromeOsVolumes) }
                : null
        };

        // The message is built entirely in the initializer and returned as is, with no defaulting
        // or checks beyond the TypesMapper calls. For example, an entity carrying only
        // serialNumber and model yields a ChromeOs with those two NullableString wrappers set.
        // Every other field, including the four list wrappers, is null.
        return asset;
    }
}

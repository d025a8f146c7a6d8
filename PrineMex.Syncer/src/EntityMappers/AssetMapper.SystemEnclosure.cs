/*
 * Converts a dynamic entity into a SystemEnclosure gRPC message, one field at a time, using the
 * static TypesMapper helpers. Each field is first tested for presence, then read and converted,
 * then wrapped in a nullable message type; a missing field leaves that member null. The aliases
 * fix which namespace supplies SystemEnclosure and each nullable wrapper, since both gRPC
 * namespaces are imported.
 */
using System;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableFloat = Ralvorix.Asset.GRPC.NullableFloat;
using SystemEnclosure = Ralvorix.Asset.GRPC.SystemEnclosure;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each of the ten members follows the same test-then-read pattern. An entity carrying only a
    /// manufacturer yields a message whose Manufacturer wrapper holds the converted string, while
    /// the other nine members stay null. String fields go through GetStringProperty, lockPresent
    /// and securityStatus go through GetDefaultProperty into bool and float wrappers, and
    /// lastChanged goes through GetDateTimeProperty, whose result is stored in a NullableString.
    /// Adding a field means repeating the check, the getter and the wrapper, with the field name
    /// spelled the same in the check, the member access and the getter argument.
    /// </summary>
    private static SystemEnclosure DynamicToSystemEnclosure(dynamic entity) =>
        new()
        {
            SystemEnclosureId = TypesMapper.CheckFieldExists(entity, "systemEnclosureId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.systemEnclosureId, "systemEnclosureId")
                }
                : null,
            ChassisTypeId = TypesMapper.CheckFieldExists(entity, "chassisTypeId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.chassisTypeId, "chassisTypeId")
                }
                : null,
            LockPresent = TypesMapper.CheckFieldExists(entity, "lockPresent")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.lockPresent, "lockPresent")
                }
                : null,
            Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                }
                : null,
            SecurityStatus = TypesMapper.CheckFieldExists(entity, "securityStatus")
                ? new NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.securityStatus, "securityStatus")
                }
                : null,
            SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber")
                }
                : null,
            SmbiosAssetTag = TypesMapper.CheckFieldExists(entity, "smbiosAssetTag")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.smbiosAssetTag, "smbiosAssetTag")
                }
                : null,
            Version = TypesMapper.CheckFieldExists(entity, "version")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.version, "version")
                }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                }
                : null,
            ChassisName = TypesMapper.CheckFieldExists(entity, "chassisName")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.chassisName, "chassisName")
                }
                : null,
        };
}

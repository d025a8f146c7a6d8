/*
 * Converts a loosely typed, dynamically accessed entity into a Bios gRPC message, one field at a
 * time. Each field first goes through TypesMapper.CheckFieldExists. If the check passes, the value
 * is read with a TypesMapper helper chosen by field kind and wrapped in a NullableString,
 * NullableFloat or NullableBool. If it fails, the message property is set to null. The method uses
 * no shared state, so the field blocks can run in any order.
 */
using System;
using Ralvorix.Asset.GRPC;
using Bios = Ralvorix.Asset.GRPC.Bios;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Returns a new message every time, and each known field is handled independently. A field
        /// absent from the entity yields a null wrapper, which a caller can tell apart from a
        /// wrapper whose Data came from the entity.
        /// </summary>
        private static Bios DynamicToBios(dynamic entity)
        {
            Bios biosMessage = new Bios();

            // The ternary evaluates the dynamic member access only when CheckFieldExists returns
            // true, so a missing member is never bound at runtime. The field name string is passed
            // to both the check and the getter.
            biosMessage.BiosId = TypesMapper.CheckFieldExists(entity, "biosId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.biosId, "biosId")
                }
                : null;
            biosMessage.BiosCharacteristic = TypesMapper.CheckFieldExists(entity, "biosCharacteristic")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.biosCharacteristic, "biosCharacteristic")
                }
                : null;
            biosMessage.Caption = TypesMapper.CheckFieldExists(entity, "caption")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.caption, "caption")
                }
                : null;
            biosMessage.CurrentLanguage = TypesMapper.CheckFieldExists(entity, "currentLanguage")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.currentLanguage, "currentLanguage")
                }
                : null;
            // Numeric fields are read with GetDefaultProperty instead of a typed getter, and the
            // result is assigned to a float wrapper's Data.
            biosMessage.InstallableLanguage = TypesMapper.CheckFieldExists(entity, "installableLanguage")
                ? new NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.installableLanguage, "installableLanguage")
                }
                : null;
            biosMessage.Manufacturer = TypesMapper.CheckFieldExists(entity, "manufacturer")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer")
                }
                : null;

            // Flags also use GetDefaultProperty, and the result lands in a NullableBool.
            biosMessage.PrimaryBios = TypesMapper.CheckFieldExists(entity, "primaryBios")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.primaryBios, "primaryBios")
                }
                : null;
            // Date fields travel as strings: GetDateTimeProperty produces the Data of a
            // NullableString rather than a timestamp type.
            biosMessage.ReleaseDate = TypesMapper.CheckFieldExists(entity, "releaseDate")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.releaseDate, "releaseDate")
                }
                : null;
            biosMessage.SerialNumber = TypesMapper.CheckFieldExists(entity, "serialNumber")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber")
                }
                : null;
            biosMessage.SmbiosBiosVersion = TypesMapper.CheckFieldExists(entity, "smbiosBiosVersion")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.smbiosBiosVersion, "smbiosBiosVersion")
                }
                : null;
            biosMessage.SmbiosMajorVersion = TypesMapper.CheckFieldExists(entity, "smbiosMajorVersion")
                ? new NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.smbiosMajorVersion, "smbiosMajorVersion")
                }
                : null;
            biosMessage.SmbiosMinorVersion = TypesMapper.CheckFieldExists(entity, "smbiosMinorVersion")
                ? new NullableFloat
                {
                    Data = TypesMapper.GetDefaultProperty(entity.smbiosMinorVersion, "smbiosMinorVersion")
                }
                : null;
            biosMessage.SmbiosPresent = TypesMapper.CheckFieldExists(entity, "smbiosPresent")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty(entity.smbiosPresent, "smbiosPresent")
                }
                : null;
            biosMessage.Version = TypesMapper.CheckFieldExists(entity, "version")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.version, "version")
                }
                : null;
            // lastChanged follows the same date-to-string path as releaseDate.
            biosMessage.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                }
                : null;



            // If the entity has none of the checked fields, every property assigned above stays
            // null.
            return biosMessage;
        }
    }
}

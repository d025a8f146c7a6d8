/*
 * Converts a dynamic entity into a gRPC LinuxEnclosure message, copying each of nine known fields
 * only when the entity carries it. Each present field gets a fresh nullable wrapper whose Data is
 * filled by a TypesMapper getter: GetStringProperty for the text fields, and GetDefaultProperty
 * for the float and bool fields. Fields the entity lacks leave their wrapper unassigned on the
 * message.
 */
using System;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
#pragma warning disable 1591
        /// <summary>
        /// Builds a new message on each call, so a partial entity yields a partial message rather
        /// than one filled with defaults.
        /// </summary>
        private static Ralvorix.Asset.GRPC.LinuxEnclosure DynamicToLinuxEnclosure(dynamic entity)
        {
            var to = new Ralvorix.Asset.GRPC.LinuxEnclosure();
            if (TypesMapper.CheckFieldExists(entity, "linuxEnclosureId"))
            {
                // The wrapper is created before its Data is assigned, because Data is set through
                // the wrapper.
                to.LinuxEnclosureId = new Ralvorix.Stream.GRPC.NullableString();
                to.LinuxEnclosureId.Data = TypesMapper.GetStringProperty(entity.linuxEnclosureId, "linuxEnclosureId");
            }
            if (TypesMapper.CheckFieldExists(entity, "chassIsTypes"))
            {
                to.ChassIsTypes = new Ralvorix.Asset.GRPC.NullableFloat();
                // chassIsTypes and securityStatus use NullableFloat and lockPresent uses
                // NullableBool, so these go through GetDefaultProperty instead of the string
                // getter; each getter is also passed the field name.
                to.ChassIsTypes.Data = TypesMapper.GetDefaultProperty(entity.chassIsTypes, "chassIsTypes");
            }
            if (TypesMapper.CheckFieldExists(entity, "lockPresent"))
            {
                to.LockPresent = new Ralvorix.Asset.GRPC.NullableBool();
                to.LockPresent.Data = TypesMapper.GetDefaultProperty(entity.lockPresent, "lockPresent");
            }
            if (TypesMapper.CheckFieldExists(entity, "manufacturer"))
            {
                to.Manufacturer = new Ralvorix.Stream.GRPC.NullableString();
                to.Manufacturer.Data = TypesMapper.GetStringProperty(entity.manufacturer, "manufacturer");
            }
            if (TypesMapper.CheckFieldExists(entity, "securityStatus"))
            {
                to.SecurityStatus = new Ralvorix.Asset.GRPC.NullableFloat();
                to.SecurityStatus.Data = TypesMapper.GetDefaultProperty(entity.securityStatus, "securityStatus");
            }
            if (TypesMapper.CheckFieldExists(entity, "serialNumber"))
            {
                to.SerialNumber = new Ralvorix.Stream.GRPC.NullableString();
                to.SerialNumber.Data = TypesMapper.GetStringProperty(entity.serialNumber, "serialNumber");
            }
            if (TypesMapper.CheckFieldExists(entity, "smbiosAssetTag"))
            {
                to.SmbiosAssetTag = new Ralvorix.Stream.GRPC.NullableString();
                to.SmbiosAssetTag.Data = TypesMapper.GetStringProperty(entity.smbiosAssetTag, "smbiosAssetTag");
            }
            if (TypesMapper.CheckFieldExists(entity, "version"))
            {
                to.Version = new Ralvorix.Stream.GRPC.NullableString();
                to.Version.Data = TypesMapper.GetStringProperty(entity.version, "version");
            }
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
            {
                to.LastChanged = new Ralvorix.Stream.GRPC.NullableString();
                // lastChanged goes into a string wrapper like the text fields, not into a date
                // type.
                to.LastChanged.Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged");
            }
            return to;
        }
#pragma warning restore 1591
    }
}

/*
 * Converts a dynamic entity into a gRPC Monitor message, one field at a time. Each field is looked
 * up by its property name on the entity. A field the entity lacks is left null. A field it has is
 * wrapped in a NullableString, whose Data comes from the string or date-time helper imported from
 * TypesMapper.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access such as entity.monitorId is resolved at runtime.
        /// </summary>
        private static Ralvorix.Asset.GRPC.Monitor DynamicToMonitor(dynamic entity)
        {
            // manufactureDate and lastChanged are read through GetDateTimeProperty, yet they are
            // still stored in a NullableString.
            return new Ralvorix.Asset.GRPC.Monitor
            {
                MonitorId = CheckFieldExists(entity, "monitorId") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetStringProperty(entity.monitorId, "monitorId") } : null,
                MonitorModel = CheckFieldExists(entity, "monitorModel") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetStringProperty(entity.monitorModel, "monitorModel") } : null,
                SerialNumber = CheckFieldExists(entity, "serialNumber") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetStringProperty(entity.serialNumber, "serialNumber") } : null,
                MonitorManufacturer = CheckFieldExists(entity, "monitorManufacturer") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetStringProperty(entity.monitorManufacturer, "monitorManufacturer") } : null,
                ManufactureDate = CheckFieldExists(entity, "manufactureDate") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetDateTimeProperty(entity.manufactureDate, "manufactureDate") } : null,
                LastChanged = CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
                PnpDeviceId = CheckFieldExists(entity, "pnpDeviceId") ? new Ralvorix.Stream.GRPC.NullableString { Data = GetStringProperty(entity.pnpDeviceId, "pnpDeviceId") } : null,
            };
        }
    }
}

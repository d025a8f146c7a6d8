/*
 * Builds a gRPC DesktopMonitor message from a dynamic entity, one field at a time. A field is
 * filled only when TypesMapper.CheckFieldExists reports its key on the entity; otherwise it is
 * left null. Text fields are read with GetStringProperty, numeric ones with GetDefaultProperty
 * into a NullableFloat, and lastChanged with GetDateTimeProperty into a NullableString.
 */
using Ralvorix.Asset.GRPC;
using AssetGrpc = Ralvorix.Asset.GRPC;
using StreamGrpc = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, member access such as entity.caption is bound at run time.
        /// Each string key is written twice per line, once for the existence check and once for the
        /// read, and both must name the same member as the access.
        /// </summary>
        private static AssetGrpc.DesktopMonitor DynamicToDesktopMonitor(dynamic entity)
        {
            // For example, an entity carrying only caption and screenWidth yields a message with
            // Caption and ScreenWidth set and every other field null.
            return new AssetGrpc.DesktopMonitor
            {
                DesktopMonitorId = TypesMapper.CheckFieldExists(entity, "desktopMonitorId") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.desktopMonitorId, "desktopMonitorId") } : null,
                AvailabilityID = TypesMapper.CheckFieldExists(entity, "availabilityID") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.availabilityID, "availabilityID") } : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
                DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId") } : null,
                MonitorManufacturer = TypesMapper.CheckFieldExists(entity, "monitorManufacturer") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.monitorManufacturer, "monitorManufacturer") } : null,
                PixelsPerXLogicalInch = TypesMapper.CheckFieldExists(entity, "pixelsPerXLogicalInch") ? new AssetGrpc.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.pixelsPerXLogicalInch, "pixelsPerXLogicalInch") } : null,
                PixelsPerYLogicalInch = TypesMapper.CheckFieldExists(entity, "pixelsPerYLogicalInch") ? new AssetGrpc.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.pixelsPerYLogicalInch, "pixelsPerYLogicalInch") } : null,
                ScreenHeight = TypesMapper.CheckFieldExists(entity, "screenHeight") ? new AssetGrpc.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.screenHeight, "screenHeight") } : null,
                ScreenWidth = TypesMapper.CheckFieldExists(entity, "screenWidth") ? new AssetGrpc.NullableFloat { Data = TypesMapper.GetDefaultProperty(entity.screenWidth, "screenWidth") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new StreamGrpc.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
                PnpDeviceId = TypesMapper.CheckFieldExists(entity, "pnpDeviceId") ? new StreamGrpc.NullableString { Data = TypesMapper.GetStringProperty(entity.pnpDeviceId, "pnpDeviceId") } : null
            };
        }
    }
}

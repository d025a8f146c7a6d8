/*
 * Builds a gRPC Bus message from a dynamic entity. Each of five fields is wrapped only when
 * CheckFieldExists reports the source field, and otherwise stays null, so a missing field differs
 * from an empty one.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, member reads like entity.busId bind at runtime, and the explicit
    /// casts fix each helper result's type.
    /// </summary>
    private static Bus DynamicToBus(dynamic entity)
    {
        // lastChanged goes through GetDateTimeProperty but is stored as a string.
        return new Bus
        {
            BusId = CheckFieldExists(entity, "busId") ? new NullableString
            {
                Data = (string)GetStringProperty(entity.busId, "busId")
            } : null,
            BusNum = CheckFieldExists(entity, "busNum") ? new NullableFloat
            {
                Data = (float)GetDefaultProperty(entity.busNum, "busNum")
            } : null,
            BusType = CheckFieldExists(entity, "busType") ? new NullableFloat
            {
                Data = (float)GetDefaultProperty(entity.busType, "busType")
            } : null,
            DeviceId = CheckFieldExists(entity, "deviceId") ? new NullableString
            {
                Data = (string)GetStringProperty(entity.deviceId, "deviceId")
            } : null,
            LastChanged = CheckFieldExists(entity, "lastChanged") ? new NullableString
            {
                Data = (string)GetDateTimeProperty(entity.lastChanged, "lastChanged")
            } : null
        };
    }
}

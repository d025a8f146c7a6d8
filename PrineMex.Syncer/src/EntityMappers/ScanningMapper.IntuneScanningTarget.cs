/*
 * Converts a dynamically typed entity record into a gRPC IntuneScanningTarget message, copying
 * required fields directly and wrapping optional ones in NullableString only when they are
 * present.
 */
using Ralvorix.Stream.GRPC;
using ScanningAPI = Ralvorix.ScanningAPI;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Members of entity are bound at runtime, so a wrong type on a required field surfaces only
    /// when this runs.
    /// </summary>
    private static ScanningAPI.GRPC.IntuneScanningTarget DynamicToIntuneScanningTarget(dynamic entity)
    {
        // Each optional field is checked with CheckFieldExists first, so an absent field becomes
        // null instead of a NullableString.
        var result = new ScanningAPI.GRPC.IntuneScanningTarget
        {
            IntuneScanningTargetId = entity.intuneScanningTargetId,
            ScheduleId = entity.scheduleId,
            Enabled = entity.enabled,
            AsServerId = entity.asServerId,

            Lastscanned = TypesMapper.CheckFieldExists(entity, "lastscanned")
                ? new NullableString
                    { Data = TypesMapper.GetDateTimeProperty(entity.lastscanned, "lastscanned") }
                : null,

            ScanNow = entity.scanNow,

            Description = TypesMapper.CheckFieldExists(entity, "description")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") }
                : null,

            ErrorText = TypesMapper.CheckFieldExists(entity, "errorText")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") }
                : null,

            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId")
                ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") }
                : null
        };

        return result;
    }
}

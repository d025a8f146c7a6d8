/*
 * Builds a gRPC UserSchedule message from a dynamic parsed JSON object. Flags and identifiers are
 * copied straight across, and the seven day times go through TypesMapper.GetDateTimeProperty along
 * with their JSON field names. The four optional fields are checked first with
 * TypesMapper.CheckFieldExists, and only present ones are wrapped in NullableString.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Convert the parsed JSON entity to a gRPC UserSchedule.
    /// </summary>
    private static UserSchedule DynamicToUserSchedule(dynamic entity)
    {
        // Plain assignments from the dynamic entity are converted at runtime, so a JSON value that
        // cannot convert to the property's type fails only when this runs. An optional field that
        // is absent is assigned null, which leaves that message field unset rather than holding an
        // empty NullableString.
        var scan = new UserSchedule
        {
            UserScheduleId = entity.userScheduleId,
            AsServerId = entity.asServerId,
            ScanTarget = entity.scanTarget,
            NetBiosDomain = entity.netBiosDomain,
            Enabled = entity.enabled,
            ScanNow = entity.scanNow,
            Day1 = entity.day1,
            Day2 = entity.day2,
            Day3 = entity.day3,
            Day4 = entity.day4,
            Day5 = entity.day5,
            Day6 = entity.day6,
            Day7 = entity.day7,
            Day1Time = TypesMapper.GetDateTimeProperty(entity.day1Time, "day1Time"),
            Day2Time = TypesMapper.GetDateTimeProperty(entity.day2Time, "day2Time"),
            Day3Time = TypesMapper.GetDateTimeProperty(entity.day3Time, "day3Time"),
            Day4Time = TypesMapper.GetDateTimeProperty(entity.day4Time, "day4Time"),
            Day5Time = TypesMapper.GetDateTimeProperty(entity.day5Time, "day5Time"),
            Day6Time = TypesMapper.GetDateTimeProperty(entity.day6Time, "day6Time"),
            Day7Time = TypesMapper.GetDateTimeProperty(entity.day7Time, "day7Time"),
            LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned,"lastScanned")} : null,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description,"description")} : null,
            ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText,"errorText")} : null,
            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId,"cloudId")} : null,
        };

        // No check on the finished message is done here.
        return scan;
    }
}

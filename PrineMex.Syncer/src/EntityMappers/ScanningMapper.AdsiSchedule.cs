/*
 * Converts a loosely typed record, read through dynamic member access, into an AdsiSchedule
 * message from the ScanningAPI gRPC types. Plain fields are copied across as they are, and the
 * seven per-day times each pass through TypesMapper.GetDateTimeProperty along with a field name.
 * The four trailing text fields are wrapped in NullableString only when the record has them. Every
 * member lookup on the record is resolved at run time, so a record of the wrong shape only shows
 * up as an error when this mapper runs.
 */
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// The entity must expose every camel-case member read below except the four that are
        /// checked first; the day fields pair up by number, so day3 is the flag for the time read
        /// from day3Time.
        /// </summary>
        private static AdsiSchedule DynamicToAdsiSchedule(dynamic entity)
        {
            // Dynamic values assigned straight to typed properties are converted at run time, so a
            // value that can't become the property's type fails at that assignment. For
            // lastScanned, description, errorText and cloudId, the conditional operator evaluates
            // only its chosen branch. When CheckFieldExists is false, the member is never read and
            // the property is set to null rather than an empty NullableString.
            return new AdsiSchedule
            {
                AdsiScheduleId                                      = entity.adsiScheduleId,
                AsServerId                                          = entity.asServerId,
                ScanType                                            = entity.scanType,
                ScanTarget                                          = entity.scanTarget,
                NetBiosDomain                                       = entity.netBiosDomain,
                Enabled                                             = entity.enabled,
                ScanNow                                             = entity.scanNow,
                Day1                                                = entity.day1,
                Day2                                                = entity.day2,
                Day3                                                = entity.day3,
                Day4                                                = entity.day4,
                Day5                                                = entity.day5,
                Day6                                                = entity.day6,
                Day7                                                = entity.day7,
                Day1Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day1Time, "day1time"),
                Day2Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day2Time, "day2time"),
                Day3Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day3Time, "day3time"),
                Day4Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day4Time, "day4time"),
                Day5Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day5Time, "day5time"),
                Day6Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day6Time, "day6time"),
                Day7Time                                            = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.day7Time, "day7time"),
                LastScanned                                         = TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(typeof(TypesMapper), entity.lastScanned, "lastScanned") } : null,
                Description                                         = TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.description, "description") } : null,
                ErrorText                                           = TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.errorText, "errorText") } : null,
                CloudId                                             = TypesMapper.CheckFieldExists(typeof(TypesMapper), entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(typeof(TypesMapper), entity.cloudId, "cloudId") } : null,
            };
        }
    }
}

// The ScanSchedule mapping ScanningMapper.DynamicToEntityRequest calls, as its neighbours' (ScanningMapper.AdsiSchedule.cs): each
// field of the message from the schema property of the same name.
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        private static ScanSchedule DynamicToScanSchedule(dynamic entity)
        {
            return new ScanSchedule
            {
                ScanScheduleId = TypesMapper.GetDefaultProperty<int>(entity, "scanScheduleId"),
                Day1 = TypesMapper.GetDefaultProperty<bool>(entity, "day1"),
                Day2 = TypesMapper.GetDefaultProperty<bool>(entity, "day2"),
                Day3 = TypesMapper.GetDefaultProperty<bool>(entity, "day3"),
                Day4 = TypesMapper.GetDefaultProperty<bool>(entity, "day4"),
                Day5 = TypesMapper.GetDefaultProperty<bool>(entity, "day5"),
                Day6 = TypesMapper.GetDefaultProperty<bool>(entity, "day6"),
                Day7 = TypesMapper.GetDefaultProperty<bool>(entity, "day7"),
                Day1Time = TypesMapper.GetDateTimeProperty(entity, "day1Time"),
                Day2Time = TypesMapper.GetDateTimeProperty(entity, "day2Time"),
                Day3Time = TypesMapper.GetDateTimeProperty(entity, "day3Time"),
                Day4Time = TypesMapper.GetDateTimeProperty(entity, "day4Time"),
                Day5Time = TypesMapper.GetDateTimeProperty(entity, "day5Time"),
                Day6Time = TypesMapper.GetDateTimeProperty(entity, "day6Time"),
                Day7Time = TypesMapper.GetDateTimeProperty(entity, "day7Time"),
                Recurring = TypesMapper.GetDefaultProperty<bool>(entity, "recurring"),
                Minute = TypesMapper.GetDefaultProperty<bool>(entity, "minute"),
                WaitTime = TypesMapper.GetDefaultProperty<int>(entity, "waitTime")
            };
        }
    }
}

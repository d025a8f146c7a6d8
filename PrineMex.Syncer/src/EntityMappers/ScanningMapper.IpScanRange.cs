/*
 * Converts a loosely typed source object, read through dynamic member access with camelCase names,
 * into a strongly typed IpScanRange. Each required field is cast directly, the seven day times go
 * through TypesMapper helpers, and four optional fields are wrapped only when present.
 */
using Ralvorix.Model.Scanning;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

internal static partial class ScanningMapper
{
    /// <summary>
    /// Direct casts such as (int) and (bool) bind at runtime, so a value that is null or of an
    /// incompatible type makes this method throw rather than fall back to a default.
    /// </summary>
    private static IpScanRange DynamicToIpScanRange(dynamic entity)
    {
        // For lastIPscan, ssHport, description and cloudId, CheckFieldExists runs before the
        // member is read; an absent field leaves the wrapper null, otherwise NullableString or
        // NullableInt32 carries the value in Data. Each string passed to a helper matches the
        // member name being read.
        IpScanRange ipScanRange = new()
        {
            IpScanRangeId = (int)entity.ipScanRangeId,
            AsServerId = (string)entity.asServerId,
            IpStart = (string)entity.ipStart,
            IpEnd = (string)entity.ipEnd,
            Enabled = (bool)entity.enabled,
            PingTimeout = (int)entity.pingTimeout,
            IpIgnoreWindows = (bool)entity.ipIgnoreWindows,
            DontPing = (bool)entity.dontPing,
            Day1 = (bool)entity.day1,
            Day2 = (bool)entity.day2,
            Day3 = (bool)entity.day3,
            Day4 = (bool)entity.day4,
            Day5 = (bool)entity.day5,
            Day6 = (bool)entity.day6,
            Day7 = (bool)entity.day7,
            Day1Time = TypesMapper.GetDateTimeProperty(entity.day1Time, "day1Time"),
            Day2Time = TypesMapper.GetDateTimeProperty(entity.day2Time, "day2Time"),
            Day3Time = TypesMapper.GetDateTimeProperty(entity.day3Time, "day3Time"),
            Day4Time = TypesMapper.GetDateTimeProperty(entity.day4Time, "day4Time"),
            Day5Time = TypesMapper.GetDateTimeProperty(entity.day5Time, "day5Time"),
            Day6Time = TypesMapper.GetDateTimeProperty(entity.day6Time, "day6Time"),
            Day7Time = TypesMapper.GetDateTimeProperty(entity.day7Time, "day7Time"),
            LastIPscan = TypesMapper.CheckFieldExists(entity, "lastIPscan") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.lastIPscan, "lastIPscan") } : null,
            NoSsh = (bool)entity.noSsh,
            Recurring = (bool)entity.recurring,
            Minutes = (bool)entity.minutes,
            WaitTime = (int)entity.waitTime,
            SsHport = TypesMapper.CheckFieldExists(entity, "ssHport") ? new NullableInt32() { Data = (int)TypesMapper.GetDefaultProperty(entity.ssHport, "ssHport") } : null,
            SavePingedIp = (bool)entity.savePingedIp,
            IpIgnoreKnownWindows = (bool)entity.ipIgnoreKnownWindows,
            Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
            SiPport = (int)entity.siPport,
            ScanNow = (bool)entity.scanNow,
            CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
        };

        // Optional wrappers remain null exactly when CheckFieldExists reported the field missing.
        return ipScanRange;
    }
}

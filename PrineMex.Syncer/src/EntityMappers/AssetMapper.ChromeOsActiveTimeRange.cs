/*
 * Builds a ChromeOsActiveTimeRange message from a dynamic source object by copying four fields as
 * strings, each wrapped in a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Configuration;
using PrineMex.Syncer;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Sync.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The dynamic entity is only probed by field name, so a missing field gives a null member
        /// in the result instead of a runtime binder error.
        /// </summary>
        private static ChromeOsActiveTimeRange DynamicToChromeOsActiveTimeRange(dynamic entity)
        {
            // Each member checks CheckFieldExists before reading the property, so absent fields
            // stay null rather than becoming a wrapper around converted data.
            return new ChromeOsActiveTimeRange
            {
                ChromeOsActiveTimeRangeId = TypesMapper.CheckFieldExists(entity, "chromeOsActiveTimeRangeId") ? new NullableString{Data = TypesMapper.GetStringProperty(entity.chromeOsActiveTimeRangeId, "chromeOsActiveTimeRangeId")} : null,
                ActiveTime = TypesMapper.CheckFieldExists(entity, "activeTime") ? new NullableString{Data = TypesMapper.GetStringProperty(entity.activeTime, "activeTime")} : null,
                Date = TypesMapper.CheckFieldExists(entity, "date") ? new NullableString{Data = TypesMapper.GetStringProperty(entity.date, "date")} : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString{Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")} : null
            };
        }
    }
}

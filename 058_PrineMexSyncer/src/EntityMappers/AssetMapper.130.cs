using Ralvorix.Asset.GRPC;
// using Ralvorix.Model.Audit; (no file holds this name)
using Ralvorix.Model.Configuration;
using PrineMex.Syncer;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Sync.GRPC;
// using AuditEntry = Ralvorix.Model.Audit.AuditEntry; (no file holds this name)
// using Category = Ralvorix.Model.MasterData.Category; (no file holds this name)
// using Domain = Ralvorix.Model.MasterData.Domain; (no file holds this name)
// using Expires = Ralvorix.Asset.GRPC.Expires; (no file holds this name)
// using LOwnership = Ralvorix.Model.MasterData.Lease.Ownership; (no file holds this name)
// using Manufacturer = Ralvorix.Model.MasterData.Manufacturer; (no file holds this name)
// using Mobile = Ralvorix.Asset.GRPC.Mobile; (no file holds this name)
using NullableString = Ralvorix.Stream.GRPC.NullableString;
// using OrganizationalUnit = Ralvorix.Model.MasterData.OrganizationalUnit; (no file holds this name)
// using Priority = Ralvorix.Model.MasterData.Priority; (no file holds this name)
// using ScanUser = Ralvorix.Model.Scanning.ScanUser; (no file holds this name)
// using StateChange = Ralvorix.Model.Audit.StateChange; (no file holds this name)
// using TextChange = Ralvorix.Model.Audit.TextChange; (no file holds this name)
// using Ticket = Ralvorix.Model.Audit.Ticket; (no file holds this name)
// using TimerRate = Ralvorix.Asset.GRPC.TimerRate; (no file holds this name)
// using TrackingGroup = Ralvorix.Model.MasterData.TrackingGroup; (no file holds this name)
// using LsUnit = Ralvorix.Model.Enums.LsUnit; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Builds the message from a loosely typed record, one field per source key, using the
        /// exact key spelling the source record has.
        /// </summary>
        private static ChromeOsActiveTimeRange DynamicToChromeOsActiveTimeRange(dynamic entity)
        {
            // Each field is read only after CheckFieldExists confirms the key, so a missing key
            // leaves that field null instead of wrapping an empty value. A record with only "date"
            // yields a message with Date set and the other three fields null, so consumers can
            // tell an absent field from one present in the source.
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

/*
 * Builds a gRPC AirWatchScanningTarget from a dynamic entity: required fields are cast directly,
 * while optional fields are wrapped in NullableString only when TypesMapper reports that they
 * exist.
 */
using Ralvorix.Stream.GRPC;
using ScanningAPI = Ralvorix.ScanningAPI;

namespace PrineMex.Syncer.EntityMappers
{
    static partial class ScanningMapper
    {
        static ScanningAPI.GRPC.AirWatchScanningTarget DynamicToAirWatchScanningTarget(dynamic entity)
        {
            ScanningAPI.GRPC.AirWatchScanningTarget tmp = new ScanningAPI.GRPC.AirWatchScanningTarget();
            // These casts need each field present and convertible, or the dynamic binder throws at
            // runtime.
            tmp.ScanningTargetId = (int)entity.scanningTargetId;
            tmp.ScheduleId = (int)entity.scheduleId;
            tmp.Enabled = (bool)entity.enabled;
            // An absent field leaves Lastscanned null, not a wrapper with empty Data; present
            // values go through the date-time helper.
            tmp.Lastscanned = TypesMapper.CheckFieldExists(entity, "lastscanned") ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastscanned, "lastscanned")} : null;
            tmp.ScanNow = (bool)entity.scanNow;
            tmp.Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.description, "description")} : null;
            tmp.ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString() {Data = TypesMapper.GetStringProperty(entity.errorText, "errorText")} : null;
            tmp.Servername = (string)entity.servername;
            tmp.CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId")} : null;
            return tmp;
        }
    }
}

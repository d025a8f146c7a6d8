/*
 * Builds a gRPC O365V2ScanningTarget message from a loosely typed dynamic entity. Required fields
 * are copied straight across. Each optional field is wrapped in a NullableString only when
 * TypesMapper reports it present on the entity.
 */
using ScanningAPI = Ralvorix.ScanningAPI.GRPC;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Reads scanningTargetId, scheduleId, serverName, name, enabled and scanNow with no
        /// existence check, so the entity must carry these members.
        /// </summary>
        private static ScanningAPI.O365V2ScanningTarget DynamicToO365V2ScanningTarget(dynamic entity)
        {
            // For each optional field, a present field gets a wrapper whose Data comes from a
            // TypesMapper getter (the date-time getter for lastScanned, the string getter for the
            // others). An absent field leaves the property null.
            ScanningAPI.O365V2ScanningTarget o365V2ScanningTarget = new ScanningAPI.O365V2ScanningTarget()
            {
                ScanningTargetId = entity.scanningTargetId,
                ScheduleId = entity.scheduleId,
                ServerName = entity.serverName,
                Name = entity.name,
                Enabled = entity.enabled,
                LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "lastScanned")
                } : null,
                ScanNow = entity.scanNow,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "description")
                } : null,
                ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "errorText")
                } : null,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new Stream.GRPC.NullableString
                {
                    Data =  TypesMapper.GetStringProperty(entity, "cloudId")
                } : null
            };
            // The message is built in one initializer, so it is returned fully populated.
            return o365V2ScanningTarget;
        }
    }
}

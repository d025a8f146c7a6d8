/*
 * Turns a dynamic entity into a ChromeOsScanningTarget message. Required fields are copied
 * directly, and each optional field is wrapped in a NullableString only when TypesMapper reports
 * it present.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Member access and conversions on entity are bound at run time, so a field of the wrong
        /// type fails only when this runs.
        /// </summary>
        private static ChromeOsScanningTarget DynamicToChromeOsScanningTarget(dynamic entity)
        {
            // Absent optional fields stay null, and lastscanned goes through the date-time helper
            // before being cast to string.
            var parsedEntity = new ChromeOsScanningTarget()
            {
                ScanningTargetId = entity.scanningTargetId,
                ScheduleId = entity.scheduleId,
                Enabled = entity.enabled,
                Lastscanned = TypesMapper.CheckFieldExists(entity, "lastscanned") ? new NullableString
                {
                    Data = (string)TypesMapper.GetDateTimeProperty(entity.lastscanned, "lastscanned")
                } : null,
                ScanNow = entity.scanNow, 
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.description, "description")
                } : null,
                ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.errorText, "errorText")
                } : null,
                Servername = entity.servername,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId")
                } : null
            };
            
            // Returns a new instance on each call, and entity is only read.
            return parsedEntity;
        }
    }
}

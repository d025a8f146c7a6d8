/*
 * Converts a dynamically typed entity record into an O365ScanningTarget message. Required fields
 * are copied straight across, while optional fields are wrapped in NullableString only when the
 * entity carries them.
 */
#nullable disable
using Ralvorix.ScanningAPI.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    internal static partial class ScanningMapper
    {
        /// <summary>
        /// Required members are read directly off the dynamic entity, so their conversion to the
        /// message's property types is resolved at runtime.
        /// </summary>
        private static O365ScanningTarget DynamicToO365ScanningTarget(dynamic entity)
        {
            // Each optional field is checked with CheckFieldExists first; an absent field stays
            // null, and lastScanned is formatted through GetDateTimeProperty rather than copied.
            var target = new O365ScanningTarget
            {
                O365Scanningtargetid = entity.o365scanningtargetid,
                Scheduleid = entity.scheduleid,
                Enabled = entity.enabled,
                LastScanned = TypesMapper.CheckFieldExists(entity, "lastScanned") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastScanned, "lastScanned") } : null,
                ScanNow = entity.scanNow,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                ErrorText = TypesMapper.CheckFieldExists(entity, "errorText") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.errorText, "errorText") } : null,
                AsServerId = entity.asServerId,
                CloudId = TypesMapper.CheckFieldExists(entity, "cloudId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.cloudId, "cloudId") } : null
            };
            return target;
        }

    }
}

/*
 * Builds an Error from a dynamically typed entity by copying six named fields, wrapping each value
 * in a NullableString.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        /// <summary>
        /// Fields are read by name at runtime, and each is checked before it is read, so an absent
        /// field does not fail the mapping.
        /// </summary>
        private static Error DynamicToError(dynamic entity)
        {
            // A missing field leaves its property null instead of an empty wrapper. The
            // lastChanged value goes through the date-time getter, but its result is still stored
            // as NullableString data.
            Error error = new Error
            {
                ErrorId = CheckFieldExists(entity, "errorId") ? new NullableString { Data = GetStringProperty(entity.errorId, "errorId") } : null,
                CfgNName = CheckFieldExists(entity, "cfgNName") ? new NullableString { Data = GetStringProperty(entity.cfgNName, "cfgNName") } : null,
                ErrorText = CheckFieldExists(entity, "errorText") ? new NullableString { Data = GetStringProperty(entity.errorText, "errorText") } : null,
                LastChanged = CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
                ErrorTypeId = CheckFieldExists(entity, "errorTypeId") ? new NullableString { Data = GetStringProperty(entity.errorTypeId, "errorTypeId") } : null,
                ErrorTypeName = CheckFieldExists(entity, "errorTypeName") ? new NullableString { Data = GetStringProperty(entity.errorTypeName, "errorTypeName") } : null
            };
            // No field is required, so an entity with none of the names yields an Error whose
            // properties are all null.
            return error;
        }
    }
}

/*
 * Builds an Autorun message from a dynamic entity, one NullableString per field. Each of the seven
 * fields is first checked with CheckFieldExists; present fields are read by a getter that also
 * receives the field name, with lastChanged going through GetDateTimeProperty and the rest through
 * GetStringProperty.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes the entity as dynamic, so a member access such as entity.autorunId is resolved
        /// only at run time.
        /// </summary>
        private static Autorun DynamicToAutorun(dynamic entity)
        {
            // A missing field leaves its property null instead of an empty wrapper, so callers can
            // tell an absent field from one that is present.
            return new Autorun
            {
                AutorunId = CheckFieldExists(entity, "autorunId") ? new NullableString { Data = GetStringProperty(entity.autorunId, "autorunId") } : null,
                AutorunUnionId = CheckFieldExists(entity, "autorunUnionId") ? new NullableString { Data = GetStringProperty(entity.autorunUnionId, "autorunUnionId") } : null,
                AutorunLocationId = CheckFieldExists(entity, "autorunLocationId") ? new NullableString { Data = GetStringProperty(entity.autorunLocationId, "autorunLocationId") } : null,
                LastChanged = CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
                CommandName = CheckFieldExists(entity, "commandName") ? new NullableString { Data = GetStringProperty(entity.commandName, "commandName") } : null,
                Command = CheckFieldExists(entity, "command") ? new NullableString { Data = GetStringProperty(entity.command, "command") } : null,
                Location = CheckFieldExists(entity, "location") ? new NullableString { Data = GetStringProperty(entity.location, "location") } : null,
            };
        }
    }
}

/*
 * Converts a dynamic entity into a BootConfiguration message by copying nine named fields. Each
 * field goes through the same TypesMapper check-then-read pattern, and no state is shared between
 * fields. The lastChanged field is read as a date-time, but its result is still stored in a
 * NullableString like the rest.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Member access on the dynamic entity is resolved at runtime, so each field name in the
        /// initializer must match the key the TypesMapper check receives.
        /// </summary>
        private static BootConfiguration DynamicToBootConfiguration(dynamic entity)
        {
            // The existence check runs before each read, so only present keys are read. A present
            // key becomes a NullableString wrapper around the converted value, and an absent key
            // leaves the property null. For example, an entity holding only caption yields Caption
            // set and the other eight properties null.
            return new BootConfiguration()
            {
                BootConfigurationId = TypesMapper.CheckFieldExists(entity, "bootConfigurationId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.bootConfigurationId, "bootConfigurationId") } : null,
                BootConfigurationUnionId = TypesMapper.CheckFieldExists(entity, "bootConfigurationUnionId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.bootConfigurationUnionId, "bootConfigurationUnionId") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
                BootDirectory = TypesMapper.CheckFieldExists(entity, "bootDirectory") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.bootDirectory, "bootDirectory") } : null,
                Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.caption, "caption") } : null,
                ConfigurationPath = TypesMapper.CheckFieldExists(entity, "configurationPath") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.configurationPath, "configurationPath") } : null,
                ScratchDirectory = TypesMapper.CheckFieldExists(entity, "scratchDirectory") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.scratchDirectory, "scratchDirectory") } : null,
                TempDirectory = TypesMapper.CheckFieldExists(entity, "tempDirectory") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.tempDirectory, "tempDirectory") } : null,
                Hash  = TypesMapper.CheckFieldExists(entity, "hash") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.hash, "hash") } : null,
            };

        }
    }
}

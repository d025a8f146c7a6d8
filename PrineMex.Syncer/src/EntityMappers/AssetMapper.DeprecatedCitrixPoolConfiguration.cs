/*
 * Converts a dynamic entity into a gRPC CitrixPoolConfiguration message by copying four fields
 * into wrapper objects, using field checks and value readers imported statically from TypesMapper.
 */
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, member accesses such as entity.key bind at runtime.
        /// </summary>
        private static Ralvorix.Asset.GRPC.CitrixPoolConfiguration DynamicToDeprecatedCitrixPoolConfiguration(dynamic entity)
        {
            // A field whose CheckFieldExists test fails is set to null rather than wrapped;
            // IsCustomField is read with GetDefaultProperty, not GetStringProperty.
            return new Ralvorix.Asset.GRPC.CitrixPoolConfiguration
            {
                CitrixPoolConfigurationId = CheckFieldExists(entity, "citrixPoolConfigurationId") ? new() { Data = GetStringProperty(entity.citrixPoolConfigurationId, "citrixPoolConfigurationId") } : null,
                Key = CheckFieldExists(entity, "key") ? new() { Data = GetStringProperty(entity.key, "key") } : null,
                Value = CheckFieldExists(entity, "value") ? new() { Data = GetStringProperty(entity.value, "value") } : null,
                IsCustomField = CheckFieldExists(entity, "isCustomField") ? new() { Data = GetDefaultProperty(entity.isCustomField, "isCustomField") } : null
            };
        }
    }
}

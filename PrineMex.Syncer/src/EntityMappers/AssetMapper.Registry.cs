/*
 * Builds a gRPC Registry message from a dynamic asset entity by copying five camel-case fields
 * into NullableString wrappers. A field missing from the entity leaves the matching property null
 * rather than holding empty data.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    ///  Converts an AssetModel in to an GRPC (dynamic) data structure
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// CheckFieldExists guards every read, so a property getter runs only for fields that are
        /// present on the entity.
        /// </summary>
        private static Registry DynamicToRegistry(dynamic entity)
        {
            // LastChanged is read through GetDateTimeProperty, unlike the other four, but its
            // result still goes into a NullableString's Data.
            return new Registry()
            {
                RegistryId = TypesMapper.CheckFieldExists(entity, "registryId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "registryId") } : null,
                RegistryPath = TypesMapper.CheckFieldExists(entity, "registryPath") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "registryPath") } : null,
                ValueName = TypesMapper.CheckFieldExists(entity, "valueName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "valueName") } : null,
                Value = TypesMapper.CheckFieldExists(entity, "value") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity, "value") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null
            };
        }
    }
}

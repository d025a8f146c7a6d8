/*
 * Converts a dynamically typed entity into a gRPC CitrixPoolPatch message. Each of the seven
 * fields is filled only when TypesMapper.CheckFieldExists finds it on the entity, and its value is
 * read through a TypesMapper getter under the same name. An absent field leaves the message
 * property null, not an empty wrapper.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Being private, it is reachable only from AssetMapper's own code. Because the entity is
        /// dynamic, member access such as entity.name binds at run time.
        /// </summary>
        private static Asset.GRPC.CitrixPoolPatch DynamicToDeprecatedCitrixPoolPatch(dynamic entity)
        {
            // Six string fields are wrapped in NullableString, while applied goes through
            // GetDefaultProperty into a NullableBool. Its (bool) cast is checked at run time, so a
            // non-boolean value throws.
            return new Asset.GRPC.CitrixPoolPatch
            {
                CitrixPoolPatchId = TypesMapper.CheckFieldExists(entity, "citrixPoolPatchId") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.citrixPoolPatchId, "citrixPoolPatchId")
                } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.name, "name")
                } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.description, "description")
                } : null,
                Size = TypesMapper.CheckFieldExists(entity, "size") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.size, "size")
                } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.version, "version")
                } : null,
                AfterApplyGuidance = TypesMapper.CheckFieldExists(entity, "afterApplyGuidance") ? new Stream.GRPC.NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity.afterApplyGuidance, "afterApplyGuidance")
                } : null,
                Applied = TypesMapper.CheckFieldExists(entity, "applied") ? new Asset.GRPC.NullableBool
                {
                    Data = (bool)TypesMapper.GetDefaultProperty(entity.applied, "applied")
                } : null
            };
        }
    }
}

/*
 * Builds a gRPC CitrixGuestExtraInfo message from a dynamic entity, one string field at a time.
 * Each of the five fields is tested with TypesMapper.CheckFieldExists, and only if that returns
 * true is its value read with TypesMapper.GetStringProperty and wrapped in a NullableString.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each nameof(entity.x) produces just the literal name, such as "key", so the helpers
        /// receive plain strings and the names are not looked up on the dynamic object.
        /// </summary>
        private static Asset.GRPC.CitrixGuestExtraInfo DynamicToDeprecatedCitrixGuestExtraInfo(dynamic entity)
        {
            // A field that fails the check is set to null rather than to an empty wrapper. For
            // example, an entity with only key and value set gives two NullableStrings and three
            // nulls.
            return new Asset.GRPC.CitrixGuestExtraInfo
            {
                CitrixGuestExtraInfoId = TypesMapper.CheckFieldExists(entity, nameof(entity.citrixGuestExtraInfoId)) ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.citrixGuestExtraInfoId))
                } : null,
                CitrixGuestExtraInfoTypeId = TypesMapper.CheckFieldExists(entity, nameof(entity.citrixGuestExtraInfoTypeId)) ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.citrixGuestExtraInfoTypeId))
                } : null,
                Key = TypesMapper.CheckFieldExists(entity, nameof(entity.key)) ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.key))
                } : null,
                Value = TypesMapper.CheckFieldExists(entity, nameof(entity.value)) ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.value))
                } : null,
                CitrixGuestExtraInfoTypeName = TypesMapper.CheckFieldExists(entity, nameof(entity.citrixGuestExtraInfoTypeName)) ? new Stream.GRPC.NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, nameof(entity.citrixGuestExtraInfoTypeName))
                } : null,
            };
        }
    }
}

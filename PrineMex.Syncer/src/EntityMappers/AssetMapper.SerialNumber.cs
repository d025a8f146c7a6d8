/*
 * Builds a SerialNumber message from a dynamic entity by wrapping each field the entity has in a
 * NullableString and leaving each absent field null.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
/// <summary>
/// nameof on the dynamic member only yields the field name as a string, such as "serialNumberId".
/// It is not evaluated, so a missing member does not throw here.
/// </summary>
private static SerialNumber DynamicToSerialNumber(dynamic entity)
        {
            // Each property checks that the field exists before reading it, so an absent field
            // stays null rather than being wrapped. lastChanged is read through the date-time
            // helper but is still stored in a NullableString like the text fields.
            var result = new SerialNumber
            {
SerialNumberId = TypesMapper.CheckFieldExists(entity, nameof(entity.serialNumberId)) ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity, nameof(entity.serialNumberId))
} : null,
Product = TypesMapper.CheckFieldExists(entity, nameof(entity.product)) ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity, nameof(entity.product))
} : null,
ProductIdentity = TypesMapper.CheckFieldExists(entity, nameof(entity.productIdentity)) ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity, nameof(entity.productIdentity))
} : null,
ProductKey = TypesMapper.CheckFieldExists(entity, nameof(entity.productKey)) ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity, nameof(entity.productKey))
} : null,
LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastChanged))
                } : null,
            };

            // Properties not set above keep their message defaults.
            return result;
        }}
}

/*
 * Builds an IebHo message from a dynamic entity by copying three optional fields through
 * TypesMapper.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static IebHo DynamicToIebHo(dynamic entity)
        {
            // Each field is read only when CheckFieldExists finds it, so a missing field leaves
            // that property null instead of a NullableString wrapper. lastChanged is read with
            // GetDateTimeProperty and its result is cast to string.
            return new IebHo()
            {
                IebHoId = TypesMapper.CheckFieldExists(entity, "iebHoId")
                    ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.iebHoId, "iebHoId") }
                    : null,

                Control = TypesMapper.CheckFieldExists(entity, "control")
                    ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.control, "control") }
                    : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
                    : null,
            };
        }
    }
}

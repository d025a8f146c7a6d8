
/*
 * Converts a dynamic entity into a gRPC IeBar message, copying three fields and wrapping each in a
 * NullableString only when TypesMapper.CheckFieldExists accepts it.
 */
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    using Grpc = Ralvorix.Asset.GRPC;
    public static partial class AssetMapper
    {
        private static Grpc.IeBar DynamicToIeBar(dynamic entity)
        {
            // A field that fails the check is left null rather than wrapped, and lastChanged is
            // read through GetDateTimeProperty but still stored in a NullableString.
            var ieBar = new Grpc.IeBar
            {
                IeBarId = TypesMapper.CheckFieldExists(entity, "ieBarId")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.ieBarId, "ieBarId") } : null,
                Control = TypesMapper.CheckFieldExists(entity, "control")
                    ? new NullableString { Data = TypesMapper.GetStringProperty(entity.control, "control") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null,
            };
            return ieBar;
        }
    }
}

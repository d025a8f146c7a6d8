/*
 * Turns a dynamic record into the gRPC ComputerSystemProduct message, one field at a time, within
 * the partial AssetMapper class.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Asset;
using Ralvorix.Model.Scanning;
using Ralvorix.Stream.GRPC;
using Ralvorix.Sync.GRPC;
using Ralvorix.Asset.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.AssetCommon.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because the parameter is dynamic, member lookups resolve at run time, so each property
        /// read is guarded by CheckFieldExists.
        /// </summary>
        private static Ralvorix.Asset.GRPC.ComputerSystemProduct DynamicToComputerSystemProduct(dynamic entity)
        {
            // A key missing from the entity leaves its field null rather than an empty wrapper.
            // LastChanged goes through the date-time reader but is still stored as string Data.
            return new Ralvorix.Asset.GRPC.ComputerSystemProduct
            {
                ComputerSystemProductId = TypesMapper.CheckFieldExists(entity, "computerSystemProductId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.computerSystemProductId, "computerSystemProductId") } : null,
                Uuid = TypesMapper.CheckFieldExists(entity, "uuid") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid") } : null,
                Version = TypesMapper.CheckFieldExists(entity, "version") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
        }
    }
}

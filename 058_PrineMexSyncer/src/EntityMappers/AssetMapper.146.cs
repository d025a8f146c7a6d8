using Google.Protobuf.WellKnownTypes;
// using Ralvorix.Utilities.GRPC; (no file holds this name)
// using BoolNullableAsset = Ralvorix.Asset.GRPC.NullableBoolean; (no file holds this name)
// using BoolNullableStream = Ralvorix.Stream.GRPC.NullableBoolean; (no file holds this name)
using CitrixApplianceAsset = Ralvorix.Asset.GRPC.CitrixAppliance;
// using CitrixApplianceUpsertDataStreamProduct = Ralvorix.Sync.GRPC.CitrixApplianceUpsertDataStreamProduct; (no file holds this name)
// using IntNullableAsset = Ralvorix.Asset.GRPC.NullableUInt32; (no file holds this name)
using IntNullableStream = Ralvorix.Stream.GRPC.NullableInt32;
// using LongNullableAsset = Ralvorix.Asset.GRPC.NullableUInt64; (no file holds this name)
// using StringNullableAsset = Ralvorix.Asset.GRPC.NullableString; (no file holds this name)
using StringNullableStream = Ralvorix.Stream.GRPC.NullableString;
// using TimestampNullableStream = Ralvorix.Stream.GRPC.NullableTimestamp; (no file holds this name)
// using UInteger32NullableAsset = Ralvorix.Asset.GRPC.NullableUInt32; (no file holds this name)
// using UInteger64NullableAsset = Ralvorix.Asset.GRPC.NullableUInt64; (no file holds this name)

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        /// <summary>
        /// Builds an appliance record from loosely typed sync data, reading only "name" and
        /// "description". Because entity is dynamic, the TypesMapper calls bind at run time.
        /// </summary>
        private static CitrixApplianceAsset DynamicToCitrixAppliance(dynamic entity)
        {
            // Each field is set only when the key exists in the input. A missing key leaves that
            // wrapper null instead of failing, so an absent field stays distinct from an empty
            // string.
            CitrixApplianceAsset asset = new CitrixApplianceAsset
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity, "name")
                } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new()
                {
                    Data = TypesMapper.GetStringProperty(entity, "description")
                } : null,
            };
            return asset;
        }

    }
}

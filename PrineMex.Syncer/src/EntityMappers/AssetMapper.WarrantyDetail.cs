/*
 * Builds a gRPC WarrantyDetail message from a dynamic entity by copying five fields, each one only
 * when the entity carries it and otherwise left null.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using WarrantyDetail = Ralvorix.Asset.GRPC.WarrantyDetail;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Because entity is dynamic, member access such as entity.warrantyEndDate is resolved at
        /// runtime, so CheckFieldExists guards every access before it is read.
        /// </summary>
        private static WarrantyDetail DynamicToWarrantyDetail(dynamic entity)
        {
            // Dates go through GetDateTimeProperty and strings through GetStringProperty, and each
            // result is wrapped in NullableString, so a null wrapper marks an absent field apart
            // from a present one.
            return new WarrantyDetail
            {
                WarrantyDetailId = !TypesMapper.CheckFieldExists(entity, "warrantyDetailId") ? null : new global::Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.warrantyDetailId, "warrantyDetailId") },
                WarrantyStartDate = !TypesMapper.CheckFieldExists(entity, "warrantyStartDate") ? null : new global::Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.warrantyStartDate, "warrantyStartDate") },
                WarrantyEndDate = !TypesMapper.CheckFieldExists(entity, "warrantyEndDate") ? null : new global::Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.warrantyEndDate, "warrantyEndDate") },
                ServiceType = !TypesMapper.CheckFieldExists(entity, "serviceType") ? null : new global::Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.serviceType, "serviceType") },
                LastChanged = !TypesMapper.CheckFieldExists(entity, "lastChanged") ? null : new global::Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            };
        }
    }
}

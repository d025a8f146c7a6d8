/*
 * Builds a gRPC Warranty message from a dynamic entity, field by field. Each field is wrapped in
 * its nullable message type only when the entity has that key, so an absent key is kept distinct
 * from a present one.
 */
using Google.Protobuf;
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {

        #region conversion methods
        private static Warranty DynamicToWarranty(dynamic entity)
        {
            Warranty warranty = new Warranty();
            // A key that is present but holds no value still yields a wrapper, which differs from
            // the null left for a missing key.
            warranty.WarrantyId = TypesMapper.CheckFieldExists(entity, "warrantyId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.warrantyId, "warrantyId") } : null;
            // Date fields go through GetDateTimeProperty, yet the result is stored in a
            // NullableString.
            warranty.LastWarrantyTry = TypesMapper.CheckFieldExists(entity, "lastWarrantyTry") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastWarrantyTry, "lastWarrantyTry") } : null;
            warranty.LastWarrantySuccess = TypesMapper.CheckFieldExists(entity, "lastWarrantySuccess") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastWarrantySuccess, "lastWarrantySuccess") } : null;
            warranty.PurchaseCountry = TypesMapper.CheckFieldExists(entity, "purchaseCountry") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.purchaseCountry, "purchaseCountry") } : null;
            warranty.ShipDate = TypesMapper.CheckFieldExists(entity, "shipDate") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.shipDate, "shipDate") } : null;
            // GetDefaultProperty must return a boolean here, or the cast to bool fails.
            warranty.ForceUpdate = TypesMapper.CheckFieldExists(entity, "forceUpdate") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.forceUpdate, "forceUpdate") } : null;
            warranty.Error = TypesMapper.CheckFieldExists(entity, "error") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.error, "error") } : null;
            // The nested details list is converted separately by DynamicToWarrantyDetailList.
            warranty.WarrantyDetails = TypesMapper.CheckFieldExists(entity, "warrantyDetails") ? new NullableWarrantyDetailList { Data = DynamicToWarrantyDetailList(entity.warrantyDetails) } : null;
            return warranty;
        }

        #endregion
    }
}

/*
 * Builds an ExchangeLicense gRPC message from a dynamic entity. Each of five string fields is
 * copied into a NullableString wrapper only when the entity has that field. The exchange license
 * key and exchange server key are then derived from the copied IDs and the install key, so copying
 * has to run first.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    ///     Converts a dynamic object to an ExchangeLicense gRPC message.
    /// </summary>
    private static ExchangeLicense DynamicToExchangeLicense(dynamic entity, string installKey)
    {
        // Fields that are not assigned below stay null in the message, which marks them as absent.
        var data = new ExchangeLicense();
        
        // The existence check means a field missing from the entity is skipped rather than read
        // through the dynamic binder.
        if (TypesMapper.CheckFieldExists(entity, "exchangeLicenseId")){
            data.ExchangeLicenseId = new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeLicenseId, "exchangeLicenseId") };
        }
        if (TypesMapper.CheckFieldExists(entity, "exchangeServerId")){
            data.ExchangeServerId = new NullableString { Data = TypesMapper.GetStringProperty(entity.exchangeServerId, "exchangeServerId") };
        }
        if (TypesMapper.CheckFieldExists(entity, "productName")){
            data.ProductName = new NullableString { Data = TypesMapper.GetStringProperty(entity.productName, "productName") };
        }
        if (TypesMapper.CheckFieldExists(entity, "unitLabel")){
            data.UnitLabel = new NullableString { Data = TypesMapper.GetStringProperty(entity.unitLabel, "unitLabel") };
        }
        if (TypesMapper.CheckFieldExists(entity, "licenseName")){
            data.LicenseName = new NullableString { Data = TypesMapper.GetStringProperty(entity.licenseName, "licenseName") };
        }

        // Each key depends on its ID set above, and a missing ID leaves the matching key null.
        if(data.ExchangeLicenseId != null)
            data.ExchangeLicenseKey = new NullableString { Data = KeyMapper.BuildKey(data.ExchangeLicenseId.Data, "ExchangeLicense", installKey, null, null) };
        if(data.ExchangeServerId != null)
            data.ExchangeServerKey = new NullableString { Data = KeyMapper.BuildKey(data.ExchangeServerId.Data, "ExchangeServer", installKey, null, null) };

        return data;
    }
}

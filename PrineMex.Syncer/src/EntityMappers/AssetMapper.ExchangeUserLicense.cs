/*
 * Turns a dynamic entity into a gRPC ExchangeUserLicense message by copying three optional id
 * fields, then deriving key fields from those ids with KeyMapper.BuildKey, a type label and the
 * install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using ExchangeUserLicense = Ralvorix.Asset.GRPC.ExchangeUserLicense;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static ExchangeUserLicense DynamicToExchangeUserLicense(dynamic entity, string installKey)
        {
            // A missing field leaves its property null rather than holding an empty
            // NullableString, so later null checks can tell absent ids apart.
            var exchangeUserLicense = new ExchangeUserLicense
            {
                UserLicenseId =
                    TypesMapper.CheckFieldExists(entity, "userLicenseId") ? new NullableString { Data = entity.userLicenseId } : null,
                LicenseId =
                    TypesMapper.CheckFieldExists(entity, "licenseId") ? new NullableString { Data = entity.licenseId } : null,
                UserId =
                    TypesMapper.CheckFieldExists(entity, "userId")
                        ? new NullableString { Data = entity.userId }
                        : null,
            };

            // Keys are built only from ids that were present; UserId never gets a key.
            if (exchangeUserLicense.UserLicenseId is not null)
                exchangeUserLicense.ExchangeUserLicenseKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(exchangeUserLicense.UserLicenseId.Data, "ExchangeUserLicense",
                        installKey)
                };
            // This key uses the "ExchangeLicense" label, not "ExchangeUserLicense", so it matches
            // the key form of the referenced license entity.
            if (exchangeUserLicense.LicenseId is not null)
                exchangeUserLicense.LicenseKey = new NullableString
                {
                    Data = KeyMapper.BuildKey(exchangeUserLicense.LicenseId.Data, "ExchangeLicense", installKey)
                };

            return exchangeUserLicense;
        }
    }
}

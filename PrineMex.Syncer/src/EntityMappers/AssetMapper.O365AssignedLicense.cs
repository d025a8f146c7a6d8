/*
 * Turns a dynamic entity into an O365AssignedLicense, wrapping each id field that is present in a
 * NullableString and leaving missing ones null, then builds keys from those ids and installKey.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using static PrineMex.Syncer.EntityMappers.TypesMapper;
using static PrineMex.Syncer.EntityMappers.KeyMapper;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static O365AssignedLicense DynamicToO365AssignedLicense(dynamic entity, string installKey)
        {
            var license = new O365AssignedLicense
            {
                O365AssignedLicenseId = CheckFieldExists(entity, "o365AssignedLicenseId") ? new NullableString { Data = GetStringProperty(entity.o365AssignedLicenseId, "o365AssignedLicenseId") } : null,
                O365LicenseId = CheckFieldExists(entity, "o365LicenseId") ? new NullableString { Data = GetStringProperty(entity.o365LicenseId, "o365LicenseId") } : null,
                O365UserId = CheckFieldExists(entity, "o365UserId") ? new NullableString { Data = GetStringProperty(entity.o365UserId, "o365UserId") } : null,
            };
            // O365AssignedLicenseId is read with no null check, so the entity must carry
            // o365AssignedLicenseId.
            license.O365AssignedLicenseKey = new NullableString { Data = BuildKey(license.O365AssignedLicenseId.Data, "O365AssignedLicense", installKey, null, null) };
            // O365LicenseKey is set only when o365LicenseId was present; O365UserId gets no key.
            if (license.O365LicenseId is not null) license.O365LicenseKey = new NullableString { Data = BuildKey(license.O365LicenseId.Data, "O365License", installKey, null, null) };
            return license;

        }


    }
}

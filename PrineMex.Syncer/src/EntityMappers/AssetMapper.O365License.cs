/*
 * Converts a loosely typed entity into an O365License gRPC message. Each field is set in a
 * nullable wrapper only when the entity carries it, so an absent field stays distinct from an
 * empty one. The method then derives a license key, and an organization key when there is an
 * organization id, from those ids and the install key.
 */
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static O365License DynamicToO365License(dynamic entity, string installKey)
        {
            // Every field is filled only when CheckFieldExists finds it on the entity, and is left
            // null otherwise. Text fields are read with GetStringProperty into NullableString.
            // Unit counts are read with GetDefaultProperty into NullableInt64.
            O365License output = new O365License()
            {
                O365LicenseId =  TypesMapper.CheckFieldExists(entity,"o365LicenseId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.o365LicenseId,"o365LicenseId")
                } : null,
               O365OrganizationId = TypesMapper.CheckFieldExists(entity,"o365OrganizationId") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.o365OrganizationId,"o365OrganizationId")
                } : null,
                O365Skuid =  TypesMapper.CheckFieldExists(entity,"o365Skuid") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.o365Skuid,"o365Skuid")
                } : null,
                Name =  TypesMapper.CheckFieldExists(entity,"name") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name,"name")
                } : null,
                CapabilityStatus =  TypesMapper.CheckFieldExists(entity,"capabilityStatus") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.capabilityStatus,"capabilityStatus")
                } : null,
                ConsumedUnits =  TypesMapper.CheckFieldExists(entity,"consumedUnits") ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty(entity.consumedUnits,"consumedUnits")
                } : null,
                PrepaidUnitsEnabled =  TypesMapper.CheckFieldExists(entity,"prepaidUnitsEnabled") ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty(entity.prepaidUnitsEnabled,"prepaidUnitsEnabled")
                } : null,
                PrepaidUnitsSuspended =  TypesMapper.CheckFieldExists(entity,"prepaidUnitsSuspended") ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty(entity.prepaidUnitsSuspended,"prepaidUnitsSuspended")
                } : null,
                PrepaidUnitWarning =  TypesMapper.CheckFieldExists(entity,"prepaidUnitWarning") ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty(entity.prepaidUnitWarning,"prepaidUnitWarning")
                } : null,
                SkuPartNumber =  TypesMapper.CheckFieldExists(entity,"skuPartNumber") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.skuPartNumber,"skuPartNumber")
                } : null,
                AppliesTo =  TypesMapper.CheckFieldExists(entity,"appliesTo") ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.appliesTo,"appliesTo")
                } : null,
            };
            // The license key is built with no presence check, reading O365LicenseId.Data
            // directly, so the entity must carry o365LicenseId or this line throws. The key
            // combines that id, the type label "O365License" and installKey.
            output.O365LicenseKey = new() { Data = KeyMapper.BuildKey(output.O365LicenseId.Data, "O365License", installKey) };

            // The organization id is optional, so its key is built only when that id was present.
            // Otherwise O365OrganizationKey stays unset.
            if (output.O365OrganizationId != null)
            {
                // This uses the same KeyMapper.BuildKey scheme as the license key, but with the
                // label "O365Organization", so keys for the two types are built under different
                // labels even from equal ids.
                output.O365OrganizationKey = new() { Data = KeyMapper.BuildKey(output.O365OrganizationId.Data, "O365Organization", installKey) };
            }
            return output;
        }
    }
}

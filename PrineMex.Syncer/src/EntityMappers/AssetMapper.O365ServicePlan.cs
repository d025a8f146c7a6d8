/*
 * Converts a dynamic stream entity into a gRPC O365ServicePlan message. Each of the six source
 * fields is copied only when present, and keys are then derived from the copied ids through
 * KeyMapper.BuildKey, scoped by the install key.
 */
using Stream = Ralvorix.Stream;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region Entities - Stream.GRPC
    /// <summary>
    /// The installKey is passed into both key builds, so the same ids under different install keys
    /// yield different keys.
    /// </summary>
    private static O365ServicePlan DynamicToO365ServicePlan(dynamic entity, string installKey)
    {
        // A field missing from the entity leaves its property null. A present field is wrapped in
        // a NullableString holding GetStringProperty's result.
        var o365ServicePlan = new O365ServicePlan
        {
            O365ServicePlanId = TypesMapper.CheckFieldExists(entity, "o365ServicePlanId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.o365ServicePlanId, "o365ServicePlanId") } : null,
            O365LicenseId = TypesMapper.CheckFieldExists(entity, "o365LicenseId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.o365LicenseId, "o365LicenseId") } : null,
            ServicePlanId = TypesMapper.CheckFieldExists(entity, "servicePlanId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.servicePlanId, "servicePlanId") } : null,
            ServicePlanName = TypesMapper.CheckFieldExists(entity, "servicePlanName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.servicePlanName, "servicePlanName") } : null,
            ProvisioningStatus = TypesMapper.CheckFieldExists(entity, "provisioningStatus") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.provisioningStatus, "provisioningStatus") } : null,
            AppliesTo = TypesMapper.CheckFieldExists(entity, "appliesTo") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.appliesTo, "appliesTo") } : null
        };

        // assets keys
        o365ServicePlan.O365ServicePlanKey = new NullableString() { Data = KeyMapper.BuildKey(o365ServicePlan.O365ServicePlanId.Data, "O365ServicePlan", installKey, null, null) };
        // The license key is built only when a license id was copied. Otherwise O365LicenseKey
        // stays unset on the returned message.
        if (o365ServicePlan.O365LicenseId != null)
            o365ServicePlan.O365LicenseKey = new NullableString() { Data = KeyMapper.BuildKey(o365ServicePlan.O365LicenseId.Data, "O365License", installKey, null, null) };

        return o365ServicePlan;
    }
    #endregion
}

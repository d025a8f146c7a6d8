/*
 * Turns a dynamically typed entity record into an O365AssignedPlan message within the partial
 * AssetMapper class. Each known field is copied as a string into a NullableString wrapper. Plan
 * and organization keys are then derived from the copied ids and the install key through
 * KeyMapper.BuildKey.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Fields must be filled before the keys, since the key steps read the wrapped id values.
        /// </summary>
        private static O365AssignedPlan DynamicToO365AssignedPlan(dynamic entity, string installKey)
        {
            // A missing field leaves its property null, while a present one yields a
            // NullableString holding whatever GetStringProperty returns.
            var item = new O365AssignedPlan
            {
                O365AssignedPlanId = TypesMapper.CheckFieldExists(entity, "o365AssignedPlanId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.o365AssignedPlanId, "o365AssignedPlanId") } : null,
                O365OrganizationId = TypesMapper.CheckFieldExists(entity, "o365OrganizationId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.o365OrganizationId, "o365OrganizationId") } : null,
                O365UserId = TypesMapper.CheckFieldExists(entity, "o365UserId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.o365UserId, "o365UserId") } : null,
                ServicePlanId = TypesMapper.CheckFieldExists(entity, "servicePlanId") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.servicePlanId, "servicePlanId") } : null,
                Service = TypesMapper.CheckFieldExists(entity, "service") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.service, "service") } : null,
                CapabilityStatus = TypesMapper.CheckFieldExists(entity, "capabilityStatus") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.capabilityStatus, "capabilityStatus") } : null,
                AssignedTimeStamp = TypesMapper.CheckFieldExists(entity, "assignedTimeStamp") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.assignedTimeStamp, "assignedTimeStamp") } : null
            };

            // The plan key combines the plan id, the "O365AssignedPlan" type label and installKey;
            // the two trailing arguments are passed as null.
            item.O365AssignedPlanKey = new NullableString { Data = KeyMapper.BuildKey(item.O365AssignedPlanId.Data, "O365AssignedPlan", installKey, null, null) };

            // Without an organization id field, O365OrganizationKey is left unset.
            if (item.O365OrganizationId != null)
            {
                item.O365OrganizationKey = new NullableString { Data = KeyMapper.BuildKey(item.O365OrganizationId.Data, "O365Organization", installKey, null, null) };
            }

            return item;
        }
    }
}

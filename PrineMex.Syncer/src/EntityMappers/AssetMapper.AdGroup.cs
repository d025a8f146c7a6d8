/*
 * Builds a gRPC AdGroup message from a dynamic entity by reading each known field through
 * TypesMapper. The nested adObject is mapped through DynamicToAdObject, another part of this
 * partial class, with the same header data.
 */
using Ralvorix.Asset.GRPC;
using PrineMex.Syncer.GrpcSender;
using PrineMex.Syncer.Extensions;


namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// When newModel is false, AdGroupKey is left unset.
        /// </summary>
        private static AdGroup DynamicToAdGroup(dynamic entity, GrpcHeadersData headersData, bool newModel = false)
        {
            AdGroup adGroup = new();
            // Each field follows one pattern: a field missing from the entity leaves the wrapper
            // null, while a present field is wrapped in Data, so absence stays distinct from a
            // present value.
            adGroup.AdGroupId = TypesMapper.CheckFieldExists(entity, "adGroupId") ? new() { Data = TypesMapper.GetStringProperty(entity, "adGroupId") } : null;
            adGroup.ManagerAdObjectId = TypesMapper.CheckFieldExists(entity, "managerAdObjectId") ? new() { Data = TypesMapper.GetStringProperty(entity, "managerAdObjectId") } : null;
            adGroup.GroupTypeId = TypesMapper.CheckFieldExists(entity, "groupTypeId") ? new() { Data = TypesMapper.GetStringProperty(entity, "groupTypeId") } : null;
            // Only lastChanged uses the date-time accessor; the others are read as strings.
            adGroup.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new() { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null;
            adGroup.Description = TypesMapper.CheckFieldExists(entity, "description") ? new() { Data = TypesMapper.GetStringProperty(entity, "description") } : null;
            adGroup.Name = TypesMapper.CheckFieldExists(entity, "name") ? new() { Data = TypesMapper.GetStringProperty(entity, "name") } : null;
            adGroup.GroupTypeName = TypesMapper.CheckFieldExists(entity, "groupTypeName") ? new() { Data = TypesMapper.GetStringProperty(entity, "groupTypeName") } : null;
            // The nested object is always mapped with newModel true, whatever flag this call
            // received.
            adGroup.AdObject = TypesMapper.CheckFieldExists(entity, "adObject") ? new() { Data = DynamicToAdObject(entity.adObject, headersData, true) } : null;
            // The key depends on the install key and AdGroupId, so the same group in the same
            // installation always gets the same key; it is set only when AdGroupId is present, and
            // InstallKey must be a valid Guid string.
            if (newModel && adGroup.AdGroupId != null)
                adGroup.AdGroupKey = new() { Data = Uuid5.Create(new Guid(headersData.InstallKey), adGroup.AdGroupId.Data + "-AdGroup").ToString() };
            // If the entity has none of the fields, the result is an AdGroup with every wrapper
            // null.
            return adGroup;
        }
    }
}

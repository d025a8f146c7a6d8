/*
 * Maps a dynamic entity into an AdMembership message, copying each field present on the entity
 * into a wrapper whose Data holds the value converted by TypesMapper. After the copy, the
 * membership, child and parent keys are rebuilt with KeyMapper from their ids, an entity type name
 * and installKey, so computed keys replace keys read from the entity.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using MasterData = Ralvorix.Model.MasterData;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static AdMembership DynamicToRootAdMembership(dynamic entity, string installKey)
        {
            var AdMembership = new AdMembership
                {
                };
            // Each field is copied only when CheckFieldExists passes for its name, so absent
            // fields leave their property unset, which the null checks further down rely on.
            if (TypesMapper.CheckFieldExists(entity, "childAdObjectId"))
                AdMembership.ChildAdObjectId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.childAdObjectId, "childAdObjectId")
                };
            if (TypesMapper.CheckFieldExists(entity, "parentAdObjectId"))
                AdMembership.ParentAdObjectId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.parentAdObjectId, "parentAdObjectId")
                };
            if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
                AdMembership.LastChanged = new()
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
                };
            // adMemberShipId must be present, because the key step dereferences
            // AdMemberShipId.Data without a null check.
            if (TypesMapper.CheckFieldExists(entity, "adMemberShipId"))
                AdMembership.AdMemberShipId = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.adMemberShipId, "adMemberShipId")
                };
            // A key copied here is always overwritten by the rebuilt membership key.
            if (TypesMapper.CheckFieldExists(entity, "adMemberShipKey"))
                AdMembership.AdMemberShipKey = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.adMemberShipKey, "adMemberShipKey")
                };
            if (TypesMapper.CheckFieldExists(entity, "childAdObjectKey"))
                AdMembership.ChildAdObjectKey = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.childAdObjectKey, "childAdObjectKey")
                };
            if (TypesMapper.CheckFieldExists(entity, "parentAdObjectKey"))
                AdMembership.ParentAdObjectKey = new()
                {
                    Data = TypesMapper.GetStringProperty(entity.parentAdObjectKey, "parentAdObjectKey")
                };

            // Keys
            AdMembership.AdMemberShipKey = new() { Data = KeyMapper.BuildKey(AdMembership.AdMemberShipId.Data, "AdMembership", installKey) };

            // Child and parent keys are rebuilt only when their id was present; otherwise a key
            // copied from the entity stays as read.
            if (AdMembership.ChildAdObjectId is not null)
            {
                AdMembership.ChildAdObjectKey = new() { Data = KeyMapper.BuildKey(AdMembership.ChildAdObjectId.Data, "AdObject", installKey) };
            }
            if (AdMembership.ParentAdObjectId is not null)
            {
                // Both sides use the "AdObject" type name, so equal child and parent ids yield
                // equal keys.
                AdMembership.ParentAdObjectKey = new() { Data = KeyMapper.BuildKey(AdMembership.ParentAdObjectId.Data, "AdObject", installKey) };
            }

            // The result holds only the fields found on the entity plus the computed keys.
            return AdMembership;
        }
    }
}

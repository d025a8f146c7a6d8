/*
 * Converts a dynamic entity into an OsMetadata message, one property at a time. Each property is
 * guarded by TypesMapper.CheckFieldExists. When the check fails, the property's nullable wrapper
 * is left null. When it passes, a wrapper is created and its Data is filled by a TypesMapper
 * getter, which receives both the member value and its name. The getter depends on the kind of
 * property: text properties use GetStringProperty, timestamp properties use GetDateTimeProperty,
 * and numeric properties use GetDefaultProperty.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;
using System.Dynamic;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.AssetCommon;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Because entity is dynamic, every member access and every assignment to a wrapper's Data is
    /// bound at run time. So a getter result that does not fit a wrapper's Data type fails while
    /// the program runs, not when it compiles. Each string literal must match the member read
    /// beside it, because the check and the read are written separately. Renaming one without the
    /// other makes the check test a different member from the one that is read. The member is read
    /// only when its check returns true, because the conditional operator evaluates just the branch
    /// it selects. For example, for an entity that carries only name and makeId, Name gets a
    /// NullableString and MakeId gets a NullableInt64. Every other property stays null.
    /// </summary>
    private static OsMetadata DynamicToOsMetadata(dynamic entity)
    {
        // Leaving a wrapper null is what separates a member missing from the entity from one that
        // is present with an empty or default value. The date members (lastUpdateTime,
        // releaseDate, endOfSupportDate, endOfLifeDate and lastOnlineUpdateTimeUtc) go through
        // GetDateTimeProperty but are stored in NullableString wrappers. makeId and parentId go
        // into NullableInt64 wrappers, and matchScore goes into a NullableInt32 wrapper.
        return new OsMetadata
        {
            OsMetadataId = TypesMapper.CheckFieldExists(entity, "osMetadataId") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.osMetadataId, "osMetadataId")
            } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.name, "name")
            } : null,
            Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.version, "version")
            } : null,
            Build = TypesMapper.CheckFieldExists(entity, "build") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.build, "build")
            } : null,
            FullName = TypesMapper.CheckFieldExists(entity, "fullName") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.fullName, "fullName")
            } : null,
            LastUpdateTime = TypesMapper.CheckFieldExists(entity, "lastUpdateTime") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastUpdateTime, "lastUpdateTime")
            } : null,
            MakeId = TypesMapper.CheckFieldExists(entity, "makeId") ? new NullableInt64
            {
                Data = TypesMapper.GetDefaultProperty(entity.makeId, "makeId")
            } : null,
            ParentId = TypesMapper.CheckFieldExists(entity, "parentId") ? new NullableInt64
            {
                Data = TypesMapper.GetDefaultProperty(entity.parentId, "parentId")
            } : null,
            ReleaseDate = TypesMapper.CheckFieldExists(entity, "releaseDate") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.releaseDate, "releaseDate")
            } : null,
            EndOfSupportDate = TypesMapper.CheckFieldExists(entity, "endOfSupportDate") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.endOfSupportDate, "endOfSupportDate")
            } : null,
            EndOfLifeDate = TypesMapper.CheckFieldExists(entity, "endOfLifeDate") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.endOfLifeDate, "endOfLifeDate")
            } : null,
            LogoImageUrl = TypesMapper.CheckFieldExists(entity, "logoImageUrl") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.logoImageUrl, "logoImageUrl")
            } : null,
            BannerImageUrl = TypesMapper.CheckFieldExists(entity, "bannerImageUrl") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.bannerImageUrl, "bannerImageUrl")
            } : null,
            WikipediaId = TypesMapper.CheckFieldExists(entity, "wikipediaId") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.wikipediaId, "wikipediaId")
            } : null,
            WikipediaLangCode = TypesMapper.CheckFieldExists(entity, "wikipediaLangCode") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.wikipediaLangCode, "wikipediaLangCode")
            } : null,
            WebsiteUrl = TypesMapper.CheckFieldExists(entity, "websiteUrl") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.websiteUrl, "websiteUrl")
            } : null,
            SupportUrl = TypesMapper.CheckFieldExists(entity, "supportUrl") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.supportUrl, "supportUrl")
            } : null,
            SupportPhone = TypesMapper.CheckFieldExists(entity, "supportPhone") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.supportPhone, "supportPhone")
            } : null,
            FacebookAccount = TypesMapper.CheckFieldExists(entity, "facebookAccount") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.facebookAccount, "facebookAccount")
            } : null,
            TwitterAccount = TypesMapper.CheckFieldExists(entity, "twitterAccount") ? new NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.twitterAccount, "twitterAccount")
            } : null,
            MatchScore = TypesMapper.CheckFieldExists(entity, "matchScore") ? new NullableInt32
            {
                Data = TypesMapper.GetDefaultProperty(entity.matchScore, "matchScore")
            } : null,
            LastOnlineUpdateTimeUtc = TypesMapper.CheckFieldExists(entity, "lastOnlineUpdateTimeUtc") ? new NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastOnlineUpdateTimeUtc, "lastOnlineUpdateTimeUtc")
            } : null
            };
    }
}

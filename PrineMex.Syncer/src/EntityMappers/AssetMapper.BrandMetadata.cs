/*
 * Builds a gRPC BrandMetadata message from a dynamically typed brand entity, one field at a time.
 * Each field follows the same pattern. TypesMapper.CheckFieldExists tests whether the entity
 * carries the member, and only then is the member read through a TypesMapper getter and wrapped in
 * a Stream nullable wrapper. Otherwise the field is set to null, which leaves that message field
 * unset. The assignments do not depend on each other, so their order carries no meaning. The
 * method is private, so only other parts of the partial AssetMapper class can call it.
 */
using AssetGRPC = Ralvorix.Asset.GRPC;
using Stream = Ralvorix.Stream.GRPC;
using GoogleProtobuf = Google.Protobuf.WellKnownTypes;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes any dynamic object, and member names are resolved at run time, so a misspelled
        /// name in a string or in a member access is not caught when compiling. For example, an
        /// entity holding only a name member yields a record with Name set and every other wrapper
        /// null.
        /// </summary>
        private static AssetGRPC.BrandMetadata DynamicToBrandMetadata(dynamic entity)
        {
            // The empty initializer sets nothing, so every field starts unset until the
            // assignments below.
            AssetGRPC.BrandMetadata record = new()
            {
            };

            // The existence check comes first so that entity.brandMetadataId is read only when the
            // entity has it. The getter also receives the same member name as a string next to the
            // value.
            record.BrandMetadataId = TypesMapper.CheckFieldExists(entity, "brandMetadataId")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.brandMetadataId, "brandMetadataId") }
                : null;

            record.Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null;

            record.CountryCode = TypesMapper.CheckFieldExists(entity, "countryCode")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.countryCode, "countryCode") }
                : null;

            record.Classes = TypesMapper.CheckFieldExists(entity, "classes")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.classes, "classes") }
                : null;

            // This timestamp goes through GetDateTimeProperty instead of GetStringProperty, yet
            // the result still lands in a NullableString wrapper, not a date type.
            record.LastUpdateTime = TypesMapper.CheckFieldExists(entity, "lastUpdateTime")
                ? new Stream.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastUpdateTime, "lastUpdateTime") }
                : null;

            record.LogoImageUrl = TypesMapper.CheckFieldExists(entity, "logoImageUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.logoImageUrl, "logoImageUrl") }
                : null;

            record.BannerImageUrl = TypesMapper.CheckFieldExists(entity, "bannerImageUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.bannerImageUrl, "bannerImageUrl") }
                : null;

            record.WikipediaId = TypesMapper.CheckFieldExists(entity, "wikipediaId")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.wikipediaId, "wikipediaId") }
                : null;

            record.WikipediaLangCode = TypesMapper.CheckFieldExists(entity, "wikipediaLangCode")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.wikipediaLangCode, "wikipediaLangCode") }
                : null;

            record.WebsiteUrl = TypesMapper.CheckFieldExists(entity, "websiteUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.websiteUrl, "websiteUrl") }
                : null;
            
            record.SupportUrl = TypesMapper.CheckFieldExists(entity, "supportUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.supportUrl, "supportUrl") }
                : null;
            
            record.SupportPhone = TypesMapper.CheckFieldExists(entity, "supportPhone")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.supportPhone, "supportPhone") }
                : null;

            record.FacebookAccount = TypesMapper.CheckFieldExists(entity, "facebookAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.facebookAccount, "facebookAccount") }
                : null;

            record.TwitterAccount = TypesMapper.CheckFieldExists(entity, "twitterAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.twitterAccount, "twitterAccount") }
                : null;

            record.InstagramAccount = TypesMapper.CheckFieldExists(entity, "instagramAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.instagramAccount, "instagramAccount") }
                : null;

            record.PinterestAccount = TypesMapper.CheckFieldExists(entity, "pinterestAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.pinterestAccount, "pinterestAccount") }
                : null;

            record.YoutubeAccount = TypesMapper.CheckFieldExists(entity, "youtubeAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.youtubeAccount, "youtubeAccount") }
                : null;

            record.LinkedInAccount = TypesMapper.CheckFieldExists(entity, "linkedInAccount")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.linkedInAccount, "linkedInAccount") }
                : null;

            record.WarrantyUrl = TypesMapper.CheckFieldExists(entity, "warrantyUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.warrantyUrl, "warrantyUrl") }
                : null;

            record.WarrantyDirectUrl = TypesMapper.CheckFieldExists(entity, "warrantyDirectUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.warrantyDirectUrl, "warrantyDirectUrl") }
                : null;

            record.CommunityUrl = TypesMapper.CheckFieldExists(entity, "communityUrl")
                ? new Stream.NullableString { Data = TypesMapper.GetStringProperty(entity.communityUrl, "communityUrl") }
                : null;

            // MatchScore is the only integer field. Its value comes from GetDefaultProperty and is
            // wrapped in NullableInt32 instead of NullableString.
            record.MatchScore = TypesMapper.CheckFieldExists(entity, "matchScore")
                ? new Stream.NullableInt32 { Data = TypesMapper.GetDefaultProperty(entity.matchScore, "matchScore") }
                : null;

            // This second timestamp is converted the same way as lastUpdateTime and is also
            // carried in a string wrapper.
            record.LastOnlineUpdateTimeUtc = TypesMapper.CheckFieldExists(entity, "lastOnlineUpdateTimeUtc")
                ? new Stream.NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastOnlineUpdateTimeUtc, "lastOnlineUpdateTimeUtc") }
                : null;

            // Members missing from the entity have left their fields null. A caller can therefore
            // tell a missing member from a present one by whether the wrapper is set, not by its
            // Data value.
            return record;
        }
    }
}

/*
 * Converts a loosely typed entity into a ModelMetadata gRPC message, field by field. Every
 * property of the message is either a wrapper object holding the value read from the entity, or
 * null when the entity's field check for that key returns false. All reads go through TypesMapper
 * helpers, so how strings, dates and numbers are pulled out of the dynamic object is decided there
 * and not here. The method is private to the partial AssetMapper class, so only other parts of
 * that class can call it, and it keeps no state between calls.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The entity is dynamic, so each lookup is bound at run time and the JSON-style key strings
    /// below must match the source exactly; a misspelled key is not caught at compile time. It
    /// behaves as an absent field and leaves that property null. A new property needs both a key
    /// check and a matching getter call with the same key.
    /// </summary>
    private static ModelMetadata DynamicToModelMetadata(dynamic entity)
    {
        // Each initializer keeps one pattern: check the key, then wrap the read value, else assign
        // null. The null wrapper is what lets a consumer of the message tell a field the entity
        // lacks apart from a field that is present with a default-looking value such as false or
        // zero. For example, an entity holding only "name" and "isFamily": false yields Name with
        // Data set to the read name and IsFamily with Data false, while the other properties stay
        // null. Date fields are read with GetDateTimeProperty and carried as NullableString, so
        // their text form comes from that helper.
        var modelMetadata = new ModelMetadata()
        {
            ModelMetadataId = TypesMapper.CheckFieldExists(entity, "modelMetadataId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "modelMetadataId")
                }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "name")
                }
                : null,
            LastUpdateTime = TypesMapper.CheckFieldExists(entity, "lastUpdateTime")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "lastUpdateTime")
                }
                : null,
            BrandId = TypesMapper.CheckFieldExists(entity, "brandId")
                ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty<int>(entity, "brandId")
                }
                : null,
            ModelCodes = TypesMapper.CheckFieldExists(entity, "modelCodes")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "modelCodes")
                }
                : null,
            IsFamily = TypesMapper.CheckFieldExists(entity, "isFamily")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty<bool>(entity, "isFamily")
                }
                : null,
            FamilyId = TypesMapper.CheckFieldExists(entity, "familyId")
                ? new NullableInt64
                {
                    Data = TypesMapper.GetDefaultProperty<int>(entity, "familyId")
                }
                : null,
            ReleaseDate = TypesMapper.CheckFieldExists(entity, "releaseDate")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "releaseDate")
                }
                : null,
            EndOfSupportDate = TypesMapper.CheckFieldExists(entity, "endOfSupportDate")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "endOfSupportDate")
                }
                : null,
            EndOfLifeDate = TypesMapper.CheckFieldExists(entity, "endOfLifeDate")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "endOfLifeDate")
                }
                : null,
            ManualUrl = TypesMapper.CheckFieldExists(entity, "manualUrl")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "manualUrl")
                }
                : null,
            FaqUrl = TypesMapper.CheckFieldExists(entity, "faqUrl")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "faqUrl")
                }
                : null,
            Popularity = TypesMapper.CheckFieldExists(entity, "popularity")
                ? new NullableInt32
                {
                    Data = TypesMapper.GetDefaultProperty<int>(entity, "popularity")
                }
                : null,
            PriceClass = TypesMapper.CheckFieldExists(entity, "priceClass")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "priceClass")
                }
                : null,
            ProductClass = TypesMapper.CheckFieldExists(entity, "productClass")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "productClass")
                }
                : null,
            MatchScore = TypesMapper.CheckFieldExists(entity, "matchScore")
                ? new NullableInt32
                {
                    Data = TypesMapper.GetDefaultProperty<int>(entity, "matchScore")
                }
                : null,
            SmartHomeAppleHomeKit = TypesMapper.CheckFieldExists(entity, "smartHomeAppleHomeKit")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty<bool>(entity, "smartHomeAppleHomeKit")
                }
                : null,
            SmartHomeIftttHandle = TypesMapper.CheckFieldExists(entity, "smartHomeIftttHandle")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "smartHomeIftttHandle")
                }
                : null,
            SmartHomeHomeAssistantHandle = TypesMapper.CheckFieldExists(entity, "smartHomeHomeAssistantHandle")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "smartHomeHomeAssistantHandle")
                }
                : null,
            SmartHomeOpenHabHandle = TypesMapper.CheckFieldExists(entity, "smartHomeOpenHabHandle")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity, "smartHomeOpenHabHandle")
                }
                : null,
            SmartHomeAmazonAlexa = TypesMapper.CheckFieldExists(entity, "smartHomeAmazonAlexa")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty<bool>(entity, "smartHomeAmazonAlexa")
                }
                : null,
            SmartHomeAmazonAlexaLanguageCodes =
                TypesMapper.CheckFieldExists(entity, "smartHomeAmazonAlexaLanguageCodes")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity, "smartHomeAmazonAlexaLanguageCodes")
                    }
                    : null,
            SmartHomeGoogleAssistant = TypesMapper.CheckFieldExists(entity, "smartHomeGoogleAssistant")
                ? new NullableBool
                {
                    Data = TypesMapper.GetDefaultProperty<bool>(entity, "smartHomeGoogleAssistant")
                }
                : null,
            SmartHomeGoogleAssistantLanguageCodes =
                TypesMapper.CheckFieldExists(entity, "smartHomeGoogleAssistantLanguageCodes")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity, "smartHomeGoogleAssistantLanguageCodes")
                    }
                    : null,
            LastOnlineUpdateTimeUtc = TypesMapper.CheckFieldExists(entity, "lastOnlineUpdateTimeUtc")
                ? new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity, "lastOnlineUpdateTimeUtc")
                }
                : null,
        };
        // The message is returned fully built; no property is set after the initializer, so every
        // decision about which wrappers exist was made by the key checks above.
        return modelMetadata;
    }
}

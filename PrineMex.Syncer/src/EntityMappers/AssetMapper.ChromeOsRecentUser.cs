/*
 * Converts a dynamically typed entity into a ChromeOsRecentUser by copying its four string fields,
 * each wrapped in a NullableString, via TypesMapper lookups.
 */
using System;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    #region Dynamic Mapping Helpers
    
    /// <summary>
    /// A field missing from the entity leaves its property null, while a present field always gets
    /// a NullableString, so "absent" stays distinct from whatever value GetStringProperty returns.
    /// </summary>
    private static ChromeOsRecentUser DynamicToChromeOsRecentUser(dynamic entity)
    {
        // Because entity is dynamic, each TypesMapper call binds at runtime and returns dynamic;
        // the string casts make the conversion happen there.
        return new ChromeOsRecentUser
        {
            ChromeOsRecentUserId = TypesMapper.CheckFieldExists(entity, "chromeOsRecentUserId")
                ? new NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "chromeOsRecentUserId")
                }
                : null,
            Email = TypesMapper.CheckFieldExists(entity, "email")
                ? new NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "email")
                }
                : null,
            Type = TypesMapper.CheckFieldExists(entity, "type")
                ? new NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "type")
                }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                {
                    Data = (string)TypesMapper.GetStringProperty(entity, "lastChanged")
                }
                : null,
        };
    }

    #endregion
}

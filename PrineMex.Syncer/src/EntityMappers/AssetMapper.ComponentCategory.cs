/*
 * Converts a dynamic entity into a gRPC ComponentCategory message for the partial AssetMapper
 * class. Each of the four string fields is checked for presence and wrapped in a NullableString
 * only when present.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Google.Protobuf.Collections;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Being private, this is reached only from within AssetMapper. Because entity is dynamic,
    /// member access such as entity.caption is bound at run time.
    /// </summary>
    private static ComponentCategory DynamicToComponentCategory(dynamic entity)
    {
        // A field reported absent leaves its property null rather than an empty NullableString.
        // For example, an entity without lastChanged yields a null LastChanged.
        return new ComponentCategory
        {
            ComponentCategoryId = TypesMapper.CheckFieldExists(entity, "componentCategoryId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(
                        entity.componentCategoryId,
                        "componentCategoryId"
                    )
                }
                : null,
            Caption = TypesMapper.CheckFieldExists(entity, "caption")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(
                        entity.caption,
                        "caption"
                    )
                }
                : null,
            CategoryId = TypesMapper.CheckFieldExists(entity, "categoryId")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(
                        entity.categoryId,
                        "categoryId"
                    )
                }
                : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                ? new NullableString
                {
                    Data = TypesMapper.GetStringProperty(
                        entity.lastChanged,
                        "lastChanged"
                    )
                }
                : null,
        };
    }
}

/*
 * Turns a dynamically typed asset record into a strongly typed Share message. A property is copied
 * only when TypesMapper reports that field present, and each value sits in a nullable wrapper, so
 * a missing field stays null rather than becoming empty or zero. Share permissions go to
 * DynamicToSharePermissionList.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Linq.Expressions;

namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Mapper for Asset
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// nameof on a dynamic member access gives the bare member name, so nameof(entity.shareId)
        /// passes the key "shareId" to TypesMapper.
        /// </summary>
        private static Share DynamicToShare(dynamic entity)
        {
            // The casts on getter results are bound at runtime, so a result not convertible to
            // string or float throws. lastChanged is read by the date-time getter but stored as a
            // string, and type is stored as a float.
            return new Share
            {
                ShareId = TypesMapper.CheckFieldExists(entity, nameof(entity.shareId)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.shareId)) } : null,
                ShareUnionId = TypesMapper.CheckFieldExists(entity, nameof(entity.shareUnionId)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.shareUnionId)) } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, nameof(entity.lastChanged)) ? new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity, nameof(entity.lastChanged)) } : null,
                SharePermissions = TypesMapper.CheckFieldExists(entity, nameof(entity.sharePermissions)) ? new NullableSharePermissionList { Data = DynamicToSharePermissionList(entity.sharePermissions) } : null,
                Caption = TypesMapper.CheckFieldExists(entity, nameof(entity.caption)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.caption)) } : null,
                Name = TypesMapper.CheckFieldExists(entity, nameof(entity.name)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.name)) } : null,
                Path = TypesMapper.CheckFieldExists(entity, nameof(entity.path)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.path)) } : null,
                Type = TypesMapper.CheckFieldExists(entity, nameof(entity.type)) ? new NullableFloat { Data = (float)TypesMapper.GetDefaultProperty(entity, nameof(entity.type)) } : null,
                Hash = TypesMapper.CheckFieldExists(entity, nameof(entity.hash)) ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity, nameof(entity.hash)) } : null,
            };
        }
    }
}

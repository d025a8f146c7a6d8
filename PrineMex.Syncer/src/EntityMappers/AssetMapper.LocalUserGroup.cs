/*
 * Converts a dynamic record into a gRPC LocalUserGroup message, as one part of the static partial
 * AssetMapper. Each of the five fields is read only when the record carries it, so an absent field
 * stays null instead of holding an empty value.
 */
using Grpc.Core;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.AsServer.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.User;
using Ralvorix.Model.MasterData;
using Microsoft.Data.SqlClient;
using Ralvorix.Asset.GRPC;
using LocalUserGroup = Ralvorix.Asset.GRPC.LocalUserGroup;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Being private, this is callable only from within AssetMapper. Because entity is dynamic,
        /// member access such as entity.sid binds at run time.
        /// </summary>
        private static LocalUserGroup DynamicToLocalUserGroup(dynamic entity)
        {
            // A missing field gives a null wrapper, and a present one gives a NullableString
            // holding the converted value. lastChanged uses the date-time helper, but its result
            // is still cast to string.
            return new LocalUserGroup
            {
                LocalUserGroupId = !TypesMapper.CheckFieldExists(entity, "localUserGroupId") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.localUserGroupId, "localUserGroupId") },
                LocalUserGroupUnionId = !TypesMapper.CheckFieldExists(entity, "localUserGroupUnionId") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.localUserGroupUnionId, "localUserGroupUnionId") },
                LastChanged = !TypesMapper.CheckFieldExists(entity, "lastChanged") ? null : new NullableString { Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") },
                Name = !TypesMapper.CheckFieldExists(entity, "name") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") },
                Sid = !TypesMapper.CheckFieldExists(entity, "sid") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.sid, "sid") }
            };
        }
    }
}

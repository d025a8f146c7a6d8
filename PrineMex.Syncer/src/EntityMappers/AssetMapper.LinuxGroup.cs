/*
 * Builds a gRPC LinuxGroup message from a dynamic entity, wrapping each of its five fields in a
 * NullableString.
 */
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Newtonsoft.Json.Linq;
using System;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so its member access binds only at run time, and being private
        /// the method is reachable only inside the partial AssetMapper class.
        /// </summary>
        private static Ralvorix.Asset.GRPC.LinuxGroup DynamicToLinuxGroup(dynamic entity)
        {
            // Each field is checked for presence first and set to null when absent, so a missing
            // field differs from a read value; lastChanged uses the date-time getter yet still
            // fills a NullableString.
            return new Ralvorix.Asset.GRPC.LinuxGroup
            {
                LinuxGroupId = TypesMapper.CheckFieldExists(entity, "linuxGroupId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.linuxGroupId, "linuxGroupId") } : null,
                GroupId = TypesMapper.CheckFieldExists(entity, "groupId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.groupId, "groupId") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null
            };
        }


    }
}

/*
 * Converts a dynamically typed entity into a LinuxUser message, copying each listed field only
 * when the entity carries it. Present fields are read through TypesMapper getters, which also
 * receive the field name, and are wrapped in nullable message types, while missing fields stay
 * null. The nested logon value is handed to DynamicToLinuxUserLogon from the same partial class.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static LinuxUser DynamicToLinuxUser(dynamic entity)
    {
        var mapped = new LinuxUser();

        // An absent key leaves the property null, while a present key yields a wrapper, so
        // consumers can tell a missing field from a present one.
        mapped.LinuxUserId = TypesMapper.CheckFieldExists(entity, "linuxUserId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.linuxUserId, "linuxUserId") }
            : null;
        mapped.UserId = TypesMapper.CheckFieldExists(entity, "userId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userId, "userId") }
            : null;
        mapped.GroupId = TypesMapper.CheckFieldExists(entity, "groupId")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.groupId, "groupId") }
            : null;
        mapped.Type = TypesMapper.CheckFieldExists(entity, "type")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") }
            : null;
        mapped.UserName = TypesMapper.CheckFieldExists(entity, "userName")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.userName, "userName") }
            : null;
        mapped.Comment = TypesMapper.CheckFieldExists(entity, "comment")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.comment, "comment") }
            : null;
        mapped.HomeDirectory = TypesMapper.CheckFieldExists(entity, "homeDirectory")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.homeDirectory, "homeDirectory") }
            : null;
        mapped.LoginShell = TypesMapper.CheckFieldExists(entity, "loginShell")
            ? new NullableString { Data = TypesMapper.GetStringProperty(entity.loginShell, "loginShell") }
            : null;
        // Unlike the other scalar fields, this value is read through GetDateTimeProperty, yet it
        // is still stored in a NullableString wrapper.
        mapped.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
            ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") }
            : null;
        // The nested object goes through DynamicToLinuxUserLogon and gets its own nullable
        // wrapper, and the existence check keeps an absent logon from being passed on.
        mapped.LastLogon = TypesMapper.CheckFieldExists(entity, "lastLogon")
            ? new NullableLinuxUserLogon { Data = DynamicToLinuxUserLogon(entity.lastLogon) }
            : null;
        return mapped;
    }
}

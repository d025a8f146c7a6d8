/*
 * Converts a dynamic entity into a LinuxUserLogon message, setting each of its five fields only
 * when the matching key is present on the entity.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// A missing key leaves its field null, while a present key is wrapped in a NullableString. The
    /// logonTime and lastChanged values are read through GetDateTimeProperty, but they are still
    /// stored in NullableString wrappers like the other fields.
    /// </summary>
    private static LinuxUserLogon DynamicToLinuxUserLogon(dynamic entity) =>
        new LinuxUserLogon
        {
            LinuxUserLogonId = TypesMapper.CheckFieldExists(entity, "linuxUserLogonId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "linuxUserLogonId") } : null,
            Port = TypesMapper.CheckFieldExists(entity, "port") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "port") } : null,
            IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "ipAddress") } : null,
            LogonTime = TypesMapper.CheckFieldExists(entity, "logonTime") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "logonTime") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null,
        };
}

/*
 * Builds a LinuxMemoryModule message from a dynamic entity by copying nine named fields, each
 * wrapped in a NullableString. For each field, TypesMapper.CheckFieldExists decides whether the
 * entity has it. If it does, TypesMapper.GetStringProperty reads the value and is also given the
 * field name. If it does not, the message property stays null. The method is private to the
 * partial AssetMapper class, so only code in that class can call it.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each conditional evaluates only its chosen branch, so a member such as entity.socket is read
    /// only after CheckFieldExists has confirmed the key. A null property therefore marks a field
    /// the entity lacked, while a present field always gets a wrapper. The key strings are matched
    /// exactly and mix casing: "installedsize" and "enabledsize" are all lowercase, but
    /// "currentSpeed" is camel case. A new field must use the key exactly as the entity carries it.
    /// </summary>
    private static LinuxMemoryModule DynamicToLinuxMemoryModule(dynamic entity) =>
            new LinuxMemoryModule
            {
                LinuxMemoryModuleId = TypesMapper.CheckFieldExists(entity, "linuxMemoryModuleId")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.linuxMemoryModuleId, "linuxMemoryModuleId")
                    }
                    : null,
                Socket = TypesMapper.CheckFieldExists(entity, "socket")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.socket, "socket")
                    }
                    : null,
                BankConnections = TypesMapper.CheckFieldExists(entity, "bankConnections")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.bankConnections, "bankConnections")
                    }
                    : null,
                CurrentSpeed = TypesMapper.CheckFieldExists(entity, "currentSpeed")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.currentSpeed, "currentSpeed")
                    }
                    : null,
                Type = TypesMapper.CheckFieldExists(entity, "type")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.type, "type")
                    }
                    : null,
                Installedsize = TypesMapper.CheckFieldExists(entity, "installedsize")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.installedsize, "installedsize")
                    }
                    : null,
                Enabledsize = TypesMapper.CheckFieldExists(entity, "enabledsize")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.enabledsize, "enabledsize")
                    }
                    : null,
                ErrorStatus = TypesMapper.CheckFieldExists(entity, "errorStatus")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.errorStatus, "errorStatus")
                    }
                    : null,
                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new NullableString
                    {
                        Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged")
                    }
                    : null,
            };
}

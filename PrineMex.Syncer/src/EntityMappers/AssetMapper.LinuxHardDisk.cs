/*
 * Builds a LinuxHardDisk message from a dynamically typed record by copying eight text fields.
 * Each field is looked up by its camelCase name: if CheckFieldExists reports it absent, the
 * message property stays null; otherwise TypesMapper.GetStringProperty reads the value, which is
 * wrapped in a NullableString. The method is private, so only code inside AssetMapper can call it.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Stream.GRPC;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Linq.Expressions;
using SystemDate = System.DateTime;
namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The conditional operator evaluates only its chosen branch, so a member such as entity.size
    /// is read only after CheckFieldExists has returned true for that name.
    /// </summary>
    private static LinuxHardDisk DynamicToLinuxHardDisk(dynamic entity)
    {
        // An absent field yields a null property, while a present one always yields a
        // NullableString wrapper, whatever string GetStringProperty returns, so "missing" stays
        // distinct from "present".
        return new LinuxHardDisk
        {
            LinuxHardDiskId = !TypesMapper.CheckFieldExists(entity, "linuxHardDiskId") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.linuxHardDiskId, "linuxHardDiskId") },
            FileSystem = !TypesMapper.CheckFieldExists(entity, "fileSystem") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.fileSystem, "fileSystem") },
            Size = !TypesMapper.CheckFieldExists(entity, "size") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.size, "size") },
            Used = !TypesMapper.CheckFieldExists(entity, "used") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.used, "used") },
            Available = !TypesMapper.CheckFieldExists(entity, "available") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.available, "available") },
            Percentage = !TypesMapper.CheckFieldExists(entity, "percentage") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.percentage, "percentage") },
            MountedOn = !TypesMapper.CheckFieldExists(entity, "mountedOn") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.mountedOn, "mountedOn") },
            LastChanged = !TypesMapper.CheckFieldExists(entity, "lastChanged") ? null : new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
        };
    }
}

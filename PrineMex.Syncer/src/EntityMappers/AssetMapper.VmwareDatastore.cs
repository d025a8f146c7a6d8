/*
 * Turns a dynamically typed datastore record into a VmwareDatastore message, one field at a time.
 * Each key is first checked with TypesMapper.CheckFieldExists. A missing key leaves the property
 * null, while a present one is read through a TypesMapper getter and wrapped in a Nullable holder.
 * Nested disk data goes through DynamicToVmwareDiskList from the same partial class.
 */
using System;
using Google.Protobuf;
using Grpc.Core;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using Ralvorix.AssetCommon.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static VmwareDatastore DynamicToVmwareDatastore(dynamic entity)
    {
        var instance = new VmwareDatastore();
        // An absent key gives null rather than an empty wrapper, so consumers can tell a missing
        // field from a present one. For example, a record without internalKey leaves InternalKey
        // null.
        instance.InternalKey = TypesMapper.CheckFieldExists(entity, "internalKey") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.internalKey, "internalKey") } : null;
        instance.Uncommitted = TypesMapper.CheckFieldExists(entity, "uncommitted") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.uncommitted, "uncommitted") } : null;
        // The dynamic result is cast to bool at runtime, so a null or non-bool value from
        // GetDefaultProperty makes the cast throw.
        instance.Accessible = TypesMapper.CheckFieldExists(entity, "accessible") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.accessible, "accessible") } : null;
        instance.MultipleHostAccess = TypesMapper.CheckFieldExists(entity, "multipleHostAccess") ? new NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.multipleHostAccess, "multipleHostAccess") } : null;
        instance.Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.type, "type") } : null;
        instance.MaintenanceMode = TypesMapper.CheckFieldExists(entity, "maintenanceMode") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maintenanceMode, "maintenanceMode") } : null;
        // Size limits stay as the strings that were read, and nothing here parses them or converts
        // units.
        instance.MaxPhysicalRdmFileSize = TypesMapper.CheckFieldExists(entity, "maxPhysicalRdmFileSize") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maxPhysicalRdmFileSize, "maxPhysicalRdmFileSize") } : null;
        instance.MaxVirtualRdmFileSize = TypesMapper.CheckFieldExists(entity, "maxVirtualRdmFileSize") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maxVirtualRdmFileSize, "maxVirtualRdmFileSize") } : null;
        instance.MaxFileSize = TypesMapper.CheckFieldExists(entity, "maxFileSize") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maxFileSize, "maxFileSize") } : null;
        instance.MaxVirtualDiskCapacity = TypesMapper.CheckFieldExists(entity, "maxVirtualDiskCapacity") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maxVirtualDiskCapacity, "maxVirtualDiskCapacity") } : null;
        instance.MaxMemoryFileSize = TypesMapper.CheckFieldExists(entity, "maxMemoryFileSize") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.maxMemoryFileSize, "maxMemoryFileSize") } : null;
        // The timestamp is copied as a string, with no date parsing or validation.
        instance.Timestamp = TypesMapper.CheckFieldExists(entity, "timestamp") ? new NullableString { Data = (string)TypesMapper.GetStringProperty(entity.timestamp, "timestamp") } : null;
        // Disks are converted only when the key exists, so the list mapper never receives a
        // missing field.
        instance.Disks = TypesMapper.CheckFieldExists(entity, "disks") ? new NullableVmwareDiskList { Data = DynamicToVmwareDiskList(entity.disks) } : null;
        return instance;
    }
}

/*
 * Builds an IntuneDeviceApplication message from a dynamic entity by copying five fields, each put
 * in a nullable wrapper only when the entity has that field.
 */
using System;
using System.Collections.Concurrent;

namespace PrineMex.Syncer.EntityMappers;

using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

public static partial class AssetMapper
{
    private static IntuneDeviceApplication DynamicToIntuneDeviceApplication(dynamic entity)
    {
        var result = new IntuneDeviceApplication();
        // A field missing from the entity leaves the property null rather than a wrapper, so a
        // missing field stays distinct from a present one.
        result.IntuneId = TypesMapper.CheckFieldExists(entity, "intuneId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.intuneId, "intuneId") } : null;
        result.DisplayName = TypesMapper.CheckFieldExists(entity, "displayName") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.displayName, "displayName") } : null;
        result.Version = TypesMapper.CheckFieldExists(entity, "version") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.version, "version") } : null;
        // The size goes in a string wrapper, not a numeric one.
        result.SizeInByte = TypesMapper.CheckFieldExists(entity, "sizeInByte") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.sizeInByte, "sizeInByte") } : null;
        // The count is cast to long to fill the Int64 wrapper.
        result.DeviceCount = TypesMapper.CheckFieldExists(entity, "deviceCount") ? new NullableInt64 { Data = (long)TypesMapper.GetDefaultProperty(entity.deviceCount, "deviceCount") } : null;
        return result;
    }
}

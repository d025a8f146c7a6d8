/*
 * Builds a MacMemory message from a dynamic entity by copying seven keyed fields, each wrapped in
 * a NullableString. A field is filled only when its key exists on the entity; otherwise it stays
 * null, so a missing key differs from an empty value.
 */
using System;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static MacMemory DynamicToMacMemory(dynamic entity)
        {
            MacMemory metadata = new MacMemory();

            // Each field checks that the key exists before reading it, so an absent key gives null
            // rather than a wrapper.
            metadata.MacMemoryId = TypesMapper.CheckFieldExists(entity, "macMemoryId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "macMemoryId") } : null;
            metadata.Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "name") } : null;
            metadata.Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "size") } : null;
            metadata.Speed = TypesMapper.CheckFieldExists(entity, "speed") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "speed") } : null;
            metadata.Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "type") } : null;
            metadata.Status = TypesMapper.CheckFieldExists(entity, "status") ? new NullableString { Data = TypesMapper.GetStringProperty(entity, "status") } : null;
            // lastChanged is read with the date-time getter instead of the string one, but is
            // still stored in a NullableString.
            metadata.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastChanged") } : null;

            // The null-forgiving operator has no runtime effect, and metadata is never null here.
            return metadata!;
        }
    }
}

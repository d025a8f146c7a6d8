/*
 * Converts a loosely typed entity into a LinuxPhysicalVolume gRPC message, one field at a time.
 * Each field is first checked with TypesMapper.CheckFieldExists, and only then read through a
 * TypesMapper getter and wrapped in a nullable message type. NullableString is aliased to the
 * Ralvorix.Stream.GRPC type.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper {

    /// <summary>
    /// Fields missing from the entity stay null, so a missing value can be told apart from a
    /// present but empty one.
    /// </summary>
    private static LinuxPhysicalVolume DynamicToLinuxPhysicalVolume(dynamic entity) {
        // Text fields, including inUse, go through GetStringProperty into NullableString. Size,
        // free and used go through GetDefaultProperty into NullableInt64. Each getter also
        // receives the field name.
        return new LinuxPhysicalVolume {
            LinuxPhysicalVolumeId = TypesMapper.CheckFieldExists(entity, "linuxPhysicalVolumeId") ? new NullableString() {
                Data = TypesMapper.GetStringProperty(entity.linuxPhysicalVolumeId, "linuxPhysicalVolumeId")
            } : null,
            RelatedGroup = TypesMapper.CheckFieldExists(entity, "relatedGroup") ? new NullableString() {
                Data = TypesMapper.GetStringProperty(entity.relatedGroup, "relatedGroup")
            } : null,
            Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString() {
                Data = TypesMapper.GetStringProperty(entity.name, "name")
            } : null,
            Uuid = TypesMapper.CheckFieldExists(entity, "uuid") ? new NullableString() {
                Data = TypesMapper.GetStringProperty(entity.uuid, "uuid")
            } : null,
            Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableInt64() {
                Data = TypesMapper.GetDefaultProperty(entity.size, "size")
            } : null,
            Free = TypesMapper.CheckFieldExists(entity, "free") ? new NullableInt64() {
                Data = TypesMapper.GetDefaultProperty(entity.free, "free")
            } : null,
            Used = TypesMapper.CheckFieldExists(entity, "used") ? new NullableInt64() {
                Data = TypesMapper.GetDefaultProperty(entity.used, "used")
            } : null,
            InUse = TypesMapper.CheckFieldExists(entity, "inUse") ? new NullableString() {
                Data = TypesMapper.GetStringProperty(entity.inUse, "inUse")
            } : null,
        };
    }
}

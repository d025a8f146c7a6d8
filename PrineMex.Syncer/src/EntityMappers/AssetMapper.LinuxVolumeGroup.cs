/*
 * Maps a dynamically typed entity onto a gRPC LinuxVolumeGroup message, one property at a time.
 * Each property is first checked for presence with TypesMapper.CheckFieldExists, and only present
 * fields are read and wrapped in a Nullable message. The two nested volume collections go through
 * DynamicToLinuxLogicalVolumeList and DynamicToLinuxPhysicalVolumeList.
 */
using GrpcAssetCore = Ralvorix.Asset.GRPC;
using GrpcAssetCommmon = Ralvorix.AssetCommon.GRPC;
using GrpcStream = Ralvorix.Stream.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper {
    private static GrpcAssetCore.LinuxVolumeGroup DynamicToLinuxVolumeGroup(dynamic entity) {
        // A missing field leaves its property null, while a present field always gets a wrapper.
        // This lets a receiver tell "not sent" apart from the value in Data. For example, an
        // entity carrying only name "vg0" yields Name.Data "vg0" and nine null properties. Size
        // and Free assign a dynamic result to Int64 Data, so the value must convert to long at
        // runtime or the binder throws.
        GrpcAssetCore.LinuxVolumeGroup ret = new GrpcAssetCore.LinuxVolumeGroup {
            LinuxVolumeGroupId = TypesMapper.CheckFieldExists(entity, "linuxVolumeGroupId")
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.linuxVolumeGroupId, "linuxVolumeGroupId") }
                : null,
            Name = TypesMapper.CheckFieldExists(entity, "name")
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") }
                : null,
            Uuid = TypesMapper.CheckFieldExists(entity, "uuid")
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.uuid, "uuid") }
                : null,
            Size = TypesMapper.CheckFieldExists(entity, "size")
                ? new GrpcAssetCore.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.size, "size") }
                : null,
            Free = TypesMapper.CheckFieldExists(entity, "free")
                ? new GrpcAssetCore.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity.free, "free") }
                : null,
            Permissions = TypesMapper.CheckFieldExists(entity, "permissions")
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.permissions, "permissions") }
                : null,
            Status = TypesMapper.CheckFieldExists(entity, "status") 
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.status, "status") }
                : null,
            Format = TypesMapper.CheckFieldExists(entity, "format")
                ? new GrpcStream.NullableString { Data = TypesMapper.GetStringProperty(entity.format, "format") }
                : null,
            LinuxLogicalVolumes = TypesMapper.CheckFieldExists(entity, "linuxLogicalVolumes")
                ? new GrpcAssetCore.NullableLinuxLogicalVolumeList { Data = DynamicToLinuxLogicalVolumeList(entity.linuxLogicalVolumes) }
                : null,
            LinuxPhysicalVolumes = TypesMapper.CheckFieldExists(entity, "linuxPhysicalVolumes")
                ? new GrpcAssetCore.NullableLinuxPhysicalVolumeList { Data = DynamicToLinuxPhysicalVolumeList(entity.linuxPhysicalVolumes) }
                : null
        };
        // No field is required, so an entity with none of these fields still returns a message
        // with every property null.
        return ret;
    }
}

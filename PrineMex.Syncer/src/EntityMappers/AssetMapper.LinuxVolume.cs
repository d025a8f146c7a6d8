using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
namespace PrineMex.Syncer.EntityMappers
{
    /// <summary>
    /// Maps loosely typed inventory records to gRPC transport messages.
    /// </summary>
    public static partial class AssetMapper
    {
        /// <summary>
        /// Each field is set only when the source record has it; an absent field stays null so the
        /// receiver can tell "missing" from an empty string. The existence check must come before
        /// reading the member, because touching a missing member on a dynamic object can throw at
        /// runtime. The (NullableString) cast gives both branches of the conditional one type.
        /// </summary>
        private static LinuxVolume DynamicToLinuxVolume(dynamic entity) => new LinuxVolume
        {
            LinuxVolumeId = TypesMapper.CheckFieldExists(entity, "linuxVolumeId") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.linuxVolumeId, "linuxVolumeId") } : null,
            Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null,
            Size = TypesMapper.CheckFieldExists(entity, "size") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.size, "size") } : null,
            Mounted = TypesMapper.CheckFieldExists(entity, "mounted") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mounted, "mounted") } : null,
            Path = TypesMapper.CheckFieldExists(entity, "path") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.path, "path") } : null,
            MountPoint = TypesMapper.CheckFieldExists(entity, "mountPoint") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.mountPoint, "mountPoint") } : null,
            Label = TypesMapper.CheckFieldExists(entity, "label") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.label, "label") } : null,
            LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null
        };
    }
}

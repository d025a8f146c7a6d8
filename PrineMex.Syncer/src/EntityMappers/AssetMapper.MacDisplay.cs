/*
 * Builds a gRPC MacDisplay message from a dynamic entity, field by field. For each field,
 * TypesMapper.CheckFieldExists decides between a null wrapper and a populated one. Text fields
 * take their value from GetStringProperty inside the Stream NullableString wrapper, and flags take
 * theirs from GetDefaultProperty inside the Asset NullableBool wrapper. These aliases let the two
 * wrapper families, which come from different namespaces, sit side by side without full names.
 */
using Asset_NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using Stream_NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// A null wrapper is how the message marks a field that is absent from the entity, rather than
    /// empty. For example, an entity carrying only "name" and "online" yields Name and Online
    /// wrappers, and every other property stays null. The casts are resolved at run time because
    /// the entity is dynamic. BuiltIn, Main and Online therefore need the helper to return a bool,
    /// and any other value makes the cast throw.
    /// </summary>
    private static Ralvorix.Asset.GRPC.MacDisplay DynamicToMacDisplay(dynamic entity) => new Ralvorix.Asset.GRPC.MacDisplay
    {
        MacDisplayId = TypesMapper.CheckFieldExists(entity, "macDisplayId") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.macDisplayId, "macDisplayId") } : null,
        Name = TypesMapper.CheckFieldExists(entity, "name") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.name, "name") } : null,
        DeviceType = TypesMapper.CheckFieldExists(entity, "deviceType") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.deviceType, "deviceType") } : null,
        DisplayType = TypesMapper.CheckFieldExists(entity, "displayType") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.displayType, "displayType") } : null,
        BuiltIn = TypesMapper.CheckFieldExists(entity, "builtIn") ? new Asset_NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.builtIn, "builtIn") } : null,
        Depth = TypesMapper.CheckFieldExists(entity, "depth") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.depth, "depth") } : null,
        Main = TypesMapper.CheckFieldExists(entity, "main") ? new Asset_NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.main, "main") } : null,
        Mirror = TypesMapper.CheckFieldExists(entity, "mirror") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.mirror, "mirror") } : null,
        Online = TypesMapper.CheckFieldExists(entity, "online") ? new Asset_NullableBool { Data = (bool)TypesMapper.GetDefaultProperty(entity.online, "online") } : null,
        Resolution = TypesMapper.CheckFieldExists(entity, "resolution") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.resolution, "resolution") } : null,
        CoreImage = TypesMapper.CheckFieldExists(entity, "coreImage") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.coreImage, "coreImage") } : null,
        QuartzExtreme = TypesMapper.CheckFieldExists(entity, "quartzExtreme") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.quartzExtreme, "quartzExtreme") } : null,
        LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream_NullableString { Data = (string)TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") } : null,
    };
}

/*
 * Builds a CitrixVirtualDiskImage message from a loosely typed dynamic entity, as one piece of the
 * partial AssetMapper class. Each known field is copied only when the entity reports it, and is
 * wrapped in a nullable wrapper message. The using aliases fix NullableBool to the asset namespace
 * and NullableString to the stream namespace. The static TypesMapper import supplies the field
 * check and value readers.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using static PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each field is guarded by CheckFieldExists, so a field missing from the entity leaves that
    /// property at its default rather than failing. The quoted name must match the member read
    /// after it, so a rename has to change both.
    /// </summary>
    private static CitrixVirtualDiskImage DynamicToCitrixVirtualDiskImage(dynamic entity)
    {
        var asset = new CitrixVirtualDiskImage();

        if (CheckFieldExists(entity, "name")) asset.Name = new NullableString { Data = GetStringProperty(entity.name, "name") };
        if (CheckFieldExists(entity, "description")) asset.Description = new NullableString { Data = GetStringProperty(entity.description, "description") };
        // The reader's result is dynamic, so the conversion into the bool Data happens at run time
        // and throws if the value can't convert.
        if (CheckFieldExists(entity, "allowCaching")) asset.AllowCaching = new NullableBool { Data = GetDefaultProperty(entity.allowCaching, "allowCaching") };
        if (CheckFieldExists(entity, "isASnapshot")) asset.IsASnapshot = new NullableBool { Data = GetDefaultProperty(entity.isASnapshot, "isASnapshot") };
        if (CheckFieldExists(entity, "location")) asset.Location = new NullableString { Data = GetStringProperty(entity.location, "location") };
        if (CheckFieldExists(entity, "managed")) asset.Managed = new NullableBool { Data = GetDefaultProperty(entity.managed, "managed") };
        if (CheckFieldExists(entity, "metaDataLatest")) asset.MetaDataLatest = new NullableBool { Data = GetDefaultProperty(entity.metaDataLatest, "metaDataLatest") };
        if (CheckFieldExists(entity, "missing")) asset.Missing = new NullableBool { Data = GetDefaultProperty(entity.missing, "missing") };
        if (CheckFieldExists(entity, "onBoot")) asset.OnBoot = new NullableString { Data = GetStringProperty(entity.onBoot, "onBoot") };
        // Sizes such as physicalUtilisation and virtualSize are carried as strings, not numbers.
        if (CheckFieldExists(entity, "physicalUtilisation")) asset.PhysicalUtilisation = new NullableString { Data = GetStringProperty(entity.physicalUtilisation, "physicalUtilisation") };
        if (CheckFieldExists(entity, "readOnly")) asset.ReadOnly = new NullableBool { Data = GetDefaultProperty(entity.readOnly, "readOnly") };
        if (CheckFieldExists(entity, "sharable")) asset.Sharable = new NullableBool { Data = GetDefaultProperty(entity.sharable, "sharable") };
        if (CheckFieldExists(entity, "storageLock")) asset.StorageLock = new NullableBool { Data = GetDefaultProperty(entity.storageLock, "storageLock") };
        if (CheckFieldExists(entity, "tags")) asset.Tags = new NullableString { Data = GetStringProperty(entity.tags, "tags") };
        if (CheckFieldExists(entity, "type")) asset.Type = new NullableString { Data = GetStringProperty(entity.type, "type") };
        if (CheckFieldExists(entity, "virtualSize")) asset.VirtualSize = new NullableString { Data = GetStringProperty(entity.virtualSize, "virtualSize") };

        // The result is always a new object, even when the entity reports none of these fields.
        return asset;
    }
}

/*
 * Builds a CitrixStorage message from a dynamically typed entity, as part of the static
 * AssetMapper partial class. Each scalar field is read through TypesMapper only when present, then
 * wrapped in a NullableString or NullableBool. The two nested collections are filled afterwards,
 * one element at a time, by other mapping helpers of the same class.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.Stream.GRPC;
using System.Data;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        private static CitrixStorage DynamicToCitrixStorage(dynamic entity, string installKey)
        {
            // A field missing from the entity leaves its property null rather than a wrapper
            // holding some value. String fields are read with GetStringProperty and the four flags
            // with GetDefaultProperty, and each call also gets the field name.
            CitrixStorage citrixStorage = new()
            {
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.name, "name") } : null,
                Description = TypesMapper.CheckFieldExists(entity, "description") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.description, "description") } : null,
                PhysicAlsize = TypesMapper.CheckFieldExists(entity, "physicAlsize") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.physicAlsize, "physicAlsize") } : null,
                PhysicalUtilization = TypesMapper.CheckFieldExists(entity, "physicalUtilization") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.physicalUtilization, "physicalUtilization") } : null,
                Type = TypesMapper.CheckFieldExists(entity, "type") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.type, "type") } : null,
                ContentType = TypesMapper.CheckFieldExists(entity, "contentType") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.contentType, "contentType") } : null,
                Clustered = TypesMapper.CheckFieldExists(entity, "clustered") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.clustered, "clustered") } : null,
                IsToolsStorage = TypesMapper.CheckFieldExists(entity, "isToolsStorage") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.isToolsStorage, "isToolsStorage") } : null,
                LocalCache = TypesMapper.CheckFieldExists(entity, "localCache") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.localCache, "localCache") } : null,
                Shared = TypesMapper.CheckFieldExists(entity, "shared") ? new NullableBool { Data = TypesMapper.GetDefaultProperty(entity.shared, "shared") } : null,
                Tags = TypesMapper.CheckFieldExists(entity, "tags") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.tags, "tags") } : null,
                VirtualAlLocation = TypesMapper.CheckFieldExists(entity, "virtualAlLocation") ? new NullableString { Data = TypesMapper.GetStringProperty(entity.virtualAlLocation, "virtualAlLocation") } : null,
            };

            // The field's value must cast to IEnumerable<object>. Each element is mapped by
            // DynamicToCitrixPhysicalBlockDevice and appended. An absent field leaves the
            // collection as created, and an empty sequence adds nothing.
            if (TypesMapper.CheckFieldExists(entity, "physicalBlockDevices"))
                citrixStorage.PhysicalBlockDevices.AddRange(((IEnumerable<object>)entity.physicalBlockDevices).Select(e => DynamicToCitrixPhysicalBlockDevice(e)));

            // Disk images follow the same pattern, mapped element by element through
            // DynamicToCitrixVirtualDiskImage.
            if (TypesMapper.CheckFieldExists(entity, "virtualDiskImages"))
                citrixStorage.VirtualDiskImages.AddRange(((IEnumerable<object>)entity.virtualDiskImages).Select(e => DynamicToCitrixVirtualDiskImage(e)));

            return citrixStorage;
        }
    }
}

/*
 * Converts a dynamic source entity into a gRPC RecognitionInfo message, filling one wrapper per
 * source key. TypesMapper.CheckFieldExists decides each member: a present key gets a wrapper whose
 * Data comes from TypesMapper, while an absent key leaves the member null rather than an empty
 * wrapper. Most keys go through GetStringProperty, rank through GetDefaultProperty, and the three
 * metadata keys through the DynamicToBrandMetadata, DynamicToModelMetadata and DynamicToOsMetadata
 * converters.
 */
#region

using PrineMex.Syncer.Extensions;
using RecognitionInfo = Ralvorix.Asset.GRPC.RecognitionInfo;

#endregion

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Members of a dynamic entity bind at runtime, and each one is read only after
    /// CheckFieldExists passes for the same key. When adding or renaming a field, keep the checked
    /// string, the member name and the getter's name argument identical.
    /// </summary>
    private static RecognitionInfo DynamicToRecognitionInfo(dynamic entity)
    {
        // Each target-typed new() builds the wrapper type of its property. For example, an entity
        // holding only model and serial yields Model and Serial wrappers, and the other 19 members
        // stay null.
        var item = new RecognitionInfo
        {
            RecognitionInfoId = TypesMapper.CheckFieldExists(entity, "recognitionInfoId") ? new() { Data = TypesMapper.GetStringProperty(entity.recognitionInfoId, "recognitionInfoId") } : null,
            Rank = TypesMapper.CheckFieldExists(entity, "rank") ? new() { Data = TypesMapper.GetDefaultProperty(entity.rank, "rank") } : null,
            RecogType = TypesMapper.CheckFieldExists(entity, "recogType") ? new() { Data = TypesMapper.GetStringProperty(entity.recogType, "recogType") } : null,
            MacVendor = TypesMapper.CheckFieldExists(entity, "macVendor") ? new() { Data = TypesMapper.GetStringProperty(entity.macVendor, "macVendor") } : null,
            Model = TypesMapper.CheckFieldExists(entity, "model") ? new() { Data = TypesMapper.GetStringProperty(entity.model, "model") } : null,
            OsName = TypesMapper.CheckFieldExists(entity, "osName") ? new() { Data = TypesMapper.GetStringProperty(entity.osName, "osName") } : null,
            OsBuild = TypesMapper.CheckFieldExists(entity, "osBuild") ? new() { Data = TypesMapper.GetStringProperty(entity.osBuild, "osBuild") } : null,
            OsVersion = TypesMapper.CheckFieldExists(entity, "osVersion") ? new() { Data = TypesMapper.GetStringProperty(entity.osVersion, "osVersion") } : null,
            Brand = TypesMapper.CheckFieldExists(entity, "brand") ? new() { Data = TypesMapper.GetStringProperty(entity.brand, "brand") } : null,
            TypeName = TypesMapper.CheckFieldExists(entity, "typeName") ? new() { Data = TypesMapper.GetStringProperty(entity.typeName, "typeName") } : null,
            TypeGroupName = TypesMapper.CheckFieldExists(entity, "typeGroupName") ? new() { Data = TypesMapper.GetStringProperty(entity.typeGroupName, "typeGroupName") } : null,
            Serial = TypesMapper.CheckFieldExists(entity, "serial") ? new() { Data = TypesMapper.GetStringProperty(entity.serial, "serial") } : null,
            HwCpe = TypesMapper.CheckFieldExists(entity, "hwCpe") ? new() { Data = TypesMapper.GetStringProperty(entity.hwCpe, "hwCpe") } : null,
            FwCpe = TypesMapper.CheckFieldExists(entity, "fwCpe") ? new() { Data = TypesMapper.GetStringProperty(entity.fwCpe, "fwCpe") } : null,
            OsCpe = TypesMapper.CheckFieldExists(entity, "osCpe") ? new() { Data = TypesMapper.GetStringProperty(entity.osCpe, "osCpe") } : null,
            BrandMetadata = TypesMapper.CheckFieldExists(entity, "brandMetadata") ? new() { Data = DynamicToBrandMetadata(entity.brandMetadata) } : null,
            ModelMetadata = TypesMapper.CheckFieldExists(entity, "modelMetadata") ? new() { Data = DynamicToModelMetadata(entity.modelMetadata) } : null,
            OsMetadata = TypesMapper.CheckFieldExists(entity, "osMetadata") ? new() { Data = DynamicToOsMetadata(entity.osMetadata) } : null,
            OsId = TypesMapper.CheckFieldExists(entity, "osId") ? new() { Data = TypesMapper.GetStringProperty(entity.osId, "osId") } : null,
            BrandId = TypesMapper.CheckFieldExists(entity, "brandId") ? new() { Data = TypesMapper.GetStringProperty(entity.brandId, "brandId") } : null,
            ModelId = TypesMapper.CheckFieldExists(entity, "modelId") ? new() { Data = TypesMapper.GetStringProperty(entity.modelId, "modelId") } : null
        };

        // The message goes back unvalidated, so callers must treat any null wrapper as a key
        // missing from the source.
        return item;
    }
}

/*
 * Converts a dynamic entity into a gRPC AntiVirus message one field at a time. A field that exists
 * is wrapped in a nullable wrapper, and a field that is absent stays null, so receivers can tell
 * missing data from a present value. The aliases choose which imported namespace supplies each
 * wrapper type.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Stream.GRPC;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using NullableInt64 = Ralvorix.Asset.GRPC.NullableInt64;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using AntiVirus = Ralvorix.Asset.GRPC.AntiVirus;
using TypesMapper = PrineMex.Syncer.EntityMappers.TypesMapper;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Each property is read only after CheckFieldExists confirms it, so an absent key is never
    /// read from the dynamic object.
    /// </summary>
    private static AntiVirus DynamicToAntiVirus(dynamic entity) {
        AntiVirus antiVirus = new AntiVirus();
        antiVirus.AntiVirusId = TypesMapper.CheckFieldExists(entity, "antiVirusId") ? new NullableString {
            Data = TypesMapper.GetStringProperty(entity.antiVirusId, "antiVirusId")
        } : null;
        antiVirus.DisplayName = TypesMapper.CheckFieldExists(entity, "displayName") ? new NullableString {
            Data = TypesMapper.GetStringProperty(entity.displayName, "displayName")
        } : null;
        // GetDefaultProperty returns dynamic, so the conversion to the Int64 Data field happens at
        // runtime.
        antiVirus.ProductState = TypesMapper.CheckFieldExists(entity, "productState") ? new NullableInt64 {
            Data = TypesMapper.GetDefaultProperty(entity.productState, "productState")
        } : null;
        // The date value is stored as a string, formatted by GetDateTimeProperty.
        antiVirus.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString {
            Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged")
        } : null;
        // As with ProductState, the boolean conversion is resolved at runtime.
        antiVirus.OnAccessScanningEnabled = TypesMapper.CheckFieldExists(entity, "onAccessScanningEnabled") ? new NullableBool {
            Data = TypesMapper.GetDefaultProperty(entity.onAccessScanningEnabled, "onAccessScanningEnabled")
        } : null;
        antiVirus.ProductUpToDate = TypesMapper.CheckFieldExists(entity, "productUpToDate") ? new NullableBool {
            Data = TypesMapper.GetDefaultProperty(entity.productUpToDate, "productUpToDate")
        } : null;
        return antiVirus;
    }
}

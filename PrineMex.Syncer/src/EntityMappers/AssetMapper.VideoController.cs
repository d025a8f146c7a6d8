/*
 * Converts a dynamically typed record into the gRPC video controller message, one field at a time.
 * For each known key, CheckFieldExists decides whether the field is present: a present field is
 * read through a TypesMapper getter and wrapped in a nullable wrapper message, while an absent one
 * leaves the property null. Text fields go through GetStringProperty into the NullableString type
 * reached via the Stream alias, and numeric and boolean fields go through GetDefaultProperty into
 * the Asset NullableFloat and NullableBool types. The change timestamp goes through
 * GetDateTimeProperty. The method keeps no state and the assignments are independent, so their
 * order does not matter.
 */
using Stream = Ralvorix.Stream;
namespace PrineMex.Syncer.EntityMappers
{
    using Asset = Ralvorix.Asset.GRPC;

    public static partial class AssetMapper
    {
        /// <summary>
        /// The result separates a missing key, which gives a null wrapper, from a present key,
        /// whose value ends up in Data. Consumers can therefore tell an unsent field from a sent
        /// one. Because entity is dynamic, every TypesMapper call here is bound at runtime.
        /// </summary>
        static Asset.VideoController DynamicToVideoController(dynamic entity)
        {
            var result = new Asset.VideoController();
            // The member access entity.videoControllerId sits in the true branch of the
            // conditional, so it is evaluated only after CheckFieldExists reports the key, and an
            // absent key is never read. The string literal passed to both calls must match the
            // accessed member, and every block below repeats this pattern.
            result.VideoControllerId = TypesMapper.CheckFieldExists(entity, "videoControllerId") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.videoControllerId, "videoControllerId"),
            } : null;
            result.AdapterCompatibility = TypesMapper.CheckFieldExists(entity, "adapterCompatibility") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.adapterCompatibility, "adapterCompatibility"),
            } : null;
            // Each numeric field, including codes such as scan mode or architecture, is wrapped in
            // NullableFloat. The value returned by GetDefaultProperty is converted to the type of
            // Data when it is assigned.
            result.AdapterRam = TypesMapper.CheckFieldExists(entity, "adapterRam") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.adapterRam, "adapterRam"),
            } : null;
            result.AvailabilityId = TypesMapper.CheckFieldExists(entity, "availabilityId") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.availabilityId, "availabilityId"),
            } : null;
            result.Caption = TypesMapper.CheckFieldExists(entity, "caption") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.caption, "caption"),
            } : null;
            result.CurrentBitsPerPixel = TypesMapper.CheckFieldExists(entity, "currentBitsPerPixel") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentBitsPerPixel, "currentBitsPerPixel"),
            } : null;
            result.CurrentHorizontalResolution = TypesMapper.CheckFieldExists(entity, "currentHorizontalResolution") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentHorizontalResolution, "currentHorizontalResolution"),
            } : null;
            result.CurrentNumberOfColors = TypesMapper.CheckFieldExists(entity, "currentNumberOfColors") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentNumberOfColors, "currentNumberOfColors"),
            } : null;
            result.CurrentRefreshRate = TypesMapper.CheckFieldExists(entity, "currentRefreshRate") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentRefreshRate, "currentRefreshRate"),
            } : null;
            result.CurrentScanMode = TypesMapper.CheckFieldExists(entity, "currentScanMode") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentScanMode, "currentScanMode"),
            } : null;
            result.CurrentVerticalResolution = TypesMapper.CheckFieldExists(entity, "currentVerticalResolution") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.currentVerticalResolution, "currentVerticalResolution"),
            } : null;
            result.DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.deviceId, "deviceId"),
            } : null;
            result.DeviceSpecificPens = TypesMapper.CheckFieldExists(entity, "deviceSpecificPens") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.deviceSpecificPens, "deviceSpecificPens"),
            } : null;
            result.DriverVersion = TypesMapper.CheckFieldExists(entity, "driverVersion") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.driverVersion, "driverVersion"),
            } : null;
            result.MaxRefreshRate = TypesMapper.CheckFieldExists(entity, "maxRefreshRate") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.maxRefreshRate, "maxRefreshRate"),
            } : null;
            result.MinRefreshRate = TypesMapper.CheckFieldExists(entity, "minRefreshRate") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.minRefreshRate, "minRefreshRate"),
            } : null;
            // monochrome uses the same GetDefaultProperty getter as the numeric fields but lands
            // in NullableBool, so the runtime conversion on assignment to Data is what turns the
            // value into a boolean here.
            result.Monochrome = TypesMapper.CheckFieldExists(entity, "monochrome") ? new Asset.NullableBool
            {
                Data = TypesMapper.GetDefaultProperty(entity.monochrome, "monochrome"),
            } : null;
            result.NumberOfColorPlanes = TypesMapper.CheckFieldExists(entity, "numberOfColorPlanes") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.numberOfColorPlanes, "numberOfColorPlanes"),
            } : null;
            result.VideoArchitecture = TypesMapper.CheckFieldExists(entity, "videoArchitecture") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.videoArchitecture, "videoArchitecture"),
            } : null;
            result.VideoMemoryType = TypesMapper.CheckFieldExists(entity, "videoMemoryType") ? new Asset.NullableFloat
            {
                Data = TypesMapper.GetDefaultProperty(entity.videoMemoryType, "videoMemoryType"),
            } : null;
            result.VideoModeDescription = TypesMapper.CheckFieldExists(entity, "videoModeDescription") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetStringProperty(entity.videoModeDescription, "videoModeDescription"),
            } : null;
            // lastChanged is read with GetDateTimeProperty yet stored in a NullableString, so the
            // timestamp travels as text in whatever format that getter produces.
            result.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new Stream.GRPC.NullableString
            {
                Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged"),
            } : null;
            // Every property is assigned exactly once above, so the returned message has each
            // field either set to a wrapper or explicitly null.
            return result;
        }
    }
}

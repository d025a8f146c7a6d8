/*
 * Builds a gRPC SccmAsset message from a dynamic entity whose members are looked up by camel-case
 * key. Every field follows the same rule: TypesMapper.CheckFieldExists decides whether the key is
 * there, and if it is missing the field stays null rather than getting an empty wrapper. Present
 * values are wrapped by type. Text and dates go in NullableString, counts and codes in
 * NullableInt64, and the client flag in NullableBool. The nested adapter list and site are handed
 * to DynamicToSccmNetworkAdapterList and DynamicToSccmSite elsewhere in this partial class, so
 * those two mappers must accept the raw dynamic sub-objects.
 */
using System.IO;
using Google.Protobuf.Collections;
using Google.Protobuf;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The installKey argument is not used for any flat field. It is only passed through to the
        /// site mapping, together with fromSccmAsset set to true so DynamicToSccmSite knows which
        /// caller it is serving.
        /// </summary>
        private static Ralvorix.Asset.GRPC.SccmAsset DynamicToSccmAsset(dynamic entity, string installKey)
        {
            // Each call takes the dynamic entity as an argument, so C# binds it at runtime and the
            // result is dynamic. The Data assignments that come from GetDefaultProperty are
            // therefore converted to long or bool only when the code runs. A stored value that
            // cannot convert throws a runtime binder exception here, not a compile error.
            // lastScanDate is the only key read through GetDateTimeProperty, and its result still
            // goes into a NullableString. For sccmNetworkAdapters and sccmSite, entity.member is
            // read directly, so the conditional operator is what keeps a missing member from ever
            // being touched. Removing the CheckFieldExists guard would turn an absent key into a
            // runtime member-lookup failure instead of a null field.
            var grpcEntity = new Ralvorix.Asset.GRPC.SccmAsset
            {
                LastScanDate = TypesMapper.CheckFieldExists(entity, "lastScanDate") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetDateTimeProperty(entity, "lastScanDate") } : null,
                Name = TypesMapper.CheckFieldExists(entity, "name") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "name") } : null,
                ResourceId = TypesMapper.CheckFieldExists(entity, "resourceId") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "resourceId") } : null,
                OperatingSystemNameandVersion = TypesMapper.CheckFieldExists(entity, "operatingSystemNameandVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "operatingSystemNameandVersion") } : null,
                ResourceDomainORWorkgroup = TypesMapper.CheckFieldExists(entity, "resourceDomainORWorkgroup") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "resourceDomainORWorkgroup") } : null,
                FullDomainName = TypesMapper.CheckFieldExists(entity, "fullDomainName") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "fullDomainName") } : null,
                PcManufacturer = TypesMapper.CheckFieldExists(entity, "pcManufacturer") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "pcManufacturer") } : null,
                PcModel = TypesMapper.CheckFieldExists(entity, "pcModel") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "pcModel") } : null,
                NumberOfProcessors = TypesMapper.CheckFieldExists(entity, "numberOfProcessors") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity, "numberOfProcessors") } : null,
                TotalPhysicalMemory = TypesMapper.CheckFieldExists(entity, "totalPhysicalMemory") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "totalPhysicalMemory") } : null,
                BiosSerialNumber = TypesMapper.CheckFieldExists(entity, "biosSerialNumber") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "biosSerialNumber") } : null,
                OsCaption = TypesMapper.CheckFieldExists(entity, "osCaption") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "osCaption") } : null,
                OsName = TypesMapper.CheckFieldExists(entity, "osName") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "osName") } : null,
                CsdVersion = TypesMapper.CheckFieldExists(entity, "csdVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "csdVersion") } : null,
                OsManufacturer = TypesMapper.CheckFieldExists(entity, "osManufacturer") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "osManufacturer") } : null,
                OsSerialNumber = TypesMapper.CheckFieldExists(entity, "osSerialNumber") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "osSerialNumber") } : null,
                OsVersion = TypesMapper.CheckFieldExists(entity, "osVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "osVersion") } : null,
                NormSpeed = TypesMapper.CheckFieldExists(entity, "normSpeed") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity, "normSpeed") } : null,
                NumberOfCores = TypesMapper.CheckFieldExists(entity, "numberOfCores") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity, "numberOfCores") } : null,
                CpuManufacturer = TypesMapper.CheckFieldExists(entity, "cpuManufacturer") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "cpuManufacturer") } : null,
                IpAddress = TypesMapper.CheckFieldExists(entity, "ipAddress") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "ipAddress") } : null,
                IpNumeric = TypesMapper.CheckFieldExists(entity, "ipNumeric") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "ipNumeric") } : null,
                HasClient = TypesMapper.CheckFieldExists(entity, "hasClient") ? new Ralvorix.Asset.GRPC.NullableBool { Data = TypesMapper.GetDefaultProperty(entity, "hasClient") } : null,
                ClientEdition = TypesMapper.CheckFieldExists(entity, "clientEdition") ? new Ralvorix.Asset.GRPC.NullableInt64 { Data = TypesMapper.GetDefaultProperty(entity, "clientEdition") } : null,
                ClientVersion = TypesMapper.CheckFieldExists(entity, "clientVersion") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "clientVersion") } : null,
                CreationDate = TypesMapper.CheckFieldExists(entity, "creationDate") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "creationDate") } : null,
                CpuType = TypesMapper.CheckFieldExists(entity, "cpuType") ? new Ralvorix.Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity, "cpuType") } : null,
                SccmNetworkAdapters = TypesMapper.CheckFieldExists(entity, "sccmNetworkAdapters") ? new Ralvorix.Asset.GRPC.NullableSccmNetworkAdapterList { Data = DynamicToSccmNetworkAdapterList(entity.sccmNetworkAdapters) } : null,
                SccmSite = TypesMapper.CheckFieldExists(entity, "sccmSite") ? new Ralvorix.Asset.GRPC.NullableSccmSite { Data = DynamicToSccmSite(entity.sccmSite, installKey, fromSccmAsset: true) } : null,

            };

            // A new message is built on every call, and only keys present on the entity have a
            // non-null field.
            return grpcEntity;
        }
    }
}

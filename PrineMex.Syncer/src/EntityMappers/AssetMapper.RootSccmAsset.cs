/*
 * Converts a loosely typed SCCM asset record into an SccmAsset gRPC message, then attaches lookup
 * keys derived from its identifiers. DynamicToRootSccmAsset reads each known field only if
 * TypesMapper.CheckFieldExists finds it, and sends it through a TypesMapper getter chosen by the
 * target wrapper type. Network adapters go through DynamicToSccmNetworkAdapterList. After the
 * message is built, KeyMapper.BuildKey turns the asset, site and asset identifiers into keys, each
 * combined with the caller's installKey. The alias below makes every unqualified NullableString
 * here the Ralvorix.Stream.GRPC type, the same type the key lines name in full.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Stream = Ralvorix.Stream;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// installKey is used only in the three BuildKey calls, each paired with its own type
        /// label: SccmAsset, SccmSite or Asset. Because entity is dynamic, every member access and
        /// every TypesMapper call that takes entity.x is bound at run time, so a type mismatch
        /// surfaces as a runtime binder error rather than a compile error.
        /// </summary>
        private static SccmAsset DynamicToRootSccmAsset(dynamic entity, string installKey)
        {
            // Every property follows one pattern: an absent field leaves a null wrapper, and a
            // present field gets a new wrapper whose Data comes from a getter. For example, an
            // entity without "pcModel" yields PcModel == null, while one with it gets a
            // NullableString holding GetStringProperty's result. The getter is matched to the
            // wrapper type. Strings use GetStringProperty, lastScanDate uses GetDateTimeProperty
            // into a string wrapper, and the Int64 and bool wrappers use GetDefaultProperty.
            // creationDate goes through GetStringProperty, not the date-time getter.
            SccmAsset sccmAsset = new SccmAsset
            {
                SccmAssetId = !TypesMapper.CheckFieldExists(entity, "sccmAssetId") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.sccmAssetId, "sccmAssetId")
                },
                SccmSiteId = !TypesMapper.CheckFieldExists(entity, "sccmSiteId") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.sccmSiteId, "sccmSiteId")
                },
                AssetId = !TypesMapper.CheckFieldExists(entity, "assetId") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.assetId, "assetId")
                },
                LastScanDate = !TypesMapper.CheckFieldExists(entity, "lastScanDate") ? null : new NullableString
                {
                    Data = TypesMapper.GetDateTimeProperty(entity.lastScanDate, "lastScanDate")
                },
                Name = !TypesMapper.CheckFieldExists(entity, "name") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.name, "name")
                },
                ResourceId = !TypesMapper.CheckFieldExists(entity, "resourceId") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.resourceId, "resourceId")
                },
                OperatingSystemNameandVersion = !TypesMapper.CheckFieldExists(entity, "operatingSystemNameandVersion") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.operatingSystemNameandVersion, "operatingSystemNameandVersion")
                },
                ResourceDomainORWorkgroup = !TypesMapper.CheckFieldExists(entity, "resourceDomainORWorkgroup") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.resourceDomainORWorkgroup, "resourceDomainORWorkgroup")
                },
                FullDomainName = !TypesMapper.CheckFieldExists(entity, "fullDomainName") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.fullDomainName, "fullDomainName")
                },
                PcManufacturer = !TypesMapper.CheckFieldExists(entity, "pcManufacturer") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.pcManufacturer, "pcManufacturer")
                },
                PcModel = !TypesMapper.CheckFieldExists(entity, "pcModel") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.pcModel, "pcModel")
                },
                NumberOfProcessors = !TypesMapper.CheckFieldExists(entity, "numberOfProcessors") ? null : new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.numberOfProcessors, "numberOfProcessors")
                },
                TotalPhysicalMemory = !TypesMapper.CheckFieldExists(entity, "totalPhysicalMemory") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.totalPhysicalMemory, "totalPhysicalMemory")
                },
                BiosSerialNumber = !TypesMapper.CheckFieldExists(entity, "biosSerialNumber") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.biosSerialNumber, "biosSerialNumber")
                },
                OsCaption = !TypesMapper.CheckFieldExists(entity, "osCaption") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.osCaption, "osCaption")
                },
                OsName = !TypesMapper.CheckFieldExists(entity, "osName") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.osName, "osName")
                },
                CsdVersion = !TypesMapper.CheckFieldExists(entity, "csdVersion") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.csdVersion, "csdVersion")
                },
                OsManufacturer = !TypesMapper.CheckFieldExists(entity, "osManufacturer") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.osManufacturer, "osManufacturer")
                },
                OsSerialNumber = !TypesMapper.CheckFieldExists(entity, "osSerialNumber") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.osSerialNumber, "osSerialNumber")
                },
                OsVersion = !TypesMapper.CheckFieldExists(entity, "osVersion") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.osVersion, "osVersion")
                },
                NormSpeed = !TypesMapper.CheckFieldExists(entity, "normSpeed") ? null : new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.normSpeed, "normSpeed")
                },
                NumberOfCores = !TypesMapper.CheckFieldExists(entity, "numberOfCores") ? null : new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.numberOfCores, "numberOfCores")
                },
                CpuManufacturer = !TypesMapper.CheckFieldExists(entity, "cpuManufacturer") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cpuManufacturer, "cpuManufacturer")
                },
                IpAddress = !TypesMapper.CheckFieldExists(entity, "ipAddress") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.ipAddress, "ipAddress")
                },
                IpNumeric = !TypesMapper.CheckFieldExists(entity, "ipNumeric") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.ipNumeric, "ipNumeric")
                },
                HasClient = !TypesMapper.CheckFieldExists(entity, "hasClient") ? null : new NullableBool()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.hasClient, "hasClient")
                },
                ClientEdition = !TypesMapper.CheckFieldExists(entity, "clientEdition") ? null : new NullableInt64()
                {
                    Data = TypesMapper.GetDefaultProperty(entity.clientEdition, "clientEdition")
                },
                ClientVersion = !TypesMapper.CheckFieldExists(entity, "clientVersion") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.clientVersion, "clientVersion")
                },
                CreationDate = !TypesMapper.CheckFieldExists(entity, "creationDate") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.creationDate, "creationDate")
                },
                CpuType = !TypesMapper.CheckFieldExists(entity, "cpuType") ? null : new NullableString
                {
                    Data = TypesMapper.GetStringProperty(entity.cpuType, "cpuType")
                },
                SccmNetworkAdapters = !TypesMapper.CheckFieldExists(entity, "sccmNetworkAdapters") ? null : new NullableSccmNetworkAdapterList
                {
                    Data = DynamicToSccmNetworkAdapterList(entity.sccmNetworkAdapters)
                },
            };


            // Unlike the site and asset keys, this key is built without a presence check. The
            // entity must therefore carry sccmAssetId: if it is absent, SccmAssetId stays null and
            // reading its Data throws. This step must run after the initializer, because it reads
            // the SccmAssetId value that the initializer produced.
            sccmAsset.SccmAssetKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(sccmAsset.SccmAssetId.Data, "SccmAsset", installKey) };

            // The check tests whether the wrapper exists, which reflects whether the field was
            // present, not whether its Data is non-empty. When sccmSiteId is missing, SccmSiteKey
            // is simply left unset.
            if (sccmAsset.SccmSiteId != null)
            {
                // For example, with sccmSiteId present, its extracted string, the label "SccmSite"
                // and installKey are passed to BuildKey. The result is wrapped like the other
                // keys.
                sccmAsset.SccmSiteKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(sccmAsset.SccmSiteId.Data, "SccmSite", installKey) };
            }

            // An AssetKey is produced only when assetId was present, so a record without it
            // carries no asset key.
            if (sccmAsset.AssetId != null)
            {
                // assetCloudId is read straight from the entity with no TypesMapper conversion and
                // is not stored on the message. It only influences the key, and it falls back to
                // null when the field is missing.
                dynamic cloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;

                // cloudId is passed by name as an optional argument, so BuildKey receives it
                // alongside the usual identifier, label and installKey. Since cloudId is dynamic,
                // this call is also bound at run time.
                sccmAsset.AssetKey = new Stream.GRPC.NullableString { Data = KeyMapper.BuildKey(sccmAsset.AssetId.Data, "Asset", installKey, cloudId: cloudId) };
            }

            // The returned message keeps the distinction between absent and present fields: a
            // missing field is a null wrapper, while a present one is a wrapper even if its Data
            // is empty. Key properties are set only as the branches above allow.
            return sccmAsset;
        }
    }
}

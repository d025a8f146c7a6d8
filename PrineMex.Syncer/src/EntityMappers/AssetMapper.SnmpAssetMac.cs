/*
 * Converts a dynamic entity into an SnmpAssetMac gRPC message and derives its keys. Each field is
 * wrapped only if present, and absent ones stay null. A key for the record is built from its id
 * and the install key through KeyMapper.BuildKey. An asset key is added only when an asset id was
 * mapped.
 */
using Stream = Ralvorix.Stream;
using Asset = Ralvorix.Asset;
using System.Dynamic;
using PrineMex.Syncer;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity must carry snmpAssetMacId, because the key step below reads
        /// SnmpAssetMacId.Data without a null check.
        /// </summary>
        private static Asset.GRPC.SnmpAssetMac DynamicToSnmpAssetMac(
    dynamic entity,
    string installKey)
        {
            // A missing field yields null rather than a wrapper with default data, so absent and
            // empty values stay distinguishable. InterfaceIndex and Online go through
            // GetDefaultProperty, and every other field through GetStringProperty.
            var snmpAssetMac = new Asset.GRPC.SnmpAssetMac
            {
                SnmpAssetMacId = TypesMapper.CheckFieldExists(entity, "snmpAssetMacId")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.snmpAssetMacId, "snmpAssetMacId") }
                    : null,

                AssetId = TypesMapper.CheckFieldExists(entity, "assetId")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.assetId, "assetId") }
                    : null,

                InterfaceIndex = TypesMapper.CheckFieldExists(entity, "interfaceIndex")
                    ? new Asset.GRPC.NullableInt64
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.interfaceIndex, "interfaceIndex")
                    }
                    : null,

                AssetMacAddress = TypesMapper.CheckFieldExists(entity, "assetMacAddress")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.assetMacAddress, "assetMacAddress") }
                    : null,

                LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastChanged, "lastChanged") }
                    : null,

                Online = TypesMapper.CheckFieldExists(entity, "online")
                    ? new Asset.GRPC.NullableBool
                    {
                        Data = TypesMapper.GetDefaultProperty(entity.online, "online")
                    }
                    : null,

                LastSeen = TypesMapper.CheckFieldExists(entity, "lastSeen")
                    ? new Stream.GRPC.NullableString { Data = TypesMapper.GetStringProperty(entity.lastSeen, "lastSeen") }
                    : null
            };

            // This runs after the initializer because it needs the already mapped id. It passes
            // null for the two trailing BuildKey arguments.
            snmpAssetMac.SnmpAssetMacKey = new Stream.GRPC.NullableString
            {
                Data = KeyMapper.BuildKey(
                    snmpAssetMac.SnmpAssetMacId.Data,
                    "SnmpAssetMac",
                    installKey,
                    null,
                    null)
            };

            // When assetId was absent, AssetKey is left unset.
            if (snmpAssetMac.AssetId != null)
            {
                // The cloud id is optional and passes as null when assetCloudId is missing.
                dynamic cloudId = TypesMapper.CheckFieldExists(entity, "assetCloudId") ? entity.assetCloudId : null;

                snmpAssetMac.AssetKey = new Stream.GRPC.NullableString
                {
                    Data = KeyMapper.BuildKey(
                        snmpAssetMac.AssetId.Data,
                        "Asset",
                        installKey,
                        cloudId: cloudId)
                };
            }

            return snmpAssetMac;
        }
    }
}

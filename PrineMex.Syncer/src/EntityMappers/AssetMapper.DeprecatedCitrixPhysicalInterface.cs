/*
 * Converts a loosely typed dynamic record into the gRPC CitrixPhysicalInterface message, as one
 * part of the partial AssetMapper class. Each property is read through TypesMapper.
 * CheckFieldExists decides whether the field is set at all, and the value is then read with
 * GetStringProperty for text fields, or with GetDefaultProperty cast to bool for flags. Once the
 * message is built, KeyMapper.BuildKey turns the interface id, and the pool id if there is one,
 * into keys scoped by the install key. The NullableString alias fixes the unqualified name to the
 * Stream gRPC wrapper, while the bool wrapper is named by its full Asset namespace.
 */
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Model.AssetCommon;
using Ralvorix.Stream.GRPC;
using Google.Protobuf.WellKnownTypes;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using Ralvorix.Model.Asset;
using Ralvorix.Model.AsServer;
using Ralvorix.Model.Scanning;
using Ralvorix.Model.MasterData;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// Takes a dynamic entity with camelCase member names and an install key that scopes the
        /// keys it builds, and returns a new message. The entity must carry
        /// citrixPhysicalInterfaceId, because the key step further down reads that field's Data
        /// without a null check.
        /// </summary>
        private static Ralvorix.Asset.GRPC.CitrixPhysicalInterface DynamicToDeprecatedCitrixPhysicalInterface(dynamic entity, string installKey)
        {
            // Every field follows the same pattern. When CheckFieldExists finds the member, its
            // value is wrapped in a NullableString or NullableBool; when it does not, the field
            // stays null, so "not supplied" stays distinct from an empty string or false. For
            // example, an entity with mac but no ip yields Mac = { Data = value } and Ip = null.
            // Flags use a (bool) cast on the dynamic result, so a value that cannot be converted
            // to bool throws at run time instead of mapping to null. Lookups use the names exactly
            // as written, including physicAl and carier, so changing the spelling in either the
            // string or the member access stops it matching the entity.
            var result = new Ralvorix.Asset.GRPC.CitrixPhysicalInterface
            {
                CitrixPhysicalInterfaceId = TypesMapper.CheckFieldExists(entity, "citrixPhysicalInterfaceId")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.citrixPhysicalInterfaceId, "citrixPhysicalInterfaceId") }
                    : null,
                CitrixPoolId = TypesMapper.CheckFieldExists(entity, "citrixPoolId")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.citrixPoolId, "citrixPoolId") }
                    : null,
                DeviceName = TypesMapper.CheckFieldExists(entity, "deviceName")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.deviceName, "deviceName") }
                    : null,
                Mac = TypesMapper.CheckFieldExists(entity, "mac")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.mac, "mac") }
                    : null,
                Mtu = TypesMapper.CheckFieldExists(entity, "mtu")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.mtu, "mtu") }
                    : null,
                Speed = TypesMapper.CheckFieldExists(entity, "speed")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.speed, "speed")
                    }
                    : null,
                Ip = TypesMapper.CheckFieldExists(entity, "ip")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.ip, "ip") }
                    : null,
                Dns = TypesMapper.CheckFieldExists(entity, "dns")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.dns, "dns") }
                    : null,
                Gateway = TypesMapper.CheckFieldExists(entity, "gateway")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.gateway, "gateway") }
                    : null,
                Netmask = TypesMapper.CheckFieldExists(entity, "netmask")
                    ? new NullableString()
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.netmask, "netmask")
                    }
                    : null,
                Vendor = TypesMapper.CheckFieldExists(entity, "vendor")
                    ? new NullableString
                        { Data = (string)TypesMapper.GetStringProperty(entity.vendor, "vendor") }
                    : null,
                LastUpdated = TypesMapper.CheckFieldExists(entity, "lastUpdated")
                    ? new NullableString()
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.lastUpdated, "lastUpdated")
                    }
                    : null,
                CurrentlyAttached = TypesMapper.CheckFieldExists(entity, "currentlyAttached")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.currentlyAttached, "currentlyAttached")
                    }
                    : null,
                DisallowUnplug = TypesMapper.CheckFieldExists(entity, "disallowUnplug")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.disallowUnplug, "disallowUnplug")
                    }
                    : null,
                IpV6 = TypesMapper.CheckFieldExists(entity, "ipV6")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ipV6, "ipV6")
                    }
                    : null,
                Device = TypesMapper.CheckFieldExists(entity, "device")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.device, "device")
                    }
                    : null,
                IpConfigurationMode = TypesMapper.CheckFieldExists(entity, "ipConfigurationMode")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ipConfigurationMode, "ipConfigurationMode")
                    }
                    : null,
                IpV6ConfigurationMode = TypesMapper.CheckFieldExists(entity, "ipV6ConfigurationMode")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ipV6ConfigurationMode, "ipV6ConfigurationMode")
                    }
                    : null,
                IpV6Gateway = TypesMapper.CheckFieldExists(entity, "ipV6Gateway")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.ipV6Gateway, "ipV6Gateway")
                    }
                    : null,
                Managed = TypesMapper.CheckFieldExists(entity, "managed")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.managed, "managed")
                    }
                    : null,
                Management = TypesMapper.CheckFieldExists(entity, "management")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.management, "management")
                    }
                    : null,
                PhysicAl = TypesMapper.CheckFieldExists(entity, "physicAl")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.physicAl, "physicAl")
                    }
                    : null,
                PrimaryAddressType = TypesMapper.CheckFieldExists(entity, "primaryAddressType")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.primaryAddressType, "primaryAddressType")
                    }
                    : null,
                Carier = TypesMapper.CheckFieldExists(entity, "carier")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.carier, "carier")
                    }
                    : null,
                Duplex = TypesMapper.CheckFieldExists(entity, "duplex")
                    ? new Ralvorix.Asset.GRPC.NullableBool
                    {
                        Data = (bool)TypesMapper.GetDefaultProperty(entity.duplex, "duplex")
                    }
                    : null,
                DeviceId = TypesMapper.CheckFieldExists(entity, "deviceId")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.deviceId, "deviceId")
                    }
                    : null,
                PciBusPath = TypesMapper.CheckFieldExists(entity, "pciBusPath")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.pciBusPath, "pciBusPath")
                    }
                    : null,
                VendorId = TypesMapper.CheckFieldExists(entity, "vendorId")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.vendorId, "vendorId")
                    }
                    : null,
                VendorName = TypesMapper.CheckFieldExists(entity, "vendorName")
                    ? new NullableString
                    {
                        Data = (string)TypesMapper.GetStringProperty(entity.vendorName, "vendorName")
                    }
                    : null,
            };

            // Builds the interface key from the mapped id, the literal type name
            // CitrixPhysicalInterface and the install key, so equal ids from different installs or
            // entity types give BuildKey different inputs. This runs after the initializer because
            // it reads the mapped id. If citrixPhysicalInterfaceId was absent,
            // CitrixPhysicalInterfaceId is null and this line throws a NullReferenceException.
            result.CitrixPhysicalInterfaceKey = new NullableString
                { Data = KeyMapper.BuildKey(result.CitrixPhysicalInterfaceId.Data, "CitrixPhysicalInterface", installKey) };

            // The pool id is optional. Without citrixPoolId the pool key stays null, matching the
            // absent-field convention above; with it, the same BuildKey scheme is used under the
            // type name CitrixPool.
            if (result.CitrixPoolId != null)
            {
                // Both keys take the same installKey, so an interface and the pool it references
                // are keyed within the same install.
                result.CitrixPoolKey = new NullableString
                    { Data = KeyMapper.BuildKey(result.CitrixPoolId.Data, "CitrixPool", installKey) };
            }

            // Returns the message with each derived key set where its id exists; absent source
            // fields remain null and nothing else is checked here.
            return result;
        }
    }
}

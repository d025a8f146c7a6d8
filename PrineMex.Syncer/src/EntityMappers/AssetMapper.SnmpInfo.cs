/*
 * Converts one loosely typed SNMP interface record into an SnmpInfo gRPC message. Each scalar is
 * looked up by its source key with TypesMapper.CheckFieldExists. A present key is read through the
 * TypesMapper getter that matches the field's type and wrapped in a nullable wrapper message. A
 * missing key leaves that property null. The connectedAssetMacs items are flattened into the
 * repeated ConnectedDevices strings, and a new message is built on every call.
 */
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Sync.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;

namespace PrineMex.Syncer.EntityMappers
{
    public static partial class AssetMapper
    {
        /// <summary>
        /// The entity is dynamic, so member access such as entity.snmpInfoId binds at runtime. The
        /// conversion of each getter's result into a wrapper's Data type also happens at runtime.
        /// </summary>
        private static SnmpInfo DynamicToSnmpInfo(dynamic entity)
        {
            SnmpInfo snmpInfo = new();
            // In each line, the key passed to CheckFieldExists and to the getter matches the
            // member read from the entity. When adding a field, keep all three spellings
            // identical.
            snmpInfo.SnmpInfoId = TypesMapper.CheckFieldExists(entity, "snmpInfoId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.snmpInfoId, "snmpInfoId") } : null;
            // GetDefaultProperty returns a dynamic value, and assigning it to Data converts it to
            // Int64 at runtime.
            snmpInfo.InterfaceIndex = TypesMapper.CheckFieldExists(entity, "interfaceIndex") ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.interfaceIndex, "interfaceIndex") } : null;
            snmpInfo.InterfaceDescription = TypesMapper.CheckFieldExists(entity, "interfaceDescription") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceDescription, "interfaceDescription") } : null;
            snmpInfo.SnmpInterfaceTypeId = TypesMapper.CheckFieldExists(entity, "snmpInterfaceTypeId") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.snmpInterfaceTypeId, "snmpInterfaceTypeId") } : null;
            // MTU and speed are stored as floats. A source value that is a whole number is still
            // assigned through the same runtime conversion into NullableFloat.
            snmpInfo.InterfaceMtu = TypesMapper.CheckFieldExists(entity, "interfaceMtu") ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.interfaceMtu, "interfaceMtu") } : null;
            snmpInfo.InterfaceSpeed = TypesMapper.CheckFieldExists(entity, "interfaceSpeed") ? new NullableFloat() { Data = TypesMapper.GetDefaultProperty(entity.interfaceSpeed, "interfaceSpeed") } : null;
            snmpInfo.InterfaceIpAddress = TypesMapper.CheckFieldExists(entity, "interfaceIpAddress") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceIpAddress, "interfaceIpAddress") } : null;
            snmpInfo.InterfaceMask = TypesMapper.CheckFieldExists(entity, "interfaceMask") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceMask, "interfaceMask") } : null;
            snmpInfo.InterfaceMacAddress = TypesMapper.CheckFieldExists(entity, "interfaceMacAddress") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceMacAddress, "interfaceMacAddress") } : null;
            snmpInfo.InterfaceAdminStatus = TypesMapper.CheckFieldExists(entity, "interfaceAdminStatus") ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.interfaceAdminStatus, "interfaceAdminStatus") } : null;
            snmpInfo.InterfaceOperStatus = TypesMapper.CheckFieldExists(entity, "interfaceOperStatus") ? new NullableInt64() { Data = TypesMapper.GetDefaultProperty(entity.interfaceOperStatus, "interfaceOperStatus") } : null;
            // The timestamp goes through GetDateTimeProperty, but it lands in a NullableString.
            // The message therefore carries whatever string form that helper produces.
            snmpInfo.LastChanged = TypesMapper.CheckFieldExists(entity, "lastChanged") ? new NullableString() { Data = TypesMapper.GetDateTimeProperty(entity.lastChanged, "lastChanged") } : null;
            // Data is assigned straight from GetDefaultProperty, so the stored bool is whatever
            // that helper returns for upLink.
            snmpInfo.UpLink = TypesMapper.CheckFieldExists(entity, "upLink") ? new NullableBool() { Data = TypesMapper.GetDefaultProperty(entity.upLink, "upLink") } : null;
            snmpInfo.PortName = TypesMapper.CheckFieldExists(entity, "portName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.portName, "portName") } : null;
            snmpInfo.VLan = TypesMapper.CheckFieldExists(entity, "vLan") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.vLan, "vLan") } : null;
            snmpInfo.InterfaceName = TypesMapper.CheckFieldExists(entity, "interfaceName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceName, "interfaceName") } : null;
            snmpInfo.InterfaceAlias = TypesMapper.CheckFieldExists(entity, "interfaceAlias") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.interfaceAlias, "interfaceAlias") } : null;
            snmpInfo.DefaultGateway = TypesMapper.CheckFieldExists(entity, "defaultGateway") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.defaultGateway, "defaultGateway") } : null;
            snmpInfo.SnmpInterfaceTypeName = TypesMapper.CheckFieldExists(entity, "snmpInterfaceTypeName") ? new NullableString() { Data = TypesMapper.GetStringProperty(entity.snmpInterfaceTypeName, "snmpInterfaceTypeName") } : null;

            // When the key is absent, ConnectedDevices is left as the empty repeated field. It is
            // never set to null.
            if (TypesMapper.CheckFieldExists(entity, "connectedAssetMacs"))
            {
                foreach (var connectedDevicesItem in entity.connectedAssetMacs)
                {
                    // Only assetMacAddress is taken from each connected item, and the strings are
                    // appended in the source order.
                    snmpInfo.ConnectedDevices.Add(TypesMapper.GetStringProperty(connectedDevicesItem.assetMacAddress, "assetMacAddress"));
                }
            }
            return snmpInfo;
        }
    }
}

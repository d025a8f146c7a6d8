/*
 * Converts a dynamic entity record into an AzureNetworkInterface gRPC message and fills in its
 * cross-reference keys. Each field is copied only when TypesMapper reports it present, wrapped in
 * a NullableString or NullableBool, so fields absent from the entity stay null on the message.
 * Afterwards KeyMapper.BuildKey turns the interface id, and each related id that is present
 * (virtual machine, network security group, resource group), into a key scoped by the install key.
 * The method keeps no state between calls.
 */
using Google.Protobuf.Collections;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Sync.GRPC;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using NullableBool = Ralvorix.Asset.GRPC.NullableBool;
using AzureNetworkInterface = Ralvorix.Asset.GRPC.AzureNetworkInterface;

namespace PrineMex.Syncer.EntityMappers;

/// <summary>
/// Mapper for assets like computers.
/// </summary>
public static partial class AssetMapper
{
	private static AzureNetworkInterface DynamicToAzureNetworkInterface(dynamic entity, string installKey)
	{
		// String fields go through GetStringProperty and a string cast, and the three flags go
		// through GetDefaultProperty and a bool cast. The four key fields read here are
		// provisional, because the key-building steps after the initializer may replace them.
		var azureNetworkInterface = new AzureNetworkInterface
		{
			AzureNetworkInterfaceId = TypesMapper.CheckFieldExists(entity, "azureNetworkInterfaceId")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkInterfaceId, "azureNetworkInterfaceId")}
				: null,
			AzureVirtualMachineId = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineId")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureVirtualMachineId, "azureVirtualMachineId")}
				: null,
			AzureId = TypesMapper.CheckFieldExists(entity, "azureId")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureId, "azureId")}
				: null,
			Name = TypesMapper.CheckFieldExists(entity, "name")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.name, "name")}
				: null,
			Region = TypesMapper.CheckFieldExists(entity, "region")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.region, "region")}
				: null,
			Tags = TypesMapper.CheckFieldExists(entity, "tags")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.tags, "tags")}
				: null,
			ProvisioningState = TypesMapper.CheckFieldExists(entity, "provisioningState")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.provisioningState, "provisioningState")}
				: null,
			MacAddress = TypesMapper.CheckFieldExists(entity, "macAddress")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.macAddress, "macAddress")}
				: null,
			IsAcceleratedNetworkingEnabled = TypesMapper.CheckFieldExists(entity, "isAcceleratedNetworkingEnabled")
				? new NullableBool {Data = (bool)TypesMapper.GetDefaultProperty(entity.isAcceleratedNetworkingEnabled, "isAcceleratedNetworkingEnabled")}
				: null,
			IsIpForwardingEnabled = TypesMapper.CheckFieldExists(entity, "isIpForwardingEnabled")
				? new NullableBool {Data = (bool)TypesMapper.GetDefaultProperty(entity.isIpForwardingEnabled, "isIpForwardingEnabled")}
				: null,
			IsPrimaryNetworkInterface = TypesMapper.CheckFieldExists(entity, "isPrimaryNetworkInterface")
				? new NullableBool {Data = (bool)TypesMapper.GetDefaultProperty(entity.isPrimaryNetworkInterface, "isPrimaryNetworkInterface")}
				: null,
			InternalDnsNameLabel = TypesMapper.CheckFieldExists(entity, "internalDnsNameLabel")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.internalDnsNameLabel, "internalDnsNameLabel")}
				: null,
			InternalDomainNameSuffix = TypesMapper.CheckFieldExists(entity, "internalDomainNameSuffix")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.internalDomainNameSuffix, "internalDomainNameSuffix")}
				: null,
			InternalFqdn = TypesMapper.CheckFieldExists(entity, "internalFqdn")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.internalFqdn, "internalFqdn")}
				: null,
			DnsServers = TypesMapper.CheckFieldExists(entity, "dnsServers")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.dnsServers, "dnsServers")}
				: null,
			AppliedDnsServers = TypesMapper.CheckFieldExists(entity, "appliedDnsServers")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.appliedDnsServers, "appliedDnsServers")}
				: null,
			AzureNetworkSecurityGroupId = TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroupId")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkSecurityGroupId, "azureNetworkSecurityGroupId")}
				: null,
			AzureResourceGroupId = TypesMapper.CheckFieldExists(entity, "azureResourceGroupId")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupId, "azureResourceGroupId")}
				: null,
			AzureNetworkInterfaceKey = TypesMapper.CheckFieldExists(entity, "azureNetworkInterfaceKey")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkInterfaceKey, "azureNetworkInterfaceKey")}
				: null,
			AzureVirtualMachineKey = TypesMapper.CheckFieldExists(entity, "azureVirtualMachineKey")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureVirtualMachineKey, "azureVirtualMachineKey")}
				: null,
			AzureNetworkSecurityGroupKey = TypesMapper.CheckFieldExists(entity, "azureNetworkSecurityGroupKey")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureNetworkSecurityGroupKey, "azureNetworkSecurityGroupKey")}
				: null,
			AzureResourceGroupKey = TypesMapper.CheckFieldExists(entity, "azureResourceGroupKey")
				? new NullableString {Data = (string)TypesMapper.GetStringProperty(entity.azureResourceGroupKey, "azureResourceGroupKey")}
				: null,
		};

		// The interface key is rebuilt from the id on every call, so any azureNetworkInterfaceKey
		// read from the entity is always discarded. This step reads AzureNetworkInterfaceId.Data
		// without a null check, so the entity must carry azureNetworkInterfaceId. If it does not,
		// the property is null and this line throws.
		azureNetworkInterface.AzureNetworkInterfaceKey = new NullableString { Data = KeyMapper.BuildKey(azureNetworkInterface.AzureNetworkInterfaceId.Data, "AzureNetworkInterface", installKey)};
		// A related key is rebuilt only when its id was present. Otherwise the field keeps
		// whatever the initializer set. For example, an entity with azureVirtualMachineKey but no
		// azureVirtualMachineId keeps that incoming key unchanged. An entity with neither leaves
		// AzureVirtualMachineKey null.
		if (azureNetworkInterface.AzureVirtualMachineId != null) azureNetworkInterface.AzureVirtualMachineKey = new NullableString { Data = KeyMapper.BuildKey(azureNetworkInterface.AzureVirtualMachineId.Data, "AzureVirtualMachine", installKey)};
		// Same rule as the virtual machine key, using the "AzureNetworkSecurityGroup" label. The
		// security group key is derived only when AzureNetworkSecurityGroupId exists, and
		// otherwise the value read from the entity, or null, stands.
		if (azureNetworkInterface.AzureNetworkSecurityGroupId != null) azureNetworkInterface.AzureNetworkSecurityGroupKey = new NullableString { Data = KeyMapper.BuildKey(azureNetworkInterface.AzureNetworkSecurityGroupId.Data, "AzureNetworkSecurityGroup", installKey)};
		// Same rule again for the resource group, using the "AzureResourceGroup" label. Each call
		// passes a different type label with the same installKey.
		if (azureNetworkInterface.AzureResourceGroupId != null) azureNetworkInterface.AzureResourceGroupKey = new NullableString { Data = KeyMapper.BuildKey(azureNetworkInterface.AzureResourceGroupId.Data, "AzureResourceGroup", installKey)};

		// The returned message has every field either null or wrapped, and its interface key is
		// always derived rather than taken from the input.
		return azureNetworkInterface;
	}
}

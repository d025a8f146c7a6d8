// Stand-in for Azure.ResourceManager.Network: the resources and their data, read from the ARM JSON
// ({ id, name, location, tags, properties: { ... } }), with the fields the Azure agent reads.
using System.Text.Json;
using Azure.Core;
using Azure.ResourceManager.Network.Models;

namespace Azure.ResourceManager.Network
{
    public class NetworkInterfaceResource
    {
        public NetworkInterfaceResource(NetworkInterfaceData data) { Data = data; }
        public virtual ResourceIdentifier Id => Data.Id;
        public virtual NetworkInterfaceData Data { get; }
    }

    public class NetworkSecurityGroupResource
    {
        public NetworkSecurityGroupResource(NetworkSecurityGroupData data) { Data = data; }
        public virtual ResourceIdentifier Id => Data.Id;
        public virtual NetworkSecurityGroupData Data { get; }
    }

    public class VirtualNetworkResource
    {
        public VirtualNetworkResource(VirtualNetworkData data) { Data = data; }
        public virtual ResourceIdentifier Id => Data.Id;
        public virtual VirtualNetworkData Data { get; }
    }

    public class PublicIPAddressResource
    {
        public PublicIPAddressResource(PublicIPAddressData data) { Data = data; }
        public virtual ResourceIdentifier Id => Data.Id;
        public virtual PublicIPAddressData Data { get; }
    }

    /// <summary>Fields every ARM resource carries, and readers for its "properties" object.</summary>
    public abstract class NetworkResourceData
    {
        protected NetworkResourceData(JsonElement json)
        {
            Id = Json.Id(json, "id");
            Name = Json.String(json, "name");
            string location = Json.String(json, "location");
            Location = location is null ? null : new AzureLocation(location);
            if (json.TryGetProperty("tags", out JsonElement tags) && tags.ValueKind == JsonValueKind.Object)
            {
                Tags = tags.EnumerateObject().ToDictionary(tag => tag.Name, tag => tag.Value.GetString());
            }

            Properties = json.TryGetProperty("properties", out JsonElement properties) ? properties : default;
            ProvisioningState = Json.String(Properties, "provisioningState");
        }

        public ResourceIdentifier Id { get; }
        public string Name { get; }
        public AzureLocation? Location { get; }
        public IDictionary<string, string> Tags { get; }
        public string ProvisioningState { get; }
        protected JsonElement Properties { get; }
    }

    /// <summary>A reference to another resource: { "id": ... }.</summary>
    public class WritableSubResource
    {
        internal WritableSubResource(JsonElement json) { Id = Json.Id(json, "id"); }
        public ResourceIdentifier Id { get; }

        internal static WritableSubResource Read(JsonElement parent, string name) =>
            parent.ValueKind == JsonValueKind.Object && parent.TryGetProperty(name, out JsonElement json) && json.ValueKind == JsonValueKind.Object
                ? new WritableSubResource(json)
                : null;
    }

    public class NetworkInterfaceData : NetworkResourceData
    {
        public NetworkInterfaceData(JsonElement json) : base(json)
        {
            MacAddress = Json.String(Properties, "macAddress");
            EnableAcceleratedNetworking = Json.Bool(Properties, "enableAcceleratedNetworking");
            EnableIPForwarding = Json.Bool(Properties, "enableIPForwarding");
            Primary = Json.Bool(Properties, "primary");
            DnsSettings = new NetworkInterfaceDnsSettings(Json.Object(Properties, "dnsSettings"));
            NetworkSecurityGroup = WritableSubResource.Read(Properties, "networkSecurityGroup");
            IPConfigurations = Json.Array(Properties, "ipConfigurations").Select(item => new NetworkInterfaceIPConfigurationData(item)).ToList();
        }

        public string MacAddress { get; }
        public bool? EnableAcceleratedNetworking { get; }
        public bool? EnableIPForwarding { get; }
        public bool? Primary { get; }
        public NetworkInterfaceDnsSettings DnsSettings { get; }
        public WritableSubResource NetworkSecurityGroup { get; }
        public IList<NetworkInterfaceIPConfigurationData> IPConfigurations { get; }
    }

    public class NetworkInterfaceDnsSettings
    {
        internal NetworkInterfaceDnsSettings(JsonElement json)
        {
            DnsServers = Json.Array(json, "dnsServers").Select(item => item.GetString()).ToList();
            AppliedDnsServers = Json.Array(json, "appliedDnsServers").Select(item => item.GetString()).ToList();
            InternalDnsNameLabel = Json.String(json, "internalDnsNameLabel");
            InternalDomainNameSuffix = Json.String(json, "internalDomainNameSuffix");
            InternalFqdn = Json.String(json, "internalFqdn");
        }

        public IList<string> DnsServers { get; }
        public IReadOnlyList<string> AppliedDnsServers { get; }
        public string InternalDnsNameLabel { get; }
        public string InternalDomainNameSuffix { get; }
        public string InternalFqdn { get; }
    }

    public class NetworkInterfaceIPConfigurationData : NetworkResourceData
    {
        public NetworkInterfaceIPConfigurationData(JsonElement json) : base(json)
        {
            PrivateIPAddress = Json.String(Properties, "privateIPAddress");
            PrivateIPAddressVersion = Json.String(Properties, "privateIPAddressVersion");
            PrivateIPAllocationMethod = Json.String(Properties, "privateIPAllocationMethod");
            Primary = Json.Bool(Properties, "primary");
            PublicIPAddress = WritableSubResource.Read(Properties, "publicIPAddress");
            Subnet = WritableSubResource.Read(Properties, "subnet");
        }

        public string PrivateIPAddress { get; }
        public string PrivateIPAddressVersion { get; }
        public string PrivateIPAllocationMethod { get; }
        public bool? Primary { get; }
        public WritableSubResource PublicIPAddress { get; }
        public WritableSubResource Subnet { get; }
    }

    public class PublicIPAddressData : NetworkResourceData
    {
        public PublicIPAddressData(JsonElement json) : base(json)
        {
            IPAddress = Json.String(Properties, "ipAddress");
            PublicIPAddressVersion = Json.String(Properties, "publicIPAddressVersion");
            PublicIPAllocationMethod = Json.String(Properties, "publicIPAllocationMethod");
            JsonElement dns = Json.Object(Properties, "dnsSettings");
            DnsSettings = dns.ValueKind == JsonValueKind.Object ? new PublicIPAddressDnsSettings(dns) : null;
            IdleTimeoutInMinutes = Json.Int(Properties, "idleTimeoutInMinutes");
        }

        public string IPAddress { get; }
        public string PublicIPAddressVersion { get; }
        public string PublicIPAllocationMethod { get; }
        public PublicIPAddressDnsSettings DnsSettings { get; }
        public int? IdleTimeoutInMinutes { get; }
    }

    public class PublicIPAddressDnsSettings
    {
        internal PublicIPAddressDnsSettings(JsonElement json)
        {
            Fqdn = Json.String(json, "fqdn");
            ReverseFqdn = Json.String(json, "reverseFqdn");
        }

        public string Fqdn { get; }
        public string ReverseFqdn { get; }
    }

    public class NetworkSecurityGroupData : NetworkResourceData
    {
        public NetworkSecurityGroupData(JsonElement json) : base(json)
        {
            SecurityRules = Json.Array(Properties, "securityRules").Select(item => new SecurityRuleData(item)).ToList();
            DefaultSecurityRules = Json.Array(Properties, "defaultSecurityRules").Select(item => new SecurityRuleData(item)).ToList();
        }

        public IList<SecurityRuleData> SecurityRules { get; }
        public IReadOnlyList<SecurityRuleData> DefaultSecurityRules { get; }
    }

    public class SecurityRuleData : NetworkResourceData
    {
        public SecurityRuleData(JsonElement json) : base(json)
        {
            Access = Json.String(Properties, "access");
            Priority = Json.Int(Properties, "priority");
            Description = Json.String(Properties, "description");
            Direction = Json.String(Properties, "direction");
            string protocol = Json.String(Properties, "protocol");
            Protocol = protocol is null ? null : new SecurityRuleProtocol(protocol);
            DestinationPortRange = Json.String(Properties, "destinationPortRange");
            SourcePortRange = Json.String(Properties, "sourcePortRange");
            DestinationAddressPrefix = Json.String(Properties, "destinationAddressPrefix");
            SourceAddressPrefix = Json.String(Properties, "sourceAddressPrefix");
        }

        public string Access { get; }
        public int? Priority { get; }
        public string Description { get; }
        public string Direction { get; }
        public SecurityRuleProtocol? Protocol { get; }
        public string DestinationPortRange { get; }
        public string SourcePortRange { get; }
        public string DestinationAddressPrefix { get; }
        public string SourceAddressPrefix { get; }
    }

    public class VirtualNetworkData : NetworkResourceData
    {
        public VirtualNetworkData(JsonElement json) : base(json)
        {
            EnableDdosProtection = Json.Bool(Properties, "enableDdosProtection");
            EnableVmProtection = Json.Bool(Properties, "enableVmProtection");
            Subnets = Json.Array(Properties, "subnets").Select(item => new SubnetData(item)).ToList();
        }

        public bool? EnableDdosProtection { get; }
        public bool? EnableVmProtection { get; }
        public IList<SubnetData> Subnets { get; }
    }

    public class SubnetData : NetworkResourceData
    {
        public SubnetData(JsonElement json) : base(json)
        {
            AddressPrefix = Json.String(Properties, "addressPrefix");
            NetworkSecurityGroup = WritableSubResource.Read(Properties, "networkSecurityGroup");
            IPConfigurations = Json.Array(Properties, "ipConfigurations").Select(item => new WritableSubResource(item)).ToList();
        }

        public string AddressPrefix { get; }
        public WritableSubResource NetworkSecurityGroup { get; }
        public IReadOnlyList<WritableSubResource> IPConfigurations { get; }
    }

    internal static class Json
    {
        internal static JsonElement Object(JsonElement parent, string name) =>
            parent.ValueKind == JsonValueKind.Object && parent.TryGetProperty(name, out JsonElement value) ? value : default;

        internal static IEnumerable<JsonElement> Array(JsonElement parent, string name)
        {
            JsonElement value = Object(parent, name);
            return value.ValueKind == JsonValueKind.Array ? value.EnumerateArray() : Enumerable.Empty<JsonElement>();
        }

        internal static string String(JsonElement parent, string name)
        {
            JsonElement value = Object(parent, name);
            return value.ValueKind == JsonValueKind.String ? value.GetString() : null;
        }

        internal static bool? Bool(JsonElement parent, string name)
        {
            JsonElement value = Object(parent, name);
            return value.ValueKind == JsonValueKind.True ? true : value.ValueKind == JsonValueKind.False ? false : null;
        }

        internal static int? Int(JsonElement parent, string name)
        {
            JsonElement value = Object(parent, name);
            return value.ValueKind == JsonValueKind.Number && value.TryGetInt32(out int number) ? number : null;
        }

        internal static ResourceIdentifier Id(JsonElement parent, string name)
        {
            string id = String(parent, name);
            return id is null ? null : new ResourceIdentifier(id);
        }
    }
}

namespace Azure.ResourceManager.Network.Models
{
    /// <summary>The protocol of a security rule ("Tcp", "Udp", "Icmp", "*", ...).</summary>
    public readonly struct SecurityRuleProtocol : IEquatable<SecurityRuleProtocol>
    {
        private readonly string _value;

        public SecurityRuleProtocol(string value) { _value = value; }

        public static SecurityRuleProtocol Asterisk { get; } = new SecurityRuleProtocol("*");

        public static bool operator ==(SecurityRuleProtocol left, SecurityRuleProtocol right) => left.Equals(right);

        public static bool operator !=(SecurityRuleProtocol left, SecurityRuleProtocol right) => !left.Equals(right);

        public bool Equals(SecurityRuleProtocol other) => string.Equals(_value, other._value, StringComparison.InvariantCultureIgnoreCase);

        public override bool Equals(object obj) => obj is SecurityRuleProtocol other && Equals(other);

        public override int GetHashCode() => _value?.ToLowerInvariant().GetHashCode() ?? 0;

        public override string ToString() => _value;
    }
}

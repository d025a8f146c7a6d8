using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace PrineMex.Domain.AzureScanning
{
    public partial class NetworkInterface
    {
        /// <summary>
        /// The private address version of the interface's primary IP configuration (else its first).
        /// </summary>
        [NotMapped]
        public string PrivateIpAddressVersion =>
            (IpConfigurations?.FirstOrDefault(c => c.IsPrimary) ?? IpConfigurations?.FirstOrDefault())?.PrivateIpAddressVersion;

        /// <summary>
        /// The DNS domain Azure gives the interface (its internal domain name suffix).
        /// </summary>
        [NotMapped]
        public string DnsSettings => InternalDomainNameSuffix;

        /// <summary>
        /// A copy with the same ids, settings and IP configurations (each copied).
        /// </summary>
        public NetworkInterface Clone()
        {
            return new NetworkInterface
            {
                Id = Id,
                AzureId = AzureId,
                Name = Name,
                Region = Region,
                ProvisioningState = ProvisioningState,
                Tags = Tags?.ToDictionary(x => x.Key, x => x.Value),
                MacAddress = MacAddress,
                IsPrimaryNetworkInterface = IsPrimaryNetworkInterface,
                IsAcceleratedNetworkingEnabled = IsAcceleratedNetworkingEnabled,
                IsIpForwardingEnabled = IsIpForwardingEnabled,
                InternalDnsNameLabel = InternalDnsNameLabel,
                InternalFqdn = InternalFqdn,
                InternalDomainNameSuffix = InternalDomainNameSuffix,
                NetworkSecurityGroup = NetworkSecurityGroup,
                NetworkSecurityGroupId = NetworkSecurityGroupId,
                DnsServers = DnsServers?.ToList(),
                AppliedDnsServers = AppliedDnsServers?.ToList(),
                ResourceGroupId = ResourceGroupId,
                AzureVirtualMachineId = AzureVirtualMachineId,
                IpConfigurations = IpConfigurations?.Select(c => new NetworkInterfaceIpConfiguration(c)).ToList()
            };
        }
    }

    public partial class AzureVirtualMachine
    {
        /// <summary>
        /// Public IP of the primary IP configuration of the primary interface; null when there is none.
        /// </summary>
        public string GetIpAddress()
        {
            var networkInterface = NetworkInterfaces?.FirstOrDefault(x => x.IsPrimaryNetworkInterface);
            return networkInterface?.IpConfigurations?.FirstOrDefault(x => x.IsPrimary)?.PublicIpAddress;
        }

        /// <summary>
        /// MAC of the primary interface, or null when none is flagged primary.
        /// </summary>
        public string GetMacAddress()
        {
            return NetworkInterfaces?.FirstOrDefault(x => x.IsPrimaryNetworkInterface)?.MacAddress;
        }

        /// <summary>
        /// One MAC per interface, in list order.
        /// </summary>
        public List<string> GetMacAddresses()
        {
            return (NetworkInterfaces ?? new List<NetworkInterface>()).Select(x => x.MacAddress).ToList();
        }
    }

    public partial class AzureScanningFilter
    {
        /// <summary>
        /// A subscription filter (the console's or the cloud link's) takes a whole subscription in; the
        /// other filters narrow a scan to the resource groups they name.
        /// </summary>
        public bool IsIncludeAll() => Type is AzureFilterType.Subscription or AzureFilterType.SubscriptionInclude;
    }
}

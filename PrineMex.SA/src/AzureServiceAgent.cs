/*
 * Reads an Azure subscription through the Resource Manager SDK with a client-secret credential and
 * turns its resource groups, managed disks, network security groups, network interfaces, virtual
 * networks and virtual machines into the application's scanning domain objects. It also checks
 * whether a credential can reach a subscription or resource group, mapping SDK and
 * identity-library exceptions onto CredentialCheckResult values instead of throwing. Every public
 * scan method goes through Scan, which builds the client, resolves the subscription and the
 * resource-group list, then runs the per-type readers against one shared name-to-group dictionary
 * that they all fill. The readers consume each other's results, so disks and security groups are
 * read first, then interfaces, then networks, and virtual machines last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Azure;
using Azure.Core;
using Azure.Identity;
using Azure.ResourceManager;
using Azure.ResourceManager.Compute;
using Azure.ResourceManager.Compute.Models;
using Azure.ResourceManager.Network;
using Azure.ResourceManager.Network.Models;
using Azure.ResourceManager.Resources;
using PrineMex.Domain;
using PrineMex.Domain.AzureScanning;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Microsoft.Identity.Client;
using LogLevel = PrineMex.Logging.LogLevel;

namespace PrineMex.SA;

public partial class AzureServiceAgent : IAzureServiceAgent
{
    /// <summary>
    /// Uses the subscription the SDK reports as default for the credential. A null or empty name
    /// list means every resource group in it.
    /// </summary>
    public List<ResourceGroup> ScanDefaultSubscription(string tenantId, string appId, string secret, DateTime databaseTime, List<string> resourceGroupNames = null)
    {
        Log($"Scanning default subscription for tenant '{tenantId}' and application '{appId}'.", null, LogLevel.Verbose);
        return Scan(tenantId, appId, secret, databaseTime, null, null, resourceGroupNames);
    }

    /// <summary>
    /// Targets one subscription by id. A null or empty id falls back to the default subscription in
    /// GetSubscriptionResource.
    /// </summary>
    public List<ResourceGroup> ScanSubscription(string tenantId, string appId, string secret, DateTime databaseTime, string subscriptionId, List<string> resourceGroupNames = null)
    {
        Log($"Scanning subscription '{subscriptionId}'.", null, LogLevel.Verbose);
        return Scan(tenantId, appId, secret, databaseTime, subscriptionId, null, resourceGroupNames);
    }

    /// <summary>
    /// Same as ScanSubscription, except the name list is required: it is joined into the log
    /// message before Scan is reached.
    /// </summary>
    public List<ResourceGroup> ScanResourceGroup(string tenantId, string appId, string secret, DateTime databaseTime, string subscriptionId, List<string> resourceGroupNames)
    {
        Log($"Scanning resource groups '{string.Join(", ", resourceGroupNames)}'.", null, LogLevel.Verbose);
        return Scan(tenantId, appId, secret, databaseTime, subscriptionId, null, resourceGroupNames);
    }

    /// <summary>
    /// Returns true only when a client can be built and the named group read from the default
    /// subscription. Any exception raised while doing so is logged and reported as false rather
    /// than thrown.
    /// </summary>
    public bool IsValidCredentialForResourceGroup(SystemCredential credential, string resourceGroupName)
    {
        if (credential?.AzureApplicationId is null || string.IsNullOrWhiteSpace(credential.Username) || string.IsNullOrWhiteSpace(credential.Password))
        {
            return false;
        }

        try
        {
            // The credential's Username is passed as the tenant id and its Password as the client
            // secret, following InitializeArmClient's parameter order.
            ArmClient armClient = InitializeArmClient(credential.Username, credential.AzureApplicationId.Value.ToString(), credential.Password);
            return GetSubscriptionResource(armClient, null).GetResourceGroup(resourceGroupName).Value is not null;
        }
        catch (Exception exception)
        {
            Log($"Checking if credential '{credential.Id}' - '{credential.Name}' is valid for resource group '{resourceGroupName}' failed.", exception);
            return false;
        }
    }

    /// <summary>
    /// Checks the fields in a fixed order and returns the first failure: a null credential gives
    /// Error, a blank Username gives InvalidUsername, and a blank Password gives InvalidPassword.
    /// Only after these checks does CheckCredential contact Azure. A null subscription means the
    /// default one.
    /// </summary>
    public CredentialCheckResult IsValidCredential(SystemCredential credential, string subscription = null)
    {
        if (credential == null)
        {
            return CredentialCheckResult.Error;
        }

        if (string.IsNullOrWhiteSpace(credential.Username))
        {
            return CredentialCheckResult.InvalidUsername;
        }

        if (string.IsNullOrWhiteSpace(credential.Password))
        {
            return CredentialCheckResult.InvalidPassword;
        }

        return CheckCredential(credential, subscription);
    }

    /// <summary>
    /// The client is built and the subscription is read from Azure. The exception mapping below
    /// applies to errors raised during that construction and call.
    /// </summary>
    private static CredentialCheckResult CheckCredential(SystemCredential credential, string subscription)
    {
        // Without an application id no ClientSecretCredential can be built, so the result is
        // AccessDenied and no request is sent.
        if (!credential.AzureApplicationId.HasValue)
        {
            return CredentialCheckResult.AccessDenied;
        }

        try
        {
            ArmClient armClient = InitializeArmClient(credential.Username, credential.AzureApplicationId.Value.ToString(), credential.Password);
            // The returned subscription is discarded; getting past this call without an exception
            // is what makes the credential Valid.
            GetSubscriptionResource(armClient, subscription);
            return CredentialCheckResult.Valid;
        }
        catch (RequestFailedException exception)
        {
            // Only this error code becomes InvalidTenant. A null ErrorCode makes the comparison
            // non-true, so it falls through to Error like every other request failure.
            if (exception.ErrorCode?.CaseInsensitiveEquals("InvalidAuthenticationTokenTenant") == true)
            {
                Log($"Credential '{credential.Id}' - '{credential.Name}' is not present in subscription '{subscription}'.", null);
                return CredentialCheckResult.InvalidTenant;
            }

            Log($"Checking if credential '{credential.Id}' - '{credential.Name}' is valid failed.", exception);
            return CredentialCheckResult.Error;
        }
        catch (AuthenticationFailedException exception)
        {
            // Authentication failures are classified from their inner MSAL exception by the method
            // below.
            return CheckAuthenticationFailedExecption(exception);
        }
        catch (HttpRequestException)
        {
            // Every HttpRequestException is reported as ProxySettingsError, whatever its cause,
            // and the exception itself is not logged.
            Log($"Checking if credential '{credential.Id}' - '{credential.Name}' is valid failed because proxy struggles with .NET proxy setting handling.", null);
            return CredentialCheckResult.ProxySettingsError;
        }
        catch (Exception exception)
        {
            Log($"Checking if credential '{credential.Id}' - '{credential.Name}' is valid failed.", exception);
            return CredentialCheckResult.Error;
        }
    }

    /// <summary>
    /// Only an inner MsalServiceException with HTTP status 400 is classified, and the error-code
    /// comparisons ignore case. For example, status 400 with code "INVALID_CLIENT" returns
    /// InvalidPassword. Any other status, code or inner exception type returns Error.
    /// </summary>
    private static CredentialCheckResult CheckAuthenticationFailedExecption(AuthenticationFailedException exception)
    {
        if (exception.InnerException is MsalServiceException msalServiceException)
        {
            // The MSAL message is logged for every service exception, including those that end up
            // as Error.
            Log(msalServiceException.Message, null);
            if (msalServiceException.StatusCode == 400 && string.Equals(msalServiceException.ErrorCode, "invalid_request", StringComparison.InvariantCultureIgnoreCase))
            {
                return CredentialCheckResult.AccessDenied;
            }

            if (msalServiceException.StatusCode == 400 && string.Equals(msalServiceException.ErrorCode, "invalid_client", StringComparison.InvariantCultureIgnoreCase))
            {
                return CredentialCheckResult.InvalidPassword;
            }

            if (msalServiceException.StatusCode == 400 && string.Equals(msalServiceException.ErrorCode, "unauthorized_client", StringComparison.InvariantCultureIgnoreCase))
            {
                return CredentialCheckResult.RestrictedSubscription;
            }
        }

        return CredentialCheckResult.Error;
    }

    /// <summary>
    /// A non-empty id is fetched explicitly, so a failed lookup surfaces as an exception from this
    /// call. A null or empty id uses the SDK's default subscription for the credential.
    /// </summary>
    private static SubscriptionResource GetSubscriptionResource(ArmClient armClient, string subscriptionId)
    {
        if (!string.IsNullOrEmpty(subscriptionId))
        {
            return armClient.GetSubscriptionResource(new ResourceIdentifier($"/subscriptions/{subscriptionId}")).Get().Value;
        }

        return armClient.GetDefaultSubscription();
    }

    /// <summary>
    /// When region is non-blank, it filters the groups by location name; the public entry points in
    /// this class all pass null.
    /// </summary>
    private static List<ResourceGroup> Scan(string tenantId, string appId, string secret, DateTime databaseTime, string subscriptionId, string region, IList<string> resourceGroupNames)
    {
        SubscriptionResource subscription;
        try
        {
            // Any failure up to resolving the subscription is logged with its original exception
            // but rethrown as a CustomException carrying only a generic message.
            ArmClient armClient = InitializeArmClient(tenantId, appId, secret);
            subscription = GetSubscriptionResource(armClient, subscriptionId);
        }
        catch (Exception exception)
        {
            Log("There was a problem connecting to Azure while scanning.", exception);
            throw new CustomException("There was a problem connecting to Azure while scanning.");
        }

        try
        {
            List<ResourceGroup> resourceGroups = GetResourceGroups(subscription, resourceGroupNames, databaseTime);
            if (!string.IsNullOrWhiteSpace(region))
            {
                // Example: region "WestEurope" keeps a group whose Region is "westeurope", because
                // the comparison ignores case.
                resourceGroups = resourceGroups.Where((resourceGroup) => region.CaseInsensitiveEquals(resourceGroup.Region)).ToList();
            }

            // When no group remains, the empty list is returned before any disk, network or VM
            // listing is requested.
            if (resourceGroups.Count == 0)
            {
                Log("Scanning was not done due to no resource groups where found.", null, LogLevel.Verbose);
                return resourceGroups;
            }

            foreach (ResourceGroup resourceGroup in resourceGroups)
            {
                Log($"Resource group: {resourceGroup.Name}.", null, LogLevel.Verbose);
            }

            // This is the one lookup that every reader below files results into. It is keyed by
            // group name ignoring case, so a child resource whose id names "RG-App" lands in the
            // group named "rg-app". Two groups whose names differ only in case would make
            // ToDictionary throw.
            Dictionary<string, ResourceGroup> tempResourceGroupsDictionary = resourceGroups.ToDictionary(
                (resourceGroup) => resourceGroup.Name,
                (resourceGroup) => resourceGroup,
                StringComparer.InvariantCultureIgnoreCase
            );
            // The order of these calls matters. Interfaces and subnets link to security groups
            // that must already exist. Subnets collect interface IP configurations, and virtual
            // machines attach disks and interfaces, all read by the earlier calls.
            GetManagedDisks(subscription, tempResourceGroupsDictionary);
            GetNetworkSecurityGroups(subscription, tempResourceGroupsDictionary);
            // Public IP addresses are listed across the whole subscription, not per group. An
            // interface can therefore pick up an address that lives in a group outside the scan.
            List<PublicIPAddressData> publicIpAddresses = subscription.GetPublicIPAddresses().Select((resource) => resource.Data).ToList();
            GetNetworkInterfaces(subscription, tempResourceGroupsDictionary, publicIpAddresses);
            GetNetworks(subscription, tempResourceGroupsDictionary);
            GetVirtualMachines(subscription, tempResourceGroupsDictionary, databaseTime);
            Log("Scanning was successfully done.", null, LogLevel.Verbose);
            return resourceGroups;
        }
        catch (MsalServiceException exception)
        {
            // An MSAL service error is logged and rethrown as its inner exception when it has one,
            // otherwise as itself.
            Log("Scanning failed.", exception.InnerException ?? exception);
            throw exception.InnerException ?? exception;
        }
        catch (Exception exception)
        {
            Log("Scanning failed.", exception);
            // Other failures are logged and rethrown unchanged.
            throw;
        }
    }

    /// <summary>
    /// Parameter order matters: callers that pass a credential's Username here are using it as the
    /// tenant id.
    /// </summary>
    private static ArmClient InitializeArmClient(string tenantId, string appId, string secret)
    {
        return new ArmClient(new ClientSecretCredential(tenantId, appId, secret));
    }

    /// <summary>
    /// Takes one of three paths. No names lists every group; exactly one name fetches that group
    /// directly; several names list every group and keep those matching any name ignoring case,
    /// silently dropping names that match nothing. Each result gets LastChanged set to
    /// databaseTime.
    /// </summary>
    private static List<ResourceGroup> GetResourceGroups(SubscriptionResource subscription, IList<string> resourceGroupNames, DateTime databaseTime)
    {
        List<ResourceGroupResource> rgResources;
        if (resourceGroupNames is null || resourceGroupNames.IsNullOrEmpty())
        {
            rgResources = subscription.GetResourceGroups().ToList();
        }
        else if (resourceGroupNames.Count == 1)
        {
            Response<ResourceGroupResource> response = subscription.GetResourceGroup(resourceGroupNames[0]);
            if (response is null)
            {
                return new List<ResourceGroup>(0);
            }
            rgResources = new List<ResourceGroupResource>(1) { response };
        }
        else
        {
            // Example: names ["Prod", "test"] against groups "prod", "Test" and "dev" keeps "prod"
            // and "Test".
            rgResources = subscription.GetResourceGroups().AsEnumerable().Where((resource) => resourceGroupNames.Any((name) => name.CaseInsensitiveEquals(resource.Data.Name))).ToList();

            if (rgResources.IsNullOrEmpty())
            {
                return new List<ResourceGroup>(0);
            }
        }

        List<ResourceGroup> resourceGroups = new List<ResourceGroup>(rgResources.Count);
        // Tags are copied into a new dictionary, and a group without tags keeps null.
        // SubscriptionId is taken from the subscription, so every entry shares it.
        foreach (ResourceGroupData resource in rgResources.Select((resourceGroup) => resourceGroup.Data))
        {
            ResourceGroup resourceGroup = new ResourceGroup
            {
                Name = resource.Name,
                ProvisioningState = resource.ResourceGroupProvisioningState,
                SubscriptionId = subscription.Data.SubscriptionId,
                AzureId = resource.Id.ToString(),
                Region = resource.Location.Name,
                Tags = resource.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
                LastChanged = databaseTime
            };
            resourceGroups.Add(resourceGroup);
        }
        return resourceGroups;
    }

    #region Networking
    /// <summary>
    /// Builds interface entities and files each under its resource group, linking security groups
    /// and public IP data that are already loaded. With a single group, the listing is filtered
    /// while it is enumerated. Otherwise every interface is listed and the loop below drops those
    /// outside the scanned groups, so both paths end with the same set.
    /// </summary>
    private static void GetNetworkInterfaces(SubscriptionResource subscription, IReadOnlyDictionary<string, ResourceGroup> tempResourceGroups, IList<PublicIPAddressData> publicIpAddresses)
    {
        Log("Retrieving network interfaces.", null, LogLevel.Verbose);

        List<NetworkInterfaceResource> networkInterfaces;

        if (tempResourceGroups.Count == 1)
        {
            networkInterfaces = subscription.GetNetworkInterfaces().Where((networkInterface) =>
            {
                Log($"{networkInterface.Data.Id.ResourceGroupName} - {networkInterface.Data.Name}.", null, LogLevel.Verbose);
                // ResourceGroupName is tested for null first because TryGetValue on the underlying
                // Dictionary throws for a null key.
                return networkInterface.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(networkInterface.Data.Id.ResourceGroupName, out ResourceGroup _);
            }).ToList();
        }
        else
        {
            networkInterfaces = subscription.GetNetworkInterfaces().ToList();
        }

        //Network security groups are read-only so we create them beforehand and append them to the network interfaces as part of the list.
        List<NetworkSecurityGroup> securityGroups = tempResourceGroups.Values.SelectMany((resourceGroup) => resourceGroup.NetworkSecurityGroups).ToList();

        foreach (NetworkInterfaceResource networkInterface in networkInterfaces)
        {
            Log($"{networkInterface.Data.Id.ResourceGroupName} - {networkInterface.Data.Name}", null, LogLevel.Verbose);

            if (networkInterface.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(networkInterface.Data.Id.ResourceGroupName, out ResourceGroup resourceGroup))
            {
                // Missing flags default to false and missing DNS server lists become empty.
                // MacAddress dashes become colons, so "00-0D-3A-11-22-33" is stored as
                // "00:0D:3A:11:22:33". Note that the DNS settings object itself is read without a
                // null check.
                Domain.AzureScanning.NetworkInterface networkInterfaceEntity = new Domain.AzureScanning.NetworkInterface
                {
                    AzureId = networkInterface.Id.ToString(),
                    Name = networkInterface.Data.Name,
                    Region = networkInterface.Data.Location?.Name ?? string.Empty,
                    ProvisioningState = $"{networkInterface.Data.ProvisioningState}" ?? string.Empty,
                    Tags = networkInterface.Data.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
                    MacAddress = networkInterface.Data.MacAddress?.Replace('-', ':') ?? string.Empty,
                    IsAcceleratedNetworkingEnabled = networkInterface.Data.EnableAcceleratedNetworking ?? false,
                    IsIpForwardingEnabled = networkInterface.Data.EnableIPForwarding ?? false,
                    InternalDnsNameLabel = networkInterface.Data.DnsSettings.InternalDnsNameLabel,
                    InternalDomainNameSuffix = networkInterface.Data.DnsSettings.InternalDomainNameSuffix,
                    InternalFqdn = networkInterface.Data.DnsSettings.InternalFqdn,
                    IsPrimaryNetworkInterface = networkInterface.Data.Primary ?? false,
                    DnsServers = networkInterface.Data.DnsSettings.DnsServers?.ToList() ?? new List<string>(),
                    AppliedDnsServers = networkInterface.Data.DnsSettings.AppliedDnsServers?.ToList() ?? new List<string>(),
                    NetworkSecurityGroup = networkInterface.Data.NetworkSecurityGroup is null ? null : securityGroups.Find((sg) => networkInterface.Data.NetworkSecurityGroup.Id == sg.AzureId)
                };

                // Each IP configuration becomes its own entity under the interface, and these are
                // the entities GetNetworks later copies into subnets.
                foreach (NetworkInterfaceIPConfigurationData ipconfiguration in networkInterface.Data.IPConfigurations)
                {
                    NetworkInterfaceIpConfiguration ipConfigurationEntity = new NetworkInterfaceIpConfiguration
                    {
                        AzureId = ipconfiguration.Id?.ToString() ?? string.Empty,
                        Name = ipconfiguration.Name,
                        ProvisioningState = $"{ipconfiguration.ProvisioningState}" ?? string.Empty,
                        PrivateIpAddress = ipconfiguration.PrivateIPAddress,
                        PrivateIpAddressVersion = $"{ipconfiguration.PrivateIPAddressVersion}" ?? string.Empty,
                        PrivateIpAllocationMethod = $"{ipconfiguration.PrivateIPAllocationMethod}" ?? string.Empty,
                        IsPrimary = ipconfiguration.Primary ?? false,
                    };

                    // The public address is matched by resource id. When nothing matches, the
                    // public fields are left unset.
                    PublicIPAddressData publicIpAddress = publicIpAddresses.FirstOrDefault((ip) => ip.Id == ipconfiguration.PublicIPAddress?.Id);
                    if (publicIpAddress is not null)
                    {
                        ipConfigurationEntity.PublicIpAddress = publicIpAddress.IPAddress;
                        ipConfigurationEntity.PublicIpAddressVersion = $"{publicIpAddress.PublicIPAddressVersion}" ?? string.Empty;
                        ipConfigurationEntity.PublicIpAllocationMethod = $"{publicIpAddress.PublicIPAllocationMethod}" ?? string.Empty;
                        ipConfigurationEntity.Fqdn = publicIpAddress.DnsSettings?.Fqdn;
                        ipConfigurationEntity.ReverseFqdn = publicIpAddress.DnsSettings?.ReverseFqdn;
                        // A missing idle timeout is stored as 0.
                        ipConfigurationEntity.IdleTimeoutInMinutes = publicIpAddress.IdleTimeoutInMinutes ?? 0;
                    }

                    networkInterfaceEntity.IpConfigurations.Add(ipConfigurationEntity);
                }

                resourceGroup.NetworkInterfaces.Add(networkInterfaceEntity);
                Log($"Resource group: {networkInterface.Data.Name} added.", null, LogLevel.Verbose);
            }
        }
    }

    /// <summary>
    /// Follows the same listing and filtering pattern as GetNetworkInterfaces. Each scanned
    /// security group is stored with its rules tagged by SecurityRuleType.
    /// </summary>
    private static void GetNetworkSecurityGroups(SubscriptionResource subscription, IReadOnlyDictionary<string, ResourceGroup> tempResourceGroups)
    {
        Log("Retrieving network security groups.", null, LogLevel.Verbose);

        List<NetworkSecurityGroupResource> networkSecurityGroups;

        if (tempResourceGroups.Count == 1)
        {
            networkSecurityGroups = subscription.GetNetworkSecurityGroups().Where((networkSecurityGroup) =>
            {
                Log($"{networkSecurityGroup.Data.Id.ResourceGroupName} - {networkSecurityGroup.Data.Name}.", null, LogLevel.Verbose);
                return networkSecurityGroup.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(networkSecurityGroup.Data.Id.ResourceGroupName, out ResourceGroup _);
            }).ToList();
        }
        else
        {
            networkSecurityGroups = subscription.GetNetworkSecurityGroups().ToList();
        }

        foreach (NetworkSecurityGroupResource networkSecurityGroup in networkSecurityGroups)
        {
            Log($"{networkSecurityGroup.Data.Id.ResourceGroupName} - {networkSecurityGroup.Data.Name}.", null, LogLevel.Verbose);

            if (networkSecurityGroup.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(networkSecurityGroup.Data.Id.ResourceGroupName, out ResourceGroup resourceGroup))
            {
                Domain.AzureScanning.NetworkSecurityGroup networkSecurityGroupEntity = new Domain.AzureScanning.NetworkSecurityGroup
                {
                    AzureId = networkSecurityGroup.Id.ToString(),
                    Name = networkSecurityGroup.Data.Name,
                    Region = networkSecurityGroup.Data.Location?.Name ?? string.Empty,
                    ProvisioningState = $"{networkSecurityGroup.Data.ProvisioningState}" ?? string.Empty,
                    Tags = networkSecurityGroup.Data.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
                };

                // Default rules are added before custom ones, so the combined list keeps that
                // order.
                foreach (SecurityRuleData defaultSecurityRule in networkSecurityGroup.Data.DefaultSecurityRules)
                {
                    networkSecurityGroupEntity.SecurityRules.Add(ConvertSecurityRuleData(defaultSecurityRule, SecurityRuleType.Default));
                }

                foreach (SecurityRuleData securityRule in networkSecurityGroup.Data.SecurityRules)
                {
                    networkSecurityGroupEntity.SecurityRules.Add(ConvertSecurityRuleData(securityRule, SecurityRuleType.Custom));
                }

                resourceGroup.NetworkSecurityGroups.Add(networkSecurityGroupEntity);
                Log($"Resource group: {networkSecurityGroup.Data.Name} added.", null, LogLevel.Verbose);
            }
        }
    }

    /// <summary>
    /// Flattens one rule into strings. The wildcard "*" becomes "Any" in the single port ranges,
    /// the address prefixes and the protocol, and other protocols are upper-cased. For example,
    /// SourcePortRange "*" becomes "Any", a protocol whose text is "Tcp" becomes "TCP", and
    /// DestinationPortRange "443" is kept. A missing priority becomes 0.
    /// </summary>
    private static Domain.AzureScanning.SecurityRule ConvertSecurityRuleData(SecurityRuleData securityRuleData, SecurityRuleType securityRuleType)
    {
        Domain.AzureScanning.SecurityRule securityRule = new Domain.AzureScanning.SecurityRule
        {
            AzureId = securityRuleData.Id.ToString(),
            RuleType = securityRuleType.ToString(),
            Name = securityRuleData.Name,
            ProvisioningState = $"{securityRuleData.ProvisioningState}" ?? string.Empty,
            Access = $"{securityRuleData.Access}" ?? string.Empty,
            Priority = securityRuleData.Priority ?? 0,
            Description = securityRuleData.Description,
            Direction = $"{securityRuleData.Direction}" ?? string.Empty,
            Protocol = securityRuleData.Protocol == SecurityRuleProtocol.Asterisk ? "Any" : $"{securityRuleData.Protocol}".ToUpper() ?? string.Empty,
            DestinationPortRange = securityRuleData.DestinationPortRange == "*" ? "Any" : securityRuleData.DestinationPortRange,
            SourcePortRange = securityRuleData.SourcePortRange == "*" ? "Any" : securityRuleData.SourcePortRange,
            DestinationAddressPrefix = securityRuleData.DestinationAddressPrefix == "*" ? "Any" : securityRuleData.DestinationAddressPrefix,
            SourceAddressPrefix = securityRuleData.SourceAddressPrefix == "*" ? "Any" : securityRuleData.SourceAddressPrefix,
        };

        return securityRule;
    }

    /// <summary>
    /// Builds virtual networks with their subnets. Each subnet links to an already-built security
    /// group and collects copies of the interface IP configurations whose ids it lists, which is
    /// why interfaces must be read before this runs.
    /// </summary>
    private static void GetNetworks(SubscriptionResource subscription, IReadOnlyDictionary<string, ResourceGroup> tempResourceGroups)
    {
        Log("Retrieving networks.", null, LogLevel.Verbose);

        List<VirtualNetworkResource> virtualNetworks;

        if (tempResourceGroups.Count == 1)
        {
            virtualNetworks = subscription.GetVirtualNetworks().Where((network) =>
            {
                Log($"{network.Data.Id.ResourceGroupName} - {network.Data.Name}.", null, LogLevel.Verbose);
                return network.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(network.Data.Id.ResourceGroupName, out ResourceGroup _);
            }).ToList();
        }
        else
        {
            virtualNetworks = subscription.GetVirtualNetworks().ToList();
        }

        //Network security groups are read-only so we create them first and append them to the networks as part of the list. Likewise with the IPs.
        List<NetworkSecurityGroup> securityGroups = tempResourceGroups.Values.SelectMany((resourceGroup) => resourceGroup.NetworkSecurityGroups).ToList();
        // Flattened once so that every subnet searches all scanned interface configurations.
        List<NetworkInterfaceIpConfiguration> ipConfigurations = tempResourceGroups.Values.SelectMany((resourceGroup) => resourceGroup.NetworkInterfaces).SelectMany((networkInterface) => networkInterface.IpConfigurations).ToList();

        foreach (VirtualNetworkResource virtualNetwork in virtualNetworks)
        {
            Log($"{virtualNetwork.Data.Id.ResourceGroupName} - {virtualNetwork.Data.Name}.", null, LogLevel.Verbose);

            if (virtualNetwork.Data.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(virtualNetwork.Data.Id.ResourceGroupName, out ResourceGroup resourceGroup))
            {
                Domain.AzureScanning.Network virtualNetworkEntity = new Domain.AzureScanning.Network
                {
                    AzureId = virtualNetwork.Id.ToString(),
                    Name = virtualNetwork.Data.Name,
                    Region = virtualNetwork.Data.Location?.Name ?? string.Empty,
                    ProvisioningState = $"{virtualNetwork.Data.ProvisioningState}" ?? string.Empty,
                    Tags = virtualNetwork.Data.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
                    IsDdosProtectionEnabled = virtualNetwork.Data.EnableDdosProtection ?? false,
                    IsVmProtectionEnabled = virtualNetwork.Data.EnableVmProtection ?? false
                };

                // Each subnet is given the region of its parent network.
                foreach (SubnetData subnet in virtualNetwork.Data.Subnets)
                {
                    Domain.AzureScanning.Subnet subnetEntity = new Domain.AzureScanning.Subnet
                    {
                        AzureId = subnet.Id.ToString(),
                        Name = subnet.Name,
                        Region = virtualNetwork.Data.Location?.Name ?? string.Empty,
                        ProvisioningState = $"{subnet.ProvisioningState}" ?? string.Empty,
                        AddressPrefix = subnet.AddressPrefix,
                        NetworkSecurityGroup = subnet.NetworkSecurityGroup is null ? null : securityGroups.Find((sg) => subnet.NetworkSecurityGroup.Id == sg.AzureId),
                    };

                    // A subnet without IP configurations yields an empty id array and collects
                    // nothing. Otherwise, a subnet listing ids A and B collects only
                    // configurations whose AzureId string equals A or B exactly, with case
                    // counting.
                    string[] subnetIpConfigurationIds = subnet.IPConfigurations?.Select((ip) => ip.Id.ToString()).ToArray() ?? System.Array.Empty<string>();
                    // Each matching interface configuration is copied into a subnet configuration.
                    subnetEntity.SubnetIpConfigurations.AddRange(ipConfigurations.Where((ipConfiguration) => subnetIpConfigurationIds.Contains(ipConfiguration.AzureId)).Select((ipConfiguration) => new SubnetIpConfiguration(ipConfiguration)));

                    virtualNetworkEntity.Subnets.Add(subnetEntity);
                    Log($"Subnet: {subnet.Name} added.", null, LogLevel.Verbose);
                }
                resourceGroup.Networks.Add(virtualNetworkEntity);
                Log($"Resource group: {virtualNetwork.Data.Name} added.", null, LogLevel.Verbose);
            }
        }
    }

    #endregion

    #region Storage
    /// <summary>
    /// Files managed disks under their resource groups, taking the group name from the resource Id.
    /// Scan runs this first so virtual machines can later attach these disks by id.
    /// </summary>
    private static void GetManagedDisks(SubscriptionResource subscription, IReadOnlyDictionary<string, ResourceGroup> tempResourceGroups)
    {
        Log("Retrieving managed disks.", null, LogLevel.Verbose);

        List<ManagedDiskResource> managedDisks;

        if (tempResourceGroups.Count == 1)
        {
            managedDisks = subscription.GetManagedDisks().Where((managedDisk) =>
            {
                Log($"{managedDisk.Id.ResourceGroupName} - {managedDisk.Data.Name}.", null, LogLevel.Verbose);
                return managedDisk.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(managedDisk.Id.ResourceGroupName, out ResourceGroup _);
            }).ToList();
        }
        else
        {
            managedDisks = subscription.GetManagedDisks().ToList();
        }

        foreach (ManagedDiskResource managedDisk in managedDisks)
        {
            Log($"{managedDisk.Id.ResourceGroupName} - {managedDisk.Data.Name}.", null, LogLevel.Verbose);

            if (managedDisk.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(managedDisk.Id.ResourceGroupName, out ResourceGroup resourceGroup))
            {
                // Creation option, OS type, size, SKU name and zones are carried over from the
                // disk data. CreationData and Sku are read without null checks.
                Domain.AzureScanning.Disk managedDiskEntity = new Domain.AzureScanning.Disk
                {
                    AzureId = managedDisk.Id,
                    Name = managedDisk.Data.Name,
                    Region = $"{managedDisk.Data.Location}" ?? string.Empty,
                    ProvisioningState = managedDisk.Data.ProvisioningState,
                    Tags = managedDisk.Data.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
                    CreationMethod = $"{managedDisk.Data.CreationData.CreateOption}",
                    OsType = managedDisk.Data.OSType?.ToString(),
                    DiskSizeGb = managedDisk.Data.DiskSizeGB,
                    StorageAccountType = managedDisk.Data.Sku.Name.ToString(),
                    Zones = managedDisk.Data.Zones,
                };

                // The creation time is converted to UTC. When Azure gives none, TimeCreated keeps
                // its default value.
                if (managedDisk.Data.TimeCreated != null)
                {
                    managedDiskEntity.TimeCreated = managedDisk.Data.TimeCreated.Value.UtcDateTime;
                }

                resourceGroup.Disks.Add(managedDiskEntity);
                Log($"Managed Disk: {managedDisk.Data.Name} added.", null, LogLevel.Verbose);
            }
        }
    }
    #endregion

    #region Virtual Machines

    /// <summary>
    /// Lists virtual machines, then makes two further requests for each machine in a scanned group:
    /// one here for the available sizes and one inside GetVirtualMachine for the instance view. The
    /// request count therefore grows with the number of machines.
    /// </summary>
    private static void GetVirtualMachines(SubscriptionResource subscription, IReadOnlyDictionary<string, ResourceGroup> tempResourceGroups, DateTime databaseTime)
    {
        Log("Retrieving virtual machines.", null, LogLevel.Verbose);

        List<VirtualMachineResource> virtualMachines;

        if (tempResourceGroups.Count == 1)
        {
            virtualMachines = subscription.GetVirtualMachines(null, default).Where((virtualMachine) =>
            {
                Log($"{virtualMachine.Id.ResourceGroupName} - {virtualMachine.Id.Name}.", null, LogLevel.Verbose);
                return virtualMachine.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(virtualMachine.Id.ResourceGroupName, out ResourceGroup _);
            }).ToList();
        }
        else
        {
            virtualMachines = subscription.GetVirtualMachines(null, default).ToList();
        }

        //All these are not directly child properties of the virtual machine so we will add them manually.
        //Because all the read-only or list properties have been read from Azure already we can just add the items 
        //from the VM to the main VM entity.
        List<Disk> tempDisks = tempResourceGroups.Values.SelectMany((resourceGroup) => resourceGroup.Disks).ToList();
        // Disks and interfaces are gathered across all scanned groups. A VM can attach one from
        // another scanned group, but never one outside the scan.
        List<NetworkInterface> tempNetworkInterfaces = tempResourceGroups.Values.SelectMany((resourceGroup) => resourceGroup.NetworkInterfaces).ToList();

        foreach (VirtualMachineResource virtualMachine in virtualMachines)
        {
            Log($"{virtualMachine.Id.ResourceGroupName} - {virtualMachine.Id.Name}.", null, LogLevel.Verbose);
            if (virtualMachine.Id.ResourceGroupName != null && tempResourceGroups.TryGetValue(virtualMachine.Id.ResourceGroupName, out ResourceGroup resourceGroup))
            {
                // The sizes available to this VM are used only to look up the limits of its own
                // size.
                List<VirtualMachineSize> vmSizes = virtualMachine.GetAvailableSizes().ToList();
                AzureVirtualMachine virtualMachineEntity = GetVirtualMachine(virtualMachine, tempDisks, tempNetworkInterfaces, vmSizes, databaseTime);
                resourceGroup.VirtualMachines.Add(virtualMachineEntity);
                Log($"Azure virtual machine: {virtualMachineEntity.Name} added.", null, LogLevel.Verbose);
            }
        }

    }

    /// <summary>
    /// Finds the size whose name matches the VM's Size ignoring case and copies its limits, storing
    /// missing values as 0. Example: Size "Standard_D2s_v3" matches an entry named
    /// "standard_d2s_v3". A blank Size or no match leaves the fields untouched.
    /// </summary>
    private static void SetVmSizeProperties(List<VirtualMachineSize> sizes, AzureVirtualMachine virtualMachine)
    {
        if (!string.IsNullOrWhiteSpace(virtualMachine.Size))
        {
            VirtualMachineSize size = sizes?.Find((vmSize) => vmSize.Name.CaseInsensitiveEquals(virtualMachine.Size));
            if (size != null)
            {
                virtualMachine.MaxDataDiskCount = size.MaxDataDiskCount ?? 0;
                virtualMachine.MemoryInMb = size.MemoryInMB ?? 0;
                virtualMachine.NumberOfCores = size.NumberOfCores ?? 0;
                virtualMachine.OsDiskSizeInMb = size.OSDiskSizeInMB ?? 0;
                virtualMachine.ResourceDiskSizeInMb = size.ResourceDiskSizeInMB ?? 0;
            }
        }
    }

    /// <summary>
    /// Assembles one VM entity from its base fields, size limits, instance view data, image
    /// reference, data disks and interfaces. A data-disk failure is logged and the VM is still
    /// returned. Any other failure is logged with the input counts and rethrown, which ends the
    /// whole scan through Scan's handler.
    /// </summary>
    private static AzureVirtualMachine GetVirtualMachine(VirtualMachineResource virtualMachine, IList<Disk> tempDisks, IList<NetworkInterface> tempNetworkInterfaces, List<VirtualMachineSize> vmSizes, DateTime databaseTime)
    {
        try
        {
            if (virtualMachine?.Data == null)
            {
                throw new ArgumentException("Failed to generate Virtual Machine from Azure: No VirtualMachineData was provided.");
            }

            AzureVirtualMachine virtualMachineEntity = GetBaseVirtualMachine(virtualMachine, databaseTime);
            // Must run after GetBaseVirtualMachine, because it reads the Size set there.
            SetVmSizeProperties(vmSizes, virtualMachineEntity);

            // This separate request returns the instance view, the source of power state, OS name
            // and version, and extensions.
            VirtualMachineResource virtualMachineView = virtualMachine.Get(Azure.ResourceManager.Compute.Models.InstanceViewType.InstanceView)?.Value;
            if (virtualMachineView is not null)
            {
                SetPowerState(virtualMachineEntity, virtualMachineView);
            }

            // The image fields stay null for a VM without an image reference.
            virtualMachineEntity.DiskImageOffer = virtualMachine?.Data?.StorageProfile?.ImageReference?.Offer;
            virtualMachineEntity.DiskImagePublisher = virtualMachine?.Data?.StorageProfile?.ImageReference?.Publisher;
            virtualMachineEntity.DiskImageSku = virtualMachine?.Data?.StorageProfile?.ImageReference?.Sku;
            virtualMachineEntity.DiskImageVersion = virtualMachine?.Data?.StorageProfile?.ImageReference?.Version;
            try
            {
                // GetDataDisks returns a lazy sequence, so its projection runs during AddRange
                // inside this try. A null result, from a VM with no storage profile, is replaced
                // by an empty list.
                virtualMachineEntity.DataDisks.AddRange(GetDataDisks(virtualMachine, tempDisks, virtualMachineView) ?? new List<DataDisk>());
            }
            catch (Exception exception)
            {
                Log($"Data disks retrieval from Azure failed for {virtualMachine?.Data?.Name}.", exception);
            }

            if (tempNetworkInterfaces is not null)
            {
                if (virtualMachine?.Data?.NetworkProfile != null && !virtualMachine.Data.NetworkProfile.NetworkInterfaces.IsNullOrEmpty())
                {
                    // Attaches the scanned interfaces whose ids appear in the VM's network
                    // profile. Interfaces outside the scanned groups are not found.
                    virtualMachineEntity.NetworkInterfaces.AddRange(tempNetworkInterfaces.Where((networkInterface) => virtualMachine.Data.NetworkProfile.NetworkInterfaces.Any((nic) => nic.Id == networkInterface.AzureId)));
                }
            }

            return virtualMachineEntity;
        }
        catch (Exception exception)
        {
            Log($"Virtual machine retrieval from Azure failed for {virtualMachine?.Data?.Name}. Tempdisk count: {tempDisks?.Count}. TempNetworkInterface count: {tempNetworkInterfaces?.Count}. Size count: {vmSizes?.Count}.", exception);
            throw;
        }
    }

    private static void SetPowerState(AzureVirtualMachine virtualMachineEntity, VirtualMachineResource virtualMachineView)
    {
        if (virtualMachineView is null)
        {
            return;
        }

        // The last status is taken as the power state. Example: with statuses [provisioning,
        // power], the index is 1 and the second code is stored. With no statuses the index is -1
        // and PowerState is left as it was.
        int lastStatusIndex = (virtualMachineView.Data?.InstanceView?.Statuses?.Count ?? 0) - 1;
        if (lastStatusIndex >= 0)
        {
            virtualMachineEntity.PowerState = virtualMachineView.Data?.InstanceView?.Statuses[lastStatusIndex]?.Code;
        }

        virtualMachineEntity.OsName = virtualMachineView.Data?.InstanceView?.OSName;
        virtualMachineEntity.OsVersion = virtualMachineView.Data?.InstanceView?.OSVersion;

        if (virtualMachineView.Data?.InstanceView?.Extensions is not null)
        {
            // Maps each extension view entry to its name, type and handler version. The sequence
            // is lazy, so it is enumerated once by Any and again by AddRange.
            IEnumerable<VirtualMachineExtension> extensions = virtualMachineView.Data.InstanceView.Extensions.Select((extension) => new VirtualMachineExtension { Name = extension.Name, Type = extension.VirtualMachineExtensionInstanceViewType, TypeHandlerVersion = extension.TypeHandlerVersion });
            if (extensions.Any())
            {
                virtualMachineEntity.Extensions.AddRange(extensions);
            }
        }
    }

    /// <summary>
    /// Name prefers the guest OS computer name and falls back to the resource name when that is
    /// blank. OsType is "Windows" only when a Windows configuration is present, so a VM without an
    /// OS profile is recorded as Linux. The managed-disk and identity fields are fixed values here,
    /// not read from Azure.
    /// </summary>
    private static AzureVirtualMachine GetBaseVirtualMachine(VirtualMachineResource virtualMachine, DateTime databaseTime)
    {
        if (virtualMachine?.Data is null)
        {
            throw new ArgumentException("Failed to generate Virtual Machine from Azure: No VirtualMachineData was provided.");
        }

        AzureVirtualMachine virtualMachineEntity = new AzureVirtualMachine
        {
            AzureId = virtualMachine.Id.ToString(),
            Name = string.IsNullOrWhiteSpace(virtualMachine.Data.OSProfile?.ComputerName) ? virtualMachine.Data.Name : virtualMachine.Data.OSProfile.ComputerName,
            Region = virtualMachine.Data.Location.Name,
            ProvisioningState = virtualMachine.Data.ProvisioningState,
            Tags = virtualMachine.Data.Tags?.ToDictionary((tag) => tag.Key, (tag) => tag.Value),
            BootDiagnosticsStorageUri = virtualMachine.Data.BootDiagnostics?.StorageUri?.ToString(),
            IsBootDiagnosticsEnabled = virtualMachine.Data.BootDiagnostics?.Enabled ?? false,
            IsManagedDiskEnabled = true,
            IsManagedServiceIdentityEnabled = false,
            LicenseType = virtualMachine.Data.LicenseType,
            Size = $"{virtualMachine.Data.HardwareProfile?.VmSize}" ?? string.Empty,
            ManagedServiceIdentityType = null,
            OsType = virtualMachine.Data.OSProfile?.WindowsConfiguration == null ? "Linux" : "Windows",
            LastChanged = databaseTime
        };

        return virtualMachineEntity;
    }

    /// <summary>
    /// Maps each data disk in the VM's storage profile. It returns null when there is no storage
    /// profile, and an empty list when tempDisks is null.
    /// </summary>
    private static IEnumerable<DataDisk> GetDataDisks(VirtualMachineResource virtualMachine, IList<Disk> tempDisks, VirtualMachineResource virtualMachineView)
    {
        if (tempDisks is null)
        {
            return new List<DataDisk>();
        }

        return virtualMachine.Data?.StorageProfile?.DataDisks.Select((virtualMachineDataDisk) =>
        {
            DataDisk dataDiskEntity = new DataDisk
            {
                Lun = virtualMachineDataDisk.Lun,
                CachingType = virtualMachineDataDisk.Caching.ToString(),
                ImageUri = virtualMachineDataDisk.ImageUri?.ToString(),
                IsWriteAcceleratorEnabled = virtualMachineDataDisk.WriteAcceleratorEnabled ?? false
            };
            // A disk with a VHD is unmanaged, and its blob URI is stored. Otherwise it is matched to
            // the managed disk read in this scan by its resource id.
            if (virtualMachineDataDisk.VhdUri != null)
            {
                // A disk with a VHD URI is recorded as Unmanaged and never linked to a scanned
                // disk.
                dataDiskEntity.VhdUri = virtualMachineDataDisk.VhdUri.ToString();
                dataDiskEntity.DiskType = DataDiskType.Unmanaged.ToString();
            }
            else
            {
                // A managed disk outside the scanned groups leaves Disk null, while DiskType is
                // still Managed.
                dataDiskEntity.Disk = tempDisks.FirstOrDefault((disk) => disk.AzureId == virtualMachineDataDisk.ManagedDisk?.Id?.ToString());
                dataDiskEntity.DiskType = DataDiskType.Managed.ToString();
            }

            return dataDiskEntity;
        });
    }

    #endregion

    /// <summary>
    /// Every message goes to the AzureServiceAgent log section. ScanLog is the default level, and
    /// trace calls pass Verbose explicitly.
    /// </summary>
    private static void Log(string message, Exception exception, LogLevel logLevel = LogLevel.ScanLog)
    {
        Logger.LogSection(LogSection.AzureServiceAgent, logLevel, exception, message);
    }

}

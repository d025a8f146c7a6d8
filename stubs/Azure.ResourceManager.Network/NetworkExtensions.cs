// Stand-in for Azure.ResourceManager.Network: lists the subscription's network resources from the ARM REST API
// (GET .../providers/Microsoft.Network/{kind}, following nextLink) through the subscription's own pipeline.
using System.Text.Json;
using Azure.Core;
using Azure.Core.Pipeline;
using Azure.ResourceManager.Resources;

namespace Azure.ResourceManager.Network
{
    public static class NetworkExtensions
    {
        public static Pageable<NetworkInterfaceResource> GetNetworkInterfaces(this SubscriptionResource subscription, CancellationToken cancellationToken = default) =>
            Lister(subscription).List("networkInterfaces", json => new NetworkInterfaceResource(new NetworkInterfaceData(json)), cancellationToken);

        public static Pageable<NetworkSecurityGroupResource> GetNetworkSecurityGroups(this SubscriptionResource subscription, CancellationToken cancellationToken = default) =>
            Lister(subscription).List("networkSecurityGroups", json => new NetworkSecurityGroupResource(new NetworkSecurityGroupData(json)), cancellationToken);

        public static Pageable<VirtualNetworkResource> GetVirtualNetworks(this SubscriptionResource subscription, CancellationToken cancellationToken = default) =>
            Lister(subscription).List("virtualNetworks", json => new VirtualNetworkResource(new VirtualNetworkData(json)), cancellationToken);

        public static Pageable<PublicIPAddressResource> GetPublicIPAddresses(this SubscriptionResource subscription, CancellationToken cancellationToken = default) =>
            Lister(subscription).List("publicIPAddresses", json => new PublicIPAddressResource(new PublicIPAddressData(json)), cancellationToken);

        private static NetworkLister Lister(SubscriptionResource subscription) =>
            subscription.GetCachedClient(client => new NetworkLister(client, subscription.Id));
    }

    /// <summary>Reads one kind of Microsoft.Network resource of a subscription, page by page.</summary>
    internal sealed class NetworkLister : ArmResource
    {
        private const string ApiVersion = "2024-05-01";

        internal NetworkLister(ArmClient client, ResourceIdentifier subscriptionId) : base(client, subscriptionId)
        {
        }

        internal Pageable<T> List<T>(string kind, Func<JsonElement, T> create, CancellationToken cancellationToken) =>
            Pageable<T>.FromPages(ReadPages(kind, create, cancellationToken));

        private IEnumerable<Page<T>> ReadPages<T>(string kind, Func<JsonElement, T> create, CancellationToken cancellationToken)
        {
            string url = $"{Endpoint.AbsoluteUri.TrimEnd('/')}{Id}/providers/Microsoft.Network/{kind}?api-version={ApiVersion}";
            while (!string.IsNullOrEmpty(url))
            {
                using HttpMessage message = Pipeline.CreateMessage();
                message.Request.Method = RequestMethod.Get;
                message.Request.Uri.Reset(new Uri(url));
                message.Request.Headers.Add("Accept", "application/json");
                Pipeline.Send(message, cancellationToken);
                Response response = message.Response;
                if (response.Status != 200)
                {
                    throw new RequestFailedException(response);
                }

                using JsonDocument document = JsonDocument.Parse(response.Content);
                List<T> values = document.RootElement.TryGetProperty("value", out JsonElement value)
                    ? value.EnumerateArray().Select(item => create(item.Clone())).ToList()
                    : new List<T>();
                url = document.RootElement.TryGetProperty("nextLink", out JsonElement next) ? next.GetString() : null;
                yield return Page<T>.FromValues(values, url, response);
            }
        }
    }
}

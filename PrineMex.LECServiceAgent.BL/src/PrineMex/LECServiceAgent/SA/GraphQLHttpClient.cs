using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PrineMex.BL;
using PrineMex.BL.Proxy;
using PrineMex.Domain.GraphQL;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Request;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// The GraphQL transport of the enterprise agent (EnterpriseServiceAgent.CreateClient makes it): each query or
    /// mutation is POSTed as JSON (query, operationName, variables) to the endpoint, through the scanning server's
    /// proxy when one is set; a response that is not a success status throws GraphQLHttpException, else its body is
    /// the GraphQLResponse.
    /// </summary>
    public sealed class GraphQLHttpClient : IGraphQLClient
    {
        private readonly HttpClient httpClient;

        public GraphQLHttpClient(string url, IScanConfig scanConfig)
        {
            Options = new GraphQLHttpClientOptions { EndPoint = new Uri(url) };
            var proxySettings = ProxyHelper.GetProxySettings(scanConfig.TsysAsServersCache.ThisServer, scanConfig.CredentialEncryption);
            if (proxySettings != null && Options.HttpMessageHandler is HttpClientHandler handler)
            {
                handler.Proxy = proxySettings.GenerateWebProxy();
            }

            httpClient = new HttpClient(Options.HttpMessageHandler);
        }

        public HttpRequestHeaders DefaultRequestHeaders => httpClient.DefaultRequestHeaders;

        public GraphQLHttpClientOptions Options { get; set; }

        public Task<GraphQLResponse> SendQueryAsync(string query, CancellationToken cancellationToken) => SendAsync(new GraphQLRequest(query), cancellationToken);

        public Task<GraphQLResponse> SendQueryAsync(GraphQLRequest query, CancellationToken cancellationToken) => SendAsync(query, cancellationToken);

        public Task<GraphQLResponse> SendMutationAsync(string query, CancellationToken cancellationToken) => SendAsync(new GraphQLRequest(query), cancellationToken);

        public Task<GraphQLResponse> SendMutationAsync(GraphQLRequest query, CancellationToken cancellationToken) => SendAsync(query, cancellationToken);

        private async Task<GraphQLResponse> SendAsync(GraphQLRequest request, CancellationToken cancellationToken)
        {
            string body = JsonConvert.SerializeObject(new { query = request.Query, operationName = request.OperationName, variables = (object)request.Variables }, Options.JsonSerializerSettings);
            using var content = new StringContent(body);
            content.Headers.ContentType = Options.MediaType;
            using var response = await httpClient.PostAsync(Options.EndPoint, content, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                throw new GraphQLHttpException(response);
            }

            return JsonConvert.DeserializeObject<GraphQLResponse>(await response.Content.ReadAsStringAsync(cancellationToken), Options.JsonSerializerSettings);
        }

        public void Dispose() => httpClient.Dispose();
    }
}

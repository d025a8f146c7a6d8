using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using PrineMex.Domain.Http;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL.Helpdesk.Mailing
{
    /// <summary>
    /// The helpdesk's Microsoft Graph mail calls over Graph's REST API, as the configured
    /// application (client id, tenant, secret) on behalf of the mailbox user. The token comes from
    /// the appSettings MsGraphLoginUrl, the calls go to MsGraphUrl (Microsoft's endpoints when
    /// unset); a call that can't reach them throws, and the helpdesk logs it against the account.
    /// </summary>
    [CLSCompliant(false)]
    public class MsGraphMailingAgent
    {
        private readonly PrineMex.Utilities.HttpClient.IHttpClientFactory httpClientFactory;

        public MsGraphMailingAgent(PrineMex.Utilities.HttpClient.IHttpClientFactory httpClientFactory)
        {
            this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        }

        private static string LoginUrl => (ConfigurationManager.AppSettings["MsGraphLoginUrl"] ?? "https://login.microsoftonline.com").TrimEnd('/');

        private static string GraphUrl => (ConfigurationManager.AppSettings["MsGraphUrl"] ?? "https://graph.microsoft.com").TrimEnd('/') + "/v1.0";

        public Task<LsHttpResponse> SendEmailAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, Microsoft.Graph.Message message, ExchangeEnvironmentName exchangeEnvironmentName)
            => SendAsync(HttpMethod.Post, clientId, tenantId, clientSecret, $"/users/{userId}/sendMail", new { message, saveToSentItems = true });

        public async Task<IList<Microsoft.Graph.Message>> GetEmailsAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, string folderId, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            var messages = new List<Microsoft.Graph.Message>();
            string path = $"/users/{userId}/mailFolders/{Uri.EscapeDataString(folderId)}/messages?$expand=attachments";
            while (path != null)
            {
                var response = await SendAsync(HttpMethod.Get, clientId, tenantId, clientSecret, path).ConfigureAwait(false);
                if (!response.IsSuccess)
                    throw new Exception($"Microsoft Graph request failed with status code {response.StatusCode}: {response.Content}");
                var page = JsonNode.Parse(response.Content);
                foreach (var item in page?["value"]?.AsArray() ?? new JsonArray())
                    messages.Add(item.Deserialize<Microsoft.Graph.Message>());
                // The next page's link is absolute; it is followed as given.
                path = page?["@odata.nextLink"]?.GetValue<string>();
            }
            return messages;
        }

        public async Task<Microsoft.Graph.MailFolder> GetMailFolderByDisplayNameAsync(Guid clientId, Guid tenantId, string clientSecret, Guid userId, string displayName, ExchangeEnvironmentName exchangeEnvironmentName)
        {
            string filter = Uri.EscapeDataString($"displayName eq '{displayName.Replace("'", "''")}'");
            var response = await SendAsync(HttpMethod.Get, clientId, tenantId, clientSecret, $"/users/{userId}/mailFolders?$filter={filter}").ConfigureAwait(false);
            if (!response.IsSuccess)
                throw new Exception($"Microsoft Graph request failed with status code {response.StatusCode}: {response.Content}");
            var folders = JsonNode.Parse(response.Content)?["value"]?.AsArray();
            return folders is { Count: > 0 } ? folders[0].Deserialize<Microsoft.Graph.MailFolder>() : null;
        }

        public Task<LsHttpResponse> DeleteEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId)
            => SendAsync(HttpMethod.Delete, clientId, tenantId, clientSecret, $"/users/{userId}/messages/{Uri.EscapeDataString(messageId)}");

        public Task<LsHttpResponse> MoveEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string folderId, string messageId)
            => SendAsync(HttpMethod.Post, clientId, tenantId, clientSecret, $"/users/{userId}/messages/{Uri.EscapeDataString(messageId)}/move", new { destinationId = folderId });

        public Task<LsHttpResponse> CreateEmailFolderAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string folderName)
            => SendAsync(HttpMethod.Post, clientId, tenantId, clientSecret, $"/users/{userId}/mailFolders", new { displayName = folderName });

        public Task<LsHttpResponse> GetEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId)
            => SendAsync(HttpMethod.Get, clientId, tenantId, clientSecret, $"/users/{userId}/messages/{Uri.EscapeDataString(messageId)}?$expand=attachments");

        public Task<LsHttpResponse> CreateEmailAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string folderId, Microsoft.Graph.Message message)
            => SendAsync(HttpMethod.Post, clientId, tenantId, clientSecret, $"/users/{userId}/mailFolders/{Uri.EscapeDataString(folderId)}/messages", message);

        public Task<LsHttpResponse> GetUserByEmailAddressAsync(Guid clientId, Guid tenantId, string clientSecret, string email, ExchangeEnvironmentName exchangeEnvironmentName)
            => SendAsync(HttpMethod.Get, clientId, tenantId, clientSecret, $"/users/{Uri.EscapeDataString(email)}");

        public Task<LsHttpResponse> GetItemAttachmentAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret, Guid userId, string messageId, string attachmentId)
            => SendAsync(HttpMethod.Get, clientId, tenantId, clientSecret, $"/users/{userId}/messages/{Uri.EscapeDataString(messageId)}/attachments/{Uri.EscapeDataString(attachmentId)}?$expand=microsoft.graph.itemattachment/item");

        /// <summary>
        /// Takes an application token (client credentials) and sends one Graph request with it;
        /// the answer's status and body come back as they are.
        /// </summary>
        private async Task<LsHttpResponse> SendAsync(HttpMethod method, Guid clientId, Guid tenantId, string clientSecret, string path, object body = null)
        {
            using var client = httpClientFactory.CreateClient(LogSection.Helpdesk);
            var token = await GetTokenAsync(client, clientId, tenantId, clientSecret).ConfigureAwait(false);
            var request = new HttpRequestMessage(method, path.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? path : GraphUrl + path);
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            if (body != null)
                request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            using var response = await client.SendAsync(request).ConfigureAwait(false);
            return new LsHttpResponse
            {
                StatusCode = response.StatusCode,
                IsSuccess = response.IsSuccessStatusCode,
                Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false)
            };
        }

        private static async Task<string> GetTokenAsync(PrineMex.Utilities.HttpClient.IHttpClient client, Guid clientId, Guid tenantId, string clientSecret)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["client_id"] = clientId.ToString(),
                ["client_secret"] = clientSecret ?? string.Empty,
                ["scope"] = (ConfigurationManager.AppSettings["MsGraphUrl"] ?? "https://graph.microsoft.com").TrimEnd('/') + "/.default",
                ["grant_type"] = "client_credentials"
            });
            using var response = await client.PostAsync($"{LoginUrl}/{tenantId}/oauth2/v2.0/token", form).ConfigureAwait(false);
            var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                throw new Exception($"Microsoft Graph token request failed with status code {response.StatusCode}: {content}");
            return JsonNode.Parse(content)?["access_token"]?.GetValue<string>();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace PrineMex.BL.Helpdesk;

public enum MailProviderState
{
    Disconnected,
    Connected
}

/// <summary>The application credentials a Graph mail connection signs in with, and the token it got.</summary>
public class ConnectionOptions(Guid tenantId, Guid clientId, string clientSecret)
{
    public Guid TenantId { get; } = tenantId;
    public Guid ClientId { get; } = clientId;
    public string ClientSecret { get; } = clientSecret;
    public string AccessToken { get; set; }
}

/// <summary>
/// A mail connection over Microsoft Graph with an application token (client credentials), as the
/// settings test uses it: sign in for a mailbox, put a test message in its drafts and send it.
/// The endpoints are the appSettings MsGraphLoginUrl and MsGraphUrl (Microsoft's when unset).
/// </summary>
public class MailProvider : IDisposable
{
    private readonly HttpClient client = new();
    private string mailbox;
    private string draftId;

    public MailProviderState State { get; private set; } = MailProviderState.Disconnected;

    private static string LoginUrl => (ConfigurationManager.AppSettings["MsGraphLoginUrl"] ?? "https://login.microsoftonline.com").TrimEnd('/');

    private static string GraphUrl => (ConfigurationManager.AppSettings["MsGraphUrl"] ?? "https://graph.microsoft.com").TrimEnd('/');

    public async Task ConnectAsyncMailed(ConnectionOptions options, MailTestData account)
    {
        var form = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = options.ClientId.ToString(),
            ["client_secret"] = options.ClientSecret ?? string.Empty,
            ["scope"] = GraphUrl + "/.default",
            ["grant_type"] = "client_credentials"
        });
        using var response = await client.PostAsync($"{LoginUrl}/{options.TenantId}/oauth2/v2.0/token", form).ConfigureAwait(false);
        var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
            throw new InvalidOperationException($"Microsoft Graph token request failed with status code {response.StatusCode}: {content}");
        options.AccessToken = JsonNode.Parse(content)?["access_token"]?.GetValue<string>();
        mailbox = account.Email;
        State = MailProviderState.Connected;
    }

    public async Task CreateDraft(string address, string accessToken)
    {
        var message = new
        {
            subject = "Test",
            body = new { contentType = "Text", content = "This is a test message. You can ignore this E-mail." },
            toRecipients = new[] { new { emailAddress = new { address } } }
        };
        var content = await SendAsync(HttpMethod.Post, $"/v1.0/users/{Uri.EscapeDataString(mailbox ?? address)}/messages", accessToken, message).ConfigureAwait(false);
        draftId = JsonNode.Parse(content)?["id"]?.GetValue<string>();
    }

    public async Task SendDraft(string accessToken)
    {
        if (string.IsNullOrEmpty(draftId))
            throw new InvalidOperationException("No draft to send.");
        await SendAsync(HttpMethod.Post, $"/v1.0/users/{Uri.EscapeDataString(mailbox)}/messages/{Uri.EscapeDataString(draftId)}/send", accessToken, null).ConfigureAwait(false);
    }

    public Task DisconnectAsync()
    {
        State = MailProviderState.Disconnected;
        return Task.CompletedTask;
    }

    private async Task<string> SendAsync(HttpMethod method, string path, string accessToken, object body)
    {
        using var request = new HttpRequestMessage(method, GraphUrl + path);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        if (body != null)
            request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.SendAsync(request).ConfigureAwait(false);
        var content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
            throw new InvalidOperationException($"Microsoft Graph request {path} failed with status code {response.StatusCode}: {content}");
        return content;
    }

    public void Dispose()
    {
        State = MailProviderState.Disconnected;
        client.Dispose();
    }
}

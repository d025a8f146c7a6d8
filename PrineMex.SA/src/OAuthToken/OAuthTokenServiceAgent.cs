using System;
using System.Collections.Generic;
using System.Net.Http;
using PrineMex.ISA.OAuthToken;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using Newtonsoft.Json.Linq;

namespace PrineMex.SA.OAuthToken;

/// <summary>
/// Gets a machine-to-machine token by the OAuth client-credentials grant, for the cloud link's
/// LecAuthenticationManager. A refused client (the cloud knows no installation with these credentials) ends
/// in InstallationNotFoundException; any other failure in the HTTP error.
/// </summary>
public class OAuthTokenServiceAgent : IOAuthTokenServiceAgent
{
    private readonly IHttpClientFactory _httpClientFactory;

    public OAuthTokenServiceAgent(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
    }

    public OAuthTokenInfo GetOAuthTokenFromEndpoint(OAuthRequestOptions options)
    {
        using var client = _httpClientFactory.CreateClient(LogSection.LecCloudFeature);
        using var content = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "client_credentials",
            ["client_id"] = options.ClientId,
            ["client_secret"] = options.ClientSecret,
            ["audience"] = options.Audience
        });
        using var response = client.PostAsync(options.Endpoint, content).GetAwaiter().GetResult();
        var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        if (response.StatusCode is System.Net.HttpStatusCode.Unauthorized or System.Net.HttpStatusCode.Forbidden)
        {
            throw new InstallationNotFoundException($"The token endpoint refused the client: {body}");
        }
        response.EnsureSuccessStatusCode();
        var token = JObject.Parse(body);
        return new OAuthTokenInfo { Token = (string)token["access_token"], ExpiresIn = (long?)token["expires_in"] ?? 0 };
    }
}

/*
 * Sends a license-token request as JSON by POST to a URL chosen by the request's environment
 * number, and turns the reply into a response object or an exception. The constructor builds the
 * environment-to-URL table once. PostRequest checks the environment against that table, builds the
 * message with CreateHttpRequest, and then maps the status code to a result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PrineMex.Domain.Enums;
using PrineMex.ISA.CreateLicenseToken;
using PrineMex.Logging;
using PrineMex.SA.Recognition;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using Newtonsoft.Json;

namespace PrineMex.SA.CreateLicenseToken;

public class CreateLicenseTokenServiceAgent : ICreateLicenseTokenServiceAgent
{
    private readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Holds five production environments; any other environment value makes PostRequest return
    /// null without sending anything.
    /// </summary>
    private readonly IDictionary<ConfigurationEnvironment, string> _urlDictionary;

    public CreateLicenseTokenServiceAgent(IHttpClientFactory httpClientFactory)
    {
        _httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        _urlDictionary = CreateUrlDictionary();
    }

    public async Task<CreateLicenseTokenResponse> PostRequest(CreateLicenseTokenRequest request)
    {
        // An unknown environment is logged and yields null rather than an exception, so callers
        // must check the result for null.
        if (!EnvironmentExists(request.Environment))
        {
            Logger.LogSection(LogSection.LicensingServerRequest, LogLevel.Error, "Environment is not found.");
            return null;
        }

        try
        {
            using var httpClient = _httpClientFactory.CreateClient();
            // SendAsync does not throw on error statuses, so the body is read before the status is
            // checked and can serve as the ApiException message.
            using var response = await httpClient.SendAsync(CreateHttpRequest(request));
            var content = await response.Content.ReadAsStringAsync();

            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<CreateLicenseTokenResponse>(content);
            }

            // A 404 is reported as unreachable, like a transport failure, while every other
            // failing status, such as 400 or 500, becomes an ApiException carrying the raw body.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new NotReachableException(GetUrl(request.Environment), response.StatusCode);
            }

            throw new ApiException(content);
        }
        catch (HttpRequestException e)
        {
            // Connection failures while sending or reading the body surface as
            // NotReachableException naming the target URL.
            throw new NotReachableException(GetUrl(request.Environment), e);
        }
    }

    private HttpRequestMessage CreateHttpRequest(CreateLicenseTokenRequest request)
    {
        return new HttpRequestMessage
        {
            RequestUri = new Uri(GetUrl(request.Environment)),
            Method = HttpMethod.Post,
            Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
        };
    }

    /// <summary>
    /// The int is cast to the enum without a range check; an absent key makes the indexer throw
    /// KeyNotFoundException, which PostRequest avoids by calling EnvironmentExists first.
    /// </summary>
    private string GetUrl(int environment) =>
        _urlDictionary[(ConfigurationEnvironment)environment];

    private bool EnvironmentExists(int environment) =>
        _urlDictionary.ContainsKey((ConfigurationEnvironment)environment);

    /// <summary>
    /// The URL strings are taken from IS once, when the agent is built, and kept for its lifetime.
    /// </summary>
    private static IDictionary<ConfigurationEnvironment, string> CreateUrlDictionary() => new Dictionary<
        ConfigurationEnvironment,
        string>
    {
        { ConfigurationEnvironment.ProductionEu, IS.RalvorixApi.Value },

        { ConfigurationEnvironment.ProductionEu2, IS.RalvorixApiEu2.Value },
        { ConfigurationEnvironment.ProductionAu, IS.RalvorixApiAu.Value },
        { ConfigurationEnvironment.ProductionUs, IS.RalvorixApiUs.Value },
        { ConfigurationEnvironment.ProductionUs2, IS.RalvorixApiUs2.Value }
    };
}

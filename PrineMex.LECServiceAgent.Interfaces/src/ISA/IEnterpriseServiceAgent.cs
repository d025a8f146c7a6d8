// Description:
// An agent that handles all communication with LEC API (should you not want it via EnterpriseApiService). Here we send (or request) the required message contract.

using System.Threading.Tasks;

using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Enterprise;

namespace PrineMex.LECServiceAgent.Interfaces.ISA;

using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading;

using PrineMex.BL;
using PrineMex.Domain.Lec;
using Domain.GraphQL.Common.Response;
using PrineMex.Domain.GraphQL;

/// <summary>
/// Sends and requests the cloud API contracts over GraphQL.
/// </summary>
public interface IEnterpriseServiceAgent
{
    /// <summary>
    /// Each client is disposable, so callers own and must dispose what this returns.
    /// </summary>
    IGraphQLClient CreateClient(string url, IScanConfig scanConfig);

    /// <summary>
    /// Calls the NetworkModelingApiService to ask if we need to switch to dual mode
    /// </summary>
    LecMode SetDualMode(IGraphQLClient client, CloudConfiguration cloudConfig);

    /// <summary>
    /// Builds its own client from the url instead of taking one.
    /// </summary>
    LecPolicies GetPolicies(string url, CloudConfiguration cloudConfig, IScanConfig scanConfig);

    /// <summary>
    /// Read a given installation from the cloud
    /// </summary>
    LecReadInstallation ReadInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool includeCompanyName = false);

    /// <summary>
    /// Update Cloud Installation on cloud
    /// </summary>
    LecReadInstallation UpdateInstallation(IGraphQLClient client, string? fqdn, CloudConfiguration cloudConfig);

    /// <summary>
    /// Unlinks an installation
    /// </summary>
    LecRequest UnlinkInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool removeData = false, string? trackId = null);

    /// <summary>
    /// Gets the digital license of our current cloud installation
    /// </summary>
    LecDigitalLicense GetDigitalLicense(IGraphQLClient client, CloudConfiguration cloudConfiguration);

    /// <summary>
    /// Gets the last scanning credentials (in clear text) of our current cloud installation
    /// </summary>
    LecDynamicCredentials RetrieveDynamicCredentials(IGraphQLClient client, CloudConfiguration cloudConfig);

    /// <summary>
    /// Passes the last known change time, null when none; returns null when nothing newer is
    /// available.
    /// </summary>
    LecLastChanged? NewDynamicCredentialsAvailable(IGraphQLClient client, CloudConfiguration cloudConfig, DateTime? lastChanged);

    /// <summary>
    /// Send the cloud encryption public key to the enterprise cloud
    /// </summary>
    LecRequest? SendCloudEncryptionPublicKey(IGraphQLClient client, CloudConfiguration cloudConfig, string publicKey);

    /// <summary>
    /// Read Cloud Site installations from cloud
    /// </summary>
    List<CloudSiteInstallation> ReadSiteInstallations(IGraphQLClient client, CloudConfiguration cloudConfig);

    /// <summary>
    /// Calls Remote Clean Up Service to get rules for a specific site 
    /// </summary>
    CleanUpRulesConfig? SiteConfig(IGraphQLClient client, string siteId, string accessToken, CancellationToken cancellationToken);
}

/// <summary>
/// GraphQL transport over HTTP; headers set on DefaultRequestHeaders apply to every request.
/// </summary>
public interface IGraphQLClient : IDisposable
{
    HttpRequestHeaders DefaultRequestHeaders { get; }
    GraphQLHttpClientOptions Options { get; set; }

    /// <summary>
    /// Each send has a string form and a request-object form, both cancellable.
    /// </summary>
    Task<GraphQLResponse> SendQueryAsync(string query, CancellationToken cancellationToken);
    Task<GraphQLResponse> SendQueryAsync(Domain.GraphQL.Common.Request.GraphQLRequest query, CancellationToken cancellationToken);
    Task<GraphQLResponse> SendMutationAsync(string query, CancellationToken cancellationToken);
    Task<GraphQLResponse> SendMutationAsync(Domain.GraphQL.Common.Request.GraphQLRequest query, CancellationToken cancellationToken);
}

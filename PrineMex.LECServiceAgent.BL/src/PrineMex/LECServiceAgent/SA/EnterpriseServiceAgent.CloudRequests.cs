using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using Newtonsoft.Json.Linq;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Lec;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Request;
using PrineMex.LECServiceAgent.Domain.GraphQL.Mappings;
using PrineMex.LECServiceAgent.Interfaces.ISA;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// The GraphQL half of EnterpriseServiceAgent, over the request texts of GraphQlRequestContracts. Each call
    /// carries the installation's access token (a new machine token is fetched first when it has none); a GraphQL
    /// error becomes a failed result through CreateErrorRequest, a transport error one with the call's
    /// UnknownErrorMessage.
    /// </summary>
    public partial class EnterpriseServiceAgent
    {
        private static class StandardReadApi
        {
            public static class ApiResponseKeys
            {
                public const string ConfigurationValue = "encodedItems";
            }
        }

        public LecMode SetDualMode(IGraphQLClient client, CloudConfiguration cloudConfig) =>
            Send<LecMode>(client, cloudConfig, GraphQlRequestContracts.SetDualMode(), true, nameof(SetDualMode), UnknownErrorMessage.ForReadInstallation,
                (data, result) => result.Mode = (string)data["configureDualMode"]);

        private LecPolicies GetPolicies(IGraphQLClient client, CloudConfiguration cloudConfig) =>
            Send<LecPolicies>(client, cloudConfig, GraphQlRequestContracts.GetInstallationPolicies(), false, nameof(GetPolicies), UnknownErrorMessage.ForGetPolicies,
                (data, result) => result.ContextPolicies = data["organizations"] is JArray ? PoliciesMap.MapToContextPolicies(data) : Enumerable.Empty<Domain.Dto.Policies.ContextPoliciesDto>());

        public LecReadInstallation ReadInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool includeCompanyName = false) =>
            Send<LecReadInstallation>(client, cloudConfig,
                new GraphQLRequest(includeCompanyName ? GraphQlRequestContracts.ReadInstallationWithCompanyName : GraphQlRequestContracts.ReadInstallationV2), false,
                nameof(ReadInstallation), UnknownErrorMessage.ForReadInstallation, (data, result) => ReadInstall(data["install"], result));

        public LecReadInstallation UpdateInstallation(IGraphQLClient client, string? fqdn, CloudConfiguration cloudConfig) =>
            Send<LecReadInstallation>(client, cloudConfig, GraphQlRequestContracts.UpdateInstallation(fqdn), true, nameof(UpdateInstallation),
                UnknownErrorMessage.ForUpdateInstallation, (data, result) => result.Fqdn = fqdn);

        public LecRequest UnlinkInstallation(IGraphQLClient client, CloudConfiguration cloudConfig, bool removeData = false, string? trackId = null) =>
            Send<LecRequest>(client, cloudConfig, GraphQlRequestContracts.UnlinkInstallation(removeData), true, nameof(UnlinkInstallation),
                UnknownErrorMessage.ForUnlinkInstallation, (data, result) => { });

        public LecDigitalLicense GetDigitalLicense(IGraphQLClient client, CloudConfiguration cloudConfiguration) =>
            Send<LecDigitalLicense>(client, cloudConfiguration, new GraphQLRequest(GraphQlRequestContracts.GetDigitalLicense), false, nameof(GetDigitalLicense),
                UnknownErrorMessage.ForGetDigitalLicense, (data, result) => result.DigitalLicense = (string)data["installSettings"]?["digitalLicense"]);

        public LecDynamicCredentials RetrieveDynamicCredentials(IGraphQLClient client, CloudConfiguration cloudConfig) =>
            Send<LecDynamicCredentials>(client, cloudConfig, new GraphQLRequest(GraphQlRequestContracts.RetrieveDynamicCredentials), false,
                nameof(RetrieveDynamicCredentials), UnknownErrorMessage.ForRetrieveDynamicSettings, (data, result) =>
                {
                    // The settings and the public settings are kept under the keys the CloudApiManager compares.
                    foreach (var (field, key) in new[] { ("settings", Constants.CloudConfigurationSettings), ("publicSettings", Constants.CloudConfigurationPublicSettings) })
                    {
                        if (data[field] is JObject settings)
                        {
                            // Shaped as ToRemoteConfiguration reads a setting: its items and when they changed.
                            result.DynamicCredentials.Add(ToRemoteConfiguration(new JObject
                            {
                                ["Configuration"] = settings["encodedItems"] as JArray ?? new JArray(settings["encodedItems"]),
                                ["Modified"] = settings["lastChanged"]
                            }, key));
                        }
                    }
                });

        public LecLastChanged? NewDynamicCredentialsAvailable(IGraphQLClient client, CloudConfiguration cloudConfig, DateTime? lastChanged) =>
            Send<LecLastChanged>(client, cloudConfig, new GraphQLRequest(GraphQlRequestContracts.NewDynamicCredentialsAvailable), false,
                nameof(NewDynamicCredentialsAvailable), UnknownErrorMessage.ForNewDynamicSettingsAvailable, (data, result) =>
                {
                    result.SettingsLastChanged = (DateTime?)data["settings"]?["lastChanged"] ?? DateTime.MinValue;
                    result.PublicSettingsLastChanged = (DateTime?)data["publicSettings"]?["lastChanged"] ?? DateTime.MinValue;
                });

        public LecRequest? SendCloudEncryptionPublicKey(IGraphQLClient client, CloudConfiguration cloudConfig, string publicKey) =>
            Send<LecRequest>(client, cloudConfig, GraphQlRequestContracts.UpdatePublicCloudEncryptionKey(publicKey), true, nameof(SendCloudEncryptionPublicKey),
                UnknownErrorMessage.ForSendCloudEncryptionPublicKey, (data, result) => { });

        public List<CloudSiteInstallation> ReadSiteInstallations(IGraphQLClient client, CloudConfiguration cloudConfig)
        {
            var installations = new List<CloudSiteInstallation>();
            var read = Send<LecRequest>(client, cloudConfig, GraphQlRequestContracts.GetSiteInstallations(), false, nameof(ReadSiteInstallations),
                UnknownErrorMessage.ForReadSiteInstallations, (data, result) =>
                {
                    // The site's installations: one object (this installation) or a list of them.
                    var install = data["install"];
                    foreach (var item in install is JArray array ? array.ToList() : new List<JToken> { install })
                    {
                        var installation = ReadInstall(item, new LecReadInstallation());
                        installations.Add(new CloudSiteInstallation
                        {
                            SiteId = Guid.TryParse(installation.SiteId, out var siteId) ? siteId : Guid.Empty,
                            InstallKey = Guid.TryParse((string)item?["installationId"] ?? installation.InstallKey, out var installKey) ? installKey : Guid.Empty,
                            Status = installation.Status, DisplayName = installation.DisplayName, Description = installation.Description,
                            License = installation.License, Fqdn = installation.Fqdn, LastChangedUtc = DateTime.UtcNow,
                            CloudId = (string)item?["installationId"], PropertyIdentifiers = item?["propertyIdentifiers"]?.ToString(Newtonsoft.Json.Formatting.None)
                        });
                    }
                });
            return read.RequestResult ? installations : null;
        }

        public CleanUpRulesConfig? SiteConfig(IGraphQLClient client, string siteId, string accessToken, CancellationToken cancellationToken)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            var response = client.SendQueryAsync(GraphQlRequestContracts.SiteConfig(siteId), cancellationToken).GetAwaiter().GetResult();
            var config = new CleanUpRulesConfig();
            if (response.Errors?.Length > 0)
            {
                config.ErrorMessages.AddRange(response.Errors.Select(error => error.Message));
                return config;
            }
            return response.Data?["ralvorix"]?["site"] is JObject ? config : null;
        }

        private static LecReadInstallation ReadInstall(JToken install, LecReadInstallation result)
        {
            result.SiteId = (string)install?["siteId"];
            result.InstallKey = (string)install?["installkey"];
            result.DisplayName = (string)install?["displayName"];
            result.Description = (string)install?["description"];
            result.Status = (string)install?["status"];
            result.Fqdn = (string)install?["fqdn"];
            result.License = (string)install?["license"];
            result.CompanyName = (string)install?["companyName"];
            return result;
        }

        /// <summary>The settings' encoded items as the configuration value (one text; a list is joined by line).</summary>
        private static string CollectionToConfigValue(dynamic configuration) =>
            string.Join(Environment.NewLine, ((IEnumerable<JToken>)configuration).Select(item => item is JValue value ? (string)value : item.ToString()));

        private T Send<T>(IGraphQLClient client, CloudConfiguration cloudConfig, GraphQLRequest request, bool mutation, string context, string unknownError,
            Action<JToken, T> read) where T : ILecRequest, new()
        {
            try
            {
                EnsureAccessToken(cloudConfig);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", cloudConfig.AccessToken);
                var response = (mutation ? client.SendMutationAsync(request, CancellationToken.None) : client.SendQueryAsync(request, CancellationToken.None)).GetAwaiter().GetResult();
                if (response.Errors?.Length > 0)
                {
                    return CreateErrorRequest<T>(response.Errors, unknownError, context);
                }
                var result = new T { RequestResult = true, ErrorMessages = new List<string>(), ErrorCode = ErrorCode.NoError };
                read(response.Data ?? new JObject(), result);
                return result;
            }
            catch (Exception exception)
            {
                LogError($"{context} - {exception.Message}", exception);
                return new T { RequestResult = false, ErrorMessages = new List<string> { unknownError }, ErrorCode = ErrorCode.ServiceError };
            }
        }
    }
}

/*
 * Builds GraphQL clients that carry version and asset-state headers, fetches policies through
 * them, and turns GraphQL error arrays into failed request objects. CreateErrorRequest first asks
 * GetErrorCode for a specific error code. Only when none applies does it gather log and user
 * messages, log them through LogError, and report a service error. Response data is mapped into
 * RemoteConfiguration records in the Policy category for the current LEC environment.
 */
using PrineMex.BL;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.IBL;
using PrineMex.LECServiceAgent.Domain.Dto;
using PrineMex.LECServiceAgent.Domain.Dto.Policies;
using PrineMex.LECServiceAgent.Domain.Enterprise;
using PrineMex.LECServiceAgent.Domain.Enums;
using PrineMex.LECServiceAgent.Domain.GraphQL.Common.Response;
using PrineMex.LECServiceAgent.Domain;
using PrineMex.LECServiceAgent.Interfaces.ISA;
using PrineMex.LECServiceAgent.Interfaces.IBL;
using PrineMex.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using PrineMex.LECServiceAgent.BL;

namespace PrineMex.LECServiceAgent.SA
{
    public partial class EnterpriseServiceAgent : IEnterpriseServiceAgent
    {
        private readonly IVersionManager _versionManager;
        private readonly ILogging _logging;
        private readonly ILecAuthenticationManager _lecAuthenticationManager;
        private readonly IScanConfig _scanConfig;

        [CLSCompliant(false)]
        public EnterpriseServiceAgent(IScanConfig scanConfig,
            IVersionManager versionManager,
            ILogging logging, ILecAuthenticationManager lecAuthenticationManager)
        {
            _versionManager = versionManager ?? throw new ArgumentNullException(nameof(versionManager));
            _logging = logging ?? throw new ArgumentNullException(nameof(logging));
            _lecAuthenticationManager = lecAuthenticationManager ?? throw new ArgumentNullException(nameof(lecAuthenticationManager));
            // Stored without a null check, so a null value only fails later, when CreateClient
            // reads its TsysConfig.
            _scanConfig = scanConfig;
        }

        public IGraphQLClient CreateClient(string url, IScanConfig scanConfig)
        {
            // The client is built with the passed scanConfig, but the X-AssetState header value is
            // read from the config given to the constructor.
            return new GraphQLHttpClient(url, scanConfig)
            {
                DefaultRequestHeaders = { { "X-Version", _versionManager.GetCurrent().ToString() }, { "X-AssetState", _scanConfig.TsysConfig.Config.AssetState } }
            };
        }

        public LecPolicies GetPolicies(string url, CloudConfiguration cloudConfig, IScanConfig scanConfig)
        {
            using IGraphQLClient graphQlClient = CreateClient(url, scanConfig);
            // The using declaration disposes the client as soon as this overload returns.
            return GetPolicies(graphQlClient, cloudConfig);
        }

        private RemoteConfiguration CreateRemoteConfiguration(dynamic response, string configurationKey)
        {
            // Member access on the dynamic response binds at runtime, so a response lacking
            // Configuration or Modified throws here rather than at compile time.
            dynamic configuration = response.Configuration.Children();
            ConfigurationEnvironment environment = LecSettings.LecEnvironment;
            return new RemoteConfiguration
            {
                LastChanged = Convert.ToDateTime(response.Modified),
                Category = ConfigurationCategory.Policy,
                Environment = environment.ToString(),
                ConfigurationKey = configurationKey,
                ConfigurationValue = CollectionToConfigValue(configuration)
            };
        }

        private static string BuildValueNotFoundMessage(string requestName)
        {
            // For a requestName of "Policies" this yields the configuration-value key followed by
            // " not found in Policies response".
            return $"{StandardReadApi.ApiResponseKeys.ConfigurationValue} not found in {requestName} response";
        }

        private T CreateErrorRequest<T>(GraphQLError[] errors, string defaultMessage, string context) where T : ILecRequest, new()
        {
            // Extensions may be null for some errors; GetErrorCode tolerates null entries through
            // its null-conditional checks.
            ErrorCode errorCode = GetErrorCode(errors.Select(error => error.AdditionalEntriesAsObject().Extensions).ToList());

            // Any classified error returns at once, with no error messages and nothing logged.
            if (errorCode != ErrorCode.Success)
            {
                return new T
                {
                    RequestResult = false,
                    ErrorCode = errorCode
                };
            }

            List<string> logMessages = [];
            List<string> userMessages = [];

            foreach (GraphQLError error in errors)
            {
                GraphQLAdditionalEntriesExtensions extensions = error.AdditionalEntriesAsObject().Extensions;
                if (extensions?.Details != null)
                {
                    GraphQLAdditionalEntriesDetails details = extensions.Details;

                    logMessages.Add(details.ErrorLogMessage);

                    // A structured detail with an empty user message falls back to defaultMessage,
                    // while its log message is added as is.
                    userMessages.Add(string.IsNullOrEmpty(details.ErrorUserMessage) ? defaultMessage : details.ErrorUserMessage);
                }
                else
                {
                    logMessages.Add(error.ToString());
                    string exceptionDetails = extensions?.Exception?.Details;
                    // Exception details win over error.Message unless they are blank or
                    // whitespace; if both are blank, defaultMessage is used below.
                    string message = !string.IsNullOrWhiteSpace(exceptionDetails)
                        ? exceptionDetails ?? string.Empty
                        : error.Message ?? string.Empty;
                    userMessages.Add(!string.IsNullOrWhiteSpace(message) ? message ?? string.Empty : defaultMessage);
                }
            }

            // Two errors logged as "A" and "B" become "A | B". The list is empty only when errors
            // itself is empty, and then defaultMessage is logged.
            string logMessage = logMessages.Any() ? string.Join(" | ", logMessages) : defaultMessage;
            LogError($"{context} - " + logMessage);

            return new T
            {
                RequestResult = false,
                ErrorMessages = userMessages,
                ErrorCode = ErrorCode.ServiceError
            };
        }

        /// <summary>
        /// Checks run in a fixed order of precedence. A list holding one BAD_REQUEST and one
        /// CLIENT_ERROR entry yields ClientError, and a GUID error counts only when neither type is
        /// present.
        /// </summary>
        private static ErrorCode GetErrorCode(List<GraphQLAdditionalEntriesExtensions> extensions)
        {
            if (extensions.Any(extension => extension?.ErrorType == GraphQLAdditionalEntriesErrorType.CLIENT_ERROR))
            {
                return ErrorCode.ClientError;
            }

            if (extensions.Any(extension => extension?.ErrorType == GraphQLAdditionalEntriesErrorType.BAD_REQUEST))
            {
                return ErrorCode.BadRequest;
            }

            if (extensions.Any(extension => extension?.ErrorAsGuid != null))
            {
                return ErrorCode.IdNotUnique;
            }

            return ErrorCode.Success;
        }

        private void LogError(string message, Exception exception = null, LogLevel logLevel = LogLevel.Error)
        {
            // The two flags are combined, so one entry is written under both the service plug-in
            // and product detection sections.
            _logging.LogSection(LogSection.ServicePlugIns | LogSection.ProductDetection, logLevel, exception, message);
        }

        private void EnsureAccessToken(CloudConfiguration cloudConfig)
        {
            // A token is requested only when none is set; an existing token is reused without any
            // check of its age.
            if (string.IsNullOrEmpty(cloudConfig.AccessToken))
            {
                _lecAuthenticationManager.ProcessM2MToken(cloudConfig);
            }
        }

        private RemoteConfiguration ToRemoteConfiguration(dynamic response, string configurationKey)
        {
            EnterpriseServiceAgent agent = this;
            // A thin wrapper; the mapping itself is done in CreateRemoteConfiguration.
            return agent.CreateRemoteConfiguration(response, configurationKey);
        }

        private static string GetValueNotFoundMessage(string requestName)
        {
            // Delegates to BuildValueNotFoundMessage, so both names produce the same text.
            return BuildValueNotFoundMessage(requestName);
        }
    }
}

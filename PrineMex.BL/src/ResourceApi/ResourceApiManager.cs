/*
 * Talks to the external resource API and keeps the local copy of each resource type in the
 * repository. Construction fixes the endpoint to staging or production from settings, and the same
 * choice later picks the access token. The public check sends the type and the caller's file hash;
 * on a positive answer it inserts a new row for that type or updates the existing one. Every
 * failure during the check is logged and turned into a null answer, which the caller receives as
 * an empty ExternalResource rather than an exception.
 */
using System.IO;
using PrineMex.BL.Helper;
using PrineMex.Domain.ResourceApi;
using PrineMex.IBL.ResourceApi;
using PrineMex.IDL.ResourceApi;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JsonReaderException = Newtonsoft.Json.JsonReaderException;
using WebException = System.Net.WebException;
using PrineMex.Utilities.Strings;
using System.Net;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.ResourceApi;

public class ResourceApiManager : IResourceApiManager
{
    private readonly IScanConfig _scanConfig;
    private readonly IExternalResourceRepository _externalResourceRepository;
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// A response body containing any of these texts is treated as an API error, even when the text
    /// sits inside otherwise valid JSON.
    /// </summary>
    private readonly string[] _apiErrorMessages = ["Invalid AccessToken", "External Resource type not found.", "Something went wrong on our end."];
    private readonly ConfigurationEnvironment _resourceManagerEnvironment;
    private readonly string _fetchNewResourceUrl;

    public ResourceApiManager(IScanConfig scanConfig, IExternalResourceRepository externalResourceRepository, IDateTimeService dateTimeService)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _externalResourceRepository = externalResourceRepository ?? throw new ArgumentNullException(nameof(externalResourceRepository));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _resourceManagerEnvironment = ResourceManagerSettings.ResourceManagerEnvironment;
        if (_resourceManagerEnvironment == ConfigurationEnvironment.Staging)
        {
            _fetchNewResourceUrl = $"{ResourceManagerSettings.StagingUrl}/api/ExternalResource/fetchNewResource";
        }
        else
        {
            _fetchNewResourceUrl = $"{ResourceManagerSettings.ProductionUrl}/api/ExternalResource/fetchNewResource";
        }
    }
    
    public string FetchNewResourceUrl => _fetchNewResourceUrl;

    /// <summary>
    /// Returns the saved or updated resource from the repository, or a new empty ExternalResource
    /// when the service reports nothing new or the check failed. LastChanged takes the database
    /// clock rather than the local one.
    /// </summary>
    public ExternalResource CheckIfNewResourceIsAvailableRetrieveAndSaveOrUpdate(ResourceType type, string fileHash)
    {
        var responseFromService = CheckIfNewResourceIsAvailable(type, fileHash);

        if (responseFromService?.IsNewResourceAvailable is null or false)
        {
            Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, $"No new {type} available.");
            return new ExternalResource();
        }

        var externalResource = new ExternalResource
        {
            ResourceFileHash = responseFromService.FileHash,
            ResourceFile = responseFromService.ResourceFile,
            Type = type,
            LastChanged = _dateTimeService.GetDatabaseDateTime()
        };
            
        // A null id means no row exists yet for this type, so the first download inserts a row and
        // later ones overwrite that same row by id.
        var resourceFileId = GetIdByResourceTypeIfResourceFileExist(type);

        if (resourceFileId == null)
        {
            Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, $"Creating new row for resourceType: {type}");
            return _externalResourceRepository.SaveNewResourceFile(externalResource);
        }

        externalResource.Id = resourceFileId.Value;
        Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, $"Updating row for resourceType: {type}");
        return _externalResourceRepository.UpdateResourceFile(externalResource);
    }

    /// <summary>
    /// Returns null for an empty body, a known error text, unparsable JSON or a response with
    /// ErrorMessage set. Those errors are thrown as WebException inside the try, so they reach the
    /// same logging path as network failures.
    /// </summary>
    private IsNewResourceAvailableResponse CheckIfNewResourceIsAvailable(ResourceType resourceType, string fileHash)
    {
        Logger.LogSection(LogSection.JobResources, LogLevel.MAJOR_INFO, "Executing check for new resource...");

        try
        {
            var headers = new WebHeaderCollection
            {
                { "AccessToken", _resourceManagerEnvironment == ConfigurationEnvironment.Staging ? ResourceManagerSettings.ResourceApiAccessTokenStaging : ResourceManagerSettings.ResourceApiAccessTokenProduction },
                { "argument_resourceType", ((int)resourceType).ToString() },
                { "argument_filehash", fileHash },
            };

            var result = WebRequestHelper.SendGetRequest(_scanConfig, FetchNewResourceUrl, headers);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }

            // Array.Find returns the first listed message the body contains, so a body matching
            // two of them reports the earlier one.
            if (_apiErrorMessages.Any(result.Contains))
            {
                throw new WebException(Array.Find(_apiErrorMessages, result.Contains));
            }

            try
            {
                // Parsing here only validates the text, so malformed JSON is logged with the raw
                // body and returns null before deserialization is attempted.
                JToken.Parse(result);
            }
            catch (JsonReaderException e)
            {
                Logger.Error($"Invalid JSON response: {result}", e);
                return null;
            }

            var response = JsonConvert.DeserializeObject<IsNewResourceAvailableResponse>(result);

            if (!string.IsNullOrEmpty(response?.ErrorMessage))
            {
                throw new WebException(response.ErrorMessage);
            }

            return response;
        }
        catch (WebException ex)
        {
            LogWebException<IsNewResourceAvailableResponse>(ex, "check if new resource is available");
        }
        catch (Exception ex)
        {
            Logger.Error("Error while checking if new resource is available", ex);
        }

        return null;
    }

    /// <summary>
    /// Logs a failed request with the innermost exception message and, when the server sent a body,
    /// the ErrorMessage deserialized as T, or the raw body when it is not JSON. The using
    /// declarations dispose the response, stream and reader when the method returns.
    /// </summary>
    private static void LogWebException<T>(WebException ex, string method) where T : IsNewResourceAvailableResponse
    {
        using var webResponse = ex.Response;
        var innermostException = ex.GetInnermostExceptionMessage(string.Empty);

        if (webResponse == null)
        {
            Logger.Error($"ResourceAPI web exception for method {method}: {innermostException}", ex);
            return;
        }

        using var responseStream = webResponse.GetResponseStream();

        if (responseStream == null)
        {
            Logger.Error($"ResourceAPI web exception for method {method}: {innermostException}", ex);
            return;
        }

        using var responseReader = new StreamReader(responseStream);
        var responseBody = responseReader.ReadToEnd();
        string errorMessage;
        try
        {
            // A body holding JSON null deserializes to null, which leaves errorMessage null.
            errorMessage = JsonConvert.DeserializeObject<T>(responseBody)?.ErrorMessage;
        }
        catch (JsonException)
        {
            errorMessage = responseBody;
        }
        Logger.Error($"ResourceAPI web exception for method {method}: {innermostException} - {errorMessage}", ex);
    }

    /// <summary>
    /// These remaining members pass straight through to the repository.
    /// </summary>
    public long? GetIdByResourceTypeIfResourceFileExist(ResourceType type)
    {
        return _externalResourceRepository.GetIdByResourceTypeIfResourceFileExist(type);
    }

    public string GetResourceFileHashByResourceType(ResourceType type)
    {
        return _externalResourceRepository.GetResourceFileHashByResourceType(type);
    }

    public ExternalResource GetResourceFileByResourceType(ResourceType type)
    {
        return _externalResourceRepository.GetResourceFileByResourceType(type);
    }
}

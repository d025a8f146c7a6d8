/*
 * Wraps the auto-update web service: the constructor picks the endpoint URLs for the current
 * environment, and each call serializes its request, sends it through WebRequestHelper with the
 * scan configuration and turns the reply into a typed response. Each JSON reply is first scanned
 * for known subscription error strings and then syntax-checked with JToken.Parse before typed
 * deserialization, so malformed bodies are logged and become a null, false or failed response
 * instead of an exception. WebExceptions, including those raised here for subscription and service
 * errors, go through HandleWebException, which reads any error body the server sent; other
 * exceptions are logged and swallowed.
 */
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineMex.BL.Helper;
using PrineMex.BL.ResourceApi;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.Domain.PhoneHome;
using PrineMex.IBL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.AutoUpdater;

public partial class AutoUpdateApiManager : IAutoUpdateApiManager
{
    private string checkForUpdateUrl;
    private string phoneHomeUrl;
    private string isAliveUrl;
    private string downloadNewUpdateUrl;
    private string isNewUpdateDownloadedUrl;
    private string isNewUpdateDownloadedUrl2;
    private string updateResultUrl;
    private string createTokenUrl;
    /// <summary>
    /// Selects which set of base URLs InitializeUrls uses, and is also sent as an integer in every
    /// update check request.
    /// </summary>
    private ConfigurationEnvironment currentEnvironment;
    private readonly IScanConfig scanConfig;
    /// <summary>
    /// Substrings that mark a reply as a subscription failure; CheckForSubscriptionError looks for
    /// them anywhere in the raw body, in array order.
    /// </summary>
    private readonly string[] subscriptionErrors = { "subscription-error-1", "subscription-error-2", "subscription-error-3" };

    /// <param name="scanConfig">The scan configuration.</param>
    public AutoUpdateApiManager(IScanConfig scanConfig)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));

        // URLs are resolved once here from currentEnvironment; an environment other than Live,
        // Staging or Testing makes the constructor throw ArgumentOutOfRangeException.
        InitializeUrls();
    }

    /// <summary>
    /// Setters are private; InitializeUrls is what assigns these endpoint properties.
    /// </summary>
    public string CheckForUpdateUrl
    {
        get { return checkForUpdateUrl; }
        private set { checkForUpdateUrl = value; }
    }

    public string IsAliveUrl
    {
        get { return isAliveUrl; }
        private set { isAliveUrl = value; }
    }

    public string PhoneHomeUrl
    {
        get { return phoneHomeUrl; }
        private set { phoneHomeUrl = value; }
    }

    public string CreateTokenUrl
    {
        get { return createTokenUrl; }
        private set { createTokenUrl = value; }
    }

    /// <summary>
    /// Returns the deserialized reply, or null on an empty body, invalid JSON or any error. A reply
    /// with a non-empty ErrorMessage is rethrown as a WebException and caught below; that exception
    /// carries no response, so HandleWebException only logs it and null is returned.
    /// </summary>
    public IsUpdateAvailableResponse IsUpdateAvailable(RalvorixComponent component, string componentVersion, int schemaVersion,
        InstallationMode installationMode, AutoUpdateType fetcherServerAutoUpdateType, LicenseToken licenseToken)
    {
        Logger.LogSection(LogSection, LogLevel.APIDEBUG, $"Requesting the autoupdate-service connectivity status using the url {currentEnvironment}.");

        // Enums are sent as integers; licenseToken.Token is read here, outside the try block, so a
        // null licenseToken throws to the caller.
        string jsonRequestString = JsonConvert.SerializeObject(new IsUpdateAvailableRequest
        {
            Component = (int)component,
            ComponentVersion = componentVersion,
            SchemaVersion = schemaVersion,
            InstallationMode = (int)installationMode,
            ConfigurationEnvironment = (int)currentEnvironment,
            AutoUpdateType = (int)fetcherServerAutoUpdateType,
            AutoUpdateLicenseToken = licenseToken.Token
        });

        try
        {
            var data = WebRequestHelper.SendPostRequest(scanConfig, CheckForUpdateUrl, jsonRequestString);

            if (string.IsNullOrEmpty(data))
            {
                return null;
            }

            // Runs before JSON validation, so a subscription error is reported even when the body
            // is not JSON; the WebException it throws lands in the catch below.
            CheckForSubscriptionError(data);

            try
            {
                // Parsed only to validate syntax; the token is discarded and the typed
                // deserialization follows.
                JToken.Parse(data);
            }
            catch (JsonReaderException ex)
            {
                Logger.Error($"Json returned is invalid. {IsUpdateAvailableResponse.UnknownResponseError}. Json returned {data}", ex);
                return null;
            }

            var result = JsonConvert.DeserializeObject<IsUpdateAvailableResponse>(data);

            if (!string.IsNullOrEmpty(result.ErrorMessage))
            {
                throw new WebException(result.ErrorMessage);
            }

            return result;
        }
        catch (WebException ex)
        {
            // The message HandleWebException returns is not used here; control falls through to
            // return null.
            HandleWebException<IsUpdateAvailableResponse>(ex);
        }
        catch (Exception ex)
        {
            Logger.Error("Error invoking AutoUpdate CheckForUpdates API, exception:", ex);
        }

        return null;
    }


    /// <summary>
    /// Performs a GET request at the IsAlive url to check if the service is active.
    /// </summary>
    /// <returns>A boolean representing if the service connection to the update service is possible or not.</returns>
    public bool IsAlive()
    {
        try
        {
            var response = WebRequestHelper.SendGetRequest(scanConfig, IsAliveUrl);

            if (string.IsNullOrEmpty(response))
            {
                return false;
            }

            CheckForSubscriptionError(response);

            try
            {
                JToken.Parse(response);
            }
            catch (JsonReaderException ex)
            {
                Logger.Error($"Json returned is invalid. {IsAliveResponse.UnknownResponseError}. Json returned {response}", ex);
                return false;
            }

            // Alive only when Status equals the expected text ignoring case; a null Status throws
            // NullReferenceException, which the general catch turns into false.
            return JsonConvert.DeserializeObject<IsAliveResponse>(response).Status.Equals("Auto updater API OK", StringComparison.InvariantCultureIgnoreCase);
        }
        catch (WebException ex)
        {
            HandleWebException<IsAliveResponse>(ex);
        }
        catch (Exception ex)
        {
            Logger.Error("Error invoking AutoUpdate IsAlive API, exception:", ex);
        }

        return false;
    }

    /// <summary>
    /// Unlike the other calls, every failure returns a PhoneHomeResponse with Ok false; null is
    /// returned only for an empty reply.
    /// </summary>
    public PhoneHomeResponse PhoneHome(AutoUpdatePhoneHome history)
    {
        try
        {
            var historySerialized = JsonConvert.SerializeObject(history);
            // The serialized history goes through EncodeSensitiveJsonString, and that encoded text
            // is what gets posted.
            var historyEncoded = historySerialized.EncodeSensitiveJsonString();
            var response = WebRequestHelper.SendPostRequest(scanConfig, PhoneHomeUrl, historyEncoded);

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            CheckForSubscriptionError(response);

            try
            {
                JToken.Parse(response);
            }
            catch (JsonReaderException ex)
            {
                Logger.Error($"Json returned is invalid. {PhoneHomeResponse.UnknownResponseError}. Json returned {response}", ex);
                var jsonErrorResponse = new PhoneHomeResponse { Ok = false };
                jsonErrorResponse.ErrorMessage = ex.Message;
                return jsonErrorResponse;
            }

            return JsonConvert.DeserializeObject<PhoneHomeResponse>(response);
        }
        catch (WebException ex)
        {
            // For a subscription error the WebException has no response, so HandleWebException
            // returns null and the result has Ok false with a null ErrorMessage.
            var errorMessage = HandleWebException<PhoneHomeResponse>(ex);
            var webResponse = new PhoneHomeResponse { Ok = false };
            webResponse.ErrorMessage = errorMessage;
            return webResponse;
        }
        catch (Exception ex)
        {
            Logger.Error("Error invoking AutoUpdate PhoneHome API, exception:", ex);
            var generalResponse = new PhoneHomeResponse { Ok = false };
            generalResponse.ErrorMessage = ex.Message;
            return generalResponse;
        }
    }

    /// <summary>
    /// Delegates to ResourceHelper with the scan configuration; exceptions it throws are not caught
    /// here.
    /// </summary>
    public byte[] DownloadUpdate(string url)
    {
        return ResourceHelper.DownloadResourceFileFromUrl(url, scanConfig);
    }

    private void InitializeUrls()
    {
        // Each environment appends the same three path segments to its own base URL and the token
        // path to a second base URL; for Live, CheckForUpdateUrl is baseUrl merged with
        // checkforupdate.
        switch (currentEnvironment)
        {
            case ConfigurationEnvironment.Live:
                CheckForUpdateUrl = baseUrl.MergeUrlSegments("checkforupdate");
                IsAliveUrl = baseUrl.MergeUrlSegments("isalive");
                PhoneHomeUrl = baseUrl.MergeUrlSegments("phonehome");
                CreateTokenUrl = baseUrlV2.MergeUrlSegments("autoupdate/token-new");
                break;

            case ConfigurationEnvironment.Staging:
                CheckForUpdateUrl = baseUrlSt.MergeUrlSegments("checkforupdate");
                IsAliveUrl = baseUrlSt.MergeUrlSegments("isalive");
                PhoneHomeUrl = baseUrlSt.MergeUrlSegments("phonehome");
                CreateTokenUrl = baseUrlV2St.MergeUrlSegments("autoupdate/token-new");
                break;

            case ConfigurationEnvironment.Testing:
                CheckForUpdateUrl = baseUrlTest.MergeUrlSegments("checkforupdate");
                IsAliveUrl = baseUrlTest.MergeUrlSegments("isalive");
                PhoneHomeUrl = baseUrlTest.MergeUrlSegments("phonehome");
                CreateTokenUrl = baseUrlV2Test.MergeUrlSegments("autoupdate/token-new");
                break;

            default:
                throw new ArgumentOutOfRangeException($"Error in calculating Autoupdateapimanager.InitializeUrls: {currentEnvironment}");
        }
    }

    /// <summary>
    /// This method expects the data to contain a json with an error message within it.
    /// We can only check against every string in an array to see if the error message belongs to the subscription error messages.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <exception cref="System.Net.WebException">Throws the corresponding WebException if applicable.</exception>
    private void CheckForSubscriptionError(string data)
    {
        // string.Contains is ordinal and case-sensitive, so only exact substrings match; the first
        // matching array entry becomes the exception message.
        var error = subscriptionErrors.FirstOrDefault(data.Contains);

        if (error != null)
        {
            // This WebException has no Response, so HandleWebException takes its null-response
            // path and only logs it.
            throw new WebException(error);
        }
    }

    /// <summary>
    /// Returns null when there is no response or stream to read; otherwise it returns the
    /// ErrorMessage from the body, deserialized as T. A body that is not valid JSON is logged and
    /// returns null.
    /// </summary>
    private static string HandleWebException<T>(WebException ex) where T : AutoUpdateApiResponse
    {
        string errorMessage;

        // Use using to make sure response gets disposed
        using (var webResponse = ex.Response)
        {
            // Computed before the null checks so both early-return log lines can include it.
            var innerMostExceptionMessage = ex.GetInnermostExceptionMessage(string.Empty);

            if (webResponse == null)
            {
                Logger.Error("Error sending AutoUpdate request. Error message: " + innerMostExceptionMessage, ex);
                return null;
            }

            // We set the retrieving of the response stream outside of the error handling specifically because it will throw WebExceptions
            // if the information couldn't be retrieved
            var receiveStream = webResponse.GetResponseStream();

            if (receiveStream == null)
            {
                Logger.Error("Error reading AutoUpdate response stream. Error message: " + innerMostExceptionMessage, ex);
                return null;
            }

            // Disposing the reader also closes the response stream; the outer using disposes the
            // response itself.
            using (var streamReader = new StreamReader(receiveStream))
            {
                var streamResult = streamReader.ReadToEnd();
                T result;
                try
                {
                    // Catching JsonException also covers JsonReaderException from malformed
                    // bodies.
                    result = JsonConvert.DeserializeObject<T>(streamResult);
                }
                catch (JsonException)
                {
                    Logger.Error("Error parsing AutoUpdate error response. Error message: " + innerMostExceptionMessage + ". Response: " + streamResult, ex);
                    return null;
                }

                // A body that deserializes to null yields a null message, which is still logged
                // and returned.
                errorMessage = result?.ErrorMessage;
                Logger.Error(errorMessage, ex);
            }
        }

        return errorMessage;
    } 
}

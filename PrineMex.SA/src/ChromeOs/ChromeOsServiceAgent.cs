/*
 * Reads ChromeOS device inventory from the Google Admin Directory API with a service account key,
 * and checks whether such a key works. Each call builds a credential from the JSON key, wraps it
 * in a directory service, and uses both through an HTTP client factory that routes traffic through
 * a proxy when proxy settings exist. Device listing returns a lazy sequence with one list of
 * domain objects per API page, retrying throttled or backend-failed pages with growing delays. API
 * errors are mapped to credential check results through a fixed table of status codes and error
 * texts.
 */
using System.Diagnostics.CodeAnalysis;
using Google;
using Google.Apis.Admin.Directory.directory_v1;
using Google.Apis.Admin.Directory.directory_v1.Data;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Http;
using Google.Apis.Requests;
using Google.Apis.Services;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.Strings;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using GoogleScope = Google.Apis.Admin.Directory.directory_v1.DirectoryService.Scope;
using IHttpClientFactory = PrineMex.Utilities.HttpClient.IHttpClientFactory;
using HttpClientFactory = Google.Apis.Http.HttpClientFactory;

namespace PrineMex.SA.ChromeOs;

[CLSCompliant(false)]
public sealed class ChromeOsServiceAgent : IChromeOsServiceAgent
{
  /// <summary>
  /// Read again on each CreateHttpClientFactory call, so proxy changes apply to the next credential
  /// or service that is built.
  /// </summary>
  private readonly IClientProxySettingsProvider _clientProxySettingsProvider;
  private readonly IHttpClientFactory _httpClientFactory;

  /// <summary>
  /// Both dependencies are required; a null argument throws at construction rather than on the
  /// first API call.
  /// </summary>
  public ChromeOsServiceAgent(
    IHttpClientFactory proxySupportedHttpClientFactory,
    IClientProxySettingsProvider clientProxySettingsProvider)
  {
    _httpClientFactory = proxySupportedHttpClientFactory ?? throw new ArgumentNullException(nameof(proxySupportedHttpClientFactory));
    _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
  }

  private static readonly string[] ChromeOsScopes = [ GoogleScope.AdminDirectoryDeviceChromeosReadonly ];
  /// <summary>
  /// Each entry pairs a status code and an API error text with a check result and a log message;
  /// CheckCredentialWithException picks the first entry whose text (case-insensitive) and code both
  /// match, so order matters when texts repeat.
  /// </summary>
  private static readonly IReadOnlyList<ErrorMessage> ServiceAccountErrorMessages = new List<ErrorMessage>
  {
    new(400, "failed to retrieve token", CredentialCheckResult.Unknown, string.Empty),
    new(400, "UnknownHostException", CredentialCheckResult.InvalidCredential, string.Empty),
    new(401, "Unauthorized", CredentialCheckResult.InvalidIdentity, "You dont have permissions to access the chrome OS devices."),
    new(403, "DomainPolicyEnabledServiceException", CredentialCheckResult.ServiceAccountRestrictionFromOrganization, "The service account is restricted by the organization with a domain-wide policy. Please contact your administrator for more information."),
    new(403, "DomainPolicyEnabledException", CredentialCheckResult.DomainPolicyRestriction, "The service account is restricted by the organization with a domain-wide policy. Please contact your administrator for more information."),
    new(403, "Forbidden", CredentialCheckResult.Unknown, "You dont have permissions to access the chrome OS devices."),
    new(403, "PERMISSION_DENIED", CredentialCheckResult.RequestNotAuthorized, "Request had insufficient authorization."),
    new(403, "quotaExceeded", CredentialCheckResult.DailyQuotaExceeded, "The service account used by Ralvorix has exceeded its daily quota, please try again later."),
    new(429, "User Rate Limit Exceeded", CredentialCheckResult.RequestQuotaExceeded, "No successful request was recorded by Ralvorix in the last 24h for this service account. Please send a successful manual request, or try agains after the quota has been reset."),
    new(500, "Backend Error", CredentialCheckResult.BackendError, "No successful request was recorded by Ralvorix in the last 24h for this service account. Please send a successful manual request, or try agains after the quota has been reset.")
  }.AsReadOnly();

  /// <summary>
  /// The result is an iterator, so only credential and service creation run inside this try; page
  /// requests run while the caller enumerates, and their exceptions reach the caller without
  /// passing through these catch blocks. deviceId is passed on as the list request's query
  /// parameters.
  /// </summary>
  public IEnumerable<List<Domain.ChromeOs.ChromeOs>> ScanChromeOsDevices(string user, string jsonServiceAccount, string deviceId = null)
  {
    try
    {
      LogSection("Create credential", null);
      ServiceAccountCredential credential = CreateCredential(user, jsonServiceAccount, ChromeOsScopes);
      DirectoryService directoryService = CreateDirectoryService(credential);
      LogSection("Retrieving ChromeOs devices.");
      return ProcessChromeOsDevices(directoryService, "my_customer", deviceId);
    }
    catch (GoogleApiException ex)
    {
      // The mapped result only decides what gets logged; the original exception is still rethrown.
      CheckCredentialWithException(ex);
      throw;
    }
    catch (Exception ex2)
    {
      LogSection($"Unknown error while retrieving ChromeOS device data. {ex2.InnerException}", ex2.GetInnermostException(), LogLevel.Error);
      throw;
    }
  }

  public CredentialCheckResult IsValidCredential(SystemCredential credential, string deviceId = null)
  {
    LogSection("Checking if Chrome OS credentials are valid.");

    // The user name is checked before the key, so a credential with both empty reports
    // UserNameEmpty.
    if (string.IsNullOrWhiteSpace(credential.Username))
    {
      return CredentialCheckResult.UserNameEmpty;
    }

    if (string.IsNullOrWhiteSpace(credential.JsonKey))
    {
      return CredentialCheckResult.InvalidCredential;
    }

    try
    {
      ServiceAccountCredential serviceAccountCredential = CreateCredential(credential.Username, credential.JsonKey, ChromeOsScopes);
      DirectoryService directoryService = CreateDirectoryService(serviceAccountCredential);
      // One unpaged list call is enough to prove that token exchange and directory access both
      // work; the returned devices are discarded.
      directoryService.Chromeosdevices.List("my_customer").Execute();

      LogSection("Chrome OS credentials are valid.", null);
      return CredentialCheckResult.Success;
    }
    catch (GoogleApiException ex)
    {
      return CheckCredentialWithException(ex);
    }
    catch (TokenResponseException ex2)
    {
      LogSection("Error token response " + ex2.Error.ErrorDescription, null, LogLevel.Error);
      // An "invalid_grant" token error means the key was accepted but the impersonated user or
      // grant was refused, so it maps to InvalidIdentity; any other token error is blamed on the
      // key.
      return ex2.Error.Error == "invalid_grant" ? CredentialCheckResult.InvalidIdentity : CredentialCheckResult.InvalidJsonKey;
    }
    catch (Exception ex3)
    {
      // Matching uses the exact trimmed text of the innermost exception, so any change in the
      // wording of the underlying message turns these cases into Unknown.
      string text = ex3.GetInnermostExceptionMessage()?.Trim();

      if (text == "Signature validation failed.")
      {
        LogSection("Signature validation failed.", null);
        return CredentialCheckResult.SignatureValidationFailed;
      }

      // Only an innermost message equal to this quoted end-of-key marker counts as a badly
      // formatted key; every other unexpected error maps to Unknown.
      if (text != "\"-----END PRIVATE KEY-----\\n\"")
      {
        return CredentialCheckResult.Unknown;
      }

      LogSection("Failed to parse data, wrong json key format.", null, LogLevel.Error);
      return CredentialCheckResult.JsonKeyWrongFormat;
    }
  }

  private ServiceAccountCredential CreateCredential(string user, string serviceAccount, IEnumerable<string> scopes)
  {
    LogSection("Create service account credential");

    PersonalServiceAccountCredential personalServiceAccountCredential;
    try
    {
      // A JSON literal null deserializes to null and is replaced by an empty object, so
      // ClientEmail and PrivateKey reach the initializer as null instead of failing here.
      personalServiceAccountCredential = JsonConvert.DeserializeObject<PersonalServiceAccountCredential>(serviceAccount) ?? new PersonalServiceAccountCredential();
    }
    catch
    {
      // The message set on this exception is its reason text, which no entry in
      // ServiceAccountErrorMessages matches, so IsValidCredential reports a deserialization
      // failure as Unknown.
      GoogleApiException ex = CreateGoogleApiException("Failed to deserialize service account.", "ServiceAccount.JsonKeyWrongFormat", 400);
      LogSection(ex.Error.Message, ex.GetInnermostException(), LogLevel.Error);
      throw ex;
    }

    ServiceAccountCredential.Initializer initializer = new ServiceAccountCredential.Initializer(personalServiceAccountCredential.ClientEmail)
    {
      User = user,
      Scopes = scopes,
      HttpClientFactory = CreateHttpClientFactory()
    };

    // Errors from parsing the private key are not caught here and go to the caller's catch blocks.
    ServiceAccountCredential result = new ServiceAccountCredential(initializer.FromPrivateKey(personalServiceAccountCredential.PrivateKey));
    LogSection("Created credential.");
    return result;
  }

  private static GoogleApiException CreateGoogleApiException(string errorMessage, string reason, int statusCode)
  {
    return new GoogleApiException(errorMessage, reason)
    {
      Error = new RequestError
      {
        Code = statusCode,
        Message = reason
      }
    };
  }

  /// <summary>
  /// Uses a separate proxy-aware factory from the credential's, so token requests and API requests
  /// each get their own handler.
  /// </summary>
  private DirectoryService CreateDirectoryService(ServiceAccountCredential serviceAccountCredential)
  {
    LogSection("Create directory service");

    BaseClientService.Initializer initializer = new BaseClientService.Initializer() 
    {
      HttpClientInitializer = serviceAccountCredential,
      HttpClientFactory = CreateHttpClientFactory()
    };

    LogSection("Create directory service end");
    return new DirectoryService(initializer);
  }

  private static IEnumerable<List<Domain.ChromeOs.ChromeOs>> ProcessChromeOsDevices(DirectoryService directoryService, string customerId, string? queryParameters)
  {
    return ProcessChromeOsDevicesCore(directoryService, customerId, queryParameters ?? string.Empty);
  }

  /// <summary>
  /// A null device list gives an empty list, and null entries are skipped, so the result can hold
  /// fewer items than the page.
  /// </summary>
  private static List<Domain.ChromeOs.ChromeOs> ProcessChromeOsDeviceFilesResponse(IList<ChromeOsDevice> chromeOsDevices)
  {
    List<Domain.ChromeOs.ChromeOs> chromeOsDeviceResult = [];

    if (chromeOsDevices is null)
    {
      return chromeOsDeviceResult;
    }

    foreach (ChromeOsDevice chromeOsDevice in chromeOsDevices)
    {
      if (chromeOsDevice is not null)
      {
        // The MAC conversions below put a colon after every two characters except the last pair,
        // e.g. "a1b2c3d4e5f6" becomes "A1:B2:C3:D4:E5:F6"; an odd length leaves the last single
        // character alone, e.g. "ABC" becomes "AB:C". The 200 ms regex timeout throws if it is
        // exceeded.
        LogSection("Parsing device " + chromeOsDevice.DeviceId + "...", null);

        Domain.ChromeOs.ChromeOs chromeOs = new()
        {
          AnnotatedAssetId = chromeOsDevice.AnnotatedAssetId,
          AnnotatedLocation = chromeOsDevice.AnnotatedLocation,
          AnnotatedUser = chromeOsDevice.AnnotatedUser,
          BootMode = chromeOsDevice.BootMode,
          DeviceId = chromeOsDevice.DeviceId,
          EthernetMacAddress = (chromeOsDevice.EthernetMacAddress != null) ? Regex.Replace(chromeOsDevice.EthernetMacAddress.ToUpper(), "(.{2})(?!$)", "$1:", RegexOptions.None, TimeSpan.FromMilliseconds(200.0)) : null,
          FirmwareVersion = chromeOsDevice.FirmwareVersion,
          LastEnrollmentTime = chromeOsDevice.LastEnrollmentTime,
          LastSync = chromeOsDevice.LastSync,
          MacAddress = (chromeOsDevice.MacAddress != null) ? Regex.Replace(chromeOsDevice.MacAddress.ToUpper(), "(.{2})(?!$)", "$1:", RegexOptions.None, TimeSpan.FromMilliseconds(200.0)) : null,
          Meid = chromeOsDevice.Meid,
          Model = chromeOsDevice.Model,
          Notes = chromeOsDevice.Notes,
          OrderNumber = chromeOsDevice.OrderNumber,
          OrgUnitPath = chromeOsDevice.OrgUnitPath,
          OsVersion = chromeOsDevice.OsVersion,
          PlatformVersion = chromeOsDevice.PlatformVersion,
          SerialNumber = chromeOsDevice.SerialNumber,
          Status = chromeOsDevice.Status.UpperFirst(),
          SupportEndDate = chromeOsDevice.SupportEndDate,
          SystemRamTotal = chromeOsDevice.SystemRamTotal,
          WillAutoRenew = chromeOsDevice.WillAutoRenew,
          Volumes = ProcessStorageVolumes(chromeOsDevice.DiskVolumeReports)
        };

        LogSection("Start recent users");
        chromeOs.RecentUsers = ProcessRecentUsers(chromeOsDevice.RecentUsers);

        LogSection("Start active time ranges.");
        chromeOs.ActiveTimeRanges = ProcessActiveTimeRanges(chromeOsDevice.ActiveTimeRanges);

        LogSection("Start TPMs.");
        chromeOs.ChromeOsTpms = ProcessTpms(chromeOsDevice.TpmVersionInfo);
        LogSection("End TPMs.");

        chromeOsDeviceResult.Add(chromeOs);
        LogSection("Parsed device " + chromeOsDevice.DeviceId + " successfully.");
      }
    }

    return chromeOsDeviceResult;
  }

  /// <summary>
  /// The API reports at most one TPM block per device, so the list has either no entries or one.
  /// </summary>
  private static List<ChromeOsTpm> ProcessTpms(ChromeOsDevice.TpmVersionInfoData tpmInfo)
  {
    LogSection("Tpm section start", null);
    List<ChromeOsTpm> tpms = [];

    if (tpmInfo == null)
    {
      return tpms;
    }

    ChromeOsTpm tpm = new()
    {
      Family = tpmInfo.Family,
      FirmwareVersion = tpmInfo.FirmwareVersion,
      ManufacturerCode = tpmInfo.Manufacturer,
      SpecLevel = tpmInfo.SpecLevel,
      ModelNumber = tpmInfo.TpmModel,
      VendorSpecific = tpmInfo.VendorSpecific
    };

    tpms.Add(tpm);

    return tpms;
  }

  private static List<ChromeOsActiveTimeRange> ProcessActiveTimeRanges(IList<ChromeOsDevice.ActiveTimeRangesData> activeTimeRangesData)
  {
    LogSection("Active time range section start");
    return activeTimeRangesData is null
      ? []
      : activeTimeRangesData.Select(activeTimeRange => new ChromeOsActiveTimeRange
        {
          ActiveTime = activeTimeRange.ActiveTime,
          Date = activeTimeRange.Date
        }).ToList();
  }

  private static List<ChromeOsRecentUser> ProcessRecentUsers(IList<ChromeOsDevice.RecentUsersData> activeRecentUsers)
  {
    LogSection("Recent user section start", null);
    return activeRecentUsers is null
      ? []
      : activeRecentUsers.Select(recentUser => new ChromeOsRecentUser
        {
          Email = recentUser.Email,
          Type = recentUser.Type
        }).ToList();
  }

  /// <summary>
  /// Flattens the volumes of all disks into one list; two disks with two and one volumes give three
  /// entries, with no link back to their disk.
  /// </summary>
  private static List<ChromeOsVolume> ProcessStorageVolumes(IList<ChromeOsDevice.DiskVolumeReportsData> volumeData)
  {
    List<ChromeOsVolume> storage = [];

    LogSection("Storage volume section start", null);
    if (volumeData == null)
    {
      return storage;
    }

    storage.AddRange(volumeData.SelectMany(
      disk => disk.VolumeInfo,
      (_, volume) => new ChromeOsVolume
      {
        StorageFree = volume.StorageFree,
        StorageTotal = volume.StorageTotal,
        VolumeId = volume.VolumeId
      }));

    return storage;
  }

  /// <summary>
  /// Each loop pass fetches one page and yields it, so the next page is requested only when the
  /// caller asks for more items; the request object is reused, and only its PageToken changes
  /// between pages.
  /// </summary>
  private static IEnumerable<List<Domain.ChromeOs.ChromeOs>> ProcessChromeOsDevicesCore(DirectoryService directoryService, string customerId, string queryParameters)
  {
    ChromeosdevicesResource.ListRequest listRequest = directoryService.Chromeosdevices.List(customerId);
    listRequest.PageToken = null;
    listRequest.Projection = ChromeosdevicesResource.ListRequest.ProjectionEnum.FULL;

    // The value is always set, so MaxResults is always 1000 per page.
    int? num = 1000;
    if (num.HasValue)
    {
      listRequest.MaxResults = num.GetValueOrDefault();
    }

    listRequest.QueryParameters = queryParameters;

    do
    {
      LogSection("API result treatment");
      ChromeOsDevices devices = GetDevices(listRequest);
      LogSection("Starting data processing.");
      List<Domain.ChromeOs.ChromeOs> devicesProcessed = ProcessChromeOsDeviceFilesResponse(devices.Chromeosdevices);
      LogSection("Data processed.");
      yield return devicesProcessed;

      // Runs only after the caller resumes enumeration; a null NextPageToken marks the last page
      // and ends the sequence.
      listRequest.PageToken = devices.NextPageToken;
    }
    while (listRequest.PageToken is not null);
  }

  /// <summary>
  /// Makes up to five attempts; a retryable error sleeps and tries again, and any other
  /// GoogleApiException is rethrown at once.
  /// </summary>
  private static T GetDevices<T>(IClientServiceRequest<T> call) where T : class
  {
    T result = null;
    for (int i = 0; i < 5; i++)
    {
      try
      {
        result = call.Execute();
        return result;
      }
      catch (GoogleApiException ex)
      {
        if (!HandleRequestLimitExceededGoogleApiException(ex, i))
        {
          throw;
        }
      }
    }

    return result;
  }

  private static bool HandleRequestLimitExceededGoogleApiException(GoogleApiException ex, int attempt)
  {
    // Only three cases are retryable, judged by the first error's reason ignoring case: 403 or 429
    // with userRateLimitExceeded, and 500 with backendError.
    if ((ex.Error.Code != 403 || !string.Equals(ex.Error.Errors[0].Reason, "userRateLimitExceeded", StringComparison.InvariantCultureIgnoreCase)) && (ex.Error.Code != 500 || !string.Equals(ex.Error.Errors[0].Reason, "backendError", StringComparison.InvariantCultureIgnoreCase)) && (ex.Error.Code != 429 || !string.Equals(ex.Error.Errors[0].Reason, "userRateLimitExceeded", StringComparison.InvariantCultureIgnoreCase)))
    {
      return false;
    }

    // Waits 2^attempt seconds plus 0–999 random milliseconds, so attempts 0 to 4 wait about 1, 2,
    // 4, 8 and 16 seconds; Thread.Sleep blocks the enumerating thread for that time.
    Random random = new Random();
    int num = random.Next(1000);
    int num2 = (int)Math.Pow(2.0, attempt);
    Thread.Sleep(new TimeSpan(0, 0, 0, num2, num));
    return true;
  }

  /// <summary>
  /// All entries of this agent go to the ChromeOs log section, at Debug level unless stated.
  /// </summary>
  private static void LogSection(string message, Exception exception = null, LogLevel logLevel = LogLevel.Debug)
  {
    Logger.LogSection(global::PrineMex.Logging.LogSection.ChromeOs, logLevel, exception, message);
  }

  private static CredentialCheckResult CheckCredentialWithException(GoogleApiException ex)
  {
    // Removes the class-name prefix so messages that carry it can still equal an ApiError entry,
    // e.g. message "quotaExceeded" with code 403 yields DailyQuotaExceeded.
    string text = ex.Error.Message.Replace("PrineMex.SA.ChromeOs.ChromeOsServiceAgent.", string.Empty);
    LogSection($"{text}. Code {ex.Error.Code}", null, LogLevel.Error);
    ErrorMessage errorMessage = ServiceAccountErrorMessages.FirstOrDefault((ErrorMessage error) => error.ApiError.Equals(text, StringComparison.OrdinalIgnoreCase) && ex.Error.Code == error.Code);
    if (errorMessage != null)
    {
      LogSection("Error message: " + errorMessage.LoggingMessage, null, LogLevel.Error);
      return errorMessage.CredentialCheckResult;
    }
    // Reached when no entry matches both text and code, e.g. "quotaExceeded" with code 429.
    return CredentialCheckResult.Unknown;
  }

  /// <summary>
  /// Returns null when no proxy settings are configured, so the Google initializers get no custom
  /// factory.
  /// </summary>
  private ProxySupportedGoogleHttpClientFactory CreateHttpClientFactory()
  {
    ClientProxySettings httpProxySettings = _clientProxySettingsProvider.GetClientProxySettings();
    ProxySupportedGoogleHttpClientFactory httpClientFactory = null;

    if (httpProxySettings is null)
    {
      // If the proxy settings are not present we don't need to create the custom wrapper.
      return httpClientFactory;
    }

    LogSection("Use proxy http client");
    httpClientFactory = new ProxySupportedGoogleHttpClientFactory(_httpClientFactory, _clientProxySettingsProvider, httpProxySettings);
    return httpClientFactory;
  }
}

/// <summary>
/// A Google HTTP client factory whose handlers send traffic through the proxy built by the injected
/// factory and do not store cookies.
/// </summary>
[CLSCompliant(false)]
public class ProxySupportedGoogleHttpClientFactory : HttpClientFactory
{
  private readonly IClientProxySettingsProvider _clientProxySettingsProvider;
  private readonly IHttpClientFactory _httpClientFactory;
  /// <summary>
  /// Not readonly: if null at construction, it is filled from the provider on the first handler
  /// creation and reused after that.
  /// </summary>
  private ClientProxySettings _clientProxySettings;

  public ProxySupportedGoogleHttpClientFactory(IHttpClientFactory proxySupportedHttpClientFactory, IClientProxySettingsProvider clientProxySettingsProvider, ClientProxySettings clientProxySettings = null)
  {
    _httpClientFactory = proxySupportedHttpClientFactory ?? throw new ArgumentNullException(nameof(proxySupportedHttpClientFactory));
    _clientProxySettingsProvider = clientProxySettingsProvider ?? throw new ArgumentNullException(nameof(clientProxySettingsProvider));
    _clientProxySettings = clientProxySettings;
  }

  protected override HttpMessageHandler CreateHandler(CreateHttpClientArgs args)
  {
    // Settings are fetched at most once per instance here, so later provider changes don't affect
    // handlers this factory creates.
    _clientProxySettings ??= _clientProxySettingsProvider.GetClientProxySettings();
    // The web proxy comes from the injected factory, tagged with the ChromeOs log section.
    System.Net.IWebProxy webProxy = _httpClientFactory.CreateWebProxy(_clientProxySettings, LogSection.ChromeOs);
    return new System.Net.Http.HttpClientHandler
    {
      UseProxy = true,
      Proxy = webProxy,
      UseCookies = false
    };
  }
}

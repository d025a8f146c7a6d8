/*
 * Reads Intune device inventory from Microsoft Graph with a token that MSAL obtains from a
 * username and password, and checks whether a stored credential can do that. ScanIntuneContainer
 * collects the managed devices, attaches the detected applications and then fills in activation
 * lock bypass codes and device action results. IsValidCredential fetches only one device to test
 * the credential and turns each kind of failure into a CredentialCheckResult. Every Graph call
 * goes through GetPageResult, which returns the raw body, and most bodies are cut down to their
 * last JSON property by GetLastPropertyValue. Async helpers are blocked on, so both public methods
 * run synchronously.
 */
namespace PrineMex.SA;

using PrineMex.Domain;
using PrineMex.Domain.Intune;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using Microsoft.Graph;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DeviceActionResult = PrineMex.Domain.Intune.DeviceActionResult;
using LogLevel = PrineMex.Logging.LogLevel;

/// <summary>
/// Intune agent class.
/// </summary>
/// <seealso cref="PrineMex.ISA.IIntuneAgent"/>
public class IntuneAgent : IIntuneAgent
{
    /// <summary>
    /// Makes one client per public call. The client carries the bearer token and is disposed when
    /// that call ends, so no token outlives a call.
    /// </summary>
    private readonly IHttpClientFactory httpClientFactory;

    /// <summary>
    /// Stamps LastChanged on each converted device and turns parsed health attestation dates into
    /// UTC.
    /// </summary>
    private readonly IDateTimeService dateTimeService;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntuneAgent"/> class.
    /// </summary>
    /// <param name="httpClientFactory">
    /// A reference to an HTTPClient factory.
    /// </param>
    /// <param name="dateTimeService">
    /// A reference to an date and time service.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Throws an ArgumentNullException if one of the parameters is null.
    /// </exception>
    [System.CLSCompliant(false)]
    public IntuneAgent(IHttpClientFactory httpClientFactory, IDateTimeService dateTimeService)
    {
        // Both services are required. A null argument fails here rather than at the first scan or
        // credential check.
        this.httpClientFactory = httpClientFactory ?? throw new ArgumentNullException(nameof(httpClientFactory));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// Reads every managed device of the account with its detected applications, activation lock
    /// bypass codes and device action results.
    /// </summary>
    public IntuneContainer ScanIntuneContainer(string email, Guid appId, string password)
    {
        // The token is requested before any client exists, so an MSAL failure leaves the scan
        // without making any Graph request.
        var accessToken = AcquireAccessToken(email, appId, password);
        using (var client = this.httpClientFactory.CreateClient(LogSection.SA).SetAuthorization("Bearer", accessToken))
        {
            // Passing false makes the request ask for 500 devices per page and follow every
            // nextLink, so the whole device list is read here.
            var devices = this.GetIntuneManagedDevices(client, false).GetAwaiter().GetResult();
            // Detected applications are fetched once for the whole tenant and then spread onto
            // devices in the next step.
            var detectedApps = GetDetectedApps(client).GetAwaiter().GetResult();
            // The device list is replaced by the returned list, which holds the same device
            // objects, now with their IntuneApplications filled.
            devices = this.AddApplicationsToDevices(detectedApps, devices, client);
            // The bypass code is fetched for each device one after another, and it overwrites the
            // value copied from the managed device record.
            SetActivationLockBypassCodes(client, devices).GetAwaiter().GetResult();

            // Keyed by IntuneId. TryAdd keeps the first list if two devices share an id, so the
            // later request's result is dropped.
            var deviceActionResults = new ConcurrentDictionary<string, List<DeviceActionResult>>();
            // Devices without an IntuneId are skipped, because the action results URL is built
            // from that id.
            foreach (var device in devices.Where(x => x.IntuneId is not null))
            {
                // Each request is awaited before the next starts, so the scan time grows with the
                // number of devices.
                deviceActionResults.TryAdd(device.IntuneId, GetDeviceActionResults(client, device.IntuneId).GetAwaiter().GetResult());
            }

            // Runs after the loop so that every fetched list is attached in one pass, matched by
            // IntuneId.
            SetDeviceActionResults(devices, deviceActionResults);

            // AppId is stored as the Guid's default string form, for example lowercase hex with
            // hyphens.
            return new IntuneContainer
            {
                IntuneAccount = email,
                AppId = appId.ToString(),
                IntuneDevices = devices
            };
        }
    }

    /// <summary>
    /// Whether or not the credential is valid to use.
    /// </summary>
    /// <param name="credential">
    /// The credentials to validate.
    /// </param>
    /// <returns>
    /// The validity.
    /// </returns>
    public CredentialCheckResult IsValidCredential(SystemCredential credential)
    {
        // The checks below run from cheapest to costliest. Missing fields are reported without any
        // network call, in this order: credential, application id, username, password.
        if (credential == null)
        {
            return CredentialCheckResult.UnknownCredential;
        }

        if (!credential.IntuneApplicationId.HasValue)
        {
            return CredentialCheckResult.InvalidIntuneApplicationID;
        }

        if (string.IsNullOrWhiteSpace(credential.Username))
        {
            return CredentialCheckResult.NoUsername;
        }

        if (string.IsNullOrWhiteSpace(credential.Password))
        {
            return CredentialCheckResult.NoPassword;
        }

        CredentialCheckResult result;
        // Read once outside the try so that every catch branch can put the same id into its log
        // message.
        var intuneApplicationID = credential.IntuneApplicationId.Value;

        try
        {
            // Sign-in errors come out as MsalServiceException and are sorted by the first catch
            // block.
            var accessToken = AcquireAccessToken(credential.Username, intuneApplicationID, credential.Password);
            using (var client = this.httpClientFactory.CreateClient(LogSection.SA).SetAuthorization("Bearer", accessToken))
            {
                // Passing true limits the request to one device and one page. Any list, even an
                // empty one, counts as Success, and Graph error responses come back as a
                // CredentialCheckException.
                result = this.GetIntuneManagedDevices(client, true).GetAwaiter().GetResult() != null
                    ? CredentialCheckResult.Success
                    : CredentialCheckResult.InvalidIntuneApplicationID;
            }
        }
        catch (MsalServiceException mse)
        {
            // Branches are tested in order and the first match wins. The three HTTP 400 cases are
            // told apart only by their OAuth error code, and the AADSTS codes are matched whatever
            // the status.
            if (mse.StatusCode == 400 && string.Equals(mse.ErrorCode, "invalid_request", StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => Invalid application id {credential.IntuneApplicationId} for MFA account");
                result = CredentialCheckResult.InvalidIntuneApplicationID;
            }
            else if (mse.StatusCode == 400 && string.Equals(mse.ErrorCode, "invalid_client", StringComparison.InvariantCultureIgnoreCase))
            {
                // With this flow, an invalid_client error is reported to the caller as a missing
                // password.
                result = CredentialCheckResult.NoPassword;
            }
            else if (mse.StatusCode == 400 && string.Equals(mse.ErrorCode, "invalid_grant", StringComparison.InvariantCultureIgnoreCase))
            {
                // An invalid_grant error is reported as a missing username.
                result = CredentialCheckResult.NoUsername;
            }
            else if (string.Equals(mse.ErrorCode, "AADSTS50076", StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => MFA verification is needed");
                // Username/password sign-in cannot complete a second factor, so an account that
                // requires it is reported separately.
                result = CredentialCheckResult.MfaRequired;
            }
            else if (string.Equals(mse.ErrorCode, "AADSTS50034", StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => The user account does not exist in the tenant");
                result = CredentialCheckResult.NoUsername;
            }
            else if (mse.Message.ToLowerInvariant().Contains("proxyauthenticationrequired"))
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => Proxy server requires username/password");
                result = CredentialCheckResult.ProxyAuthenticationRequired;
            }
            else
            {
                // The inner exception is logged when there is one, because it usually carries the
                // transport detail.
                Logger.LogSection(LogSection.SA, LogLevel.Warning, mse.InnerException ?? mse, $"Intune credential {credential.Id}/{credential.Name} => verify MSException probably invalid username/password");
                result = CredentialCheckResult.UnknownCredential;
            }
        }
        catch (AggregateException ae)
        {
            // The null-conditional chain means a missing inner exception or message falls through
            // to the generic branch instead of throwing here.
            if (ae.InnerException?.Message?.ToLowerInvariant().Contains("no endpoint listening at") == true)
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => Got no endpoint error for Intune ApplicationId {intuneApplicationID}. This is usually caused by an incorrect format of the credentials.");
                // An endpoint error is reported as InvalidCredential, following the log text's
                // note that it usually comes from badly formatted credentials.
                result = CredentialCheckResult.InvalidCredential;
            }
            else
            {
                Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => User is unauthourized for Intune ApplicationId {intuneApplicationID}. Exception message: {ae.GetInnermostExceptionMessage(string.Empty)}");
                result = CredentialCheckResult.Unknown;
            }
        }
        catch (CredentialCheckException cce)
        {
            Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => User is unauthourized for Intune ApplicationId {intuneApplicationID}. Exception message: {cce.GetInnermostExceptionMessage(string.Empty)}");
            // Keeps the result chosen where the exception was thrown, for example
            // InvalidCredential for a Graph error body or an unparseable page.
            result = cce.CredentialCheckResult;
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.SA, LogLevel.Warning, $"Intune credential {credential.Id}/{credential.Name} => User is unauthourized for Intune ApplicationId {intuneApplicationID}. Exception message: {ex.GetInnermostExceptionMessage(string.Empty)}");
            // Any other failure is logged and reported as Unknown, so IsValidCredential returns a
            // result instead of throwing.
            result = CredentialCheckResult.Unknown;
        }

        return result;
    }

    /// <summary>
    /// Returns a bearer token for Microsoft Graph, or null when no result was produced. The
    /// application id is used as the MSAL client id.
    /// </summary>
    private static string? AcquireAccessToken(string username, Guid intuneApplicationID, string password)
    {
        // The .default scope asks for all Graph permissions already granted to the application
        // instead of naming each one.
        var scopes = new[] {"https://graph.microsoft.com/.default"};

        // Initialize Client Application
        var publicClientApp = PublicClientApplicationBuilder
            .Create(intuneApplicationID.ToString())
            .WithAuthority("https://login.microsoftonline.com/common", true)
            .Build();

        // A new PublicClientApplication is built on every call, so only accounts cached by this
        // instance can be found here.
        var accounts = publicClientApp.GetAccountsAsync().GetAwaiter().GetResult();
        AuthenticationResult? authResult = null;
        if (accounts.Any())
        {
            // When an account is cached, the first one is used silently and the username and
            // password are not sent.
            authResult = publicClientApp.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).ExecuteAsync().GetAwaiter().GetResult();
        }
        else
        {
            // A failed username/password request is passed on to the caller, which maps its error
            // code to a result.
            try
            {
                // Acquire an AccessToken from Microsoft Identity to call Microsoft Graph with username/password
                authResult = publicClientApp.AcquireTokenByUsernamePassword(scopes, username, password).ExecuteAsync().GetAwaiter().GetResult();
            }
            catch (MsalException)
            {
                throw;
            }
        }

        // Null propagates to the caller, which still sets it as the bearer value of the client.
        return authResult?.AccessToken;
    }

    /// <summary>
    /// Changes the devices in place. Codes are fetched one device at a time in list order.
    /// </summary>
    private static async ValueTask SetActivationLockBypassCodes(IHttpClient httpClient, List<IntuneDevice> toReturn)
    {
        foreach (var intuneDevice in toReturn)
        {
            intuneDevice.ActivationLockBypassCode = await GetActivationLockBypassCode(httpClient, intuneDevice.IntuneId);
        }
    }

    /// <summary>
    /// Returns the value of the last property of the bypassActivationLock response, or null when
    /// there is none.
    /// </summary>
    private static async ValueTask<string?> GetActivationLockBypassCode(IHttpClient httpClient, string intuneId)
    {
        Logger.LogSection(LogSection.SA, LogLevel.Trace, "Getting lockbypass code for: " + intuneId);

        var activationLockBypassResult = await GetPageResult($"https://graph.microsoft.com/v1.0/deviceManagement/managedDevices/{intuneId}/bypassActivationLock", httpClient);
        // Only "***" or an empty string is logged, so the bypass code itself never reaches the
        // trace log.
        Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Result[{intuneId}]:{Environment.NewLine}result: {(string.IsNullOrEmpty(activationLockBypassResult) ? string.Empty : "***")}");
        var jsonContent = GetLastPropertyValue(activationLockBypassResult);
        Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Parsed[{(jsonContent is null ? string.Empty : "***")}] for device id {intuneId}");
        return jsonContent;
    }

    /// <summary>
    /// Linear search per entry. Where several devices share an IntuneId, only the first one gets
    /// the list.
    /// </summary>
    private static void SetDeviceActionResults(IReadOnlyCollection<IntuneDevice> devices, ConcurrentDictionary<string, List<DeviceActionResult>> deviceActionResults)
    {
        foreach (var actionResults in deviceActionResults)
        {
            var device = devices.FirstOrDefault(x => x.IntuneId == actionResults.Key);
            if (device != null)
            {
                device.DeviceActionResults = actionResults.Value;
            }
        }
    }

    /// <summary>
    /// Reads the action results of one device. When no last property is found, an empty list is
    /// returned instead of null.
    /// </summary>
    private static async Task<List<DeviceActionResult>> GetDeviceActionResults(IHttpClient httpClient, string intuneId)
    {
        Logger.LogSection(LogSection.SA, LogLevel.Trace, "Getting actionresults for: " + intuneId);

        var actionResultsResult = await GetPageResult($"https://graph.microsoft.com/v1.0/deviceManagement/managedDevices/{intuneId}/getDeviceActionResults", httpClient);
        var jsonContent = GetLastPropertyValue(actionResultsResult);
        // The body is read as Graph SDK DeviceActionResult objects and then turned into the domain
        // type of the same name.
        var actionResults = jsonContent != null
            ? JsonConvert.DeserializeObject<List<Microsoft.Graph.DeviceActionResult>>(jsonContent)
            : null;
        Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Parsed[{actionResults?.Count}] for device id {intuneId}");

        // Null entries in the JSON become null elements, because ConvertToDeviceActionResult
        // returns null for them and nothing filters them out.
        return actionResults?.Select(ConvertToDeviceActionResult).ToList() ?? new List<DeviceActionResult>();
    }

    /// <summary>
    /// Turns the Graph action state into its enum name. Dates come from the offset's DateTime, i.e.
    /// the clock time as sent, not converted to UTC.
    /// </summary>
    private static DeviceActionResult? ConvertToDeviceActionResult(Microsoft.Graph.DeviceActionResult? deviceActionResult)
    {
        if (deviceActionResult == null)
        {
            return null;
        }

        DeviceActionResult result = new()
        {
            ActionName = deviceActionResult.ActionName,
            ActionState = deviceActionResult.ActionState?.ToString(),
            LastUpdatedDateTime = deviceActionResult.LastUpdatedDateTime?.DateTime,
            StartDateTime = deviceActionResult.StartDateTime?.DateTime,
        };

        return result;
    }

    /// <summary>
    /// The sync flag switches between a one-device probe for credential checks and a full paged
    /// read. Both return a list or throw.
    /// </summary>
    private async Task<List<IntuneDevice>> GetIntuneManagedDevices(IHttpClient httpClient, bool sync)
    {
        Logger.LogSection(LogSection.SA, LogLevel.Trace, "Entered GetIntuneManagedDevices");
        var toReturn = new List<IntuneDevice>();

        // Page size: sync=true gives top=1 (one item), sync=false gives top=500.
        string? page = $"https://graph.microsoft.com/v1.0/deviceManagement/managedDevices?top={(sync ? 1 : 500)}";
        // The first page is fetched outside the try. A transport failure here reaches the caller
        // as is, not as a CredentialCheckException.
        var managedDevices = await GetPageResult(page, httpClient);

        // Skips a second fetch on the first pass, because that page was already read above.
        bool firstLoop = true;
        try
        {
            do
            {
                if (!firstLoop)
                {
                    managedDevices = await GetPageResult(page!, httpClient);
                }

                firstLoop = false;
                // GetPageResult ignores the HTTP status, so an HTML body or error JSON reaches
                // this point. A parse failure is handled by the catch below.
                var matchingObject = JObject.Parse(managedDevices);
                // A Graph error body is valid JSON with an error property. It is turned into a
                // credential failure, and the catch below rethrows it as InvalidCredential while
                // nothing has been collected.
                if (matchingObject["error"] is not null)
                {
                    throw new CredentialCheckException("Got error response", CredentialCheckResult.InvalidCredential);
                }
                // Read before the items are converted, so a missing nextLink ends the loop after
                // this page.
                page = matchingObject["@odata.nextLink"]?.Value<string>();
                var objectsPart = matchingObject["value"]?.ToString();
                // A page without a value property adds nothing but does not stop the loop.
                var list = objectsPart is null ? new List<ManagedDevice>() : JsonConvert.DeserializeObject<List<ManagedDevice>>(objectsPart);
                Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Retrieved[{list?.Count}] for managedDevices ");
                if (list?.Count > 0)
                {
                    // Null conversions are dropped, so only devices that are actually present are
                    // added.
                    toReturn.AddRange(
                        list
                            .Select(this.ConvertToIntuneDevice)
                            .Where(x => x is not null)
                            .ToList());
                }
            }
            while (sync is false && !string.IsNullOrEmpty(page)); //if it is a credential check just check the first page
        }
        catch (Exception)
        {
            // Example: page one adds 500 devices and page two returns HTML. Parsing throws, the
            // 500 devices are kept, and the scan goes on with a partial list. If the very first
            // page fails, the result is a CredentialCheckException.
            if (toReturn.Count == 0)
            {
                throw new CredentialCheckException("Got wrong response likely parsing HTML", CredentialCheckResult.InvalidCredential);
            }
            else
            {
                // At this point page still holds the URL of the page that failed, so the log names
                // the failing request.
                Logger.LogSection(LogSection.SA, LogLevel.Trace, "Got wrong response likely parsing HTML on page:" + page + ". Ignoring List will be incomplete");
            }
        }

        // Credential probes skip this count log, since they read at most one device.
        if (sync is false)
        {
            Logger.LogSection(LogSection.SA, LogLevel.Trace, $"ManagedDevices[{toReturn.Count}]");
        }

        return toReturn;
    }

    /// <summary>
    /// Copies a Graph managed device into the domain model. Returns null only for a null input.
    /// </summary>
    private IntuneDevice? ConvertToIntuneDevice(ManagedDevice? managedDevice)
    {
        if (managedDevice == null)
        {
            return null;
        }
        // DeviceName falls back to Id and then EasDeviceId, taking the first one that is not
        // empty. With DeviceName "" and Id "abc" it becomes "abc", and with all three empty it
        // becomes "". Any date equal to DateTime.MinValue becomes null.
        IntuneDevice intuneDevice = new()
        {
            DeviceName = new string?[] { managedDevice.DeviceName, managedDevice.Id, managedDevice.EasDeviceId }.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty,
            Model = managedDevice.Model,
            Manufacturer = managedDevice.Manufacturer,
            SerialNumber = managedDevice.SerialNumber,
            ActivationLockBypassCode = managedDevice.ActivationLockBypassCode,
            AndroidSecurityPatchLevel = managedDevice.AndroidSecurityPatchLevel,
            AzureADDeviceId = managedDevice.AzureADDeviceId,
            IsAzureADRegistered = managedDevice.AzureADRegistered,
            ComplianceGracePeriodExpirationDateTime = managedDevice.ComplianceGracePeriodExpirationDateTime?.UtcDateTime == DateTime.MinValue ? null : managedDevice.ComplianceGracePeriodExpirationDateTime?.UtcDateTime,
            IsEasActivated = managedDevice.EasActivated,
            EasActivationDateTime = managedDevice.EasActivationDateTime?.UtcDateTime == DateTime.MinValue ? null : managedDevice.EasActivationDateTime?.UtcDateTime,
            EasDeviceId = managedDevice.EasDeviceId,
            EmailAddress = managedDevice.EmailAddress,
            EnrolledDateTime = managedDevice.EnrolledDateTime?.UtcDateTime == DateTime.MinValue ? null : managedDevice.EnrolledDateTime?.UtcDateTime,
            ExchangeLastSuccessfulSyncDateTime = managedDevice.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime == DateTime.MinValue ? null : managedDevice.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime,
            FreeStorageSpaceInBytes = managedDevice.FreeStorageSpaceInBytes,
            IntuneId = managedDevice.Id,
            Imei = managedDevice.Imei,
            IsEncrypted = managedDevice.IsEncrypted,
            IsSupervised = managedDevice.IsSupervised,
            JailBroken = managedDevice.JailBroken,
            LastSyncDateTime = managedDevice.LastSyncDateTime?.UtcDateTime == DateTime.MinValue ? null : managedDevice.LastSyncDateTime?.UtcDateTime,
            ManagedDeviceName = managedDevice.ManagedDeviceName,
            Meid = managedDevice.Meid,
            OperatingSystem = managedDevice.OperatingSystem,
            OsVersion = managedDevice.OsVersion,
            PhoneNumber = managedDevice.PhoneNumber,
            RemoteAssistanceSessionErrorDetails = managedDevice.RemoteAssistanceSessionErrorDetails,
            RemoteAssistanceSessionUrl = managedDevice.RemoteAssistanceSessionUrl,
            SubscriberCarrier = managedDevice.SubscriberCarrier,
            TotalStorageSpaceInBytes = managedDevice.TotalStorageSpaceInBytes,
            UserDisplayName = managedDevice.UserDisplayName,
            UserId = managedDevice.UserId,
            UserPrincipalName = managedDevice.UserPrincipalName,
            WiFiMacAddress = managedDevice.WiFiMacAddress,
            PartnerReportedThreatState = managedDevice.PartnerReportedThreatState?.ToString(),
            ManagedDeviceOwnerType = managedDevice.ManagedDeviceOwnerType?.ToString(),
            ExchangeAccessStateReason = managedDevice.ExchangeAccessStateReason?.ToString(),
            DeviceCategoryDisplayName = managedDevice.DeviceCategoryDisplayName,
            DeviceCategoryDescription = managedDevice.DeviceCategory?.Description,
            DeviceCategoryId = managedDevice.DeviceCategory?.Id,
            ComplianceState = managedDevice.ComplianceState?.ToString(),
            ExchangeAccessState = managedDevice.ExchangeAccessState?.ToString(),
            ManagementAgent = managedDevice.ManagementAgent?.ToString(),
            DeviceEnrollmentType = managedDevice.DeviceEnrollmentType?.ToString(),
            DeviceRegistrationState = managedDevice.DeviceRegistrationState?.ToString(),
            LastChanged = this.dateTimeService.GetDatabaseDateTime(),
        };

        //check and set ConfigurationManagerClientEnabledFeatures data
        var configurationManagerClientEnabledFeatures = managedDevice.ConfigurationManagerClientEnabledFeatures;
        // The feature flags are set only when Graph sent this nested object. Otherwise they keep
        // the model's defaults.
        if (configurationManagerClientEnabledFeatures is not null)
        {
            intuneDevice.HasFeatureInventory = configurationManagerClientEnabledFeatures.Inventory;
            intuneDevice.HasFeatureCompliancePolicy = configurationManagerClientEnabledFeatures.CompliancePolicy;
            intuneDevice.HasFeatureDeviceConfiguration = configurationManagerClientEnabledFeatures.DeviceConfiguration;
            intuneDevice.HasFeatureModernApps = configurationManagerClientEnabledFeatures.ModernApps;
            intuneDevice.HasFeatureResourceAccess = configurationManagerClientEnabledFeatures.ResourceAccess;
            intuneDevice.HasFeatureWindowsUpdateForBusiness = configurationManagerClientEnabledFeatures.WindowsUpdateForBusiness;
        }

        //check and set DeviceHealthAttestationState data
        var deviceHealthAttestationState = managedDevice.DeviceHealthAttestationState;
        if (deviceHealthAttestationState is not null)
        {
            // The attestation date comes as a string. It is converted only when SimpleUtils parses
            // it, and the raw string is kept in LastUpdateDateTime below.
            intuneDevice.LastUpdateDateTimeUtc = Utilities.SimpleUtils.ConvertStringToDateTime(deviceHealthAttestationState.LastUpdateDateTime) is { } healthDate ? this.dateTimeService.DatabaseToUtcDateTime(healthDate) : null;
            intuneDevice.HealthStatusMismatchInfo = deviceHealthAttestationState.HealthStatusMismatchInfo;
            intuneDevice.AttestationIdentityKey = deviceHealthAttestationState.AttestationIdentityKey;
            intuneDevice.BitLockerStatus = deviceHealthAttestationState.BitLockerStatus;
            intuneDevice.BootAppSecurityVersion = deviceHealthAttestationState.BootAppSecurityVersion;
            intuneDevice.BootDebugging = deviceHealthAttestationState.BootDebugging;
            intuneDevice.BootManagerSecurityVersion = deviceHealthAttestationState.BootManagerSecurityVersion;
            intuneDevice.BootManagerVersion = deviceHealthAttestationState.BootManagerVersion;
            intuneDevice.BootRevisionListInfo = deviceHealthAttestationState.BootRevisionListInfo;
            intuneDevice.CodeIntegrity = deviceHealthAttestationState.CodeIntegrity;
            intuneDevice.CodeIntegrityCheckVersion = deviceHealthAttestationState.CodeIntegrityCheckVersion;
            intuneDevice.CodeIntegrityPolicy = deviceHealthAttestationState.CodeIntegrityPolicy;
            intuneDevice.ContentNamespaceUrl = deviceHealthAttestationState.ContentNamespaceUrl;
            intuneDevice.ContentVersion = deviceHealthAttestationState.ContentVersion;
            intuneDevice.DataExcutionPolicy = deviceHealthAttestationState.DataExcutionPolicy;
            intuneDevice.DeviceHealthAttestationStatus = deviceHealthAttestationState.DeviceHealthAttestationStatus;
            intuneDevice.EarlyLaunchAntiMalwareDriverProtection = deviceHealthAttestationState.EarlyLaunchAntiMalwareDriverProtection;
            intuneDevice.HealthAttestationSupportedStatus = deviceHealthAttestationState.HealthAttestationSupportedStatus;
            // Same MinValue-to-null rule as the device dates above.
            intuneDevice.IssuedDateTime = deviceHealthAttestationState.IssuedDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceHealthAttestationState.IssuedDateTime?.UtcDateTime;
            intuneDevice.LastUpdateDateTime = deviceHealthAttestationState.LastUpdateDateTime;
            intuneDevice.OperatingSystemKernelDebugging = deviceHealthAttestationState.OperatingSystemKernelDebugging;
            intuneDevice.OperatingSystemRevListInfo = deviceHealthAttestationState.OperatingSystemRevListInfo;
            intuneDevice.Pcr0 = deviceHealthAttestationState.Pcr0;
            intuneDevice.PcrHashAlgorithm = deviceHealthAttestationState.PcrHashAlgorithm;
            intuneDevice.ResetCount = deviceHealthAttestationState.ResetCount;
            intuneDevice.RestartCount = deviceHealthAttestationState.RestartCount;
            intuneDevice.SafeMode = deviceHealthAttestationState.SafeMode;
            intuneDevice.SecureBoot = deviceHealthAttestationState.SecureBoot;
            intuneDevice.SecureBootConfigurationPolicyFingerPrint = deviceHealthAttestationState.SecureBootConfigurationPolicyFingerPrint;
            intuneDevice.TestSigning = deviceHealthAttestationState.TestSigning;
            intuneDevice.TpmVersion = deviceHealthAttestationState.TpmVersion;
            intuneDevice.VirtualSecureMode = deviceHealthAttestationState.VirtualSecureMode;
            intuneDevice.WindowsPE = deviceHealthAttestationState.WindowsPE;
        }

        return intuneDevice;
    }

    /// <summary>
    /// Makes a single request, so only the applications in that response are returned. An empty or
    /// unusable body gives an empty list.
    /// </summary>
    private static async Task<List<DetectedApp>> GetDetectedApps(IHttpClient httpClient)
    {
        Logger.LogSection(LogSection.SA, LogLevel.Trace, "Entered GetDetectedApps");
        var detectedAppsResult = await GetPageResult("https://graph.microsoft.com/v1.0/deviceManagement/detectedApps", httpClient);
        // The last property of a detectedApps response is expected to be its value array.
        var jsonContent = GetLastPropertyValue(detectedAppsResult);
        var detectedApps = jsonContent != null
            ? JsonConvert.DeserializeObject<List<DetectedApp>>(jsonContent)
            : null;
        Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Parsed[{detectedApps?.Count}] for GetDetectedApps");

        return detectedApps ?? new List<DetectedApp>();
    }

    /// <summary>
    /// Adds an IntuneApplication to each device that Graph lists under that detected application.
    /// The passed devices are changed in place and returned as a new list.
    /// </summary>
    private List<IntuneDevice> AddApplicationsToDevices(IReadOnlyCollection<DetectedApp> detectedApps, IReadOnlyCollection<IntuneDevice> toReturn, IHttpClient httpClient)
    {
        Logger.LogSection(LogSection.SA, LogLevel.Trace, nameof(this.AddApplicationsToDevices));
        // A null list returns the devices unchanged instead of making any requests.
        if (detectedApps == null)
        {
            return toReturn.ToList();
        }

        var dictionary = new ConcurrentDictionary<string, List<IntuneDevice>>();
        // Distinct ids keep one request per application even when the same id appears more than
        // once.
        var distinctDeviceIds = detectedApps.Select(x => x.Id).Distinct();
        // At most 8 requests run at once. Each worker blocks on its own request, and
        // ConcurrentDictionary takes the results from several threads.
        Parallel.ForEach(
            distinctDeviceIds,
            new ParallelOptions() {MaxDegreeOfParallelism = 8},
            intuneAppDeviceId =>
            {
                var managedDeviceSubsetResult =
                    GetPageResult(
                        $"https://graph.microsoft.com/v1.0/deviceManagement/detectedApps/{intuneAppDeviceId}/managedDevices",
                        httpClient).GetAwaiter().GetResult();
                Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Result[{managedDeviceSubsetResult}]:{Environment.NewLine}result: {managedDeviceSubsetResult}");
                var jsonContent = GetLastPropertyValue(managedDeviceSubsetResult);
                if (jsonContent != null)
                {
                    Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Parsed[{jsonContent}] for detectedApps sub-part {intuneAppDeviceId}");
                    // Managed devices without a DeviceName are dropped before conversion, so they
                    // never get this application.
                    var deviceObjects = JsonConvert.DeserializeObject<List<ManagedDevice>>(jsonContent)
                        ?.Where(managedDevice => managedDevice is {DeviceName: not null}).ToList();
                    var objList = deviceObjects?.Select(this.ConvertToIntuneDevice).Where(object1 => object1 != null).ToList();
                    if (objList != null)
                    {
                        // Only applications whose device list was read get a dictionary entry, and
                        // the loop below skips the others.
                        dictionary.TryAdd(intuneAppDeviceId, objList);
                    }
                }
            });

        // Each detected app entry, duplicates included, adds its own application object to the
        // matching devices.
        foreach (var detectedApp in detectedApps)
        {
            if (dictionary.ContainsKey(detectedApp.Id))
            {
                // One instance is shared by every matching device, so changing it through one
                // device changes it for all of them.
                IntuneApplication application = new IntuneApplication()
                {
                    IntuneId = detectedApp.Id,
                    DeviceCount = detectedApp.DeviceCount,
                    DisplayName = detectedApp.DisplayName,
                    SizeInByte = detectedApp.SizeInByte,
                    Version = detectedApp.Version
                };

                // Matching is by IntuneId against the devices returned for this application.
                // Devices without an id are never matched.
                toReturn.Where(x => x.IntuneId is not null && dictionary[detectedApp.Id].Any(device => device.IntuneId == x.IntuneId)).ForEach(
                    device => device.IntuneApplications.Add(application));
            }
        }
        Logger.LogSection(LogSection.SA, LogLevel.Trace, $"Leaving {nameof(this.AddApplicationsToDevices)}");
        return toReturn.ToList();
    }

    /// <summary>
    /// Reads one page of managed devices and converts them without removing nulls. Returns null
    /// when the body has no last property.
    /// </summary>
    private async Task<List<IntuneDevice>?> GetManagedDevicesPage(string pageUrl, IReadOnlyCollection<IntuneDevice> originalData, IHttpClient httpClient)
    {
        var managedDevices = await GetPageResult(pageUrl, httpClient);
        var jsonContent = GetLastPropertyValue(managedDevices);
        var deviceObjects = jsonContent != null
            ? JsonConvert.DeserializeObject<List<ManagedDevice>>(jsonContent)
            : null;

        return deviceObjects?.Select(this.ConvertToIntuneDevice).ToList();
    }

    /// <summary>
    /// Returns the response body as text whatever the HTTP status. Callers therefore check for
    /// error JSON or catch parse failures themselves.
    /// </summary>
    private static async Task<string> GetPageResult(string url, IHttpClient httpClient)
    {
        using (var responseTask = httpClient.GetAsync(url))
        {
            using (var runTask = Task.Run(() => responseTask))
            {
                var response = await runTask;
                return await response.Content.ReadAsStringAsync();
            }
        }
    }

    private static string? GetLastPropertyValue(string result)
    {
        return ((JToken?)JsonConvert.DeserializeObject(result))?.Last?.First?.ToString();
    }
}

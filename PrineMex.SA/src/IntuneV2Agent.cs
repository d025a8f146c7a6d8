/*
 * Reads managed devices and detected applications from Microsoft Graph for one credential and
 * returns them as domain objects in an IntuneContainer. ScanIntuneContainerAsync opens one HTTP
 * client from the credential and loads every device, then every detected app. For each app on a
 * Windows, holographic, macOS or ChromeOS platform, it asks which managed devices have that app
 * and attaches the app to the matching device objects already in memory. The mapping methods copy
 * Graph fields onto domain types, turn a DateTime.MinValue timestamp into null and turn enums into
 * strings. The container holds only devices, so applications reach the caller only through the
 * devices they were attached to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using PrineMex.Domain.Intune;
using PrineMex.Domain.MsGraph;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.SA.MsGraph;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using Microsoft.Graph;

namespace PrineMex.SA;

/// <summary>
/// Extends MsGraphAgentBase, which supplies CreateHttpClient, GetDataWithNextLinkAsync and Log as
/// used below; the only state this class adds is the date-time service.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Backward compatibility")]
[CLSCompliant(false)]
public class IntuneV2Agent : MsGraphAgentBase, IIntuneV2Agent
{
    /// <summary>
    /// Supplies the database clock value stamped into LastChanged on each mapped device, and
    /// converts the parsed attestation update time to UTC.
    /// </summary>
    private readonly IDateTimeService _dateTimeService;

    /// <summary>
    /// Passes the HTTP client factory and the Intune log section to the base. A null date-time
    /// service fails construction at once with ArgumentNullException, instead of failing later
    /// inside a mapping call.
    /// </summary>
    public IntuneV2Agent(IHttpClientFactory httpClientFactory, IDateTimeService dateTimeService) : base(httpClientFactory, LogSection.Intune)
    {
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(Cz.m("V6TXU3\\bWRfVg=="));
    }
    
    /// <summary>
    /// Gives the base class a fixed Graph path for credential validation; it takes no input and
    /// returns the same string on every call.
    /// </summary>
    protected override string RetrieveCredentialValidationPath()
    {
        return Cz.m("WVxXV0NfBGZpb2NiBVRrVlJTWFpjVU0=");
    }

    /// <summary>
    /// Blocking wrapper for callers that cannot await. GetAwaiter().GetResult() rethrows the scan's
    /// exception directly, instead of wrapping it in an AggregateException as Result would.
    /// </summary>
    public IntuneContainer ScanIntuneContainer(MsGraphCredential credential)
    {
        return ScanIntuneContainerAsync(credential).GetAwaiter().GetResult();
    }
    
    public async Task<IntuneContainer> ScanIntuneContainerAsync(MsGraphCredential credential)
    {
        using IHttpClient httpClient = CreateHttpClient(credential.ClientId, credential.TenantId, credential.GraphEndpoint, credential.ClientSecret, credential.Certificate);
        // Devices must be loaded before the linking step, because linking attaches apps only to
        // devices already in this list. The HTTP client is disposed only when the method returns,
        // after all three calls have used it.
        List<IntuneDevice> intuneDevices = await GetAllIntuneDevices(httpClient).ConfigureAwait(false);
        List<IntuneApplication> intuneApplications = await GetAllIntuneApplications(httpClient).ConfigureAwait(false);
        // Changes the device objects in place. The application list itself is not stored in the
        // container, so an app that matches no loaded device does not appear in the result.
        await GetIntuneAppsFromDeviceApps(httpClient, intuneApplications, intuneDevices).ConfigureAwait(false);

        // TenantId is copied from the credential, and ClientId is converted to its string form.
        IntuneContainer intuneContainer = new IntuneContainer
        {
            IntuneDevices = intuneDevices,
            TenantId = credential.TenantId,
            AppId = credential.ClientId.ToString()
        };
        return intuneContainer;
    }

    /// <summary>
    /// Fetches every ManagedDevice through GetDataWithNextLinkAsync and maps each one with
    /// MapToIntuneDevice. ToList forces all mapping to run inside this method, so one record that
    /// fails to map logs an error, rethrows, and aborts the whole scan.
    /// </summary>
    private async Task<List<IntuneDevice>> GetAllIntuneDevices(IHttpClient httpClient)
    {
        Log(Cz.m("Y2NXXmJDQERfVXBFVF5MWVhffWReRhJfBwEVPjEpBkxVU15bW1kTCwQQOV9WQFVJU1BPUVURBQEAP18jFH0/JwE4V1NTVFEWCAJ8ABMWA3wCBjkB"), LogLevel.Trace);
        List<IntuneDevice> intuneDevices = new List<IntuneDevice>();

        var devicesGraph = await GetDataWithNextLinkAsync<ManagedDevice>(httpClient, Cz.m("e0deV11SV0MSVXc8VFFZTA=="), Cz.m("OEFdZklCQF1eZVxQFEdaached")).ConfigureAwait(false);
        intuneDevices.AddRange(devicesGraph.Select(MapToIntuneDevice).ToList());
        Log(intuneDevices.Count + Cz.m("XU9XGFhXVUNXFl9FV1tfQRhgQUMVFQkCXxx1cDkCXF9SXVgUBBNyHxMUYwFUVlpYV1UAFHsfEBEPfzYd"), LogLevel.Trace);

        return intuneDevices;
    }

    /// <summary>
    /// Fetches every DetectedApp the same way and maps each one with MapToIntuneApplication. A
    /// mapping failure is rethrown here and ends the scan before any linking takes place.
    /// </summary>
    private async Task<List<IntuneApplication>> GetAllIntuneApplications(IHttpClient httpClient)
    {
        Log(Cz.m("bVxQQ2FJQ15patRVVE9fQRQJAQYTGX80Ul1ZTRBPFFZBWlwSZWh1ZWliaWZiZGUBF2N1ZG1lZGIZYw=="), LogLevel.Trace);
        List<IntuneApplication> intuneApplications = new List<IntuneApplication>();

        var appsGraph = await GetDataWithNextLinkAsync<DetectedApp>(httpClient, Cz.m("RURYT19XVUMQC0ZaVF9Q"), Cz.m("OXZZQllcY2FJQ14MaWhgbWgTaWJoaGkZFQ==")).ConfigureAwait(false);
        intuneApplications.AddRange(appsGraph.Select(MapToIntuneApplication).ToList());
        Log(intuneApplications.Count + Cz.m("blZVXQ5yFHAdC1VQWENLGGRlYxUUOVBJVRUdMS8lBkVRTEpVT2RJWEJJU0VNVFl8HxMHFzo0ElBRWUsQWV4VVkNcApdSAnotBlJDCiIjdl9aFmsxDBMeaD9pfw=="), LogLevel.Trace);
        
        return intuneApplications;
    }
    
    /// <summary>
    /// Makes one Graph request per filtered application, each awaited in turn, so run time grows
    /// with the number of apps. A null application list skips the whole step without writing any
    /// log line.
    /// </summary>
    private async Task GetIntuneAppsFromDeviceApps(IHttpClient httpClient, List<IntuneApplication> intuneApplications, IReadOnlyCollection<IntuneDevice> intuneDevices)
    {
        if(intuneApplications != null)
        {
            // Only apps whose Platform equals one of these four values are queried. A null
            // Platform matches none of them, because the list holds no null entry.
            var appPlatforms = new List<DetectedAppPlatformType?>
            {
                DetectedAppPlatformType.Windows, DetectedAppPlatformType.WindowsHolographic,
                DetectedAppPlatformType.MacOS, DetectedAppPlatformType.ChromeOS
            };
            var filteredIntuneApps =
                intuneApplications.Where(app => appPlatforms.Contains(app.Platform)).ToList();
            Log(Cz.m("blZVXQ5yFAoKEhFFW1pXFWFJDRATOlZKFEFRAHsyBhNXFRwbVlxfV1BDBlhMWVZfEwM2FyUdAJBLVEJeXBJTEhFDVUMXAQ9DVRFyPR0AIwx/Mw==") + filteredIntuneApps.Count + " / " + intuneApplications.Count, LogLevel.Trace);
            // The counter starts at 1 and is increased before the check. The first progress line
            // therefore appears while the 19th app is processed (counter 20), then at the 39th,
            // and so on. The total printed is the unfiltered application count.
            var nrOfCompleted = 1;
            foreach (var app in filteredIntuneApps)
            {
                // report progress data every 20 processed applications
                if (++nrOfCompleted % 20 == 0)
                {
                    Log(Cz.m("WVhXG0tQWV4QVUNcFhFNT1dWGwgMGURWRERBRRZbW1dICR4lBkVQU0QUVFMLEBBXWBI9CwFKRR1wflM0HmsVBD0CelVRU1dbEBAUBBA2PjEQQVEAezIbEBEDJBU6BA==") + nrOfCompleted + " / " + intuneApplications.Count, LogLevel.Trace);
                }

                // The app's IntuneId fills the placeholder in the format string, giving the path
                // of a per-app device query.
                var url = string.Format(Cz.m("blZVXQ5yFCwLE1dYQ19PG1JXcRUdPykgIlpJFmgeGhMK"), app.IntuneId);
                var devices = await GetDataWithNextLinkAsync<ManagedDevice>(httpClient, url, Cz.m("dlFYQ19CSEVaYFRQX1FIYw==")).ConfigureAwait(false);
                // add intune application to device list
                if (devices.Count > 0)
                {
                    // Each returned ManagedDevice is matched by Id against IntuneId with a linear
                    // search over the loaded list, so cost is devices returned times devices
                    // loaded. A device that is not in the list yields null and is skipped by the
                    // null-conditional call. If the same device appears twice, it receives the app
                    // twice.
                    devices.Select(managedDevice => intuneDevices.FirstOrDefault(device => device.IntuneId == managedDevice.Id)).ToList()
                        .ForEach(device => device?.AddInstalledApp(app));
                }
            }
            Log("Finished linking applications to devices.", LogLevel.Trace);
        }
    }

    /// <summary>
    /// Copies one Graph ManagedDevice onto a new IntuneDevice. Each DateTimeOffset becomes its
    /// UtcDateTime, and a DateTime.MinValue result becomes null, so an unset time is stored as no
    /// value. Nullable enums become their names as strings, or null. A null or empty
    /// DeviceActionResults becomes null rather than an empty list.
    /// </summary>
    [CLSCompliant(false)]
    public IntuneDevice MapToIntuneDevice(ManagedDevice deviceGraph)
    {
        try
        {
            IntuneDevice intuneDevice = new IntuneDevice
            {
                DeviceName = deviceGraph.DeviceName,
                Model = deviceGraph.Model,
                Manufacturer = deviceGraph.Manufacturer,
                SerialNumber = deviceGraph.SerialNumber,
                ActivationLockBypassCode = deviceGraph.ActivationLockBypassCode,
                AndroidSecurityPatchLevel = deviceGraph.AndroidSecurityPatchLevel,
                AzureADDeviceId = deviceGraph.AzureADDeviceId,
                IsAzureADRegistered = deviceGraph.AzureADRegistered,
                ComplianceGracePeriodExpirationDateTime = deviceGraph.ComplianceGracePeriodExpirationDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceGraph.ComplianceGracePeriodExpirationDateTime?.UtcDateTime,
                IsEasActivated = deviceGraph.EasActivated,
                EasActivationDateTime = deviceGraph.EasActivationDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceGraph.EasActivationDateTime?.UtcDateTime,
                EasDeviceId = deviceGraph.EasDeviceId,
                EmailAddress = deviceGraph.EmailAddress,
                EnrolledDateTime = deviceGraph.EnrolledDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceGraph.EnrolledDateTime?.UtcDateTime,
                ExchangeLastSuccessfulSyncDateTime = deviceGraph.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceGraph.ExchangeLastSuccessfulSyncDateTime?.UtcDateTime,
                FreeStorageSpaceInBytes = deviceGraph.FreeStorageSpaceInBytes,
                IntuneId = deviceGraph.Id,
                Imei = deviceGraph.Imei,
                IsEncrypted = deviceGraph.IsEncrypted,
                IsSupervised = deviceGraph.IsSupervised,
                JailBroken = deviceGraph.JailBroken,
                LastSyncDateTime = deviceGraph.LastSyncDateTime?.UtcDateTime == DateTime.MinValue ? null : deviceGraph.LastSyncDateTime?.UtcDateTime,
                ManagedDeviceName = deviceGraph.ManagedDeviceName,
                Meid = deviceGraph.Meid,
                OperatingSystem = deviceGraph.OperatingSystem,
                OsVersion = deviceGraph.OsVersion,
                PhoneNumber = deviceGraph.PhoneNumber,
                RemoteAssistanceSessionErrorDetails = deviceGraph.RemoteAssistanceSessionErrorDetails,
                RemoteAssistanceSessionUrl = deviceGraph.RemoteAssistanceSessionUrl,
                SubscriberCarrier = deviceGraph.SubscriberCarrier,
                TotalStorageSpaceInBytes = deviceGraph.TotalStorageSpaceInBytes,
                UserDisplayName = deviceGraph.UserDisplayName,
                UserId = deviceGraph.UserId,
                UserPrincipalName = deviceGraph.UserPrincipalName,
                WiFiMacAddress = deviceGraph.WiFiMacAddress,
                PartnerReportedThreatState = deviceGraph.PartnerReportedThreatState?.ToString(),
                ManagedDeviceOwnerType = deviceGraph.ManagedDeviceOwnerType?.ToString(),
                ExchangeAccessStateReason = deviceGraph.ExchangeAccessStateReason?.ToString(),
                DeviceCategoryDisplayName = deviceGraph.DeviceCategoryDisplayName,
                DeviceCategoryDescription = deviceGraph.DeviceCategory?.Description,
                DeviceCategoryId = deviceGraph.DeviceCategory?.Id,
                ComplianceState = deviceGraph.ComplianceState?.ToString(),
                ExchangeAccessState = deviceGraph.ExchangeAccessState?.ToString(),
                ManagementAgent = deviceGraph.ManagementAgent?.ToString(),
                DeviceEnrollmentType = deviceGraph.DeviceEnrollmentType?.ToString(),
                DeviceRegistrationState = deviceGraph.DeviceRegistrationState?.ToString(),
                DeviceActionResults = deviceGraph.DeviceActionResults.IsNullOrEmpty()
                    ? null
                    : deviceGraph.DeviceActionResults.Select(Map).ToList()
            };

            // The configuration-manager feature flags are copied only when Graph returned that
            // object; otherwise every HasFeature property keeps its default value.
            if (deviceGraph.ConfigurationManagerClientEnabledFeatures is { } cmClientEnabledFeatures)
            {
                intuneDevice.HasFeatureInventory = cmClientEnabledFeatures.Inventory;
                intuneDevice.HasFeatureCompliancePolicy = cmClientEnabledFeatures.CompliancePolicy;
                intuneDevice.HasFeatureDeviceConfiguration = cmClientEnabledFeatures.DeviceConfiguration;
                intuneDevice.HasFeatureModernApps = cmClientEnabledFeatures.ModernApps;
                intuneDevice.HasFeatureResourceAccess = cmClientEnabledFeatures.ResourceAccess;
                intuneDevice.HasFeatureWindowsUpdateForBusiness = cmClientEnabledFeatures.WindowsUpdateForBusiness;
            }

            if (deviceGraph.DeviceHealthAttestationState is { } deviceHealthAttestationState)
            {
                // LastUpdateDateTime arrives as a string. It is parsed first; a non-null result is
                // converted with DatabaseToUtcDateTime into LastUpdateDateTimeUtc, and a failed
                // parse yields null. The raw string is kept separately in LastUpdateDateTime
                // further down.
                var lastUpdateDateTime = SimpleUtils.ConvertStringToDateTime(deviceHealthAttestationState.LastUpdateDateTime);
                intuneDevice.LastUpdateDateTimeUtc =
                    lastUpdateDateTime == null ? null : _dateTimeService.DatabaseToUtcDateTime((DateTime)lastUpdateDateTime);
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
                // IssuedDateTime is a DateTimeOffset, so it follows the same UTC and
                // MinValue-to-null rule as the device timestamps above.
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

            // LastChanged records when this mapping ran, using the database clock rather than any
            // Graph field.
            intuneDevice.LastChanged = _dateTimeService.GetDatabaseDateTime();
            return intuneDevice;
        }
        catch (Exception ex)
        {
            // Logs the innermost exception message and rethrows with a bare throw, which keeps the
            // original stack. The error then propagates through Select in GetAllIntuneDevices.
            Log(Cz.m("Y39UQ19BaUNaeFdeQ1ZfTWN8ECAoHQEATFpJFxcBMSoABlFUV0pSEF8VGCAdCAM6NRVbW1Y4GhMfWUNUVU4VGD0iMDQJGXstFQQ=") + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }

    /// <summary>
    /// Converts one Graph device action result. Unlike the device timestamps, these use
    /// DateTimeOffset.DateTime, which keeps the clock time without converting to UTC, and a
    /// MinValue timestamp is kept as it is. A failure is logged and rethrown out of the enclosing
    /// device mapping.
    /// </summary>
    private PrineMex.Domain.Intune.DeviceActionResult Map(Microsoft.Graph.DeviceActionResult deviceActionResult)
    {
        try
        {
            return new PrineMex.Domain.Intune.DeviceActionResult
            {
                ActionName = deviceActionResult.ActionName,
                ActionState = deviceActionResult.ActionState?.ToString(),
                LastUpdatedDateTime = deviceActionResult.LastUpdatedDateTime?.DateTime,
                StartDateTime = deviceActionResult.StartDateTime?.DateTime
            };
        }
        catch (Exception ex)
        {
            Log(Cz.m("Y39UQ19BaUNaeF5XXlBpWWN8FidYFgEcV1AYRlxQV3awYA85NWkNU0hbWwsyYywiHRNUIGE=") + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }
    
    /// <summary>
    /// Platform is copied as the Graph enum unchanged, because GetIntuneAppsFromDeviceApps filters
    /// on it. IntuneId is later placed into the per-app device query path, and the same app object
    /// is shared by every device it is attached to.
    /// </summary>
    [CLSCompliant(false)]
    public IntuneApplication MapToIntuneApplication(DetectedApp applicationGraph)
    {
        try
        {
            return new IntuneApplication
            {
                IntuneId = applicationGraph.Id,
                DeviceCount = applicationGraph.DeviceCount,
                DisplayName = applicationGraph.DisplayName,
                SizeInByte = applicationGraph.SizeInByte,
                Version = applicationGraph.Version,
                Platform = applicationGraph.Platform
            };
        }
        catch (Exception ex)
        {
            // As with the device mapping, the innermost message is logged and the exception is
            // rethrown, which stops GetAllIntuneApplications.
            Log(Cz.m("bz1UGmFXQURlVhpaV19UcxhpKDRFTQ==") + ex.GetInnermostExceptionMessage(string.Empty), LogLevel.Error);
            throw;
        }
    }
}

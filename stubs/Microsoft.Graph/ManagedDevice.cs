// Stand-in for the Microsoft Graph v4 SDK models: the managedDevice resource (/deviceManagement/managedDevices) and its
// complex types. Property names match the REST API's camelCase JSON names case-insensitively.
using System;
using System.Collections.Generic;

namespace Microsoft.Graph
{
    public class ManagedDevice : Entity
    {
        [System.Text.Json.Serialization.JsonPropertyName("userId")]
        public string UserId { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceName")]
        public string DeviceName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("managedDeviceOwnerType")]
        public ManagedDeviceOwnerType? ManagedDeviceOwnerType { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("enrolledDateTime")]
        public DateTimeOffset? EnrolledDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("lastSyncDateTime")]
        public DateTimeOffset? LastSyncDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("operatingSystem")]
        public string OperatingSystem { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("complianceState")]
        public ComplianceState? ComplianceState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("jailBroken")]
        public string JailBroken { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("managementAgent")]
        public ManagementAgentType? ManagementAgent { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("osVersion")]
        public string OsVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("easActivated")]
        public bool? EasActivated { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("easDeviceId")]
        public string EasDeviceId { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("easActivationDateTime")]
        public DateTimeOffset? EasActivationDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("azureADRegistered")]
        public bool? AzureADRegistered { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceEnrollmentType")]
        public DeviceEnrollmentType? DeviceEnrollmentType { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("activationLockBypassCode")]
        public string ActivationLockBypassCode { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("emailAddress")]
        public string EmailAddress { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("azureADDeviceId")]
        public string AzureADDeviceId { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceRegistrationState")]
        public DeviceRegistrationState? DeviceRegistrationState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceCategoryDisplayName")]
        public string DeviceCategoryDisplayName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("isSupervised")]
        public bool? IsSupervised { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("exchangeLastSuccessfulSyncDateTime")]
        public DateTimeOffset? ExchangeLastSuccessfulSyncDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("exchangeAccessState")]
        public DeviceManagementExchangeAccessState? ExchangeAccessState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("exchangeAccessStateReason")]
        public DeviceManagementExchangeAccessStateReason? ExchangeAccessStateReason { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("remoteAssistanceSessionUrl")]
        public string RemoteAssistanceSessionUrl { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("remoteAssistanceSessionErrorDetails")]
        public string RemoteAssistanceSessionErrorDetails { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("isEncrypted")]
        public bool? IsEncrypted { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("userPrincipalName")]
        public string UserPrincipalName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("model")]
        public string Model { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("manufacturer")]
        public string Manufacturer { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("imei")]
        public string Imei { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("complianceGracePeriodExpirationDateTime")]
        public DateTimeOffset? ComplianceGracePeriodExpirationDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("serialNumber")]
        public string SerialNumber { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("phoneNumber")]
        public string PhoneNumber { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("androidSecurityPatchLevel")]
        public string AndroidSecurityPatchLevel { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("userDisplayName")]
        public string UserDisplayName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("configurationManagerClientEnabledFeatures")]
        public ConfigurationManagerClientEnabledFeatures ConfigurationManagerClientEnabledFeatures { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("wiFiMacAddress")]
        public string WiFiMacAddress { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceHealthAttestationState")]
        public DeviceHealthAttestationState DeviceHealthAttestationState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("subscriberCarrier")]
        public string SubscriberCarrier { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("meid")]
        public string Meid { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("totalStorageSpaceInBytes")]
        public long? TotalStorageSpaceInBytes { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("freeStorageSpaceInBytes")]
        public long? FreeStorageSpaceInBytes { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("managedDeviceName")]
        public string ManagedDeviceName { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("partnerReportedThreatState")]
        public ManagedDevicePartnerReportedHealthState? PartnerReportedThreatState { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceCategory")]
        public DeviceCategory DeviceCategory { get; set; }

        /// <summary>The device's remote actions and their states (deviceActionResults).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("deviceActionResults")]
        public List<DeviceActionResult> DeviceActionResults { get; set; }
    }

    public class ConfigurationManagerClientEnabledFeatures
    {
        [System.Text.Json.Serialization.JsonPropertyName("inventory")]
        public bool? Inventory { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("modernApps")]
        public bool? ModernApps { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("resourceAccess")]
        public bool? ResourceAccess { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceConfiguration")]
        public bool? DeviceConfiguration { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("compliancePolicy")]
        public bool? CompliancePolicy { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("windowsUpdateForBusiness")]
        public bool? WindowsUpdateForBusiness { get; set; }
    }

    public class DeviceHealthAttestationState
    {
        [System.Text.Json.Serialization.JsonPropertyName("lastUpdateDateTime")]
        public string LastUpdateDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("contentNamespaceUrl")]
        public string ContentNamespaceUrl { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("deviceHealthAttestationStatus")]
        public string DeviceHealthAttestationStatus { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("contentVersion")]
        public string ContentVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("issuedDateTime")]
        public DateTimeOffset? IssuedDateTime { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("attestationIdentityKey")]
        public string AttestationIdentityKey { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("resetCount")]
        public long? ResetCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("restartCount")]
        public long? RestartCount { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("dataExcutionPolicy")]
        public string DataExcutionPolicy { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bitLockerStatus")]
        public string BitLockerStatus { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bootManagerVersion")]
        public string BootManagerVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("codeIntegrityCheckVersion")]
        public string CodeIntegrityCheckVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("secureBoot")]
        public string SecureBoot { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bootDebugging")]
        public string BootDebugging { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("operatingSystemKernelDebugging")]
        public string OperatingSystemKernelDebugging { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("codeIntegrity")]
        public string CodeIntegrity { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("testSigning")]
        public string TestSigning { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("safeMode")]
        public string SafeMode { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("windowsPE")]
        public string WindowsPE { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("earlyLaunchAntiMalwareDriverProtection")]
        public string EarlyLaunchAntiMalwareDriverProtection { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("virtualSecureMode")]
        public string VirtualSecureMode { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("pcrHashAlgorithm")]
        public string PcrHashAlgorithm { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bootAppSecurityVersion")]
        public string BootAppSecurityVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bootManagerSecurityVersion")]
        public string BootManagerSecurityVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("tpmVersion")]
        public string TpmVersion { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("pcr0")]
        public string Pcr0 { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("secureBootConfigurationPolicyFingerPrint")]
        public string SecureBootConfigurationPolicyFingerPrint { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("codeIntegrityPolicy")]
        public string CodeIntegrityPolicy { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("bootRevisionListInfo")]
        public string BootRevisionListInfo { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("operatingSystemRevListInfo")]
        public string OperatingSystemRevListInfo { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("healthStatusMismatchInfo")]
        public string HealthStatusMismatchInfo { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("healthAttestationSupportedStatus")]
        public string HealthAttestationSupportedStatus { get; set; }
    }
}

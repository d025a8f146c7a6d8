// Stand-in for the Microsoft Graph v4 SDK models: the managedDevice resource (/deviceManagement/managedDevices) and its
// complex types. Property names match the REST API's camelCase JSON names case-insensitively.
using System;

namespace Microsoft.Graph
{
    public class ManagedDevice : Entity
    {
        public string UserId { get; set; }

        public string DeviceName { get; set; }

        public ManagedDeviceOwnerType? ManagedDeviceOwnerType { get; set; }

        public DateTimeOffset? EnrolledDateTime { get; set; }

        public DateTimeOffset? LastSyncDateTime { get; set; }

        public string OperatingSystem { get; set; }

        public ComplianceState? ComplianceState { get; set; }

        public string JailBroken { get; set; }

        public ManagementAgentType? ManagementAgent { get; set; }

        public string OsVersion { get; set; }

        public bool? EasActivated { get; set; }

        public string EasDeviceId { get; set; }

        public DateTimeOffset? EasActivationDateTime { get; set; }

        public bool? AzureADRegistered { get; set; }

        public DeviceEnrollmentType? DeviceEnrollmentType { get; set; }

        public string ActivationLockBypassCode { get; set; }

        public string EmailAddress { get; set; }

        public string AzureADDeviceId { get; set; }

        public DeviceRegistrationState? DeviceRegistrationState { get; set; }

        public string DeviceCategoryDisplayName { get; set; }

        public bool? IsSupervised { get; set; }

        public DateTimeOffset? ExchangeLastSuccessfulSyncDateTime { get; set; }

        public DeviceManagementExchangeAccessState? ExchangeAccessState { get; set; }

        public DeviceManagementExchangeAccessStateReason? ExchangeAccessStateReason { get; set; }

        public string RemoteAssistanceSessionUrl { get; set; }

        public string RemoteAssistanceSessionErrorDetails { get; set; }

        public bool? IsEncrypted { get; set; }

        public string UserPrincipalName { get; set; }

        public string Model { get; set; }

        public string Manufacturer { get; set; }

        public string Imei { get; set; }

        public DateTimeOffset? ComplianceGracePeriodExpirationDateTime { get; set; }

        public string SerialNumber { get; set; }

        public string PhoneNumber { get; set; }

        public string AndroidSecurityPatchLevel { get; set; }

        public string UserDisplayName { get; set; }

        public ConfigurationManagerClientEnabledFeatures ConfigurationManagerClientEnabledFeatures { get; set; }

        public string WiFiMacAddress { get; set; }

        public DeviceHealthAttestationState DeviceHealthAttestationState { get; set; }

        public string SubscriberCarrier { get; set; }

        public string Meid { get; set; }

        public long? TotalStorageSpaceInBytes { get; set; }

        public long? FreeStorageSpaceInBytes { get; set; }

        public string ManagedDeviceName { get; set; }

        public ManagedDevicePartnerReportedHealthState? PartnerReportedThreatState { get; set; }

        public DeviceCategory DeviceCategory { get; set; }
    }

    public class ConfigurationManagerClientEnabledFeatures
    {
        public bool? Inventory { get; set; }

        public bool? ModernApps { get; set; }

        public bool? ResourceAccess { get; set; }

        public bool? DeviceConfiguration { get; set; }

        public bool? CompliancePolicy { get; set; }

        public bool? WindowsUpdateForBusiness { get; set; }
    }

    public class DeviceHealthAttestationState
    {
        public string LastUpdateDateTime { get; set; }

        public string ContentNamespaceUrl { get; set; }

        public string DeviceHealthAttestationStatus { get; set; }

        public string ContentVersion { get; set; }

        public DateTimeOffset? IssuedDateTime { get; set; }

        public string AttestationIdentityKey { get; set; }

        public long? ResetCount { get; set; }

        public long? RestartCount { get; set; }

        public string DataExcutionPolicy { get; set; }

        public string BitLockerStatus { get; set; }

        public string BootManagerVersion { get; set; }

        public string CodeIntegrityCheckVersion { get; set; }

        public string SecureBoot { get; set; }

        public string BootDebugging { get; set; }

        public string OperatingSystemKernelDebugging { get; set; }

        public string CodeIntegrity { get; set; }

        public string TestSigning { get; set; }

        public string SafeMode { get; set; }

        public string WindowsPE { get; set; }

        public string EarlyLaunchAntiMalwareDriverProtection { get; set; }

        public string VirtualSecureMode { get; set; }

        public string PcrHashAlgorithm { get; set; }

        public string BootAppSecurityVersion { get; set; }

        public string BootManagerSecurityVersion { get; set; }

        public string TpmVersion { get; set; }

        public string Pcr0 { get; set; }

        public string SecureBootConfigurationPolicyFingerPrint { get; set; }

        public string CodeIntegrityPolicy { get; set; }

        public string BootRevisionListInfo { get; set; }

        public string OperatingSystemRevListInfo { get; set; }

        public string HealthStatusMismatchInfo { get; set; }

        public string HealthAttestationSupportedStatus { get; set; }
    }
}

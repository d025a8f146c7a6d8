/*
 * Stores one managed device's properties as a flat record with no logic: identity, user, hardware,
 * storage, Exchange sync, compliance, enrollment, feature flags, health attestation and category.
 * Most values are kept as raw strings, so states, versions and some dates are not parsed or
 * checked here, and readers must interpret them. Nullable bools, longs and DateTimes let an absent
 * value stay null instead of turning into false, zero or DateTime.MinValue.
 */
using System;

namespace LS.Models.Intune
{
    public class IntuneDevice 
    {
        public IntuneDevice() { }

        /// <summary>
        /// Id, IntuneContainerId and AssetId are integers, while IntuneId is a separate string
        /// identifier. None of them is derived from another in this class.
        /// </summary>
        public int Id { get; set; }
        public int IntuneContainerId { get; set; }
        public int AssetId { get; set; }
        public string IntuneId { get; set; }
        public string RemoteAssistanceSessionErrorDetails { get; set; }
        /// <summary>
        /// Null means the value is unknown, which is not the same as false. Test with == true or
        /// GetValueOrDefault rather than casting to bool.
        /// </summary>
        public bool? IsEncrypted { get; set; }
        public string UserPrincipalName { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Imei { get; set; }
        /// <summary>
        /// Like the other DateTime fields this one is nullable, so an unknown time is null, not
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? ComplianceGracePeriodExpirationDateTime { get; set; }
        public string SerialNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string AndroidSecurityPatchLevel { get; set; }
        public string UserDisplayName { get; set; }
        public string WiFiMacAddress { get; set; }
        public string SubscriberCarrier { get; set; }
        public string Meid { get; set; }
        /// <summary>
        /// Both sizes are nullable byte counts, and any used space must be derived by the caller.
        /// For example, 64000000000 total minus 16000000000 free gives 48000000000. With lifted
        /// long arithmetic, the result is null if either value is null.
        /// </summary>
        public long? TotalStorageSpaceInBytes { get; set; }
        public long? FreeStorageSpaceInBytes { get; set; }
        public string ManagedDeviceName { get; set; }
        public string PartnerReportedThreatState { get; set; }
        public string RemoteAssistanceSessionUrl { get; set; }
        public string ExchangeAccessStateReason { get; set; }
        public string ExchangeAccessState { get; set; }
        public DateTime? ExchangeLastSuccessfulSyncDateTime { get; set; }
        public string UserId { get; set; }
        public string DeviceName { get; set; }
        public string ManagedDeviceOwnerType { get; set; }
        public DateTime? EnrolledDateTime { get; set; }
        public DateTime? LastSyncDateTime { get; set; }
        public string OperatingSystem { get; set; }
        public string ComplianceState { get; set; }
        /// <summary>
        /// Kept as a string, not a bool, so any text value passes through unchanged.
        /// </summary>
        public string JailBroken { get; set; }
        public string ManagementAgent { get; set; }
        public string OsVersion { get; set; }
        public string EasDeviceId { get; set; }
        public DateTime? EasActivationDateTime { get; set; }
        public bool? IsAzureADRegistered { get; set; }
        public string DeviceEnrollmentType { get; set; }
        public string ActivationLockBypassCode { get; set; }
        public string EmailAddress { get; set; }
        public string AzureADDeviceId { get; set; }
        public string DeviceRegistrationState { get; set; }
        public bool? IsSupervised { get; set; }
        public bool? IsEasActivated { get; set; }
        /// <summary>
        /// The HasFeature flags are nullable, so each one can be true, false or unknown
        /// independently of the others.
        /// </summary>
        public bool? HasFeatureInventory { get; set; }
        public bool? HasFeatureModernApps { get; set; }
        public bool? HasFeatureResourceAccess { get; set; }
        public bool? HasFeatureDeviceConfiguration { get; set; }
        public bool? HasFeatureCompliancePolicy { get; set; }
        public bool? HasFeatureWindowsUpdateForBusiness { get; set; }
        /// <summary>
        /// From here on the health attestation values are mostly strings, so states such as secure
        /// boot or BitLocker are not mapped to enums in this class.
        /// </summary>
        public string HealthStatusMismatchInfo { get; set; }
        public string OperatingSystemRevListInfo { get; set; }
        public string BootRevisionListInfo { get; set; }
        public string CodeIntegrityPolicy { get; set; }
        public string SecureBootConfigurationPolicyFingerPrint { get; set; }
        public string Pcr0 { get; set; }
        public string TpmVersion { get; set; }
        public string BootManagerSecurityVersion { get; set; }
        public string BootAppSecurityVersion { get; set; }
        public string PcrHashAlgorithm { get; set; }
        public string VirtualSecureMode { get; set; }
        public string EarlyLaunchAntiMalwareDriverProtection { get; set; }
        public string WindowsPE { get; set; }
        public string SafeMode { get; set; }
        public string TestSigning { get; set; }
        public string CodeIntegrity { get; set; }
        public string OperatingSystemKernelDebugging { get; set; }
        /// <summary>
        /// Unlike IssuedDateTime, this is a string and is never parsed here, so it cannot be
        /// compared as a date without first converting it.
        /// </summary>
        public string LastUpdateDateTime { get; set; }
        public string ContentNamespaceUrl { get; set; }
        public string DeviceHealthAttestationStatus { get; set; }
        public string ContentVersion { get; set; }
        public DateTime? IssuedDateTime { get; set; }
        public string AttestationIdentityKey { get; set; }
        public string HealthAttestationSupportedStatus { get; set; }
        /// <summary>
        /// The counters are nullable longs, so a missing count stays null rather than reading as
        /// zero.
        /// </summary>
        public long? ResetCount { get; set; }
        public string DataExcutionPolicy { get; set; }
        public string BitLockerStatus { get; set; }
        public string BootManagerVersion { get; set; }
        public string CodeIntegrityCheckVersion { get; set; }
        public string SecureBoot { get; set; }
        public string BootDebugging { get; set; }
        public long? RestartCount { get; set; }
        public string DeviceCategoryId { get; set; }
        public string DeviceCategoryDisplayName { get; set; }
        public string DeviceCategoryDescription { get; set; }
        public string OsName { get; set; }
    }
}

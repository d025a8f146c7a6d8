/*
 * Intune managed device record linked to an asset and a container. It holds inventory, Exchange
 * access, compliance and health attestation details as reported, plus its installed applications
 * and device action results. All values are plain settable properties with no checks between them,
 * and nullable types leave room for fields that were not reported.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PrineMex.Domain.Intune
{
    [ComVisible(false)]
    public partial class IntuneDevice
    {
        #region Fields
        /// <summary>
        /// Both lists start empty. IntuneApplication.ManagedDevices is not updated when
        /// applications are added here, so each side of that link is filled separately.
        /// </summary>
        public IntuneDevice()
        {
            IntuneApplications = new List<IntuneApplication>();
            DeviceActionResults = new List<DeviceActionResult>();
        }
        #endregion

        #region Public Fields
        public int Id { get; set; }
        public int IntuneContainerId { get; set; }
        /// <summary>
        /// A non-nullable id, so it holds 0 until set, while Asset is a separate navigation object.
        /// </summary>
        public int AssetId { get; set; }
        public Asset Asset { get; set; }
        /// <summary>
        /// Intune's own identifier as text, separate from the integer Id key.
        /// </summary>
        public string IntuneId { get; set; }
        public string RemoteAssistanceSessionErrorDetails { get; set; }
        /// <summary>
        /// Nullable bools keep "not reported" apart from false.
        /// </summary>
        public bool? IsEncrypted { get; set; }
        public string UserPrincipalName { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Imei { get; set; }
        public DateTime? ComplianceGracePeriodExpirationDateTime { get; set; }
        public string SerialNumber { get; set; }
        public string PhoneNumber { get; set; }
        public string AndroidSecurityPatchLevel { get; set; }
        public string UserDisplayName { get; set; }
        public string WiFiMacAddress { get; set; }
        public string SubscriberCarrier { get; set; }
        public string Meid { get; set; }
        /// <summary>
        /// Byte counts held as long; nothing here checks that free space stays at or below total
        /// space.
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
        /// <summary>
        /// Results of device actions, each matching this device through its IntuneDeviceId.
        /// </summary>
        public List<DeviceActionResult> DeviceActionResults { get; set; }
        public DateTime? EnrolledDateTime { get; set; }
        public DateTime? LastSyncDateTime { get; set; }
        public string OperatingSystem { get; set; }
        public string ComplianceState { get; set; }
        /// <summary>
        /// Kept as text rather than a bool, so whatever value was reported is stored as it is.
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
        /// Applications on this device; the constructor comment describes how this list relates to
        /// the application side.
        /// </summary>
        public List<IntuneApplication> IntuneApplications { get; set; }
        public bool? HasFeatureInventory { get; set; }
        public bool? HasFeatureModernApps { get; set; }
        public bool? HasFeatureResourceAccess { get; set; }
        public bool? HasFeatureDeviceConfiguration { get; set; }
        public bool? HasFeatureCompliancePolicy { get; set; }
        public bool? HasFeatureWindowsUpdateForBusiness { get; set; }
        /// <summary>
        /// The health attestation fields from here down to DeviceCategoryDescription are mostly
        /// text; only IssuedDateTime, ResetCount and RestartCount are typed.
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
        /// Stored as text, unlike LastUpdateDateTimeUtc below; the two are set independently and no
        /// conversion links them.
        /// </summary>
        public string LastUpdateDateTime { get; set; }
        public string ContentNamespaceUrl { get; set; }
        public string DeviceHealthAttestationStatus { get; set; }
        public string ContentVersion { get; set; }
        public DateTime? IssuedDateTime { get; set; }
        public string AttestationIdentityKey { get; set; }
        public string HealthAttestationSupportedStatus { get; set; }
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
        #endregion
        /// <summary>
        /// Plain bool, false by default.
        /// </summary>
        public bool IsDalteLorExclusive { get; set; }
        public DateTime? LastChanged { get; set; }
        public DateTime? LastUpdateDateTimeUtc { get; set; }
    };
}

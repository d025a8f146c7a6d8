using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public abstract class ActiveSyncDevice
    {
        public int Id { get; set; }

        /// <summary>
        /// AKA ActiveSyncVersion
        /// e.g. "ActiveSyncDevice is running EAS 16.1.1.0"
        /// </summary>
        public string ClientType { get; set; }

        /// <summary>
        /// AKA Rule.
        /// i.e. "Exchange Mailbox Policy"
        /// </summary>
        public string DeviceAccessControlRule { get; set; }

        /// <summary>
        /// Access state as reported by the server.
        /// </summary>
        public string DeviceAccessState { get; set; }

        public string DeviceAccessStateReason { get; set; }

        /// <summary>
        /// e.g. "$null"
        /// </summary>
        public string DeviceActiveSyncVersion { get; set; }

        public string DeviceFriendlyName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// aka 'dontcare'
        /// it's empty for many iPods for instance
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// e.g. "RM-835_sprint_us"  nokia one
        /// </summary>
        public string DeviceModel { get; set; }

        /// <summary>
        /// e.g. "WM6.1"
        /// </summary>
        public string DeviceOs { get; set; }

        /// <summary>
        /// e.g. "Applied"
        /// field DevicePolicyApplicationStatus. Only occurrence found was "Applied"
        /// </summary>
        public string DevicePolicyApplicationStatus { get; set; }

        /// <summary>
        /// AKA PhoneType
        /// </summary>
        public string DeviceType { get; set; }

        public string DeviceUserAgent { get; set; }

        /// <summary>
        /// Time a wipe was requested; null when no wipe has been requested.
        /// </summary>
        public DateTime? DeviceWipeRequestTime { get; set; }

        /// <summary>
        /// field DeviceWipeSentTime
        /// </summary>
        public DateTime? DeviceWipeSentTime { get; set; }

        /// <summary>
        /// field DeviceWipeAckTime
        /// </summary>
        public DateTime? DeviceWipeAckTime { get; set; }

        /// <summary>
        /// Date of  initial synchronization to the mobile device
        /// </summary>
        public DateTime? FirstSyncTime { get; set; }

        /// <summary>
        /// GUID of the Exchange ActiveSync device
        /// </summary>
        public Guid? Guid { get; set; }

        /// <summary>
        /// Unique Identity of the object
        /// i.e. "Nokia.dont.care.2\DeviceInfo"
        /// </summary>
        public string Identity { get; set; }

        /// <summary>
        /// Date and time when the policy settings update was sent or pushed to the device
        /// </summary>
        public DateTime? LastPolicyUpdateTime { get; set; }

        /// <summary>
        /// Time of the most recent connection attempt
        /// </summary>
        public DateTime? LastSyncAttemptTime { get; set; }

        /// <summary>
        /// Date and time of the last successful synchronization
        /// </summary>
        public DateTime? LastSuccessSync { get; set; }

        /// <summary>
        /// Internal Exchange user that last sent a device recovery request
        /// </summary>
        public string LastDeviceWipeRequestor { get; set; }

        /// <summary>
        /// Mailbox associated with the device. If the mailbox has been lost, the value will be empty.
        /// </summary>
        public string Mailbox { get; set; }

        /// <summary>
        /// IMEI number of the device (only applicable for devices that use the GSM network).
        /// </summary>
        public string DeviceImei { get; set; }

        /// <summary>
        /// AsOSLanguage
        /// 1033
        /// The device syncing with the Mailbox Server. This value may have been sent by the device but has not been validated.
        /// </summary>
        public string DeviceOSLanguage { get; set; }

        /// <summary>
        /// Phone number reported by the device; may be empty.
        /// </summary>
        public string DevicePhoneNumber { get; set; }

        public string DeviceMobileOperator { get; set; }

        /// <summary>
        /// NumberOfFoldersSynced
        /// </summary>
        public int? NumberOfFoldersSynced { get; set; }
    }
}

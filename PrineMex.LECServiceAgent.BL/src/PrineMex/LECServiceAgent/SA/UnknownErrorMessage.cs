/*
 * Holds fixed user-facing texts for when a named datasource service call fails with an
 * unrecognized error. Each text tells the user to contact support. Unlike NoCloudConfigMessage,
 * these are plain literals with no interpolation, so their text is known at compile time.
 */
namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Field names follow the same For&lt;Service&gt; pattern as NoCloudConfigMessage, but the two
    /// sets differ. This class has ForReadSiteInstallations and no ForSetDualMode.
    /// </summary>
    public static class UnknownErrorMessage
    {
        public static readonly string ForReadInstallation = "The datasource service 'ReadInstallation' has thrown an unknown error. Contact Ralvorix support for assistance.";
        /// <summary>
        /// Unlike the other messages, this one names no service. It describes retrieving the
        /// policies instead.
        /// </summary>
        public static readonly string ForGetPolicies = "Something went wrong while retrieving the policies. Contact Ralvorix support for assistance.";
        public static readonly string ForUpdateInstallation = "The datasource service 'UpdateInstallation' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForUnlinkInstallation = "The datasource service 'UnlinkInstallation' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForUnsyncInstallation = "The datasource service 'UnsyncInstallation' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForResyncInstallation = "The datasource service 'ResyncInstallation' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForGetLicenseToken = "The datasource service 'GetLicenseToken' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForRetrieveDynamicSettings = "The datasource service 'RetrieveDynamicSettings' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForNewDynamicSettingsAvailable = "The datasource service 'NewDynamicSettingsAvailable' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForInitialPushProgress = "The datasource service 'InitialPushProgress' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForSendCloudEncryptionPublicKey = "The datasource service 'SendCloudEncryptionPublicKey' has thrown an unknown error. Contact Ralvorix support for assistance.";
        /// <summary>
        /// This service has no matching field in NoCloudConfigMessage.
        /// </summary>
        public static readonly string ForReadSiteInstallations = "The datasource service 'ReadSiteInstallations' has thrown an unknown error. Contact Ralvorix support for assistance.";
        public static readonly string ForGetDigitalLicense = "The datasource service 'GetDigitalLicense' has thrown an unknown error. Contact Ralvorix support for assistance.";
    }
}

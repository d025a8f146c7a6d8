/*
 * Holds the fixed user-facing texts for when a cloud service call can't be made because the
 * current installation isn't linked to the cloud data source. Each field is an interpolated string
 * built from Constants.CloudAbbreviation when the class is first used, so the text is fixed from
 * then on. Callers pick the field whose name matches the service they were about to call. All
 * fields end by pointing to the Data source tab as a likely cause.
 */
using PrineMex.Domain;

namespace PrineMex.LECServiceAgent.SA
{
    /// <summary>
    /// Static readonly fields are used instead of constants because each value is built by string
    /// interpolation from another class's member. Every field is set once, in the type initializer,
    /// and is shared by every caller.
    /// </summary>
    public static class NoCloudConfigMessage
    {
        /// <summary>
        /// The first three messages only give the missing data-source setup as a cause. The
        /// messages from ForUpdateInstallation onward also mention an error while the data source
        /// was being configured.
        /// </summary>
        public static readonly string ForReadInstallation = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service ReadInstallation. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC.";
        /// <summary>
        /// This is the only message that does not say the installation is unlinked. It reports that
        /// the policies request can't be sent.
        /// </summary>
        public static readonly string ForGetPolicies = $"It's not possible to retrieve the Policies by sending a request to {Constants.CloudAbbreviation}. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC.";
        /// <summary>
        /// Unlike the other fields, this one names no service call. UnknownErrorMessage has no
        /// matching ForSetDualMode field.
        /// </summary>
        public static readonly string ForSetDualMode = $"It's not possible to set the dual mode to the current installation because is not linked to {Constants.CloudAbbreviation}. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC.";
        /// <summary>
        /// From here to the end of the class, the messages share one template and differ only in
        /// the service name. To add a service, copy one of these lines and change the field name
        /// and the service name in the text. Keep the pattern that the field name matches the
        /// service it names.
        /// </summary>
        public static readonly string ForUpdateInstallation = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service UpdateInstallation. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForUnlinkInstallation = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service UnlinkInstallation. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForUnsyncInstallation = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service UnsyncInstallation. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForResyncInstallation = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service ResyncInstallation. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForGetLicenseToken = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service GetLicenseToken. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForRetrieveDynamicSettings = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service RetrieveDynamicSettings. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForNewDynamicSettingsAvailable = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service NewDynamicSettingsAvailable. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForInitialPushProgress = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service InitialPushProgress. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        public static readonly string ForSendCloudEncryptionPublicKey = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service SendCloudEncryptionPublicKey. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
        /// <summary>
        /// Unlike the other messages, the last two-cause sentences have no closing period. This is
        /// the last field. UnknownErrorMessage also has ForReadSiteInstallations, which has no
        /// counterpart in this class.
        /// </summary>
        public static readonly string ForGetDigitalLicense = $"The current installation is not linked to {Constants.CloudAbbreviation}. It's not possible to call the service GetDigitalLicense. This can happen if the {Constants.CloudAbbreviation} was not configured as a data source in the Data source tab in the LEC or if an error occurred during the configure of the data source";
    }
}

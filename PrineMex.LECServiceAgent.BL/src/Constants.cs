namespace PrineMex.LECServiceAgent
{
    /// <summary>
    /// The names and texts the cloud link uses. The command actions are those the edge-command stream sends
    /// (LecCommandActionConversion names CREATE/UPDATE/DELETE); the rest are log texts, folder/file names and
    /// configuration keys.
    /// </summary>
    public static class Constants
    {
        // Command actions (LecCommand.Action); the older plain form and the cloud's form. MessageHandler compares them
        // with the lower-cased action, so they are lower case; the cloud's UPDATE/DELETE/REMOVE lower-case to the plain
        // forms (a switch takes no label twice), so only its CREATE has a form of its own that matches.
        public const string Add = "add";
        public const string Update = "update";
        public const string Delete = "delete";
        public const string Remove = "remove";
        public const string LecAdd = "create";
        public const string LecUpdate = "UPDATE";
        public const string LecDelete = "DELETE";
        public const string LecRemove = "REMOVE";
        public const string ScanNow = "SCANNOW";
        public const string ResetPolicyAction = "RESETPOLICY";
        public const string AssetDeletedAction = "ASSETDELETED";
        public const string UnlinkInstallationAction = "UNLINKINSTALLATION";
        public const string MigrateToCloudAction = "MIGRATETOCLOUD";
        public const string RetryMigrateToCloudAction = "RETRYMIGRATETOCLOUD";
        public const string ProxyGatewayProcessCommand = "PROCESSCOMMAND";
        public const string SetInventoryScanESXiDiskData = "SETINVENTORYSCANESXIDISKDATA";
        public const string SetInventoryScanESXiNetworkAdapterData = "SETINVENTORYSCANESXINETWORKADAPTERDATA";
        public const string SetInventoryScanESXiVMData = "SETINVENTORYSCANESXIVMDATA";

        // Entity, handler and DTO names.
        public const string CloudId = "CloudId";
        public const string ProxyGatewayDTO = "ProxyGatewayDto";
        public const string ProxyGatewayHandler = "proxygateway";
        public const string InventoryScanESXiDiskDataDTO = "InventoryScanESXiDiskDataDto";
        public const string UpsertStatementName = "upsert";
        public const string SccmScanningTargetCredential = "SccmScanningTargetCredential";
        public const string Office = "Office";

        // Network discovery migration states.
        public const string Started = "Started";
        public const string HasStarted = "Started Migrating";
        public const string PreparingMigration = "Preparing migration";
        public const string Completed = "Completed";
        public const string Failed = "Failed";
        public const string Yes = "Resuming Migration";

        // Remote configuration keys.
        public const string CloudConfigurationSettings = "CloudConfigurationSettings";
        public const string CloudConfigurationPublicSettings = "CloudConfigurationPublicSettings";

        // Names shown in texts.
        public const string CloudPlatform = "Cloud";
        public const string CloudAbbreviation = "LEC";
        public const string CloudPlatformSiteAndParticularNoun = "the Cloud site";
        public const string CloudFeedbackMessage = "Cloud feedback";
        public const string ConsumerName = "LecConsumer";

        // Local acknowledgement files.
        public const string LecAcknowledgmentsFolderName = "LecAcknowledgments";
        public const string DefaultDateTimeFormatForFileNames = "yyyyMMddHHmmssfff";
        public const string JsonFileTypeExtension = ".json";
        public const string OpenJsonFileStructure = "[";
        public const string CloseJsonFileStructure = "]";

        // Log text pieces.
        public const string ActionsAndProcessesLogSection = " [Actions and processes] ";
        public const string LogTerminalPrefix = "> ";
        public const string TerminalPrefix = "> ";
        public const string LogConsumerPrefix = ": ";
        public const string LogConsumerInSectionPrefix = " in ";
        public const string LogInSectionPrefix = " in ";
        public const string LogIn = " in ";
        public const string LogInMethod = " in method ";
        public const string LogInMethodFailed = " failed in method ";
        public const string LogCatch = "Caught: ";
        public const string LogCatchPrefix = "Caught ";
        public const string LogCatchInSectionSuffix = " section: ";
        public const string LogAction = " action ";
        public const string LogTraceId = " trace id ";
        public const string LogWithIdSuffix = " with id ";
        public const string LogPayloadJson = " payload ";
        public const string LogFileWrittenTo = " file ";
        public const string LogFileWrittenTo2 = " written to ";
        public const string LogFileWrittenTo3 = ".";
        public const string LogFileFailToWrite = " failed to write file ";
        public const string LogFileFailToWrite2 = " to ";
        public const string LogRoundTripSendMessageFailed = " send failed: ";
        public const string LogHandlePayloadExceptionWithDto = " handling payload failed for ";
        public const string OnHandlePayloadTAsDtoException = "HandlePayloadTAsDto";
        public const string PayloadMissingCloudIdMessage = "The payload has no CloudId";
        public const string ButPayloadAppearsToBeFromHistory = ", but the payload appears to be from the history";
        public const string ClosingBracket = ")";
        public const string Colon = ": ";
    }
}

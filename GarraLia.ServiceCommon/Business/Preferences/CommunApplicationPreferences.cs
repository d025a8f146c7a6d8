namespace GarraLia.ServiceCommon.Business.Preferences
{
    /// <summary>
    /// Preferences of a configuration that apply to every backup set of the computer.
    /// </summary>
    public class CommunApplicationPreferences
    {
        public bool SendReportAfterEachBackup { get; set; }
        public bool SendReportOnlyWhenErrorOnBackup { get; set; }
        public bool IsBackupPolicyMember { get; set; }
        public string DisconnectedStorageRoot { get; set; }
        // The platform the configuration was made for; Unknown fits any.
        public GarraLia.RemotingSharedLib.Business.OperationSystemPlatform OperationSystemPlatform { get; set; }
    }
}

using System;

namespace GarraLia.RemotingSharedLib.Business.Preferences
{
    /// <summary>
    /// Preferences the control station sets for this agent.
    /// </summary>
    [Serializable]
    public class ServerPreferences
    {
        public bool IsBackupPolicyMember { get; set; }
        // Backups wait while the stand-by window (start to finish time of day) is on.
        public bool IsStandByTime { get; set; }
        public TimeSpan StandByStartTime { get; set; }
        public TimeSpan StandByFinishTime { get; set; }
        public string DisconnectedStorageRoot { get; set; }
        // The user interface starts hidden (in the notification area).
        public bool MinimizeOnLaunch { get; set; }
    }

    /// <summary>
    /// Preferences kept on this machine only.
    /// </summary>
    [Serializable]
    public class LocalPreferences
    {
        public bool IsConfigured { get; set; }
        public bool IsConfigSentToServer { get; set; }
        public bool IsConfiguredCSAgentMode { get; set; }
        public bool IsConfigurationValid { get; set; }
        public string UserWorkspace { get; set; }
    }

    /// <summary>
    /// Preferences of one backup set; a disconnectable set keeps its copies in a local cache folder while the storage is away.
    /// </summary>
    [Serializable]
    public class SaveSetPreferences
    {
        public bool IsDisconnectable { get; set; }
    }
}

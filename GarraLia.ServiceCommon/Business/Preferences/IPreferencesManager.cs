using GarraLia.RemotingSharedLib.Business.Preferences;

namespace GarraLia.ServiceCommon.Business.Preferences
{
    /// <summary>
    /// The agent's preferences and the version of its configuration ("S..." marks a local version
    /// that diverged from the control station's).
    /// </summary>
    public interface IPreferencesManager
    {
        ServerPreferences ServerPref { get; }
        LocalPreferences LocalPref { get; }
        string LocalVersion { get; }
        long LocalVersionNumber { get; }
        long GetVersionNumber(string version);
        void SetLocalPrefUserWorkspace(string workspace);
        void SaveLocalApplicationPreferences();
        void UpdateConfiguration(IConfiguration configuration);
        // toServer: store the configuration on the control station, else locally.
        void SaveConfiguration(bool toServer);
    }
}

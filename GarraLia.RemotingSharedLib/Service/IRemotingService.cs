using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.RemotingSharedLib.Business.UserContent;

namespace GarraLia.RemotingSharedLib.Service
{
    /// <summary>
    /// What the backup service publishes to its user interface over .NET remoting.
    /// </summary>
    public interface IRemotingService
    {
        LocalPreferences GetLocalApplicationPreferences();
        ServerPreferences GetServerApplicationPreferences();
        UserInfo GetUserInfo();
    }
}

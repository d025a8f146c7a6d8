using Ralvorix.Scanning;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.Helpdesk
{
    /// <summary>
    /// Contract for the helpdesk mail loop: polling mailboxes into tickets and testing mail
    /// settings. Collaborators are passed per call rather than held by the implementation.
    /// </summary>
    public interface IHelpdeskManager
    {
        /// <summary>
        /// Main heartbeat thread for the helpdeskmanager. Parses the mails and process each of the mails, saving them to the db.
        /// </summary>
        Task PollingThread(IFolderConnecter folderConnecter, IMemoryHelper memoryHelper, IDateTimeService dateTimeService);
        
        /// <summary>
        /// Test the e-mail settings, handling the connection messages.
        /// </summary>
        Task TestEmailSettings(ICachedData<int> testData);
    }
}

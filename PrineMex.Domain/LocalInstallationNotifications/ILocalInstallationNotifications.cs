namespace PrineMex.Domain.LocalInstallationNotifications
{
    /// <summary>
    /// The notifications this installation shows in the console's notification menu; one shared instance of
    /// each, found in the table by its title.
    /// </summary>
    public interface ILocalInstallationNotifications
    {
        LocalInstallationNotification AdpSyncInError { get; }
        LocalInstallationNotification AdpSyncSpeedIssue { get; }
        LocalInstallationNotification ServiceHighMemoryUsage { get; }
    }
}

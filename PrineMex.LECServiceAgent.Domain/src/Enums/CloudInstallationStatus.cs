namespace PrineMex.LECServiceAgent.Domain.Enums
{
    /// <summary>
    /// The installation's status as the cloud reports it. CloudSyncStatusManager compares the cloud's status text
    /// with the member's name, ignoring case.
    /// </summary>
    public enum CloudInstallationStatus
    {
        Active
    }
}

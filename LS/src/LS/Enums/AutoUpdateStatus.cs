namespace LS.Enums
{
    /// <summary>
    /// The state of an update on a scan server (glidr.ls_as_autoupdater and ls_as_autoupdater_history.autoupdater_status),
    /// numbered as the scanning service's AutoUpdateStatus. The console's own names are aliases of the service member
    /// that holds their meaning; INSTALLED_AND_REVERTED, which the service doesn't name, takes the next free number.
    /// </summary>
    public enum AutoUpdateStatus
    {
        Completed = 0,
        STARTING_SUCCESS = 1,
        PINNED_SUCCESS = 2,
        DownloadedAndUnavailable = 3,
        DownloadInProgress = 4,
        FetchingError = 5,
        NotEnoughDiskSpace = 6,
        PendingUpdate = 7,
        INSTALLED_AND_REVERTED = 8,
        SUCCESS = Completed,
        IN_PROGRESS = DownloadInProgress,
        AWAITING_SHUTDOWN = PendingUpdate
    }
}

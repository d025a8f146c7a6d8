namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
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
        PendingUpdate = 7
    }
}

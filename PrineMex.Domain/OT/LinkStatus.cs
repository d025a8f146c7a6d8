namespace PrineMex.Domain.OT
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum LinkStatus
    {
        Removed = 0,
        Accepted = 1,
        Pending = 2,
        Denied = 3,
        UnLinked = 4,
        Approved = 5,
        PendingApproval = 6,
        Rejected = 7
    }
}

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// The state of a scanned MAC address the VMware guest save reads and sets (in memory only, never stored).
    /// </summary>
    public enum MacAssignedStatus
    {
        None = 0,
        Active = 1,
        Removed = 2
    }
}

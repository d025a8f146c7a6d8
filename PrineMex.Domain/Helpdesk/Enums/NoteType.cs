namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum NoteType
    {
        System = 0,
        Reply = 1,
        MonitorHasNotEmail = 2,
        Mail = 3,
        Error = 4,
        FILE = 5,
        CLIENT_REPLY = 6
    }
}
